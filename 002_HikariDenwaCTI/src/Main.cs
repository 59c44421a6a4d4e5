/*
 * Runs the main window of a CTI application that lives in the notification area. It relays call
 * notices between TCP clients, supervises a SIP client child process, polls a mail account into a
 * SQL Server Compact database, and reports the local environment to a service on this machine.
 * Properties.Settings.Default is the shared state: many methods read or write it, and
 * read_setting_from_DB and the input_*_for_db methods copy it to and from row '01' of the setting
 * table. Closing and the server copy stop work in one order: abort flags, a wait, the timers, the
 * TCP server, then the child process. Suspend follows the same order but leaves the child process
 * running. Incoming client text is routed by selecting list box entries and then calling
 * onclick_soushin.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.IO;
using System.Data.SqlServerCe;
using System.Data;
using System.Timers;
using System.Configuration;
using System.ServiceModel;
using Microsoft.VisualBasic.FileIO;
using System.Security.Cryptography;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    public partial class Main : Form
    {
        /// <summary>
        /// log4net logger keyed to the Main type. The Debug calls in this form use it to trace
        /// start-up, shutdown, power events and the server-copy steps.
        /// </summary>
        private log4net.ILog logger = log4net.LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //体験版の残り起動回数
        int nokori = 0;
        /// <summary>
        /// 0x4A is the Win32 WM_COPYDATA message. WndProc compares each incoming message with it to
        /// pick out status strings sent by another process.
        /// </summary>
        private const int WM_COPYDATA = 0x4A;

        //暗号化用
        private const string AesIV = "IV_PLACEHOLDER__";
        /// <summary>
        /// Encrypt and Decrypt turn the key and IV strings into bytes with UTF-8. With KeySize and
        /// BlockSize both 128, each string must give exactly 16 bytes. Any other length makes the
        /// assignment throw, and the method then returns an empty string.
        /// </summary>
        private const string AesKey = "KEY_PLACEHOLDER_";

        // COPYDATASTRUCT 構造体の定義
        struct COPYDATASTRUCT
        {
            /// <summary>
            /// Field order and types follow the Win32 COPYDATASTRUCT layout that
            /// Marshal.PtrToStructure reads in WndProc: a pointer-sized value, the payload byte
            /// count, then a pointer to the payload. IntPtr keeps the pointers the right width in
            /// both 32-bit and 64-bit processes.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        // WndProc のオーバーライド
        protected override void WndProc(ref Message m)
        {
            // Every window message passes through this try, including the call to base.WndProc. An
            // exception from normal message handling is therefore shown with Logs_MessageBox and
            // swallowed rather than passed on.
            try
            {
                // WM_COPYDATA メッセージの場合
                if (m.Msg == WM_COPYDATA)
                {
                    // LParam points at a COPYDATASTRUCT owned by the sender and is valid only
                    // while this message is being processed, so the payload is copied into a
                    // managed array at once.
                    COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));

                    // A zero-length payload skips all status handling, but the message is still
                    // marked handled below.
                    if (cds.cbData > 0)
                    {
                        byte[] data = new byte[cds.cbData];
                        Marshal.Copy(cds.lpData, data, 0, cds.cbData);
                        // The payload is decoded as ASCII, so only plain ASCII status names
                        // compare correctly. StartsWith ignores anything after the name. Each
                        // recognised status rewrites Settings.line and saves it at once, so the
                        // ON/OFF state survives a restart. A string that matches none of the
                        // branches changes nothing.
                        string strrecv = System.Text.Encoding.ASCII.GetString(data);

                        if (strrecv.StartsWith("PJSIP_SC_UNAUTHORIZED"))
                        {
                            // The four configuration failures each show a modal error dialog and
                            // then set the line to OFF. The sender of WM_COPYDATA waits for this
                            // call to return, so it stays blocked until the user closes the
                            // dialog.
                            Logs_MessageBox.Show("SIPサーバーのダイジェスト認証が失敗しました。\r\nユーザーIDまたはパスワードを確認してください。\r\n\r\n※ダイジェスト認証が必要なのに「行わない」に設定されている可能性もあります。",
                                "ひかり電話ＣＴＩ　設定エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_SC_FORBIDDEN"))
                        {
                            Logs_MessageBox.Show("内線電話番号が拒否されました。\r\n内線電話番号に間違いが無いか確認してください。",
                                "ひかり電話ＣＴＩ　設定エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_SC_NOT_FOUND"))
                        {
                            Logs_MessageBox.Show("SIPサーバーが見つかりません。\r\nネットワーク環境に問題が無いか確認してください。",
                                "ひかり電話ＣＴＩ　設定エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_SC_REQUEST_TIMEOUT"))
                        {
                            Logs_MessageBox.Show("SIPサーバーへのレジスト処理でタイムアウトしました。\r\nSIPサーバーアドレスに間違いが無いか確認してください。", 
                                "ひかり電話ＣＴＩ　設定エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_SC_TRYING"))
                        {
                            // TRYING sets the line to OFF without a dialog, so this status reads
                            // as not connected.
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_SC_OK"))
                        {
                            // OK is the one status that sets the line to ON.
                            Properties.Settings.Default.line = "ON";
                            Properties.Settings.Default.Save();
                        }
                        else if (strrecv.StartsWith("PJSIP_BIND_ERROR"))
                        {
                            // A bind error uses a start-up title on its dialog but otherwise
                            // follows the same pattern: dialog first, then line OFF.
                            Logs_MessageBox.Show("既に別のひかり電話ＣＴＩが起動しているため、\r\nSIPサーバーへのレジスト処理に失敗しました。",
                                "ひかり電話ＣＴＩ　起動エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Properties.Settings.Default.line = "OFF";
                            Properties.Settings.Default.Save();
                        }
                    }
                    // A non-zero result tells the sender the WM_COPYDATA message was handled.
                    // base.WndProc would set it back to 0, so it is not called for this message.
                    m.Result = (IntPtr)1;
                    return;
                }
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                // If an exception is thrown before m.Result is assigned, the message is not marked
                // as handled for the sender.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //エンコード
        public System.Text.Encoding ecUni = System.Text.Encoding.GetEncoding("utf-16");
        /// <summary>
        /// onclick_soushin uses Shift-JIS to turn textBoxWrite into the bytes sent to CTI clients.
        /// </summary>
        public System.Text.Encoding ecSjis = System.Text.Encoding.GetEncoding("shift-jis");

        //変数定義
        TcpListener Listener = null;
        /// <summary>
        /// Background thread that runs ServerListen. ServerStart creates it, and CloseServer aborts
        /// it and sets it back to null. Listener is created on this thread, not on the UI thread.
        /// </summary>
        Thread threadServer = null;
        /// <summary>
        /// Connected CTI clients. addNewClient adds to the list on the UI thread through
        /// BeginInvoke, and deleteClient removes entries by reference. Each client's ClientHandle,
        /// as text, is an item in listBoxClient; that is how a list box selection is mapped back to
        /// a handler.
        /// </summary>
        List<ClientHandler> lstClientHandler = new List<ClientHandler>();
        /// <summary>
        /// SIP client process started by open_child_process. Its standard input is redirected so
        /// close_child_process can write "q" to it. The field keeps the object after the process
        /// exits, so close_child_process checks HasExited before using it.
        /// </summary>
        Process child_process;
        /// <summary>
        /// Container for the components created with it, which are the tray icon and its context
        /// menu. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //スレッドタイマー関連
        private System.Timers.Timer timer_mail;
        /// <summary>
        /// timer_mail ticks every second and timer_wcf every five seconds. Both are
        /// System.Timers.Timer, so Elapsed runs on thread-pool threads and the handlers go through
        /// Invoke for any control access. The Resume branch of the power handler replaces both with
        /// new instances.
        /// </summary>
        private System.Timers.Timer timer_wcf;
        /// <summary>
        /// Tick counter for the mail poll. It starts at -1, so the first tick only raises it to 0.
        /// After that each tick adds one, and the poll runs once the counter passes 60 ×
        /// Recv_Poring (or 900 when Recv_Poring is not a number), then restarts at 0. With "5" the
        /// first poll comes at tick 302 and later polls every 301 ticks.
        /// </summary>
        private long counter_mail = -1;
        /// <summary>
        /// Set to true to make Timer_mail_Elapsed leave at its next check: at the start of a tick,
        /// or after each stored message. Closing, suspend and the server copy set it, sleep so a
        /// running tick can notice it, then stop the timer. It is cleared before the timers run
        /// again.
        /// </summary>
        private bool thread_mail_abort = false;
        /// <summary>
        /// Same role for Timer_wcf_Elapsed, which checks it once per tick before calling
        /// wcf_set_env.
        /// </summary>
        private bool thread_wcf_abort = false;

        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 設定ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 終了ToolStripMenuItem;
        private ToolStripMenuItem 最前面に表示ToolStripMenuItem;
        private ToolStripMenuItem 顧客情報登録ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ライセンス登録ToolStripMenuItem;
        private ToolStripMenuItem 着信履歴ToolStripMenuItem;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem メール履歴表示ToolStripMenuItem;
        private Label label2;
        private GroupBox groupBox3;
        /// <summary>
        /// Listen port for the CTI server. Main_Load replaces the designer text with
        /// Settings.listen_port, and ServerListen parses this text on the server thread when it
        /// binds.
        /// </summary>
        public TextBox textBoxPortNo;
        public Button butStop;
        /// <summary>
        /// Its Enabled state doubles as the server state: StartSock disables it once the listener
        /// thread starts, and StopSock enables it again. Main_Load tests !butStart.Enabled to
        /// choose its start-up balloon.
        /// </summary>
        public Button butStart;
        /// <summary>
        /// Server state colour. It is LightGreen after StartSock succeeds, Navy after CloseServer
        /// or a failed start, and Crimson as set by the designer.
        /// </summary>
        private PictureBox picIndicator;
        private GroupBox groupBox2;
        private Panel panel1;
        public Button butClsRead;
        private Panel panel7;
        private Button butClsWrite;
        private Panel panel6;
        private Label labelLog;
        private Panel panel5;
        private Label labelRead;
        /// <summary>
        /// Read-only record of the call notices that WriteReadText accepts.
        /// </summary>
        public TextBox textBoxRead;
        private Panel panel4;
        public Button butSend;
        /// <summary>
        /// Read-only log that WriteLog appends timestamped lines to.
        /// </summary>
        public TextBox textBoxLog;
        private Panel panel3;
        public Button butClsLog;
        private Panel panel8;
        /// <summary>
        /// Holds one ClientHandle string for each entry of lstClientHandler and is rebuilt by
        /// resetClientListBox. Its MultiSimple selection is the recipient list that onclick_soushin
        /// reads, so the routing methods set the selection before sending.
        /// </summary>
        private ListBox listBoxClient;
        private Label label1;
        /// <summary>
        /// Outgoing text buffer. onclick_soushin sends its whole Text, so the routing methods clear
        /// it and then append the message before calling that method.
        /// </summary>
        public TextBox textBoxWrite;
        private Panel panel9;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ライセンス購入toolStripMenuItem5;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem5;

        //子画面
        Kokyaku f = null;
        Settei fs = null;
        License fl = null;
        TyakushinRireki ft = null;
        MailRireki fm = null;
        Wizrad_CSV fie = null;
        Wizrad_DB fdb = null;
        /// <summary>
        /// fps and fwcf are public and are used by the server-copy handler. It shows fps modeless
        /// and then reads fps.butStart right away to decide whether the connection was made.
        /// </summary>
        public PopSocket fps = null;
        public WCF_Connect fwcf = null;
        InputSvrConnect fisc = null;

        /// <summary>
        /// Builds the controls only. All start-up work waits for the Load event, which
        /// InitializeComponent wires to Main_Load.
        /// </summary>
        public Main()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Start-up, where each step depends on the ones before it. The database restore, upgrade
        /// and reset must come before any query that reads the newer columns of the setting row.
        /// The machine details must be stored before input_cti_setting_for_db writes them. The
        /// server must start before the child-process check, which tests butStart. An early return
        /// or exception skips every later step, including the timers and the update check.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            try
            {
                //------------------------------------------------------
                //初回利用以降の終了時に、バックアップしていたデータベースファイルを
                //リストアする処理（バージョンアップ等時の初期化回避処理)
                //------------------------------------------------------


                //体験版か製品版か判定
                if (Properties.Settings.Default.TM != "OFF+S")
                {
                    // Any TM value other than "OFF+S" runs in trial mode: the license menu items
                    // are shown, and NK, the remaining start count stored as text, drops by one on
                    // each start. NK "3" becomes 2, is saved as "2" and shown as 2 remaining. NK
                    // "0" becomes -1, is stored as "-1" and triggers the limit warning; from then
                    // on it stays at -1. A non-numeric NK makes int.Parse throw into the outer
                    // catch, which ends the load.
                    ライセンス登録ToolStripMenuItem.Visible = true;
                    ライセンス購入toolStripMenuItem5.Visible = true;
                    nokori = int.Parse(Properties.Settings.Default.NK);
                    if (--nokori < 0)
                    {
                        Properties.Settings.Default.NK = "-1";
                        Properties.Settings.Default.Save();
                        Logs_MessageBox.Show("体験版モードでの起動制限回数に達しました。\r\n以後は、一部機能に制限がかかります。\r\n\r\nライセンス登録されますと、機能制限が解除されます。", "製品チェック"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Properties.Settings.Default.NK = nokori.ToString();
                        Properties.Settings.Default.Save();
                        Logs_MessageBox.Show("ライセンス登録されるまでは、体験版モードとなります。" +
                            "\r\n　　　　　　（残り" + nokori.ToString() + "回　起動できます。）", "製品チェック"
                        , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Licensed mode hides both license menu items; they are shown only in trial
                    // mode.
                    ライセンス登録ToolStripMenuItem.Visible = false;
                    ライセンス購入toolStripMenuItem5.Visible = false;
                }

                //設定ファイルの存在チェック（バージョンアップ等のチェック）
                Configuration config =
                    ConfigurationManager.OpenExeConfiguration(
                    ConfigurationUserLevel.PerUserRoamingAndLocal);
                // A ".old" copy next to the per-user configuration file triggers a restore. The
                // restore flag is raised in memory, and the current database file is copied to
                // hd_cti.sdf.old, whose path becomes the restore source. Neither setting is saved
                // here; both are used by the block just below.
                if (File.Exists(config.FilePath + ".old"))
                {
                    Properties.Settings.Default.InnorDB_Restore = "ON";

                    //データベースファイルをバックアップ（バージョンアップ等のチェック）
                    string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                           "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\hd_cti.sdf";

                    //データベースファイルが存在していたら、上書きコピーする
                    if (File.Exists(db_file))
                    {
                        // Overwrite is allowed, so a backup left by an earlier start is replaced.
                        File.Copy(db_file, db_file + ".old", true);
                        Properties.Settings.Default.InnorDB_Restore_FPash = db_file + ".old";
                    }
                }
                // The flag may also be ON from the saved settings, in which case the stored
                // InnorDB_Restore_FPash is the source. InnerDB_Restore needs both that file and
                // the live database to exist, and an empty path fails.
                if (Properties.Settings.Default.InnorDB_Restore == "ON")
                {
                    // After a restore, the schema is upgraded first, because read_setting_from_DB
                    // reads columns that exist only after the upgrade. Either early return below
                    // skips the cleanup further down and leaves the .old files in place, so the
                    // next start finds the configuration backup again and repeats the restore.
                    if (InnerDB_Restore(Properties.Settings.Default.InnorDB_Restore_FPash))
                    {
                        //リストアしたDBのアップグレードを行う
                        if (!db_upgrade())
                        {
                            Logs_MessageBox.Show("内部データベースのアップグレード処理に失敗しました。", "確認"
                                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        //self変数を更新
                        if (!read_setting_from_DB())
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }

                        //SIP初期設定を最新化
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_sip_svr_addr)) Properties.Settings.Default.sip_svr_addr = Properties.Settings.Default.IDBR_sip_svr_addr;
                        // Non-empty IDBR_* settings, together with the one on the line above,
                        // override the SIP values just loaded from the database. They come after
                        // read_setting_from_DB so that its values do not replace them, and the
                        // single Save below persists both.
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_user_id)) Properties.Settings.Default.user_id = Properties.Settings.Default.IDBR_user_id;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_passwd)) Properties.Settings.Default.passwd = Properties.Settings.Default.IDBR_passwd;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_port)) Properties.Settings.Default.port = Properties.Settings.Default.IDBR_port;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_inner_number)) Properties.Settings.Default.inner_number = Properties.Settings.Default.IDBR_inner_number;
                        if (!string.IsNullOrEmpty(Properties.Settings.Default.IDBR_dijest_ninsyou)) Properties.Settings.Default.cmb_dijest_ninsyou = Properties.Settings.Default.IDBR_dijest_ninsyou;
                        Properties.Settings.Default.Save();

                        Logs_MessageBox.Show("内部データベースがリストアされました。", "確認"
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // A failed restore only shows a message. Start-up then continues with the
                        // current database, and db_upgrade is not run on this path.
                        Logs_MessageBox.Show("内部データベースのリストアに失敗しました。", "確認"
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    //リストア完了処理
                    Properties.Settings.Default.InnorDB_Restore = "OFF";
                    // The flag and path are cleared whether or not the restore worked, and the
                    // trigger file is deleted below, so a failed restore is not retried on the
                    // next start.
                    Properties.Settings.Default.InnorDB_Restore_FPash = "";
                    Properties.Settings.Default.Save();

                    //バックアップしていた設定ファイルがあったら必ず削除する
                    if (File.Exists(config.FilePath + ".old"))
                    {
                        // Deleting the configuration backup removes the trigger checked above. The
                        // database copy is deleted only inside this branch, so an hd_cti.sdf.old
                        // without a configuration backup is left alone.
                        File.Delete(config.FilePath + ".old");

                        //データベースファイルの退避ファイルがあったら削除する
                        string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                               "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\hd_cti.sdf";
                        if (File.Exists(db_file + ".old"))
                        {
                            File.Delete(db_file + ".old");
                        }
                    }
                }
                else
                {
                    //DBアップグレード処理
                    if (!db_upgrade())
                    {
                        // Without a pending restore, db_upgrade runs on every start and does
                        // nothing when the stored version is in none of its lists. A failure ends
                        // the load before the machine details, the server and the timers.
                        Logs_MessageBox.Show("内部データベースのアップグレード処理に失敗しました。", "確認"
                                , MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }


                // A pending reset copies the template .\hd_cti.sdf, resolved against the current
                // working directory, over the live database. It then rebuilds the Hikari Denwa CTI
                // folder tree under the user's documents folder. The flag is cleared even when the
                // copy fails, so the reset is attempted only once.
                if (Properties.Settings.Default.InnorDB_Syokika == "ON")
                {
                    //内部データベースを初期化する
                    //①内部データベースを初期状態にする
                    if (InnerDB_Clear())
                    {
                        Logs_MessageBox.Show("内部データベースが初期化されました。", "確認"
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);

                        //①の処理と合わせて、ユーザーデータ格納フォルダも再作成
                        string user_document = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        // Directory.Delete with recursive set to true removes everything under the
                        // folder, saved mail files included, and throws if the folder does not
                        // exist. Any failure goes to the catch, which shows one message and leaves
                        // the remaining folders uncreated.
                        try
                        {
                            System.IO.Directory.Delete(user_document + "\\Hikari Denwa CTI", true);
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\picture");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\tegaki");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\gazoutemp");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail");
                            // These mail subfolder names match the paths used by
                            // Timer_mail_Elapsed and save_mail_imap. If one is missing, GetFiles
                            // or WriteTo throws there.
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\INBOX");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\INBOX.Sent");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\INBOX.Sent Items");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\INBOX_Sent");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\INBOX_Sent Items");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\Sent");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\mail\\Sent Items");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\db_backup");
                            System.IO.Directory.CreateDirectory(user_document + "\\Hikari Denwa CTI\\pdf");
                        }
                        catch
                        {
                            Logs_MessageBox.Show("データフォルダの再作成に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        Logs_MessageBox.Show("内部データベースの初期化に失敗しました。", "確認"
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    //初期化完了処理（内部データベースの初期化回避）
                    Properties.Settings.Default.InnorDB_Syokika = "OFF";
                    Properties.Settings.Default.Save();
                }

                //内部データベースが初期化状態かチェックし、初期化状態の時は
                //設定値を初期化する。
                logger.Debug("内部データベースが初期化状態かチェックし、初期化状態の時は設定値を初期化する。");

                // Check_InnerDB_is_Cleared is true when row '01' of setting exists and every
                // column it checks is empty. Settings.Reset returns every user setting to its
                // default, so the connection string (App_Data), the license mode, the trial count
                // and the upgrade flag are saved first and written back. Without that step, the
                // trial count would return to its default and the next database connection would
                // use the default App_Data.
                if (Check_InnerDB_is_Cleared())
                {
                    string app_dt = Properties.Settings.Default.App_Data;
                    string sa_tmt = Properties.Settings.Default.TM;
                    string sa_ntm = Properties.Settings.Default.NK;
                    bool sa_upg = Properties.Settings.Default.IsUpgrated;
                    Properties.Settings.Default.Reset();
                    Properties.Settings.Default.App_Data = app_dt;
                    Properties.Settings.Default.TM = sa_tmt;
                    Properties.Settings.Default.NK = sa_ntm;
                    Properties.Settings.Default.IsUpgrated = sa_upg;
                    Properties.Settings.Default.Save();
                }

                //イベント設定
                Application.ApplicationExit += new EventHandler(this.OnApplicationExit);

                //電源管理イベントの追加
                Microsoft.Win32.SystemEvents.PowerModeChanged
                    += new Microsoft.Win32.PowerModeChangedEventHandler(
                        SystemEvents_PowerModeChanged);

                //処理開始
                Cursor.Current = Cursors.WaitCursor;

                //過去値反映
                textBoxPortNo.Text = Properties.Settings.Default.listen_port;


                //コンピュータ名、IPアドレス、MACアドレスを取得する
                logger.Debug("コンピュータ名、IPアドレス、MACアドレスを取得する");
                // get_computer_info must run before input_cti_setting_for_db, which writes the
                // values it stores in the settings. Either failure ends the load, so the server,
                // the child process and the timers do not start.
                if (!get_computer_info())
                {
                    Logs_MessageBox.Show("ＰＣ機器情報の取得に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //CTIサーバー機能設定を内部データベースへ登録する
                logger.Debug("CTIサーバー機能設定を内部データベースへ登録する");
                if (!input_cti_setting_for_db())
                {
                    Logs_MessageBox.Show("CTIサーバー機能設定を内部データベースへ登録する処理に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //最前面初期化処理
                if (Properties.Settings.Default.top_most == "ON")
                {
                    最前面に表示ToolStripMenuItem.Checked = true;
                }
                else
                {
                    最前面に表示ToolStripMenuItem.Checked = false;
                }

                //Startボタンをクリック
                logger.Debug("Startボタンをクリック");
                // The server starts only when a listen port was saved. textBoxPortNo was just set
                // from the same setting, so an empty setting leaves the server stopped and
                // butStart enabled.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.listen_port))
                {
                    butStart_Click(sender, e);
                }
                
                //子プロセスの起動処理
                logger.Debug("子プロセスの起動処理 スタート");
                // open_child_process runs first in every case; the && then also requires the
                // server to be running, which shows as butStart being disabled. Success gets a 1 s
                // balloon. Every other case gets a 10 s balloon with either the trial-ended text
                // or a prompt to complete the settings, and a server that failed to start falls
                // into this second group.
                if (open_child_process() && (!butStart.Enabled))
                {
                    if (Properties.Settings.Default.TM != "OFF+S")
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ（体験版）";
                    }
                    else
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ";
                    }
                    notifyIcon1.BalloonTipText = "システムが起動しました。";
                    notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                    notifyIcon1.ShowBalloonTip(1000);
                }
                else
                {
                    if (Properties.Settings.Default.TM != "OFF+S")
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ（体験版）";
                        // NK below zero means the trial limit has been reached. open_child_process
                        // returns false in that state without starting anything.
                        if (int.Parse(Properties.Settings.Default.NK) < 0)
                        {
                            notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n（理由：体験版モード終了）";
                            notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
                        }
                        else
                        {
                            notifyIcon1.BalloonTipText = "システムが起動しました。\n初期設定を行ってください。";
                            notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                        }
                    }
                    else
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ";
                        notifyIcon1.BalloonTipText = "システムが起動しました。\n初期設定を行ってください。";
                        notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                    }
                    notifyIcon1.ShowBalloonTip(10000);

                }
                logger.Debug("子プロセスの起動処理 エンド");

                //スレッド起動処理（メール）
                thread_mail_abort = false;
                // Both abort flags are cleared before the timers exist, so the first ticks are not
                // skipped. The timers keep firing until stopped, because AutoReset stays at its
                // default of true.
                thread_wcf_abort = false;
                // A one-second tick only moves counter_mail forward; the actual poll interval
                // comes from Recv_Poring, as traced at counter_mail.
                timer_mail = new System.Timers.Timer();
                timer_mail.Interval = 1000; // 単位：ミリ秒
                timer_mail.Elapsed += new System.Timers.ElapsedEventHandler(Timer_mail_Elapsed);
                timer_mail.Start();

                //スレッド起動処理（WCF）
                timer_wcf = new System.Timers.Timer();
                // The WCF timer has no counter: every 5 s tick calls wcf_set_env.
                timer_wcf.Interval = 5000; // 単位：ミリ秒
                timer_wcf.Elapsed += new System.Timers.ElapsedEventHandler(Timer_wcf_Elapsed);
                timer_wcf.Start();

                //処理終了
                Cursor.Current = Cursors.Default;


                logger.Debug("機器情報取得");
                // cr becomes the query string of the update check: "?" followed by the Base64 of
                // the encrypted, comma-joined MAC address, OS version, 32/64, product version, TM
                // and an empty flag. The last field is empty, so the plain text ends with a comma.
                // Encrypt returns "" on its own failure, which leaves cr as just "?". The catch
                // here covers the other steps and leaves cr empty.
                string cr = "";
                try
                {
                    //機器情報の取得
                    string sa_mac_addr = Properties.Settings.Default.mac_addr;
                    OperatingSystem sa_os = System.Environment.OSVersion;
                    string sa_OS_version = sa_os.Version.ToString();
                    // Is64BitOperatingSystem reports the operating system, not the process, so a
                    // 32-bit process on 64-bit Windows sends "64".
                    string sa_OS_bit     = "32";
                    if (System.Environment.Is64BitOperatingSystem)
                    {
                        sa_OS_bit    = "64";
                    }
                    string sa_app_version = System.Windows.Forms.Application.ProductVersion;
                    string sa_license = Properties.Settings.Default.TM;
                    string sa_chk_flg = "";
                    string encrypted_str = Encrypt(
                        sa_mac_addr + "," + 
                        sa_OS_version + "," +
                        sa_OS_bit + "," +
                        sa_app_version + "," +
                        sa_license + "," +
                        sa_chk_flg 
                        );

                    cr = "?" + encrypted_str;
                }
                catch
                {
                    cr = "";
                }

                logger.Debug("自動アップグレード処理　スタート");
                // AutoUpdater.NET runs the update check against the update description with cr
                // appended, which passes the encrypted machine details to the server.
                AutoUpdaterDotNET.AutoUpdater.Start(
                    "https://cti-vendor.example/update_sw/Hikari_Denwa_CTI/autoupdate.xml" + cr);
                logger.Debug("自動アップグレード処理　エンド");

            }
            catch (Exception ex)
            {
                // Any exception ends the load here, and the steps after the failing one, such as
                // starting the timers, do not run.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// AES-128 in CBC mode with PKCS7 padding, applied to the UTF-16LE bytes of text and
        /// returned as Base64. A 10-character string is 20 bytes, padded to 32, which encodes to 44
        /// Base64 characters. Every exception, including a key or IV of the wrong byte length, is
        /// caught and gives "".
        /// </summary>
        private string Encrypt(string text)
        {
            try
            {
                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Encoding.Unicode is UTF-16LE; Decrypt must read the result with the same
                // encoding to get the text back.
                byte[] src = Encoding.Unicode.GetBytes(text);
                using (ICryptoTransform encrypt = aes.CreateEncryptor())
                {
                    byte[] dest = encrypt.TransformFinalBlock(
                                   src, 0, src.Length);
                    return System.Convert.ToBase64String(dest);
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reverses Encrypt with the same key, IV, mode and padding and reads the result as
        /// UTF-16LE. Invalid Base64, a decoded length that is not a multiple of 16 bytes, or bad
        /// padding throws and returns "".
        /// </summary>
        private string Decrypt(string text)
        {
            try
            {
                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                byte[] src = System.Convert.FromBase64String(text);
                using (ICryptoTransform decrypt = aes.CreateDecryptor())
                {
                    byte[] dest = decrypt.TransformFinalBlock(
                                   src, 0, src.Length);
                    return Encoding.Unicode.GetString(dest);
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// True only when row id '01' of setting exists and every checked column is empty or NULL;
        /// DBNull converts to "". The first non-empty column returns false at once, and a missing
        /// row also gives false. A missing column throws inside the try, shows a dialog and gives
        /// false, which is why Main_Load runs db_upgrade before this check. Open failures happen
        /// before the try and reach the caller.
        /// </summary>
        private bool Check_InnerDB_is_Cleared()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(
               Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {

                string sql = "SELECT * FROM setting WHERE id = '01'";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // The connection is closed once the DataSet is filled; the checks below read only
                // the in-memory table.
                cn.Close();

                //対象はヘッダテーブル
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //初期化チェック
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["sip_svr_addr"].ToString()))
                    return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["user_id"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["passwd"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["chk_auto_douki"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["cmb_douki_kokyaku"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["cmb_douki_tyakushin"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["cmb_douki_settei"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["disp_timer"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["tou_mess"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["mitou_mess1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["mitou_mess2"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["USER_NM"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["Mail"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["AccountKbn"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["Tsuuchi1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["Tsuuchi_Maddr_1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["MojiCode1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["chk_web_1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["site_1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["url_str_1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["chk_prog1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["cmb_prog_jikyoku1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["txt_prog_path1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["chk_brow1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["cmb_brow_jikyoku1"].ToString()))
                        return status;
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["txt_brow_url1"].ToString()))
                        return status;

                    status = true;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
            return status;
        }


        /// <summary>
        /// Stores the host name, an IPv4 address, a gateway and a MAC address in the settings.
        /// Adapters that are down, loopback or tunnel, or whose name contains "Npcap Loopback
        /// Adapter", are skipped. The search stops at the first eligible adapter that has an IPv4
        /// address not starting with 169.254., and the gateway and MAC stored come from that
        /// adapter. The method returns false only when an exception occurs.
        /// </summary>
        private bool get_computer_info()
        {
            bool status = false;
            //一応初期化
            bool find_lan = false;
            string host_name = "";
            string lan_addr = "";
            string gw_inf = "";
            string mac_addr = "";

            try
            {
                host_name = Dns.GetHostName();
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface n in adapters)
                {
                    //動作状態チェック、ループバック、TUNPELアダプター
                    //Npcap Loopback Adapter(ミラーリング設定用のアダプター、WiresharkやSNIFFER起動時に設定される)は除外
                    if ((n.OperationalStatus == OperationalStatus.Up) &&
                        (n.NetworkInterfaceType != NetworkInterfaceType.Loopback) &&
                        (n.NetworkInterfaceType != NetworkInterfaceType.Tunnel && n.Name.IndexOf("Npcap Loopback Adapter") < 0))
                    {
                        IPInterfaceProperties adapterProperties = n.GetIPProperties();
                        UnicastIPAddressInformationCollection uni_collection = adapterProperties.UnicastAddresses;
                        foreach (UnicastIPAddressInformation uni in uni_collection)
                        {
                            // lan_addr is overwritten by every address examined. When no adapter
                            // has a usable IPv4 address, the stored value is the last address
                            // seen, which may be IPv6 or link-local. gw_inf and mac_addr likewise
                            // keep the last eligible adapter's values.
                            lan_addr = uni.Address.ToString();
                            //パケロスによる通信不良対策で169.254.*.*をIPv4から除外
                            if (uni.Address.AddressFamily == AddressFamily.InterNetwork && !lan_addr.StartsWith("169.254."))
                            {
                                find_lan = true;
                                break;
                            }
                        }

                        // The adapter's first gateway is taken. An adapter with no gateway leaves
                        // gw_inf at the value from an earlier adapter, or empty.
                        GatewayIPAddressInformationCollection gateway_collection = adapterProperties.GatewayAddresses;
                        foreach (GatewayIPAddressInformation gateway in gateway_collection)
                        {
                            gw_inf = gateway.Address.ToString();
                            break;
                        }

                        PhysicalAddress macaddr = n.GetPhysicalAddress();
                        // PhysicalAddress.ToString gives the hex digits with no separators, for
                        // example twelve characters for an Ethernet adapter.
                        mac_addr = macaddr.ToString();
                        if (find_lan)
                        {
                            break;
                        }
                    }
                }

                // Saved before returning so that input_cti_setting_for_db and the update check in
                // Main_Load can read these values.
                Properties.Settings.Default.pc_name = host_name;
                Properties.Settings.Default.ip_addr = lan_addr;
                Properties.Settings.Default.gw_addr = gw_inf;
                Properties.Settings.Default.mac_addr = mac_addr;
                Properties.Settings.Default.Save();

                status = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }

            return status;
        }

        /// <summary>
        /// Overwrites the live database with the template .\hd_cti.sdf from the working directory.
        /// It copies only when the live file already exists; a missing live file returns false
        /// without copying. A missing template throws, shows a dialog and returns false.
        /// </summary>
        private bool InnerDB_Clear()
        {
            bool status = false;

            try
            {
                string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\hd_cti.sdf";
                if (File.Exists(db_file))
                {
                    File.Copy(".\\hd_cti.sdf", db_file, true);
                    status = true;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }

            return status;
        }

        /// <summary>
        /// Copies restore_path over the live database. It returns false without copying when the
        /// path is empty or either file is missing. Copy errors, such as a file held open by
        /// another process, show a dialog and return false.
        /// </summary>
        private bool InnerDB_Restore(string restore_path)
        {
            bool status = false;

            try
            {
                if (restore_path != "")
                {
                    string db_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                    "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\hd_cti.sdf";
                    if ((File.Exists(restore_path)) && (File.Exists(db_file)))
                    {
                        File.Copy(restore_path, db_file, true);
                        status = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }

            return status;
        }

        /// <summary>
        /// Shutdown order: raise both abort flags, block the UI thread for 3 s so a running tick
        /// can notice them, stop both timers, stop the CTI server, then stop the child process. The
        /// timers are stopped after the wait, so a tick that starts during the wait still leaves at
        /// its first check. The result of close_child_process is not used here; exceptions inside
        /// it are shown there.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //スレッド起動処理（メール）
                thread_mail_abort = true;
                thread_wcf_abort = true;
                logger.Debug("動作中の全てのスレッドを強制終了させる");
                System.Threading.Thread.Sleep(3000); //スレッドタイマー内の処理が終わるの待つ
                logger.Debug("全スレッドが終了するまで3秒待つ");
                timer_mail.Stop();
                logger.Debug("スレッドタイマー（メール用）の停止");
                timer_wcf.Stop();
                logger.Debug("スレッドタイマー（WCF用）の停止");

                //Stopボタンをクリック
                butStop_Click(sender, e);

                logger.Debug("Stopボタン押下");

                //子プロセスの終了処理
                if (!close_child_process())
                {
                }
                logger.Debug("子プロセスの終了処理");

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Starts the SIP client with the account stored in the settings. With digest
        /// authentication ("行う") it needs the server address, user ID, inner number, password and
        /// local port; otherwise only the server address, inner number and port. It returns false
        /// without starting when the trial is over or a required value is empty. It also returns
        /// false when Start throws, for example because the executable cannot be found.
        /// </summary>
        private bool open_child_process()
        {
            try
            {
                if (Properties.Settings.Default.TM != "OFF+S")
                {
                    if (int.Parse(Properties.Settings.Default.NK) < 0)
                    {
                        return false;
                    }
                }

                //LOG出力先設定
                string log_file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                        "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\Logs\\Pjsua_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";

                //入力必須チェック
                if (Properties.Settings.Default.cmb_dijest_ninsyou == "行う")
                {
                    if ((!string.IsNullOrEmpty(Properties.Settings.Default.sip_svr_addr)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.user_id)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.inner_number)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.passwd)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.port)))
                    {
                        child_process = new Process();
                        // Each start logs to a new file in the Logs folder under ApplicationData,
                        // named Pjsua_ plus the start time to the second. The executable is named
                        // without a path.
                        child_process.StartInfo.FileName = "pjsua-i386-Win32.exe";
                        // The identity is sip:<inner_number>@<server>, so inner number 201 gives
                        // --id=sip:201@ followed by the server address, and --registrar uses the
                        // same server. The user name, password and log path are wrapped in quotes
                        // so that spaces stay inside one argument; the other values are not
                        // quoted.
                        child_process.StartInfo.Arguments = "--id=sip:" + Properties.Settings.Default.inner_number +
                                "@" + Properties.Settings.Default.sip_svr_addr +
                                " --registrar=sip:" + Properties.Settings.Default.sip_svr_addr +
                                " --realm=*" +
                                " --username=\"" + Properties.Settings.Default.user_id + "\"" +
                                " --password=\"" + Properties.Settings.Default.passwd + "\"" +
                                " --local-port=" + Properties.Settings.Default.port +
                                " --log-file=\"" + log_file + "\"" +
                                " --log-level=6 --app-log-level=0 --no-tones";
                        // No console window, no shell, and redirected standard input.
                        // UseShellExecute must be false for the redirection to work, and
                        // close_child_process writes "q" to that redirected input.
                        child_process.StartInfo.CreateNoWindow = true;
                        child_process.StartInfo.UseShellExecute = false;
                        child_process.StartInfo.RedirectStandardInput = true;
                        child_process.Start();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    //ダイジェスト認証なしモード
                    if ((!string.IsNullOrEmpty(Properties.Settings.Default.sip_svr_addr)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.inner_number)) &&
                            (!string.IsNullOrEmpty(Properties.Settings.Default.port)))
                    {
                        child_process = new Process();
                        child_process.StartInfo.FileName = "pjsua-i386-Win32.exe";
                        // Same command without --username and --password, for the mode that
                        // registers without digest credentials.
                        child_process.StartInfo.Arguments = "--id=sip:" + Properties.Settings.Default.inner_number +
                                "@" + Properties.Settings.Default.sip_svr_addr +
                                " --registrar=sip:" + Properties.Settings.Default.sip_svr_addr +
                                " --realm=* " +
                                " --local-port=" + Properties.Settings.Default.port +
                                " --log-file=\"" + log_file + "\"" +
                                " --log-level=6 --app-log-level=0 --no-tones";
                        child_process.StartInfo.CreateNoWindow = true;
                        child_process.StartInfo.UseShellExecute = false;
                        child_process.StartInfo.RedirectStandardInput = true;
                        child_process.Start();
                    }
                    else
                    {
                        return false;
                    }
                }
                // true only means the process was started, not that registration succeeded.
                return true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        // イベントハンドラ定義部分
        //標準出力用
        private static void OutputHandler(object o, DataReceivedEventArgs args)
        {
            // 標準出力に書き込まれた時
            if (args.Data.IndexOf("DISCONNECTED") != -1)
            {
                Console.WriteLine("回線が切断されました。", args.Data);
            }
        }

        //エラー出力用
        private static void ErrorHandler(object o, DataReceivedEventArgs args)
        {
            //　標準エラ-出力に書き込まれた時
            Console.WriteLine("ERR>{0}", args.Data);
        }

        /// <summary>
        /// Returns true when there is nothing to stop (no process, or it has already exited) and
        /// after stopping it. In an expired trial it returns false before touching the process, so
        /// a running child keeps running; disp_settei turns that false into the trial-ended
        /// balloon. Otherwise it asks the process to quit, waits up to 10 s and kills it if it is
        /// still running. A kill still returns true, and exceptions show a dialog and return false.
        /// </summary>
        private bool close_child_process()
        {
            //子プロセスの存在チェック
            try
            {
                if (child_process == null)
                {
                    return true;
                }
                if (child_process.HasExited)
                {
                    return true;
                }

                if (Properties.Settings.Default.TM != "OFF+S")
                {
                    if (int.Parse(Properties.Settings.Default.NK) < 0)
                    {
                        return false;
                    }
                }

                // 窓の無い子プロセス（Mono では Responding が常に false）にも q を送る
                if (child_process.Responding || child_process.MainWindowHandle == IntPtr.Zero)
                {
                    // The process was started with RedirectStandardInput, so StandardInput is
                    // available; "q" and a newline are written as if typed.
                    StreamWriter sout = child_process.StandardInput;
                    sout.Write("q");
                    sout.Write("\n");
                }
                else
                {
                    child_process.CloseMainWindow();
                }
                // WaitForExit(10000) returns after at most 10 s, and HasExited then decides
                // whether Kill is needed.
                child_process.WaitForExit(10000);
                if (!child_process.HasExited)
                {
                    child_process.Kill();
                    Logs_MessageBox.Show("子プロセスが応答しなかったため、強制終了しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }



        /// <summary>
        /// Asks for confirmation. Close then raises FormClosing, which performs the full shutdown.
        /// </summary>
        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // アプリケーションを終了する
            try
            {
                if (Logs_MessageBox.Show(
                    "ひかり電話ＣＴＩを終了してもよろしいですか？",
                    "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                       == DialogResult.OK)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the settings dialog. Only when it closes with OK does it restart everything that
        /// depends on the settings: it stops the CTI server, stops the child process and starts it
        /// again with the new values, starts the server, and resets counter_mail. A balloon reports
        /// how the child process restart went; the server is restarted whatever that outcome was.
        /// </summary>
        private void disp_settei(object sender, EventArgs e)
        { 
            try
            {
                // ret starts as Cancel, so when fs is already set, meaning the dialog is open, the
                // method returns without doing anything.
                DialogResult ret = DialogResult.Cancel;

                //設定画面の起動
                if (fs == null)
                {
                    fs = new Settei();
                    ret = fs.ShowDialog(this);
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }

                //OKボタン以外で閉じたとき
                if (ret != DialogResult.OK)
                {
                    return;
                }

                //処理開始
                Cursor.Current = Cursors.WaitCursor;

                //Stopボタンをクリック
                logger.Debug("Stopボタン押下");
                butStop_Click(sender, e);

                //子プロセスの終了処理
                logger.Debug("子プロセスの終了処理　スタート");
                // A false from close_child_process means the old process could not be stopped or
                // the trial is over; the new process is not started in that case.
                if (!close_child_process())
                {
                    if (Properties.Settings.Default.TM != "OFF+S")
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ（体験版）";
                        if (int.Parse(Properties.Settings.Default.NK) < 0)
                        {
                            notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n（理由：体験版モード終了）";
                        }
                        else
                        {
                            notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n状況を確認してください。";
                        }
                    }
                    else
                    {
                        notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ";
                        notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n状況を確認してください。";
                    }

                    notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
                    notifyIcon1.ShowBalloonTip(10000);
                }
                else
                {
                    //子プロセスの再起動処理
                    if (open_child_process())
                    {
                        if (Properties.Settings.Default.TM != "OFF+S")
                        {
                            notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ（体験版）";
                        }
                        else
                        {
                            notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ";
                        }
                        notifyIcon1.BalloonTipText = "子プロセスが再起動しました。";
                        notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                        notifyIcon1.ShowBalloonTip(1000);
                    }
                    else
                    {
                        if (Properties.Settings.Default.TM != "OFF+S")
                        {
                            notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ（体験版）";
                            if (int.Parse(Properties.Settings.Default.NK) < 0)
                            {
                                notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n（理由：体験版モード終了）";
                            }
                            else
                            {
                                notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n状況を確認してください。";
                            }
                        }
                        else
                        {
                            notifyIcon1.BalloonTipTitle = "ひかり電話ＣＴＩ";
                            notifyIcon1.BalloonTipText = "子プロセスの再起動に失敗しました。\n状況を確認してください。";
                        }
                        notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
                        notifyIcon1.ShowBalloonTip(10000);
                    }
                }
                logger.Debug("子プロセスの終了処理　エンド");

                //Startボタンをクリック
                butStart_Click(sender, e);
                // With -1, the next tick only brings the counter to 0, so the first poll under the
                // new settings comes a full interval later, as traced at counter_mail.
                counter_mail = -1; //メール受信をリセット

                //処理終了
                Cursor.Current = Cursors.Default;
                

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void 設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disp_settei(sender, e);
        }

        /// <summary>
        /// Flips the menu check and stores top_most as "ON" or "OFF", both in the settings and in
        /// the database. input_setting_for_db writes the whole group of SIP and popup settings, not
        /// only top_most. Its result is not used because failures already show a dialog there.
        /// </summary>
        private void 最前面に表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //最前面
            try
            {
                if (最前面に表示ToolStripMenuItem.Checked)
                {
                    最前面に表示ToolStripMenuItem.Checked = false;
                    Properties.Settings.Default.top_most = "OFF";
                    Properties.Settings.Default.Save();
                    if (!input_setting_for_db())
                    {
                    }
                }
                else
                {
                    最前面に表示ToolStripMenuItem.Checked = true;
                    Properties.Settings.Default.top_most = "ON";
                    Properties.Settings.Default.Save();
                    if (!input_setting_for_db())
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removal works with new delegate instances because delegates compare equal when they wrap
        /// the same method on the same object. SystemEvents is static, so a handler left attached
        /// would keep this form reachable after it closes.
        /// </summary>
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            //アプリケーションイベントの解放
            //解放しないと何回もアプリケーションを開くたびにイベントハンドラの二重登録が起こり余計に処理が走る
            try
            {
                Application.ApplicationExit -= new EventHandler(OnApplicationExit);
                logger.Debug("イベントを解放する");

                //電源管理イベントの解放
                //解放しないと何回もアプリケーションを開くたびにイベントハンドラの二重登録が起こり余計に処理が走る
                Microsoft.Win32.SystemEvents.PowerModeChanged
                    -= new Microsoft.Win32.PowerModeChangedEventHandler(
                        SystemEvents_PowerModeChanged);

                logger.Debug("電源状態変更時のハンドラのイベントを解放する");

                // NotifyIconを表示しないようにする
                notifyIcon1.Visible = false;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Hides the tray icon when the application exits; setting Visible to false again after
        /// Main_FormClosed has no further effect.
        /// </summary>
        private void OnApplicationExit(object sender, EventArgs e)
        {
            // アプリケーション終了時の使用中のリソースを解放します
            try
            {
                notifyIcon1.Visible = false;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens Kokyaku modally, using the create, show, close, dispose and null pattern shared by
        /// the child dialogs, so a second click while it is open does nothing.
        /// </summary>
        private void 顧客情報登録ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (f == null)
                {
                    f = new Kokyaku();
                    f.ShowDialog(this);
                    f.Close();
                    f.Dispose();
                    f = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Reads TM again after the License dialog closes. If it has become "OFF+S", the form
        /// closes, which runs the full FormClosing shutdown, and the application restarts.
        /// Main_Load then re-evaluates the license mode, including the purchase menu item that is
        /// not hidden here.
        /// </summary>
        private void ライセンス登録ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (fl == null)
                {
                    fl = new License();
                    fl.ShowDialog(this);
                    fl.Close();
                    fl.Dispose();
                    fl = null;
                }

                if (Properties.Settings.Default.TM != "OFF+S")
                {
                    ライセンス登録ToolStripMenuItem.Visible = true;
                }
                else
                {
                    ライセンス登録ToolStripMenuItem.Visible = false;

                    Logs_MessageBox.Show("製品内容を正しく反映するためにシステムを再起動します。", "確認",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.Close();
                    System.Windows.Forms.Application.Restart();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same modal pattern for TyakushinRireki.
        /// </summary>
        private void 着信履歴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (ft == null)
                {
                    ft = new TyakushinRireki();
                    ft.ShowDialog(this);
                    ft.Close();
                    ft.Dispose();
                    ft = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same modal pattern for MailRireki.
        /// </summary>
        private void メール履歴表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (fm == null)
                {
                    fm = new MailRireki();
                    fm.ShowDialog(this);
                    fm.Close();
                    fm.Dispose();
                    fm = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows version_info modally. The local f hides the Kokyaku field of the same name within
        /// this method.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            version_info f = new version_info();
            f.ShowDialog(this);
        }

        /// <summary>
        /// Opens the help page through the shell, which uses the default handler for the address.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //ヘルプページ
            System.Diagnostics.Process.Start("http://cti-vendor.example/wp/?page_id=5478");
        }

        /// <summary>
        /// Clicking any balloon opens the settings dialog, success balloons included.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            disp_settei(sender, e);
        }


        /// <summary>
        /// Opens the purchase page through the shell.
        /// </summary>
        private void ライセンス購入toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vector.co.jp/soft/winnt/business/se504728.html");
        }

        /// <summary>
        /// 電源状態変更時のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SystemEvents_PowerModeChanged(object sender,
                Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // Suspend stops both timers and the CTI server, with a 1 s wait instead of the 3 s
            // used at closing; the child process is not stopped. Resume clears the abort flags,
            // creates new timers, waits 3 s and starts the server again. Other power modes do
            // nothing.
            logger.Debug("電源状態変更時のハンドライベント処理開始");
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                switch (e.Mode)
                {
                    case Microsoft.Win32.PowerModes.Suspend: //サスペンドになる場合

                        //動作中のスレッドは一度ぜんぶ停止させる
                        thread_mail_abort = true;
                        thread_wcf_abort = true;
                        logger.Debug("動作中の全てのスレッドを強制終了させる");
                        System.Threading.Thread.Sleep(1000); //スレッドタイマー内の処理が終わるの待つ
                        logger.Debug("全スレッドが終了するまで1秒待つ");
                        timer_mail.Stop();
                        logger.Debug("スレッドタイマー（メール用）の停止");
                        timer_wcf.Stop();
                        logger.Debug("スレッドタイマー（WCF用）の停止");

                        //Stopボタンをクリック
                        butStop_Click(sender, e);
                        logger.Debug("Stopボタン押下");

                        WriteLog("サスペンドされました。");
                        break;

                    case Microsoft.Win32.PowerModes.Resume: //サスペンドから回復

                        //全スレッドのスレッド強制終了フラグを下す
                        thread_mail_abort = false;
                        thread_wcf_abort = false;
                        logger.Debug("全てのスレッドの強制終了フラグをリセットする");


                        // Resetting counter_mail makes the first poll after resume wait a full
                        // interval.
                        counter_mail = -1;
                        // New timer objects replace the ones stopped at Suspend, with the same
                        // intervals and handlers as in Main_Load.
                        logger.Debug("スレッドタイマー再設定");

                        //スレッドタイマー設定
                        timer_mail = new System.Timers.Timer();
                        timer_mail.Interval = 1000; // 単位：ミリ秒
                        timer_mail.Elapsed += new System.Timers.ElapsedEventHandler(Timer_mail_Elapsed);
                        timer_mail.Start();
                        logger.Debug("スレッドタイマーの設定＆スタート（メール用）");

                        //スレッドタイマー設定
                        timer_wcf = new System.Timers.Timer();
                        timer_wcf.Interval = 5000; // 単位：ミリ秒
                        timer_wcf.Elapsed += new System.Timers.ElapsedEventHandler(Timer_wcf_Elapsed);
                        timer_wcf.Start();
                        // From here the new timers are already running while the UI thread sleeps
                        // 3 s before the server starts.
                        logger.Debug("スレッドタイマーの設定＆スタート（WCF用）");

                        //通信が完全復帰するまで3秒待つ
                        System.Threading.Thread.Sleep(3000);
                        logger.Debug("通信が完全復帰するまで3秒待つ");

                        //Startボタンをクリック
                        butStart_Click(sender, e);
                        logger.Debug("Startボタンをクリック");

                        WriteLog("レジュームされました。");
                        break;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }

            Cursor.Current = Cursors.Default;
            logger.Debug("電源状態変更時のハンドライベント処理終了");
        }

        /// <summary>
        /// Same modal pattern for Wizrad_CSV.
        /// </summary>
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            try
            {
                if (fie == null)
                {
                    fie = new Wizrad_CSV();
                    fie.ShowDialog(this);
                    fie.Close();
                    fie.Dispose();
                    fie = null;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a value into SQL literal text for the statements built in this form. Null, empty
        /// or whitespace-only values become the keyword null; TrimEnd with an empty array trims
        /// white space. Mode 2 passes the text unquoted when it parses as a decimal, so "12" gives
        /// 12 and "abc" gives null. Mode 4 parses a date, quotes its short date form and throws
        /// FormatException on bad input. Modes 1, 3 and any other mode quote the text and double
        /// single quotes, so O'Brien becomes 'O''Brien'.
        /// </summary>
        private string sql_atai(object atai, int mode)
        {
            string return_value = "";
            if ((atai == null) || (string.IsNullOrEmpty(atai.ToString())) || (atai.ToString().TrimEnd(new Char[] { }).Length == 0))
            {
                return "null";
            }

            switch (mode)
            {
                case (1):
                    return_value = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                case (2):
                    decimal num;
                    return_value = decimal.TryParse(atai.ToString(), out num) ? atai.ToString() : "null";
                    break;
                case (3):
                    return_value = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                //DATE型（yyyy/mm/dd）
                case (4):
                    DateTime dt = DateTime.Parse(atai.ToString());
                    return_value = "'" + dt.ToShortDateString() + "'";
                    break;
                default:
                    return_value = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
            }

            return return_value;
        }

        /// <summary>
        /// A Yes result from Wizrad_DB closes this form, with its full shutdown, and restarts the
        /// application so the new data is loaded from the start.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                if (fdb == null)
                {
                    fdb = new Wizrad_DB();
                    DialogResult ret = fdb.ShowDialog(this);
                    fdb.Close();
                    fdb.Dispose();
                    fdb = null;

                    if (ret == DialogResult.Yes)
                    {
                        this.Close();
                        System.Windows.Forms.Application.Restart();
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies data from another CTI server to this one. It is blocked in an expired trial;
        /// otherwise InputSvrConnect must set ok_flag and the user must confirm. Local work is then
        /// stopped in the closing order, a PopSocket connection is opened, and WCF_Connect runs
        /// modally while connected. Success closes and restarts the application; failure or no
        /// connection restarts the timers, the server and the child process instead.
        /// </summary>
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if ((Properties.Settings.Default.TM != "OFF+S") && (int.Parse(Properties.Settings.Default.NK) < 0))
                {
                    Logs_MessageBox.Show("体験版モードでの起動制限回数に達しましたので、\r\nこの機能はご利用頂けません。", "確認"
                                    , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else
                {

                    bool ok_flag = false;
                    // ok_flag stays false when the InputSvrConnect dialog is already open, so
                    // nothing further happens.
                    if (fisc == null)
                    {
                        fisc = new InputSvrConnect();
                        fisc.ShowDialog(this);
                        ok_flag = fisc.ok_flag;
                        fisc.Close();
                        fisc.Dispose();
                        fisc = null;
                    }

                    if (ok_flag)
                    {
                        if (Logs_MessageBox.Show("指定したCTIサーバーの全てのデータをローカルへコピーします。\r\nよろしいですか？",
                            "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question)
                               == System.Windows.Forms.DialogResult.OK)
                        {
                            //スレッドを全て停止
                            //スレッド起動処理（メール）
                            thread_mail_abort = true;
                            thread_wcf_abort = true;
                            logger.Debug("動作中の全てのスレッドを強制終了させる");
                            System.Threading.Thread.Sleep(3000); //スレッドタイマー内の処理が終わるの待つ
                            logger.Debug("全スレッドが終了するまで3秒待つ");
                            timer_mail.Stop();
                            logger.Debug("スレッドタイマー（メール用）の停止");
                            timer_wcf.Stop();
                            logger.Debug("スレッドタイマー（WCF用）の停止");

                            //Stopボタンをクリック
                            butStop_Click(sender, e);
                            logger.Debug("Stopボタン押下");

                            //子プロセスの終了処理
                            if (!close_child_process())
                            {
                            }
                            logger.Debug("子プロセスの終了処理");

                            //TCPソケット接続開始
                            if (fps == null)
                            {
                                fps = new PopSocket();
                                // Show is modeless, so execution continues at once. The check
                                // below reads fps.butStart, where disabled means connected, the
                                // same convention this form uses for its own butStart.
                                fps.Show(this);
                            }
                            logger.Debug("TCPソケット通信オープン");

                            //CTI側で実行していた致命的エラー（SQL処理エラー、ファイル作成エラー）
                            //が無いか判定するフラグ（falseで停止する前提）
                            bool ret_f = true;

                            //サーバーに繋がった場合
                            if (!fps.butStart.Enabled)
                            {

                                //①サーバーで、プロセス起動
                                //②処理が終わるまで待機
                                if (fwcf == null)
                                {
                                    fwcf = new WCF_Connect();
                                    fwcf.ShowDialog(this);

                                    // ret_f takes WCF_Connect's endStatus. When fwcf is already
                                    // set, this step is skipped and ret_f stays true.
                                    ret_f = fwcf.endStatus;

                                    fwcf.Close();
                                    fwcf.Dispose();
                                    fwcf = null;
                                }

                            }
                            //サーバーに繋がらなかった場合
                            else
                            {
                                //アクセスエラーメッセージ表示
                                Logs_MessageBox.Show("CTIサーバーへ接続できなかったため、サーバー間データコピー処理は失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ret_f = false;
                            }

                            //TCPソケット接続終了
                            if (fps != null)
                            {
                                // PopSocket is closed and disposed in every outcome, before the
                                // restart decision.
                                fps.Close();
                                fps.Dispose();
                                fps = null;
                            }
                            logger.Debug("TCPソケット通信クローズ");

                            //正常終了した場合
                            if (ret_f)
                            {
                                Logs_MessageBox.Show("全てのデータのコピーが完了しました。\r\nコピーしたデータを正しく反映させるためにシステムを再起動します。", "確認", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.Close();
                                System.Windows.Forms.Application.Restart();
                            }
                            //失敗した場合は、停止したスレッドタイマー・CTIサーバー・子プロセスを再開する
                            else
                            {
                                // Failure restarts the same timer objects, the server and the
                                // child process; the result of open_child_process is not checked
                                // here.
                                thread_mail_abort = false;
                                thread_wcf_abort = false;
                                timer_mail.Start();
                                timer_wcf.Start();
                                butStart_Click(sender, e);
                                open_child_process();
                            }
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
























        

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        /// 

        protected override void Dispose(bool disposing)
        {
            // components owns the tray icon and context menu created with it, so disposing it
            // removes the icon as well; base.Dispose releases the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer-built layout. The tray icon carries the context menu whose items call the
        /// handlers in this class, and a balloon click opens the settings. Opacity 0, a minimized
        /// window state and no taskbar button keep the form itself out of sight. The Load,
        /// FormClosing and FormClosed events are wired here, so Main_Load runs only after this
        /// method has returned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.顧客情報登録ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.着信履歴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.メール履歴表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最前面に表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ライセンス登録ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ライセンス購入toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxPortNo = new System.Windows.Forms.TextBox();
            this.butStop = new System.Windows.Forms.Button();
            this.butStart = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.picIndicator = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butClsRead = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.butClsWrite = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labelLog = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelRead = new System.Windows.Forms.Label();
            this.textBoxRead = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.butSend = new System.Windows.Forms.Button();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.butClsLog = new System.Windows.Forms.Button();
            this.panel8 = new System.Windows.Forms.Panel();
            this.listBoxClient = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxWrite = new System.Windows.Forms.TextBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIndicator)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "ひかり電話ＣＴＩ";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.顧客情報登録ToolStripMenuItem,
            this.toolStripSeparator3,
            this.着信履歴ToolStripMenuItem,
            this.メール履歴表示ToolStripMenuItem,
            this.toolStripSeparator5,
            this.toolStripMenuItem7,
            this.toolStripMenuItem4,
            this.設定ToolStripMenuItem,
            this.最前面に表示ToolStripMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItem5,
            this.toolStripSeparator2,
            this.ライセンス登録ToolStripMenuItem,
            this.ライセンス購入toolStripMenuItem5,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator1,
            this.終了ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(253, 320);
            // 
            // 顧客情報登録ToolStripMenuItem
            // 
            this.顧客情報登録ToolStripMenuItem.Name = "顧客情報登録ToolStripMenuItem";
            this.顧客情報登録ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.顧客情報登録ToolStripMenuItem.Text = "顧客情報登録";
            this.顧客情報登録ToolStripMenuItem.Click += new System.EventHandler(this.顧客情報登録ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(249, 6);
            // 
            // 着信履歴ToolStripMenuItem
            // 
            this.着信履歴ToolStripMenuItem.Name = "着信履歴ToolStripMenuItem";
            this.着信履歴ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.着信履歴ToolStripMenuItem.Text = "着信履歴表示";
            this.着信履歴ToolStripMenuItem.Click += new System.EventHandler(this.着信履歴ToolStripMenuItem_Click);
            // 
            // メール履歴表示ToolStripMenuItem
            // 
            this.メール履歴表示ToolStripMenuItem.Name = "メール履歴表示ToolStripMenuItem";
            this.メール履歴表示ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.メール履歴表示ToolStripMenuItem.Text = "メール履歴表示";
            this.メール履歴表示ToolStripMenuItem.Click += new System.EventHandler(this.メール履歴表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(249, 6);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Image = global::Hikari_Denwa_CTI.Properties.Resources.Sign_direction;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(252, 22);
            this.toolStripMenuItem7.Text = "データ インポート/エクスポート ウイザード";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = global::Hikari_Denwa_CTI.Properties.Resources.Tools;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(252, 22);
            this.toolStripMenuItem4.Text = "内部データメンテナンス ウイザード";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);

            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.Image = global::Hikari_Denwa_CTI.Properties.Resources._3588;
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            this.設定ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.設定ToolStripMenuItem.Text = "設定";
            this.設定ToolStripMenuItem.Click += new System.EventHandler(this.設定ToolStripMenuItem_Click);
            // 
            // 最前面に表示ToolStripMenuItem
            // 
            this.最前面に表示ToolStripMenuItem.Name = "最前面に表示ToolStripMenuItem";
            this.最前面に表示ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.最前面に表示ToolStripMenuItem.Text = "ポップアップを最前面に表示";
            this.最前面に表示ToolStripMenuItem.Click += new System.EventHandler(this.最前面に表示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(249, 6);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Image = global::Hikari_Denwa_CTI.Properties.Resources.Monitor;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(252, 22);
            this.toolStripMenuItem5.Text = "サーバー間データコピー";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(249, 6);
            // 
            // ライセンス登録ToolStripMenuItem
            // 
            this.ライセンス登録ToolStripMenuItem.Image = global::Hikari_Denwa_CTI.Properties.Resources._1222;
            this.ライセンス登録ToolStripMenuItem.Name = "ライセンス登録ToolStripMenuItem";
            this.ライセンス登録ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.ライセンス登録ToolStripMenuItem.Text = "ライセンス登録";
            this.ライセンス登録ToolStripMenuItem.Click += new System.EventHandler(this.ライセンス登録ToolStripMenuItem_Click);
            // 
            // ライセンス購入toolStripMenuItem5
            // 
            this.ライセンス購入toolStripMenuItem5.Image = global::Hikari_Denwa_CTI.Properties.Resources.Prize;
            this.ライセンス購入toolStripMenuItem5.Name = "ライセンス購入toolStripMenuItem5";
            this.ライセンス購入toolStripMenuItem5.Size = new System.Drawing.Size(252, 22);
            this.ライセンス購入toolStripMenuItem5.Text = "ライセンス購入";
            this.ライセンス購入toolStripMenuItem5.Click += new System.EventHandler(this.ライセンス購入toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::Hikari_Denwa_CTI.Properties.Resources.moleskine;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(252, 22);
            this.toolStripMenuItem1.Text = "オンラインヘルプ";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::Hikari_Denwa_CTI.Properties.Resources.Orb_info;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(252, 22);
            this.toolStripMenuItem2.Text = "バージョン";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(249, 6);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.終了ToolStripMenuItem.Text = "終了";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Port";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxPortNo);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new System.Drawing.Point(358, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(110, 35);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            // 
            // textBoxPortNo
            // 
            this.textBoxPortNo.Location = new System.Drawing.Point(44, 10);
            this.textBoxPortNo.Name = "textBoxPortNo";
            this.textBoxPortNo.Size = new System.Drawing.Size(48, 19);
            this.textBoxPortNo.TabIndex = 3;
            this.textBoxPortNo.Text = "3000";
            // 
            // butStop
            // 
            this.butStop.Enabled = false;
            this.butStop.Location = new System.Drawing.Point(121, 12);
            this.butStop.Name = "butStop";
            this.butStop.Size = new System.Drawing.Size(72, 23);
            this.butStop.TabIndex = 9;
            this.butStop.Text = "停止";
            this.butStop.UseVisualStyleBackColor = true;
            this.butStop.Click += new System.EventHandler(this.butStop_Click);
            // 
            // butStart
            // 
            this.butStart.Location = new System.Drawing.Point(43, 12);
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(72, 23);
            this.butStart.TabIndex = 8;
            this.butStart.Text = "開始";
            this.butStart.UseVisualStyleBackColor = true;
            this.butStart.Click += new System.EventHandler(this.butStart_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butStop);
            this.groupBox2.Controls.Add(this.butStart);
            this.groupBox2.Controls.Add(this.picIndicator);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(204, 46);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            // 
            // picIndicator
            // 
            this.picIndicator.BackColor = System.Drawing.Color.Crimson;
            this.picIndicator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picIndicator.Location = new System.Drawing.Point(12, 15);
            this.picIndicator.Name = "picIndicator";
            this.picIndicator.Size = new System.Drawing.Size(12, 18);
            this.picIndicator.TabIndex = 7;
            this.picIndicator.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 59);
            this.panel1.TabIndex = 23;
            // 
            // butClsRead
            // 
            this.butClsRead.Location = new System.Drawing.Point(3, 4);
            this.butClsRead.Name = "butClsRead";
            this.butClsRead.Size = new System.Drawing.Size(18, 23);
            this.butClsRead.TabIndex = 10;
            this.butClsRead.Text = "C";
            this.butClsRead.UseVisualStyleBackColor = true;
            this.butClsRead.Click += new System.EventHandler(this.butClsRead_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.butClsRead);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(29, 6);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(170, 1);
            this.panel7.TabIndex = 17;
            // 
            // butClsWrite
            // 
            this.butClsWrite.Location = new System.Drawing.Point(2, 0);
            this.butClsWrite.Name = "butClsWrite";
            this.butClsWrite.Size = new System.Drawing.Size(18, 23);
            this.butClsWrite.TabIndex = 6;
            this.butClsWrite.Text = "C";
            this.butClsWrite.UseVisualStyleBackColor = true;
            this.butClsWrite.Click += new System.EventHandler(this.butClsWrite_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.butClsWrite);
            this.panel6.Location = new System.Drawing.Point(29, 5);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(32, 1);
            this.panel6.TabIndex = 16;
            // 
            // labelLog
            // 
            this.labelLog.BackColor = System.Drawing.Color.Gray;
            this.labelLog.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelLog.Location = new System.Drawing.Point(5, 0);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new System.Drawing.Size(18, 51);
            this.labelLog.TabIndex = 12;
            this.labelLog.Text = "   ログ";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Gray;
            this.panel5.Controls.Add(this.labelLog);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(5, 7);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(29, 1);
            this.panel5.TabIndex = 15;
            // 
            // labelRead
            // 
            this.labelRead.BackColor = System.Drawing.Color.Gray;
            this.labelRead.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelRead.Location = new System.Drawing.Point(5, 0);
            this.labelRead.Name = "labelRead";
            this.labelRead.Size = new System.Drawing.Size(18, 60);
            this.labelRead.TabIndex = 11;
            this.labelRead.Text = " 受信文字";
            // 
            // textBoxRead
            // 
            this.textBoxRead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRead.Location = new System.Drawing.Point(42, 6);
            this.textBoxRead.Multiline = true;
            this.textBoxRead.Name = "textBoxRead";
            this.textBoxRead.ReadOnly = true;
            this.textBoxRead.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxRead.Size = new System.Drawing.Size(1, 1);
            this.textBoxRead.TabIndex = 7;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Gray;
            this.panel4.Controls.Add(this.labelRead);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(5, 6);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(29, 1);
            this.panel4.TabIndex = 14;
            // 
            // butSend
            // 
            this.butSend.Location = new System.Drawing.Point(2, 13);
            this.butSend.Name = "butSend";
            this.butSend.Size = new System.Drawing.Size(24, 43);
            this.butSend.TabIndex = 5;
            this.butSend.Text = "送信";
            this.butSend.UseVisualStyleBackColor = true;
            this.butSend.Click += new System.EventHandler(this.butSend_Click);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLog.Location = new System.Drawing.Point(42, 7);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(1, 1);
            this.textBoxLog.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.butSend);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(5, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(29, 1);
            this.panel3.TabIndex = 13;
            // 
            // butClsLog
            // 
            this.butClsLog.Location = new System.Drawing.Point(3, 3);
            this.butClsLog.Name = "butClsLog";
            this.butClsLog.Size = new System.Drawing.Size(18, 23);
            this.butClsLog.TabIndex = 10;
            this.butClsLog.Text = "C";
            this.butClsLog.UseVisualStyleBackColor = true;
            this.butClsLog.Click += new System.EventHandler(this.butClsLog_Click);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.butClsLog);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(29, 7);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(170, 1);
            this.panel8.TabIndex = 18;
            // 
            // listBoxClient
            // 
            this.listBoxClient.BackColor = System.Drawing.Color.Azure;
            this.listBoxClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxClient.ForeColor = System.Drawing.Color.Black;
            this.listBoxClient.FormattingEnabled = true;
            this.listBoxClient.ItemHeight = 12;
            this.listBoxClient.Location = new System.Drawing.Point(0, 12);
            // 高さ0のリストボックスでは項目を選択できない（Mono）ため、最小の高さを持たせる
            this.listBoxClient.MinimumSize = new System.Drawing.Size(0, 40);
            this.listBoxClient.Name = "listBoxClient";
            this.listBoxClient.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxClient.Size = new System.Drawing.Size(94, 0);
            this.listBoxClient.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "クライアント選択";
            // 
            // textBoxWrite
            // 
            this.textBoxWrite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxWrite.Location = new System.Drawing.Point(94, 0);
            this.textBoxWrite.Multiline = true;
            this.textBoxWrite.Name = "textBoxWrite";
            this.textBoxWrite.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxWrite.Size = new System.Drawing.Size(0, 1);
            this.textBoxWrite.TabIndex = 19;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.listBoxClient);
            this.panel9.Controls.Add(this.label1);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(94, 1);
            this.panel9.TabIndex = 20;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBoxWrite);
            this.panel2.Controls.Add(this.panel9);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(42, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 1);
            this.panel2.TabIndex = 20;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 176F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxLog, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxRead, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 59);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(204, 0);
            this.tableLayoutPanel1.TabIndex = 22;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 41);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ひかり電話ＣＴＩ";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.Load += new System.EventHandler(this.Main_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIndicator)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        //TCPユーザー処理
        private void butStart_Click(object sender, EventArgs e)
        {
            // The Start and Stop buttons only forward to StartSock and StopSock, which other code
            // also calls directly.
            StartSock();
        }

        public void StartSock()
        {
            // ServerStart reports success as soon as the listening thread starts; the bind happens
            // later on that thread. A green indicator and a disabled Start button therefore mean
            // the thread was started. client_count is saved with the number of clients connected
            // at this moment.
            if (ServerStart())
            {
                butStart.Enabled = false;
                butStop.Enabled = true;
                picIndicator.BackColor = Color.LightGreen;

                //現在接続中クライアント数を保持する
                Properties.Settings.Default.client_count = lstClientHandler.Count.ToString();
                Properties.Settings.Default.Save();
            }
        }
        bool ServerStart()
        {

            try
            {
                // The log line is written before the thread starts. If starting the thread fails,
                // the catch sets the indicator to Navy and returns false.
                WriteLog("CTIサーバーを開始しました。");

                threadServer = new Thread(ServerListen);
                threadServer.Start();

                return true;
            }
            catch (Exception ex)
            {
                WriteLog("接続エラー:" + ex.Message);
                Listener.Stop();
                picIndicator.BackColor = Color.Navy;

                return false;
            }
        }

        /// <summary>
        /// スレッドタイマー処理を排他するためのロックオブジェクトです。
        /// </summary>
        private static object thisLock_mail = new object();
        /// <summary>
        /// Static locks. Each timer handler holds its lock for the whole tick, so when a tick runs
        /// longer than the interval the next Elapsed call waits instead of running alongside it.
        /// Being static, the locks are shared by every Main instance.
        /// </summary>
        private static object thisLock_wcf = new object();

        void ServerListen()
        {
            try
            {
                // Runs on threadServer. IPAddress.Any listens on every local interface at the port
                // typed in textBoxPortNo. A non-numeric port throws FormatException into the
                // general catch, which logs it and shows it through Invoke.
                Listener = new TcpListener(IPAddress.Any, int.Parse(textBoxPortNo.Text));
                Listener.Start();

                while (true)
                {
                    // AcceptSocket blocks until a client connects. In CloseServer, Listener.Stop
                    // makes it throw SocketException and Abort raises ThreadAbortException; both
                    // are caught silently below, which ends the loop.
                    Socket SyncSock = Listener.AcceptSocket();
                    ClientHandler cltHandler = new ClientHandler(SyncSock, this);
                    // The handler is added to lstClientHandler on the UI thread through
                    // BeginInvoke, which does not wait; StartRead is then called on this thread.
                    this.BeginInvoke(new dlgsetList(addNewClient), new object[] { cltHandler });
                    cltHandler.StartRead();
                }
            }
            //スレッド強制終了
            catch (ThreadAbortException) { }
            catch (SocketException) { }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
        }

        /// <summary>
        /// Forwards an incoming call notice to the other clients. Text counts as a notice only when
        /// it contains all of 日時, 着信 and 自局; anything else is ignored. Every list box entry except
        /// the sender's handle is selected before onclick_soushin sends. With clients 100, 200 and
        /// 300, a notice from 200 reaches 100 and 300. If the sender is not in lstClientHandler,
        /// no_int stays 0 and every entry other than "0" is selected.
        /// </summary>
        public void WriteReadText(ClientHandler cl, string text)
        {
            //iPS から送られてきた着信報告のみを対象とする
            if ((text.IndexOf("日時") >= 0) && (text.IndexOf("着信") >= 0) && (text.IndexOf("自局") >= 0))
            {
                //---------------------------
                // クライアントのハンドルを取得
                //---------------------------
                int no_int = 0;
                for (int i = 0; i < lstClientHandler.Count; i++)
                {
                    if (lstClientHandler[i] == cl)
                    {
                        no_int = (int)lstClientHandler[i].ClientHandle;
                    }
                }

                // The notice is also added to textBoxRead. textBoxWrite is cleared first because
                // onclick_soushin sends its whole content.
                textBoxRead.AppendText(text + "\r\n");
                textBoxWrite.Clear();
                textBoxWrite.AppendText(text + "\r\n");
                listBoxClient.ClearSelected();
                for (int i = 0; i < listBoxClient.Items.Count; i++)
                {
                    if (listBoxClient.Items[i].ToString() != no_int.ToString())
                    {
                        listBoxClient.SetSelected(i, true);
                    }
                }

                onclick_soushin();
            }
        }

        /// <summary>
        /// The reverse routing: only the sender's entry is selected, so the text goes back to that
        /// client alone. With clients 100, 200 and 300, text for 200 reaches only 200. If the
        /// client is not in the list, nothing is selected and onclick_soushin returns without
        /// sending.
        /// </summary>
        public void WriteText_and_Send(ClientHandler cl, string text)
        {
            //---------------------------
            // クライアントのハンドルを取得
            //---------------------------
            int no_int = 0;
            for (int i = 0; i < lstClientHandler.Count; i++)
            {
                if (lstClientHandler[i] == cl)
                {
                    no_int = (int)lstClientHandler[i].ClientHandle;
                }
            }

            textBoxWrite.Clear();
            textBoxWrite.AppendText(text + "\r\n");

            listBoxClient.ClearSelected();
            for (int i = 0; i < listBoxClient.Items.Count; i++)
            {
                if (listBoxClient.Items[i].ToString() == no_int.ToString())
                {
                    listBoxClient.SetSelected(i, true);
                }
            }

            onclick_soushin();
        }

        /// <summary>
        /// Runs on the UI thread through the BeginInvoke in ServerListen, so the list and the list
        /// box change on a single thread. resetClientListBox also saves client_count.
        /// </summary>
        private void addNewClient(ClientHandler cl)
        {
            lstClientHandler.Add(cl);

            resetClientListBox();
            WriteLog("CTIクライアント（hNo:" + cl.ClientHandle.ToString() + "）が接続しました。");
        }

        /// <summary>
        /// Removes the first entry equal to cl by reference, logs it and rebuilds the list box. An
        /// unknown or null cl changes nothing.
        /// </summary>
        public void deleteClient(ClientHandler cl)
        {
            for (int i = 0; i < lstClientHandler.Count; i++)
            {
                if (lstClientHandler[i] == cl)
                {
                    WriteLog("CTIクライアント（hNo:" + lstClientHandler[i].ClientHandle.ToString() + "）が切断しました。");
                    lstClientHandler.RemoveAt(i);
                    resetClientListBox();
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilding the items drops any selection. client_count is saved on every change, so the
        /// current count can be read from the settings.
        /// </summary>
        void resetClientListBox()
        {
            listBoxClient.Items.Clear();
            for (int i = 0; i < lstClientHandler.Count; i++)
            {
                listBoxClient.Items.Add(lstClientHandler[i].ClientHandle.ToString());
            }
            //現在接続中クライアント数を保持する
            Properties.Settings.Default.client_count = lstClientHandler.Count.ToString();
            Properties.Settings.Default.Save();
        }

        private void butStop_Click(object sender, EventArgs e)
        {
            StopSock();
        }

        /// <summary>
        /// Stops accepting new clients. Connections already in lstClientHandler are not closed
        /// here, and client_count still counts them.
        /// </summary>
        public void StopSock()
        {
            CloseServer();

            butStart.Enabled = true;
            butStop.Enabled = false;

            //現在接続中クライアント数を保持する
            Properties.Settings.Default.client_count = lstClientHandler.Count.ToString();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Listener.Stop comes first so the blocked AcceptSocket fails and the loop can end; after
        /// a 20 ms pause, Abort handles a thread that has not left yet. Both references go back to
        /// null so StartSock can start fresh. The indicator turns Navy and a log line is written
        /// even when nothing was running.
        /// </summary>
        void CloseServer()
        {
            if (Listener != null)
            {
                Listener.Stop();
                //少し待つ（全ての待ち受けを停止するまで）
                System.Threading.Thread.Sleep(20);

                Listener = null;
            }
            if (threadServer != null)
            {
                threadServer.Abort();
                threadServer = null;
            }

            picIndicator.BackColor = Color.Navy;

            WriteLog("CTIサーバーを終了しました。");
        }

        private void butSend_Click(object sender, EventArgs e)
        {
            onclick_soushin();
        }


        /// <summary>
        /// Sends textBoxWrite, encoded as Shift-JIS, to each selected client, matched by parsing
        /// the item back to a handle. A send failure removes that client through deleteClient; an
        /// exception whose message contains 転送接続 is only logged, and any other is shown. A handle
        /// with no matching handler leaves sock null, so WriteString throws into the same catch and
        /// deleteClient(null) removes nothing. With no selection the method returns at once.
        /// </summary>
        void onclick_soushin()
         {
            if(listBoxClient.SelectedItems.Count == 0)
            {
                return;
            }

            ClientHandler sock = null;
            // deleteClient rebuilds the list box and clears its selection, so the selection is
            // taken before sending.
            object[] selected = listBoxClient.SelectedItems.Cast<object>().ToArray();
            for (int i = 0; i < selected.Length; i++)
            {
                int no = int.Parse(selected[i].ToString());
                sock = lstClientHandler.Find(delegate (ClientHandler clitem)
                {
                    return (int)clitem.ClientHandle == no;
                });

                byte[] send = ecSjis.GetBytes(textBoxWrite.Text);
                try
                {
                    sock.WriteString(send);
                }
                catch (Exception ex)
                {
                    if (ex.Message.IndexOf("転送接続") >= 0)
                    {
                        WriteLog("CTIクライアント（hNo:" + no + "）へデータを送信できません。");
                    }
                    else
                    {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    deleteClient(sock);
                }
            }

        }

        private void butClsWrite_Click(object sender, EventArgs e)
        {
            textBoxWrite.Clear();
        }

        private void butClsRead_Click(object sender, EventArgs e)
        {
            textBoxRead.Clear();
        }

        private void butClsLog_Click(object sender, EventArgs e)
        {
            textBoxLog.Clear();
        }


        /// <summary>
        /// Updates a control, so it must run on the UI thread; the timer and server threads call it
        /// through Invoke. Each line starts with the local date and time in the current culture's
        /// format.
        /// </summary>
        public void WriteLog(string strlog)
        {
            textBoxLog.AppendText(System.DateTime.Now.ToString() + "  " + strlog + "\r\n");
        }
        /// <summary>
        /// Loads row id '01' of setting into the user settings and saves once at the end. Columns
        /// are copied as text, with NULL becoming "". top_most becomes "ON" only for "ON" and
        /// otherwise "OFF". RecvPoringFlag "1" becomes "ON", anything else "OFF". A non-numeric or
        /// NULL trb_toumeido falls back to 100. A missing row or column shows a dialog and returns
        /// false, leaving earlier assignments in memory unsaved.
        /// </summary>
        private bool read_setting_from_DB()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {

                //対象はヘッダテーブル
                string sql = "SELECT * FROM setting WHERE id = '01'";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                Properties.Settings.Default.sip_svr_addr = ds.Tables[0].Rows[0]["sip_svr_addr"].ToString();
                Properties.Settings.Default.cmb_dijest_ninsyou = ds.Tables[0].Rows[0]["cmb_dijest_ninsyou"].ToString();
                Properties.Settings.Default.user_id = ds.Tables[0].Rows[0]["user_id"].ToString();
                Properties.Settings.Default.passwd = ds.Tables[0].Rows[0]["passwd"].ToString();
                Properties.Settings.Default.inner_number = ds.Tables[0].Rows[0]["inner_number"].ToString();
                Properties.Settings.Default.port = ds.Tables[0].Rows[0]["port"].ToString();
                Properties.Settings.Default.pc_name = ds.Tables[0].Rows[0]["pc_name"].ToString();
                Properties.Settings.Default.ip_addr = ds.Tables[0].Rows[0]["ip_addr"].ToString();
                Properties.Settings.Default.gw_addr = ds.Tables[0].Rows[0]["gw_addr"].ToString();
                Properties.Settings.Default.mac_addr = ds.Tables[0].Rows[0]["mac_addr"].ToString();
                Properties.Settings.Default.listen_port = ds.Tables[0].Rows[0]["listen_port"].ToString();
                string data = ds.Tables[0].Rows[0]["top_most"].ToString();
                if (data == "ON")
                {
                    Properties.Settings.Default.top_most = "ON";
                }
                else
                {
                    Properties.Settings.Default.top_most = "OFF";
                }

                Properties.Settings.Default.disp_timer = ds.Tables[0].Rows[0]["disp_timer"].ToString();
                Properties.Settings.Default.tou_mess = ds.Tables[0].Rows[0]["tou_mess"].ToString();
                Properties.Settings.Default.mitou_mess1 = ds.Tables[0].Rows[0]["mitou_mess1"].ToString();
                Properties.Settings.Default.mitou_mess2 = ds.Tables[0].Rows[0]["mitou_mess2"].ToString();
                Properties.Settings.Default.wav_file = ds.Tables[0].Rows[0]["wav_file"].ToString();
                Properties.Settings.Default.tou_saisei_kaisu = ds.Tables[0].Rows[0]["tou_saisei_kaisu"].ToString();
                Properties.Settings.Default.mitou_saisei_kaisu = ds.Tables[0].Rows[0]["mitou_saisei_kaisu"].ToString();
                Properties.Settings.Default.tyakushin_dousa = ds.Tables[0].Rows[0]["tyakushin_dousa"].ToString();
                Properties.Settings.Default.USER_NM = ds.Tables[0].Rows[0]["USER_NM"].ToString();
                Properties.Settings.Default.Mail = ds.Tables[0].Rows[0]["Mail"].ToString();
                Properties.Settings.Default.AccountKbn = ds.Tables[0].Rows[0]["AccountKbn"].ToString();
                Properties.Settings.Default.RecvSvr_Addr = ds.Tables[0].Rows[0]["RecvSvr_Addr"].ToString();
                Properties.Settings.Default.RecvSvr_Port = ds.Tables[0].Rows[0]["RecvSvr_Port"].ToString();
                Properties.Settings.Default.SendSvr_Addr = ds.Tables[0].Rows[0]["SendSvr_Addr"].ToString();
                Properties.Settings.Default.SendSvr_Port = ds.Tables[0].Rows[0]["SendSvr_Port"].ToString();
                Properties.Settings.Default.RecvSvr_SSL = ds.Tables[0].Rows[0]["RecvSvr_SSL"].ToString();
                Properties.Settings.Default.SendSvr_SSL = ds.Tables[0].Rows[0]["SendSvr_SSL"].ToString();
                Properties.Settings.Default.SMTP_Auth_Houshiki = ds.Tables[0].Rows[0]["SMTP_Auth_Houshiki"].ToString();
                Properties.Settings.Default.AccountNM = ds.Tables[0].Rows[0]["AccountNM"].ToString();
                Properties.Settings.Default.MPasswd = ds.Tables[0].Rows[0]["MPasswd"].ToString();
                Properties.Settings.Default.SMTP_Auth = ds.Tables[0].Rows[0]["SMTP_Auth"].ToString();
                Properties.Settings.Default.IMAP4_AccountNM = ds.Tables[0].Rows[0]["IMAP4_AccountNM"].ToString();
                // The column is named RecvPoring and the setting Recv_Poring; Timer_mail_Elapsed
                // reads the setting as a number of minutes.
                Properties.Settings.Default.Recv_Poring = ds.Tables[0].Rows[0]["RecvPoring"].ToString();
                if((ds.Tables[0].Rows[0]["RecvPoringFlag"].ToString()) == "1")
                {
                    Properties.Settings.Default.Recv_Poring_Flag = "ON";
                }
                else
                {
                    Properties.Settings.Default.Recv_Poring_Flag = "OFF";
                }
                Properties.Settings.Default.Tsuuchi1 = ds.Tables[0].Rows[0]["Tsuuchi1"].ToString();
                Properties.Settings.Default.Tsuuchi2 = ds.Tables[0].Rows[0]["Tsuuchi2"].ToString();
                Properties.Settings.Default.Tsuuchi3 = ds.Tables[0].Rows[0]["Tsuuchi3"].ToString();
                Properties.Settings.Default.Tsuuchi_Maddr_1 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_1"].ToString();
                Properties.Settings.Default.Tsuuchi_Maddr_2 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_2"].ToString();
                Properties.Settings.Default.Tsuuchi_Maddr_3 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_3"].ToString();
                Properties.Settings.Default.MojiCode1 = ds.Tables[0].Rows[0]["MojiCode1"].ToString();
                Properties.Settings.Default.MojiCode2 = ds.Tables[0].Rows[0]["MojiCode2"].ToString();
                Properties.Settings.Default.MojiCode3 = ds.Tables[0].Rows[0]["MojiCode3"].ToString();
                Properties.Settings.Default.Mail_Title = ds.Tables[0].Rows[0]["Mail_Title"].ToString();
                Properties.Settings.Default.Oshirase = ds.Tables[0].Rows[0]["Oshirase"].ToString();
                Properties.Settings.Default.chk_mail_tsuuchi_houhou = ds.Tables[0].Rows[0]["chk_mail_tsuuchi_houhou"].ToString();

                Properties.Settings.Default.chk_web_1 = ds.Tables[0].Rows[0]["chk_web_1"].ToString();
                Properties.Settings.Default.chk_web_2 = ds.Tables[0].Rows[0]["chk_web_2"].ToString();
                Properties.Settings.Default.chk_web_3 = ds.Tables[0].Rows[0]["chk_web_3"].ToString();
                Properties.Settings.Default.chk_web_4 = ds.Tables[0].Rows[0]["chk_web_4"].ToString();
                Properties.Settings.Default.chk_web_5 = ds.Tables[0].Rows[0]["chk_web_5"].ToString();
                Properties.Settings.Default.site_1 = ds.Tables[0].Rows[0]["site_1"].ToString();
                Properties.Settings.Default.site_2 = ds.Tables[0].Rows[0]["site_2"].ToString();
                Properties.Settings.Default.site_3 = ds.Tables[0].Rows[0]["site_3"].ToString();
                Properties.Settings.Default.site_4 = ds.Tables[0].Rows[0]["site_4"].ToString();
                Properties.Settings.Default.site_5 = ds.Tables[0].Rows[0]["site_5"].ToString();
                Properties.Settings.Default.url_str_1 = ds.Tables[0].Rows[0]["url_str_1"].ToString();
                Properties.Settings.Default.url_str_2 = ds.Tables[0].Rows[0]["url_str_2"].ToString();
                Properties.Settings.Default.url_str_3 = ds.Tables[0].Rows[0]["url_str_3"].ToString();
                Properties.Settings.Default.url_str_4 = ds.Tables[0].Rows[0]["url_str_4"].ToString();
                Properties.Settings.Default.url_str_5 = ds.Tables[0].Rows[0]["url_str_5"].ToString();

                Properties.Settings.Default.popup_disp = ds.Tables[0].Rows[0]["popup_disp"].ToString();
                Properties.Settings.Default.disp_posi_normal = ds.Tables[0].Rows[0]["disp_posi_normal"].ToString();
                Properties.Settings.Default.disp_poji_mini = ds.Tables[0].Rows[0]["disp_poji_mini"].ToString();

                Properties.Settings.Default.chk_no_disp_on_fax = ds.Tables[0].Rows[0]["chk_no_disp_on_fax"].ToString();

                Properties.Settings.Default.Toast_Title = ds.Tables[0].Rows[0]["Toast_Title"].ToString();
                Properties.Settings.Default.Toast_tuuchi = ds.Tables[0].Rows[0]["Toast_tuuchi"].ToString();


                int val = 0;
                if (int.TryParse(ds.Tables[0].Rows[0]["trb_toumeido"].ToString(), out val)) 
                {
                    Properties.Settings.Default.trb_toumeido = val;
                }
                else
                {
                    Properties.Settings.Default.trb_toumeido = 100;
                }
                Properties.Settings.Default.popupMini_box_argb = ds.Tables[0].Rows[0]["popupMini_box_argb"].ToString();
                Properties.Settings.Default.popupMini_back_argb = ds.Tables[0].Rows[0]["popupMini_back_argb"].ToString();

                Properties.Settings.Default.Save();

                status = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }
            return status;
        }

        /// <summary>
        /// Writes the SIP and popup settings back to row '01' in one UPDATE inside a transaction.
        /// Text goes through sql_atai mode 1, so an empty setting is stored as NULL. The two repeat
        /// counts and trb_toumeido use mode 2, so "3" is written as 3 and "x" as NULL. Any error
        /// rolls back, shows a dialog and returns false. Open and BeginTransaction run before the
        /// try.
        /// </summary>
        private bool input_setting_for_db()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();
            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                cmd.CommandText =
                    "UPDATE setting SET\r\n" +
                    "sip_svr_addr = " + sql_atai(Properties.Settings.Default.sip_svr_addr, 1) + ",\r\n" +
                    "cmb_dijest_ninsyou = " + sql_atai(Properties.Settings.Default.cmb_dijest_ninsyou, 1) + ",\r\n" +
                    "user_id = " + sql_atai(Properties.Settings.Default.user_id, 1) + ",\r\n" +
                    "passwd = " + sql_atai(Properties.Settings.Default.passwd, 1) + ",\r\n" +
                    "inner_number = " + sql_atai(Properties.Settings.Default.inner_number, 1) + ",\r\n" +
                    "port = " + sql_atai(Properties.Settings.Default.port, 1) + ",\r\n" +
                    "top_most = " + sql_atai(Properties.Settings.Default.top_most, 1) + ",\r\n" +
                    "disp_timer = " + sql_atai(Properties.Settings.Default.disp_timer, 1) + ",\r\n" +
                    "tyakushin_dousa = " + sql_atai(Properties.Settings.Default.tyakushin_dousa, 1) + ",\r\n" +
                    "tou_mess = " + sql_atai(Properties.Settings.Default.tou_mess, 1) + ",\r\n" +
                    "mitou_mess1 = " + sql_atai(Properties.Settings.Default.mitou_mess1, 1) + ",\r\n" +
                    "mitou_mess2 = " + sql_atai(Properties.Settings.Default.mitou_mess2, 1) + ",\r\n" +
                    "wav_file = " + sql_atai(Properties.Settings.Default.wav_file, 1) + ",\r\n" +
                    "tou_saisei_kaisu = " + sql_atai(Properties.Settings.Default.tou_saisei_kaisu, 2) + ",\r\n" +
                    "mitou_saisei_kaisu = " + sql_atai(Properties.Settings.Default.mitou_saisei_kaisu, 2) + ",\r\n" +
                    "popup_disp = " + sql_atai(Properties.Settings.Default.popup_disp, 1) + ",\r\n" +
                    "disp_posi_normal = " + sql_atai(Properties.Settings.Default.disp_posi_normal, 1) + ",\r\n" +
                    "disp_poji_mini = " + sql_atai(Properties.Settings.Default.disp_poji_mini, 1) + ",\r\n" +
                    "popupMini_box_argb = " + sql_atai(Properties.Settings.Default.popupMini_box_argb, 1) + ",\r\n" +
                    "popupMini_back_argb = " + sql_atai(Properties.Settings.Default.popupMini_back_argb, 1) + ",\r\n" +
                    "trb_toumeido = " + sql_atai(Properties.Settings.Default.trb_toumeido, 2) + ",\r\n" +
                    "chk_no_disp_on_fax = " + sql_atai(Properties.Settings.Default.chk_no_disp_on_fax, 1) + ",\r\n" +
                    "Toast_Title = " + sql_atai(Properties.Settings.Default.Toast_Title, 1) + ",\r\n" +
                    "Toast_tuuchi = " + sql_atai(Properties.Settings.Default.Toast_tuuchi, 1) + "\r\n" +
                    "WHERE id = '01'\r\n";
                cmd.ExecuteNonQuery();

                tr.Commit();
                status = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }

            return status;
        }

        /// <summary>
        /// Same pattern for the machine details and the listen port; Main_Load calls it right after
        /// get_computer_info has stored them. A missing row '01' updates nothing and still returns
        /// true.
        /// </summary>
        private bool input_cti_setting_for_db()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();
            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                cmd.CommandText =
                    "UPDATE setting SET\r\n" +
                    "pc_name = " + sql_atai(Properties.Settings.Default.pc_name, 1) + ",\r\n" +
                    "ip_addr = " + sql_atai(Properties.Settings.Default.ip_addr, 1) + ",\r\n" +
                    "gw_addr = " + sql_atai(Properties.Settings.Default.gw_addr, 1) + ",\r\n" +
                    "mac_addr = " + sql_atai(Properties.Settings.Default.mac_addr, 1) + ",\r\n" +
                    "listen_port = " + sql_atai(Properties.Settings.Default.listen_port, 1) + "\r\n" +
                    "WHERE id = '01'\r\n";
                cmd.ExecuteNonQuery();

                tr.Commit();
                status = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }

            return status;
        }

        /// <summary>
        /// One mail-poll tick on a thread-pool thread. Under thisLock_mail it checks the abort
        /// flag, advances counter_mail and leaves unless the interval has passed. It then prunes
        /// history rows of the other account type, clears everything when no row matches the
        /// configured address, stops if polling is off, and finally downloads messages over POP3 or
        /// IMAP and records those from or to known customers. Mail-protocol errors turn polling off
        /// in finally; database errors are only reported.
        /// </summary>
        private void Timer_mail_Elapsed(object sender, ElapsedEventArgs e)
        {
            bool gaiburecv_error_flg = false;

            try
            {
                lock (thisLock_mail)
                {

                    if (thread_mail_abort)
                    {
                        throw new MyExitException();
                    }

                    //スレッドタイマー処理回数によって，スレッドタイマー処理を飛ばす
                    if (counter_mail < 0)
                    {
                        counter_mail++;
                    }
                    else
                    {   
                        int value = 0;
                        // One tick is one second, so Recv_Poring counts minutes: "5" gives a limit
                        // of 300. "0" or a negative number makes every tick after the first one
                        // poll. A non-numeric value falls back to 900 ticks, about 15 minutes.
                        if (int.TryParse(Properties.Settings.Default.Recv_Poring, out value))
                        {

                            //スレッドタイマー処理の実行
                            if (++counter_mail > 60 * value)
                            {
                                counter_mail = 0;
                            }
                            else
                            {
                                throw new MyExitException(); //正常終了
                            }
                        }
                        else
                        {
                            if (++counter_mail > 900)
                            {
                                counter_mail = 0; //ここを通過したら0分後～15分 900
                            }
                            else
                            {
                                throw new MyExitException(); //正常終了
                            }
                        }
                    }

                    //メール受信設定のアカウント種別と一致しないメール受信を内部データベースから
                    //削除する。
                    if (!delete_mail_rireki_db_AccountKbn(Properties.Settings.Default.AccountKbn))
                    {
                        throw new MyExitException(); //正常終了
                    }

                    //メール設定のアドレスとユニークIDテーブルのメールアドレスが
                    //食い違う時は、全てのメール受信履歴と添付ファイルを削除する
                    int chkdt = exist_account_check_mail_rireki_for_DB(Properties.Settings.Default.Mail);
                    // chkdt is the number of history rows tied to the configured address, or -1 on
                    // a query error. It is 0 when none match, which also happens when the history
                    // is empty or the Mail setting is empty, since its literal becomes null and
                    // matches nothing. In that case all history rows are deleted along with every
                    // file in the seven mail folders. A missing folder makes GetFiles throw into
                    // the general catch.
                    if (chkdt < 0)
                    {
                        throw new MyExitException(); //正常終了
                    }
                    else if (chkdt == 0)
                    {
                        if (!delete_mail_rireki_db(""))
                        {
                            throw new MyExitException(); //正常終了
                        }

                        //保存済みのメールファイルを削除する
                        string user_document = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        string dir = user_document + "\\Hikari Denwa CTI\\mail\\INBOX\\";
                        foreach (string getFile in System.IO.Directory.GetFiles(dir))
                        {
                            System.IO.File.Delete(getFile);
                        }

                        string dir2 = user_document + "\\Hikari Denwa CTI\\mail\\INBOX.Sent\\";
                        foreach (string getFile2 in System.IO.Directory.GetFiles(dir2))
                        {
                            System.IO.File.Delete(getFile2);
                        }

                        string dir3 = user_document + "\\Hikari Denwa CTI\\mail\\INBOX.Sent Items\\";
                        foreach (string getFile3 in System.IO.Directory.GetFiles(dir3))
                        {
                            System.IO.File.Delete(getFile3);
                        }

                        string dir4 = user_document + "\\Hikari Denwa CTI\\mail\\INBOX_Sent\\";
                        foreach (string getFile4 in System.IO.Directory.GetFiles(dir4))
                        {
                            System.IO.File.Delete(getFile4);
                        }

                        string dir5 = user_document + "\\Hikari Denwa CTI\\mail\\INBOX_Sent Items\\";
                        foreach (string getFile5 in System.IO.Directory.GetFiles(dir5))
                        {
                            System.IO.File.Delete(getFile5);
                        }

                        string dir6 = user_document + "\\Hikari Denwa CTI\\mail\\Sent\\";
                        foreach (string getFile6 in System.IO.Directory.GetFiles(dir6))
                        {
                            System.IO.File.Delete(getFile6);
                        }

                        string dir7 = user_document + "\\Hikari Denwa CTI\\mail\\Sent Items\\";
                        foreach (string getFile7 in System.IO.Directory.GetFiles(dir7))
                        {
                            System.IO.File.Delete(getFile7);
                        }
                    }

                    //メール項目の定期受信設定が無効の時はスレッドを飛ばす
                    if (Properties.Settings.Default.Recv_Poring_Flag != "ON")
                    {
                        throw new MyExitException(); //正常終了
                    }

                    // RecvSvr_SSL "1" selects Auto, which lets MailKit decide TLS use from the
                    // port and the server's capabilities; any other value connects without TLS.
                    MailKit.Security.SecureSocketOptions socketOptionRx = MailKit.Security.SecureSocketOptions.None;
                    if (Properties.Settings.Default.RecvSvr_SSL == "1")
                    {
                        socketOptionRx = MailKit.Security.SecureSocketOptions.Auto;
                    }

                    // AccountKbn "1" selects POP3; every other value, including empty, takes the
                    // IMAP branch.
                    if (Properties.Settings.Default.AccountKbn == "1")
                    {
                        //"POP3"を指定した時の受信動作
                        using (var client = new MailKit.Net.Pop3.Pop3Client())
                        {
                            lock (client.SyncRoot)
                            {
                                //XOAUTH2認証は使用しない
                                client.Connect(Properties.Settings.Default.RecvSvr_Addr,
                                    int.Parse(Properties.Settings.Default.RecvSvr_Port), socketOptionRx);
                                // XOAUTH2 is removed after Connect because MailKit fills the
                                // mechanism list from the server's reply during Connect.
                                // Authenticate then uses a password mechanism with the stored
                                // account name and password.
                                client.AuthenticationMechanisms.Remove("XOAUTH2");
                                client.Authenticate(Properties.Settings.Default.AccountNM,
                                    Properties.Settings.Default.MPasswd);

                                //受信メールの保存先
                                string user_document = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                                string dir = user_document + "\\Hikari Denwa CTI\\mail\\INBOX\\";

                                // Every message on the server is downloaded on every poll; a
                                // message already recorded is matched by customer and date and
                                // updated rather than inserted. POP3 records use the Message-ID as
                                // uid, and delete_mail_rireki_db_AccountKbn's length test relies
                                // on that.
                                for (int i = 0; i < client.Count; i++)
                                {
                                    MimeKit.MimeMessage message = client.GetMessage(i);

                                    string sx_maddr = "";
                                    if (message.From.Count > 0)
                                    {
                                        // Only the first From and To mailbox is recorded. A group
                                        // address gives its first member, or "" when it has none.
                                        sx_maddr = message.From.Mailboxes.Select(x => x.Address).FirstOrDefault() ?? "";
                                    }
                                    string rx_maddr = "";
                                    if (message.To.Count > 0)
                                    {
                                        rx_maddr = message.To.Mailboxes.Select(x => x.Address).FirstOrDefault() ?? "";
                                    }

                                    //メール受信履歴の更新を行う
                                    int retd = Hozon_to_DB_mail_rireki(sx_maddr, rx_maddr, message.MessageId,
                                           message.Date.LocalDateTime, "1", message.Subject, "INBOX");

                                    // -1 means a database error that has already been shown, and
                                    // the tick ends. 0 means no customer matched, and nothing is
                                    // stored.
                                    if (retd == -1)
                                    {
                                        throw new MyExitException(); //正常終了
                                    }
                                    //顧客と一致して履歴を登録した場合はメールファイルを保存する
                                    else if (retd == 1)
                                    {
                                        // The Message-ID becomes the file name. It is taken from
                                        // the message itself, so a missing one or one that holds
                                        // characters a file name cannot have is not saved, and the
                                        // path is checked before writing.
                                        string eml_path = dir + message.MessageId + ".eml";
                                        if (!string.IsNullOrEmpty(message.MessageId) && message.MessageId.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 &&
                                            IsInsideFolder(dir, eml_path))
                                        {
                                            message.WriteTo(eml_path);
                                        }
                                    }

                                    //強制終了していたらここでは処理せず確実に抜ける
                                    if (thread_mail_abort)
                                    {
                                        throw new MyExitException(); //正常終了
                                    }
                                }
                                client.Disconnect(true);
                            }
                        }
                    }
                    else
                    {
                        //IMAP4を指定した時の受信動作
                        using (var client = new MailKit.Net.Imap.ImapClient())
                        {
                            lock (client.SyncRoot)
                            {

                                //XOAUTH2認証は使用しない
                                client.Connect(Properties.Settings.Default.RecvSvr_Addr,
                                    int.Parse(Properties.Settings.Default.RecvSvr_Port), socketOptionRx);
                                client.AuthenticationMechanisms.Remove("XOAUTH2");
                                client.Authenticate(Properties.Settings.Default.IMAP4_AccountNM,
                                    Properties.Settings.Default.MPasswd);
                                // The inbox is stored as kbn "1". Subfolders of the first personal
                                // namespace that carry one of the six listed sent-folder names are
                                // stored as kbn "2", so Hozon_to_DB_mail_rireki matches the
                                // recipient instead of the sender.
                                save_mail_imap(client.Inbox, "1");

                                // PersonalNamespaces[0] throws when the server reports no personal
                                // namespace, and that exception reaches the general catch.
                                var personal = client.GetFolder(client.PersonalNamespaces[0]);
                                foreach (var subfolder in personal.GetSubfolders(false))
                                {
                                    switch (subfolder.Name)
                                    {
                                        case "INBOX.Sent":
                                        case "INBOX.Sent Items":
                                        case "INBOX/Sent":
                                        case "INBOX/Sent Items":
                                        case "Sent":
                                        case "Sent Items":
                                            save_mail_imap(subfolder, "2");
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                client.Disconnect(true);
                            }
                        }
                    }
                }

            }
            catch(MyExitException)
            {
                //スレッドタイマーが立ち上がった瞬間にスレッド強制終了が発生した時に飛ぶ
            }
            catch(SqlCeException ex)
            {
                // Database errors are logged and shown but leave polling on, so the next interval
                // tries again.
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.CommandException ex)
            {
                // The MailKit errors caught from here on set gaiburecv_error_flg, and finally then
                // turns polling off; ProtocolException is the exception and is dropped without a
                // flag.
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.FolderNotFoundException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.FolderNotOpenException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.MessageNotFoundException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.ProtocolException)
            {
            }
            catch (MailKit.ServiceNotAuthenticatedException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.ServiceNotConnectedException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (MailKit.Security.AuthenticationException ex)
            {
                gaiburecv_error_flg = true;
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            catch (Exception ex)
            {
                // Messages containing these fragments are dropped silently and polling stays on.
                // The nested try keeps a failing Invoke, for example one made after the form has
                // gone, from escaping the timer thread.
                if ( (ex.Message.IndexOf("転送接続") >= 0) || 
                     (ex.Message.IndexOf("そのようなホストは不明です") >= 0) || 
                     (ex.Message.IndexOf("接続済みの呼び出し先が") >= 0))
                {
                    //ネットワークが接続されていない状態でメール受信すると発生
                }
                else
                {
                    try
                    {
                        this.Invoke((Action)delegate {
                           WriteLog("エラー：" + ex.Message);
                        });
                        this.Invoke((Action)delegate {
                            Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                        });
                    }
                    catch { }
                }
            }
            finally
            {
                // finally runs on every exit, MyExitException included, but only the flagged mail
                // errors reach this branch. The catches and this block run after the lock is
                // released, so the next tick can start while a dialog here waits for the user.
                if (gaiburecv_error_flg)
                {
                    Properties.Settings.Default.Recv_Poring_Flag = "OFF";
                    Properties.Settings.Default.Save();

                    this.Invoke((Action)delegate {
                        Logs_MessageBox.Show("メール受信処理中にエラーが発生しました。\r\n念のためメールアカウント設定に誤りがないか確認してください。\r\n\r\n※[受信ポーリング開始]は、強制的にOFFに設定されました。", "設定ミス"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    });
                }

            }
        }

        //Imap4用受信・保存
        private void save_mail_imap(MailKit.IMailFolder folder,string mtype)
        {
            // Stores one IMAP folder. It opens the folder read-only, fetches every message by UID,
            // and records each with the UID text as uid and the folder name as mail_box; messages
            // without a To address are skipped. Files go to mail\<folder name>\<uid>.eml, and an
            // existing file is kept. A -1 from Hozon_to_DB_mail_rireki ends only this folder and
            // the caller moves on to the next one, whereas the POP3 loop ends the whole tick.
            string user_document = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string dir = user_document + "\\Hikari Denwa CTI\\mail\\";

            folder.Open(MailKit.FolderAccess.ReadOnly);
            var uids = folder.Search(MailKit.Search.SearchQuery.All);
            foreach (var uid in uids)
            {
                var message = folder.GetMessage(uid);

                //MIMEのToに送信先が設定されていない場合は対象外とする
                if (message.To.Count < 1)
                {
                    continue;
                }

                string sx_maddr = "";
                if (message.From.Count > 0)
                {
                    sx_maddr = message.From.Mailboxes.Select(x => x.Address).FirstOrDefault() ?? "";
                }
                string rx_maddr = "";
                if (message.To.Count > 0)
                {
                    rx_maddr = message.To.Mailboxes.Select(x => x.Address).FirstOrDefault() ?? "";
                }

                //メール受信履歴の更新を行う
                int retd = Hozon_to_DB_mail_rireki(sx_maddr, rx_maddr, 
                    uid.ToString(), message.Date.LocalDateTime, mtype, message.Subject, folder.Name);

                if (retd == -1)
                {
                    return;
                }
                //顧客と一致して履歴を登録した場合はメールファイルを保存する
                else if (retd == 1)
                {
                    // The file name is the UID number, and the subfolder is the IMAP folder name,
                    // which must match one of the folders created under mail or WriteTo throws.
                    if (!System.IO.File.Exists(dir + folder.Name + "\\" + uid.ToString() + ".eml"))
                    {
                        message.WriteTo(dir + folder.Name + "\\" + uid.ToString() + ".eml");
                    }
                }

                //強制終了していたらここでは処理せず確実に抜ける
                if (thread_mail_abort)
                {
                    throw new MyExitException(); //正常終了
                }
            }
        }

        //保存先パスが指定フォルダ配下に収まっているか判定する
        private static bool IsInsideFolder(string baseDir, string path)
        {
            // Both paths are made absolute and normalised, which resolves .. segments. The base
            // gets a trailing separator so a sibling such as C:\data\INBOX2 does not count as
            // inside C:\data\INBOX. The comparison ignores case. Example: base C:\data\INBOX\ and
            // path C:\data\INBOX\..\x.eml resolve to C:\data\x.eml, which fails.
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the id of the first m_kokyaku row whose email exactly equals mail_addr, or ""
        /// when none matches or the query fails. An empty address becomes "email = null", which
        /// matches no row in SQL, so mail without an address is not linked to a customer.
        /// </summary>
        private string get_id_from_mail_addr(string mail_addr)
        {
            string id = "";

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {
                string sql = "SELECT * FROM m_kokyaku WHERE\r\n" +
                            "email = " + sql_atai(mail_addr, 1) + "\r\n";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    id = ds.Tables[0]
                                .Rows[0]["id"].ToString();
                }

            }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
            finally
            {
                cn.Close();
            }

            return id;
        }

        /// <summary>
        /// Links one mail to a customer and inserts or updates its history row. Received mail (kbn
        /// "1") looks up the sender; other mail looks up the recipient. It returns 0 when no
        /// customer matches, 1 after an insert or update, and -1 on any error. The row key is the
        /// customer id plus the date to the second, so two mails for the same customer in the same
        /// second share one row, and the later one overwrites it.
        /// </summary>
        private int Hozon_to_DB_mail_rireki(string sxm, string rxm, string uid, 
            DateTime mail_date, string kbn, string kenmei, string mail_box)
        {
            try
            {
                // This format must stay the same as the one db_upgrade converts old mail_bi values
                // to; otherwise the existence check misses rows that are already there.
                string mail_bi = mail_date.ToString("yyyy/MM/dd HH:mm:ss");
                string id = "";
                if (kbn == "1")
                {
                    id = get_id_from_mail_addr(sxm);
                }
                else
                {
                    id = get_id_from_mail_addr(rxm);
                }

                int status;

                if (string.IsNullOrEmpty(id))
                {
                    return 0;
                }
                else
                {
                    status = exist_check_mail_rireki_for_DB(id, mail_bi);
                    if (status < 0)
                    {
                        Cursor.Current = Cursors.Default;
                        return -1;
                    }
                    //大丈夫なら履歴データ登録処理
                    else if (status == 0)
                    {
                        if (!insert_mail_rireki_db(id, sxm, rxm, uid, mail_bi, kbn, kenmei, mail_box))
                        {
                            Cursor.Current = Cursors.Default;
                            return -1;
                        }
                    }
                    else
                    {
                        if (!update_mail_rireki_db(id, sxm, rxm, uid, mail_bi, kbn, kenmei, mail_box))
                        {
                            Cursor.Current = Cursors.Default;
                            return -1;
                        }
                    }

                    return 1;
                }
            }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                return -1;
            }
        }


        /// <summary>
        /// Counts history rows with this id and mail_bi. mail_rireki's primary key is (id,
        /// mail_bi), so the count is 0 or 1, or -1 when the query fails.
        /// </summary>
        private int exist_check_mail_rireki_for_DB(string id, string mail_bi)
        {
            int state = -1;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {
                string sql = "SELECT id FROM mail_rireki WHERE id = " + sql_atai(id, 1) +
                             " AND mail_bi = " + sql_atai(mail_bi, 1);

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                state = ds.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = -1;
            }
            finally
            {
                cn.Close();
            }
            return state;
        }

        /// <summary>
        /// Inserts one history row. Every value goes through sql_atai mode 1, so an empty subject
        /// or address is stored as NULL. A duplicate key or other error rolls back, shows a dialog
        /// through Invoke because this runs on the timer thread, and returns false.
        /// </summary>
        private bool insert_mail_rireki_db(string id, string sxm, string rxm, string uid, 
            string mail_bi, string kbn, string kenmei, string mail_box)
        {
            bool state = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                cmd.CommandText =
                    "INSERT mail_rireki (\r\n" +
                    "id,\r\n" +
                    "mail_bi,\r\n" +
                    "kbn,\r\n" +
                    "kenmei,\r\n" +
                    "uid,\r\n" +
                    "SX_MailAddr,\r\n" +
                    "RX_MailAddr,\r\n" +
                    "mail_box\r\n" +
                    ") VALUES (\r\n" +
                    "" + sql_atai(id, 1) + ",\r\n" +
                    "" + sql_atai(mail_bi, 1) + ",\r\n" +
                    "" + sql_atai(kbn, 1) + ",\r\n" +
                    "" + sql_atai(kenmei, 1) + ",\r\n" +
                    "" + sql_atai(uid, 1) + ",\r\n" +
                    "" + sql_atai(sxm, 1) + ",\r\n" +
                    "" + sql_atai(rxm, 1) + ",\r\n" +
                    "" + sql_atai(mail_box, 1) + "\r\n" +
                    ")\r\n";
                cmd.ExecuteNonQuery();

                tr.Commit();
                state = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = false;
            }
            finally
            {
                cn.Close();
            }

            return state;
        }

        /// <summary>
        /// Rewrites the row found by id and mail_bi with the newer mail's values. Zero matching
        /// rows is not an error and still returns true.
        /// </summary>
        private bool update_mail_rireki_db(string id, string sxm, string rxm, string uid, string mail_bi, 
            string kbn, string kenmei, string mail_box)
        {
            bool state = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                cmd.CommandText =
                    "UPDATE mail_rireki SET\r\n" +
                    "kbn = " + sql_atai(kbn, 1) + ",\r\n" +
                    "kenmei = " + sql_atai(kenmei, 1) + ",\r\n" +
                    "uid = " + sql_atai(uid, 1) + ",\r\n" +
                    "SX_MailAddr = " + sql_atai(sxm, 1) + ",\r\n" +
                    "RX_MailAddr = " + sql_atai(rxm, 1) + ",\r\n" +
                    "mail_box = " + sql_atai(mail_box, 1) + "\r\n" +
                    "WHERE id = " + sql_atai(id, 1) + 
                    " AND mail_bi = " + sql_atai(mail_bi, 1);
                cmd.ExecuteNonQuery();

                tr.Commit();
                state = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();

                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = false;
            }
            finally
            {
                cn.Close();
            }

            return state;
        }

        /// <summary>
        /// Removes history rows of the other account type, told apart by uid length: POP3 rows hold
        /// a Message-ID and IMAP rows a numeric UID. With AccountKbn "1", uids shorter than 20
        /// characters go, such as an IMAP UID "1234"; otherwise uids of 20 or more go. A POP3
        /// Message-ID shorter than 20 characters is removed as well. LEN of a NULL uid is NULL, so
        /// such rows stay in both modes.
        /// </summary>
        private bool delete_mail_rireki_db_AccountKbn(string kbn)
        {
            bool state = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                string sql = "DELETE FROM mail_rireki\r\n";
                //POP3
                if (kbn == "1")
                {
                    sql += "WHERE LEN(uid) < 20";
                }
                else
                {
                    sql += "WHERE LEN(uid) >= 20";
                }

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                tr.Commit();
                state = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();

                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = false;
            }
            finally
            {
                cn.Close();
            }

            return state;
        }

        /// <summary>
        /// An empty id deletes every history row, which is how Timer_mail_Elapsed clears the
        /// history. A non-empty id goes through sql_atai mode 2, so a non-numeric id becomes "WHERE
        /// id = null" and deletes nothing.
        /// </summary>
        private bool delete_mail_rireki_db(string id)
        {
            bool state = false;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                string sql = "DELETE FROM mail_rireki\r\n";
                if (!string.IsNullOrEmpty(id))
                {
                    sql += "WHERE id = " + sql_atai(id, 2);
                }

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                tr.Commit();
                state = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();

                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = false;
            }
            finally
            {
                cn.Close();
            }

            return state;
        }

        /// <summary>
        /// Counts history rows tied to the configured address: received mail (kbn 1) sent to it, or
        /// sent mail (kbn 2) sent from it. Timer_mail_Elapsed treats 0 as a change of account and
        /// clears the whole history; -1 means the query failed.
        /// </summary>
        private int exist_account_check_mail_rireki_for_DB(string maddr)
        {
            int state = -1;

            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {
                //メール受信履歴テーブルの中に、同じメール設定アドレスで保存されている
                //データがあるかチェックする
                string sql = "SELECT id FROM mail_rireki WHERE\r\n" +
                "(kbn = 1 AND RX_MailAddr = " + sql_atai(maddr, 1) + ") OR\r\n" +
                "(kbn = 2 AND SX_MailAddr = " + sql_atai(maddr, 1) + ")\r\n";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                state = ds.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                   Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
                state = -1;
            }
            finally
            {
                cn.Close();
            }
            return state;
        }



        //--------------------スレッド用処理------------------------------------------------------
        private void Timer_wcf_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Every 5 s sends the local environment through wcf_set_env, under thisLock_wcf so
            // slow calls do not overlap. wcf_set_env catches its own failures, so the general
            // catch here sees only other errors.
            try
            {
                lock (thisLock_wcf)
                {

                    if (thread_wcf_abort)
                    {
                        throw new MyExitException();
                    }

                    //サーバー機能へ環境情報を設定する
                    if (!wcf_set_env())
                    {
                    }
                }

            }
            catch (MyExitException)
            {
                //スレッドタイマーが立ち上がった瞬間にスレッド強制終了が発生した時に飛ぶ
            }
            catch (Exception ex)
            {
                this.Invoke((Action)delegate {
                    WriteLog("エラー：" + ex.Message);
                });
                this.Invoke((Action)delegate {
                    Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                });
            }
        }

        /// <summary>
        /// Opens a new channel on each call to a service on the local machine and sends the Windows
        /// user name, the documents and roaming AppData folders, and the machine name. The binding
        /// is BasicHttpBinding with streamed transfer, a 10-minute send timeout and an int.MaxValue
        /// receive limit. The channel is closed on success; on any failure it is aborted, since
        /// Close on a faulted channel throws, and false is returned without a message.
        /// </summary>
        private bool wcf_set_env()
        {
            bool ret_b = false;
            FileManagerServiceReference.IFileManagerServiceLibraryChannel proxy = null;
            try
            {
                //サーバー機能状態確認
                //アドレス生成
                EndpointAddress address = new EndpointAddress("http://localhost:54215/nsFileManagerServiceLibrary.FileManagerServiceLibrary");
                //バインディングモデル生成
                BasicHttpBinding binding = new BasicHttpBinding();
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.SendTimeout = TimeSpan.Parse("00:10:00");
                binding.TransferMode = TransferMode.Streamed;
                //チャネルファクトリ生成
                proxy = ChannelFactory<FileManagerServiceReference.IFileManagerServiceLibraryChannel>.CreateChannel(binding, address);

                FileManagerServiceReference.ItemInfo item = new FileManagerServiceReference.ItemInfo();
                item.UserName = Environment.UserName;
                item.MyDocument = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                item.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                item.MachineName = Environment.MachineName;
                proxy.SetItem(item);
                proxy.Close();

                ret_b = true;
            }
            catch
            {
                if (proxy != null) proxy.Abort();
            }
            return ret_b;
        }

        //--------------------スレッド用処理------------------------------------------------------

        //ＤＢアップグレード処理
        private bool db_upgrade()
        {
            // Brings the schema from the stored VERSION up to 3.4 in one transaction. Each block
            // lists every version older than its change, so a database runs all the later blocks
            // in order. For "2.2.1" that means the mail notice and trb_toumeido columns,
            // cmb_dijest_ninsyou, the PDF and toast columns, both M_SOUSHIN_BUNSHO tables, the
            // tyakushin_rireki id column, then the version stamps. A version in no list, "3.4"
            // included, commits an empty transaction.
            SqlCeConnection cn = new SqlCeConnection(
                Properties.Settings.Default.App_Data);
            cn.Open();

            bool status = false;

            try
            {

                // If M_DB_VER has no row '01', nothing is changed and the method still returns
                // true.
                string sql = "SELECT VERSION FROM M_DB_VER WHERE ID = '01'";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                //対象はバージョン管理テーブル
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string ver = ds.Tables[0].Rows[0]["VERSION"].ToString();

                    SqlCeTransaction tr = cn.BeginTransaction();
                    SqlCeCommand cmd = cn.CreateCommand();
                    cmd.Transaction = tr;

                    try
                    {
                        // These 1.6.0-only columns hold the IMAP4 account name and the polling
                        // interval and flag that read_setting_from_DB loads.
                        if (ver == "1.6.0")
                        {
                            cmd.CommandText = "ALTER TABLE setting ADD COLUMN IMAP4_AccountNM nvarchar (40) NULL;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD RecvPoring decimal (15) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD RecvPoringFlag nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                        }
                        // mail_rireki is created only for 1.6.0, before the later steps that
                        // update it and add columns to it.
                        if (ver == "1.6.0")
                        {
                            cmd.CommandText = "CREATE TABLE mail_rireki(" +
                                                " id           nvarchar    (10)    NOT NULL," +
                                                " mail_bi      nvarchar    (100)   NOT NULL," +
                                                " kbn          nvarchar    (1)," +
                                                " kenmei       nvarchar    (100)," +
                                                " uid          nvarchar    (100)," +
                                                " SX_MailAddr  nvarchar    (60)," +
                                                " RX_MailAddr  nvarchar    (60)," +
                                                " CONSTRAINT pk_mail_rireki PRIMARY KEY(id,mail_bi) );";
                            cmd.ExecuteNonQuery();
                        }
                        // chk_web_1, site_1 and url_str_1 are among the columns
                        // Check_InnerDB_is_Cleared reads, so this block must have run before that
                        // check.
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0"))
                        {
                            cmd.CommandText = "ALTER TABLE setting ADD chk_web_1 nvarchar(1) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_web_2 nvarchar(1) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_web_3 nvarchar(1) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_web_4 nvarchar(1) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_web_5 nvarchar(1) NULL;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD site_1 nvarchar(100) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD site_2 nvarchar(100) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD site_3 nvarchar(100) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD site_4 nvarchar(100) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD site_5 nvarchar(100) NULL;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD url_str_1 nvarchar(255) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD url_str_2 nvarchar(255) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD url_str_3 nvarchar(255) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD url_str_4 nvarchar(255) NULL;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD url_str_5 nvarchar(255) NULL;";
                            cmd.ExecuteNonQuery();
                        }
                        // The largest block, for versions up to 2.1.0. It adds the machine details
                        // and listen_port written by input_cti_setting_for_db, the douki, prog and
                        // brow columns, popup layout and colour columns, and rowver/rownum on
                        // m_kokyaku and taiou_rireki. It ends by rewriting three date columns.
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0"))
                        {
                            cmd.CommandText = "ALTER TABLE setting ADD pc_name nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD ip_addr nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD gw_addr nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD mac_addr nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD listen_port nvarchar (10) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD chk_auto_douki nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_douki_kokyaku nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_douki_tyakushin nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_douki_settei nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_smart_connect_port nvarchar (10) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD chk_prog1 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_prog2 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_prog3 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_prog4 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_prog5 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD cmb_prog_jikyoku1 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_prog_jikyoku2 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_prog_jikyoku3 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_prog_jikyoku4 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_prog_jikyoku5 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();


                            cmd.CommandText = "ALTER TABLE setting ADD txt_prog_path1 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_prog_path2 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_prog_path3 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_prog_path4 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_prog_path5 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD chk_brow1 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_brow2 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_brow3 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_brow4 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_brow5 nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD cmb_brow_jikyoku1 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_brow_jikyoku2 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_brow_jikyoku3 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_brow_jikyoku4 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_brow_jikyoku5 nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD txt_brow_url1 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_brow_url2 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_brow_url3 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_brow_url4 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD txt_brow_url5 nvarchar (255) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD popup_disp nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD disp_posi_normal nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD disp_poji_mini nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD popupMini_box_argb nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD popupMini_back_argb nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD chk_popup nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_tyakushin nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_telno_kensaku nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_mail_account nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_tyakushin_mail nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();

                            //内部ＤＢ更新に伴う追加（ロック用やリビジョン用の関係）
                            cmd.CommandText = "ALTER TABLE m_kokyaku ADD rowver rowversion NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE m_kokyaku ADD rownum varbinary(8) NULL ;";
                            cmd.ExecuteNonQuery();


                            cmd.CommandText = "ALTER TABLE taiou_rireki ADD rowver rowversion NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE taiou_rireki ADD rownum varbinary(8) NULL ;";
                            cmd.ExecuteNonQuery();

                            //内部ＤＢ更新に伴う年月差異修正
                            cmd.CommandText = "update mail_rireki set mail_bi = " +
                                "REPLACE(CONVERT(nvarchar(100),CAST(mail_bi AS datetime),120),'-','/') ;";
                            // Each of these three UPDATEs uses CONVERT style 120, which gives
                            // yyyy-mm-dd hh:mi:ss; replacing '-' with '/' yields the zero-padded
                            // form Hozon_to_DB_mail_rireki writes, so old rows match its existence
                            // check. A value that cannot be cast to datetime makes the statement
                            // fail and rolls back the whole upgrade.
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "update taiou_rireki set taiou_bi = " +
                                "REPLACE(CONVERT(nvarchar(100),CAST(taiou_bi AS datetime),120),'-','/') ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "update tyakushin_rireki set taiou_bi = " +
                                "REPLACE(CONVERT(nvarchar(100),CAST(taiou_bi AS datetime),120),'-','/') ;";
                            cmd.ExecuteNonQuery();

                        }
                        // mail_box stores the mail folder name passed in by the POP3 and IMAP
                        // loops.
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0"))
                        {
                            //メール履歴テーブルにメール項目、メールフォルダ項目追加
                            cmd.CommandText = "ALTER TABLE mail_rireki ADD mail_box nvarchar (100) NULL ;";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1"))
                        {
                            cmd.CommandText = "ALTER TABLE setting ADD chk_mail_tsuuchi_houhou nvarchar (1) NULL ;";
                            cmd.ExecuteNonQuery();
                            // trb_toumeido is a smallint; read_setting_from_DB falls back to 100
                            // while it is NULL.
                            cmd.CommandText = "ALTER TABLE setting ADD trb_toumeido smallint NULL ;";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3"))
                        {
                            cmd.CommandText = "ALTER TABLE setting ADD cmb_dijest_ninsyou nvarchar (30) NULL ;";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4"))
                        {
                            cmd.CommandText = "ALTER TABLE m_kokyaku ADD pdf1 nvarchar(255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE m_kokyaku ADD pdf2 nvarchar(255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE m_kokyaku ADD pdf3 nvarchar(255) NULL ;";
                            cmd.ExecuteNonQuery();

                            // RecvPoring changes here from decimal to smallint; the polling
                            // minutes are read from it as text.
                            cmd.CommandText = "ALTER TABLE setting ALTER COLUMN RecvPoring smallint NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD chk_no_disp_on_fax nvarchar(1) NULL ;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE setting ADD Toast_Title nvarchar(255) NULL ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "ALTER TABLE setting ADD Toast_tuuchi nvarchar(1) NULL ;";
                            cmd.ExecuteNonQuery();

                            //文言修正
                            cmd.CommandText = "UPDATE taiou_rireki SET kenmei = '外線着信有り' WHERE kenmei = '外部着信有り' ;";
                            cmd.ExecuteNonQuery();

                            // The new columns get their starting values in row '01' right after
                            // they are added, within the same transaction.
                            cmd.CommandText = "UPDATE setting SET chk_no_disp_on_fax = '1' WHERE id = '01' ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "UPDATE setting SET Toast_Title = 'ひかり電話ＣＴＩ　着信通知' WHERE id = '01' ;";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "UPDATE setting SET Toast_tuuchi = '1' WHERE id = '01' ;";
                            cmd.ExecuteNonQuery();

                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1"))
                        {
                            // Created with one row, BUNSHO_ID '01', whose subject and body contain
                            // {{...}} markers; the toast table below is seeded the same way.
                            cmd.CommandText = "CREATE TABLE M_SOUSHIN_BUNSHO( " +
                                                "BUNSHO_ID    nvarchar(2)    NOT NULL, " +
                                                "Kenmei    nvarchar(4000), " +
                                                "Honbun    nvarchar(4000), " +
                                                "Ins_Date    DateTime, " +
                                                "Upd_Date    DateTime, " +
                                                "Send_Mode    nvarchar(1), " +
                                                "CONSTRAINT pk_M_SOUSHIN_BUNSHO PRIMARY KEY(BUNSHO_ID) );";
                            cmd.ExecuteNonQuery();


                            //メール用文章
                            cmd.CommandText = "INSERT INTO[M_SOUSHIN_BUNSHO] ([BUNSHO_ID],[Kenmei],[Honbun],[Ins_Date],[Upd_Date],[Send_Mode]) VALUES(\r\n" +
                                                "N'01', N'ひかり電話ＣＴＩ　着信通知メール',\r\n" +
                                                "N'★ひかり電話ＣＴＩ　着信通知★" +
                                                "\r\n\r\n着信日時：{{着信日時}}" +
                                                "\r\n\r\n電話番号：{{電話番号}}" +
                                                "\r\n顧客ID  ：{{顧客ID}}" +
                                                "\r\n会社名  ：{{会社名}}" +
                                                "\r\n担当者名：{{担当者名}}" +
                                                "\r\n\r\n自局番号：{{自局番号}}" +
                                                "\r\n種別　　：{{種別}}" +
                                                "\r\n\r\n電話番号検索サイト：" +
                                                "\r\n{{電話番号検索サイトのリンク}}',\r\n" +
                                                "{ts '2016-11-23 00:00:00.000'},\r\n" +
                                                "{ts '2016-11-23 00:00:00.000'},\r\n" +
                                                "N'0');\r\n";
                            cmd.ExecuteNonQuery();
                        }

                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4"))
                        {
                            cmd.CommandText = "CREATE TABLE[M_SOUSHIN_BUNSHO_TOAST] (\r\n" +
                                              "  [BUNSHO_ID] nvarchar(2) NOT NULL\r\n" +
                                              ", [Kenmei] nvarchar(4000) NULL\r\n" +
                                              ", [Honbun] nvarchar(4000) NULL\r\n" +
                                              ", [Ins_Date] datetime NULL\r\n" +
                                              ", [Upd_Date] datetime NULL\r\n" +
                                              ", [Send_Mode] nvarchar(1) NULL\r\n" +
                                              ", [byou] numeric(18,0) NULL\r\n" +
                                              ", CONSTRAINT[pk_M_SOUSHIN_BUNSHO_TOAST] PRIMARY KEY ([BUNSHO_ID])\r\n" +
                                              ");\r\n";
                            cmd.ExecuteNonQuery();

                            //トースト用文章
                            cmd.CommandText = "INSERT INTO [M_SOUSHIN_BUNSHO_TOAST] ([BUNSHO_ID],[Kenmei],[Honbun],[Ins_Date],[Upd_Date],[Send_Mode],[byou]) VALUES (\r\n" +
                                            "N'01',N'★ひかりFAX電話CTI　着信通知★',N' 電話番号：{{電話番号}}" +
                                            "\r\n 会社名  ：{{会社名}}" +
                                            "\r\n 担当者名：{{担当者名}}',{ts '2016-11-23 00:00:00.000'},{ts '2017-06-21 00:00:00.000'},N'0',30);\r\n";
                            cmd.ExecuteNonQuery();
                        }

                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4") || (ver == "3.0"))
                        {
                            //着信履歴テーブルにID項目追加
                            cmd.CommandText = "ALTER TABLE [tyakushin_rireki] ADD [id] numeric(10,0);";
                            cmd.ExecuteNonQuery();
                        }

                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0"))
                        {
                            // The version stamps run from oldest to newest, so for any listed
                            // version the last UPDATE sets '3.4'; the earlier stamps are
                            // overwritten within the same transaction.
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '2.1.0' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '2.2.0' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '2.2.1' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '2.3' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '2.4' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }


                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '3.0' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4") || (ver == "3.0"))
                        {
                            cmd.CommandText = "UPDATE M_DB_VER SET VERSION = '3.4' WHERE ID = '01'";
                            cmd.ExecuteNonQuery();
                        }

                        // The commit comes before the dialog, so Main_Upgrade_DB_UpdateForm
                        // appears only after the changes are stored, and for every version that
                        // had work to do.
                        tr.Commit();

                        //正常にコミットされた場合
                        if ((ver == "1.6.0") || (ver == "1.7.0") || (ver == "1.8.0") || (ver == "2.1.0") || (ver == "2.2.0") || (ver == "2.2.1") || (ver == "2.3") || (ver == "2.4") || (ver == "3.0"))
                        {
                            Main_Upgrade_DB_UpdateForm f2 = new Main_Upgrade_DB_UpdateForm();
                            f2.ShowDialog(this);
                            f2.Close();
                            f2.Dispose();
                            f2 = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed migration is rolled back and shown, and the method returns false.
                        tr.Rollback();
                        Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                }
                status = true;

            }
            catch (Exception ex)
            {
                // Failures outside the migration, such as a missing M_DB_VER table, land here.
                // status stays false and Main_Load stops.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }

            return status;

        }

        class MyExitException : Exception
        {
            /// <summary>
            /// Nested, and so private, marker exception used to leave a timer tick early without an
            /// error. Both timer handlers and save_mail_imap throw it, and the handlers catch it in
            /// an empty block.
            /// </summary>
            public MyExitException()
            {
            }
        }

    }
}
