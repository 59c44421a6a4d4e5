/*
 * Lets the user edit one toast-notification template (display seconds, title and body) and stores
 * it in table M_SOUSHIN_BUNSHO_TOAST of a SQL Server Compact database as the row whose BUNSHO_ID
 * is '01'. On Load, pFBol_Init asks pFBol_DB_DataExistCheck whether any such row exists and, if
 * so, copies the first queried row into the three text boxes. The update button asks for
 * confirmation, runs pFBol_InpCheck, then pFBol_DB_Touroku picks pFBol_UpdateDB or pFBol_InsertDB
 * from the same row count, and closes the form only when saving succeeds. The placeholder buttons
 * insert {{…}} tokens into whichever of the title or body box last had focus, tracked in
 * active_text by the Enter and Leave handlers. Each database helper opens and disposes its own
 * connection and builds SQL text by concatenation through sql_atai.
 */
using System;
using Hikari_Denwa_CTI_Popup;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic;
using Newtonsoft.Json;

namespace Hikari_Denwa_CTI
{
    public partial class message_customize_toast : Form
    {
        /// <summary>
        /// Shared by the Enter and Leave handlers of the two text boxes and read by every
        /// placeholder button; 0 means no target box, so a button click inserts nothing.
        /// </summary>
        int active_text = 0; // 1:タイトル名文字列 2:通知内容文字列

        public message_customize_toast()
        {
            // Creates the controls and attaches the Load, Shown, Enter, Leave and Click handlers
            // that the rest of this class relies on.
            InitializeComponent();
        }

        private void message_customize_toast_Load(object sender, EventArgs e)
        {
            // The wait cursor covers the database reads in pFBol_Init and is reset on every exit
            // path below.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // A false result means pFBol_Init caught an exception and has already shown its
                // error message, so only the cursor is restored here.
                if (!pFBol_Init())
                {
                    Cursor.Current = Cursors.Default; 
                    return;
                }

                ActiveControl = Txt_Kenmei;

            }
            catch (Exception ex)
            {
                // Catches anything thrown outside pFBol_Init's own handler, such as failures from
                // setting ActiveControl.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 初期表示
        /// </summary>
        /// <returns></returns>
        private bool pFBol_Init()
        {
            // Stays false unless the whole load completes; the catch below leaves it false.
            bool ret = false;

            // Created before the try so that the finally block can close and dispose it on every
            // path.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            try
            {
               
                // Clearing first means the boxes stay blank when no row exists, when the check
                // fails, or when the query returns nothing.
                Txt_Kenmei.Text = "";
                Txt_Honbun.Text = "";
                txt_byou.Text = "";

                // The check opens its own separate connection and returns -1 on failure or 0 when
                // nothing exists; in both cases no data is loaded.
                if (pFBol_DB_DataExistCheck() > 0)
                {
                    cn.Open();

                    System.Data.DataSet ds = new System.Data.DataSet();

                    // Selects every row without a WHERE clause; only the first returned row is
                    // used below.
                    string sql = "SELECT\r\n";
                    sql = sql + "Kenmei,\r\n";
                    sql = sql + "Honbun,\r\n";
                    sql = sql + "byou\r\n";
                    sql = sql + "FROM M_SOUSHIN_BUNSHO_TOAST\r\n";

                    using (SqlCeDataAdapter da = new SqlCeDataAdapter(sql, cn))
                    {
                        // Fill opens and closes the connection itself if needed and puts the
                        // result into ds.Tables[0].
                        da.Fill(ds);
                        da.Dispose();
                    }

                    // If the table returns no rows, the boxes keep the empty values set above.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Txt_Kenmei.Text = ds.Tables[0].Rows[0]["Kenmei"].ToString();
                        Txt_Honbun.Text = ds.Tables[0].Rows[0]["Honbun"].ToString();
                        // A NULL column comes back as DBNull, whose ToString gives an empty
                        // string, so a missing byou shows as a blank box.
                        txt_byou.Text = ds.Tables[0].Rows[0]["byou"].ToString();
                    }
                   
                    cn.Close();
                }

                // Reached even when the existence check failed and returned -1, because that
                // method shows its own error and does not throw.
                ret = true;

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (cn != null)
                {
                    // Closing an already closed connection is allowed, so this is harmless after
                    // the Close inside the if block.
                    cn.Close();
                    cn.Dispose();
                }
            }

            return ret; 
        }

        /// <summary>
        /// ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Input_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
              
                // Confirmation comes before validation, so the user is asked even when the input
                // will then be rejected; Cancel leaves the form open unchanged.
                if (Logs_MessageBox.Show("更新してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    Cursor.Current = Cursors.Default; 
                    return; 
                }

                // Validation shows its own warning and moves focus to the offending box, so
                // returning here keeps the user's edits on screen.
                if (!pFBol_InpCheck())
                {
                    Cursor.Current = Cursors.Default; 
                    return;
                }

                // A failed save has already shown an error; the form stays open so the user can
                // retry.
                if (!pFBol_DB_Touroku())
                {
                    Cursor.Current = Cursors.Default; 
                    return;
                }

                // Close is reached only after the row has been committed by an UPDATE or INSERT.
                Close();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 登録
        /// </summary>
        /// <returns></returns>
        private bool pFBol_DB_Touroku()
        {
            // Holds the row count from the existence check: -1 for failure, 0 for none, and a
            // positive number when the '01' row exists.
            int ret = 0; 

            try
            {
                
                ret = pFBol_DB_DataExistCheck();
                // -1 means the count query threw and its message was shown, so neither write is
                // attempted.
                if (ret < 0)
                {
                    return false; 
                }

                // A positive count selects UPDATE, because INSERT would write a second row for
                // BUNSHO_ID '01'; a count of 0 selects INSERT.
                if (ret > 0)
                {
                    if (!pFBol_UpdateDB())
                    {
                        return false; 
                    }
                }
                else
                {
                    if (!pFBol_InsertDB())
                    {
                        return false; 
                    }
                }

                return true; 
                
            }
            catch (Exception ex)
            {
                // Catches exceptions thrown before the write helpers enter their own try blocks,
                // for example from cn.Open or BeginTransaction.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns></returns>
        private bool pFBol_InpCheck()
        {
            try
            {
               
                //必須項目が空でないかと、表示秒数整数チェック
                if (string.IsNullOrEmpty(txt_byou.Text))
                {
                    // The designer limits txt_byou to three characters, so only emptiness and
                    // numeric form are checked here, not range.
                    Logs_MessageBox.Show("表示秒数が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_byou.Focus();
                    return false;
                }
                else
                {
                    // Validation.IsNumeric is defined elsewhere; its result alone decides whether
                    // txt_byou is accepted, and the text is later written unquoted by sql_atai
                    // mode 2.
                    if (!Validation.IsNumeric(txt_byou.Text))
                    {
                        Logs_MessageBox.Show("表示秒数が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txt_byou.Focus();
                        return false;
                    }
                }

                //必須項目が空でないかチェック
                if (string.IsNullOrWhiteSpace(Txt_Kenmei.Text))
                {
                    Logs_MessageBox.Show("タイトル名が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Txt_Kenmei.Focus();
                    return false;
                }
                
                // The body box is not checked, so an empty or blank body is accepted and stored as
                // NULL through sql_atai.
                return true; 

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// 挿入処理
        /// </summary>
        /// <returns></returns>
        private bool pFBol_InsertDB()
        {
            bool ret = false; 

            // Open and BeginTransaction run outside the try, so their exceptions skip the rollback
            // and finally below and reach pFBol_DB_Touroku's catch.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);

            cn.Open();

            SqlCeTransaction trans = cn.BeginTransaction();

            SqlCeCommand cmd = cn.CreateCommand();
            // The command must be enlisted in the transaction opened on the same connection before
            // it can run.
            cmd.Transaction = trans;

            try
            {
               
                // One fixed row is written, so insert and update together keep at most one row
                // keyed '01' through this form.
                string sql = "INSERT INTO M_SOUSHIN_BUNSHO_TOAST (\r\n";
                sql = sql + "BUNSHO_ID,\r\n";
                sql = sql + "Kenmei,\r\n";
                sql = sql + "Honbun,\r\n";
                sql = sql + "byou,\r\n";
                sql = sql + "Ins_Date,\r\n";
                sql = sql + "Upd_Date\r\n";
                sql = sql + ") VALUES (\r\n";
                // The literal '01' is the same key that pFBol_UpdateDB and pFBol_DB_DataExistCheck
                // filter on.
                sql = sql + "'01',\r\n";
                sql = sql + sql_atai(Txt_Kenmei.Text, 1) + ",\r\n";
                sql = sql + sql_atai(Txt_Honbun.Text, 1) + ",\r\n";
                // Mode 2 writes the seconds without quotes, for example text 15 becomes 15; an
                // empty box becomes NULL, though pFBol_InpCheck blocks that path.
                sql = sql + sql_atai(txt_byou.Text, 2) + ",\r\n";
                // Mode 4 keeps only the date part, so Ins_Date and Upd_Date both store the day of
                // saving, without the time.
                sql = sql + sql_atai(DateTime.Now.ToString(), 4) + ",\r\n";
                sql = sql + sql_atai(DateTime.Now.ToString(), 4) + "\r\n";
                sql = sql + ")\r\n";

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                // Nothing is saved until this commit, so a failure in ExecuteNonQuery leaves the
                // table unchanged after the rollback.
                trans.Commit();

                ret = true;
            }
            catch (Exception ex)
            {
                // The rollback runs before the message box, so the transaction is finished before
                // control returns to the user.
                trans.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
            finally
            {

                // Runs on success and on failure inside the try, releasing the connection each
                // time.
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }
            

            return ret;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <returns></returns>
        private bool pFBol_UpdateDB()
        {
            bool ret = false;

            // Same structure as pFBol_InsertDB: Open and BeginTransaction also sit outside the try
            // here.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);

            cn.Open();

            SqlCeTransaction trans = cn.BeginTransaction();

            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = trans;

            try
            {

                // Ins_Date is not touched, so the creation date from the first insert is kept and
                // only Upd_Date changes.
                string sql = "UPDATE M_SOUSHIN_BUNSHO_TOAST SET\r\n";
                sql = sql + "Kenmei = " + sql_atai(Txt_Kenmei.Text, 1) + ",\r\n";
                sql = sql + "Honbun = " + sql_atai(Txt_Honbun.Text, 1) + ",\r\n";
                sql = sql + "byou = " + sql_atai(txt_byou.Text, 2) + ",\r\n";
                sql = sql + "Upd_Date = " + sql_atai(DateTime.Now.ToString(), 4) + "\r\n";
                // The WHERE clause limits the update to the key the existence check counted; with
                // zero matches nothing changes but the method still returns true.
                sql = sql + "WHERE BUNSHO_ID = '01'\r\n";

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                trans.Commit();

                ret = true;
            }
            catch (Exception ex)
            {
                // Undoes the uncommitted update so the row keeps its previous title, body and
                // seconds.
                trans.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {

                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }

            return ret;
        }
        
        /// <summary>
        /// データ存在チェック
        /// </summary>
        /// <returns></returns>
        private int pFBol_DB_DataExistCheck()
        {
            // -1 is the failure value that pFBol_DB_Touroku checks with ret < 0 and pFBol_Init
            // treats like "no row".
            int ret = -1;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            try
            {
                cn.Open();

                // Counts only rows with BUNSHO_ID '01', the same key used by the insert and
                // update.
                string sql = "SELECT COUNT(*) FROM M_SOUSHIN_BUNSHO_TOAST\r\n";
                sql = sql + "WHERE BUNSHO_ID = '01'\r\n";

                SqlCeCommand cmd = new SqlCeCommand(sql, cn);
                // ExecuteScalar returns the single COUNT value boxed as an object, which is
                // unboxed here; if that fails, the catch keeps -1.
                ret = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                // The message is shown here and only -1 is returned, so callers do not show a
                // second error for the same failure.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }

            return ret;

        }

        /// <summary>
        /// sql作成用メソッド
        /// </summary>
        /// <param name="atai">値</param>
        /// <param name="mode">1:文字列した場合 2:数値にした場合 3:文字型だが文字列でない場合 4:時間</param>
        /// <returns></returns>
        private string sql_atai(object atai , int mode )
        {
            // Builds one SQL literal from a value; the mode numbers are 1, 2, 3 and 4, and any
            // other value falls to default.
            string ret = "";

            // Null, empty or whitespace-only values all return the unquoted word null, for example
            // "   " gives null, while " a" keeps its leading spaces.
            if (atai == null || string.IsNullOrEmpty(atai.ToString()) || atai.ToString().TrimEnd().Length == 0)
            {
                return "null"; 
            }

            switch (mode)
            {
                case 1:

                    // Single quotes are doubled inside the literal, so O'Brien becomes 'O''Brien',
                    // which SQL reads back as O'Brien.
                    ret =  "'" + atai.ToString().Replace("'", "''") + "'";
                    break;

                case 2:

                    // The text is inserted exactly as typed, with no quotes and no escaping, so
                    // callers must pass numeric text only.
                    ret = atai.ToString();
                    break;

                case 3:

                    // Produces exactly the same result as mode 1.
                    ret =  "'" + atai.ToString().Replace("'", "''") + "'";
                    break;

                case 4:

                    // The value is parsed with the current culture; callers pass
                    // DateTime.Now.ToString(), which was formatted under that same culture.
                    DateTime d_time = DateTime.Parse(atai.ToString());
                    // ToShortDateString drops the time and formats the date with the current
                    // culture's short date pattern before it is quoted.
                    ret = "'" + d_time.ToShortDateString() + "'"; 

                    break;

                default:

                    // Any unlisted mode, such as 0 or 5, is quoted and escaped like mode 1.
                    ret = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
            }

            return ret; 
        }

        /// <summary>
        /// Show時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void message_customize_toast_Shown(object sender, EventArgs e)
        {
            // Shown runs after Load, so this overrides the ActiveControl set in message_customize_toast_Load
            // and the update button ends up with focus.
            btn_touroku.Focus();
        }

        /// <summary>
        /// 文字列入力中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_Kenmei_Enter(object sender, EventArgs e)
        {
            // Marks the title box as the target of the placeholder buttons while it has focus.
            active_text = 1; 
        }

        /// <summary>
        /// 文字列入力していない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_Kenmei_Leave(object sender, EventArgs e)
        {
            // This treats ActiveControl as the control that focus is moving to; if it is a
            // placeholder button, the target is kept so that button's Click handler can still
            // insert into the title.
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

                    // Focus moving to any other control, such as txt_byou or the update button,
                    // clears the target, so later placeholder clicks insert nothing.
                    active_text = 0; 
                    break; 
            }
           
        }

        /// <summary>
        /// 通知内容入力中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_Honbun_Enter(object sender, EventArgs e)
        {
            // Marks the body box as the target, replacing a title target when focus moves from the
            // title to the body.
            active_text = 2;
        }

        /// <summary>
        /// 通知内容入力していない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Txt_Honbun_Leave(object sender, EventArgs e)
        {
            // Uses the same button list as Txt_Kenmei_Leave; a new placeholder button must be
            // added to both lists or clicking it will clear the target first.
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
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_tyakushin_nichiji_Click(object sender, EventArgs e)
        {

            // Focus reaches this button first, and the Leave handler keeps active_text, so the
            // value still names the box that was being edited.
            if (active_text == 1)
            {
                // Assigning SelectedText replaces the selection, or inserts at the caret when
                // nothing is selected; for example, caret after "着信:" gives "着信:{{着信日時}}".
                Txt_Kenmei.SelectedText = "{{着信日時}}";
                // Returning focus fires Txt_Kenmei_Enter again, so active_text stays 1 and further
                // buttons keep inserting into the title.
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{着信日時}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_denwa_bangou_Click(object sender, EventArgs e)
        {
            // Every placeholder handler below follows the same pattern and differs only in the
            // token text inserted.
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
        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_kensaku_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // The token text matches this button's caption, wrapped in double braces.
                Txt_Kenmei.SelectedText = "{{電話番号検索サイトのリンク}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話番号検索サイトのリンク}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_url_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // The token uses full-width letters, exactly as written here, and the same form
                // appears in the button caption.
                Txt_Kenmei.SelectedText = "{{ＵＲＬ}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{ＵＲＬ}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_jyusho_1_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // The address tokens use full-width digits, unlike the telephone tokens, which use
                // ASCII digits.
                Txt_Kenmei.SelectedText = "{{住所１}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{住所１}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_tel_1_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // ASCII digit, in contrast to the full-width digits in the address tokens above.
                Txt_Kenmei.SelectedText = "{{電話1}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{電話1}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_fax_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // This token uses ASCII capitals, unlike the full-width letters in the URL token.
                Txt_Kenmei.SelectedText = "{{FAX}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{FAX}}";
                Txt_Honbun.Focus();
            }
        }

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        /// <summary>
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
        /// 項目追加ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_memo_Click(object sender, EventArgs e)
        {
            if (active_text == 1)
            {
                // With active_text 0, for example right after editing txt_byou, this handler, like
                // every placeholder handler, changes nothing and leaves focus on the button.
                Txt_Kenmei.SelectedText = "{{メモ}}";
                Txt_Kenmei.Focus();
            }
            else if (active_text == 2)
            {
                Txt_Honbun.SelectedText = "{{メモ}}";
                Txt_Honbun.Focus();
            }
        }
    }
}
