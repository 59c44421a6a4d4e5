/*
 * Keeps one TCP connection to a server whose address and port come from application settings. It
 * sends the text of textBoxWrite as Shift-JIS bytes and collects replies on a background thread.
 * Loading the form connects and closing it disconnects, both through the button handlers, which
 * also toggle the buttons. The read thread buffers bytes until they end in CR LF, decodes that as
 * one reply and posts it to the UI thread. There WriteReadText stores the reply in
 * receive_jsondata and, depending on the prefix of the sent text, calls a callback on the owner
 * Main form's fwcf.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// サーバー間データコピー用のCTIサーバー（中継サーバー）接続フォーム
    /// </summary>
    public partial class PopSocket : Form
    {
        //CTIサーバーから受信した応答（"\r\n" までの１件分）
        public string receive_jsondata = "";

        /// <summary>
        /// The same encoding is used for sending and decoding, so both directions agree on the byte
        /// form of the text.
        /// </summary>
        System.Text.Encoding ecSjis = System.Text.Encoding.GetEncoding("shift-jis");
        /// <summary>
        /// Null means not connected; both butStop_Click and the connect error path set it back to
        /// null.
        /// </summary>
        TcpClient tcpClient = null;
        NetworkStream netStream = null;
        /// <summary>
        /// Each connect starts a new thread and stores it here; the field is not read again in the
        /// shown code.
        /// </summary>
        Thread threadRead = null;

        public PopSocket()
        {
            InitializeComponent();
        }

        private void PopSocket_Load(object sender, EventArgs e)
        {
            //表示と同時にCTIサーバーへ接続する
            butStart_Click(sender, e);
        }

        private void PopSocket_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reusing the stop handler closes the socket, which makes the blocking Read in
            // ReadThread throw and so ends that thread through its catch.
            butStop_Click(sender, e);
        }

        //CTIサーバーへ接続
        private void butStart_Click(object sender, EventArgs e)
        {
            try
            {
                WriteLog("CTIサーバー（" + Properties.Settings.Default.svr_copy_ip_addr + ":" + Properties.Settings.Default.listen_port + "）へ接続します。");

                tcpClient = new TcpClient();
                // listen_port is stored as text; int.Parse throws on non-numeric input, which
                // lands in the catch below just like a refused connection.
                tcpClient.Connect(Properties.Settings.Default.svr_copy_ip_addr, int.Parse(Properties.Settings.Default.listen_port));
                netStream = tcpClient.GetStream();

                // ReadThread copies netStream into a local at start, so it keeps reading the
                // stream of this connection even after butStop_Click clears the field.
                threadRead = new Thread(ReadThread);
                // A background thread does not keep the process alive while it is still blocked in
                // Read at exit.
                threadRead.IsBackground = true;
                threadRead.Start();

                butStart.Enabled = false;
                butStop.Enabled = true;
                butSend.Enabled = true;
                WriteLog("CTIサーバーに接続しました。");
            }
            catch (Exception ex)
            {
                WriteLog("接続エラー:" + ex.Message);
                // Closes a client whose Connect failed so the next attempt starts from a fresh
                // TcpClient.
                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }
            }
        }

        //CTIサーバーから切断
        private void butStop_Click(object sender, EventArgs e)
        {
            // The disconnect is logged only when a connection existed, but the buttons are reset
            // either way, so the form always returns to the connectable state.
            if (tcpClient != null)
            {
                tcpClient.Close();
                tcpClient = null;
                netStream = null;
                WriteLog("CTIサーバーから切断しました。");
            }
            butStart.Enabled = true;
            butStop.Enabled = false;
            butSend.Enabled = false;
        }

        private void butSend_Click(object sender, EventArgs e)
        {
            try
            {
                SendStringData();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// textBoxWrite の内容を Shift-JIS でCTIサーバーへ送信する
        /// </summary>
        public void SendStringData()
        {
            // No terminator is appended; exactly the encoded text is written. This requires an
            // open connection, since netStream is null otherwise.
            byte[] send = ecSjis.GetBytes(textBoxWrite.Text);
            netStream.Write(send, 0, send.Length);
            WriteLog("送信:" + textBoxWrite.Text);
        }

        //受信スレッド（"\r\n" で終わるまでを１件の応答とする）
        private void ReadThread()
        {
            NetworkStream ns = netStream;
            // Bytes accumulate here across reads, because one reply may arrive split over several
            // Read calls.
            MemoryStream ms = new MemoryStream();
            byte[] buf = new byte[8192];
            try
            {
                int size;
                // Read returns 0 when the server closes the connection, which ends the loop.
                while ((size = ns.Read(buf, 0, buf.Length)) > 0)
                {
                    ms.Write(buf, 0, size);
                    // GetBuffer returns the underlying array without copying. It can be longer
                    // than the data, so ms.Length marks the valid end.
                    byte[] data = ms.GetBuffer();
                    int len = (int)ms.Length;
                    // A reply counts as complete only when the last two buffered bytes are CR LF.
                    // For example, reads of "AB" then "C\r\n" give len 5 with data[3] = '\r' and
                    // data[4] = '\n', so "ABC" is decoded.
                    if (len >= 2 && data[len - 2] == '\r' && data[len - 1] == '\n')
                    {
                        // Decoding only len - 2 bytes drops the CR LF terminator from the text.
                        string text = ecSjis.GetString(data, 0, len - 2);
                        // Resetting the length reuses the stream for the next reply; the text has
                        // already been decoded, so nothing is lost.
                        ms.SetLength(0);
                        // Controls and the owner form may only be touched on the UI thread, so the
                        // reply is posted there. BeginInvoke does not wait, so reading continues
                        // at once.
                        this.BeginInvoke((Action)delegate { WriteReadText(text); });
                    }
                }
            }
            //切断・フォームクローズ時
            catch (Exception) { }
        }

        /// <summary>
        /// 受信した応答を保持し、問い合わせに応じて開いているデータコピー画面へ渡す（UIスレッド）
        /// </summary>
        private void WriteReadText(string text)
        {
            try
            {
                // The callbacks below run synchronously inside this call, so they see this reply
                // in receive_jsondata; the next reply replaces it.
                receive_jsondata = text;
                WriteLog("受信:" + text.Length.ToString() + "文字");

                // If Owner is not a Main the cast throws, and a null Owner fails on .fwcf; either
                // case ends in the catch below.
                WCF_Connect fwcf = ((Main)this.Owner).fwcf;
                if (fwcf == null)
                {
                    return;
                }

                // Replies are routed by what textBoxWrite holds now, which is the last sent
                // request unless the text was edited since. Replies matching neither prefix are
                // only stored and logged.
                if (textBoxWrite.Text.StartsWith("[SQL_QUERY]"))
                {
                    //DBバージョンの応答
                    fwcf.sql_query_callback();
                }
                else if (textBoxWrite.Text.StartsWith("[CHK_CTI_FOLDER"))
                {
                    //ファイル一覧の応答
                    fwcf.chk_cti_folder_callback();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void WriteLog(string strlog)
        {
            // This touches textBoxLog, so it must run on the UI thread; the read thread reaches it
            // only through BeginInvoke.
            textBoxLog.AppendText(System.DateTime.Now.ToString() + "  " + strlog + "\r\n");
        }
    }
}
