// サーバー間データコピー: InputSvrConnect → PopSocket → WCF_Connect。
// サーバー側はテストが 127.0.0.1 に立てる Main の CTIサーバー中継 (ClientHandler) と SmartConnectService.exe (スタンドイン)。
// ドキュメントの Hikari Denwa CTI フォルダはテストの間だけ空のものに置き換え、終わったら元に戻す。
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
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using Hikari_Denwa_CTI;
using Newtonsoft.Json;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace HikariDenwaCTI.Tests.Tray
{
    /// <summary>
    /// Each test moves the user's real Hikari Denwa CTI documents folder aside, works in an empty
    /// one, and puts the original back in Dispose. A message-box timer records and answers every
    /// box, so the flows run without user input.
    /// </summary>
    public class ServerCopyTests : IDisposable
    {
        /// <summary>
        /// Unlike the dialog tests, these flags also cover public members, so Call and Field work
        /// on both.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// The base directory gets exactly one trailing slash, whether or not it already had one.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        static readonly string Docs = Home + "/Hikari Denwa CTI";
        /// <summary>
        /// Cast so the tests can use the indexer and Reset directly.
        /// </summary>
        static readonly ApplicationSettingsBase S = (ApplicationSettingsBase)typeof(Main).Assembly
            .GetType("Hikari_Denwa_CTI.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Temporary folder for the client database and server-side files, unique to this instance.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "wcf_" + Guid.NewGuid().ToString("N"));
        readonly string db, saved;
        readonly List<string> msgs = new List<string>();
        readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// Started at construction; the 60-second limits are measured from here.
        /// </summary>
        readonly Stopwatch sw = Stopwatch.StartNew();

        public ServerCopyTests()
        {
            Directory.CreateDirectory(tmp);
            // A unique name beside the documents folder, so a real folder is never overwritten.
            saved = Docs + ".wcf_" + Guid.NewGuid().ToString("N");
            if (Directory.Exists(Docs)) Directory.Move(Docs, saved);
            // The copy writes the server's database into db_backup, so the folder must exist.
            Directory.CreateDirectory(Docs + "/db_backup");
            db = tmp + "/hd_cti.sdf";
            File.Copy(Bin + "hd_cti.sdf", db);
            // Reset returns every setting to its default, so values from earlier tests do not leak
            // in.
            S.Reset();
            Set("App_Data", "Data Source=" + db, "svr_copy_ip_addr", "127.0.0.1", "svr_copy_sc_port", "54215", "NK", "5");
            // メッセージボックスは記録して OK で答える。止まったときは 60 秒でデータコピー画面を閉じる
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Tag marks a box as recorded, so it is not recorded again while it closes.
                    if (f.GetType().Name == "MessageBoxForm" && f.Tag == null)
                    {
                        f.Tag = "";
                        msgs.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f is WCF_Connect && sw.ElapsedMilliseconds > 60000) f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            // The empty folder the test used is removed before the original is moved back.
            Directory.Delete(Docs, true);
            if (Directory.Exists(saved)) Directory.Move(saved, Docs);
            // Failure to delete the temporary folder is ignored.
            try { Directory.Delete(tmp, true); } catch { }
        }

        /// <summary>
        /// Arguments alternate name and value, so an odd count throws.
        /// </summary>
        static void Set(params object[] kv) { for (int i = 0; i < kv.Length; i += 2) S[(string)kv[i]] = kv[i + 1]; }
        static object Call(object o, string name, params object[] a) { return o.GetType().GetMethod(name, NP).Invoke(o, a); }
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, NP).GetValue(o); }
        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is released straight away for
        /// the code under test.
        /// </summary>
        static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

        void Exec(string file, string sql)
        {
            var cn = new SqlCeConnection("Data Source=" + file);
            cn.Open();
            try { var cmd = cn.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery(); } finally { cn.Close(); }
        }

        /// <summary>
        /// Returns the first row and throws when the query returns none.
        /// </summary>
        DataRow Row(string sql)
        {
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { var ds = new DataSet(); new SqlCeDataAdapter(sql, cn).Fill(ds); return ds.Tables[0].Rows[0]; } finally { cn.Close(); }
        }

        // 開いたコピー元入力画面に一度だけ答える
        static void Input(Action<InputSvrConnect> act)
        {
            var t = new Timer { Interval = 50 };
            // The timer is disposed before act runs, so act runs only once. Visible skips an
            // instance that is not on screen.
            t.Tick += (s, e) => { var f = Application.OpenForms.OfType<InputSvrConnect>().FirstOrDefault(x => x.Visible); if (f != null) { t.Dispose(); act(f); } };
            t.Start();
        }

        // スマートコネクト (スタンドイン) を起動し、サーバーのユーザーフォルダを SetItem しておく
        static Process SmartConnect(string myDocument)
        {
            var sc = Process.Start(new ProcessStartInfo("mono", "\"" + Bin + "SmartConnectService.exe\"") { UseShellExecute = false, RedirectStandardOutput = true });
            sc.StandardOutput.ReadLine();   // 開始しました
            // Main と同じく UI スレッドの外から呼ぶ (Mono の WCF は WinForms の SynchronizationContext 上で止まることがある)
            System.Threading.Tasks.Task.Run(() =>
            {
                // The port matches svr_copy_sc_port set in the constructor.
                var ch = ChannelFactory<Hikari_Denwa_CTI.FileManagerServiceReference.IFileManagerServiceLibraryChannel>.CreateChannel(new BasicHttpBinding(),
                    new EndpointAddress("http://localhost:54215/nsFileManagerServiceLibrary.FileManagerServiceLibrary"));
                ch.SetItem(new Hikari_Denwa_CTI.FileManagerServiceReference.ItemInfo { MyDocument = myDocument });
                ch.Close();
            }).Wait();
            return sc;
        }

        // Main が止めるタイマー (Main_Load が作る) を用意した、メニューから使う Main
        static Main Tray()
        {
            var m = StartTests.NewMain();
            // Fresh timers that have not been started fill the fields Main_Load would set, so the
            // menu code has timers to stop and start and the test can read Enabled.
            foreach (string t in new[] { "timer_mail", "timer_wcf" }) m.GetType().GetField(t, NP).SetValue(m, new System.Timers.Timer());
            return m;
        }

        // サーバーとクライアントの間の中継。両方がこのプロセスの設定 (App_Data) を使うので、ファイル一覧の問い合わせへの
        // 返信を渡す前に App_Data をクライアントの DB に替える (サーバーは返信の前に稼働中の DB を db_backup へコピーする)
        int Proxy(int serverPort)
        {
            // Port 0 lets the system choose the proxy's port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            new System.Threading.Thread(() =>
            {
                // Only one client is accepted; the listener then stops.
                TcpClient c = l.AcceptTcpClient(), s = new TcpClient("127.0.0.1", serverPort);
                l.Stop();
                bool asked = false;
                // Client-to-server direction: asked becomes true once a chunk starts with the
                // file-list request tag.
                new System.Threading.Thread(() => Pipe(c, s, d => asked |= Encoding.ASCII.GetString(d).StartsWith("[CHK_CTI_FOLDER"))) { IsBackground = true }.Start();
                // Server-to-client direction: once asked is true, App_Data is switched before each
                // chunk is forwarded, so the client sees its own database when it handles the
                // reply.
                Pipe(s, c, d => { if (asked) S["App_Data"] = "Data Source=" + db; });
            }) { IsBackground = true }.Start();
            // The port is returned at once; the accept happens on the background thread.
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        static void Pipe(TcpClient from, TcpClient to, Action<byte[]> seen)
        {
            var b = new byte[65536];
            int n;
            // seen runs before the chunk is written, so its side effect happens before the other
            // end receives the data. Copying ends when a read returns 0 or any exception is
            // thrown.
            try { while ((n = from.GetStream().Read(b, 0, b.Length)) > 0) { seen(b.Take(n).ToArray()); to.GetStream().Write(b, 0, n); } } catch { }
        }

        // ---- 1. サーバーのデータのコピー: 中継への問い合わせ、稼働中のサーバーの DB、スマートコネクト、DB の取り込み (選んだ設定だけ)、設定の読み込み ----
        // (Main のメニューは最後に Application.Restart でテストの実行自体を再起動するので、メニューと同じ順にフォームを開く)
        [Fact]
        public void Copy_from_server_imports_tables_and_chosen_settings_and_reloads_them()
        {
            // サーバーの稼働中の DB (一度も終了していないので db_backup は無い)
            string live = tmp + "/server.sdf";
            // The server's live database, used by the server instance through App_Data.
            File.Copy(Bin + "hd_cti.sdf", live);
            Exec(live, "INSERT INTO m_kokyaku (id, corp_name, corp_name_kana, name, tel1) VALUES (7, 'サーバー商事', 'さーばーしょうじ', '山田', '03-1111-2222')");
            Exec(live, "UPDATE setting SET tou_mess = 'サーバー応答', USER_NM = 'サーバー太郎', site_1 = 'サーバー検索' WHERE id = '01'");
            Exec(db, "INSERT INTO m_kokyaku (id, corp_name, corp_name_kana, name, tel1) VALUES (1, 'ローカル商事', 'ろーかるしょうじ', '鈴木', '06-5555-6666')");
            // Server and client differ in one customer and three setting columns, so each part of
            // the import can be told apart.
            Exec(db, "UPDATE setting SET tou_mess = 'ローカル応答', USER_NM = 'ローカル花子', site_1 = 'ローカル検索' WHERE id = '01'");
            var keepTime = new DateTime(2024, 1, 2, 3, 4, 5);
            File.WriteAllText(Docs + "/keep.txt", "x");
            // A file with a fixed timestamp, used below to check that unchanged files are left
            // untouched.
            File.SetLastWriteTime(Docs + "/keep.txt", keepTime);
            int serverPort = FreePort();
            // listen_port is the proxy port, so the client connects to the proxy, which forwards
            // to the server on serverPort.
            Set("App_Data", "Data Source=" + live, "listen_port", Proxy(serverPort).ToString());

            var sc = SmartConnect(Home);
            using (var srv = StartTests.NewMain())
            using (var cli = StartTests.NewMain())
            {
                // Reading Handle forces the server form's window handle to be created before its
                // socket starts.
                var h = srv.Handle;
                srv.textBoxPortNo.Text = serverPort.ToString();
                srv.StartSock();
                try
                {
                    // コピー元の入力: 着信応答設定とメールアカウント設定はコピーしない
                    Input(f =>
                    {
                        Field<TextBox>(f, "txt_svr_ip_addr").Text = "127.0.0.1";
                        // Only these two setting groups are copied; the two unchecked below keep
                        // their local values.
                        Field<CheckBox>(f, "chk_popup").Checked = Field<CheckBox>(f, "chk_telno_kensaku").Checked = true;
                        Field<CheckBox>(f, "chk_tyakushin").Checked = Field<CheckBox>(f, "chk_mail_account").Checked = false;
                        Call(f, "btn_ok_Click", null, EventArgs.Empty);
                    });
                    var fisc = new InputSvrConnect();
                    fisc.ShowDialog(cli);
                    // ok_flag shows the copy was confirmed in the input dialog.
                    Assert.True(fisc.ok_flag);
                    cli.fps = new PopSocket();
                    cli.fps.Show(cli);
                    // The test expects the start button to be disabled once the socket form is
                    // shown.
                    Assert.False(cli.fps.butStart.Enabled);
                    cli.fwcf = new WCF_Connect();
                    cli.fwcf.ShowDialog(cli);

                    // No message boxes appeared during the whole copy.
                    Assert.Equal("", string.Join("\n", msgs));
                    Assert.True(cli.fwcf.endStatus);
                    Assert.Equal(3.4, cli.fwcf.dbver);
                    Assert.Equal("サーバー商事", Row("SELECT corp_name FROM m_kokyaku WHERE id = 7")[0]);
                    // A count of one means local customer 1 was replaced by the server's table.
                    Assert.Equal(1, Convert.ToInt32(Row("SELECT COUNT(*) FROM m_kokyaku")[0]));
                    var st = Row("SELECT tou_mess, USER_NM, site_1 FROM setting WHERE id = '01'");
                    // Only the chosen group's column takes the server value; the other two stay
                    // local.
                    Assert.Equal(new object[] { "ローカル応答", "ローカル花子", "サーバー検索" }, st.ItemArray);
                    // The copied setting is also loaded into the application settings.
                    Assert.Equal("サーバー検索", S["site_1"]);
                    Assert.NotEqual("サーバー応答", S["tou_mess"]);
                    // 変わっていないファイルはそのまま
                    Assert.Equal(keepTime, File.GetLastWriteTime(Docs + "/keep.txt"));
                }
                finally
                {
                    if (cli.fps != null) cli.fps.Close();
                    srv.StopSock();
                    sc.Kill();
                    sc.WaitForExit();
                }
            }
        }

        // ---- 2. サーバーにつながらない: エラー表示、コピーせず、ローカルのデータは変わらない ----
        [Fact]
        public void Unreachable_server_shows_error_and_changes_nothing()
        {
            // A server backup is present, to prove that a failed connection imports nothing.
            File.Copy(Bin + "hd_cti.sdf", Docs + "/db_backup/hd_cti.sdf");
            Exec(Docs + "/db_backup/hd_cti.sdf", "INSERT INTO m_kokyaku (id, corp_name) VALUES (7, 'サーバー商事')");
            // Nothing listens on the free port, so the connection must fail. The empty address
            // makes the input dialog refuse the first OK.
            Set("listen_port", FreePort().ToString(), "svr_copy_ip_addr", "");
            Input(f =>
            {
                // The first OK is refused because the address is empty; the second is accepted.
                Call(f, "btn_ok_Click", null, EventArgs.Empty);   // アドレスが空なら受け付けない
                Field<TextBox>(f, "txt_svr_ip_addr").Text = "127.0.0.1";
                Call(f, "btn_ok_Click", null, EventArgs.Empty);
            });
            using (var m = Tray())
            {
                m.textBoxPortNo.Text = (string)S["listen_port"];
                Call(m, "toolStripMenuItem5_Click", null, EventArgs.Empty);
                // 止めたメール受信・WCF のタイマーと CTIサーバー中継は動き出す
                Assert.True(Field<System.Timers.Timer>(m, "timer_mail").Enabled && Field<System.Timers.Timer>(m, "timer_wcf").Enabled);
                Assert.False(Field<bool>(m, "thread_mail_abort") || Field<bool>(m, "thread_wcf_abort") || m.butStart.Enabled);
                // The test expects Pump to report that a connection to listen_port eventually
                // succeeds.
                Assert.True(StartTests.Pump(() => { try { new TcpClient("127.0.0.1", int.Parse((string)S["listen_port"])).Close(); return true; } catch { return false; } }));
                m.StopSock();
            }

            Assert.Equal(new[] { "CTIサーバーのIPアドレスを入力してください。", "指定したCTIサーバーの全てのデータをローカルへコピーします。\r\nよろしいですか？",
                                 "CTIサーバーへ接続できなかったため、サーバー間データコピー処理は失敗しました。" }, msgs);
            // The address typed in the dialog is saved even though the copy failed.
            Assert.Equal("127.0.0.1", S["svr_copy_ip_addr"]);
            // The local database is unchanged and still has no customers.
            Assert.Equal(0, Convert.ToInt32(Row("SELECT COUNT(*) FROM m_kokyaku")[0]));
        }

        // ---- 3. 体験版の期限切れ (NK -1) ではコピーできない ----
        [Fact]
        public void Expired_trial_refuses_server_copy()
        {
            // Trial mode with a count of -1 makes the menu refuse before any dialog opens.
            Set("TM", "ON", "NK", "-1");
            using (var m = Tray())
                Call(m, "toolStripMenuItem5_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "体験版モードでの起動制限回数に達しましたので、\r\nこの機能はご利用頂けません。" }, msgs);
        }

        // ---- DB バージョンで問い合わせるファイル一覧を選ぶ (3.0 以上とFAXはメールフォルダも)。取れなければエラーで何も送らない ----
        [Fact]
        public void Db_version_chooses_file_list_request()
        {
            // This listener plays the server: the socket form connects to it, and the test reads
            // what the client sends.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Set("listen_port", ((IPEndPoint)l.LocalEndpoint).Port.ToString());
            using (var cli = StartTests.NewMain())
            using (var f = new WCF_Connect { Owner = cli })
            {
                cli.fps = new PopSocket();
                cli.fps.Show(cli);
                var s = l.AcceptSocket();
                // Reads one chunk of at most 100 bytes and fails after 3 seconds if nothing
                // arrives.
                Func<string> sent = () => { var b = new byte[100]; s.ReceiveTimeout = 3000; return Encoding.ASCII.GetString(b, 0, s.Receive(b)); };
                // Each case is version text, expected request and expected dbver. "3.0-CL" reads
                // as 3.0, and "FAX2.0" gives 0 but still asks for the full list.
                foreach (var c in new[] { Tuple.Create("3.4", "[CHK_CTI_FOLDER_ALL]", 3.4), Tuple.Create("2.1", "[CHK_CTI_FOLDER]", 2.1),
                                          Tuple.Create("3.0-CL", "[CHK_CTI_FOLDER_ALL]", 3.0), Tuple.Create("FAX2.0", "[CHK_CTI_FOLDER_ALL]", 0.0) })
                {
                    // Reset before each case, so a value left by an earlier case cannot pass the
                    // check.
                    f.dbver = 0;
                    // The server's reply to the version query, set as if it had just been
                    // received.
                    cli.fps.receive_jsondata = "{\"データ\":[{\"VERSION\":\"" + c.Item1 + "\"}]}";
                    f.sql_query_callback();
                    Assert.Equal(c.Item2, sent());
                    Assert.Equal(c.Item3, f.dbver);
                }
                cli.fps.receive_jsondata = "{\"データ\":[]}";
                f.sql_query_callback();
                Assert.Equal(new[] { "CTIサーバーのDBバージョン取得に失敗しました。" }, msgs);
                // No request was sent after the failed version lookup.
                Assert.Equal(0, s.Available);
                cli.fps.Close();
                l.Stop();
            }
        }

        // ---- ファイル一覧の比較: 新しいファイルと変わったファイルは取得、同じものはそのまま、サーバーに無いものは削除 ----
        // (DBバージョン 3.0 未満のサーバー: 一覧にメールフォルダが無いので、ローカルのメールも消さない)
        [Fact]
        public void File_list_comparison_fetches_new_and_changed_keeps_same_and_removes_missing()
        {
            // srv stands for the server's home folder; sd is its picture folder.
            string srv = tmp + "/srv", sd = srv + "/Hikari Denwa CTI/picture/";
            Directory.CreateDirectory(sd);
            Directory.CreateDirectory(Docs + "/picture");
            var t = new DateTime(2024, 1, 2, 3, 4, 5);
            Directory.CreateDirectory(sd + "sub");
            Directory.CreateDirectory(srv + "/Hikari Denwa CTI/db_backup");
            // The copy imports this database from the server's db_backup folder.
            File.Copy(Bin + "hd_cti.sdf", srv + "/Hikari Denwa CTI/db_backup/hd_cti.sdf");   // 取り込むサーバーの DB
            Directory.CreateDirectory(Docs + "/mail/INBOX");
            // All server files get the same timestamp t.
            foreach (var x in new[] { Tuple.Create("new.jpg", "サーバー新規"), Tuple.Create("changed.jpg", "サーバー版"), Tuple.Create("same.jpg", "SRV1"),
                                      Tuple.Create("same[1].jpg", "SRV2"), Tuple.Create("gone.jpg.bak", "控え"), Tuple.Create("sub/new2.jpg", "サブフォルダ") })
            { File.WriteAllText(sd + x.Item1, x.Item2); File.SetLastWriteTime(sd + x.Item1, t); }
            // Local files also get timestamp t. same.jpg and same[1].jpg differ in content but not
            // in size, and they must be kept. changed.jpg differs in size and must be fetched.
            // gone.jpg is missing on the server and must be deleted; gone.jpg.bak shows that a
            // similar name does not save it. The mail file lies outside the picture folder.
            foreach (var x in new[] { Tuple.Create("changed.jpg", "ローカルの古い版"), Tuple.Create("same.jpg", "LOC1"), Tuple.Create("same[1].jpg", "LOC2"),
                                      Tuple.Create("gone.jpg", "古い"), Tuple.Create("../mail/INBOX/m1.eml", "メール") })
            { File.WriteAllText(Docs + "/picture/" + x.Item1, x.Item2); File.SetLastWriteTime(Docs + "/picture/" + x.Item1, t); }

            var sc = SmartConnect(srv);
            using (var cli = StartTests.NewMain())
            using (var f = new WCF_Connect { Owner = cli })
            {
                try
                {
                    // Forces creation of the dialog's window handle before the callback runs.
                    var h = f.Handle;
                    // Builds the file list the server would send for a server below version 3.0,
                    // which has no mail folder.
                    var list = WCF_Connect.get_File_Ichiran(srv + "/Hikari Denwa CTI", "[CHK_CTI_FOLDER]");
                    // The serialized list is set as the reply the socket form received.
                    cli.fps = new PopSocket { receive_jsondata = JsonConvert.SerializeObject(list.DataSet) };
                    // 一覧を受け取ったときと同じくバックグラウンドで動かし、終わるまでメッセージを回す
                    var bw = Field<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker1");
                    f.chk_cti_folder_callback();
                    while (bw.IsBusy && sw.ElapsedMilliseconds < 60000) Application.DoEvents();
                }
                finally { sc.Kill(); sc.WaitForExit(); }

                Assert.Equal("", string.Join("\n", msgs));
                Assert.True(f.endStatus);
                // Ordinal sort makes the order independent of culture.
                Assert.Equal(new[] { "changed.jpg", "gone.jpg.bak", "new.jpg", "same.jpg", "same[1].jpg" }, Directory.GetFiles(Docs + "/picture").Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
                // same.jpg and same[1].jpg keep their local content, and the subfolder file and
                // the mail survive.
                Assert.Equal(new[] { "サーバー新規", "サーバー版", "LOC1", "LOC2", "サブフォルダ", "メール" },
                             new[] { "new.jpg", "changed.jpg", "same.jpg", "same[1].jpg", "sub/new2.jpg", "../mail/INBOX/m1.eml" }.Select(x => File.ReadAllText(Docs + "/picture/" + x)));
                // A fetched file takes the server file's timestamp.
                Assert.Equal(t, File.GetLastWriteTime(Docs + "/picture/new.jpg"));
            }
        }
    }
}
