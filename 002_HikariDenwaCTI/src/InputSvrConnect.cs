using System;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// サーバー間データコピー　コピー元CTIサーバーの入力
    /// </summary>
    public partial class InputSvrConnect : Form
    {
        //ＯＫで閉じた時だけ true
        public bool ok_flag = false;

        public InputSvrConnect()
        {
            InitializeComponent();
        }

        private void InputSvrConnect_Load(object sender, EventArgs e)
        {
            try
            {
                ok_flag = false;

                txt_svr_ip_addr.Text = Properties.Settings.Default.svr_copy_ip_addr;

                //54215:ひかり電話ＣＴＩ　55315:ひかりFAX電話CTI
                if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                {
                    rbtn_fax_cti.Checked = true;
                }
                else
                {
                    rbtn_denwa_cti.Checked = true;
                }

                chk_popup.Checked = (Properties.Settings.Default.chk_popup == "1");
                chk_tyakushin.Checked = (Properties.Settings.Default.chk_tyakushin == "1");
                chk_telno_kensaku.Checked = (Properties.Settings.Default.chk_telno_kensaku == "1");
                chk_mail_account.Checked = (Properties.Settings.Default.chk_mail_account == "1");
                chk_tyakushin_mail.Checked = (Properties.Settings.Default.chk_tyakushin_mail == "1");
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_svr_ip_addr.Text.Trim()))
                {
                    Logs_MessageBox.Show("CTIサーバーのIPアドレスを入力してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_svr_ip_addr.Focus();
                    return;
                }

                Properties.Settings.Default.svr_copy_ip_addr = txt_svr_ip_addr.Text.Trim();
                Properties.Settings.Default.svr_copy_sc_port = rbtn_fax_cti.Checked ? "55315" : "54215";

                Properties.Settings.Default.chk_popup = chk_popup.Checked ? "1" : "0";
                Properties.Settings.Default.chk_tyakushin = chk_tyakushin.Checked ? "1" : "0";
                Properties.Settings.Default.chk_telno_kensaku = chk_telno_kensaku.Checked ? "1" : "0";
                Properties.Settings.Default.chk_mail_account = chk_mail_account.Checked ? "1" : "0";
                Properties.Settings.Default.chk_tyakushin_mail = chk_tyakushin_mail.Checked ? "1" : "0";
                Properties.Settings.Default.Save();

                ok_flag = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            ok_flag = false;
            this.Close();
        }
    }
}
