// 002 の起動と常駐の仕事: 起動コマンド、Main_Load、CTIサーバー中継 (ClientHandler)、SIP 子プロセス、
// メール受信、WCF、メニュー、サスペンド。Program / Main が組み立てるとおりに動かし、画面・設定・DB・ファイルを確かめる。
// AppData は XDG_CONFIG_HOME で一時フォルダへ、DB は bin/hd_cti.sdf のコピー、サーバーはテストが 127.0.0.1 に立てる。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Hikari_Denwa_CTI;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace HikariDenwaCTI.Tests.Tray
{
    /// <summary>
    /// Runs the tray program's start-up and resident work end to end, building Main the way the
    /// program does and driving loads, handlers, timer callbacks and power events by reflection.
    /// Checks are made against the screen, the settings store, the SQL Server CE database and files
    /// on disk. The constructor isolates each test with its own config root, a copied DB, reset
    /// settings and a free listen port, and Dispose restores the environment. A 50 ms timer answers
    /// message boxes and records their text in msgs. Pump keeps the message loop turning while work
    /// on the form's thread finishes.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Every reflection helper uses these flags, so private handlers and fields of Main and its
        /// dialogs are reachable as well as public ones.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Program folder with exactly one trailing slash, so paths below are built by plain
        /// concatenation with "/".
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// The Documents folder the app uses for pictures, mail and DB backups; the constructor
        /// creates the subfolders the app expects there.
        /// </summary>
        static readonly string Docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Hikari Denwa CTI/";
        /// <summary>
        /// Relay clients send and receive Shift_JIS, so the Japanese call notices and replies
        /// round-trip only with this encoding.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("shift_jis");
        /// <summary>
        /// The application's settings singleton, fetched by reflection; it is shared by every test
        /// in the process, which is why the constructor resets it.
        /// </summary>
        static readonly ApplicationSettingsBase S = (ApplicationSettingsBase)typeof(Main).Assembly
            .GetType("Hikari_Denwa_CTI.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// A fresh GUID-named root per test, so no two tests share settings, logs or DB files.
        /// </summary>
        readonly string xdg = Path.Combine(Path.GetTempPath(), "tray_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put back the environment variable and current folder that the
        /// constructor changes.
        /// </summary>
        readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), oldCwd = Environment.CurrentDirectory;
        readonly string app, db;
        /// <summary>
        /// Text of each message box the dialog timer answered, in the order they appeared; tests
        /// assert on this list.
        /// </summary>
        readonly List<string> msgs = new List<string>();
        /// <summary>
        /// It ticks only while messages are pumped (Pump, DoEvents or a modal loop), which is
        /// exactly when a message box can be waiting.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 50 };

        public StartTests()
        {
            // Must be set before Main or the settings touch AppData, because the app folder below
            // is derived from it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            Environment.CurrentDirectory = Bin;   // 子プロセスと DB のひな形はカレントフォルダ (プログラムのフォルダ) のもの
            // Mirrors the app's data folder under the temp root; Logs must exist because the pjsua
            // child writes its logs there.
            app = Path.Combine(xdg, "EVNENIA.JP", "ひかり電話ＣＴＩ") + "/";
            Directory.CreateDirectory(app + "Logs");
            db = app + "hd_cti.sdf";
            // Each test works on its own copy of the shipped DB, so schema changes and inserted
            // rows do not leak into other tests.
            File.Copy(Bin + "hd_cti.sdf", db);
            foreach (string d in new[] { "picture", "db_backup", "mail/INBOX", "mail/INBOX.Sent", "mail/INBOX.Sent Items", "mail/INBOX_Sent",
                                         "mail/INBOX_Sent Items", "mail/Sent", "mail/Sent Items" })
                Directory.CreateDirectory(Docs + d);
            // Reset first, then override the connection string, a free relay port and NK = 5; the
            // trial test expects one start to leave 4.
            S.Reset();
            Set("App_Data", "Data Source=" + db, "listen_port", FreePort().ToString(), "NK", "5");
            Exec("UPDATE setting SET sip_svr_addr = '127.0.0.1' WHERE id = '01'");   // 初期化状態でない DB
            // メッセージボックスは記録して OK / はい で答える
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Only the app's own MessageBoxForm is handled; a non-null Tag marks a box
                    // already answered, so a box still open on the next tick is not recorded
                    // twice.
                    if (f.GetType().Name != "MessageBoxForm" || f.Tag != null) continue;
                    f.Tag = "";
                    // Text and buttons are private fields of the form, read by reflection.
                    msgs.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                    var b = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", NP).GetValue(f);
                    // Setting DialogResult closes the modal box; YesNo boxes get Yes so
                    // confirmations such as quitting proceed, all others get OK.
                    f.DialogResult = b == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Stops the dialog timer first; deleting the temp tree is best effort because a child
        /// process or open DB may still hold files in it.
        /// </summary>
        public void Dispose()
        {
            timer.Dispose();
            Environment.CurrentDirectory = oldCwd;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
            try { Directory.Delete(xdg, true); } catch { }
        }

        /// <summary>
        /// Takes name, value pairs: Set("a", "1", "b", "2") stores "1" under a and "2" under b,
        /// with values stored exactly as passed.
        /// </summary>
        static void Set(params object[] kv) { for (int i = 0; i < kv.Length; i += 2) S[(string)kv[i]] = kv[i + 1]; }
        /// <summary>
        /// Looks up the method by name on the runtime type; exceptions thrown by the target arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] a) { return o.GetType().GetMethod(name, NP).Invoke(o, a); }
        /// <summary>
        /// Invokes an event handler as WinForms would, with a null sender and empty arguments.
        /// </summary>
        static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, NP).GetValue(o); }
        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port, which is read back and
        /// released at once.
        /// </summary>
        static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

        // 条件が満たされるまでメッセージを回す (Main のスレッドで動く処理を待つ)
        internal static bool Pump(Func<bool> cond, int ms = 10000)
        {
            // Each round pumps pending window messages, checks cond, then sleeps 20 ms; it returns
            // true as soon as cond holds and false once ms has passed, so ms = 3000 gives at most
            // about 150 checks.
            for (var sw = Stopwatch.StartNew(); sw.ElapsedMilliseconds < ms; Thread.Sleep(20)) { Application.DoEvents(); if (cond()) return true; }
            return false;
        }

        /// <summary>
        /// Opens a new connection per call to the test DB, or to file when given, and returns the
        /// first result table; closing in finally frees the file for the app.
        /// </summary>
        DataTable Sql(string sql, string file = null)
        {
            var cn = new SqlCeConnection("Data Source=" + (file ?? db));
            cn.Open();
            try { var ds = new DataSet(); new SqlCeDataAdapter(sql, cn).Fill(ds); return ds.Tables[0]; } finally { cn.Close(); }
        }

        /// <summary>
        /// Runs a statement that returns no rows against the test DB, or against file when given.
        /// </summary>
        void Exec(string sql, string file = null)
        {
            var cn = new SqlCeConnection("Data Source=" + (file ?? db));
            cn.Open();
            try { var cmd = cn.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery(); } finally { cn.Close(); }
        }

        // 開いたフォーム T で act を一度実行する
        static void When<T>(Action<T> act) where T : Form
        {
            // The timer fires on the UI thread, so act runs even while the test is blocked inside
            // a modal dialog or Pump; it disposes itself on the first visible match, so act runs
            // once.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) => { T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible); if (f != null) { t.Dispose(); act(f); } };
            t.Start();
        }

        // Main を作る。Mono の NotifyIcon(IContainer) はコンテナに入らないので、Main を破棄してもトレイアイコンとそのバルーンが残り、
        // テストドメインの終了時 (X への接続を閉じた後) のファイナライズで落ちる。Windows と同じく Main と一緒に破棄する
        internal static Main NewMain()
        {
            var m = new Main();
            m.Disposed += (s, e) => Field<NotifyIcon>(m, "notifyIcon1").Dispose();
            return m;
        }

        // Program と同じく Main を表示する (Main_Load が動く)
        static Main Start() { var m = NewMain(); m.Show(); return m; }

        /// <summary>
        /// Returns the text of the last Pjsua_*.log in name order, or an empty string before any
        /// exists, so Pump conditions can poll before the child starts.
        /// </summary>
        string PjsuaLog() { var f = new DirectoryInfo(app + "Logs").GetFiles("Pjsua_*.log").OrderBy(x => x.Name).LastOrDefault(); return f == null ? "" : Read(f.FullName); }
        /// <summary>
        /// FileShare.ReadWrite lets a log still open for writing by the app or the child be read.
        /// </summary>
        static string Read(string path) { using (var r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) return r.ReadToEnd(); }

        // ---- 1. 起動コマンド: 多重起動の拒否、.NET・インストールのチェック、フォルダ、DB の配置 ----
        [Fact]
        public void Start_command_passes_install_checks_creates_folders_places_db_and_refuses_a_second_copy()
        {
            // The script runs under its own HOME, so its config, DB and documents land under home;
            // log is where start-up messages are expected.
            string home = xdg + "/home", log = home + "/.config/EVNENIA.JP/ひかり電話ＣＴＩ/Logs/Data.log";
            Func<Process> run = () =>
            {
                // UseShellExecute must be false for the environment changes below to reach the
                // script.
                var si = new ProcessStartInfo("bash", "\"" + Bin + "../002_HikariDenwaCTI/start.sh\"") { UseShellExecute = false };
                si.EnvironmentVariables["HOME"] = home;
                // Without these two variables the started program derives its paths from HOME
                // rather than from the test's temp config root.
                si.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
                si.EnvironmentVariables.Remove("MONO_REGISTRY_PATH");
                return Process.Start(si);
            };
            try
            {
                // The first start should get as far as asking for the service install and leave
                // the DB and folders in place.
                run();
                // .NET と音声合成パッケージのチェックを通り、スマートコネクトのインストールを問い合わせている
                Assert.True(Pump(() => File.Exists(log) && Read(log).Contains("スマートコネクトのインストールが必要です"), 60000));
                // No complaint about the speech package means that check passed.
                Assert.DoesNotContain("音声合成パッケージ", Read(log));
                Assert.True(File.Exists(home + "/.config/EVNENIA.JP/ひかり電話ＣＴＩ/hd_cti.sdf"));
                Assert.True(Directory.Exists(home + "/Hikari Denwa CTI/mail/Sent Items") && Directory.Exists(home + "/Hikari Denwa CTI/db_backup"));
                // A second start while the first is still running must be refused.
                run();
                Assert.True(Pump(() => Read(log).Contains("すでに起動しています。"), 60000));
            }
            finally
            {
                // このテストの HOME で動いているもの (2 つのプログラムとスマートコネクト・ライセンスサーバー) を止める
                var mine = Directory.GetDirectories("/proc").Where(d => { try { return File.ReadAllText(d + "/environ").Split('\0').Contains("HOME=" + home); } catch { return false; } });
                Process.Start("kill", string.Join(" ", mine.Select(Path.GetFileName))).WaitForExit();
                // Waits until nothing accepts on port 54215, so a later test can start its own
                // service there.
                Pump(() => { try { new TcpClient("127.0.0.1", 54215).Close(); return false; } catch { return true; } });
            }
        }

        // ---- 2/4/6/9/10. 起動: 体験版の回数、PC アドレスと待ち受けポートを '01' へ、中継と SIP 子プロセス、終了 ----
        [Fact]
        public void Load_counts_trial_down_writes_address_and_port_starts_relay_and_sip_child_and_quit_stops_them()
        {
            int sip = FreePort();
            // Digest authentication is on and the password contains a space, to check that it
            // reaches the child as one argument.
            Set("cmb_dijest_ninsyou", "行う", "sip_svr_addr", "127.0.0.1", "user_id", "u1", "passwd", "p w", "inner_number", "201", "port", sip.ToString());
            Main m = Start();
            // Exactly one message box is expected, the remaining-starts notice: NK 5 becomes 4.
            Assert.Contains("（残り4回　起動できます。）", msgs.Single());   // 更新確認 (サーバーに届かない) は何も言わない
            Assert.Equal("4", S["NK"]);
            DataRow r = Sql("SELECT pc_name, ip_addr, listen_port FROM setting WHERE id = '01'").Rows[0];
            // Load writes this host's name, the configured address and the listen port into row
            // '01'.
            Assert.Equal(new object[] { Dns.GetHostName(), S["ip_addr"], S["listen_port"] }, r.ItemArray);
            // A disabled start button shows the relay is already listening.
            Assert.False(m.butStart.Enabled);
            // The child logs its bound port once started; waiting for it avoids checking the
            // arguments too early.
            Assert.True(Pump(() => PjsuaLog().Contains("started on 0.0.0.0:" + sip)));
            Assert.Contains("--id=sip:201@127.0.0.1 --registrar=sip:127.0.0.1 --realm=* --username=u1 --local-port=" + sip, PjsuaLog());   // 空白を含むパスワードも 1 つの引数
            // The process object is taken before quitting, because Main is disposed by the quit
            // handler.
            Process p = Field<Process>(m, "child_process");

            // The quit handler asks for confirmation, which the dialog timer answers with Yes.
            Click(m, "終了ToolStripMenuItem_Click");
            Assert.Contains("ひかり電話ＣＴＩを終了してもよろしいですか？", msgs);
            Assert.True(m.IsDisposed && p.HasExited && m.butStart.Enabled);
            Assert.Contains("Shutting down", PjsuaLog());   // q で終了した
            Assert.False(Field<System.Timers.Timer>(m, "timer_mail").Enabled);
        }

        [Fact]
        public void Expired_trial_warns_and_starts_no_sip_child()
        {
            // NK = 0 means no starts remain: Load drives it to -1, warns and leaves child_process
            // null.
            Set("NK", "0", "cmb_dijest_ninsyou", "行わない", "sip_svr_addr", "127.0.0.1", "inner_number", "201", "port", FreePort().ToString());
            using (Main m = Start())
            {
                Assert.StartsWith("体験版モードでの起動制限回数に達しました。", msgs[0]);
                Assert.Equal("-1", S["NK"]);
                Assert.Null(Field<Process>(m, "child_process"));
                Assert.Contains("体験版モード終了", Field<NotifyIcon>(m, "notifyIcon1").BalloonTipText);
                m.Close();
            }
        }

        // ---- 3. DB のアップグレード、予約された初期化・リストア、空の DB での設定の初期化 ----
        [Fact]
        public void Db_upgrade_from_3_0_adds_tyakushin_id_sets_3_4_and_shows_notice_only_once()
        {
            // Simulates a 3.0 DB by removing the id column the upgrade must add and setting the
            // version row.
            Exec("ALTER TABLE tyakushin_rireki DROP COLUMN id");
            Exec("UPDATE M_DB_VER SET VERSION = '3.0' WHERE ID = '01'");
            int notices = 0;
            using (var m = NewMain())
            {
                // Counts upgrade notices; closing the form lets db_upgrade continue.
                When<Main_Upgrade_DB_UpdateForm>(f => { notices++; f.Close(); });
                Assert.True((bool)Call(m, "db_upgrade"));
                Assert.Equal("3.4", Sql("SELECT VERSION FROM M_DB_VER").Rows[0][0]);
                Assert.True(Sql("SELECT * FROM tyakushin_rireki").Columns.Contains("id"));
                // A second run on a 3.4 DB returns true without showing the notice, so notices
                // stays 1.
                Assert.True((bool)Call(m, "db_upgrade"));   // 3.4 は何もしない
            }
            Assert.Equal(1, notices);
        }

        [Fact]
        public void Db_upgrade_from_1_6_0_creates_mail_rireki_before_the_steps_that_change_it()
        {
            // 1.6.0 の DB: アップグレードが変える表と列だけ (空のファイルは空の DB)
            File.WriteAllBytes(db, new byte[0]);
            // Builds only the tables and columns the upgrade touches, with no mail_rireki; success
            // plus a mail_box column shows the table is created before later steps alter it.
            Exec("CREATE TABLE M_DB_VER (ID nvarchar(2), VERSION nvarchar(10)); INSERT INTO M_DB_VER VALUES ('01', '1.6.0'); " +
                 "CREATE TABLE setting (id nvarchar(2)); INSERT INTO setting VALUES ('01'); CREATE TABLE m_kokyaku (id numeric(10,0)); " +
                 "CREATE TABLE taiou_rireki (id numeric(10,0), taiou_bi nvarchar(100), kenmei nvarchar(100)); CREATE TABLE tyakushin_rireki (taiou_bi nvarchar(100))");
            using (var m = NewMain())
            {
                When<Main_Upgrade_DB_UpdateForm>(f => f.Close());
                Assert.True((bool)Call(m, "db_upgrade"));
            }
            // No message box at all means no upgrade step reported an error.
            Assert.Empty(msgs);
            Assert.Equal("3.4", Sql("SELECT VERSION FROM M_DB_VER").Rows[0][0]);
            Assert.True(Sql("SELECT * FROM mail_rireki").Columns.Contains("mail_box"));
        }

        [Fact]
        public void Scheduled_initialise_and_restore_are_carried_out_on_next_start()
        {
            // A customer row that the scheduled initialisation must remove.
            Exec("INSERT INTO m_kokyaku (id, corp_name) VALUES (1, '初期化商事')");
            // Schedules initialisation and stores a user id that the settings reset must clear.
            Set("InnorDB_Syokika", "ON", "user_id", "u1");
            using (Main m = Start()) m.Close();
            Assert.Contains("内部データベースが初期化されました。", msgs);
            Assert.Equal(0, Sql("SELECT * FROM m_kokyaku").Rows.Count);
            Assert.Equal(new object[] { "OFF", "", "4", "ON" }, new[] { S["InnorDB_Syokika"], S["user_id"], S["NK"], S["TM"] });  // 空の DB: 設定を初期化 (回数は残す)

            // The backup is made an older 3.0 DB with its own server address and ports, so the
            // restore must also go through the upgrade.
            string bk = xdg + "/backup.sdf";
            File.Copy(Bin + "hd_cti.sdf", bk);
            Exec("ALTER TABLE tyakushin_rireki DROP COLUMN id; UPDATE M_DB_VER SET VERSION = '3.0'; " +
                 "UPDATE setting SET sip_svr_addr = '192.0.2.1', listen_port = '3456'; INSERT INTO m_kokyaku (id, corp_name) VALUES (2, 'リストア商事')", bk);
            // Restore settings: the IDBR_* values are expected in sip_svr_addr and port, while
            // listen_port (3456) comes from the restored DB.
            Set("InnorDB_Restore", "ON", "InnorDB_Restore_FPash", bk, "IDBR_sip_svr_addr", "127.0.0.1", "IDBR_port", "5999");
            // The restored 3.0 DB brings up the upgrade notice, closed as soon as it appears.
            When<Main_Upgrade_DB_UpdateForm>(f => f.Close());
            using (Main m = Start()) m.Close();
            Assert.Contains("内部データベースがリストアされました。", msgs);
            Assert.Equal("リストア商事", Sql("SELECT corp_name FROM m_kokyaku").Rows[0][0]);
            Assert.Equal("3.4", Sql("SELECT VERSION FROM M_DB_VER").Rows[0][0]);
            Assert.Equal(new object[] { "OFF", "127.0.0.1", "5999", "3456" }, new[] { S["InnorDB_Restore"], S["sip_svr_addr"], S["port"], S["listen_port"] });
        }

        // ---- 5. CTIサーバー中継 (ClientHandler) ----
        [Fact]
        public void Relay_sends_call_notice_to_other_clients_answers_sql_and_folder_queries_and_drops_closed_clients()
        {
            // A file in picture should show up in the partial folder listing.
            File.WriteAllText(Docs + "picture/relay.jpg", "p");
            File.WriteAllText(Docs + "mail/relay.eml", "m");   // mail の下のフォルダのものはメール受信 (タイマー) が消すことがある
            using (Main m = Start())   // Program と同じく表示した Main (Main_Load が中継を始める)
            {
                // Load wrote the port chosen in the constructor into this setting and listens on
                // it.
                int port = int.Parse((string)S["listen_port"]);
                var list = Field<ListBox>(m, "listBoxClient");
                TcpClient a = null, b = null;
                // Retries until both clients are connected; ?? keeps clients that already exist so
                // retries open no extra connections, and the list box has one entry per client.
                Assert.True(Pump(() => { try { a = a ?? new TcpClient("127.0.0.1", port); b = b ?? new TcpClient("127.0.0.1", port); } catch { } return list.Items.Count == 2; }));
                // Sends text with no terminator, then collects bytes until a reply ends in '\n' or
                // 3 s pass; it returns an empty string when no reply comes.
                Func<TcpClient, string, string> ask = (c, text) =>
                {
                    byte[] d = Sjis.GetBytes(text);
                    c.GetStream().Write(d, 0, d.Length);
                    var got = new List<byte>();
                    Pump(() => { while (c.Available > 0) got.Add((byte)c.GetStream().ReadByte()); return got.Count > 1 && got[got.Count - 1] == '\n'; }, 3000);
                    return Sjis.GetString(got.ToArray());
                };
                // Waits 300 ms and returns whatever is buffered, to check what another client
                // received or that nothing came.
                Func<TcpClient, string> rest = c => { Pump(() => false, 300); var d = new byte[c.Available]; if (d.Length > 0) c.GetStream().Read(d, 0, d.Length); return Sjis.GetString(d); };

                // A call notice with all three fields: date and time, caller and own number.
                string call = "日時:2026/01/01 10:00 着信:0312345678 自局:0300000001";
                Assert.Equal("", ask(a, call));          // 送った本人には返さない
                // Other clients receive the notice with CRLF appended.
                Assert.Equal(call + "\r\n", rest(b));
                Assert.Equal("", ask(a, "着信:0312345678 自局:0300000001"));   // 日時・着信・自局がそろわないものは中継しない
                Assert.Equal("", rest(b));

                // A failing query still gets a reply: an empty data array in JSON, sent only to
                // the asker.
                Assert.Equal("{\"データ\":[]}\r\n", ask(a, "[SQL_QUERY]SELECT x FROM no_table"));
                Assert.Equal("", rest(b));
                var wcf = new WCF_Connect();
                // Parses the JSON reply with the app's own parser and takes the path column of
                // each row.
                Func<string, string[]> files = q => wcf.JSON_to_DataTable(ask(a, q)).Rows.Cast<DataRow>().Select(r => (string)r["path"]).ToArray();
                string[] part = files("[CHK_CTI_FOLDER]"), all = files("[CHK_CTI_FOLDER_ALL]");
                // Paths are reported in Windows form with backslashes.
                Assert.Contains(part, x => x.EndsWith("\\Hikari Denwa CTI\\picture\\relay.jpg"));
                Assert.DoesNotContain(part, x => x.Contains("\\mail\\"));
                Assert.Contains(all, x => x.EndsWith("\\Hikari Denwa CTI\\mail\\relay.eml"));

                // Closing b from the client side must remove it from the list and set client_count
                // to 1.
                b.Close();
                Assert.True(Pump(() => list.Items.Count == 1));
                Assert.Equal("1", S["client_count"]);
                Assert.Equal("{\"データ\":[{\"VERSION\":\"3.4\"}]}\r\n", ask(a, "[SQL_QUERY]SELECT VERSION FROM M_DB_VER WHERE ID = '01'"));   // 1 台だけでも返信する

                // 選んだクライアントへの送信: 最初の 1 台に送れなくても残りには送る
                TcpClient c = null, d = null;
                Assert.True(Pump(() => { try { c = c ?? new TcpClient("127.0.0.1", port); d = d ?? new TcpClient("127.0.0.1", port); } catch { } return list.Items.Count == 3; }));
                for (int i = 0; i < 3; i++) list.SetSelected(i, true);
                // Closing the first handler's socket on the server side makes sending to that
                // client fail.
                Field<Socket>(Field<List<ClientHandler>>(m, "lstClientHandler")[0], "sock").Close();
                m.textBoxWrite.Text = "お知らせ";
                // Sends the text box contents to all three selected clients.
                Call(m, "onclick_soushin");
                Assert.Equal("お知らせ", rest(c));
                Assert.Equal("お知らせ", rest(d));
                c.Close();
                d.Close();
                a.Close();
                m.Close();
            }
        }

        // ---- 6. SIP 子プロセス: INVITE でポップアップ、q で終了 ----
        [Fact]
        public void Invite_to_sip_child_brings_up_popup_for_caller_and_q_stops_child()
        {
            int sip = FreePort();
            Set("cmb_dijest_ninsyou", "行わない", "sip_svr_addr", "127.0.0.1", "inner_number", "201", "port", sip.ToString());
            using (var m = NewMain())
            {
                // Starts the child directly, without Load.
                Assert.True((bool)Call(m, "open_child_process"));
                Assert.True(Pump(() => PjsuaLog().Contains("started on 0.0.0.0:" + sip)));
                Assert.DoesNotContain("--username", PjsuaLog());   // ダイジェスト認証なし
                // A minimal UDP INVITE to the configured inner number, whose From carries the
                // caller number.
                string invite = "INVITE sip:201@127.0.0.1 SIP/2.0\r\nVia: SIP/2.0/UDP 127.0.0.1:5099;branch=z9hG4bK1\r\n" +
                    "From: <sip:0399990001@127.0.0.1>;tag=1\r\nTo: <sip:0300000001@127.0.0.1>\r\nCall-ID: tray-test-1\r\nCSeq: 1 INVITE\r\nContent-Length: 0\r\n\r\n";
                using (var u = new UdpClient()) u.Send(Encoding.ASCII.GetBytes(invite), invite.Length, "127.0.0.1", sip);
                // Searches /proc/<pid>/cmdline, whose arguments are NUL-separated, for the popup
                // executable followed by the caller number and the From address; returns that pid
                // or 0.
                Func<int> popup = () => Directory.GetDirectories("/proc").Select(d => { try { return File.ReadAllText(d + "/cmdline").Contains("Hikari_Denwa_CTI_Popup.exe\00399990001\0<sip:0399990001@127.0.0.1>") ? int.Parse(Path.GetFileName(d)) : 0; } catch { return 0; } }).FirstOrDefault(x => x > 0);
                Assert.True(Pump(() => popup() > 0, 20000));
                // Kills the popup so it does not outlive the test.
                Process.GetProcessById(popup()).Kill();
                Assert.True((bool)Call(m, "close_child_process"));
                Assert.Contains("Shutting down", PjsuaLog());
                // With the inner number cleared, open_child_process must return false.
                Set("inner_number", "");
                Assert.False((bool)Call(m, "open_child_process"));   // 必須の設定が無いときは起動しない
            }
        }

        // ---- 7. メール受信: 顧客のアドレスのメールだけを履歴と .eml に ----
        [Fact]
        public void Mail_poller_saves_mail_from_customer_address_to_history_and_eml_and_skips_others()
        {
            // A customer whose address the mail filter should match.
            Exec("INSERT INTO m_kokyaku (id, corp_name, email) VALUES (7, 'メール商事', 'kokyaku@example.jp')");
            // Empties INBOX so the final file list holds only this test's mails.
            foreach (string f in Directory.GetFiles(Docs + "mail/INBOX")) File.Delete(f);
            // 3: 宛先がグループ (BCC のメール)、4: Message-ID にスラッシュ、5: Message-ID が無い
            string[] mails = { "kokyaku@example.jp", "other@example.jp", "kokyaku@example.jp", "kokyaku@example.jp", "kokyaku@example.jp" };
            string[] to = { "<tray@example.jp>", "<tray@example.jp>", "undisclosed-recipients:;", "<tray@example.jp>", "<tray@example.jp>" };
            string[] ids = { "Message-ID: <m1@example.jp>\r\n", "Message-ID: <m2@example.jp>\r\n", "Message-ID: <m3@example.jp>\r\n", "Message-ID: <m4/x@example.jp>\r\n", "" };
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Serves one connection: STAT reports 5 messages, and RETR n returns message n with
            // the Date minute set to n (10:01 to 10:05), so ORDER BY mail_bi follows 1 to 5.
            new Thread(() =>   // 小さな POP3 サーバー
            {
                using (var c = server.AcceptTcpClient())
                {
                    var r = new StreamReader(c.GetStream()); var w = new StreamWriter(c.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    w.WriteLine("+OK ready");
                    for (string line; (line = r.ReadLine()) != null;)
                    {
                        string[] cmd = line.Split(' ');
                        switch (cmd[0].ToUpper())
                        {
                            case "STAT": w.WriteLine("+OK 5 1000"); break;
                            case "RETR":
                                // RETR numbers are 1-based; n indexes the three arrays.
                                int n = int.Parse(cmd[1]) - 1;
                                // The message ends with a line holding only ".", which closes a
                                // POP3 multi-line reply.
                                w.WriteLine("+OK"); w.WriteLine("From: <" + mails[n] + ">\r\nTo: " + to[n] + "\r\nSubject: mitsumori\r\n" +
                                    ids[n] + "Date: Mon, 05 Jan 2026 10:0" + cmd[1] + ":00 +0900\r\n\r\nbody\r\n."); break;
                            case "QUIT": w.WriteLine("+OK"); return;
                            case "CAPA": w.WriteLine("+OK\r\nUSER\r\n."); break;
                            // USER and PASS are accepted; any other command gets -ERR.
                            default: w.WriteLine(cmd[0] == "USER" || cmd[0] == "PASS" ? "+OK" : "-ERR"); break;
                        }
                    }
                }
            }) { IsBackground = true }.Start();
            // Recv_Poring 0 with the flag ON, an empty SSL setting and account kind 1 point the
            // poller at this plain POP3 server.
            Set("Mail", "tray@example.jp", "AccountKbn", "1", "RecvSvr_Addr", "127.0.0.1", "RecvSvr_Port", ((IPEndPoint)server.LocalEndpoint).Port.ToString(),
                "RecvSvr_SSL", "", "AccountNM", "tray", "MPasswd", "pw", "Recv_Poring", "0", "Recv_Poring_Flag", "ON");
            using (var m = NewMain())
            {
                // Reading Handle creates the form's window before the poller runs.
                IntPtr h = m.Handle;
                // Runs one poll synchronously instead of waiting for the timer.
                Call(m, "Timer_mail_Elapsed", null, null);
            }
            server.Stop();
            Assert.Empty(msgs);
            // Mail 2 comes from an address no customer has, so rows are expected for mails 1, 3, 4
            // and 5.
            var rows = Sql("SELECT id, uid, mail_box, SX_MailAddr, kenmei FROM mail_rireki ORDER BY mail_bi").Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new object[] { "7", "m1@example.jp", "INBOX", "kokyaku@example.jp", "mitsumori" }, rows[0].ItemArray.Select(x => x.ToString()).ToArray());
            // Customer mails are stored even with a group recipient, a slash in the Message-ID or
            // none at all (empty uid).
            Assert.Equal(new[] { "m1@example.jp", "m3@example.jp", "m4/x@example.jp", "" }, rows.Select(x => x["uid"].ToString()));
            Assert.Contains("body", File.ReadAllText(Docs + "mail/INBOX/m1@example.jp.eml"));
            // 顧客以外のメールと、ファイル名にできない・無い Message-ID のメールはファイルにしない
            Assert.Equal(new[] { "m1@example.jp.eml", "m3@example.jp.eml" }, Directory.GetFiles(Docs + "mail/INBOX").Select(Path.GetFileName).OrderBy(x => x));
        }

        // ---- 8. WCF: 5 秒ごとに SetItem、スマートコネクトの GetItem が返す ----
        [Fact]
        public void Wcf_push_sets_user_folders_that_smart_connect_returns()
        {
            // Starts the service under mono; its first output line announces the start, so reading
            // it waits until the service is up.
            var sc = Process.Start(new ProcessStartInfo("mono", "\"" + Bin + "SmartConnectService.exe\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                sc.StandardOutput.ReadLine();   // 開始しました
                // Main のタイマーと同じく UI スレッドの外で呼ぶ (Mono の WCF は WinForms の SynchronizationContext 上で止まることがある)
                using (var m = NewMain()) Assert.True(Task.Run(() => (bool)Call(m, "wcf_set_env")).Result);
                // Reads the item back through a streamed basic HTTP channel on port 54215, also
                // off the UI thread.
                var item = Task.Run(() =>
                {
                    var ch = ChannelFactory<Hikari_Denwa_CTI.FileManagerServiceReference.IFileManagerServiceLibraryChannel>.CreateChannel(
                        new BasicHttpBinding { TransferMode = TransferMode.Streamed }, new EndpointAddress("http://localhost:54215/nsFileManagerServiceLibrary.FileManagerServiceLibrary"));
                    var it = ch.GetItem();
                    ch.Close();
                    return it;
                }).Result;
                // SetItem should have sent the Documents folder, the config root xdg and the
                // machine name.
                Assert.Equal(new[] { Environment.GetFolderPath(Environment.SpecialFolder.Personal), xdg, Environment.MachineName },
                             new[] { item.MyDocument, item.AppData, item.MachineName });
            }
            finally { sc.Kill(); }
        }

        // ---- 10. メニュー: 最前面 (設定と DB)、バージョン ----
        [Fact]
        public void Tray_menu_toggles_topmost_in_settings_and_db_and_shows_version()
        {
            using (var m = NewMain())
            {
                // Each click flips the value in both the settings and the setting table: first ON,
                // then OFF.
                Click(m, "最前面に表示ToolStripMenuItem_Click");
                Assert.Equal("ON", S["top_most"]);
                Assert.Equal("ON", Sql("SELECT top_most FROM setting").Rows[0][0]);
                Click(m, "最前面に表示ToolStripMenuItem_Click");
                Assert.Equal("OFF", Sql("SELECT top_most FROM setting").Rows[0][0]);
                string version = null;
                // Captures the version label and closes the dialog so the click handler returns.
                When<version_info>(f => { version = Field<Label>(f, "lbl_version").Text; f.Close(); });
                Click(m, "toolStripMenuItem2_Click");
                Assert.Equal("バージョン " + typeof(Main).Assembly.GetName().Version, version);
            }
        }

        // ---- 11. サスペンドでタイマーと中継を止め、レジュームで再開 ----
        [Fact]
        public void Suspend_stops_timers_and_relay_and_resume_restarts_them()
        {
            using (var m = NewMain())
            {
                // Reading Handle creates the form's window before the power events arrive.
                IntPtr h = m.Handle;
                // Fresh timers are put in place so their Enabled state can be checked; tm is kept
                // to confirm that suspend stops it.
                var tm = new System.Timers.Timer(1000);
                m.GetType().GetField("timer_mail", NP).SetValue(m, tm);
                m.GetType().GetField("timer_wcf", NP).SetValue(m, new System.Timers.Timer(5000));
                // StartSock takes its port from this text box.
                m.textBoxPortNo.Text = FreePort().ToString();
                m.StartSock();
                // Suspend stops the relay, which re-enables the start button, and stops the
                // timers.
                Call(m, "SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Suspend));
                Assert.True(m.butStart.Enabled && !tm.Enabled);
                // Resume restarts the relay and both timers; they are read back through the
                // fields, so this also holds if they were replaced.
                Call(m, "SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Resume));
                Assert.False(m.butStart.Enabled);
                Assert.True(Field<System.Timers.Timer>(m, "timer_mail").Enabled && Field<System.Timers.Timer>(m, "timer_wcf").Enabled);
                // A final suspend stops the relay and timers before the form is disposed.
                Call(m, "SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Suspend));
            }
        }

        // ---- 子プロセスの状態通知 (WM_COPYDATA の PJSIP 文字列) ----
        [Fact]
        public void Pjsip_status_strings_set_line_on_or_off_with_their_messages()
        {
            using (var m = NewMain())
            {
                Action<string> send = text =>
                {
                    // Builds a COPYDATASTRUCT by hand: dwData, then cbData, then lpData at
                    // pointer-sized offsets, with cbData set to the character count of the ANSI
                    // text.
                    IntPtr data = Marshal.StringToHGlobalAnsi(text), cds = Marshal.AllocHGlobal(IntPtr.Size * 3);
                    Marshal.WriteIntPtr(cds, IntPtr.Zero); Marshal.WriteInt32(cds, IntPtr.Size, text.Length); Marshal.WriteIntPtr(cds, IntPtr.Size * 2, data);
                    // 0x4A is WM_COPYDATA; the message is handed to WndProc directly instead of
                    // going through the message queue.
                    var msg = Message.Create(m.Handle, 0x4A, IntPtr.Zero, cds);
                    typeof(Main).GetMethod("WndProc", NP).Invoke(m, new object[] { msg });
                    // Both blocks are freed only after WndProc has returned, because it reads them
                    // during the call.
                    Marshal.FreeHGlobal(cds); Marshal.FreeHGlobal(data);
                };
                // OK sets line ON; TRYING sets it OFF without any message box.
                send("PJSIP_SC_OK");
                Assert.Equal("ON", S["line"]);
                send("PJSIP_SC_TRYING");
                Assert.Equal("OFF", S["line"]);
                Assert.Empty(msgs);
                // FORBIDDEN leaves line OFF and shows exactly one message, about the refused inner
                // number.
                send("PJSIP_SC_OK"); send("PJSIP_SC_FORBIDDEN");
                Assert.Equal("OFF", S["line"]);
                Assert.StartsWith("内線電話番号が拒否されました。", msgs.Single());
            }
        }
    }
}
