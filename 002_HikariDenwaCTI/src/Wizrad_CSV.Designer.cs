namespace Hikari_Denwa_CTI
{
    partial class Wizrad_CSV
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.rbtn_export = new System.Windows.Forms.RadioButton();
            this.rbtn_import = new System.Windows.Forms.RadioButton();
            this.lbl_fname = new System.Windows.Forms.Label();
            this.txt_file_path = new System.Windows.Forms.TextBox();
            this.btn_sansyou = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_syorijyokyou = new System.Windows.Forms.TextBox();
            this.btn_jikkou = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "実行する処理を選択してください。";
            // 
            // rbtn_export
            // 
            this.rbtn_export.AutoSize = true;
            this.rbtn_export.Location = new System.Drawing.Point(58, 45);
            this.rbtn_export.Name = "rbtn_export";
            this.rbtn_export.Size = new System.Drawing.Size(250, 16);
            this.rbtn_export.TabIndex = 1;
            this.rbtn_export.Text = "顧客情報のエクスポート（CSVファイルに出力）";
            this.rbtn_export.UseVisualStyleBackColor = true;
            this.rbtn_export.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtn_import
            // 
            this.rbtn_import.AutoSize = true;
            this.rbtn_import.Location = new System.Drawing.Point(58, 72);
            this.rbtn_import.Name = "rbtn_import";
            this.rbtn_import.Size = new System.Drawing.Size(262, 16);
            this.rbtn_import.TabIndex = 2;
            this.rbtn_import.Text = "顧客情報のインポート（CSVファイルから取り込み）";
            this.rbtn_import.UseVisualStyleBackColor = true;
            this.rbtn_import.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // lbl_fname
            // 
            this.lbl_fname.AutoSize = true;
            this.lbl_fname.Location = new System.Drawing.Point(24, 105);
            this.lbl_fname.Name = "lbl_fname";
            this.lbl_fname.Size = new System.Drawing.Size(131, 12);
            this.lbl_fname.TabIndex = 3;
            this.lbl_fname.Text = "CSVファイルを指定してください。";
            // 
            // txt_file_path
            // 
            this.txt_file_path.Location = new System.Drawing.Point(58, 125);
            this.txt_file_path.Name = "txt_file_path";
            this.txt_file_path.ReadOnly = true;
            this.txt_file_path.Size = new System.Drawing.Size(312, 19);
            this.txt_file_path.TabIndex = 4;
            // 
            // btn_sansyou
            // 
            this.btn_sansyou.Location = new System.Drawing.Point(376, 123);
            this.btn_sansyou.Name = "btn_sansyou";
            this.btn_sansyou.Size = new System.Drawing.Size(52, 23);
            this.btn_sansyou.TabIndex = 5;
            this.btn_sansyou.Text = "参照";
            this.btn_sansyou.UseVisualStyleBackColor = true;
            this.btn_sansyou.Click += new System.EventHandler(this.btn_sansyou_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "処理結果";
            // 
            // txt_syorijyokyou
            // 
            this.txt_syorijyokyou.Location = new System.Drawing.Point(26, 176);
            this.txt_syorijyokyou.Multiline = true;
            this.txt_syorijyokyou.Name = "txt_syorijyokyou";
            this.txt_syorijyokyou.ReadOnly = true;
            this.txt_syorijyokyou.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_syorijyokyou.Size = new System.Drawing.Size(402, 120);
            this.txt_syorijyokyou.TabIndex = 7;
            // 
            // btn_jikkou
            // 
            this.btn_jikkou.Location = new System.Drawing.Point(272, 310);
            this.btn_jikkou.Name = "btn_jikkou";
            this.btn_jikkou.Size = new System.Drawing.Size(75, 23);
            this.btn_jikkou.TabIndex = 8;
            this.btn_jikkou.Text = "実行";
            this.btn_jikkou.UseVisualStyleBackColor = true;
            this.btn_jikkou.Click += new System.EventHandler(this.btn_jikkou_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(353, 310);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 9;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // Wizrad_CSV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 345);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_jikkou);
            this.Controls.Add(this.txt_syorijyokyou);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_sansyou);
            this.Controls.Add(this.txt_file_path);
            this.Controls.Add(this.lbl_fname);
            this.Controls.Add(this.rbtn_import);
            this.Controls.Add(this.rbtn_export);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizrad_CSV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ひかり電話ＣＴＩ　データ インポート/エクスポート ウイザード";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbtn_export;
        private System.Windows.Forms.RadioButton rbtn_import;
        private System.Windows.Forms.Label lbl_fname;
        private System.Windows.Forms.TextBox txt_file_path;
        private System.Windows.Forms.Button btn_sansyou;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_syorijyokyou;
        private System.Windows.Forms.Button btn_jikkou;
        private System.Windows.Forms.Button btn_close;
    }
}
