/*
 * Connects to the CTI server over TCP using the saved address and port when the form loads, and
 * shows received text and connection events in a read-only box. StartSock opens the connection and
 * starts a background reader thread, and StopSock closes it and resets the buttons and indicator.
 * The reader thread passes text back to the UI thread with BeginInvoke and calls StopSock the same
 * way when the server ends the connection.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI_Popup
{
    /// <summary>
    /// CTIサーバー（ひかり電話ＣＴＩのTCP待ち受け）へ接続するクライアント画面
    /// サーバーから送られてくるテキスト（Shift-JIS）を受信して表示する。
    /// </summary>
    public partial class PopSocket : Form
    {
        public System.Text.Encoding ecSjis = System.Text.Encoding.GetEncoding("shift-jis");

        TcpClient client = null;
        Thread threadRead = null;

        public PopSocket()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動時に設定のCTIサーバーへ接続する
        /// </summary>
        private void PopSocket_Load(object sender, EventArgs e)
        {
            try
            {
                textBoxIP.Text = Properties.Settings.Default.ip_addr;
                textBoxPortNo.Text = Properties.Settings.Default.listen_port;

                StartSock();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //TCPクライアント処理
        private void butStart_Click(object sender, EventArgs e)
        {
            StartSock();
        }

        private void butStop_Click(object sender, EventArgs e)
        {
            StopSock();
        }

        private void PopSocket_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopSock();
        }

        /// <summary>
        /// 接続して受信スレッドを開始する。接続できない場合はログに残してボタンは開始のまま。
        /// </summary>
        public void StartSock()
        {
            try
            {
                client = new TcpClient();
                // A port that is not a number makes int.Parse throw, and the catch below logs it
                // like a failed connection.
                client.Connect(textBoxIP.Text, int.Parse(textBoxPortNo.Text));

                threadRead = new Thread(new ThreadStart(ClientRead));
                // As a background thread the reader does not keep the process alive after the
                // forms have closed.
                threadRead.IsBackground = true;
                threadRead.Start();

                butStart.Enabled = false;
                butStop.Enabled = true;
                picIndicator.BackColor = Color.LightGreen;
                WriteLog("CTIサーバー（" + textBoxIP.Text + ":" + textBoxPortNo.Text + "）に接続しました。");
            }
            catch (Exception ex)
            {
                WriteLog("接続エラー:" + ex.Message);
                client = null;
                picIndicator.BackColor = Color.Navy;
            }
        }

        public void StopSock()
        {
            if (client != null)
            {
                // Closing the client makes the blocking Read in ClientRead fail, which ends that
                // thread through its empty catch.
                client.Close();
                client = null;
                WriteLog("CTIサーバーから切断しました。");
            }

            // The buttons are reset even when no client is open, so a second call only restores
            // the idle state.
            butStart.Enabled = true;
            butStop.Enabled = false;
            picIndicator.BackColor = Color.Navy;
        }

        /// <summary>
        /// 受信スレッド。文字の途中で分かれて届いても化けないようにデコーダーで続けて変換する。
        /// </summary>
        void ClientRead()
        {
            try
            {
                NetworkStream ns = client.GetStream();
                Decoder dec = ecSjis.GetDecoder();
                byte[] buf = new byte[4096];
                int len;
                while ((len = ns.Read(buf, 0, buf.Length)) > 0)
                {
                    // The decoder keeps a lead byte left at the end of one read and joins it to
                    // the next read, so a two-byte Shift-JIS character split across packets still
                    // decodes as one character.
                    char[] chars = new char[dec.GetCharCount(buf, 0, len)];
                    dec.GetChars(buf, 0, len, chars, 0);
                    string text = new string(chars);
                    this.BeginInvoke((Action)delegate {
                        textBoxRead.AppendText(text);
                    });
                }
                //サーバー側から切断された
                this.BeginInvoke((Action)delegate {
                    StopSock();
                });
            }
            catch
            {
                // 切断済み（画面を閉じた）
            }
        }

        public void WriteLog(string strlog)
        {
            textBoxRead.AppendText(System.DateTime.Now.ToString() + "  " + strlog + "\r\n");
        }
    }
}
