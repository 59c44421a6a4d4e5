/*
 * Copies a CTI data folder from a server to this client, then imports the copied database into the
 * local SQL Server Compact database, all inside a small progress dialog owned by a Main form. When
 * the dialog is shown it sends a version query through the owner's fps object. sql_query_callback
 * reads the JSON reply, sets dbver and sends a folder request chosen from that version.
 * chk_cti_folder_callback starts the background worker, which downloads new or changed files over
 * WCF, deletes local files missing from the server list, runs the per-table copy methods and then
 * read_setting_from_DB. dbver and the copy-port setting drive every version-dependent branch, so
 * sql_query_callback has to run before the worker starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.ServiceModel;
using System.IO;
using System.Data.SqlServerCe;
using System.Collections;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    public partial class WCF_Connect : Form
    {

        /// <summary>
        /// Set to false on Load and to true only at the end of a worker run in which every table
        /// import and the settings read succeeded; every failure path leaves it false.
        /// </summary>
        public bool endStatus = false;
        /// <summary>
        /// Numeric database version parsed by sql_query_callback from the server's VERSION text,
        /// e.g. "3.4-CL" becomes 3.4. It starts at 0, is not assigned for versions starting with
        /// "FAX", and gates mail-folder listing, the pdf columns, the toast template table and the
        /// tyakushin_rireki id column.
        /// </summary>
        public double dbver = 0;

        /// <summary>
        /// InitializeComponent builds the labels, progress bar and worker, and wires DoWork, Load
        /// and Shown to the handlers in this class.
        /// </summary>
        public WCF_Connect()
        {
            InitializeComponent();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            chk_cti_folder_callback();
        }

        //CTI_FOLDERのファイル収集・取得
        public void chk_cti_folder_callback()
        {

            // RunWorkerAsync runs backgroundWorker1_DoWork on a thread-pool thread, and calling it
            // again while that run is still busy throws InvalidOperationException. The worker
            // reads dbver and parses the owner's receive_jsondata as a file list with a path
            // column, so both must already hold the right values when this is called.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the JSON in the owner's receive_jsondata, takes VERSION from the first row and
        /// sends the next request through fps. Versions starting with "FAX", and parsed versions of
        /// 3 or more, send "[CHK_CTI_FOLDER_ALL]". Other parsed versions send "[CHK_CTI_FOLDER]".
        /// An empty reply, an empty table or an unparseable version reaches the error message and
        /// sends nothing.
        /// </summary>
        public void sql_query_callback()
        { 
            //サーバー(既存DB or 払出用DB)上のファイル情報を取得
            string receive_data = ((Main)this.Owner).fps.receive_jsondata;
            // A null or empty reply skips straight to the error message at the end of the method.
            if (!(string.IsNullOrEmpty(receive_data)))
            {
                // JSON_to_DataTable returns an empty table when parsing fails, so a malformed
                // reply also ends at the error message through the row-count check below.
                System.Data.DataTable svr_dt = JSON_to_DataTable(receive_data);
                if (svr_dt.Rows.Count > 0)
                {
                    string ver = svr_dt.Rows[0]["VERSION"].ToString();
                    label1.Text = "CTIサーバーにコピーするファイルを問い合わせています。";
                    

                    // The FAX test runs on the raw text before any parsing, so dbver is not
                    // assigned on this path and the method returns right after sending the full
                    // request.
                    if (ver.StartsWith("FAX"))
                    {
                        //ひかりFAX電話CTIはすべてのファイルをコピーする
                        ((Main)this.Owner).fps.textBoxWrite.Text = "[CHK_CTI_FOLDER_ALL]";
                        ((Main)this.Owner).fps.SendStringData();
                        return;
                    }
                    else
                    {   //DBバージョンが3.0以上の時はすべてのファイルをコピーする
                        // "FAX" and "-CL" are stripped before parsing, e.g. "3.4-CL" becomes "3.4"
                        // and gives dbver 3.4, while "2.5" gives 2.5. double.TryParse uses the
                        // current culture and writes 0 into dbver when it fails, after which
                        // control drops to the error message.
                        if (double.TryParse(ver.Replace("FAX","").Replace("-CL", ""), out dbver))
                        {

                            // Example: 3.0 and 3.4 select "[CHK_CTI_FOLDER_ALL]", while 2.9
                            // selects the narrower "[CHK_CTI_FOLDER]" request.
                            if (dbver >= 3)
                            {
                                ((Main)this.Owner).fps.textBoxWrite.Text = "[CHK_CTI_FOLDER_ALL]";
                                ((Main)this.Owner).fps.SendStringData();
                            }
                            else
                            {
                                ((Main)this.Owner).fps.textBoxWrite.Text = "[CHK_CTI_FOLDER]";
                                ((Main)this.Owner).fps.SendStringData();
                            }
                            // This return keeps a successful parse from reaching the error message
                            // below.
                            return;
                        }
                    }
                }
            }

            // Reached on a null or empty reply, on a table with no rows, or on a version that
            // fails to parse.
            Logs_MessageBox.Show("CTIサーバーのDBバージョン取得に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return;
        }

        /// <summary>
        /// ファイルストリームをコピーする
        /// </summary>
        /// <param name="stm">入力するストリーム</param>
        /// <param name="fileName">出力するファイル名</param>
        public static void DownloadFileTo(Stream stm, string fileName)
        {
            //出力用のファイルを開く（フォルダが無ければ作る）
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            // FileMode.Create truncates an existing file, so a changed local copy is fully
            // replaced. CreateDirectory above does nothing when the folder exists and otherwise
            // builds every missing level.
            using (FileStream fs = new FileStream(
                fileName, FileMode.Create, FileAccess.Write))
            {
                //ストリームから読み込み、書き込む
                int readSize;
                // The one 1024-byte buffer is reused for every chunk. For example, a 2500-byte
                // stream whose reads fill the buffer is written as 1024, 1024 and 452 bytes.
                byte[] buf = new byte[1024];
                while (true)
                {
                    readSize = stm.Read(buf, 0, buf.Length);
                    // Read returns 0 only at end of stream. A short read below 1024 bytes is still
                    // written, and the loop continues instead of stopping.
                    if (readSize <= 0)
                        break;
                    // Only readSize bytes are written, so stale bytes left in the buffer from the
                    // previous chunk never reach the file.
                    fs.Write(buf, 0, readSize);
                }
            }
        }

        /// <summary>
        /// Deserializes a Json.NET DataSet and returns its table named "データ". A deserialization
        /// error, or a null result that makes ds.Tables throw, is caught and replaced by an empty
        /// table of the same name, so callers see zero rows. If the JSON has no table by that name,
        /// the DataTableCollection indexer yields null, and null is returned.
        /// </summary>
        public DataTable JSON_to_DataTable(String text)
        {
            System.Data.DataTable dt = null;
            try
            {
                System.Data.DataSet ds = JsonConvert.DeserializeObject<System.Data.DataSet>(text);
                dt = ds.Tables["データ"];
            }
            catch
            {
                dt = new System.Data.DataTable("データ");
            }

            return dt;
        }
        /// <summary>
        /// 指定したパスにあるすべてのファイルを列挙し、データテーブルを返す
        /// </summary>       
        /// <param name="path">ファイルを列挙するフォルダ</param>
        /// <returns></returns>
        public static DataTable get_File_Ichiran(string path, string text)
        {

            // dt stays null on any failure, and that null is what the caller receives.
            System.Data.DataTable dt = null;

            try
            {
                // With AllDirectories the walk covers every subfolder. A missing root or an
                // unreadable subfolder raises an exception here or during the foreach below, and
                // the catch then shows the message and returns null instead of a partial list.
                DirectoryInfo di = new DirectoryInfo(path);
                IEnumerable<FileInfo> files = di.EnumerateFiles("*", SearchOption.AllDirectories);

                // The table is named "データ", the same name JSON_to_DataTable looks for. It sits in
                // a DataSet, but only the table itself is returned.
                System.Data.DataTable file_table = new System.Data.DataTable("データ");
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.Tables.Add(file_table);

                // The worker reads only the path column of this table. The other columns carry the
                // same names as the server-list columns it reads.
                file_table.Columns.Add("id", System.Type.GetType("System.Int32"));
                file_table.Columns.Add("path", System.Type.GetType("System.String"));
                file_table.Columns.Add("cre_date", System.Type.GetType("System.DateTime"));
                file_table.Columns.Add("upd_date", System.Type.GetType("System.DateTime"));
                file_table.Columns.Add("acc_date", System.Type.GetType("System.DateTime"));
                file_table.Columns.Add("length", System.Type.GetType("System.Int64"));

                // id is the primary key and comes from the counter below, so it runs 0, 1, 2 over
                // the rows actually added. Skipped mail files use no number.
                file_table.PrimaryKey = new System.Data.DataColumn[] { file_table.Columns["id"] };

                int count = 0;

                foreach (FileInfo f in files)
                {
                    // On Windows DirectorySeparatorChar is already a backslash, so this changes
                    // nothing there. The mail-folder checks below and the worker's folder markers
                    // all rely on backslashes.
                    string fpath = f.FullName.Replace(Path.DirectorySeparatorChar, '\\'); //サーバーの一覧と同じくWindowsの区切り（\）で持つ

                    //添付フォルダのファイルはここでは収集しない
                    if (text.StartsWith("[CHK_CTI_FOLDER]"))
                    {
                        // Only the exact tag "[CHK_CTI_FOLDER]" enables this filter, because
                        // "[CHK_CTI_FOLDER_ALL]" differs at the sixteenth character ('_' against
                        // ']'), so the full request keeps mail files. The match needs backslashes
                        // on both sides, so a folder named "mail4" or a file named "mail" is not
                        // skipped.
                        if ((fpath.IndexOf("\\mail\\") >= 0) || (fpath.IndexOf("\\mail2\\") >= 0) || (fpath.IndexOf("\\mail3\\") >= 0))
                        {
                            continue;
                        }
                    }

                    System.Data.DataRow file_row = file_table.NewRow();
                    file_row["id"] = count;
                    file_row["path"] = fpath;
                    file_row["cre_date"] = f.CreationTime;
                    file_row["upd_date"] = f.LastWriteTime;
                    file_row["acc_date"] = f.LastAccessTime;
                    file_row["length"] = f.Length;

                    file_table.Rows.Add(file_row);
                    count++;
                }

                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                // Any enumeration or row error shows the message and makes the method return null
                // rather than a partial table. The caller has to handle that null.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                dt = null;
            }
            
            return dt;

        }

        /// <summary>
        /// Runs when the dialog is first displayed. It sets the wait cursor, puts "[SQL_QUERY]"
        /// followed by a SELECT of VERSION for row '01' of M_DB_VER into the owner's textBoxWrite,
        /// and calls SendStringData. sql_query_callback later reads a VERSION column from
        /// receive_jsondata.
        /// </summary>
        private void WCF_Connect_Shown(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            //サーバー(既存DB or 払出用DB)上のファイル情報を取得
            label1.Text = "CTIサーバーにDBバージョンを問い合わせています。";
            ((Main)this.Owner).fps.textBoxWrite.Text = "[SQL_QUERY]SELECT VERSION FROM M_DB_VER WHERE ID = '01'";
            ((Main)this.Owner).fps.SendStringData();
        }


        /// <summary>
        /// Replaces every row of m_kokyaku in the current database, whose connection string comes
        /// from the App_Data setting, with the rows of m_kokyaku in the named backup file. A
        /// missing backup file returns false before any connection opens. The DELETE and every
        /// INSERT share one transaction on the current database, so any failure rolls back and the
        /// old rows stay. The other table-copy methods below follow this same shape.
        /// </summary>
        private bool CopyData_kokyaku_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // The backup folder is a fixed db_backup subfolder of the CTI folder inside the
            // Personal (Documents) folder. That is the same tree the worker downloads into.
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            // Returning false here, without an exception, still counts as a failed import in the
            // worker, which combines every copy result with &=.
            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            // Both connections are opened before the try, so a failure to open either one is
            // thrown to the caller instead of being turned into a false result.
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();


            // コマンド生成
            cmd = db.CreateCommand();
            // Binding the command to ts puts the DELETE and every INSERT into one unit that Commit
            // or Rollback below applies as a whole.
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM m_kokyaku";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    // Fill reads the whole backup table into ds.Tables[0] before the current table
                    // is emptied.
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM m_kokyaku";
                // The DELETE runs inside the transaction, so the current rows come back on
                // Rollback if a later INSERT fails.
                cmd.ExecuteNonQuery();

                // An empty backup table still commits, which leaves m_kokyaku empty and returns
                // true.
                if (ds.Tables[0].Rows.Count > 0)
                {

                    //ROWVERSION型の追加[20171226]
                    // The single @rownum parameter is added once and reused for every row. Only
                    // its value changes on each insert.
                    System.Data.SqlServerCe.SqlCeParameter param = new System.Data.SqlServerCe.SqlCeParameter("@rownum", SqlDbType.VarBinary, 8);
                    cmd.Parameters.Add(param);


                    // Each INSERT text is rebuilt for every row by concatenating sql_atai results.
                    // Only rownum travels as a parameter.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // pdf1 to pdf3 come from the backup when the copy port is "55315", or
                        // "54215" with dbver of 3 or more. Any other case, e.g. "54215" with dbver
                        // 2.9 or an empty port, takes the else branch. Both branches list the same
                        // 34 columns.
                        if ((Properties.Settings.Default.svr_copy_sc_port == "55315") || (Properties.Settings.Default.svr_copy_sc_port == "54215" && dbver >= 3))
                        {
                            // id is written unquoted (mode 2) and s_date quoted (mode 3). Every
                            // other value is quoted with single quotes doubled, e.g. it's becomes
                            // 'it''s'. An empty or whitespace-only value becomes SQL null.
                            cmd.CommandText =
                            @"INSERT m_kokyaku (
id,
name,
name_kana,
s_date,
sex,
corp_name,
corp_name_kana,
busyo,
yakusyoku,
renrakusaki,
renraku_houhou,
biko,
yubin_no,
jyusho1,
jyusho2,
tel1,
tel2,
tel3,
fax,
mobile,
ip_tel,
email,
url,
pict_file,
tegakimemo1,
tegakimemo2,
tegakimemo3,
gazoutemp1,
gazoutemp2,
gazoutemp3,
pdf1,
pdf2,
pdf3,
rownum
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 2) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["name"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["name_kana"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["s_date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["sex"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["corp_name"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["corp_name_kana"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["busyo"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["yakusyoku"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["renrakusaki"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["renraku_houhou"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["biko"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["yubin_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jyusho1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jyusho2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel3"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["fax"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["mobile"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["ip_tel"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["email"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["url"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["pict_file"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo3"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp3"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["pdf1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["pdf2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["pdf3"].ToString(), 1) +
@",
@rownum
)
";

                            //ROWVERSION型の追加[20171226]
                            cmd.Parameters["@rownum"].Value = ds.Tables[0].Rows[i]["rownum"];
                            // The backup row's rownum object is assigned to the shared parameter
                            // just before this row's INSERT executes.
                            cmd.ExecuteNonQuery();

                        }
                        else
                        {
                            // Same column list as above, but pdf1 to pdf3 get fixed empty-string
                            // literals. The backup row's pdf columns are never indexed here, so a
                            // backup table without them does not throw.
                            cmd.CommandText =
                            @"INSERT m_kokyaku (
id,
name,
name_kana,
s_date,
sex,
corp_name,
corp_name_kana,
busyo,
yakusyoku,
renrakusaki,
renraku_houhou,
biko,
yubin_no,
jyusho1,
jyusho2,
tel1,
tel2,
tel3,
fax,
mobile,
ip_tel,
email,
url,
pict_file,
tegakimemo1,
tegakimemo2,
tegakimemo3,
gazoutemp1,
gazoutemp2,
gazoutemp3,
pdf1,
pdf2,
pdf3,
rownum
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 2) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["name"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["name_kana"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["s_date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["sex"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["corp_name"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["corp_name_kana"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["busyo"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["yakusyoku"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["renrakusaki"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["renraku_houhou"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["biko"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["yubin_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jyusho1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jyusho2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel3"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["fax"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["mobile"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["ip_tel"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["email"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["url"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["pict_file"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tegakimemo3"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp1"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp2"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gazoutemp3"].ToString(), 1) +
@",
'',
'',
'',
@rownum
)
";

                            //ROWVERSION型の追加[20171226]
                            cmd.Parameters["@rownum"].Value = ds.Tables[0].Rows[i]["rownum"];
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                // Rollback also undoes the DELETE, so the current table keeps its former rows. The
                // error text is shown and false is returned.
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                // Both connections are closed whether the copy committed or rolled back.
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }
            

            return return_b;
        }

        /// <summary>
        /// Same delete-and-reinsert pattern as the m_kokyaku copy, for taiou_rireki. Every column,
        /// id included, is written quoted (mode 1), and rownum goes through the shared VarBinary
        /// parameter.
        /// </summary>
        private bool CopyData_taiou_rireki_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();


            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM taiou_rireki";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM taiou_rireki";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {

                    //ROWVERSION型の追加[20171226]
                    System.Data.SqlServerCe.SqlCeParameter param = new System.Data.SqlServerCe.SqlCeParameter("@rownum", SqlDbType.VarBinary, 8);
                    // Added once outside the loop. CommandText is replaced for each row, while
                    // this parameter object and its @rownum placeholder stay the same.
                    cmd.Parameters.Add(param);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // taiou_bi travels as quoted text built from the backup value's
                        // ToString(). If that column is read as a DateTime, the text follows the
                        // current culture's date format.
                        cmd.CommandText =
                        @"INSERT taiou_rireki (
id,
taiou_bi,
kenmei,
naiyou,
status,
rownum
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["taiou_bi"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["kenmei"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["naiyou"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["status"].ToString(), 1) +
@",
@rownum
)
";
                        //ROWVERSION型の追加[20171226]
                        cmd.Parameters["@rownum"].Value = ds.Tables[0].Rows[i]["rownum"];
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;

        }

        /// <summary>
        /// Same delete-and-reinsert pattern for m_status, with only id (unquoted) and status, and
        /// with no rownum parameter, so the command carries no parameters at all.
        /// </summary>
        private bool CopyData_status_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();


            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM m_status";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM m_status";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cmd.CommandText =
                        @"INSERT m_status (
id,
status
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 2) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["status"].ToString(), 1) +
@"
)
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;

        }

        /// <summary>
        /// Same delete-and-reinsert pattern for tyakushin_rireki. No rownum column or parameter is
        /// involved.
        /// </summary>
        private bool CopyData_tyakushinRireki_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM tyakushin_rireki";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM tyakushin_rireki";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The id column is included only for "55315", or for "54215" with dbver of
                        // 3.4 or more. For example, "54215" with dbver 3.2 inserts four columns
                        // and never reads id from the backup row, while 3.4 inserts five. This
                        // threshold is higher than the 3.0 used by the other version checks.
                        if ((Properties.Settings.Default.svr_copy_sc_port == "55315") || (Properties.Settings.Default.svr_copy_sc_port == "54215" && dbver >= 3.4))
                        {
                            // All five values, id included, are written quoted (mode 1).
                            cmd.CommandText =
                            @"INSERT tyakushin_rireki (
taiou_bi,
tel_no,
jikyoku_tel_no,
youto,
id
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["taiou_bi"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jikyoku_tel_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["youto"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 1) +
@"
)
";
                        }
                        else
                        {
                            // The four-column form never indexes the id column, so a backup table
                            // without it can still be copied on this path.
                            cmd.CommandText =
                            @"INSERT tyakushin_rireki (
taiou_bi,
tel_no,
jikyoku_tel_no,
youto
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["taiou_bi"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["tel_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["jikyoku_tel_no"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["youto"].ToString(), 1) +
@"
)
";

                        }


                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Same delete-and-reinsert pattern for mail_rireki. Each row has eight quoted columns, and
        /// there is no version branch and no parameter.
        /// </summary>
        private bool CopyData_mailRireki_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM mail_rireki";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM mail_rireki";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cmd.CommandText =
                        @"INSERT mail_rireki (
id,
mail_bi,
kbn,
kenmei,
uid,
SX_MailAddr,
RX_MailAddr,
mail_box
) VALUES (
" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["mail_bi"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["kbn"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["kenmei"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["uid"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["SX_MailAddr"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["RX_MailAddr"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["mail_box"].ToString(), 1) +
@"
)
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Same delete-and-reinsert pattern for m_gaisen. id is written unquoted (mode 2), and the
        /// three text columns are quoted.
        /// </summary>
        private bool CopyData_gaisen_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM m_gaisen";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM m_gaisen";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cmd.CommandText =
                        @"INSERT m_gaisen (
id,
gaisen_tel,
daihyou_tel,
youto
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["id"].ToString(), 2) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["gaisen_tel"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["daihyou_tel"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["youto"].ToString(), 1) +
@"
)
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Unlike the other copy methods, this one neither deletes nor inserts. It reads row id
        /// '01' from the backup and issues UPDATEs against row '01' of the current setting table.
        /// Each block runs only when its Properties.Settings flag equals "1", so groups whose flag
        /// is off keep their current values. A missing backup row means nothing is updated, yet the
        /// method still commits and returns true.
        /// </summary>
        private bool CopyData_setting_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM setting WHERE id = '01'";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }


                // Only Rows[0] is read. An UPDATE whose WHERE matches no current row affects
                // nothing and raises no error.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //ポップアップ設定
                    if (Properties.Settings.Default.chk_popup == "1")
                    {
                        // On the "55315" port, or "54215" with dbver of 3 or more,
                        // chk_no_disp_on_fax, Toast_Title and Toast_tuuchi come from the backup
                        // row. The else branch writes fixed values for those three and never
                        // indexes them in the backup row.
                        if ((Properties.Settings.Default.svr_copy_sc_port == "55315") || (Properties.Settings.Default.svr_copy_sc_port == "54215" && dbver >= 3))
                        {
                            // trb_toumeido is written unquoted (mode 2), so an empty value becomes
                            // SQL null. read_setting_from_DB turns that null into 100 when its int
                            // parse fails.
                            cmd.CommandText =
                            @"UPDATE setting SET
popup_disp = " + sql_atai(ds.Tables[0].Rows[0]["popup_disp"].ToString(), 1) +
@",
disp_posi_normal = " + sql_atai(ds.Tables[0].Rows[0]["disp_posi_normal"].ToString(), 1) +
@",
disp_poji_mini = " + sql_atai(ds.Tables[0].Rows[0]["disp_poji_mini"].ToString(), 1) +
@",
popupMini_box_argb = " + sql_atai(ds.Tables[0].Rows[0]["popupMini_box_argb"].ToString(), 1) +
@",
popupMini_back_argb = " + sql_atai(ds.Tables[0].Rows[0]["popupMini_back_argb"].ToString(), 1) +
@",
trb_toumeido = " + sql_atai(ds.Tables[0].Rows[0]["trb_toumeido"].ToString(), 2) +
@",
chk_no_disp_on_fax = " + sql_atai(ds.Tables[0].Rows[0]["chk_no_disp_on_fax"].ToString(), 1) +
@",
Toast_Title = " + sql_atai(ds.Tables[0].Rows[0]["Toast_Title"].ToString(), 1) +
@",
Toast_tuuchi = " + sql_atai(ds.Tables[0].Rows[0]["Toast_tuuchi"].ToString(), 1) +
@"
WHERE id = '01'
";
                            cmd.ExecuteNonQuery();
                        }
                        else
                        {
                            cmd.CommandText =
                            @"UPDATE setting SET
popup_disp = " + sql_atai(ds.Tables[0].Rows[0]["popup_disp"].ToString(), 1) +
@",
disp_posi_normal = " + sql_atai(ds.Tables[0].Rows[0]["disp_posi_normal"].ToString(), 1) +
@",
disp_poji_mini = " + sql_atai(ds.Tables[0].Rows[0]["disp_poji_mini"].ToString(), 1) +
@",
popupMini_box_argb = " + sql_atai(ds.Tables[0].Rows[0]["popupMini_box_argb"].ToString(), 1) +
@",
popupMini_back_argb = " + sql_atai(ds.Tables[0].Rows[0]["popupMini_back_argb"].ToString(), 1) +
@",
trb_toumeido = " + sql_atai(ds.Tables[0].Rows[0]["trb_toumeido"].ToString(), 2) +
@",
chk_no_disp_on_fax = '1',
Toast_Title = 'ひかり電話ＣＴＩ　着信通知',
Toast_tuuchi = '1'
WHERE id = '01'
";
                            cmd.ExecuteNonQuery();
                        }
                    }

                    //着信応答設定
                    if (Properties.Settings.Default.chk_tyakushin == "1")
                    {
                        // The two *_saisei_kaisu values are written unquoted (mode 2). Every other
                        // column in this block is quoted.
                        cmd.CommandText =
                        @"UPDATE setting SET
tyakushin_dousa = " + sql_atai(ds.Tables[0].Rows[0]["tyakushin_dousa"].ToString(), 1) +
@",
tou_mess = " + sql_atai(ds.Tables[0].Rows[0]["tou_mess"].ToString(), 1) +
@",
mitou_mess1 = " + sql_atai(ds.Tables[0].Rows[0]["mitou_mess1"].ToString(), 1) +
@",
mitou_mess2 = " + sql_atai(ds.Tables[0].Rows[0]["mitou_mess2"].ToString(), 1) +
@",
wav_file = " + sql_atai(ds.Tables[0].Rows[0]["wav_file"].ToString(), 1) +
@",
tou_saisei_kaisu = " + sql_atai(ds.Tables[0].Rows[0]["tou_saisei_kaisu"].ToString(), 2) +
@",
mitou_saisei_kaisu = " + sql_atai(ds.Tables[0].Rows[0]["mitou_saisei_kaisu"].ToString(), 2) +
@"
WHERE id = '01'
";
                            cmd.ExecuteNonQuery();
                    }

                    //電話番号Web検索設定
                    if (Properties.Settings.Default.chk_telno_kensaku == "1")
                    {
                        // Fifteen columns, all quoted: five each of chk_web_n, site_n and
                        // url_str_n.
                        cmd.CommandText =
                        @"UPDATE setting SET
chk_web_1 = " + sql_atai(ds.Tables[0].Rows[0]["chk_web_1"].ToString(), 1) +
@",
chk_web_2 = " + sql_atai(ds.Tables[0].Rows[0]["chk_web_2"].ToString(), 1) +
@",
chk_web_3 = " + sql_atai(ds.Tables[0].Rows[0]["chk_web_3"].ToString(), 1) +
@",
chk_web_4 = " + sql_atai(ds.Tables[0].Rows[0]["chk_web_4"].ToString(), 1) +
@",
chk_web_5 = " + sql_atai(ds.Tables[0].Rows[0]["chk_web_5"].ToString(), 1) +
@",
site_1 = " + sql_atai(ds.Tables[0].Rows[0]["site_1"].ToString(), 1) +
@",
site_2 = " + sql_atai(ds.Tables[0].Rows[0]["site_2"].ToString(), 1) +
@",
site_3 = " + sql_atai(ds.Tables[0].Rows[0]["site_3"].ToString(), 1) +
@",
site_4 = " + sql_atai(ds.Tables[0].Rows[0]["site_4"].ToString(), 1) +
@",
site_5 = " + sql_atai(ds.Tables[0].Rows[0]["site_5"].ToString(), 1) +
@",
url_str_1 = " + sql_atai(ds.Tables[0].Rows[0]["url_str_1"].ToString(), 1) +
@",
url_str_2 = " + sql_atai(ds.Tables[0].Rows[0]["url_str_2"].ToString(), 1) +
@",
url_str_3 = " + sql_atai(ds.Tables[0].Rows[0]["url_str_3"].ToString(), 1) +
@",
url_str_4 = " + sql_atai(ds.Tables[0].Rows[0]["url_str_4"].ToString(), 1) +
@",
url_str_5 = " + sql_atai(ds.Tables[0].Rows[0]["url_str_5"].ToString(), 1) +
@"
WHERE id = '01'
";
                            cmd.ExecuteNonQuery();
                    }
                    
                    //メールアカウント設定
                    if (Properties.Settings.Default.chk_mail_account == "1")
                    {
                        // RecvPoring is the only unquoted value in this block. Port columns such
                        // as RecvSvr_Port are written as quoted text.
                        cmd.CommandText =
                        @"UPDATE setting SET
USER_NM = " + sql_atai(ds.Tables[0].Rows[0]["USER_NM"].ToString(), 1) +
@",
Mail = " + sql_atai(ds.Tables[0].Rows[0]["Mail"].ToString(), 1) +
@",
AccountKbn = " + sql_atai(ds.Tables[0].Rows[0]["AccountKbn"].ToString(), 1) +
@",
RecvSvr_Addr = " + sql_atai(ds.Tables[0].Rows[0]["RecvSvr_Addr"].ToString(), 1) +
@",
RecvSvr_Port = " + sql_atai(ds.Tables[0].Rows[0]["RecvSvr_Port"].ToString(), 1) +
@",
SendSvr_Addr = " + sql_atai(ds.Tables[0].Rows[0]["SendSvr_Addr"].ToString(), 1) +
@",
SendSvr_Port = " + sql_atai(ds.Tables[0].Rows[0]["SendSvr_Port"].ToString(), 1) +
@",
RecvSvr_SSL = " + sql_atai(ds.Tables[0].Rows[0]["RecvSvr_SSL"].ToString(), 1) +
@",
SendSvr_SSL = " + sql_atai(ds.Tables[0].Rows[0]["SendSvr_SSL"].ToString(), 1) +
@",
SMTP_Auth_Houshiki = " + sql_atai(ds.Tables[0].Rows[0]["SMTP_Auth_Houshiki"].ToString(), 1) +
@",
AccountNM = " + sql_atai(ds.Tables[0].Rows[0]["AccountNM"].ToString(), 1) +
@",
MPasswd = " + sql_atai(ds.Tables[0].Rows[0]["MPasswd"].ToString(), 1) +
@",
SMTP_Auth = " + sql_atai(ds.Tables[0].Rows[0]["SMTP_Auth"].ToString(), 1) +
@",
IMAP4_AccountNM = " + sql_atai(ds.Tables[0].Rows[0]["IMAP4_AccountNM"].ToString(), 1) +
@",
RecvPoring = " + sql_atai(ds.Tables[0].Rows[0]["RecvPoring"].ToString(), 2) +
@",
RecvPoringFlag = " + sql_atai(ds.Tables[0].Rows[0]["RecvPoringFlag"].ToString(), 1) +
@"
WHERE id = '01'
";
                            cmd.ExecuteNonQuery();
                    }
                    
                    //着信メール通知設定
                    if (Properties.Settings.Default.chk_tyakushin_mail == "1")
                    {
                        // Twelve columns, all written quoted.
                        cmd.CommandText =
                        @"UPDATE setting SET
Tsuuchi1 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi1"].ToString(), 1) +
@",
Tsuuchi2 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi2"].ToString(), 1) +
@",
Tsuuchi3 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi3"].ToString(), 1) +
@",
Tsuuchi_Maddr_1 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi_Maddr_1"].ToString(), 1) +
@",
Tsuuchi_Maddr_2 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi_Maddr_2"].ToString(), 1) +
@",
Tsuuchi_Maddr_3 = " + sql_atai(ds.Tables[0].Rows[0]["Tsuuchi_Maddr_3"].ToString(), 1) +
@",
MojiCode1 = " + sql_atai(ds.Tables[0].Rows[0]["MojiCode1"].ToString(), 1) +
@",
MojiCode2 = " + sql_atai(ds.Tables[0].Rows[0]["MojiCode2"].ToString(), 1) +
@",
MojiCode3 = " + sql_atai(ds.Tables[0].Rows[0]["MojiCode3"].ToString(), 1) +
@",
Mail_Title = " + sql_atai(ds.Tables[0].Rows[0]["Mail_Title"].ToString(), 1) +
@",
Oshirase = " + sql_atai(ds.Tables[0].Rows[0]["Oshirase"].ToString(), 1) +
@",
chk_mail_tsuuchi_houhou = " + sql_atai(ds.Tables[0].Rows[0]["chk_mail_tsuuchi_houhou"].ToString(), 1) +
@"
WHERE id = '01'
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                // A failure in any block also rolls back every earlier UPDATE made in this method.
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Same delete-and-reinsert pattern for M_SOUSHIN_BUNSHO. Ins_Date and Upd_Date use mode 3,
        /// which sql_atai quotes exactly like mode 1.
        /// </summary>
        private bool CopyData_setting_message_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM M_SOUSHIN_BUNSHO";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM M_SOUSHIN_BUNSHO";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cmd.CommandText =
                        @"INSERT M_SOUSHIN_BUNSHO (
BUNSHO_ID,
Kenmei,
Honbun,
Ins_Date,
Upd_Date,
Send_Mode
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["BUNSHO_ID"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Kenmei"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Honbun"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Ins_Date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Upd_Date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Send_Mode"].ToString(), 1) +
@"
)
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Same delete-and-reinsert pattern for M_SOUSHIN_BUNSHO_TOAST, plus a byou column. The
        /// worker calls this only for "55315", or "54215" with dbver of 3 or more.
        /// </summary>
        private bool CopyData_setting_message_toast_from_BackupDB_to_CurrentDB(string db_file_name)
        {
            bool return_b = false;

            string str_User_Document;
            string db_backup_directry;
            //ユーザーフォルダ取得
            str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            db_backup_directry = str_User_Document + @"\Hikari Denwa CTI\db_backup";

            if (!System.IO.File.Exists(db_backup_directry + @"\" + db_file_name))
            {
                return false;
            }

            System.Data.SqlServerCe.SqlCeConnection db_backup = null;
            System.Data.SqlServerCe.SqlCeConnection db = null;

            System.Data.SqlServerCe.SqlCeTransaction ts = null;

            System.Data.SqlServerCe.SqlCeCommand cmd = null;

            //バックアップDBに接続
            db_backup = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + db_backup_directry + @"\" + db_file_name);
            db_backup.Open();

            //現在のDBに接続
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();


            // トランザクションを開始
            ts = db.BeginTransaction();

            // コマンド生成
            cmd = db.CreateCommand();
            cmd.Transaction = ts;

            try
            {
                //バックアップDBから先方がわにあるデータを取得する
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM M_SOUSHIN_BUNSHO_TOAST";
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db_backup))
                {
                    da.Fill(ds);
                }

                //現在のDBのデータを消去し、バックアップDBのデータをインサートする
                cmd.CommandText = "DELETE FROM M_SOUSHIN_BUNSHO_TOAST";
                cmd.ExecuteNonQuery();

                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        cmd.CommandText =
                        @"INSERT M_SOUSHIN_BUNSHO_TOAST (
BUNSHO_ID,
Kenmei,
Honbun,
Ins_Date,
Upd_Date,
Send_Mode,
byou
) VALUES (" + sql_atai(ds.Tables[0].Rows[i]["BUNSHO_ID"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Kenmei"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Honbun"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Ins_Date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Upd_Date"].ToString(), 3) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["Send_Mode"].ToString(), 1) +
@",
" + sql_atai(ds.Tables[0].Rows[i]["byou"].ToString(), 1) +
@"
)
";
                        cmd.ExecuteNonQuery();
                    }
                }

                // コミット
                ts.Commit();

                return_b = true;
            }
            catch (System.Exception error)
            {
                ts.Rollback();

                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return_b = false;
            }
            finally
            {
                if (db != null) { db.Close(); }
                if (db_backup != null) { db_backup.Close(); }
            }


            return return_b;
        }

        /// <summary>
        /// Normalizes both paths with Path.GetFullPath, which resolves "." and ".." segments, then
        /// checks case-insensitively that the result starts with the base folder plus one trailing
        /// separator. Example: base C:\U\D with path C:\U\D\..\x.txt resolves to C:\U\x.txt and
        /// fails. C:\U\D2\x.txt also fails, because the prefix compared is C:\U\D\. The base folder
        /// itself does not count as being under it.
        /// </summary>
        private static bool IsPathUnderFolder(string baseDir, string path)
        {
            // TrimEnd followed by adding exactly one separator makes "C:\U\D" and "C:\U\D\" give
            // the same root.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns a value into an SQL literal for the concatenated INSERT and UPDATE texts. null, an
        /// empty string or whitespace-only text returns the bare word null. A DBNull column also
        /// lands here, because its ToString() is empty. Mode 2 returns the text unchanged, e.g.
        /// "12" becomes 12. Modes 1 and 3 and the default case wrap the text in single quotes with
        /// each quote doubled.
        /// </summary>
        private string sql_atai(object atai, int mode)
        {
            string tmp_sr = "";

            // The whitespace test uses TrimEnd, so "   " becomes null while " a" keeps its leading
            // space inside the quoted literal.
            if (atai == null || string.IsNullOrEmpty(atai.ToString()) || atai.ToString().TrimEnd().Length == 0)
            {
                return "null";
            }

            switch (mode)
            {
                case 1:
                    tmp_sr = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                case 2:
                    tmp_sr = atai.ToString();
                    break;
                case 3:
                    tmp_sr = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                case 4:
                    DateTime chg_date = DateTime.Parse(atai.ToString());
                    tmp_sr = "'" + chg_date.ToShortDateString() + "'";
                    break;
                default:
                    tmp_sr = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;

            }
            return tmp_sr;

        }



        private void WCF_Connect_Load(object sender, EventArgs e)
        {
            // Clearing endStatus here means it reads false at every load, whatever a previous
            // value was.
            endStatus = false;
            this.Focus();
        }

        //バックグランド処理で読み取り実行
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The whole run sits in one try. An exception from the WCF calls, the path arithmetic,
            // file IO, connection opening in the copy methods or a null list ends in the catch
            // below, which picks a message and closes the form with endStatus false. The worker
            // runs off the UI thread, so label, progress bar and Close calls all go through
            // Invoke.
            try
            {
                this.Invoke((Action)(() =>
                {
                    label1.Text = "CTIサーバーからファイルをコピーしています。";
                }));

                // An empty server address stops the run here. The message is shown and the method
                // returns without closing the dialog and without changing endStatus.
                if (string.IsNullOrEmpty(Properties.Settings.Default.svr_copy_ip_addr))
                {
                    Logs_MessageBox.Show("CTIサーバーアドレスが設定されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // カーソルを待機状態にする
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;


                string addrFileManagerService = "";

                if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                {
                    addrFileManagerService = "http://" + Properties.Settings.Default.svr_copy_ip_addr + ":" + Properties.Settings.Default.svr_copy_sc_port + "/SmartConnectService_FAX_Library.SmartConnectService_FAXLibrary";
                }
                else
                {
                    addrFileManagerService = "http://" + Properties.Settings.Default.svr_copy_ip_addr + ":" + Properties.Settings.Default.svr_copy_sc_port + "/nsFileManagerServiceLibrary.FileManagerServiceLibrary";
                }

                var serverAddress = new EndpointAddress(addrFileManagerService);
                // MaxReceivedMessageSize is raised to int.MaxValue so large files are not rejected
                // by the default limit of 65536 bytes. SendTimeout is ten minutes. Streamed mode
                // lets GetStream return a stream that DownloadFileTo reads chunk by chunk.
                var myBinding = new BasicHttpBinding();

                //最大メッセージ受信サイズを最大にする
                myBinding.MaxReceivedMessageSize = int.MaxValue;
                //サーバーとの通信のタイムアウト
                myBinding.SendTimeout = TimeSpan.Parse("0:10:00");
                myBinding.TransferMode = TransferMode.Streamed;

                // Both channel types are created on the same binding and address. Creating a
                // channel does not contact the server, and only the one matching the port setting
                // is ever called.
                SmartConnectServiceReference.ISmartConnectService_FAXLibraryChannel fax_client = ChannelFactory<SmartConnectServiceReference.ISmartConnectService_FAXLibraryChannel>.CreateChannel(myBinding, serverAddress);

                FileManagerServiceReference.IFileManagerServiceLibraryChannel file_manager_client = ChannelFactory<FileManagerServiceReference.IFileManagerServiceLibraryChannel>.CreateChannel(myBinding, serverAddress);

                string svr_my_document = "";

                // GetItem().MyDocument gives the server's documents path, and every path passed to
                // GetStream below is built on it.
                if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                {
                    svr_my_document = fax_client.GetItem().MyDocument;
                }
                else
                {
                    svr_my_document = file_manager_client.GetItem().MyDocument;
                }

                //サーバー(既存DB or 払出用DB)上のファイル情報を取得
                string receive_data = ((Main)this.Owner).fps.receive_jsondata;
                // receive_jsondata is parsed here as the server file list, whose rows need path,
                // upd_date, length, cre_date and acc_date columns. An empty value or an empty list
                // skips both download and deletion and goes straight to the import.
                if (!(string.IsNullOrEmpty(receive_data)))
                {
                    System.Data.DataTable svr_dt = JSON_to_DataTable(receive_data);
                    if (svr_dt.Rows.Count > 0)
                    {
                        //今現在のユーザーフォルダを基準にCTI_FOLDERを生成
                        string str_User_Document = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);


                        //クライアントの現在ファイルを調べて、DBに無いものはローカルから削除する
                        // サーバーの一覧と同じく、DBバージョンが3.0未満のサーバーからはメールフォルダを除く
                        System.Data.DataTable current_dt = get_File_Ichiran(str_User_Document + @"\Hikari Denwa CTI",
                            ((Properties.Settings.Default.svr_copy_sc_port == "55315") || (dbver >= 3)) ? "[CHK_CTI_FOLDER_ALL]" : "[CHK_CTI_FOLDER]");


                        // Maximum is Count − 1 and the loop sets Value to i, so 5 rows give
                        // Maximum 4 and values 0 through 4. One row gives Maximum and Value both
                        // 0.
                        this.Invoke((Action)(() =>
                        {
                            //プログレスバーを既存DBのレコード数で表示
                            progressBar1.Maximum = svr_dt.Rows.Count - 1;
                            progressBar1.Minimum = 0;
                        }));

                        //必要なファイルのダウンロード処理
                        for (int i = 0; i < svr_dt.Rows.Count; i++)
                        {
                            // The next line keeps the listed path from the first marker segment
                            // that IndexOf searches for and puts the server's MyDocument in front.
                            // If the marker is absent, IndexOf gives −1 and Substring throws
                            // ArgumentOutOfRangeException, which the catch's StartIndex branch
                            // tests for.
                            string copy_path = svr_dt.Rows[i]["path"].ToString();
                            //サーバー上のUserドキュメントフォルダのパスをファイル情報から削除する
                            copy_path = svr_my_document + copy_path.Substring(copy_path.IndexOf(@"\Hikari"));

                            // Thumbs.db files anywhere in the path are never downloaded.
                            if (copy_path.IndexOf("Thumbs.db") < 0)
                            {
                                // Files under fax\Inbox, fax\SentItems, m2f\INBOX, m2f\fax, mail2
                                // and mail3 are neither downloaded here nor removed by the
                                // deletion loop. The plain mail folder is not in this list. The
                                // checks are case-sensitive, so "\FAX\Inbox\" would not match.
                                if ((copy_path.IndexOf(@"\fax\Inbox\") < 0) && (copy_path.IndexOf(@"\fax\SentItems\") < 0) && (copy_path.IndexOf(@"\m2f\INBOX\") < 0) && (copy_path.IndexOf(@"\m2f\fax\") < 0) && (copy_path.IndexOf(@"\mail2\") < 0) && (copy_path.IndexOf(@"\mail3\") < 0))
                                {
                                    bool copy_flag = true;

                                    string str_path = "";
                                    // The "55315" branch cuts the path at a different folder name
                                    // than the other branch. In both branches the remainder is
                                    // appended to the local CTI folder. Replace removes every
                                    // occurrence of that name in the remaining text, not only the
                                    // leading one.
                                    if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                                    {
                                        str_path = str_User_Document + @"\Hikari Denwa CTI" + copy_path.Substring(copy_path.IndexOf("Hikari FAX Denwa CTI")).Replace("Hikari FAX Denwa CTI", "");
                                    }
                                    else
                                    {
                                        str_path = str_User_Document + @"\Hikari Denwa CTI" + copy_path.Substring(copy_path.IndexOf("Hikari Denwa CTI")).Replace("Hikari Denwa CTI", "");
                                    }

                                    //CTI_FOLDERの外を指すパスはコピーしない
                                    if (!IsPathUnderFolder(str_User_Document + @"\Hikari Denwa CTI", str_path))
                                    {
                                        // A path that resolves outside the local CTI folder, e.g.
                                        // one with ..\.. segments, is neither downloaded nor given
                                        // timestamps.
                                        copy_flag = false;
                                    }
                                    else if (File.Exists(str_path))
                                    {
                                        // An existing local file is skipped when its last-write
                                        // time equals upd_date and its length equals the list's
                                        // length text, e.g. "2048" against 2048. A difference in
                                        // either forces a fresh download. Since timestamps are
                                        // copied after every download, an unchanged file matches
                                        // on the next run.
                                        FileInfo f = new FileInfo(str_path);
                                        if ((File.GetLastWriteTime(str_path) == DateTime.Parse(svr_dt.Rows[i]["upd_date"].ToString())) &&
                                            (svr_dt.Rows[i]["length"].ToString() == f.Length.ToString())
                                            )
                                        {
                                            copy_flag = false;
                                        }
                                    }
                                    if (copy_flag)
                                    {
                                        //ローカルにコピーする
                                        if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                                        {
                                            // The using block disposes the stream from GetStream
                                            // even when DownloadFileTo throws.
                                            using (System.IO.Stream fileStream = fax_client.GetStream(copy_path))
                                            {
                                                DownloadFileTo(fileStream, str_path);
                                                fileStream.Close();
                                                fileStream.Dispose();
                                            }
                                        }
                                        else
                                        {
                                            using (System.IO.Stream fileStream = file_manager_client.GetStream(copy_path))
                                            {
                                                DownloadFileTo(fileStream, str_path);
                                                fileStream.Close();
                                                fileStream.Dispose();
                                            }
                                        }

                                        // The list's timestamps are applied after DownloadFileTo
                                        // has closed the file, so the next run's upd_date and
                                        // length check finds a match. DateTime.Parse reads them
                                        // with the current culture.
                                        File.SetCreationTime(str_path, DateTime.Parse(svr_dt.Rows[i]["cre_date"].ToString()));
                                        File.SetLastWriteTime(str_path, DateTime.Parse(svr_dt.Rows[i]["upd_date"].ToString()));
                                        File.SetLastAccessTime(str_path, DateTime.Parse(svr_dt.Rows[i]["acc_date"].ToString()));
                                    }

                                }
                            }
                            this.Invoke((Action)(() =>
                            {
                            progressBar1.Value = i;
                            }));
                        }

                        //ファイル削除処理
                        for (int i = 0; i < current_dt.Rows.Count; i++)
                        {
                            // current_dt was built before the downloads, so files fetched in this
                            // run are never removal candidates. A listed local file is deleted
                            // when no server path ends with its tail, measured from the CTI folder
                            // name onward.
                            string str_path = current_dt.Rows[i]["path"].ToString();
                            if (str_path.IndexOf("Thumbs.db") >= 0) { continue; }
                            // The same folders excluded from downloading are kept here regardless
                            // of the server list. In "[CHK_CTI_FOLDER]" mode the mail folder is
                            // also kept, because get_File_Ichiran never listed it.
                            if ((str_path.IndexOf(@"\fax\Inbox\") < 0) && (str_path.IndexOf(@"\fax\SentItems\") < 0) && (str_path.IndexOf(@"\m2f\INBOX\") < 0) && (str_path.IndexOf(@"\m2f\fax\") < 0) && (str_path.IndexOf(@"\mail2\") < 0) && (str_path.IndexOf(@"\mail3\") < 0))
                            {
                                string str_path_chk = "";
                                if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                                {
                                    // For "55315" the local folder name is replaced by the name
                                    // searched for on the server side, so the tail can match
                                    // server paths. Otherwise the local name is kept as it is.
                                    str_path_chk = @"\Hikari FAX Denwa CTI" + str_path.Substring(str_path.IndexOf("Hikari Denwa CTI")).Replace("Hikari Denwa CTI", "");
                                }
                                else
                                {
                                    str_path_chk = @"\Hikari Denwa CTI" + str_path.Substring(str_path.IndexOf("Hikari Denwa CTI")).Replace("Hikari Denwa CTI", "");
                                }

                                //存在するかを確認する
                                // サーバーのパスの末尾と比べる（ワイルドカード・角かっこは [] で囲んで文字として扱う）
                                DataRow[] svr_rows = svr_dt.Select( @"path like '%" + Regex.Replace(str_path_chk.Replace("'", "''"), @"[\[\]\*%]", "[$0]") + @"'");

                                if (svr_rows.Length == 0)
                                {
                                    // File.Exists is checked again because the list was gathered
                                    // earlier. A file that is already gone is simply skipped.
                                    if (File.Exists(str_path))
                                    {
                                        //ファイルを削除する
                                        File.Delete(str_path);
                                    }
                                }

                            }
                        }
                    }
                }


                // Both channels are closed once the file phase ends. An exception earlier skips
                // these calls and goes straight to the catch.
                fax_client.Close();
                file_manager_client.Close();


                this.Invoke((Action)(() =>
                {
                    label1.Text = "コピーしたファイルから必要なデータをインポートしています。";
                    // Value jumps to Maximum to show the file phase as done, even when the list
                    // was empty and Maximum was never set.
                    progressBar1.Value = progressBar1.Maximum;
                }));

                string db_backup_file = "";

                // The backup database name depends only on the port setting. Every copy method
                // looks for this file in the db_backup folder under the local CTI folder.
                if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                {
                    db_backup_file = @"hd_fax_cti.sdf";
                }
                else
                {
                    db_backup_file = @"hd_cti.sdf";
                }


                // 取り込みに失敗したテーブルがあれば、設定は読み込まずに失敗とする
                bool copy_ok = true;

                //db_backup.sdfからデータをコピー  //kokyaku m_kokyaku
                copy_ok &= CopyData_kokyaku_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //taiou_rireki 対応履歴情報
                copy_ok &= CopyData_taiou_rireki_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //m_status 対応履歴状態
                copy_ok &= CopyData_status_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //tyakushin_rireki  着信履歴情報
                copy_ok &= CopyData_tyakushinRireki_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //mail_rireki メールトレイ　送受信履歴情報
                copy_ok &= CopyData_mailRireki_from_BackupDB_to_CurrentDB(db_backup_file);

                ///--設定系
                //db_backup.sdfからデータをコピー  //setting
                copy_ok &= CopyData_setting_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //M_SOUSHIN_BUNSHO  メール　送信文章テンプレート
                copy_ok &= CopyData_setting_message_from_BackupDB_to_CurrentDB(db_backup_file);

                //db_backup.sdfからデータをコピー  //m_gaisen
                copy_ok &= CopyData_gaisen_from_BackupDB_to_CurrentDB(db_backup_file);


                // &= on bool does not short-circuit, so every table import above runs even after
                // one fails. Each import commits its own transaction, so a failure can leave
                // earlier tables already replaced. The toast template copy runs only for "55315",
                // or "54215" with dbver of 3 or more.
                if ((Properties.Settings.Default.svr_copy_sc_port == "55315") || ((Properties.Settings.Default.svr_copy_sc_port == "54215") && (dbver >= 3)))
                {
                    //db_backup.sdfからデータをコピー  //M_SOUSHIN_BUNSHO_TOAST  Toast 通知　送信文章テンプレート
                    copy_ok &= CopyData_setting_message_toast_from_BackupDB_to_CurrentDB(db_backup_file);
                }

                // 設定ファイルに読み込み（一部）
                if (!copy_ok || !read_setting_from_DB())
                {
                    // || short-circuits, so read_setting_from_DB runs only when every table
                    // copied. On failure the cursor is reset and the dialog closed through Invoke,
                    // with endStatus still false.
                    Logs_MessageBox.Show("CTIサーバーからのデータコピー処理に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // カーソルを待機からもとに戻す
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    this.Invoke((Action)(() =>
                    {
                        this.Close();
                    }));
                    return;
                }

                // カーソルを待機からもとに戻す
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Set before Close is invoked, so the value is already true by the time the form
                // closes.
                endStatus = true;

                this.Invoke((Action)(() =>
                {
                    this.Close();
                }));
            }
            catch (Exception err)
            {
                //EndpointNotFoundException の検知
                if ((err.Message.IndexOf(@"メッセージを受信できる") >= 0) && (err.Message.IndexOf(@"でリッスンしているエンドポイントがありませんでした") >= 0) &&  (err.Message.IndexOf(@"アドレスまたは SOAP アクションが正しくない場合に発生します") >= 0))
                {
                    // This branch and the next two identify WCF failures by fragments of Japanese
                    // message text rather than by exception type. A message in another language
                    // falls through to the last branch, which shows err.Message. Within each
                    // branch the wording is chosen by the port setting.
                    if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                    {
                        Logs_MessageBox.Show("ひかりFAX電話CTIスマートコネクトがインストールされていないか、\r\n" +
                            "サービスが開始されていないため、サーバー間コピー処理は完了できませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトがインストールされていないか、\r\n" +
                            "サービスが開始されていないため、サーバー間コピー処理は完了できませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                //ContractFilterのエラー検知
                else if ((err.Message.IndexOf("EndpointDispatcher で ContractFilter が一致していないため") >= 0) && (err.Message.IndexOf("受信側で処理できません。この原因としては、") >= 0) && (err.Message.IndexOf("送信側と受信側に同じコントラクトおよび") >= 0))
                {
                    if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                    {
                        Logs_MessageBox.Show("CTIサーバーのひかりFAX電話CTIスマートコネクトが古いバージョンです。\r\n新しいバージョンに更新してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Logs_MessageBox.Show("CTIサーバーのひかり電話ＣＴＩスマートコネクトが古いバージョンです。\r\n新しいバージョンに更新してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                //"要求チャネルはタイムアウトでした" 検知
                else if ((err.Message.IndexOf(@"要求チャネルは") >= 0) && (err.Message.IndexOf(@"タイムアウト") >= 0) && (err.Message.IndexOf(@"Binding") >= 0))
                {
                    if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                    {
                        Logs_MessageBox.Show("ひかりFAX電話CTIスマートコネクトによる通信がタイムアウトしました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトによる通信がタイムアウトしました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else if (err.Message.IndexOf("StartIndex の値を 0 より小さくすることはできません。") >= 0)
                {
                    // Reached for the ArgumentOutOfRangeException text that a negative start index
                    // produces, as with the Substring calls above when IndexOf finds nothing. The
                    // message shown depends on the port setting.
                    if (Properties.Settings.Default.svr_copy_sc_port == "55315")
                    {
                        Logs_MessageBox.Show("ひかり電話ＣＴＩのCTIサーバーに接続しようとして拒否されました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Logs_MessageBox.Show("ひかりFAX電話CTIのCTIサーバーに接続しようとして拒否されました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Any other failure, including an error opening a database in a copy method,
                    // shows the raw exception text.
                    Logs_MessageBox.Show(err.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // カーソルを待機からもとに戻す
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                // Every catch path ends here, closing the dialog on the UI thread with endStatus
                // left false.
                this.Invoke((Action)(() =>
                {
                    this.Close();
                }));
            }
        }

        //クライアントの設定情報をセットする
        private bool read_setting_from_DB()
        {
            // Loads row '01' of the current setting table, which the setting copy has just
            // updated, into Properties.Settings.Default for each group whose flag is "1", then
            // saves. The connection opens before the try, so an open failure is thrown to the
            // worker's catch. Inside the try, a missing row makes Rows[0] throw; that error is
            // shown and false is returned.
            bool return_b = false;

            System.Data.SqlServerCe.SqlCeConnection db = null;
            db = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            db.Open();
            try
            {
                System.Data.DataSet ds = new DataSet();
                string selectQuery = "SELECT * FROM setting WHERE id = '01'";

                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(selectQuery, db))
                {
                    da.Fill(ds);
                }

                //ポップアップ設定
                if (Properties.Settings.Default.chk_popup == "1")
                {
                    Properties.Settings.Default.popup_disp = ds.Tables[0].Rows[0]["popup_disp"].ToString();
                    Properties.Settings.Default.disp_posi_normal = ds.Tables[0].Rows[0]["disp_posi_normal"].ToString();
                    Properties.Settings.Default.disp_poji_mini = ds.Tables[0].Rows[0]["disp_poji_mini"].ToString();
                    Properties.Settings.Default.chk_no_disp_on_fax = ds.Tables[0].Rows[0]["chk_no_disp_on_fax"].ToString();

                    Properties.Settings.Default.Toast_Title = ds.Tables[0].Rows[0]["Toast_Title"].ToString();
                    Properties.Settings.Default.Toast_tuuchi = ds.Tables[0].Rows[0]["Toast_tuuchi"].ToString();

                    //型取得[20171219]
                    int trb_toumeido;
                    // trb_toumeido is the only value parsed. Non-numeric or empty text falls back
                    // to 100, and a NULL column gives empty text.
                    if ( int.TryParse(ds.Tables[0].Rows[0]["trb_toumeido"].ToString(), out trb_toumeido) )
                    {
                        Properties.Settings.Default.trb_toumeido = trb_toumeido;
                    } else
                    {
                        //取得できない時は、とりあえずデフォルト値は１００(不透明)を設定する。
                        Properties.Settings.Default.trb_toumeido = 100;
                    }


                    Properties.Settings.Default.popupMini_box_argb = ds.Tables[0].Rows[0]["popupMini_box_argb"].ToString();
                    Properties.Settings.Default.popupMini_back_argb = ds.Tables[0].Rows[0]["popupMini_back_argb"].ToString();
                }
                                        
                //着信応答設定
                if (Properties.Settings.Default.chk_tyakushin == "1")
                {
                    Properties.Settings.Default.tyakushin_dousa = ds.Tables[0].Rows[0]["tyakushin_dousa"].ToString();
                    Properties.Settings.Default.tou_mess = ds.Tables[0].Rows[0]["tou_mess"].ToString();
                    Properties.Settings.Default.mitou_mess1 = ds.Tables[0].Rows[0]["mitou_mess1"].ToString();
                    Properties.Settings.Default.mitou_mess2 = ds.Tables[0].Rows[0]["mitou_mess2"].ToString();
                    Properties.Settings.Default.wav_file = ds.Tables[0].Rows[0]["wav_file"].ToString();
                    Properties.Settings.Default.tou_saisei_kaisu = ds.Tables[0].Rows[0]["tou_saisei_kaisu"].ToString();
                    Properties.Settings.Default.mitou_saisei_kaisu = ds.Tables[0].Rows[0]["mitou_saisei_kaisu"].ToString();
                }
                                                    
                //電話番号Web検索設定
                if (Properties.Settings.Default.chk_telno_kensaku == "1")
                {
                    Properties.Settings.Default.chk_web_1 = ds.Tables[0].Rows[0]["chk_web_1"].ToString();
                    Properties.Settings.Default.chk_web_2 = ds.Tables[0].Rows[0]["chk_web_2"].ToString();
                    Properties.Settings.Default.chk_web_3 = ds.Tables[0].Rows[0]["chk_web_3"].ToString();
                    Properties.Settings.Default.chk_web_4 = ds.Tables[0].Rows[0]["chk_web_4"].ToString();
                    Properties.Settings.Default.chk_web_5 = ds.Tables[0].Rows[0]["chk_web_5"].ToString();
                    Properties.Settings.Default.site_1 = ds.Tables[0].Rows[0]["site_1"].ToString();
                    Properties.Settings.Default.site_2 = ds.Tables[0].Rows[0]["site_2"].ToString();
                    Properties.Settings.Default.site_3 = ds.Tables[0].Rows[0]["site_3"].ToString();
                    Properties.Settings.Default.site_4 = ds.Tables[0].Rows[0]["site_4"].ToString();
                    Properties.Settings.Default.site_5 = ds.Tables[0].Rows[0]["site_5"].ToString();
                    Properties.Settings.Default.url_str_1 = ds.Tables[0].Rows[0]["url_str_1"].ToString();
                    Properties.Settings.Default.url_str_2 = ds.Tables[0].Rows[0]["url_str_2"].ToString();
                    Properties.Settings.Default.url_str_3 = ds.Tables[0].Rows[0]["url_str_3"].ToString();
                    Properties.Settings.Default.url_str_4 = ds.Tables[0].Rows[0]["url_str_4"].ToString();
                    Properties.Settings.Default.url_str_5 = ds.Tables[0].Rows[0]["url_str_5"].ToString();
                }
                                                    
                //メールアカウント設定
                if (Properties.Settings.Default.chk_mail_account == "1")
                {
                    Properties.Settings.Default.USER_NM = ds.Tables[0].Rows[0]["USER_NM"].ToString();
                    Properties.Settings.Default.Mail = ds.Tables[0].Rows[0]["Mail"].ToString();
                    Properties.Settings.Default.AccountKbn = ds.Tables[0].Rows[0]["AccountKbn"].ToString();
                    Properties.Settings.Default.RecvSvr_Addr = ds.Tables[0].Rows[0]["RecvSvr_Addr"].ToString();
                    Properties.Settings.Default.RecvSvr_Port = ds.Tables[0].Rows[0]["RecvSvr_Port"].ToString();
                    Properties.Settings.Default.SendSvr_Addr = ds.Tables[0].Rows[0]["SendSvr_Addr"].ToString();
                    Properties.Settings.Default.SendSvr_Port = ds.Tables[0].Rows[0]["SendSvr_Port"].ToString();
                    Properties.Settings.Default.RecvSvr_SSL = ds.Tables[0].Rows[0]["RecvSvr_SSL"].ToString();
                    Properties.Settings.Default.SendSvr_SSL = ds.Tables[0].Rows[0]["SendSvr_SSL"].ToString();
                    Properties.Settings.Default.SMTP_Auth_Houshiki = ds.Tables[0].Rows[0]["SMTP_Auth_Houshiki"].ToString();
                    Properties.Settings.Default.AccountNM = ds.Tables[0].Rows[0]["AccountNM"].ToString();
                    Properties.Settings.Default.MPasswd = ds.Tables[0].Rows[0]["MPasswd"].ToString();
                    Properties.Settings.Default.SMTP_Auth = ds.Tables[0].Rows[0]["SMTP_Auth"].ToString();
                    Properties.Settings.Default.IMAP4_AccountNM = ds.Tables[0].Rows[0]["IMAP4_AccountNM"].ToString();
                    // The settings Recv_Poring and Recv_Poring_Flag are filled from the columns
                    // RecvPoring and RecvPoringFlag, whose names differ.
                    Properties.Settings.Default.Recv_Poring = ds.Tables[0].Rows[0]["RecvPoring"].ToString();

                    // The flag becomes "ON" only when the column text is exactly "1". For example,
                    // "0", an empty value and " 1" all give "OFF".
                    if (ds.Tables[0].Rows[0]["RecvPoringFlag"].ToString() == "1")
                    {
                        Properties.Settings.Default.Recv_Poring_Flag = "ON";
                    }
                    else
                    {
                        Properties.Settings.Default.Recv_Poring_Flag = "OFF";
                    }
                }

                //着信メール通知設定
                if (Properties.Settings.Default.chk_tyakushin_mail == "1")
                {
                    Properties.Settings.Default.Tsuuchi1 = ds.Tables[0].Rows[0]["Tsuuchi1"].ToString();
                    Properties.Settings.Default.Tsuuchi2 = ds.Tables[0].Rows[0]["Tsuuchi2"].ToString();
                    Properties.Settings.Default.Tsuuchi3 = ds.Tables[0].Rows[0]["Tsuuchi3"].ToString();
                    Properties.Settings.Default.Tsuuchi_Maddr_1 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_1"].ToString();
                    Properties.Settings.Default.Tsuuchi_Maddr_2 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_2"].ToString();
                    Properties.Settings.Default.Tsuuchi_Maddr_3 = ds.Tables[0].Rows[0]["Tsuuchi_Maddr_3"].ToString();
                    Properties.Settings.Default.MojiCode1 = ds.Tables[0].Rows[0]["MojiCode1"].ToString();
                    Properties.Settings.Default.MojiCode2 = ds.Tables[0].Rows[0]["MojiCode2"].ToString();
                    Properties.Settings.Default.MojiCode3 = ds.Tables[0].Rows[0]["MojiCode3"].ToString();
                    Properties.Settings.Default.Mail_Title = ds.Tables[0].Rows[0]["Mail_Title"].ToString();
                    Properties.Settings.Default.Oshirase = ds.Tables[0].Rows[0]["Oshirase"].ToString();
                    Properties.Settings.Default.chk_mail_tsuuchi_houhou = ds.Tables[0].Rows[0]["chk_mail_tsuuchi_houhou"].ToString();                   

            }


            
                // Save runs whichever flags are set. It persists the values assigned above along
                // with any other pending changes on the settings object.
                Properties.Settings.Default.Save();

                return_b = true;
            }
            catch (System.Exception error)
            {
                Logs_MessageBox.Show(error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return_b = false;
            }
            finally
            {
                // The connection is closed on both success and failure.
                db.Close();
            }
            

            return return_b;
        }

    }

}
