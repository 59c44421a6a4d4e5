namespace Hikari_Denwa_CTI
{
    partial class TyakushinRireki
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
            this.dgv_ichiran = new System.Windows.Forms.DataGridView();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_ichiran
            // 
            this.dgv_ichiran.AllowUserToAddRows = false;
            this.dgv_ichiran.AllowUserToDeleteRows = false;
            this.dgv_ichiran.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_ichiran.Location = new System.Drawing.Point(12, 12);
            this.dgv_ichiran.MultiSelect = false;
            this.dgv_ichiran.Name = "dgv_ichiran";
            this.dgv_ichiran.ReadOnly = true;
            this.dgv_ichiran.RowTemplate.Height = 21;
            this.dgv_ichiran.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_ichiran.Size = new System.Drawing.Size(676, 360);
            this.dgv_ichiran.TabIndex = 0;
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(613, 385);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // TyakushinRireki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 420);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.dgv_ichiran);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TyakushinRireki";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ひかり電話ＣＴＩ　着信履歴";
            this.Load += new System.EventHandler(this.TyakushinRireki_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_ichiran;
        private System.Windows.Forms.Button btn_close;
    }
}
