/*
 * Shows the mail_rireki table as a grid, newest first, with each row's company and contact name
 * looked up from m_kokyaku by id. A double-click on a row opens that mail's saved .eml file.
 * Loading the form runs the query once. The grid carries hidden UID and MAILBOX columns so the
 * double-click handler can rebuild the file path through get_mail_file_path, which is static and
 * needs no form instance. Errors while loading or opening are shown in a message box rather than
 * thrown.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// メール履歴表示（テーブル「mail_rireki」の一覧、新しい順）
    /// </summary>
    public partial class MailRireki : Form
    {
        public MailRireki()
        {
            InitializeComponent();
        }

        private void MailRireki_Load(object sender, EventArgs e)
        {
            try
            {
                // The bool result is ignored here. select_mail_rireki_from_DB reports its own
                // query errors, so this catch mainly sees a failure to open the connection, which
                // happens before that method's try.
                select_mail_rireki_from_DB();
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
        /// 行のダブルクリックで、受信時に保存したメールファイル（.eml）を開く
        /// </summary>
        private void dgv_ichiran_mail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the column header arrive with RowIndex -1, and indexing Rows with it
                // would throw.
                if (e.RowIndex < 0)
                {
                    return;
                }
                DataGridViewRow row = dgv_ichiran_mail.Rows[e.RowIndex];
                // Cells are looked up by the aliases given in the SELECT, so renaming an alias
                // there means changing these strings too.
                string mailfile = get_mail_file_path(row.Cells["MAILBOX"].Value.ToString(), row.Cells["UID"].Value.ToString());
                if (!File.Exists(mailfile))
                {
                    Logs_MessageBox.Show("メールファイルが保存されていません。" + "\r\n" + mailfile, "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Process.Start on a file path opens it with whatever application is associated
                // with .eml on the machine.
                System.Diagnostics.Process.Start(mailfile);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// メールファイルのパス（Documents\Hikari Denwa CTI\mail\メールボックス\UID.eml、メール受信時の保存先）
        /// </summary>
        internal static string get_mail_file_path(string mail_box, string uid)
        {
            // SpecialFolder.Personal resolves to the user's Documents folder.
            string savefolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Slashes in the mailbox name become underscores so the name stays a single folder
            // level. For example, uid 123 in mailbox "A/B" gives Documents\Hikari Denwa
            // CTI\mail\A_B\123.eml.
            return Path.Combine(savefolder, "Hikari Denwa CTI", "mail", mail_box.Replace("/", "_"), uid + ".eml");
        }

        /// <summary>
        /// メール履歴をＤＧＶに表示（顧客の会社名・担当者名は m_kokyaku から）
        /// </summary>
        private bool select_mail_rireki_from_DB()
        {
            bool status = false;

            // The connection is opened outside the try, so an open failure goes to
            // MailRireki_Load's catch, and the finally below only runs once Open succeeded.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                // The aliases become the DataTable column names and grid headers, and both this
                // method and the double-click handler look columns up by these exact strings. The
                // CASE turns kbn '1' into receive and '2' into send; any other value gives NULL.
                // LEFT OUTER JOIN keeps mails whose id matches no customer, leaving company and
                // contact empty.
                string sql = ""
                    + "SELECT" + "\r\n"
                    + "m.mail_bi as メール日時," + "\r\n"
                    + "CASE m.kbn WHEN '1' THEN '受信' WHEN '2' THEN '送信' END as 区分," + "\r\n"
                    + "k.corp_name as 会社名," + "\r\n"
                    + "k.name as 担当者名," + "\r\n"
                    + "m.kenmei as 件名," + "\r\n"
                    + "m.SX_MailAddr as 送信元," + "\r\n"
                    + "m.RX_MailAddr as 送信先," + "\r\n"
                    + "m.uid as UID," + "\r\n"
                    + "m.mail_box as MAILBOX" + "\r\n"
                    + "FROM mail_rireki m" + "\r\n"
                    + "LEFT OUTER JOIN m_kokyaku k ON m.id = k.id" + "\r\n"
                    + "ORDER BY m.mail_bi DESC" + "\r\n"
                    ;

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    // Fill puts the single result set into ds.Tables[0].
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // Binding creates the grid columns from the table, so the width and visibility
                // settings below must come after this line.
                dgv_ichiran_mail.DataSource = ds.Tables[0];
                dgv_ichiran_mail.Columns["メール日時"].Width = 130;
                dgv_ichiran_mail.Columns["区分"].Width = 50;
                dgv_ichiran_mail.Columns["件名"].Width = 200;
                // UID と MAILBOX はメールファイルを開くために使うだけなので表示しない
                dgv_ichiran_mail.Columns["UID"].Visible = false;
                dgv_ichiran_mail.Columns["MAILBOX"].Visible = false;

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
            // True only when both the query and the grid setup succeeded.
            return status;
        }
    }
}
