// 002 のダイアログ（顧客情報登録・着信履歴・メール履歴・CSV・内部データメンテナンス・ライセンス登録）。
// Main と同じく引数なしで作り、ハンドラを呼んで画面と DB を確かめる。
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Hikari_Denwa_CTI;
using Hikari_Denwa_CTI_Popup;
using Xunit;

namespace HikariDenwaCTI.Tests.Tray
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own copy of the database
    /// with exactly two customers and empty call and mail history, and Dispose deletes that copy
    /// afterwards.
    /// </summary>
    public class DialogsTests : IDisposable
    {
        /// <summary>
        /// Non-public instance members: the controls and event handlers are reached by their field
        /// and method names through reflection.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Exported CSV files are read with this encoding, and edited CSV files are written back
        /// with it before import.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("shift-jis");
        /// <summary>
        /// The GUID makes the file name unique per instance, so tests never share or overwrite each
        /// other's database.
        /// </summary>
        readonly string db = Path.Combine(Path.GetTempPath(), "dialogs_" + Guid.NewGuid().ToString("N") + ".sdf");

        public DialogsTests()
        {
            // The template database comes from the test output folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hd_cti.sdf"), db);
            // The dialogs open the database through this setting, so this points them at the
            // per-test copy.
            Set("App_Data", "Data Source=" + db);
            // Clearing these tables makes row counts and the next customer id predictable in every
            // test.
            foreach (string t in new[] { "m_kokyaku", "tyakushin_rireki", "mail_rireki" }) Exec("DELETE FROM " + t);
            // Customer 1 has a hyphenated tel1 and customer 2 an unhyphenated one, so both formats
            // are present. With ids 1 and 2 taken, the customer dialog proposes 3 as the next id.
            Exec("INSERT INTO m_kokyaku (id, corp_name, corp_name_kana, name, tel1) VALUES (1, 'A商事', 'えーしょうじ', '山田', '03-1111-2222')");
            Exec("INSERT INTO m_kokyaku (id, corp_name, corp_name_kana, name, tel1) VALUES (2, 'B商事', 'びーしょうじ', '佐藤', '0333334444')");
        }

        /// <summary>
        /// Runs after each test.
        /// </summary>
        public void Dispose() { File.Delete(db); }

        // 表示されたメッセージボックスを記録して答える（既定は OK / はい）
        sealed class Msg : IDisposable
        {
            /// <summary>
            /// Message texts in the order the boxes appeared; tests compare this list directly.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread through the message loop, so it still
            /// fires while a modal dialog or message box runs its own loop.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            /// <summary>
            /// A box stays open for a moment after its result is set. This set stops one box from
            /// being recorded twice on later ticks.
            /// </summary>
            readonly HashSet<Form> done = new HashSet<Form>();
            /// <summary>
            /// yes chooses the answer for boxes that ask a question; boxes with only OK are always
            /// answered OK.
            /// </summary>
            public Msg(bool yes = true)
            {
                timer.Tick += (s, e) =>
                {
                    // The snapshot is taken because answering a box closes it, which changes
                    // OpenForms during enumeration.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // Only the application's own message box form is handled. done.Add returns
                        // false for a form that was already seen.
                        if (f.GetType().Name != "MessageBoxForm" || !done.Add(f)) continue;
                        // The text is read from the form's private field, because the box is never
                        // read from the screen.
                        Texts.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                        var b = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", NP).GetValue(f);
                        // YesNo gets Yes or No from yes. Any other button set gets OK when yes is
                        // true or the box has only OK, otherwise Cancel. For example, OKCancel
                        // with yes false gives Cancel. Setting DialogResult on a modal form closes
                        // it.
                        f.DialogResult = b == MessageBoxButtons.YesNo ? (yes ? DialogResult.Yes : DialogResult.No)
                                       : (yes || b == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.Cancel);
                    }
                };
                timer.Start();
            }
            /// <summary>
            /// Joined form of Texts, used for substring checks.
            /// </summary>
            public string All { get { return string.Join("\n", Texts); } }
            public void Dispose() { timer.Dispose(); }
        }

        /// <summary>
        /// Calls a private event handler with a null sender, as if the control had been clicked.
        /// The handler must not rely on its sender.
        /// </summary>
        static void Click(object o, string handler) { o.GetType().GetMethod(handler, NP).Invoke(o, new object[] { null, EventArgs.Empty }); }
        /// <summary>
        /// A misspelt field name makes GetField return null, and the call then throws.
        /// </summary>
        static T Ctl<T>(object o, string name) { return (T)o.GetType().GetField(name, NP).GetValue(o); }
        /// <summary>
        /// The application's settings object is found by type name, so it is the same instance the
        /// dialogs read.
        /// </summary>
        static object Settings { get { return typeof(Main).Assembly.GetType("Hikari_Denwa_CTI.Properties.Settings").GetProperty("Default").GetValue(null); } }
        /// <summary>
        /// Changes the in-memory value only; Save is called separately where settings must persist.
        /// </summary>
        static void Set(string name, object v) { Settings.GetType().GetProperty(name).SetValue(Settings, v); }
        static object Get(string name) { return Settings.GetType().GetProperty(name).GetValue(Settings); }

        /// <summary>
        /// file lets a test run SQL against a database other than the per-test copy, such as a
        /// backup file. The connection is closed even when the SQL fails.
        /// </summary>
        void Exec(string sql, string file = null)
        {
            var cn = new SqlCeConnection("Data Source=" + (file ?? db));
            cn.Open();
            try { var cmd = cn.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery(); } finally { cn.Close(); }
        }

        /// <summary>
        /// Returns the first result table. The connection is opened and closed on every call.
        /// </summary>
        DataTable Sql(string sql)
        {
            var cn = new SqlCeConnection("Data Source=" + db);
            cn.Open();
            try { var ds = new DataSet(); new SqlCeDataAdapter(sql, cn).Fill(ds); return ds.Tables[0]; } finally { cn.Close(); }
        }

        // Main と同じく ShowDialog で開き、表示されたところで check を実行して閉じる
        static DialogResult Show(Form f, Action check)
        {
            // An assertion that fails inside the Shown handler is stored here, so it can be
            // rethrown after ShowDialog returns.
            Exception err = null;
            // Close runs whether check passed or threw, so ShowDialog always returns and the test
            // cannot hang.
            f.Shown += (s, e) => { try { check(); } catch (Exception ex) { err = ex; } f.Close(); };
            DialogResult ret = f.ShowDialog();
            // The original message is kept and the failure becomes the inner exception, so xUnit
            // reports the real assertion.
            if (err != null) throw new Exception(err.Message, err);
            return ret;
        }

        [Fact]
        public void Kokyaku_registers_new_customer_found_by_popup_updates_after_confirmation_and_refuses_missing_field()
        {
            // Fields that the update below never retypes get values, so the test can prove that an
            // update keeps them.
            Exec("UPDATE m_kokyaku SET busyo = '営業部', yubin_no = '100-0001' WHERE id = 1");
            using (var m = new Msg())
            using (var f = new Kokyaku())
            {
                Show(f, () =>
                {
                    // Ids 1 and 2 exist, so the dialog proposes 3.
                    Assert.Equal("3", Ctl<TextBox>(f, "txt_id").Text);
                    Ctl<TextBox>(f, "txt_corp_name").Text = "新規商事";
                    Ctl<TextBox>(f, "txt_corp_kana").Text = "しんきしょうじ";
                    Ctl<TextBox>(f, "txt_name").Text = "鈴木";
                    Ctl<TextBox>(f, "txt_tel1").Text = "03-5555-6666";
                    Ctl<TextBox>(f, "txt_biko").Text = "メモ";
                    // After the new customer is registered, the proposed id moves on to 4.
                    Click(f, "btn_input_Click");
                    Assert.Equal("4", Ctl<TextBox>(f, "txt_id").Text);

                    // 登録済みの顧客IDを入力して次の項目へ移ると、その顧客が表示される
                    Ctl<TextBox>(f, "txt_id").Focus();
                    // The customer is loaded when focus leaves the id box, so the Focus calls are
                    // needed; setting Text alone loads nothing.
                    Ctl<TextBox>(f, "txt_id").Text = "1";
                    Ctl<TextBox>(f, "txt_corp_name").Focus();
                    Assert.Equal("A商事|山田|営業部", Ctl<TextBox>(f, "txt_corp_name").Text + "|" + Ctl<TextBox>(f, "txt_name").Text + "|" + Ctl<TextBox>(f, "txt_busyo").Text);
                    Ctl<TextBox>(f, "txt_corp_name").Text = "A商事（更新）";
                    // Id 1 already exists, so the dialog asks before updating, and Msg answers
                    // yes.
                    Click(f, "btn_input_Click");

                    // The expected messages show the kana field is empty at this point, so this
                    // row is refused and id 9 is never written.
                    Ctl<TextBox>(f, "txt_id").Text = "9";
                    Ctl<TextBox>(f, "txt_corp_name").Text = "空欄商事";
                    Ctl<TextBox>(f, "txt_tel1").Text = "0300000000";
                    Click(f, "btn_input_Click");
                });
                // One message for each action, in order: insert, update confirmation, update done,
                // and the refusal.
                Assert.Equal(new[] { "顧客情報を登録しました。", "このデータを更新しますか？", "顧客情報を登録しました。", "会社名ふりがなが未入力です。" }, m.Texts);
            }
            DataRow r = Sql("SELECT * FROM m_kokyaku WHERE id = 3").Rows[0];
            Assert.Equal("新規商事|鈴木|03-5555-6666|メモ", r["corp_name"] + "|" + r["name"] + "|" + r["tel1"] + "|" + r["biko"]);
            r = Sql("SELECT * FROM m_kokyaku WHERE id = 1").Rows[0];
            Assert.Equal("A商事（更新）|山田|営業部|100-0001", r["corp_name"] + "|" + r["name"] + "|" + r["busyo"] + "|" + r["yubin_no"]);   // 入力し直さなかった項目はそのまま
            Assert.Equal(0, Sql("SELECT * FROM m_kokyaku WHERE id = 9").Rows.Count);

            // 着信したポップアップが、その電話番号で新しい顧客を見つける
            object ps = typeof(PopMain).Assembly.GetType("Hikari_Denwa_CTI_Popup.Properties.Settings").GetProperty("Default").GetValue(null);
            // The popup assembly has its own settings object, so it must also be pointed at the
            // per-test database.
            ps.GetType().GetProperty("App_Data").SetValue(ps, "Data Source=" + db);
            // GetUninitializedObject creates the instance without running any constructor, so the
            // lookup method can be called without building the popup window.
            object pop = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PopMain));
            // The stored tel1 has hyphens and the incoming number has none; the expected id 3
            // shows the lookup still matches them.
            Assert.Equal("3", typeof(PopMain).GetMethod("get_id_from_tel_no", NP).Invoke(pop, new object[] { "0355556666" }));
        }

        [Fact]
        public void Kokyaku_checks_id_company_kana_and_tel1_as_the_popup_does()
        {
            // Columns are id, company name, kana, tel1 and the expected message. Each case breaks
            // one check: "1.5" is not accepted as a number, a single space counts as an empty
            // company name, and "- -" counts as an empty tel1.
            var cases = new[] {
                new[] { "", "X", "x", "1", "顧客IDが未入力です。" },
                new[] { "abc", "X", "x", "1", "顧客IDが数値ではありません。" },
                new[] { "1.5", "X", "x", "1", "顧客IDが数値ではありません。" },
                new[] { "-1", "X", "x", "1", "顧客IDにマイナス値は使用できません。" },
                new[] { "5", " ", "x", "1", "会社名が未入力です。" },
                new[] { "5", "X", "x", "- -", "電話1が未入力です。" },
            };
            // The form is never shown; the handler is called directly on the constructed form for
            // every case.
            using (var m = new Msg())
            using (var f = new Kokyaku())
            {
                foreach (var c in cases)
                {
                    Ctl<TextBox>(f, "txt_id").Text = c[0];
                    Ctl<TextBox>(f, "txt_corp_name").Text = c[1];
                    Ctl<TextBox>(f, "txt_corp_kana").Text = c[2];
                    Ctl<TextBox>(f, "txt_tel1").Text = c[3];
                    Click(f, "btn_input_Click");
                }
                // Exactly one message per case, in case order.
                Assert.Equal(cases.Select(c => c[4]), m.Texts);
            }
            // Only the two constructor rows remain, so no invalid case wrote anything.
            Assert.Equal(2, Sql("SELECT id FROM m_kokyaku").Rows.Count);
        }

        [Fact]
        public void TyakushinRireki_lists_calls_newest_first_with_customer_names()
        {
            // This call belongs to customer 1, so the list joins its company and contact name.
            Exec("INSERT INTO tyakushin_rireki (taiou_bi, tel_no, jikyoku_tel_no, youto, id) VALUES ('2024/05/01 10:00:00', '0311112222', '0310000000', '代表', 1)");
            // This call is newer and has no customer id, so its name columns must come out empty.
            Exec("INSERT INTO tyakushin_rireki (taiou_bi, tel_no, jikyoku_tel_no, youto, id) VALUES ('2024/05/02 09:00:00', '09012345678', '0310000000', '未登録', NULL)");
            var f = new TyakushinRireki();
            Show(f, () =>
            {
                var g = Ctl<DataGridView>(f, "dgv_ichiran");
                // The newer call is expected in row 0.
                Assert.Equal(2, g.Rows.Count);
                Assert.Equal("2024/05/02 09:00:00|09012345678||", string.Join("|", new[] { "着信日時", "電話番号", "会社名", "担当者名" }.Select(c => g.Rows[0].Cells[c].Value.ToString())));
                Assert.Equal("0311112222|0310000000|代表|A商事|山田", string.Join("|", new[] { "電話番号", "自局番号", "種別", "会社名", "担当者名" }.Select(c => g.Rows[1].Cells[c].Value.ToString())));
            });
            // The form is disposed here because Show closes it but does not dispose it.
            f.Dispose();
        }

        [Fact]
        public void MailRireki_lists_mail_with_names_and_opens_the_saved_eml()
        {
            // A random uid keeps the mail file name from clashing with real files in the user's
            // Documents folder.
            string uid = Guid.NewGuid().ToString("N");
            // This older received mail gets no saved file, so opening it must report that.
            Exec("INSERT INTO mail_rireki (id, mail_bi, kbn, kenmei, uid, SX_MailAddr, RX_MailAddr, mail_box) VALUES ('2', '2024/05/01 10:00:00', '1', '見積の件', 'old" + uid + "', 'b@example.jp', 'me@example.jp', 'INBOX')");
            // This newer sent mail is listed first, and only it gets a saved mail file.
            Exec("INSERT INTO mail_rireki (id, mail_bi, kbn, kenmei, uid, SX_MailAddr, RX_MailAddr, mail_box) VALUES ('1', '2024/05/03 10:00:00', '2', '請求の件', '" + uid + "', 'me@example.jp', 'a@example.jp', 'INBOX')");
            // メール受信処理の保存先
            string eml = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Hikari Denwa CTI", "mail", "INBOX", uid + ".eml");
            // The folder may not exist yet on a fresh machine.
            Directory.CreateDirectory(Path.GetDirectoryName(eml));
            File.WriteAllText(eml, "Subject: test\r\n\r\nbody\r\n");
            try
            {
                using (var m = new Msg())
                {
                    var f = new MailRireki();
                    Show(f, () =>
                    {
                        var g = Ctl<DataGridView>(f, "dgv_ichiran_mail");
                        Assert.Equal("請求の件|送信|A商事|山田", string.Join("|", new[] { "件名", "区分", "会社名", "担当者名" }.Select(c => g.Rows[0].Cells[c].Value.ToString())));
                        Assert.Equal("見積の件|受信|B商事|佐藤", string.Join("|", new[] { "件名", "区分", "会社名", "担当者名" }.Select(c => g.Rows[1].Cells[c].Value.ToString())));
                        MethodInfo dbl = f.GetType().GetMethod("dgv_ichiran_mail_CellDoubleClick", NP);
                        // Row 1 is the older mail, whose file does not exist.
                        dbl.Invoke(f, new object[] { g, new DataGridViewCellEventArgs(0, 1) });
                        Assert.Contains("メールファイルが保存されていません。", m.All);
                        // Clearing the list lets the next check see only messages from the second
                        // double-click.
                        m.Texts.Clear();
                        // Row 0 has its file on disk, so the missing-file message must not appear.
                        dbl.Invoke(f, new object[] { g, new DataGridViewCellEventArgs(0, 0) });
                        Assert.DoesNotContain("保存されていません", m.All);
                    });
                    f.Dispose();
                }
            }
            finally { File.Delete(eml); }
        }

        /// <summary>
        /// Picks export or import, sets the file path and runs the wizard without showing it. The
        /// form is returned so the caller can read the result box, and the caller disposes it.
        /// </summary>
        Wizrad_CSV Csv(bool export, string path)
        {
            var f = new Wizrad_CSV();
            Ctl<RadioButton>(f, export ? "rbtn_export" : "rbtn_import").Checked = true;
            Ctl<TextBox>(f, "txt_file_path").Text = path;
            Click(f, "btn_jikkou_Click");
            return f;
        }

        [Fact]
        public void Wizrad_CSV_exports_then_imports_a_changed_a_new_and_a_bad_row()
        {
            // The CSV sits beside the per-test database and is deleted in finally.
            string csv = Path.ChangeExtension(db, ".csv");
            try
            {
                using (new Msg())
                {
                    Csv(true, csv).Dispose();
                    string[] lines = File.ReadAllLines(csv, Sjis);
                    // A header line plus one line for each of the two customers.
                    Assert.Equal(3, lines.Length);
                    Assert.StartsWith("顧客ID,会社名,会社名ふりがな,担当者名,", lines[0]);
                    Assert.StartsWith("\"1\",\"A商事\",\"えーしょうじ\",\"山田\",", lines[1]);

                    // The company name gets a comma and doubled quotes inside a quoted field. Read
                    // back, it must decode to the name, a comma and the quoted word.
                    lines[1] = lines[1].Replace("\"A商事\"", "\"A商事,\"\"本社\"\"\"");
                    // Each appended row has 8 fields (7 commas), and 11 more commas bring it to 19
                    // fields, the count the import expects.
                    string blank = new string(',', 11);
                    // Row 3 is a valid new customer. Row 4 has no kana, so it must be refused.
                    File.WriteAllLines(csv, lines.Concat(new[] { "3,C商事,しーしょうじ,,,,,0399998888" + blank, "4,D商事,,,,,,0300000000" + blank }), Sjis);
                    var f = Csv(false, csv);
                    string kekka = Ctl<TextBox>(f, "txt_syorijyokyou").Text;
                    // Ids 1 and 2 from the export are updates and id 3 is the only addition.
                    Assert.Contains("追加：1件　更新：2件", kekka);
                    Assert.Contains("5行目：会社名ふりがなが未入力です。", kekka);
                    f.Dispose();
                }
                Assert.Equal("A商事,\"本社\"", Sql("SELECT corp_name FROM m_kokyaku WHERE id = 1").Rows[0][0]);
                Assert.Equal("C商事", Sql("SELECT corp_name FROM m_kokyaku WHERE id = 3").Rows[0][0]);
                Assert.Equal(0, Sql("SELECT id FROM m_kokyaku WHERE id = 4").Rows.Count);
            }
            finally { File.Delete(csv); }
        }

        [Fact]
        public void Wizrad_CSV_keeps_commas_quotes_and_newlines_and_reports_broken_lines()
        {
            // The memo holds a comma, quotes and a CRLF, the three things CSV quoting must carry.
            string memo = "一行目, \"引用\"\r\n二行目";
            // The memo has no single quotes, so it can go straight into the SQL literal.
            Exec("UPDATE m_kokyaku SET biko = '" + memo + "', jyusho1 = '東京都,千代田区' WHERE id = 2");
            string csv = Path.ChangeExtension(db, ".csv");
            try
            {
                using (new Msg())
                {
                    Csv(true, csv).Dispose();
                    // With the table empty, every valid imported row counts as an addition.
                    Exec("DELETE FROM m_kokyaku");
                    // The first appended line has text after a closing quote, and the second has
                    // only 4 fields.
                    File.AppendAllText(csv, "5,\"E商事\"x,え,,,,,03\r\n6,F商事,えふ,03\r\n", Sjis);
                    var f = Csv(false, csv);
                    string kekka = Ctl<TextBox>(f, "txt_syorijyokyou").Text;
                    // The two exported customers are added, and both broken lines are reported by
                    // their own message.
                    Assert.Contains("追加：2件　更新：0件", kekka);
                    // The messages are matched without their line numbers.
                    Assert.Contains("行目：CSVの形式が正しくありません。", kekka);
                    Assert.Contains("行目：項目数が正しくありません。", kekka);
                    f.Dispose();
                }
                DataRow r = Sql("SELECT biko, jyusho1 FROM m_kokyaku WHERE id = 2").Rows[0];
                Assert.Equal(memo, r["biko"]);
                Assert.Equal("東京都,千代田区", r["jyusho1"]);
            }
            finally { File.Delete(csv); }
        }

        // 内部データメンテナンス ウイザードを Main と同じく開き、処理を選んで 次へ を進める
        DialogResult Wizard(string rbtn, string path, Action<Form> check)
        {
            // The form is disposed by this helper after Show returns.
            var f = new Wizrad_DB();
            DialogResult ret = Show(f, () =>
            {
                // The radio button chooses backup, restore or initialise.
                Ctl<RadioButton>(f, rbtn).Checked = true;
                if (path != null) Ctl<TextBox>(f, "txt_file_path").Text = path;
                // Next is pressed at most three times and stops as soon as the result box has
                // text, which is when the chosen task has run.
                for (int i = 0; i < 3 && Ctl<TextBox>(f, "txt_syorijyokyou").Text == ""; i++)
                {
                    Click(f, "btn_next_Click");
                    // check also runs while the third page is visible, before that page is left.
                    if (Ctl<Panel>(f, "pan_3").Visible) check(f);
                }
                // check runs once more on the final page; the lambdas here test only what they
                // need.
                check(f);
                // The tests expect Yes from restore and initialise and not from backup.
                Click(f, "btn_close_Click");
            });
            f.Dispose();
            return ret;
        }

        void ResetSchedule()
        {
            // Clears scheduled restore and initialise flags and the stored restore path and SIP
            // values, then Save persists them, so nothing scheduled by a test stays in the saved
            // settings.
            foreach (string s in new[] { "InnorDB_Restore", "InnorDB_Syokika" }) Set(s, "OFF");
            foreach (string s in new[] { "InnorDB_Restore_FPash", "IDBR_sip_svr_addr", "IDBR_dijest_ninsyou", "IDBR_user_id", "IDBR_passwd", "IDBR_inner_number", "IDBR_port" }) Set(s, "");
            Settings.GetType().GetMethod("Save").Invoke(Settings, null);
        }

        [Fact]
        public void Wizrad_DB_backs_up_and_schedules_restore_with_its_SIP_settings_and_initialise_asking_restart()
        {
            // The backup copies this application-data database, so it must exist.
            string live = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EVNENIA.JP", "ひかり電話ＣＴＩ", "hd_cti.sdf");
            // made records whether this test created the file, so only a file it created is
            // deleted afterwards.
            bool made = !File.Exists(live);
            string bak = Path.ChangeExtension(db, ".bak.sdf");
            try
            {
                if (made) { Directory.CreateDirectory(Path.GetDirectoryName(live)); File.Copy(db, live); }
                using (var m = new Msg())
                {
                    // A backup must not ask for a restart.
                    Assert.NotEqual(DialogResult.Yes, Wizard("rbtn_backup", bak, f => { }));
                    // The backup must be a byte-for-byte copy of the live database.
                    Assert.Equal(File.ReadAllBytes(live), File.ReadAllBytes(bak));

                    // The backup's setting row is changed, so the restore page must show these
                    // values from the backup rather than from the live database.
                    Exec("UPDATE setting SET sip_svr_addr = '192.0.2.10', user_id = 'u100', port = '5070' WHERE id = '01'", bak);
                    Assert.Equal(DialogResult.Yes, Wizard("rbtn_restore", bak, f =>
                    {
                        if (Ctl<Panel>(f, "pan_3").Visible) Assert.Equal("192.0.2.10", Ctl<TextBox>(f, "txt_sip_svr_addr").Text);
                    }));
                    // A restore is only scheduled: the flag, file path and SIP values are stored
                    // in settings.
                    Assert.Equal("ON|" + bak + "|192.0.2.10|u100|5070", string.Join("|", new[] { "InnorDB_Restore", "InnorDB_Restore_FPash", "IDBR_sip_svr_addr", "IDBR_user_id", "IDBR_port" }.Select(Get)));

                    Assert.Equal(DialogResult.Yes, Wizard("rbtn_syokika", null, f => { }));
                    Assert.Equal("ON", Get("InnorDB_Syokika"));
                    Assert.Equal(5, m.Texts.Count); // 確認３回と警告２回だけ（エラー表示なし）
                }
            }
            finally
            {
                ResetSchedule();
                if (made) File.Delete(live);
                File.Delete(bak);
            }
        }

        [Fact]
        public void Wizrad_DB_refuses_a_file_that_is_not_a_CTI_backup()
        {
            // One file is a real database carrying another product's version, and the other is not
            // a database at all.
            string fax = Path.ChangeExtension(db, ".fax.sdf");
            string txt = Path.ChangeExtension(db, ".txt.sdf");
            File.Copy(db, fax);
            Exec("UPDATE M_DB_VER SET VERSION = 'FAX2.0' WHERE id = '01'", fax);
            File.WriteAllText(txt, "not a database");
            try
            {
                using (var m = new Msg())
                {
                    foreach (string p in new[] { fax, txt })
                    {
                        var f = new Wizrad_DB();
                        Ctl<RadioButton>(f, "rbtn_restore").Checked = true;
                        Ctl<TextBox>(f, "txt_file_path").Text = p;
                        // A rejected file clears the path box and leaves Next disabled.
                        Assert.Equal("", Ctl<TextBox>(f, "txt_file_path").Text);
                        Assert.False(Ctl<Button>(f, "btn_next").Enabled);
                        f.Dispose();
                    }
                    // One rejection message for each file; the first is the not-a-backup message.
                    Assert.Equal(2, m.Texts.Count);
                    Assert.Equal("このファイルは、ひかり電話ＣＴＩのバックアップデータではありません。", m.Texts[0]);
                }
                // Neither rejected file scheduled a restore.
                Assert.NotEqual("ON", Get("InnorDB_Restore"));
            }
            finally { File.Delete(fax); File.Delete(txt); }
        }

        [Fact]
        public void License_key_is_refused_by_the_licence_server_and_trial_state_stays()
        {
            // The license server runs under mono on a loopback port; the key is posted there.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenseServer.exe") + "\" http://127.0.0.1:54231/")
            { UseShellExecute = false, RedirectStandardOutput = true };
            Process svr = Process.Start(psi);
            // Trial values saved before the call, to prove a refused key leaves them unchanged.
            string tm = (string)Get("TM"), nk = (string)Get("NK");
            try
            {
                // The first output line is read as the sign that the server is listening.
                svr.StandardOutput.ReadLine();
                Set("License_Svr", "http://127.0.0.1:54231/license/");
                using (var m = new Msg())
                using (var f = new License())
                {
                    Ctl<TextBox>(f, "txt_license_key").Text = "ABCD-EFGH-IJKL-MNOP";
                    Click(f, "btn_touroku_Click");
                    // Exactly one message, the refusal.
                    Assert.Single(m.Texts);
                    Assert.StartsWith("ライセンスキーが認証されませんでした。", m.Texts[0]);
                }
                Assert.Equal(tm, Get("TM"));
                Assert.Equal(nk, Get("NK"));
            }
            finally { svr.Kill(); }
        }
    }
}
