namespace Hikari_Denwa_CTI
{
    partial class MailRireki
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
            this.dgv_ichiran_mail = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran_mail)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_ichiran_mail
            // 
            this.dgv_ichiran_mail.AllowUserToAddRows = false;
            this.dgv_ichiran_mail.AllowUserToDeleteRows = false;
            this.dgv_ichiran_mail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_ichiran_mail.Location = new System.Drawing.Point(12, 12);
            this.dgv_ichiran_mail.MultiSelect = false;
            this.dgv_ichiran_mail.Name = "dgv_ichiran_mail";
            this.dgv_ichiran_mail.ReadOnly = true;
            this.dgv_ichiran_mail.RowTemplate.Height = 21;
            this.dgv_ichiran_mail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_ichiran_mail.Size = new System.Drawing.Size(776, 360);
            this.dgv_ichiran_mail.TabIndex = 0;
            this.dgv_ichiran_mail.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_ichiran_mail_CellDoubleClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 390);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "行をダブルクリックすると、メールを開きます。";
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(713, 385);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 2;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // MailRireki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 420);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgv_ichiran_mail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailRireki";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ひかり電話ＣＴＩ　メール履歴";
            this.Load += new System.EventHandler(this.MailRireki_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran_mail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_ichiran_mail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_close;
    }
}
