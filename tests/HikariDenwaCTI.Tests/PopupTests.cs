// ポップアップ (003)。Program / PopMain が組み立てるとおりに開き、ハンドラを呼んで画面・設定・DB・ファイルを確かめる。
// DB は bin/hd_cti.sdf の一時コピー (AppData は XDG_CONFIG_HOME で一時フォルダへ)、サーバーはテストが 127.0.0.1 に立てる。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;
using MimeKit;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// WinForms のテストはひとつずつ (開いているフォームやメッセージボックスを別のテストが答えないように)
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HikariDenwaCTI.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor and Dispose wrap every test:
    /// the constructor points AppData at a fresh temporary folder, copies the database there, seeds
    /// known rows, stores the arguments of a call from TEL and starts the timer that answers modal
    /// forms, and Dispose undoes all of it.
    /// </summary>
    public class PopupTests : IDisposable
    {
        /// <summary>
        /// Used for every reflective read and call, because the handlers and controls under test
        /// are private fields and methods of the forms.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        const string TEL = "0312345678";
        /// <summary>
        /// The popup's generated Settings.Default, reached by reflection because the class is not
        /// public; it is static and shared by every test, so Dispose resets it.
        /// </summary>
        static readonly ApplicationSettingsBase S = (ApplicationSettingsBase)typeof(PopMain).Assembly
            .GetType("Hikari_Denwa_CTI_Popup.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// The documents folder is the real user folder, not a temporary one, so Dispose deletes
        /// only the files the tests create there.
        /// </summary>
        static readonly string Docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Hikari Denwa CTI/";
        /// <summary>
        /// A new GUID per instance keeps each test's AppData, database copy and fake programs
        /// apart.
        /// </summary>
        readonly string xdg = Path.Combine(Path.GetTempPath(), "popup_" + Guid.NewGuid().ToString("N"));
        readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), oldPath = Environment.GetEnvironmentVariable("PATH");
        readonly string oldCwd = Environment.CurrentDirectory;
        readonly string app;
        string db;
        readonly List<string> msgs = new List<string>();
        /// <summary>
        /// A WinForms timer ticks only while a message loop runs, either the modal loop of a dialog
        /// or the DoEvents calls in Until, which is when the forms it answers are open.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// Tests replace this to read a form's fields or press its buttons before it closes.
        /// </summary>
        Action<Form> onForm = f => f.Close();   // PopMini / BlackForm / pict_form / temp_form / ファイル選択画面が開いたとき

        public PopupTests()
        {
            // Set before anything reads AppData, so the popup resolves its AppData folder under
            // xdg.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            app = Path.Combine(xdg, "EVNENIA.JP", "ひかり電話ＣＴＩ") + "/";
            Directory.CreateDirectory(app);
            // ペイントは閉じるまで待たれるので、すぐ終わる MSPAINT.EXE を PATH の先頭に置く
            File.WriteAllText(xdg + "/MSPAINT.EXE", "#!/bin/sh\nexit 0\n");
            Process.Start("chmod", "+x \"" + xdg + "/MSPAINT.EXE\"").WaitForExit();
            // Prepended with the ":" separator so this script is found before any other
            // MSPAINT.EXE.
            Environment.SetEnvironmentVariable("PATH", xdg + ":" + oldPath);
            db = app + "hd_cti.sdf";
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hd_cti.sdf"), db);
            // Points the popup at the copied database, the same setting Program.Main fills.
            S["App_Data"] = "Data Source=" + db;
            // 002 が作る文書フォルダ
            foreach (string d in new[] { "picture", "gazoutemp", "tegaki", "pdf", "mail/INBOX" }) Directory.CreateDirectory(Docs + d);
            // Empties the history and customer tables so counts are exact, then adds one known
            // customer, one response row, one mail row and one outside-line entry; the customer's
            // tel1 with hyphens matches TEL once the hyphens are removed, and the outside-line row
            // maps receiver 0501234567 to own number 0312340000.
            Sql("DELETE FROM m_kokyaku", "DELETE FROM taiou_rireki", "DELETE FROM tyakushin_rireki", "DELETE FROM mail_rireki", "DELETE FROM m_gaisen",
                "UPDATE setting SET SendSvr_Addr = '127.0.0.1', disp_timer = '0' WHERE id = '01'",
                "INSERT INTO m_kokyaku (id, name, name_kana, corp_name, corp_name_kana, tel1, fax, email, url) VALUES " +
                "(9001, '山田太郎', 'やまだたろう', '株式会社テスト', 'かぶしきがいしゃてすと', '03-1234-5678', '03-1234-9999', 'taro@example.jp', 'http://example.jp/')",
                "INSERT INTO taiou_rireki (id, taiou_bi, kenmei, naiyou, status) VALUES (9001, '2020/01/01 10:00:00', '見積依頼', '見積書を送付', '')",
                "INSERT INTO mail_rireki (id, mail_bi, kbn, kenmei, uid, mail_box) VALUES ('9001', '2020/01/02 09:00:00', '1', 'お見積り', 'm1@example.jp', 'INBOX')",
                "INSERT INTO m_gaisen VALUES (1, '0501234567', '0312340000', '代表')");
            // Default arguments of every test: a call from TEL to 0501234567.
            Call(TEL);
            // メッセージボックスは記録して OK、ほかのモーダル画面は onForm に渡す (タイマーの外で)
            timer.Tick += (s, e) =>
            {
                // ToArray copies the list first, since answering a form can close it and change
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Tag marks a form already answered, so later ticks skip it while it closes;
                    // forms created on another thread are skipped because they cannot be touched
                    // from this one.
                    if (f.Tag != null || !f.Visible || f.InvokeRequired) continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        f.Tag = "";
                        // MessageBoxForm is Mono's own message box form; its text is read from the
                        // private msgbox_text field and kept in msgs for the assertions.
                        msgs.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                        // Setting DialogResult on a modal form ends its ShowDialog with OK.
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f is PopMini || f is BlackForm || f is pict_form || f is temp_form || f.GetType().Name == "DialogForm")
                    {
                        f.Tag = "";
                        // BeginInvoke runs onForm after this tick returns, so a handler that opens
                        // further modal forms does not run inside the tick.
                        f.BeginInvoke((Action)(() => onForm(f)));
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Only forms of this thread are disposed; touching others would need Invoke.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToArray()) f.Dispose();
            timer.Dispose();
            // Returns the shared settings to their defaults so values written by one test are not
            // seen by the next.
            S.Reset();
            Environment.CurrentDirectory = oldCwd;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
            Environment.SetEnvironmentVariable("PATH", oldPath);
            foreach (string d in new[] { "picture", "gazoutemp", "tegaki", "pdf", "mail/INBOX" })
                if (Directory.Exists(Docs + d))
                    foreach (string p in Directory.GetFiles(Docs + d).Where(p => Path.GetFileName(p).StartsWith("9001") || p.EndsWith("m1@example.jp.eml")))
                        File.Delete(p);
            // Deletes AppData, the database copy and the fake paint program together.
            Directory.Delete(xdg, true);
        }

        // ---- 道具 ----
        void Sql(params string[] sqls)
        {
            // Each call opens its own connection to the current db path, runs the statements in
            // order and closes even when one throws, so a failing statement stops the rest.
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { foreach (string q in sqls) new SqlCeCommand(q, cn).ExecuteNonQuery(); } finally { cn.Close(); }
        }

        /// <summary>
        /// Returns the rows of the first table of a DataSet filled by an adapter; the connection is
        /// closed before the rows are read.
        /// </summary>
        DataRowCollection Q(string sql)
        {
            var ds = new DataSet();
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { new SqlCeDataAdapter(sql, cn).Fill(ds); } finally { cn.Close(); }
            return ds.Tables[0].Rows;
        }

        /// <summary>
        /// Writes the four settings the popup reads, in the shapes Program.Main stores: a sip: URL
        /// for the caller and a tel: URL with phone-context for the receiver.
        /// </summary>
        static void Call(string id, string rid = "0501234567")
        {
            S["Caller_ID"] = id; S["Caller_Url"] = "<sip:" + id + "@ntt.example>";
            S["Receiver_ID"] = rid; S["Receiver_Url"] = "<tel:" + rid + ";phone-context=ntt.example>";
        }

        static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, NP).GetValue(o); }
        static object Run(object o, string m, params object[] a) { return o.GetType().GetMethod(m, NP).Invoke(o, a); }
        /// <summary>
        /// Handlers are called with a null sender and EventArgs.Empty, so a handler that uses its
        /// sender will fail here.
        /// </summary>
        static void Click(object o, string handler) { Run(o, handler, null, EventArgs.Empty); }
        static string Digits(string s) { return new string(s.Where(char.IsDigit).ToArray()); }
        /// <summary>
        /// Reads the real port of a listener bound to port 0.
        /// </summary>
        static int Port(TcpListener l) { return ((IPEndPoint)l.LocalEndpoint).Port; }

        /// <summary>
        /// Pumps messages every 20 ms so timers, BeginInvoke calls and Load run; cond is checked
        /// once more after the loop, so the result is true if cond holds at the timeout. Until(()
        /// =&gt; false, 300) is simply a 300 ms pump.
        /// </summary>
        static bool Until(Func<bool> cond, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!cond() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            return cond();
        }

        // Program.Main からの起動と同じく、PopMain を作って表示する (Load が走る)
        static PopMain Open()
        {
            var f = new PopMain();
            // Show rather than ShowDialog returns at once; the 300 ms pump lets Load finish and
            // lets the timer answer forms that Load opens.
            f.Show();
            Until(() => false, 300);
            return f;
        }

        // Mono のファイル選択画面 (CommonDialog.DialogForm): 利用者と同じくファイル名を書いて「開く」「保存」を押す
        static void Choose(Form d, string path)
        {
            // Mono's dialog form keeps the FileDialog it belongs to in its owner field.
            object dlg = d.GetType().GetField("owner", NP).GetValue(d);
            // 一覧の画像の縮小版は別スレッドが画面のスレッドへ Invoke して作る。閉じるときの停止と行き違うと Mono が固まるので、先に止めて待つ
            object view = typeof(FileDialog).GetField("mwfFileView", NP).GetValue(dlg);
            object thumbs = view.GetType().GetField("thumbCreator", NP).GetValue(view);
            // Setting stopped on the thumbnail creator, then pumping 200 ms, lets a pending Invoke
            // from that thread finish before the dialog closes.
            if (thumbs != null) thumbs.GetType().GetField("stopped", NP).SetValue(thumbs, true);
            Until(() => false, 200);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", NP).GetValue(dlg)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", NP).GetValue(dlg)).PerformClick();
        }

        static void Main(params string[] args)
        {
            // Runs the popup's private static Program.Main on this thread with args as its single
            // string[] argument, so it behaves like a real start with those command-line
            // arguments.
            typeof(PopMain).Assembly.GetType("Hikari_Denwa_CTI_Popup.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        // ループバックの行単位サーバー: 接続ごとに greeting を送り、1行ごとに reply の答え (null なら無し) を返す
        static TcpListener Serve(string greeting, Func<string, string> reply)
        {
            // Port 0 lets the OS pick a free port, which Port reads back for the settings.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            // One background thread serves connections one after another; l.Stop makes
            // AcceptTcpClient throw, which the empty catch turns into the end of the thread.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = l.AcceptTcpClient())
                        {
                            var r = new StreamReader(c.GetStream(), Encoding.ASCII);
                            var w = new StreamWriter(c.GetStream(), Encoding.ASCII) { AutoFlush = true };
                            w.Write(greeting + "\r\n");
                            string line;
                            while ((line = r.ReadLine()) != null)
                            {
                                string a = reply(line);
                                if (a != null) w.Write(a + "\r\n");
                                // A QUIT line gets its reply and then ends that connection.
                                if (line.StartsWith("QUIT")) break;
                            }
                        }
                }
                catch { }
            }) { IsBackground = true }.Start();
            return l;
        }

        // ---- 業務 ----
        [Fact]
        public void StartupSavesArgumentsAndChoosesDb()
        {
            // A display time of 1 second makes the popup close itself, so Main returns.
            Sql("UPDATE setting SET disp_timer = '1' WHERE id = '01'");
            Main(TEL, "<sip:0312345678@ntt.example>", "<tel:0501234567;phone-context=ntt.example>");
            Assert.Equal("0501234567", S["Receiver_ID"]);
            // The expected path joins xdg with backslash separators, the path Program builds for
            // the database under AppData.
            Assert.Equal("Data Source=" + xdg + @"\EVNENIA.JP\ひかり電話ＣＴＩ\hd_cti.sdf", S["App_Data"]);
            // AppData に DB が無ければ hd_ctiConnectionString (|DataDirectory|\hd_cti.sdf)
            Directory.CreateDirectory(xdg + "/data");
            // Arguments are evaluated left to right, so the move reads the old db path and only
            // then assigns the new one, which later Sql and Q calls use.
            File.Move(db, db = xdg + "/data/hd_cti.sdf");
            // Fills |DataDirectory| in the connection string; cleared in finally so later tests do
            // not see it.
            AppDomain.CurrentDomain.SetData("DataDirectory", xdg + "/data");
            try { Main(TEL, "<sip:0312345678@ntt.example>", "<tel:0501234567;phone-context=ntt.example>"); }
            finally { AppDomain.CurrentDomain.SetData("DataDirectory", null); }
            Assert.Equal(S["hd_ctiConnectionString"], S["App_Data"]);
            // Two rows because both launches of Main recorded their call.
            Assert.Equal(2, Q("SELECT * FROM tyakushin_rireki").Count);   // 1回目の起動の行 + この起動の行
        }

        [Fact]
        public void SettingsAndTemplatesReadFromRow01()
        {
            // NULL in trb_toumeido and byou checks the defaults the popup uses for them, 100 and
            // 30 in the assertions below.
            Sql("UPDATE setting SET disp_timer = '7', RecvPoringFlag = '1', trb_toumeido = NULL WHERE id = '01'",
                "UPDATE M_SOUSHIN_BUNSHO SET Kenmei = '件名T', Send_Mode = '1'",
                "UPDATE M_SOUSHIN_BUNSHO_TOAST SET Honbun = '本文T', byou = NULL");
            PopMain f = Open();
            Assert.Equal("7", S["disp_timer"]);
            Assert.Equal("ON", S["Recv_Poring_Flag"]);
            Assert.Equal(100, S["trb_toumeido"]);
            // The countdown button's text starts with the seconds left, taken from disp_timer.
            Assert.StartsWith("残り7秒", F<Button>(f, "btn_nokori").Text);
            Assert.Equal("件名T|1|本文T|30", F<string>(f, "pKenmei") + "|" + F<string>(f, "pSendMode") + "|" + F<string>(f, "tHonbun") + "|" + F<int>(f, "tByou"));
        }

        [Fact]
        public void KnownCallerShownUnknownCallerPrefilled()
        {
            PopMain f = Open();
            Assert.Equal("9001|株式会社テスト", f.txt_id.Text + "|" + f.txt_corp_name.Text);
            var g = F<DataGridView>(f, "dgv_ichiran");
            // The first row is this call's own line, the second the seeded history row.
            Assert.Equal(new[] { "外線着信有り（電話1）", "見積依頼" }, g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["件名"].Value.ToString()));
            var m = F<DataGridView>(f, "dgv_ichiran_mail");
            Assert.Equal("お見積り", m.Rows[0].Cells["件名"].Value);
            // Switching to index 1 must not raise a message box; msgs stays empty.
            F<TabControl>(f, "tabControl1").SelectedIndex = 1;   // メール履歴タブへ切り替えても落ちない
            Assert.Empty(msgs);
            f.Close();
            Call("09011112222");
            // An unknown mobile number opens with the next customer ID and the number placed in
            // the mobile field.
            f = Open();
            Assert.Equal("9002||09011112222", f.txt_id.Text + "|" + f.txt_corp_name.Text + "|" + Digits(F<MaskedTextBox>(f, "txt_mobile").Text));
        }

        [Fact]
        public void SpeechAndRingStoppedByCountdownButton()
        {
            string wav = xdg + "/ring.wav";
            using (var w = new BinaryWriter(File.Create(wav)))
            {
                // A minimal PCM WAV: RIFF size 36 + 1600, "fmt " chunk of 16 bytes for format 1,
                // mono, 8000 Hz, 16000 bytes per second, block align 2, 16 bits, then 1600 bytes
                // of silence, which is 1600 / 16000 = 0.1 s of sound.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 1600); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(1600); w.Write(new byte[1600]);
            }
            // The same check is run for both tyakushin_dousa values; each opens its own popup.
            foreach (string dousa in new[] { "1", "2" })
            {
                Sql("UPDATE setting SET tyakushin_dousa = '" + dousa + "', wav_file = '" + wav + "', disp_timer = '30', tou_saisei_kaisu = '2' WHERE id = '01'");
                PopMain f = Open();
                Click(f, "btn_nokori_Click");
                // After the click neither the countdown timer runs nor the button shows.
                Assert.False(F<Timer>(f, "timer1").Enabled || F<Button>(f, "btn_nokori").Visible);
                f.Close();
            }
            Assert.Empty(msgs);
        }

        [Fact]
        public void ClosesAfterDispTimer()
        {
            Sql("UPDATE setting SET disp_timer = '1' WHERE id = '01'");
            PopMain f = Open();
            // disp_timer '1' closes and disposes the popup on its own within 5 seconds.
            Assert.True(Until(() => f.IsDisposed, 5000));
        }

        [Fact]
        public void MiniPopupAndToast()
        {
            // popup_disp '2' opens PopMini; trb_toumeido 80 is expected to become Opacity 0.8.
            Sql("UPDATE setting SET popup_disp = '2', trb_toumeido = 80 WHERE id = '01'");
            string mini = null;
            // The mini form's company text and opacity are captured, then its detail button is
            // pressed.
            onForm = f => { mini = F<TextBox>(f, "txt_corp_name").Text + "|" + f.Opacity; Click(f, "btn_syousai_Click"); };
            Open().Close();
            Assert.Equal("株式会社テスト|0.8", mini);
            // トースト (カスタムの文面): バルーンのクリックで黒塗りフォームが閉じ、詳細が出る
            Sql("UPDATE setting SET popup_disp = '4', Toast_tuuchi = '2', chk_mail_tsuuchi_houhou = '1' WHERE id = '01'",
                "UPDATE M_SOUSHIN_BUNSHO_TOAST SET Kenmei = '着信 {{会社名}}'");
            // The black form's Owner is the PopMain, whose balloon click handler is called.
            onForm = f => Click(f.Owner, "notifyIcon1_BalloonTipClicked");
            PopMain p = Open();
            Assert.Equal("着信 株式会社テスト", F<NotifyIcon>(p, "notifyIcon1").BalloonTipTitle);
            // After the balloon click the detail form shows and its black form is hidden.
            Assert.True(p.Visible && !p.bform.Visible);
        }

        [Fact]
        public void SilentModeAndFaxStayBehindBlackForm()
        {
            Sql("UPDATE setting SET popup_disp = '3', disp_timer = '1' WHERE id = '01'");
            // 着信時と同じく exe を別プロセスで起動: 表示時間で黒塗りフォームごと閉じて終わる
            var si = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hikari_Denwa_CTI_Popup.exe") + "\" " + TEL) { UseShellExecute = false };
            // The child inherits XDG_CONFIG_HOME from this process's environment, set in the
            // constructor, so it uses this test's database copy.
            si.EnvironmentVariables["XDG_DATA_HOME"] = xdg;   // AppData (XDG_CONFIG_HOME) はこのテストの一時フォルダを受け継ぐ
            using (Process exe = Process.Start(si))
            {
                // 15 seconds covers the 1-second display time plus startup; a hung child is killed
                // before the assertion fails.
                bool ended = exe.WaitForExit(15000);
                if (!ended) exe.Kill();
                Assert.True(ended);
            }
            // The constructor emptied tyakushin_rireki, so exactly one row means the child logged
            // its call.
            Assert.Equal(1, Q("SELECT * FROM tyakushin_rireki").Count);
            // FAX 番号からの着信: 読み上げもメールも無く黒塗り、通知アイコンのクリックで閉じる
            Sql("UPDATE setting SET popup_disp = '1', disp_timer = '0', chk_no_disp_on_fax = '1', Tsuuchi1 = '1', SendSvr_Addr = '' WHERE id = '01'");
            // This number equals the seeded customer's fax once hyphens are removed.
            Call("0312349999");
            bool black = false;
            // Records whether a BlackForm opened, then clicks the notify icon on its owner.
            onForm = f => { black = f is BlackForm; Click(f.Owner, "notifyIcon1_Click"); };
            PopMain p = Open();
            Assert.True(black && p.Visible);
            Assert.Empty(msgs);   // 送信サーバーが空でもメール送信の失敗が出ない = 送っていない
        }

        [Fact]
        public void NoticeMailsToEnabledAddresses()
        {
            var mails = new List<string>();
            var sb = new StringBuilder();
            bool data = false;
            TcpListener l = Serve("220 localhost", line =>
            {
                // After DATA every line up to a single "." is body text; a leading ".." loses one
                // dot, undoing SMTP dot-stuffing, and no reply is sent for body lines.
                if (data)
                {
                    if (line != ".") { sb.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n"); return null; }
                    // The "." line ends the mail, stores it, and returns to command mode.
                    data = false; mails.Add(sb.ToString()); sb.Clear(); return "250 OK";
                }
                if (line.StartsWith("DATA")) { data = true; return "354 go"; }
                return line.StartsWith("QUIT") ? "221 bye" : "250 OK";
            });
            // Addresses 1 and 3 are enabled with different charsets; chk_mail_tsuuchi_houhou '2'
            // uses the M_SOUSHIN_BUNSHO template for subject and body.
            Sql("UPDATE setting SET SendSvr_Port = '" + Port(l) + "', Mail = 'cti@example.jp', USER_NM = 'CTI', Tsuuchi1 = '1', Tsuuchi_Maddr_1 = 'a@example.jp', " +
                "MojiCode1 = 'iso-2022-jp', Tsuuchi3 = '1', Tsuuchi_Maddr_3 = 'c@example.jp', MojiCode3 = 'utf-8', chk_mail_tsuuchi_houhou = '2' WHERE id = '01'",
                "UPDATE M_SOUSHIN_BUNSHO SET Kenmei = '着信 {{会社名}}', Honbun = '番号 {{電話番号}}', Send_Mode = '0'");
            Open().Close();
            // The second popup uses the fixed Mail_Title and only address 1, so the server sees
            // three mails in all: address 1, address 3, then address 1 again.
            Sql("UPDATE setting SET chk_mail_tsuuchi_houhou = '1', Mail_Title = '固定件名', Tsuuchi3 = '0' WHERE id = '01'");
            Open().Close();
            l.Stop();
            // MimeKit decodes the encoded headers and bodies, so iso-2022-jp and utf-8 text
            // compare as plain strings.
            List<MimeMessage> m = mails.Select(s => MimeMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(s)))).ToList();
            Assert.Equal("a@example.jp c@example.jp a@example.jp", string.Join(" ", m.Select(x => x.To.ToString())));
            // m[1] is the utf-8 mail to address 3, with {{会社名}} and {{電話番号}} filled in.
            Assert.Equal("着信 株式会社テスト|番号 0312345678", m[1].Subject + "|" + m[1].TextBody.Trim());
            Assert.Equal("固定件名", m[2].Subject);
            Assert.Contains("会社名  ：株式会社テスト", m[2].TextBody);
            Assert.Empty(msgs);
        }

        [Fact]
        public void CallLoggedInTyakushinRireki()
        {
            PopMain f = Open();
            DataRowCollection r = Q("SELECT taiou_bi, tel_no, jikyoku_tel_no, youto, id FROM tyakushin_rireki");
            // The single row holds the form's own call time, the caller number, the own number and
            // purpose from m_gaisen, and the matched customer ID.
            Assert.Equal(f.tyakushin_nichiji + "|0312345678|0312340000|代表|9001", string.Join("|", r.Cast<DataRow>().Single().ItemArray));
        }

        [Fact]
        public void ResponseHistorySavedEditedDeleted()
        {
            // With this call's row saved by Load, the table will hold three rows.
            Sql("INSERT INTO taiou_rireki (id, taiou_bi, kenmei) VALUES (9001, '2020/02/02 10:00:00', '削除する')");
            PopMain f = Open();
            Assert.Equal(3, Q("SELECT * FROM taiou_rireki").Count);   // この着信の行が保存された
            var g = F<DataGridView>(f, "dgv_ichiran");                // [0]この着信 [1]削除する [2]見積依頼
            // Editing through BeginEdit and EndEdit changes the 内容 cell the way typing would.
            g.CurrentCell = g.Rows[2].Cells["内容"];   // 利用者の入力と同じく編集して確定する
            g.BeginEdit(true);
            g.EditingControl.Text = "再送";
            g.EndEdit();
            // 行を選んで Delete キー (Mono の DataGridView は UserDeletingRow を出さないので、Windows と同じくここで渡す)
            g.CurrentCell = g.Rows[1].Cells[1];
            g.Rows[1].Selected = true;
            Run(f, "dgv_ichiran_UserDeletingRow", g, new DataGridViewRowCancelEventArgs(g.Rows[1]));
            // ProcessDeleteKey removes the selected row, the one passed to UserDeletingRow just
            // above.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", NP).Invoke(g, new object[] { Keys.Delete });
            // The confirm question is answered OK by the timer, then the save reports success.
            Click(f, "btn_input_Click");
            Assert.Equal("このデータを更新しますか？|更新しました。", string.Join("|", msgs));
            // Ordered by taiou_bi, the seeded row now has 再送, this call's row follows, and the
            // deleted row is gone.
            Assert.Equal("見積依頼=再送,外線着信有り（電話1）=", string.Join(",",
                Q("SELECT kenmei, naiyou FROM taiou_rireki ORDER BY taiou_bi").Cast<DataRow>().Select(r => r[0] + "=" + r[1])));
        }

        [Fact]
        public void MailFetchedByPop3AndSaved()
        {
            string eml = "Message-ID: <m1@example.jp>\r\nSubject: test\r\n\r\nhello\r\n";
            TcpListener l = Serve("+OK ready", line =>
            {
                switch (line.Split(' ')[0].ToUpperInvariant())
                {
                    // Multi-line POP3 answers end with a "." line; the server offers one message
                    // whose UIDL is u1.
                    case "CAPA": return "+OK\r\nUSER\r\nUIDL\r\n.";
                    case "STAT": return "+OK 1 " + eml.Length;
                    case "LIST": return "+OK\r\n1 " + eml.Length + "\r\n.";
                    case "UIDL": return "+OK\r\n1 u1\r\n.";
                    case "RETR": return "+OK\r\n" + eml + ".";
                    default: return "+OK";
                }
            });
            // Points the receive server at the mock on loopback without SSL.
            Sql("UPDATE setting SET AccountKbn = '1', RecvSvr_Addr = '127.0.0.1', RecvSvr_Port = '" + Port(l) + "', RecvSvr_SSL = '0', AccountNM = 'u', MPasswd = 'p' WHERE id = '01'");
            PopMain f = Open();
            var m = F<DataGridView>(f, "dgv_ichiran_mail");
            // Clicking the 本文 cell of the first mail row fetches that mail and saves it under
            // mail/INBOX named after its stored uid.
            Run(f, "dgv_ichiran_mail_CellContentClick", m, new DataGridViewCellEventArgs(m.Columns["本文"].Index, 0));
            l.Stop();
            Assert.Contains("hello", File.ReadAllText(Docs + "mail/INBOX/m1@example.jp.eml"));
        }

        [Fact]
        public void RegisterInsertsThenUpdatesCustomer()
        {
            Call("0698765432");
            PopMain f = Open();
            f.txt_corp_name.Text = "新規商事";
            F<TextBox>(f, "txt_corp_kana").Text = "しんきしょうじ";
            // The first click inserts the new customer after the confirm question; the second
            // updates the same row.
            Click(f, "btn_input_Click");
            f.txt_name.Text = "佐藤";
            Click(f, "btn_input_Click");   // 2回目は登録後に取り直した rowver で更新
            Assert.Equal("この顧客IDは未登録です。新規登録しますか？|登録しました。|このデータを更新しますか？|更新しました。", string.Join("|", msgs));
            DataRow r = Q("SELECT corp_name, name, tel1 FROM m_kokyaku WHERE id = 9002")[0];
            // tel1 keeps the calling number, compared as digits only.
            Assert.Equal("新規商事|佐藤|0698765432", r[0] + "|" + r[1] + "|" + Digits(r[2].ToString()));
        }

        [Fact]
        public void ChangedRowLocksUntilReload()
        {
            // Status choices for the ステータス column edited below.
            Sql("INSERT INTO m_status (id, status) VALUES (1, '対応中')", "INSERT INTO m_status (id, status) VALUES (2, '完了')");
            PopMain f = Open();
            // Any outside update changes the row's rowver, so the form's stored one no longer
            // matches.
            Sql("UPDATE m_kokyaku SET biko = '他の端末' WHERE id = 9001");   // 他のユーザーの更新で rowver が変わる
            Click(f, "btn_input_Click");
            Assert.StartsWith("他のユーザーによって先に更新された", msgs.Last());
            // A stale rowver shows the reload button and hides the register button until reload.
            Assert.True(F<Button>(f, "btn_douki").Visible && !F<Button>(f, "btn_input").Visible);
            Click(f, "btn_douki_Click");
            Assert.Equal("他の端末", F<TextBox>(f, "txt_biko").Text);
            Assert.True(F<Button>(f, "btn_input").Visible && !F<Label>(f, "lbl_message").Visible);
            // Row 1 after reload is the seeded history row.
            F<DataGridView>(f, "dgv_ichiran").Rows[1].Cells["ステータス"].Value = "完了";   // 更新後の一覧で変えたステータスも保存される
            Click(f, "btn_input_Click");
            Assert.Equal("更新しました。", msgs.Last());
            Assert.Equal("完了", Q("SELECT status FROM taiou_rireki WHERE kenmei = '見積依頼'")[0][0]);
        }

        [Fact]
        public void PhotoImageMemoAndPdfAttachments()
        {
            string png = xdg + "/face.png";
            // A 4×4 PNG is enough for the image paths.
            new Bitmap(4, 4).Save(png, ImageFormat.Png);
            // A one-page PDF with a 72×72 point page, the smallest the thumbnail step needs.
            File.WriteAllText(Docs + "pdf/9001_1.pdf", "%PDF-1.1\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n" +
                "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 72 72]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");
            Sql("UPDATE m_kokyaku SET pdf1 = '9001_1.pdf' WHERE id = 9001");
            // tegaki_master.bmp is read from the current directory, restored in Dispose.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;   // tegaki_master.bmp はカレントから
            PopMain f = Open();
            Assert.True(File.Exists(app + "pdf_master_1.jpg"));   // PDF の1ページ目のサムネイル
            // These lines reproduce the state right after an image has been chosen in the file
            // dialog.
            f.txt_filename.Text = png;                             // pict_form が返す選んだ写真のフルパス
            File.Copy(png, app + "temp_master_1.png");             // 画像の追加 (ファイル選択の後と同じ状態)
            f.GetType().GetField("gazou_path_1", NP).SetValue(f, app + "temp_master_1.png");
            F<TextBox>(f, "txt_file_name_1").Text = "temp_master_1.png";
            string shown = null;
            onForm = t => { shown = F<PictureBox>(t, "pict").ImageLocation; t.Close(); };
            Click(f, "pic_temp_1_Click");                          // 画像の表示 (temp_form)
            Assert.Equal(app + "temp_master_1.png", shown.Replace('\\', '/'));
            // Waits for paint to close, which the fake MSPAINT.EXE does at once.
            Click(f, "btn_tegaki_insert_1_Click");                 // 手書きメモ (ペイントが閉じるまで待つ)
            Click(f, "btn_pdf_delete_1_Click");
            Click(f, "btn_input_Click");
            // After registering, the photo, memo and image carry names made from the customer ID,
            // and pdf1 is empty because the PDF was deleted.
            Assert.Equal("9001.png|9001_1.bmp|9001_1.png|", string.Join("|", Q("SELECT pict_file, tegakimemo1, gazoutemp1, pdf1 FROM m_kokyaku WHERE id = 9001")[0].ItemArray));
            Assert.True(File.Exists(Docs + "picture/9001.png") && File.Exists(Docs + "tegaki/9001_1.bmp") && File.Exists(Docs + "gazoutemp/9001_1.png"));
            Assert.False(File.Exists(Docs + "pdf/9001_1.pdf"));
            // 写真の削除 (pict_form): 閉じると既定の画像、登録でファイルも消える
            onForm = p => { Click(p, "btn_sakujyo_Click"); Click(p, "btn_close_Click"); };
            // Deleting the photo in pict_form and closing it clears the file name and loads the
            // default image.
            Click(f, "pic_image_Click");
            Assert.Equal("", f.txt_filename.Text);
            Assert.NotNull(F<PictureBox>(f, "pic_image").Image);
            Click(f, "btn_input_Click");
            Assert.False(File.Exists(Docs + "picture/9001.png"));
            // Every message must be a question or a success message.
            Assert.DoesNotContain(msgs, s => !s.EndsWith("？") && !s.EndsWith("しました。"));
        }

        [Fact]
        public void ImageDownloadedUnderJpgAndTifNames()
        {
            string png = xdg + "/face.png";
            new Bitmap(4, 4).Save(png, ImageFormat.Png);
            PopMain f = Open();
            // The first dialog picks the PNG for image 1; each download then saves under a .jpg,
            // .tif and .png name in turn.
            onForm = d => Choose(d, png);
            Click(f, "btn_temp_insert_1_Click");
            foreach (string name in new[] { "/a.jpg", "/a.tif", "/a.png" })
            {
                onForm = d => Choose(d, xdg + name);
                Click(f, "btn_temp_download_1_Click");
                Assert.True(File.Exists(xdg + name), name);
            }
            Assert.Equal(3, msgs.Count(s => s == "画像をダウンロードしました。"));
        }

        [Fact]
        public void HomepageMailMapValidatedBeforeShell()
        {
            PopMain f = Open();
            var url = F<TextBox>(f, "txt_url");
            // An empty URL, an ftp scheme and an address without @ each stop with their message
            // before anything is handed to the shell.
            url.Text = ""; Click(f, "btn_homepage_Click");
            url.Text = "ftp://example.jp/"; Click(f, "btn_homepage_Click");
            F<TextBox>(f, "txt_email").Text = "taro.example.jp"; Click(f, "btn_mailsoft_Click");
            Assert.Equal("URLが未入力です。|URLが正しくありません。|電子メールアドレスが正しくありません。", string.Join("|", msgs));
            // 正しい値はシェルに渡る (この OS で開けなければ、その例外の文がエラーに出るだけ)
            msgs.Clear();
            // Valid values pass validation; any message now comes only from the shell failing to
            // open them.
            url.Text = "https://example.jp/"; Click(f, "btn_homepage_Click");
            F<TextBox>(f, "txt_email").Text = "taro@example.jp"; Click(f, "btn_mailsoft_Click");
            Click(f, "btn_google_map_Click");
            Assert.DoesNotContain(msgs, s => s.StartsWith("URL") || s.StartsWith("電子メール"));
        }

        [Fact]
        public void PopSocketConnectsAndShowsShiftJisText()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            // Load opens PopSocket, which connects to ip_addr and listen_port, here the test
            // listener.
            Sql("UPDATE setting SET ip_addr = '127.0.0.1', listen_port = '" + Port(l) + "' WHERE id = '01'");
            Open();
            PopSocket ps = Application.OpenForms.OfType<PopSocket>().Single();
            TcpClient c = l.AcceptTcpClient();
            // The popup decodes incoming bytes as Shift_JIS, so Japanese text written that way
            // must show unchanged.
            byte[] b = Encoding.GetEncoding("shift_jis").GetBytes("日時:12/13 着信:0312345678 自局:0501234567\r\n");
            c.GetStream().Write(b, 0, b.Length);
            Assert.True(Until(() => F<TextBox>(ps, "textBoxRead").Text.Contains("着信:0312345678 自局")));
            // The start button stays disabled while connected.
            Assert.False(ps.butStart.Enabled);
            c.Close();
            l.Stop();
            Assert.True(Until(() => ps.butStart.Enabled));   // サーバーが切ると再接続できる状態に戻る
        }

        // ---- 業務が拠る決まり ----
        [Fact]
        public void Rule_ArgumentForms()
        {
            // Each Main call closes after 1 second and returns.
            Sql("UPDATE setting SET disp_timer = '1' WHERE id = '01'");
            Func<string> args = () => S["Caller_ID"] + "|" + S["Caller_Url"] + "|" + S["Receiver_ID"] + "|" + S["Receiver_Url"];
            // A single anonymous URL leaves the caller ID empty and clears the receiver fields.
            Main("<sip:anonymous@ntt.example>");
            Assert.Equal("|<sip:anonymous@ntt.example>||", args());
            Main(TEL, "<sip:0312345678@ntt.example>", "0501234567", "<sip:0501234567@ntt.example>");
            Assert.Equal("0312345678|<sip:0312345678@ntt.example>|0501234567|<sip:0501234567@ntt.example>", args());
            // A receiver URL that is not tel: gives an empty own number instead of keeping the
            // previous call's.
            Main("0399999999", "<sip:0399999999@ntt.example>", "<sip:0509999999@ntt.example>");   // tel: 形式でなければ自局番号は空 (前の着信のものを残さない)
            Assert.Equal("0399999999|<sip:0399999999@ntt.example>||<sip:0509999999@ntt.example>", args());
        }

        [Fact]
        public void Rule_PhoneNumberMatching()
        {
            Sql("INSERT INTO m_kokyaku (id, corp_name, mobile) VALUES (9010, '携帯の会社', '090-1111-2222')");
            PopMain f = Open();
            // 保存されている番号だけハイフンを除いて比べる
            Assert.Equal("9001|9001|9010||", string.Join("|", new[] { TEL, "0312349999", "09011112222", "03-1234-5678", "0399999999" }
                .Select(t => Run(f, "get_id_from_tel_no", t))));
            // 履歴の件名: 一致した欄、無ければ番号の種類
            var g = F<DataGridView>(f, "dgv_ichiran");
            // Each call rebuilds the history and reads the first row's subject: a fax match gives
            // （FAX）, 080 and 050 numbers give their kind, and 0120 adds nothing, which leaves the
            // trailing empty element after the last space.
            Assert.Equal("（FAX） （携帯電話） （IP電話） ", string.Join(" ", new[] { "0312349999", "08033334444", "05055556666", "0120000000" }.Select(t =>
            {
                S["Caller_ID"] = t;
                Run(f, "select_taiou_rireki_from_DB", "9001", true);
                return g.Rows[0].Cells["件名"].Value.ToString().Replace("外線着信有り", "");
            })));
        }

        [Fact]
        public void Rule_InputValidation()
        {
            PopMain f = Open();
            var cases = new[] {
                new[] { "txt_id", "", "顧客IDが未入力のため、更新できません。" },
                new[] { "txt_id", "abc", "顧客IDが数値ではありません。" },
                new[] { "txt_id", "-5", "顧客IDにマイナス値は使用できません。" },
                new[] { "txt_corp_name", " ", "会社名が未入力です。" },
                new[] { "txt_corp_kana", "", "会社名ふりがなが未入力です。" },
                new[] { "txt_tel1", "", "電話1が未入力です。" },
                new[] { "txt_s_date", "20201301", "生年月日の入力に誤りがあります。" },
                new[] { "txt_s_date", "17000101", "生年月日の入力に誤りがあります。（年範囲エラー）" } };
            foreach (string[] c in cases)
            {
                // Every other field is reset to a valid value first, so each case checks only its
                // own field.
                foreach (string[] ok in new[] { new[] { "txt_id", "9001" }, new[] { "txt_corp_name", "株式会社テスト" }, new[] { "txt_corp_kana", "かな" }, new[] { "txt_tel1", TEL }, new[] { "txt_s_date", "" } })
                    F<Control>(f, ok[0]).Text = ok[1];
                F<Control>(f, c[0]).Text = c[1];
                msgs.Clear();
                Click(f, "btn_input_Click");
                Assert.Equal(c[2], string.Join("|", msgs));
            }
            // The kana column still holds its seeded value, so none of the failing cases saved.
            Assert.Equal("かぶしきがいしゃてすと", Q("SELECT corp_name_kana FROM m_kokyaku WHERE id = 9001")[0][0]);   // どれも保存されない
        }

        [Fact]
        public void Rule_HistoryMergeShowsThisCallOnce()
        {
            PopMain f = Open();   // この着信の行は Load で保存済み
            var g = F<DataGridView>(f, "dgv_ichiran");
            // Blanking naiyou and status makes the saved row equal this call's unsaved row, so
            // UNION merges the two.
            Sql("UPDATE taiou_rireki SET naiyou = '', status = '' WHERE kenmei LIKE '外線%'");
            Run(f, "select_taiou_rireki_from_DB", "9001", true);
            Assert.Equal(2, g.RowCount);   // この着信と同じ値の保存行は UNION で1行になる
            Sql("UPDATE taiou_rireki SET naiyou = '折り返し' WHERE kenmei LIKE '外線%'");
            Run(f, "select_taiou_rireki_from_DB", "9001", true);
            Assert.Equal(3, g.RowCount);   // 内容を書いた行と、この着信の空の行
            Run(f, "select_taiou_rireki_from_DB", "9001", false);
            Assert.Equal(2, g.RowCount);   // 保存分だけ
            // sql_atai with type 1 quotes and doubles single quotes; with type 2 a blank becomes
            // null and a number is returned unquoted.
            Assert.Equal("'O''Neil'|null|12", Run(f, "sql_atai", "O'Neil", 1) + "|" + Run(f, "sql_atai", " ", 2) + "|" + Run(f, "sql_atai", "12", 2));
        }
    }
}
