namespace Hikari_Denwa_CTI
{
    partial class InputSvrConnect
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
            this.label2 = new System.Windows.Forms.Label();
            this.txt_svr_ip_addr = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtn_denwa_cti = new System.Windows.Forms.RadioButton();
            this.rbtn_fax_cti = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chk_popup = new System.Windows.Forms.CheckBox();
            this.chk_tyakushin = new System.Windows.Forms.CheckBox();
            this.chk_telno_kensaku = new System.Windows.Forms.CheckBox();
            this.chk_mail_account = new System.Windows.Forms.CheckBox();
            this.chk_tyakushin_mail = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(20, 18);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "データをコピーするCTIサーバーを指定してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(20, 47);
            this.label2.Name = "label2";
            this.label2.TabIndex = 1;
            this.label2.Text = "IPアドレス";
            // 
            // txt_svr_ip_addr
            // 
            this.txt_svr_ip_addr.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_svr_ip_addr.Location = new System.Drawing.Point(100, 44);
            this.txt_svr_ip_addr.Name = "txt_svr_ip_addr";
            this.txt_svr_ip_addr.Size = new System.Drawing.Size(160, 19);
            this.txt_svr_ip_addr.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtn_denwa_cti);
            this.groupBox1.Controls.Add(this.rbtn_fax_cti);
            this.groupBox1.Location = new System.Drawing.Point(20, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 50);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.Text = "CTIサーバーの製品";
            // 
            // rbtn_denwa_cti
            // 
            this.rbtn_denwa_cti.AutoSize = true;
            this.rbtn_denwa_cti.Location = new System.Drawing.Point(15, 20);
            this.rbtn_denwa_cti.Name = "rbtn_denwa_cti";
            this.rbtn_denwa_cti.TabIndex = 4;
            this.rbtn_denwa_cti.Text = "ひかり電話ＣＴＩ";
            this.rbtn_denwa_cti.UseVisualStyleBackColor = true;
            // 
            // rbtn_fax_cti
            // 
            this.rbtn_fax_cti.AutoSize = true;
            this.rbtn_fax_cti.Location = new System.Drawing.Point(170, 20);
            this.rbtn_fax_cti.Name = "rbtn_fax_cti";
            this.rbtn_fax_cti.TabIndex = 5;
            this.rbtn_fax_cti.Text = "ひかりFAX電話CTI";
            this.rbtn_fax_cti.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chk_popup);
            this.groupBox2.Controls.Add(this.chk_tyakushin);
            this.groupBox2.Controls.Add(this.chk_telno_kensaku);
            this.groupBox2.Controls.Add(this.chk_mail_account);
            this.groupBox2.Controls.Add(this.chk_tyakushin_mail);
            this.groupBox2.Location = new System.Drawing.Point(20, 135);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 100);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.Text = "コピーする設定";
            // 
            // chk_popup
            // 
            this.chk_popup.AutoSize = true;
            this.chk_popup.Location = new System.Drawing.Point(15, 20);
            this.chk_popup.Name = "chk_popup";
            this.chk_popup.TabIndex = 7;
            this.chk_popup.Text = "ポップアップ設定";
            this.chk_popup.UseVisualStyleBackColor = true;
            // 
            // chk_tyakushin
            // 
            this.chk_tyakushin.AutoSize = true;
            this.chk_tyakushin.Location = new System.Drawing.Point(170, 20);
            this.chk_tyakushin.Name = "chk_tyakushin";
            this.chk_tyakushin.TabIndex = 8;
            this.chk_tyakushin.Text = "着信応答設定";
            this.chk_tyakushin.UseVisualStyleBackColor = true;
            // 
            // chk_telno_kensaku
            // 
            this.chk_telno_kensaku.AutoSize = true;
            this.chk_telno_kensaku.Location = new System.Drawing.Point(15, 45);
            this.chk_telno_kensaku.Name = "chk_telno_kensaku";
            this.chk_telno_kensaku.TabIndex = 9;
            this.chk_telno_kensaku.Text = "電話番号Web検索設定";
            this.chk_telno_kensaku.UseVisualStyleBackColor = true;
            // 
            // chk_mail_account
            // 
            this.chk_mail_account.AutoSize = true;
            this.chk_mail_account.Location = new System.Drawing.Point(170, 45);
            this.chk_mail_account.Name = "chk_mail_account";
            this.chk_mail_account.TabIndex = 10;
            this.chk_mail_account.Text = "メールアカウント設定";
            this.chk_mail_account.UseVisualStyleBackColor = true;
            // 
            // chk_tyakushin_mail
            // 
            this.chk_tyakushin_mail.AutoSize = true;
            this.chk_tyakushin_mail.Location = new System.Drawing.Point(15, 70);
            this.chk_tyakushin_mail.Name = "chk_tyakushin_mail";
            this.chk_tyakushin_mail.TabIndex = 11;
            this.chk_tyakushin_mail.Text = "着信メール通知設定";
            this.chk_tyakushin_mail.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(20, 245);
            this.label3.Name = "label3";
            this.label3.TabIndex = 12;
            this.label3.Text = "※顧客情報・対応履歴・着信履歴・メール履歴は全てコピーします。";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(194, 272);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 13;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(275, 272);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 14;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // InputSvrConnect
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(370, 310);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txt_svr_ip_addr);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputSvrConnect";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "サーバー間データコピー";
            this.Load += new System.EventHandler(this.InputSvrConnect_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_svr_ip_addr;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtn_denwa_cti;
        private System.Windows.Forms.RadioButton rbtn_fax_cti;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chk_popup;
        private System.Windows.Forms.CheckBox chk_tyakushin;
        private System.Windows.Forms.CheckBox chk_telno_kensaku;
        private System.Windows.Forms.CheckBox chk_mail_account;
        private System.Windows.Forms.CheckBox chk_tyakushin_mail;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
