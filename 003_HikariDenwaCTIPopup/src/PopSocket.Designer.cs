namespace Hikari_Denwa_CTI_Popup
{
    partial class PopSocket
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
            this.picIndicator = new System.Windows.Forms.PictureBox();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.textBoxPortNo = new System.Windows.Forms.TextBox();
            this.butStart = new System.Windows.Forms.Button();
            this.butStop = new System.Windows.Forms.Button();
            this.textBoxRead = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picIndicator)).BeginInit();
            this.SuspendLayout();
            // 
            // picIndicator
            // 
            this.picIndicator.BackColor = System.Drawing.Color.Navy;
            this.picIndicator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picIndicator.Location = new System.Drawing.Point(12, 15);
            this.picIndicator.Name = "picIndicator";
            this.picIndicator.Size = new System.Drawing.Size(16, 16);
            this.picIndicator.TabIndex = 0;
            this.picIndicator.TabStop = false;
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(34, 13);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(110, 19);
            this.textBoxIP.TabIndex = 1;
            // 
            // textBoxPortNo
            // 
            this.textBoxPortNo.Location = new System.Drawing.Point(150, 13);
            this.textBoxPortNo.Name = "textBoxPortNo";
            this.textBoxPortNo.Size = new System.Drawing.Size(48, 19);
            this.textBoxPortNo.TabIndex = 2;
            // 
            // butStart
            // 
            this.butStart.Location = new System.Drawing.Point(204, 11);
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(72, 23);
            this.butStart.TabIndex = 3;
            this.butStart.Text = "接続";
            this.butStart.UseVisualStyleBackColor = true;
            this.butStart.Click += new System.EventHandler(this.butStart_Click);
            // 
            // butStop
            // 
            this.butStop.Enabled = false;
            this.butStop.Location = new System.Drawing.Point(282, 11);
            this.butStop.Name = "butStop";
            this.butStop.Size = new System.Drawing.Size(72, 23);
            this.butStop.TabIndex = 4;
            this.butStop.Text = "切断";
            this.butStop.UseVisualStyleBackColor = true;
            this.butStop.Click += new System.EventHandler(this.butStop_Click);
            // 
            // textBoxRead
            // 
            this.textBoxRead.Location = new System.Drawing.Point(12, 40);
            this.textBoxRead.Multiline = true;
            this.textBoxRead.Name = "textBoxRead";
            this.textBoxRead.ReadOnly = true;
            this.textBoxRead.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxRead.Size = new System.Drawing.Size(342, 120);
            this.textBoxRead.TabIndex = 5;
            // 
            // PopSocket
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 172);
            this.Controls.Add(this.textBoxRead);
            this.Controls.Add(this.butStop);
            this.Controls.Add(this.butStart);
            this.Controls.Add(this.textBoxPortNo);
            this.Controls.Add(this.textBoxIP);
            this.Controls.Add(this.picIndicator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PopSocket";
            this.ShowInTaskbar = false;
            this.Text = "CTIサーバー接続";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PopSocket_FormClosing);
            this.Load += new System.EventHandler(this.PopSocket_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picIndicator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picIndicator;
        private System.Windows.Forms.TextBox textBoxIP;
        private System.Windows.Forms.TextBox textBoxPortNo;
        public System.Windows.Forms.Button butStart;
        private System.Windows.Forms.Button butStop;
        private System.Windows.Forms.TextBox textBoxRead;
    }
}
