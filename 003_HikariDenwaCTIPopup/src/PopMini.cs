/*
 * Shows a compact, borderless one-line popup for a call, mirroring the customer ID, company name
 * and contact name from its owning PopMain form. On Load it applies background colours and a
 * screen position from the saved settings and copies the owner's text boxes. It also writes the
 * caller and receiver details into the status bar. The detail button only closes the strip, and
 * the form must be shown with a PopMain as its Owner.
 */
#region 参照
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Hikari_Denwa_CTI_Popup.Properties;

using System.Data.SqlServerCe;
#endregion

namespace Hikari_Denwa_CTI_Popup
{
    public class PopMini : Form
    {
        public PopMini()
        {
            InitializeComponent();
        }

        // --------------------------------------------------------------------
        // クリックイベント
        // --------------------------------------------------------------------

        // --------------------------------------------------------------------
        // 詳細表示ボタンクリック 
        private void btn_syousai_Click(object sender, EventArgs e)
        {
            // Closing is the button's only action; any switch to the detailed view has to come
            // from the owner reacting to this form closing.
            this.Close();
        }

        // --------------------------------------------------------------------
        // 初期処理

        // ポップアップウィンドウ初期表示 
        private void PopMini_Load(object sender, EventArgs e)
        {
            // This overrides the FixedDialog border that InitializeComponent sets, before the size
            // is read for positioning.
            FormBorderStyle = FormBorderStyle.None;
            // タイトルバー無し、外枠なし

            // フォーム・ステータスバー 背景色
            this.BackColor = Color.FromArgb(int.Parse(Settings.Default.popupMini_back_argb));
            statusStrip1.BackColor = Color.FromArgb(int.Parse(Settings.Default.popupMini_back_argb));

            // テキストボックス 背景色
            txt_id.BackColor = Color.FromArgb(int.Parse(Settings.Default.popupMini_box_argb));
            txt_corp_name.BackColor = Color.FromArgb(int.Parse(Settings.Default.popupMini_box_argb));
            txt_name.BackColor = Color.FromArgb(int.Parse(Settings.Default.popupMini_box_argb));

            // 設定ファイルの情報に従ってポップアップ配置場所修正（簡易）
            set_form_position_mini(Settings.Default.disp_poji_mini);

            // The cast needs Owner to be a PopMain: with no owner this throws
            // NullReferenceException, and with another form type it throws InvalidCastException.
            txt_id.Text = ((PopMain)this.Owner).txt_id.Text;
            txt_corp_name.Text = ((PopMain)this.Owner).txt_corp_name.Text;
            txt_name.Text = ((PopMain)this.Owner).txt_name.Text;

            // For example, with caller ID 0312345678 and an empty URL, the label reads 着信:
            // "0312345678" followed by a space and then the 自局 part.
            tssl_tyakushin.Text = "着信: \"" + Settings.Default.Caller_ID + "\" " + Settings.Default.Caller_Url
                                    + "     自局: \"" + Settings.Default.Receiver_ID + "\" " + Settings.Default.Receiver_Url;
        }

        // ポップアップ表示場所【簡易】
        private void set_form_position_mini(string posi)
        {
            try
            {
                int system_width = Screen.PrimaryScreen.WorkingArea.Width;
                int system_height = Screen.PrimaryScreen.WorkingArea.Height;
                int form_width = this.Width;
                int form_height = this.Height;

                int form_X;
                int form_Y;
                int title_height = 0;

                // Codes 0 to 5 mean top centre, bottom centre, bottom right, top right, top left
                // and bottom left. Any other value, including NULL-derived text, falls to bottom
                // right.
                switch (posi)
                {
                    case "0":
                        // Integer division truncates: with a 1920-wide working area and a 745-wide
                        // form, X is 960 - 372 = 588.
                        form_X = ((system_width / 2) - (form_width / 2));
                        form_Y = title_height;
                        break;
                    case "1":
                        form_X = ((system_width / 2) - (form_width / 2));
                        form_Y = (system_height - form_height);
                        break;
                    case "2":
                        form_X = (system_width - form_width);
                        form_Y = (system_height - form_height);
                        break;
                    case "3":
                        form_X = (system_width - form_width);
                        form_Y = title_height;
                        break;
                    case "4":
                        form_X = 0;
                        form_Y = title_height;
                        break;
                    case "5":
                        form_X = 0;
                        form_Y = (system_height - form_height);
                        break;
                    default:
                        form_X = (system_width - form_width);
                        form_Y = (system_height - form_height);
                        break;
                }

                // DesktopBounds is measured from the primary screen's working area, so Y = 0 is
                // just below any top taskbar.
                Rectangle rectangle = new Rectangle(form_X, form_Y, form_width, form_height);
                DesktopBounds = rectangle;
            }
            catch (Exception ex)
            {
                // エラー
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // --------------------------------------------------------------------
        // フォームデザイン
        // --------------------------------------------------------------------

        private System.Windows.Forms.TextBox txt_corp_name;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_id;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_syousai;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tssl_tyakushin;

        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for this.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // 使用中のリソースをすべてクリーンアップ
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The colours set here are replaced at Load by the saved ARGB settings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopMini));
            this.txt_corp_name = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_id = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_syousai = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl_tyakushin = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_corp_name
            // 
            this.txt_corp_name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txt_corp_name.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_corp_name.Location = new System.Drawing.Point(216, 4);
            this.txt_corp_name.MaxLength = 100;
            this.txt_corp_name.Name = "txt_corp_name";
            this.txt_corp_name.Size = new System.Drawing.Size(170, 19);
            this.txt_corp_name.TabIndex = 3;
            this.txt_corp_name.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(169, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "会社名";
            // 
            // txt_name
            // 
            this.txt_name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txt_name.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_name.Location = new System.Drawing.Point(468, 4);
            this.txt_name.MaxLength = 100;
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(170, 19);
            this.txt_name.TabIndex = 5;
            this.txt_name.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(409, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "担当者名";
            // 
            // txt_id
            // 
            this.txt_id.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txt_id.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_id.Location = new System.Drawing.Point(58, 4);
            this.txt_id.MaxLength = 10;
            this.txt_id.Name = "txt_id";
            this.txt_id.Size = new System.Drawing.Size(86, 19);
            this.txt_id.TabIndex = 1;
            this.txt_id.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "顧客ID";
            // 
            // btn_syousai
            // 
            this.btn_syousai.Location = new System.Drawing.Point(666, 2);
            this.btn_syousai.Name = "btn_syousai";
            this.btn_syousai.Size = new System.Drawing.Size(66, 23);
            this.btn_syousai.TabIndex = 6;
            this.btn_syousai.Text = "詳細表示";
            this.btn_syousai.UseVisualStyleBackColor = true;
            this.btn_syousai.Click += new System.EventHandler(this.btn_syousai_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_tyakushin});
            this.statusStrip1.Location = new System.Drawing.Point(0, 27);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(744, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssl_tyakushin
            // 
            this.tssl_tyakushin.Name = "tssl_tyakushin";
            this.tssl_tyakushin.Size = new System.Drawing.Size(34, 17);
            this.tssl_tyakushin.Text = "着信:";
            // 
            // PopMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 49);
            this.ControlBox = false;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btn_syousai);
            this.Controls.Add(this.txt_id);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_corp_name);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopMini";
            this.Text = "ひかり電話ＣＴＩ　ポップアップミニ";
            this.Load += new System.EventHandler(this.PopMini_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
