namespace Hikari_Denwa_CTI_Popup
{
    partial class pict_form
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
            this.pic_image = new System.Windows.Forms.PictureBox();
            this.btn_sentaku = new System.Windows.Forms.Button();
            this.btn_sakujyo = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pic_image)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_image
            // 
            this.pic_image.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_image.Location = new System.Drawing.Point(12, 12);
            this.pic_image.Name = "pic_image";
            this.pic_image.Size = new System.Drawing.Size(300, 300);
            this.pic_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_image.TabIndex = 0;
            this.pic_image.TabStop = false;
            // 
            // btn_sentaku
            // 
            this.btn_sentaku.Location = new System.Drawing.Point(12, 318);
            this.btn_sentaku.Name = "btn_sentaku";
            this.btn_sentaku.Size = new System.Drawing.Size(75, 23);
            this.btn_sentaku.TabIndex = 1;
            this.btn_sentaku.Text = "写真選択";
            this.btn_sentaku.UseVisualStyleBackColor = true;
            this.btn_sentaku.Click += new System.EventHandler(this.btn_sentaku_Click);
            // 
            // btn_sakujyo
            // 
            this.btn_sakujyo.Location = new System.Drawing.Point(93, 318);
            this.btn_sakujyo.Name = "btn_sakujyo";
            this.btn_sakujyo.Size = new System.Drawing.Size(75, 23);
            this.btn_sakujyo.TabIndex = 2;
            this.btn_sakujyo.Text = "写真削除";
            this.btn_sakujyo.UseVisualStyleBackColor = true;
            this.btn_sakujyo.Click += new System.EventHandler(this.btn_sakujyo_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(237, 318);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 3;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // pict_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 353);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_sakujyo);
            this.Controls.Add(this.btn_sentaku);
            this.Controls.Add(this.pic_image);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "pict_form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "顧客写真";
            this.Load += new System.EventHandler(this.pict_form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_image)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pic_image;
        private System.Windows.Forms.Button btn_sentaku;
        private System.Windows.Forms.Button btn_sakujyo;
        private System.Windows.Forms.Button btn_close;
    }
}
