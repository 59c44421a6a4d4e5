/*
 * Lists incoming-call history in a read-only grid, newest first. On load, the form reads
 * tyakushin_rireki joined with m_kokyaku by id from the local SQL Server Compact database and
 * binds the result. Errors are shown in a message box rather than thrown out of the form.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// 着信履歴表示（テーブル「tyakushin_rireki」の一覧、新しい順）
    /// </summary>
    public partial class TyakushinRireki : Form
    {
        public TyakushinRireki()
        {
            InitializeComponent();
        }

        private void TyakushinRireki_Load(object sender, EventArgs e)
        {
            try
            {
                // The return value is ignored here; this catch only receives errors raised before
                // the query method's own try, such as a failed Open.
                select_tyakushin_rireki_from_DB();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 着信履歴をＤＧＶに表示（顧客の会社名・担当者名は m_kokyaku から）
        /// </summary>
        private bool select_tyakushin_rireki_from_DB()
        {
            bool status = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            // Open sits outside the try, so if it fails, the finally's Close is skipped and the
            // exception reaches the Load handler.
            cn.Open();
            try
            {
                // The left outer join keeps calls with no matching customer, leaving 会社名 and 担当者名
                // null for those rows.
                string sql = ""
                    + "SELECT" + "\r\n"
                    + "t.taiou_bi as 着信日時," + "\r\n"
                    + "t.tel_no as 電話番号," + "\r\n"
                    + "t.jikyoku_tel_no as 自局番号," + "\r\n"
                    + "t.youto as 種別," + "\r\n"
                    + "k.corp_name as 会社名," + "\r\n"
                    + "k.name as 担当者名" + "\r\n"
                    + "FROM tyakushin_rireki t" + "\r\n"
                    + "LEFT OUTER JOIN m_kokyaku k ON t.id = k.id" + "\r\n"
                    + "ORDER BY t.taiou_bi DESC" + "\r\n"
                    ;

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                dgv_ichiran.DataSource = ds.Tables[0];
                // These column lookups use the SQL aliases, so renaming an alias breaks them.
                dgv_ichiran.Columns["着信日時"].Width = 130;
                dgv_ichiran.Columns["会社名"].Width = 160;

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
    }
}
