/*
 * Sends the entered license key as a form POST to the address in the License_Svr setting, then
 * shows the server's reply text inside a warning. A blank key is rejected before any request. A
 * connection failure (WebException) gets its own message, and any other exception is caught by the
 * outer handler. Nothing in this form stores the key or acts on the reply beyond showing it.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// ライセンス登録（体験版モードのときだけメニューに表示される）。
    /// 入力されたライセンスキーをライセンスサーバー（設定 License_Svr）に問い合わせ、その回答を表示する。
    /// 製品版への切り替え（TM）はこの画面では行わない。
    /// </summary>
    public partial class License : Form
    {
        public License()
        {
            InitializeComponent();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_touroku_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the emptiness test trims here; the trimmed key is also what gets sent.
                if (string.IsNullOrEmpty(txt_license_key.Text.Trim()))
                {
                    Logs_MessageBox.Show("ライセンスキーが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_license_key.Focus();
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                string kaitou;
                // This inner catch takes only WebException. Other failures, such as a bad setting
                // value, reach the outer catch and show only the exception message.
                try
                {
                    kaitou = toiawase_license_svr(txt_license_key.Text.Trim());
                }
                catch (WebException ex)
                {
                    Cursor.Current = Cursors.Default;
                    Logs_MessageBox.Show("ライセンスサーバーに接続できませんでした。" + "\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Whatever text comes back, the next message reports the key as not authenticated
                // and quotes the reply in parentheses.
                Cursor.Current = Cursors.Default;

                //ライセンスキーは認証されず、体験版モードのまま
                Logs_MessageBox.Show("ライセンスキーが認証されませんでした。" + "\r\n" + "（ライセンスサーバーの回答：" + kaitou + "）", "ライセンス登録", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ライセンスキーをライセンスサーバーに送り、回答の文字列を返す
        /// </summary>
        private string toiawase_license_svr(string key)
        {
            // UploadValues posts "key=<key>" form-encoded and returns the response body as bytes.
            // Those bytes are decoded as UTF-8 and trimmed, and the using block disposes the
            // WebClient.
            using (WebClient wc = new WebClient())
            {
                NameValueCollection data = new NameValueCollection();
                data.Add("key", key);
                byte[] res = wc.UploadValues(Properties.Settings.Default.License_Svr, "POST", data);
                return Encoding.UTF8.GetString(res).Trim();
            }
        }
    }
}
