/*
 * Registers or updates one customer row in m_kokyaku from nineteen text boxes. The koumoku column
 * names and the txt_koumoku boxes are parallel arrays, so index i in either means the same column,
 * and the input copy, the generated SQL and the lookup all depend on that order. When the form
 * loads and after each save, the ID box is filled with max(id)+1, and leaving the ID box fills the
 * other boxes from an existing row. Saving runs check_kokyaku, then a COUNT on the ID to choose
 * INSERT or UPDATE, then writes in a transaction. Each database method opens and closes its own
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// 顧客情報登録（テーブル「m_kokyaku」に顧客を１件登録・更新する）
    /// </summary>
    public partial class Kokyaku : Form
    {
        /// <summary>
        /// 登録する m_kokyaku の列と項目名。画面の入力欄も CSV の列もこの順に並ぶ。
        /// </summary>
        internal static readonly string[] koumoku = { "id", "corp_name", "corp_name_kana", "name", "name_kana", "busyo", "yakusyoku",
            "tel1", "tel2", "tel3", "fax", "mobile", "ip_tel", "email", "url", "yubin_no", "jyusho1", "jyusho2", "biko" };
        /// <summary>
        /// Display names in the same order as koumoku, so koumoku_mei[i] labels column koumoku[i].
        /// </summary>
        internal static readonly string[] koumoku_mei = { "顧客ID", "会社名", "会社名ふりがな", "担当者名", "担当者ふりがな", "部署", "役職",
            "電話1", "電話2", "電話3", "FAX", "携帯電話", "IP電話", "電子メール", "URL", "郵便番号", "住所１", "住所２", "メモ" };

        private TextBox[] txt_koumoku;

        public Kokyaku()
        {
            InitializeComponent();
            // Filled after InitializeComponent because the controls exist only from then on. The
            // order must match koumoku exactly: a swapped box would save its text into the wrong
            // column, and err_no from check_kokyaku would focus the wrong box.
            txt_koumoku = new TextBox[] { txt_id, txt_corp_name, txt_corp_kana, txt_name, txt_name_kana, txt_busyo, txt_yakusyoku,
                txt_tel1, txt_tel2, txt_tel3, txt_fax, txt_mobile, txt_ip_tel, txt_email, txt_url, txt_yubin, txt_jyusho1, txt_jyusho2, txt_biko };
        }

        private void Kokyaku_Load(object sender, EventArgs e)
        {
            try
            {
                //新しい顧客IDを表示
                select_id_max_from_DB();
            }
            catch (Exception ex)
            {
                // A load failure is only reported, and the form stays open with the ID box
                // unfilled.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 登録ボタンクリック
        private void btn_input_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Holds the text exactly as typed; trimming, space removal and blank-to-NULL
                // happen later in check_kokyaku and touroku_kokyaku.
                string[] atai = new string[koumoku.Length];
                for (int i = 0; i < koumoku.Length; i++)
                {
                    atai[i] = txt_koumoku[i].Text;
                }

                //入力項目をチェックする
                int err_no;
                string msg = check_kokyaku(atai, out err_no);
                if (msg != "")
                {
                    Logs_MessageBox.Show(msg, "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // err_no indexes txt_koumoku. For example, an empty company name gives err_no
                    // 1, which focuses txt_corp_name. Every early return resets the cursor by hand
                    // because the wait cursor was set manually.
                    txt_koumoku[err_no].Focus();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //入力した顧客情報のIDが登録されているか確認する
                int cnt = exist_check_kokyaku_for_DB(atai[0]);
                // -1 means the existence query threw and has already shown its error.
                if (cnt < 0)
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // For example, if ID 15 is already registered, cnt is 1, so the user must confirm,
                // and cnt > 0 passes true as koushin so that touroku_kokyaku builds an UPDATE.
                if (cnt > 0)
                {
                    //登録済みのため更新を行う
                    if (Logs_MessageBox.Show("このデータを更新しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }

                // A false result means the transaction was rolled back and the error has already
                // been shown, so the typed values stay on screen.
                if (!touroku_kokyaku_db(atai, cnt > 0))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                Cursor.Current = Cursors.Default;
                Logs_MessageBox.Show("顧客情報を登録しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                //次の顧客の入力のため画面をクリアする
                foreach (TextBox txt in txt_koumoku)
                {
                    txt.Text = "";
                }
                // The saved row now counts in max(id). If 15 was the highest ID and was just
                // saved, 16 is proposed next.
                select_id_max_from_DB();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        // 入力した顧客IDが登録済みなら、その顧客情報を表示する（更新は入力し直した項目だけが変わる）
        private void txt_id_Leave(object sender, EventArgs e)
        {
            try
            {
                long id;
                // Blank or non-numeric IDs are skipped silently here; the save path reports them
                // through check_kokyaku.
                if (!long.TryParse(txt_id.Text.Trim(), out id))
                {
                    return;
                }
                // When a row matches, every box except the ID is overwritten. When none matches,
                // the boxes keep what was typed.
                select_kokyaku_from_DB(id);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 顧客情報の入力チェック（ポップアップの登録と同じ規則）。
        /// 問題がなければ ""、あれば メッセージを返し、err_no に項目の番号を返す。
        /// </summary>
        internal static string check_kokyaku(string[] atai, out int err_no)
        {
            long id;
            // Checks run in field order and stop at the first failure. err_no is set just before
            // each field's checks so that it names the box that failed.
            err_no = 0;
            if (string.IsNullOrEmpty(atai[0].Trim()))
            {
                return "顧客IDが未入力です。";
            }
            // long.TryParse also rejects text outside the range of long, so an overlong digit
            // string fails here and not later in long.Parse at save time.
            if (!Validation.IsNumeric(atai[0].Trim()) || !long.TryParse(atai[0].Trim(), out id))
            {
                return "顧客IDが数値ではありません。";
            }
            if (id < 0)
            {
                return "顧客IDにマイナス値は使用できません。";
            }
            err_no = 1;
            if (string.IsNullOrEmpty(atai[1].Trim()))
            {
                return "会社名が未入力です。";
            }
            err_no = 2;
            if (string.IsNullOrEmpty(atai[2].Trim()))
            {
                return "会社名ふりがなが未入力です。";
            }
            err_no = 7;
            // Hyphens and spaces are removed only for this emptiness test, so an entry like "- -"
            // counts as missing. The stored value keeps its hyphens.
            if (string.IsNullOrEmpty(atai[7].Replace("-", "").Replace(" ", "").Trim()))
            {
                return "電話1が未入力です。";
            }
            // Only ID, company name, its reading and phone 1 are required. -1 goes with "", so
            // callers must test the message before using err_no as an index.
            err_no = -1;
            return "";
        }

        /// <summary>
        /// 顧客IDの件数（-1:エラー、0:未登録、1:登録済み）
        /// </summary>
        private int exist_check_kokyaku_for_DB(string id)
        {
            // Starts at -1 so that a thrown query yields the error code. cn.Open is outside the
            // try, so a failed open goes to the caller's catch instead.
            int cnt = -1;
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                cnt = exist_check_kokyaku(cn, null, id);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cnt = -1;
            }
            finally
            {
                cn.Close();
            }
            return cnt;
        }

        /// <summary>
        /// Runs on the caller's open connection and optional transaction; with tr null the command
        /// runs outside any transaction. long.Parse throws on a non-numeric id, so the ID is
        /// expected to have passed check_kokyaku first. Returns the count of rows with that id, 0
        /// when unregistered.
        /// </summary>
        internal static int exist_check_kokyaku(SqlCeConnection cn, SqlCeTransaction tr, string id)
        {
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;
            cmd.CommandText = "SELECT COUNT(*) FROM m_kokyaku WHERE id = @id";
            cmd.Parameters.AddWithValue("@id", long.Parse(id.Trim()));
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// テーブル「m_kokyaku」にデータを挿入・更新
        /// </summary>
        private bool touroku_kokyaku_db(string[] atai, bool koushin)
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            // Any exception rolls back, so a failed INSERT or UPDATE leaves m_kokyaku unchanged.
            // The connection is closed in every case.
            SqlCeTransaction tr = cn.BeginTransaction();

            try
            {
                touroku_kokyaku(cn, tr, atai, koushin);

                tr.Commit();
                status = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }

            return status;
        }

        /// <summary>
        /// 顧客を１件 INSERT（koushin=true のときは UPDATE）する。
        /// 更新はこの画面の項目だけで、写真・手書きメモ・添付ファイル等の列はそのまま残る。
        /// </summary>
        internal static void touroku_kokyaku(SqlCeConnection cn, SqlCeTransaction tr, string[] atai, bool koushin)
        {
            // Neither opens, commits nor rolls back; touroku_kokyaku_db owns the connection and
            // the transaction.
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            string sql;
            if (koushin)
            {
                sql = "UPDATE m_kokyaku SET\r\n";
                // Sets every column except id (index 0), which is the key in WHERE. The last
                // column gets no trailing comma, so the text ends "biko = @biko" then "WHERE id =
                // @id".
                for (int i = 1; i < koumoku.Length; i++)
                {
                    sql += koumoku[i] + " = @" + koumoku[i] + (i < koumoku.Length - 1 ? ",\r\n" : "\r\n");
                }
                sql += "WHERE id = @id\r\n";
            }
            else
            {
                // Lists all columns with matching parameter names, for example "(id, corp_name,
                // ...) VALUES (@id, @corp_name, ...)".
                sql = "INSERT INTO m_kokyaku (" + string.Join(", ", koumoku) + ")\r\n" +
                      "VALUES (@" + string.Join(", @", koumoku) + ")\r\n";
            }
            cmd.CommandText = sql;

            // @id is added once and serves both as the INSERT value and as the UPDATE key.
            cmd.Parameters.AddWithValue("@id", long.Parse(atai[0].Trim()));
            for (int i = 1; i < koumoku.Length; i++)
            {
                string data = atai[i];
                //電話番号・郵便番号の空白は取り除く（ポップアップの登録と同じ）
                if (koumoku[i].StartsWith("tel") || koumoku[i] == "fax" || koumoku[i] == "mobile" || koumoku[i] == "ip_tel" || koumoku[i] == "yubin_no")
                {
                    // Only spaces go, hyphens stay. For example "03 1234-5678" is stored as
                    // "031234-5678". StartsWith("tel") covers tel1 to tel3.
                    data = data.Replace(" ", "");
                }
                // Through sql_param, a blank field is written as NULL, so an UPDATE also clears
                // columns left blank on screen.
                cmd.Parameters.AddWithValue("@" + koumoku[i], sql_param(data));
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 顧客IDの顧客情報を画面に表示（未登録なら入力中の内容はそのまま）
        /// </summary>
        private bool select_kokyaku_from_DB(long id)
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                // Columns come back in koumoku order, so Rows[0][i] lines up with txt_koumoku[i].
                string sql = "SELECT " + string.Join(", ", koumoku) + " FROM m_kokyaku WHERE id = @id";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@id", id);
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // Only the first row is used. The loop starts at 1 so that the typed ID stays as
                // it is.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 1; i < koumoku.Length; i++)
                    {
                        // NULL columns show as empty text because DBNull.Value.ToString() returns
                        // "".
                        txt_koumoku[i].Text = ds.Tables[0].Rows[0][i].ToString();
                    }
                }
                status = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }
            return status;
        }

        /// <summary>
        /// 新しい顧客ID（最大値＋１）を表示
        /// </summary>
        private bool select_id_max_from_DB()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                // On an empty table max(id) is NULL, so max(id)+1 is NULL too.
                string sql = "SELECT max(id) + 1 FROM m_kokyaku";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // The NULL case reads as "" and falls to the else branch, so the first customer
                // gets ID 1.
                if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()))
                {
                    txt_id.Text = ds.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    txt_id.Text = "1";
                }
                status = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }
            return status;
        }

        //空の値は NULL として登録する
        private static object sql_param(string atai)
        {
            // Text made only of whitespace, such as "   ", also becomes NULL. Any other text is
            // stored untrimmed, so " abc " keeps its spaces.
            if (string.IsNullOrEmpty(atai) || atai.TrimEnd().Length == 0)
            {
                return DBNull.Value;
            }
            return atai;
        }
    }
}
