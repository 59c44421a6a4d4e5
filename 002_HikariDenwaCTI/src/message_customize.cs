/*
 * Edits the single outgoing message template stored in the M_SOUSHIN_BUNSHO table of a SQL Server
 * Compact database. On load it fills the subject box, the body box and the text/HTML choice from
 * the stored row. On 更新 it checks the subject, then updates the row with BUNSHO_ID '01' if one
 * exists or inserts it otherwise. pFBol_DB_DataExistCheck gates both the load and the save,
 * returning -1 on error or the count of matching rows, and each database helper opens and disposes
 * its own connection. The placeholder buttons insert {{...}} tokens into whichever text box last
 * had focus, which the Enter and Leave handlers track in active_text.
 */
using System;
using Hikari_Denwa_CTI_Popup;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.Common;
using Hikari_Denwa_CTI.Properties;

namespace Hikari_Denwa_CTI
{
    public partial class message_customize : System.Windows.Forms.Form
    {
        /// <summary>
        /// Which text box the placeholder buttons write into: 0 for none, 1 for Txt_Kenmei, 2 for
        /// Txt_Honbun. The Enter handlers set it, and the Leave handlers either keep it or clear
        /// it.
        /// </summary>
        int active_text = 0;

        public message_customize()
        {
            // Builds the controls and wires their events, so it has to run before any handler
            // touches the text boxes.
            InitializeComponent();
        }

        #region  画面Load
        /// <summary>
        /// Shows a wait cursor while pFBol_Init reads the stored template. If that fails, it
        /// restores the cursor and returns early, which skips the focus step. An exception here is
        /// shown in a message box and does not close the form.
        /// </summary>
        private void message_customize_Load(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                //'画面初期化
                if (!pFBol_Init())
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // Puts focus on the subject box. The Shown handler runs later and moves focus on
                // to btn_touroku.
                ActiveControl = Txt_Kenmei;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // Restores the cursor on both the success path and the caught-exception path.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Resets the three inputs to an empty text-mail template, then loads stored values only
        /// when pFBol_DB_DataExistCheck reports at least one row with BUNSHO_ID '01'. A result of
        /// 0, or -1 (an error the check already showed), leaves the defaults in place and still
        /// returns true. This method returns false only when it catches an exception itself.
        /// </summary>
        private bool pFBol_Init()
        {
            bool functionReturnValue = false;
            //'SqlCeConnection
            SqlCeConnection cnn = new SqlCeConnection(Settings.Default.App_Data);
            try
            {
                //'初期化
                Txt_Kenmei.Text = "";
                Txt_Honbun.Text = "";
                // Text mail is the default whenever no row, or no Send_Mode of '1', is found.
                Rbtn_Text_mail.Checked = true;
                Rbtn_Html_mail.Checked = false;
                if (pFBol_DB_DataExistCheck() > 0)
                {
                    // The connection is opened only after the separate existence check confirms a
                    // row, so the empty-table path never opens it.
                    cnn.Open();
                    //'データを取得する
                    DataSet ds = new DataSet();
                    // There is no WHERE clause: the query reads every row and only the first is
                    // used, which is the '01' row when it is the only row in the table.
                    string SQL = "SELECT\r\n";
                    SQL += "Kenmei,\r\n";
                    SQL += "Honbun,\r\n";
                    SQL += "Send_Mode\r\n";
                    SQL += "FROM M_SOUSHIN_BUNSHO\r\n";
                    using (SqlCeDataAdapter da = new SqlCeDataAdapter(SQL, cnn))
                    {
                        //' Fill the Dataset with one row
                        da.Fill(ds);

                        da.Dispose();
                    }
                    // Guards the empty result, leaving the defaults set above if no rows came
                    // back.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Txt_Kenmei.Text = ds.Tables[0].Rows[0]["Kenmei"].ToString();
                        Txt_Honbun.Text = ds.Tables[0].Rows[0]["Honbun"].ToString();
                        // Send_Mode '1' selects HTML. Any other value falls back to text mail,
                        // including NULL, which ToString turns into an empty string. These are the
                        // same codes that pFBol_InsertDB and pFBol_UpdateDB write.
                        if (ds.Tables[0].Rows[0]["Send_Mode"].ToString() == "1")
                        {
                            Rbtn_Text_mail.Checked = false;
                            Rbtn_Html_mail.Checked = true;
                        }
                        else
                        {
                            Rbtn_Text_mail.Checked = true;
                            Rbtn_Html_mail.Checked = false;
                        }
                    }
                    // The finally block closes the connection again; closing an already closed
                    // connection has no further effect.
                    cnn.Close();
                }
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                // Closes and disposes the connection on every path, including the one where it was
                // never opened because no row existed.
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return functionReturnValue;
        }
        #endregion

        #region 更新ボタン
        /// <summary>
        /// Saves in three steps: a confirmation dialog, then pFBol_InpCheck, then pFBol_DB_Touroku.
        /// The form closes only when all three succeed. Cancelling the dialog leaves the form open
        /// with the edits unchanged, and each early return resets the cursor itself.
        /// </summary>
        private void Btn_Input_Click(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if ((Logs_MessageBox.Show("更新してもよろしいですか？", "確認", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    //'相関チェック
                    if (!pFBol_InpCheck())
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        return;
                    }

                    //'DB更新
                    if (!pFBol_DB_Touroku())
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        return;
                    }
                    // Reaching this line means the row was written and its transaction committed.
                    // The form shows no separate success message before closing.
                    Close();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Chooses INSERT or UPDATE from the count of '01' rows: -1 aborts (the check has already
        /// shown the error), 0 inserts, and any positive count updates. For example, the first save
        /// on an empty table gets 0 and goes to pFBol_InsertDB, and a later save gets 1 and goes to
        /// pFBol_UpdateDB.
        /// </summary>
        private bool pFBol_DB_Touroku()
        {
            int ExistFlag = 0;
            try
            {
                ExistFlag = pFBol_DB_DataExistCheck();

                if ((ExistFlag < 0))
                {
                    return false;
                }
                else if ((ExistFlag > 0))
                {
                    //UPDATE作成
                    if (!pFBol_UpdateDB())
                    {
                        return false;
                    }
                }
                else
                {
                    //INSERT作成
                    if (!pFBol_InsertDB())
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // This catch also receives exceptions from opening the connection and starting the
                // transaction in the insert and update helpers, because those calls sit outside
                // the helpers' own try blocks.
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
        }
        #endregion

        #region 相関チェック
        /// <summary>
        /// Only the subject is required, and a subject made only of spaces or tabs counts as empty.
        /// The body may be blank, in which case sql_param stores it as NULL.
        /// </summary>
        private bool pFBol_InpCheck()
        {
            try
            {

                //'件名
                if (string.IsNullOrWhiteSpace(Txt_Kenmei.Text))
                {
                    Logs_MessageBox.Show("件名が未入力です。", "入力エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    // Sends the user back to the box that failed the check; focusing it fires
                    // Txt_Kenmei_Enter, which sets active_text to 1.
                    Txt_Kenmei.Focus();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
        }
        #endregion

        #region DB_UPDATE挿入
        /// <summary>
        /// Writes the template as a new row with the fixed key '01' inside a transaction. Subject
        /// and body go in as parameters, while the send mode and both dates are spliced into the
        /// SQL text as literals.
        /// </summary>
        private bool pFBol_InsertDB()
        {
            bool functionReturnValue = false;
            //'Connection宣言

            SqlCeConnection cnn = new SqlCeConnection(Settings.Default.App_Data);
            // Open and BeginTransaction sit outside the try, so a failure here is neither rolled
            // back nor shown by this method. It propagates to the catch in pFBol_DB_Touroku.
            cnn.Open();
            //'Transaction初期化
            SqlCeTransaction tran = cnn.BeginTransaction();

            //'Command宣言
            SqlCeCommand cmd = cnn.CreateCommand();
            // Enlists the command in the transaction so that the Commit and Rollback below cover
            // the INSERT.
            cmd.Transaction = tran;
            try
            {
                //'SQL文
                string SQL = "INSERT INTO M_SOUSHIN_BUNSHO (\r\n";
                SQL += "BUNSHO_ID,\r\n";
                SQL += "Kenmei,\r\n";
                SQL += "Honbun,\r\n";
                SQL += "Send_Mode,\r\n";
                SQL += "Ins_Date,\r\n";
                SQL += "Upd_Date\r\n";
                SQL += ") VALUES (\r\n";
                // The key '01' is the same one pFBol_UpdateDB and pFBol_DB_DataExistCheck use, so
                // saves from this form keep working on a single template row.
                SQL += "'01',\r\n";
                //'件名
                SQL += "@Kenmei,\r\n";
                // sql_param turns an empty or whitespace-only value into DBNull, so a blank
                // subject or body is stored as NULL rather than an empty string.
                cmd.Parameters.AddWithValue("@Kenmei", sql_param(Txt_Kenmei.Text));
                //'本文
                SQL += "@Honbun,\r\n";
                cmd.Parameters.AddWithValue("@Honbun", sql_param(Txt_Honbun.Text));
                //'メールタイプ
                if (Rbtn_Text_mail.Checked)
                {
                    SQL += "'0',\r\n";
                }
                else
                {
                    SQL += "'1',\r\n";
                }
                //'登録・更新日
                SQL += sql_atai(System.DateTime.Now, 4) + ",\r\n";
                SQL += sql_atai(System.DateTime.Now, 4) + "\r\n";
                SQL += ")\r\n";

                cmd.CommandText = SQL;
                cmd.ExecuteNonQuery();

                tran.Commit();
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                // Undoes the INSERT so a failed save leaves no partial row. The method then
                // returns false and the form stays open.
                tran.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return functionReturnValue;
        }
        #endregion

        #region DB_UPDATE更新
        /// <summary>
        /// Rewrites the existing '01' row with the current inputs inside a transaction. Ins_Date is
        /// left untouched and only Upd_Date is refreshed.
        /// </summary>
        private bool pFBol_UpdateDB()
        {
            bool functionReturnValue = false;
            //'Connection宣言

            SqlCeConnection cnn = new SqlCeConnection(Settings.Default.App_Data);
            // As in pFBol_InsertDB, a failure to open the connection or begin the transaction
            // escapes to the catch in pFBol_DB_Touroku.
            cnn.Open();
            //'Transaction初期化
            SqlCeTransaction tran = cnn.BeginTransaction();

            //'Command宣言
            SqlCeCommand cmd = cnn.CreateCommand();
            cmd.Transaction = tran;
            try
            {
                //'SQL文
                string SQL = "UPDATE M_SOUSHIN_BUNSHO SET\r\n";
                //'件名
                SQL += "Kenmei = @Kenmei,\r\n";
                cmd.Parameters.AddWithValue("@Kenmei", sql_param(Txt_Kenmei.Text));
                //'本文
                SQL += "Honbun = @Honbun,\r\n";
                cmd.Parameters.AddWithValue("@Honbun", sql_param(Txt_Honbun.Text));
                //'メールタイプ
                if (Rbtn_Text_mail.Checked)
                {
                    SQL += "Send_Mode = '0',\r\n";
                }
                else
                {
                    SQL += "Send_Mode = '1',\r\n";
                }
                //'登録・更新日
                SQL += "Upd_Date = " + sql_atai(System.DateTime.Now, 4) + "\r\n";
                // Targets only the '01' row that pFBol_DB_DataExistCheck counted, so other rows in
                // the table are not modified.
                SQL += "WHERE BUNSHO_ID = '01'\r\n";

                cmd.CommandText = SQL;
                cmd.ExecuteNonQuery();

                tran.Commit();
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                // On failure the UPDATE is rolled back and the stored template stays as it was.
                tran.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return functionReturnValue;
        }
        #endregion

        #region DB BOTCDマスタ存在チェック
        /// <summary>
        /// Counts rows with BUNSHO_ID '01'. The result starts at -1 and keeps that value if opening
        /// or querying fails, so callers can tell an error (negative) from absent (0) and present
        /// (positive). The error message is shown here, not by the callers.
        /// </summary>
        private int pFBol_DB_DataExistCheck()
        {
            int functionReturnValue = -1;
            //'Connection宣言

            SqlCeConnection cnn = new SqlCeConnection(Settings.Default.App_Data);
            try
            {
                //'Connection取得
                cnn.Open();

                //'SQL作成
                string SQL = "SELECT COUNT(*) FROM M_SOUSHIN_BUNSHO\r\n";
                SQL += "WHERE BUNSHO_ID = '01'\r\n";

                //'SELECT
                SqlCeCommand cmd = new SqlCeCommand(SQL, cnn);
                // The cast expects the scalar COUNT result to come back boxed as an int.
                functionReturnValue = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return functionReturnValue;
        }
        #endregion

        #region SQL文パラメータ作成
        /// <summary>
        /// Formats a value as a SQL literal for splicing into command text. Null, empty or
        /// whitespace-only input becomes the unquoted keyword null. Modes 1 and 3 and the default
        /// wrap the value's text in single quotes as it is, and mode 2 inserts it bare. Mode 4
        /// round-trips the value through DateTime.Parse and quotes its short date string. This form
        /// calls it only with mode 4.
        /// </summary>
        private string sql_atai(object atai, int mode)
        {
            string functionReturnValue = "";
            if (atai == null || string.IsNullOrEmpty(atai.ToString()) || atai.ToString().TrimEnd().Length == 0)
            {
                return "null";
            }

            switch (mode)
            {
                case 1:
                    functionReturnValue = "'" + atai + "'";
                    break;
                case 2:
                    functionReturnValue = atai.ToString();
                    break;
                case 3:
                    functionReturnValue = ("'" + atai + "'");
                    break;
                case 4:
                    // Parse reads the value's ToString output under the current culture. The round
                    // trip therefore depends on formatting and parsing sharing that culture, and a
                    // value that does not parse throws a FormatException to the caller.
                    System.DateTime conv = System.DateTime.Parse(atai.ToString());
                    functionReturnValue = "'" + conv.ToShortDateString() + "'";
                    break;
                default:
                    functionReturnValue = "'" + atai + "'";
                    break;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Builds a parameter value. Null, empty or whitespace-only strings become DBNull.Value,
        /// and any other string passes through unchanged, keeping its leading and trailing spaces.
        /// For example, "  " becomes DBNull, while " a " is stored as " a ".
        /// </summary>
        private object sql_param(string atai)
        {
            if (string.IsNullOrEmpty(atai) || atai.TrimEnd().Length == 0)
            {
                return DBNull.Value;
            }
            return atai;
        }
        #endregion

        #region フォームロード完了
        /// <summary>
        /// Shown fires after Load, so this replaces Txt_Kenmei as the focused control once the form
        /// is first displayed. btn_touroku is not in the Leave handlers' lists, so leaving a text
        /// box for it sets active_text to 0.
        /// </summary>
        private void message_customize_Shown(System.Object sender, System.EventArgs e)
        {
            btn_touroku.Focus();
        }
        #endregion

        #region メッセージの定義機能(ボタン)
        /// <summary>
        /// Marks the subject box as the target for the placeholder buttons.
        /// </summary>
        private void Txt_Kenmei_Enter(object sender, EventArgs e)
        {
            active_text = 1;
        }

        /// <summary>
        /// Keeps active_text at 1 when focus moves to a placeholder button, so that button's click
        /// handler still writes into the subject. Moving anywhere else, such as to a radio button
        /// or btn_touroku, clears it, and a placeholder click then does nothing. The switch relies
        /// on ActiveControl already naming the control that is gaining focus when Leave fires.
        /// </summary>
        private void Txt_Kenmei_Leave(object sender, EventArgs e)
        {
            switch (ActiveControl.Name)
            {
                case "btn_tyakushin_nichiji":
                case "btn_denwa_bangou":
                case "btn_kokyaku_ID":
                case "btn_kaisya_name":
                case "btn_tantousya_name":
                case "btn_jikyoku_bangou":
                case "btn_syubetsu":
                case "btn_email":
                case "btn_keitai_tel":
                case "btn_kensaku":
                case "btn_url":
                case "btn_busho":
                case "btn_yakusyoku":
                case "btn_corp_furigana":
                case "btn_tantou_furigana":
                case "btn_s_date":
                case "btn_sex":
                case "btn_yubin":
                case "btn_jyusho_1":
                case "btn_jyusho_2":
                case "btn_tel_1":
                case "btn_tel_2":
                case "btn_tel_3":
                case "btn_fax":
                case "btn_ip_tel":
                case "btn_renrakusaki":
                case "btn_renraku_houhou":
                case "btn_memo":
                    // Each placeholder button named above preserves the current target. A new
                    // placeholder button needs its Name added here and in Txt_Honbun_Leave, or
                    // clicking it will find active_text already cleared.
                    break;
                default:
                    active_text = 0;
                    break;
            }
        }

        private void Txt_Honbun_Enter(object sender, EventArgs e)
        {
            active_text = 2;
        }

        /// <summary>
        /// Applies the same rule as Txt_Kenmei_Leave to the body box, keeping active_text at 2 only
        /// while focus goes to one of the listed placeholder buttons.
        /// </summary>
        private void Txt_Honbun_Leave(object sender, EventArgs e)
        {
            switch (ActiveControl.Name)
            {
                case "btn_tyakushin_nichiji":
                case "btn_denwa_bangou":
                case "btn_kokyaku_ID":
                case "btn_kaisya_name":
                case "btn_tantousya_name":
                case "btn_jikyoku_bangou":
                case "btn_syubetsu":
                case "btn_email":
                case "btn_keitai_tel":
                case "btn_kensaku":
                case "btn_url":
                case "btn_busho":
                case "btn_yakusyoku":
                case "btn_corp_furigana":
                case "btn_tantou_furigana":
                case "btn_s_date":
                case "btn_sex":
                case "btn_yubin":
                case "btn_jyusho_1":
                case "btn_jyusho_2":
                case "btn_tel_1":
                case "btn_tel_2":
                case "btn_tel_3":
                case "btn_fax":
                case "btn_ip_tel":
                case "btn_renrakusaki":
                case "btn_renraku_houhou":
                case "btn_memo":
                    break;
                default:
                    active_text = 0;
                    break;
            }
        }

        /// <summary>
        /// Replaces the selection in the target box with the token, or inserts it at the caret when
        /// nothing is selected, then returns focus to that box so typing can continue. With
        /// active_text at 0 the click does nothing. Every placeholder handler below follows this
        /// pattern with its own token.
        /// </summary>
        private void btn_tyakushin_nichiji_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // For example, with "abc" selected in the subject, "{{着信日時}}" takes its place and
                // the rest of the subject is unchanged.
                Txt_Kenmei.SelectedText = "{{着信日時}}";
                // Refocusing fires Txt_Kenmei_Enter, which sets active_text to 1 again, so
                // repeated clicks keep inserting into the same box.
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{着信日時}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_denwa_bangou_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電話番号}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話番号}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_kokyaku_ID_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{顧客ID}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{顧客ID}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_kaisya_name_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{会社名}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{会社名}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_tantousya_name_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{担当者名}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{担当者名}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_jikyoku_bangou_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{自局番号}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{自局番号}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_syubetsu_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{種別}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{種別}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_email_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電子メール}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電子メール}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_keitai_tel_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{携帯電話}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{携帯電話}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_kensaku_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電話番号検索サイトのリンク}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話番号検索サイトのリンク}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_url_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // The token repeats the button caption exactly, including full-width letters such
                // as ＵＲＬ.
                Txt_Kenmei.SelectedText = "{{ＵＲＬ}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{ＵＲＬ}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_busho_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{部署}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{部署}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_yakusyoku_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{役職}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{役職}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_corp_furigana_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{会社名ふりがな}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{会社名ふりがな}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_tantou_furigana_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{担当者ふりがな}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{担当者ふりがな}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_s_date_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{生年月日}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{生年月日}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_sex_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{性別}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{性別}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_yubin_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{郵便番号}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{郵便番号}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_jyusho_1_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // The address tokens use full-width digits (住所１, 住所２), unlike the half-width
                // digits in the 電話1 to 電話3 tokens. Each token must be written exactly as shown
                // here.
                Txt_Kenmei.SelectedText = "{{住所１}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{住所１}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_jyusho_2_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{住所２}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{住所２}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_tel_1_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電話1}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話1}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_tel_2_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電話2}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話2}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_tel_3_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{電話3}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話3}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_fax_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{FAX}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{FAX}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_ip_tel_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{IP電話}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{IP電話}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_renrakusaki_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{連絡先}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{連絡先}}";
                Txt_Honbun.Focus();
            }
        }

        private void btn_renraku_houhou_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{連絡方法}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{連絡方法}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// The last token handler; its button is listed in both Leave switches, so moving focus to
        /// it keeps the target box.
        /// </summary>
        private void btn_memo_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                Txt_Kenmei.SelectedText = "{{メモ}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{メモ}}";
                Txt_Honbun.Focus();
            }
        }
        #endregion
    }
}
