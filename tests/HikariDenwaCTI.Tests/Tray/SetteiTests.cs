// 002 の設定画面 (Settei)。Main と同じく Main を親に ShowDialog で開き、ハンドラを呼んで画面・設定・DB を確かめる。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Hikari_Denwa_CTI;
using Xunit;

namespace HikariDenwaCTI.Tests.Tray
{
    /// <summary>
    /// Each test gets its own copy of the database, a fixed baseline of settings and a timer that
    /// answers message boxes. xUnit disposes the instance after each test, which stops the timer
    /// and deletes the copy.
    /// </summary>
    public class SetteiTests : IDisposable
    {
        /// <summary>
        /// These binding flags let reflection reach the forms' private event handlers and fields.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A GUID in "N" format gives every instance a distinct temp file, so File.Copy never meets
        /// an existing target and tests never share a database.
        /// </summary>
        readonly string db = Path.Combine(Path.GetTempPath(), "settei_" + Guid.NewGuid().ToString("N") + ".sdf");
        /// <summary>
        /// Holds the text of each answered message box, in the order the timer found them; tests
        /// assert on it after the dialogs have closed.
        /// </summary>
        readonly List<string> msgs = new List<string>();
        /// <summary>
        /// Exceptions thrown inside timer ticks run in the message loop of ShowDialog and would not
        /// reach the test method, so they are collected here and rethrown by Rethrow.
        /// </summary>
        readonly List<Exception> errs = new List<Exception>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the modal loops of
        /// ShowDialog and message boxes. That lets it answer boxes while the code under test is
        /// blocked waiting for them.
        /// </summary>
        readonly Timer msgTimer = new Timer { Interval = 50 };
        /// <summary>
        /// Decides whether answered boxes get OK or Cancel; it starts as OK.
        /// </summary>
        bool answerOk = true;
        /// <summary>
        /// The settings class is reached by reflection through its static Default property, read
        /// once. Values written here are what the forms under test read and save.
        /// </summary>
        static readonly ApplicationSettingsBase S =
            (ApplicationSettingsBase)typeof(Main).Assembly.GetType("Hikari_Denwa_CTI.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// The constructor copies the template database from the test binaries folder, points
        /// App_Data at the copy, and then writes a known value for every setting the dialog reads.
        /// </summary>
        public SetteiTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hd_cti.sdf"), db);
            // Sql and Exec build the same "Data Source=path" string, so the forms and the
            // assertions use one file.
            S["App_Data"] = "Data Source=" + db;
            // OK で通る設定（ポーリングなし、体験版の回数切れで子プロセスは起動しない）
            foreach (var kv in new Dictionary<string, string> {
                { "TM", "ON" }, { "NK", "-1" }, { "sip_svr_addr", "127.0.0.1" }, { "cmb_dijest_ninsyou", "行わない" },
                { "user_id", "" }, { "passwd", "" }, { "inner_number", "101" }, { "port", "5060" }, { "disp_timer", "10" },
                { "listen_port", "3000" }, { "mac_addr", "001122AABBCC" }, { "tyakushin_dousa", "3" }, { "USER_NM", "送信者" },
                { "Mail", "a@example.jp" }, { "AccountKbn", "1" }, { "RecvSvr_Addr", "127.0.0.1" }, { "RecvSvr_Port", "1" },
                { "SendSvr_Addr", "127.0.0.1" }, { "SendSvr_Port", "1" }, { "Recv_Poring", "5" }, { "Recv_Poring_Flag", "OFF" },
                { "AccountNM", "a" }, { "MPasswd", "p" }, { "Tsuuchi1", "" }, { "Tsuuchi2", "" }, { "Tsuuchi3", "" },
                { "chk_web_1", "" }, { "chk_web_2", "" }, { "chk_web_3", "" }, { "chk_web_4", "" }, { "chk_web_5", "" },
                { "popup_disp", "1" }, { "line", "OFF" }, { "client_count", "0" } })
                S[kv.Key] = kv.Value;
            // The transparency setting is stored as a number, unlike the string values above.
            S["trb_toumeido"] = 80;
            // メッセージボックスを記録して答える（別スレッドのものはそのスレッドで）
            msgTimer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, so a box that closes while this loop runs does not
                // change the collection being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // A non-null Tag marks a box that was already answered. A box still open on
                    // the next tick is then neither recorded nor answered twice.
                    if (f.GetType().Name != "MessageBoxForm" || f.Tag != null) continue;
                    f.Tag = "";
                    msgs.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                    DialogResult r = answerOk ? DialogResult.OK : DialogResult.Cancel;
                    // Setting DialogResult closes a modal form. A box owned by another thread gets
                    // the change posted to that thread, because controls must be touched on the
                    // thread that owns them.
                    if (f.InvokeRequired) f.BeginInvoke((Action)(() => f.DialogResult = r)); else f.DialogResult = r;
                }
            };
            msgTimer.Start();
        }

        public void Dispose() { msgTimer.Dispose(); File.Delete(db); }

        /// <summary>
        /// Invokes a private handler directly, with a null sender and empty args, whatever the
        /// control's Enabled or Visible state.
        /// </summary>
        static void Click(object o, string handler) { o.GetType().GetMethod(handler, NP).Invoke(o, new object[] { null, EventArgs.Empty }); }
        /// <summary>
        /// Reads a public or private field by name and casts it to T; a wrong name makes GetField
        /// return null and the call throws.
        /// </summary>
        static T Ctl<T>(object o, string name) { return (T)o.GetType().GetField(name, NP | BindingFlags.Public).GetValue(o); }

        // 開いたフォーム T で act を一度実行する（失敗は errs に集めて後で投げる）
        void When<T>(Action<T> act) where T : Form
        {
            // Polls every 50 ms for a visible form of type T and runs act on the first one found.
            // It must be registered before the code that shows the form, because ShowDialog blocks
            // until the form closes.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                // Disposing the timer before act runs makes act run only once, even if act opens a
                // nested modal loop in which ticks keep firing.
                t.Dispose();
                try { act(f); } catch (Exception ex) { errs.Add(ex); }
            };
            t.Start();
        }

        // 設定画面を Main を親に開いて act を実行し、キャンセルで閉じる
        void Settei(Main main, Action<Settei> act)
        {
            // Clicks Cancel in finally only if the form is still visible, so an act that already
            // closed it by a successful OK is not cancelled again. A failed act still closes the
            // dialog, so ShowDialog returns.
            When<Settei>(f => { try { act(f); } finally { if (f.Visible) Click(f, "btn_cancel_Click"); } });
            using (var f = new Settei()) f.ShowDialog(main);
            // Runs after ShowDialog returns, so a failed assertion inside act fails the test.
            Rethrow();
        }

        /// <summary>
        /// Only the first collected error is raised, kept as the inner exception to preserve its
        /// stack trace.
        /// </summary>
        void Rethrow() { if (errs.Count > 0) throw new Exception(errs[0].Message, errs[0]); }

        /// <summary>
        /// Opens a fresh connection on the test copy for each query, returns the first result table
        /// and closes the connection even when Fill throws.
        /// </summary>
        DataTable Sql(string sql)
        {
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { var ds = new DataSet(); new SqlCeDataAdapter(sql, cn).Fill(ds); return ds.Tables[0]; } finally { cn.Close(); }
        }

        void Exec(string sql)
        {
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { var cmd = cn.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery(); } finally { cn.Close(); }
        }

        /// <summary>
        /// Reads one column of the settings row whose id is '01'; the column name goes straight
        /// into the SQL, and Rows[0] throws if that row is missing.
        /// </summary>
        string Row01(string col) { return Sql("SELECT " + col + " FROM setting WHERE id = '01'").Rows[0][0].ToString(); }

        [Fact]
        public void Opens_from_tray_menu_filled_switches_pages_shows_live_status_and_cancel_changes_nothing()
        {
            using (var main = StartTests.NewMain())
            {
                string mac = null, page = null, online = null, count = null, kadou = null;
                // Registered before the menu click, because the handler opens the dialog modally
                // and only returns after Cancel.
                When<Settei>(f =>
                {
                    // The baseline MAC value 001122AABBCC is expected to appear grouped as
                    // 00-11-22-AA-BB-CC.
                    mac = Ctl<TextBox>(f, "txt_mac_addr").Text;
                    Ctl<ListBox>(f, "lst_selector").SelectedItem = "ステータス";
                    page = Ctl<Panel>(f, "pan_status").Visible + "," + Ctl<Panel>(f, "pan_setsuzoku").Visible;
                    // These settings change after the form opened, and the timer tick is then
                    // expected to show them: ｵﾝﾗｲﾝ and a count of 2.
                    S["line"] = "ON"; S["client_count"] = "2";
                    Click(f, "timer1_Tick");
                    online = Ctl<ToolStripStatusLabel>(f, "tssl_online").Text;
                    count = Ctl<TextBox>(f, "txt_client_count").Text;
                    kadou = Ctl<TextBox>(f, "txt_kadou_jyoutai").Text;
                    // This edit is discarded by Cancel, so both the setting and row 01 must still
                    // hold 127.0.0.1.
                    Ctl<TextBox>(f, "txt_sip_svr_addr").Text = "10.0.0.9";
                    Click(f, "btn_cancel_Click");
                });
                Click(main, "設定ToolStripMenuItem_Click");
                Rethrow();
                Assert.Equal("00-11-22-AA-BB-CC", mac);
                Assert.Equal("True,False", page);
                Assert.Equal(new[] { "ｵﾝﾗｲﾝ", "2", "停止中" }, new[] { online, count, kadou });
                Assert.Equal("127.0.0.1", (string)S["sip_svr_addr"]);
                Assert.Equal("127.0.0.1", Row01("sip_svr_addr"));
                // The start button staying enabled and no message box appearing show that Cancel
                // did not restart anything.
                Assert.True(main.butStart.Enabled);
                Assert.Empty(msgs);
            }
        }

        [Fact]
        public void Ok_saves_settings_writes_row_01_and_main_restarts_relay()
        {
            // Port 0 makes the OS pick a free port. Stopping the listener at once leaves that port
            // unserved, so the mail receive check fails, while the CTI port setting gets a valid
            // number.
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            string port = ((IPEndPoint)l.LocalEndpoint).Port.ToString(); l.Stop();
            using (var main = StartTests.NewMain())
            {
                string refused = null;
                When<Settei>(f =>
                {
                    Ctl<TextBox>(f, "txt_sip_svr_addr").Text = "127.0.0.2";
                    Ctl<TextBox>(f, "txt_cti_port").Text = port;
                    // 受信ポーリングありでは受信チェックをする（誰も待ち受けていないポート → 登録しない）
                    Ctl<CheckBox>(f, "chk_receive_poring").Checked = true;
                    Ctl<TextBox>(f, "Txt_RecvMail_SvrPort").Text = port;
                    Click(f, "btn_input_Click");
                    // The first OK, with polling on, is expected to be refused: the setting and
                    // the row still read 127.0.0.1.
                    refused = S["sip_svr_addr"] + "," + Row01("sip_svr_addr");
                    Ctl<CheckBox>(f, "chk_receive_poring").Checked = false;
                    // With polling off the same OK is expected to save and show the confirmation.
                    Click(f, "btn_input_Click");
                });
                Click(main, "設定ToolStripMenuItem_Click");
                Rethrow();
                // After a save, Main is expected to restart its relay on the new port, which
                // disables the start button. The relay is stopped in finally so it does not
                // outlive the test.
                try
                {
                    Assert.Equal("127.0.0.1,127.0.0.1", refused);
                    Assert.Contains("設定を登録しました。", msgs);
                    Assert.Equal("127.0.0.2", (string)S["sip_svr_addr"]);
                    // The unchecked polling box is expected to store RecvPoringFlag as 0, and
                    // disp_timer keeps its baseline of 10.
                    Assert.Equal(new[] { "127.0.0.2", port, "10", "0" }, new[] { "sip_svr_addr", "listen_port", "disp_timer", "RecvPoringFlag" }.Select(Row01));
                    Assert.Equal(port, main.textBoxPortNo.Text);
                    Assert.False(main.butStart.Enabled);
                }
                finally { Click(main, "butStop_Click"); }
            }
        }

        [Fact]
        public void Ok_refuses_on_first_failed_check_and_shows_its_page_without_saving()
        {
            using (var main = StartTests.NewMain())
                Settei(main, f =>
                {
                    // Starting on the maintenance page shows that a failed check switches the
                    // dialog to the page of the failing field.
                    Ctl<ListBox>(f, "lst_selector").SelectedItem = "メンテナンス";
                    // Each refusal should show exactly one error, in this order: an address with
                    // three parts, port 999 below 1000, digest on with an empty user ID, and an
                    // empty mail password.
                    Ctl<TextBox>(f, "txt_sip_svr_addr").Text = "127.0.0";
                    Click(f, "btn_input_Click");
                    Assert.True(Ctl<Panel>(f, "pan_setsuzoku").Visible);
                    Ctl<TextBox>(f, "txt_sip_svr_addr").Text = "127.0.0.3";
                    Ctl<TextBox>(f, "txt_port").Text = "999";
                    Click(f, "btn_input_Click");
                    Ctl<TextBox>(f, "txt_port").Text = "5060";
                    Ctl<ComboBox>(f, "cmb_dijest_ninsyou").Text = "行う";
                    Click(f, "btn_input_Click");
                    Ctl<ComboBox>(f, "cmb_dijest_ninsyou").Text = "行わない";
                    Ctl<TextBox>(f, "Txt_MPasswd").Text = "";
                    Click(f, "btn_input_Click");
                    Assert.True(Ctl<Panel>(f, "pan_mail_account").Visible);
                });
            // Confirmation prompts are filtered out, so only the four error texts are compared, in
            // order.
            Assert.Equal(new[] { "SIPサーバーアドレスの入力に誤りがあります。", "ポート番号には1000～65535の数値を入力してください。",
                                 "ユーザーIDが未入力です。", "パスワードが未入力です。" },
                         msgs.Where(m => !m.Contains("よろしいですか")));
            // Four refused OKs must leave the address unsaved in both the settings and the
            // database.
            Assert.Equal("127.0.0.1", (string)S["sip_svr_addr"]);
            Assert.Equal("127.0.0.1", Row01("sip_svr_addr"));
        }

        [Fact]
        public void Choices_enable_their_controls_and_popup_colours_wav_and_positions_are_saved()
        {
            using (var main = StartTests.NewMain())
                Settei(main, f =>
                {
                    Ctl<ListBox>(f, "lst_selector").SelectedItem = "メールアカウント設定";
                    Ctl<ComboBox>(f, "Cmb_AccountKbn").Text = "ＩＭＡＰ";
                    Assert.True(Ctl<TextBox>(f, "txt_imap_account").Visible);
                    // Turning digest authentication on is expected to enable the password box, and
                    // turning it off to disable it.
                    Ctl<ComboBox>(f, "cmb_dijest_ninsyou").Text = "行う";
                    Assert.True(Ctl<TextBox>(f, "txt_passwd").Enabled);
                    Ctl<ComboBox>(f, "cmb_dijest_ninsyou").Text = "行わない";
                    Assert.False(Ctl<TextBox>(f, "txt_passwd").Enabled);
                    Ctl<RadioButton>(f, "rbtn_toast").Checked = true;
                    Ctl<RadioButton>(f, "rbtn_toast_customize").Checked = true;
                    Assert.True(Ctl<Panel>(f, "panel1").Enabled && Ctl<Button>(f, "btn_toast_customize").Enabled);
                    Assert.False(Ctl<TextBox>(f, "txt_toast_title").Enabled);
                    // The radio's click handler is invoked here, in addition to setting Checked as
                    // done for the other choices.
                    Click(f, "rbtn_customize_Click");
                    Assert.True(Ctl<Button>(f, "btn_customize").Enabled && !Ctl<TextBox>(f, "txt_mail_title").Enabled);
                    Ctl<RadioButton>(f, "rbtn_oto").Checked = true;
                    Assert.True(Ctl<Panel>(f, "pan_oto").Enabled && !Ctl<Panel>(f, "pan_onsei").Enabled);

                    Ctl<TextBox>(f, "txt_wav_fname").Text = "/tmp/chime.wav";
                    // Choosing the mini popup is expected to disable the toast panel.
                    Ctl<RadioButton>(f, "rbtn_mini_size").Checked = true;
                    Assert.False(Ctl<Panel>(f, "panel1").Enabled);
                    Ctl<RadioButton>(f, "rbtn_mini_RB").Checked = true;
                    Ctl<RadioButton>(f, "rbtn_normal_LT").Checked = true;
                    // A track bar value of 5 is expected to be stored as 50.
                    Ctl<TrackBar>(f, "trb_toumeido").Value = 5;
                    Ctl<TextBox>(f, "txt_foreColor").BackColor = Color.Red;
                    Ctl<TextBox>(f, "txt_backColor").BackColor = Color.Blue;
                    Click(f, "btn_input_Click");
                });
            // The columns pair up with want by position. Choosing the sound option turns
            // tyakushin_dousa from its baseline of 3 into 2, and the mini size turns popup_disp
            // from 1 into 2. Colours are stored as ToArgb integers.
            string[] cols = { "tyakushin_dousa", "wav_file", "popup_disp", "disp_poji_mini", "disp_posi_normal", "trb_toumeido", "popupMini_box_argb", "popupMini_back_argb" };
            string[] want = { "2", "/tmp/chime.wav", "2", "2", "3", "50", Color.Red.ToArgb().ToString(), Color.Blue.ToArgb().ToString() };
            // The same values must appear in both the settings and row 01.
            Assert.Equal(want, cols.Select(c => S[c].ToString()));
            Assert.Equal(want, cols.Select(Row01));
        }

        [Fact]
        public void Status_and_line_masters_add_change_delete_and_refuse_bad_input()
        {
            using (var main = StartTests.NewMain())
                Settei(main, f =>
                {
                    var grid = Ctl<DataGridView>(f, "dgv_ichiran");
                    Ctl<TextBox>(f, "txt_status_id").Text = "5";
                    Ctl<TextBox>(f, "txt_status").Text = "対応中";
                    // Inserting ID 5 twice is expected to update it rather than add a row, leaving
                    // the single entry 5:完了.
                    Click(f, "btn_status_insert_Click");
                    Ctl<TextBox>(f, "txt_status").Text = "完了";
                    Click(f, "btn_status_insert_Click");
                    Assert.Equal("5:完了", string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ID"].Value + ":" + r.Cells["ステータス"].Value)));
                    Click(f, "btn_status_delete_Click");
                    Assert.Equal(0, grid.Rows.Count);
                    // The non-numeric ID x must be refused with the ID error, the first of the two
                    // expected.
                    Ctl<TextBox>(f, "txt_status_id").Text = "x";
                    Click(f, "btn_status_insert_Click");

                    var g = Ctl<DataGridView>(f, "dgv_gaisen_ichiran");
                    Ctl<TextBox>(f, "txt_gaisen_id").Text = "1";
                    Ctl<TextBox>(f, "txt_gaisen_tel").Text = "0311112222";
                    Ctl<TextBox>(f, "txt_gaisen_youto").Text = "電話";
                    Click(f, "btn_gaisen_insert_Click");
                    Ctl<TextBox>(f, "txt_gaisen_id").Text = "2";
                    Ctl<TextBox>(f, "txt_gaisen_tel").Text = "0322223333";
                    Ctl<TextBox>(f, "txt_gaisen_daihyou_tel").Text = "03-2222-3333";
                    Ctl<TextBox>(f, "txt_gaisen_youto").Text = "FAX";
                    Click(f, "btn_gaisen_insert_Click");
                    Click(f, "btn_gaisen_new_Click");
                    // A click on cell (0,0) after New loads row 1 back into the inputs, so the
                    // next insert updates ID 1's purpose to 代表.
                    f.GetType().GetMethod("dgv_gaisen_ichiran_CellClick", NP).Invoke(f, new object[] { g, new DataGridViewCellEventArgs(0, 0) });
                    Assert.Equal("1/0311112222", Ctl<TextBox>(f, "txt_gaisen_id").Text + "/" + Ctl<TextBox>(f, "txt_gaisen_tel").Text);
                    Ctl<TextBox>(f, "txt_gaisen_youto").Text = "代表";
                    Click(f, "btn_gaisen_insert_Click");
                    Click(f, "btn_gaisen_new_Click");
                    // Inserting right after New with empty fields gives the second ID error.
                    Click(f, "btn_gaisen_insert_Click");
                    Ctl<TextBox>(f, "txt_gaisen_id").Text = "2";
                    Click(f, "btn_gaisen_delete_Click");
                    Assert.Equal(1, g.Rows.Count);
                });
            Assert.Equal(0, Sql("SELECT * FROM m_status").Rows.Count);
            // Reads Rows[0] as the one remaining line entry: ID 1 with an empty representative
            // number.
            Assert.Equal("1,0311112222,,代表", string.Join(",", Sql("SELECT id, gaisen_tel, daihyou_tel, youto FROM m_gaisen").Rows[0].ItemArray));
            Assert.Equal(new[] { "IDには数値を入力してください。", "IDには数値を入力してください。" }, msgs.Where(m => m.StartsWith("IDには")));
        }

        [Fact]
        public void Mail_and_toast_templates_are_edited_and_saved()
        {
            // Both sub-dialog handlers are registered first. Each opens modally from inside the
            // Settei act, and the timers fire in that nested modal loop.
            When<message_customize>(m =>
            {
                Ctl<TextBox>(m, "Txt_Kenmei").Text = "着信 {{電話番号}}";
                Ctl<RadioButton>(m, "Rbtn_Html_mail").Checked = true;
                Click(m, "Btn_Input_Click");
            });
            When<message_customize_toast>(m =>
            {
                Ctl<TextBox>(m, "txt_byou").Text = "15";
                Ctl<TextBox>(m, "Txt_Kenmei").Text = "トースト {{会社名}}";
                Click(m, "Btn_Input_Click");
            });
            using (var main = StartTests.NewMain())
                Settei(main, f => { Click(f, "btn_customize_Click"); Click(f, "btn_toast_customize_Click"); });
            // Choosing HTML mail is expected to store Send_Mode 1 in template 01.
            Assert.Equal("着信 {{電話番号}}|1", string.Join("|", Sql("SELECT Kenmei, Send_Mode FROM M_SOUSHIN_BUNSHO WHERE BUNSHO_ID = '01'").Rows[0].ItemArray));
            Assert.Equal("トースト {{会社名}}|15", string.Join("|", Sql("SELECT Kenmei, byou FROM M_SOUSHIN_BUNSHO_TOAST WHERE BUNSHO_ID = '01'").Rows[0].ItemArray));
        }

        [Fact]
        public void Pjsua_log_button_opens_the_newest_pjsua_log()
        {
            // 実行できるファイルはシェルが実行するので、開かれたファイルが印を書く
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/EVNENIA.JP/ひかり電話ＣＴＩ/Logs";
            string mark = Path.Combine(Path.GetTempPath(), "settei_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string[] logs = { dir + "/Pjsua_20990101000000.log", dir + "/Pjsua_20990102000000.log" };
            try
            {
                foreach (string p in logs)
                {
                    File.WriteAllText(p, "#!/bin/sh\necho " + Path.GetFileName(p) + " > " + mark + "\n");
                    // chmod and /bin/sh make this test depend on a Unix-like system.
                    System.Diagnostics.Process.Start("chmod", "+x \"" + p + "\"").WaitForExit();
                }
                using (var main = StartTests.NewMain())
                    Settei(main, f =>
                    {
                        Click(f, "btn_pjsua_log_Click");
                        // Waits up to 100 × 50 ms, 5 seconds, for the launched script to write the
                        // mark file.
                        for (int i = 0; i < 100 && !File.Exists(mark); i++) System.Threading.Thread.Sleep(50);
                    });
                // The newer timestamp in the name, 20990102, is expected to be the one opened.
                Assert.Equal("Pjsua_20990102000000.log", File.ReadAllText(mark).Trim());
                Assert.Empty(msgs);
            }
            finally { foreach (string p in logs.Concat(new[] { mark })) File.Delete(p); }
        }

        [Fact]
        public void Conversion_turns_old_call_rows_into_call_history_and_skips_existing_times()
        {
            // Customer 7 has tel2 03-2222-3333. Only the 電話2 row at 01/01 should be converted, to
            // 0322223333 without hyphens. The 携帯電話 row's time already exists and is skipped, and
            // 打合せ is not a call.
            Exec("INSERT INTO m_kokyaku (id, corp_name, tel2, mobile) VALUES (7, 'C商事', '03-2222-3333', '090-1111-2222')");
            Exec("INSERT INTO taiou_rireki (id, taiou_bi, kenmei) VALUES (7, '2020/01/01 10:00:00', '外線着信有り（電話2）')");
            Exec("INSERT INTO taiou_rireki (id, taiou_bi, kenmei) VALUES (7, '2020/01/02 10:00:00', '外線着信有り（携帯電話）')");
            Exec("INSERT INTO taiou_rireki (id, taiou_bi, kenmei) VALUES (7, '2020/01/03 10:00:00', '打合せ')");
            Exec("INSERT INTO tyakushin_rireki (taiou_bi, tel_no, id) VALUES ('2020/01/02 10:00:00', '0900000000', 7)");
            using (var main = StartTests.NewMain())
                Settei(main, f =>
                {
                    var bw = Ctl<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker1");
                    // Running the conversion twice checks that it can be repeated: first 1 added
                    // and 1 already present, then 0 added and 2 present.
                    for (int n = 0; n < 2; n++)
                    {
                        Click(f, "btn_tyakureki_convert_Click");
                        // DoEvents pumps messages so the worker's completion and its message box
                        // can run on the UI thread. Each run waits up to 200 × 20 ms, 4 seconds,
                        // so the second click does not start while the worker is still busy.
                        for (int i = 0; i < 200 && bw.IsBusy; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    }
                });
            Assert.Equal("2020/01/01 10:00:00,0322223333,7|2020/01/02 10:00:00,0900000000,7",
                string.Join("|", Sql("SELECT taiou_bi, tel_no, id FROM tyakushin_rireki WHERE id = 7 ORDER BY taiou_bi").Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray))));
            Assert.Equal(new[] { "コンバートが完了しました。\r\n（登録：1件　登録済み：1件）", "コンバートが完了しました。\r\n（登録：0件　登録済み：2件）" },
                msgs.Where(m => m.StartsWith("コンバート")));
        }
    }
}
