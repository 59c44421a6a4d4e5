/*
 * Runs a four-step wizard that backs up, restores or initializes the application's local SQL
 * Server Compact database file. The page field selects which of four stacked panels is visible.
 * btn_next_Click and btn_prev_Click move it along a path set by the checked radio button: backup
 * goes 1, 2, 4; restore goes 1, 2, 3, 4; initialization goes 1, 4. Backup copies the database file
 * at once. Restore and initialization only save a pending flag, and for restore the chosen path
 * and connection values, to user Settings. On closing, the form sets DialogResult.Yes when a
 * restore or initialization was confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using MailKit.Net.Smtp;
using MimeKit;
using System.IO;
using GhostscriptSharp;
using Hikari_Denwa_CTI.Properties;
using System.ServiceModel;
using MailKit;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    public class Wizrad_DB : Form
    {
        private Button btn_prev;
        private Button btn_next;
        private Button btn_close;
        private Panel pan_1;
        private RadioButton rbtn_restore;
        private RadioButton rbtn_backup;
        private Label label2;
        private Panel pan_2;
        private Button btn_sansyou;
        private TextBox txt_file_path;
        private Label lbl_fname;
        private Panel pan_4;
        private TextBox txt_syorijyokyou;
        private Label label3;
        private RadioButton rbtn_syokika;
        private Panel pan_3;
        private Label label1;
        private Label label61;
        private TextBox txt_inner_number;
        private TextBox txt_sip_svr_addr;
        private Label label38;
        internal ComboBox cmb_dijest_ninsyou;
        private Label lbl_user_id;
        private TextBox txt_user_id;
        private Label label4;
        private Label lbl_passwd;
        private Label label5;
        private TextBox txt_port;
        private TextBox txt_passwd;
        /// <summary>
        /// Current wizard step. Steps 1 to 4 map to pan_1 to pan_4, and both navigation handlers
        /// read and change it.
        /// </summary>
        private int page = 1;
        private IContainer components = null;

        public Wizrad_DB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Next starts disabled because no radio button is checked yet. The CheckedChanged handlers
        /// enable it once an operation is chosen.
        /// </summary>
        private void Wizrad_DB_Load(object sender, EventArgs e)
        {
            pan_1.Visible = true;
            pan_2.Visible = false;
            pan_3.Visible = false;
            pan_4.Visible = false;
            btn_prev.Enabled = false;
            btn_next.Enabled = false;
            btn_next.Focus();
        }

        private void btn_next_Click(object sender, EventArgs e)
        {
            //ページ
            if (page == 1 & rbtn_syokika.Checked)
            {
                // Initialization needs neither a file nor connection settings, so it jumps
                // straight from page 1 to the confirmation page 4.
                page += 3;
            }
            else if (page == 2 & rbtn_backup.Checked)
            {
                // Backup has no use for the connection-settings page, so it goes from page 2
                // directly to page 4.
                page += 2;
            }
            else
            {
                page += 1;
            }

            if (page == 2)
            {
                if (rbtn_backup.Checked)
                {
                    lbl_fname.Text = "内部データベースのバックアップファイル名を指定してください。";
                }
                else if (rbtn_restore.Checked)
                {
                    lbl_fname.Text = "リストアする内部データベースのバックアップファイルを指定して下さい。";
                }
                pan_1.Visible = false;
                pan_2.Visible = true;
                pan_3.Visible = false;
                pan_4.Visible = false;
                btn_prev.Enabled = true;
                // Next is enabled only if a path is already present, as when returning to this
                // page. Otherwise txt_file_path_TextChanged enables it after a file is picked.
                if (string.IsNullOrEmpty(txt_file_path.Text))
                {
                    btn_next.Enabled = false;
                }
                else
                {
                    btn_next.Enabled = true;
                }
            }
            else if (page == 3)
            {
                pan_1.Visible = false;
                pan_2.Visible = false;
                pan_3.Visible = true;
                pan_4.Visible = false;
                btn_prev.Enabled = true;
                btn_next.Enabled = true;
                // Page 3 pre-fills the connection fields from the chosen backup file so the user
                // can edit them before restoring. On failure the error has already been shown and
                // the handler stops here.
                if (!read_setting_from_DB())
                {
                    return;
                }
            }
            else if (page == 4)
            {
                pan_1.Visible = false;
                pan_2.Visible = false;
                pan_3.Visible = false;
                pan_4.Visible = true;
                btn_prev.Enabled = true;
                // Next is disabled on the last page, so page never advances past 4 through this
                // button.
                btn_next.Enabled = false;

                if (rbtn_backup.Checked)
                {
                    const string msg = "内部データベースをバックアップしますか？";
                    // If the user cancels here, page 4 stays shown with an empty result box and
                    // Back enabled, so they can go back or close.
                    if (Logs_MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        exec_backup();
                        // The close button's caption doubles as a marker that
                        // Wizrad_DB_FormClosing checks to decide the dialog result.
                        btn_close.Text = "完了";
                        btn_prev.Enabled = false;
                    }
                }
                else if (rbtn_restore.Checked)
                {
                    const string msg = "内部データベースをリストアしますか？";
                    if (Logs_MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        exec_restore();
                        btn_close.Text = "再起動";
                        btn_prev.Enabled = false;
                    }
                }
                else if (rbtn_syokika.Checked)
                {
                    const string msg = "内部データベースを初期化しますか？";
                    if (Logs_MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        exec_syokika();
                        btn_close.Text = "再起動";
                        btn_prev.Enabled = false;
                    }
                }
            }
            else
            {
                // A page value outside 2 to 4 is clamped back to 4 and the panels are left as they
                // are.
                page = 4;
            }
        }

        /// <summary>
        /// Mirrors the forward jumps so Back retraces the same path. From page 4, initialization
        /// returns to 1, backup to 2 and restore to 3.
        /// </summary>
        private void btn_prev_Click(object sender, EventArgs e)
        {
            //ページ
            if (page == 4 & rbtn_syokika.Checked)
            {
                page -= 3;
            }
            else if (page == 4 & rbtn_backup.Checked)
            {
                page -= 2;
            }
            else
            {
                page -= 1;
            }

            if (page == 1)
            {
                pan_1.Visible = true;
                pan_2.Visible = false;
                pan_3.Visible = false;
                pan_4.Visible = false;
                btn_prev.Enabled = false;
                btn_next.Enabled = true;
            }
            else if (page == 2)
            {
                pan_1.Visible = false;
                pan_2.Visible = true;
                pan_3.Visible = false;
                pan_4.Visible = false;
                btn_prev.Enabled = true;
                // Reaching page 2 by going back means a path was already accepted, so Next is
                // enabled without rechecking the text box.
                btn_next.Enabled = true;
            }
            else if (page == 3)
            {
                pan_1.Visible = false;
                pan_2.Visible = false;
                pan_3.Visible = true;
                pan_4.Visible = false;
                btn_prev.Enabled = true;
                btn_next.Enabled = true;
            }
            else
            {
                // A page value below 1 is clamped back to 1 and the panels are left unchanged.
                page = 1;
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Changing the operation clears the path and the connection fields so values picked for
        /// one operation are not carried into another. CheckedChanged fires on both the radio
        /// button being unchecked and the one being checked. Clearing txt_file_path raises its
        /// TextChanged handler, which ignores empty text.
        /// </summary>
        private void rbtn_backup_CheckedChanged(object sender, EventArgs e)
        {
            btn_next.Enabled = true;
            txt_file_path.Text = "";
            txt_sip_svr_addr.Text = "";
            cmb_dijest_ninsyou.Text = "";
            txt_user_id.Text = "";
            txt_passwd.Text = "";
            txt_inner_number.Text = "";
            txt_port.Text = "";
        }

        private void rbtn_restore_CheckedChanged(object sender, EventArgs e)
        {
            btn_next.Enabled = true;
            txt_file_path.Text = "";
            txt_sip_svr_addr.Text = "";
            cmb_dijest_ninsyou.Text = "";
            txt_user_id.Text = "";
            txt_passwd.Text = "";
            txt_inner_number.Text = "";
            txt_port.Text = "";
        }

        private void rbtn_syokika_CheckedChanged(object sender, EventArgs e)
        {
            btn_next.Enabled = true;
            txt_file_path.Text = "";
            txt_sip_svr_addr.Text = "";
            cmb_dijest_ninsyou.Text = "";
            txt_user_id.Text = "";
            txt_passwd.Text = "";
            txt_inner_number.Text = "";
            txt_port.Text = "";
        }

        private void btn_sansyou_Click(object sender, EventArgs e)
        {
            try
            {
                // Only backup and restore need a branch, because initialization never reaches page
                // 2 where this button lives.
                if (rbtn_backup.Checked)
                {
                    var f = new SaveFileDialog();
                    f.FileName = "";
                    f.Filter = "DBファイル(*.sdf)|*.sdf";
                    f.Title = "内部データベースのバックアップファイル名を指定してください。";
                    f.CheckPathExists = true;
                    f.RestoreDirectory = true;
                    if (f.ShowDialog() != DialogResult.OK)
                    {
                        f.Dispose();
                        return;
                    }
                    // Assigning the path raises txt_file_path_TextChanged, which enables Next. The
                    // text box is read-only, so this dialog is the only way the path gets set.
                    txt_file_path.Text = f.FileName;
                    f.Dispose();

                }
                else if (rbtn_restore.Checked)
                {
                    var o = new OpenFileDialog();
                    o.FileName = "";
                    o.Filter = "DBファイル (*.sdf)|*.sdf";
                    o.Title = "リストアする内部データベースのバックアップファイルを指定して下さい。";
                    o.CheckPathExists = true;
                    o.RestoreDirectory = true;
                    if (o.ShowDialog() != DialogResult.OK)
                    {
                        o.Dispose();
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    txt_file_path.Text = o.FileName;
                    o.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txt_file_path_TextChanged(object sender, EventArgs e)
        {
            // An empty path, as after clearing, changes nothing here and leaves Next in its
            // current state.
            if (!string.IsNullOrEmpty(txt_file_path.Text))
            {
                if (rbtn_restore.Checked)
                {
                    // A restore file is checked before it is accepted. If it fails, the path is
                    // cleared again; that clearing re-raises this handler with empty text, which
                    // does nothing, so Next stays disabled.
                    if (!read_version_from_DB())
                    {
                        txt_file_path.Text = "";
                        btn_next.Enabled = false;
                        return;
                    }
                }
                btn_next.Enabled = true;
            }
        }

        private void exec_backup()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string save_path = txt_file_path.Text;
                // The live database is looked for under the user's roaming application-data
                // folder.
                string fName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ" + @"\hd_cti.sdf";
                if (File.Exists(fName))
                {
                    // The third argument is true, so an existing file at the chosen backup path is
                    // overwritten.
                    File.Copy(fName, save_path, true);
                }
                else
                {
                    // If the file is missing there, the path beginning with a backslash resolves
                    // to hd_cti.sdf at the root of the current drive.
                    File.Copy(@"\" + "hd_cti.sdf", save_path, true);
                }
                txt_syorijyokyou.Text = "内部データベースのバックアップが作成されました。" + "\r\n" + "\r\n" + "内部データベース以外（顔写真・手書きメモ・画像・メール）は、" + "\r\n" + "ドキュメントフォルダの「Hikari Denwa CTI」フォルダ内にあります。" + "\r\n" + "必要に応じて、手動でバックアップして下さい。";
            }
            catch (Exception ex)
            {
                // Failures never leave this method. The exception text is shown in the result box,
                // and the cursor is still reset below.
                txt_syorijyokyou.Text = ex.Message + "\r\n" + "内部データベースのバックアップの作成に失敗しました。";
            }
            Cursor.Current = Cursors.Default;
        }

        private void exec_restore()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string restore_path = txt_file_path.Text;

                const string msg = "内部データベースのリストアを行います。" + "\r\n" + "この処理は途中で取り消すことができません。" + "\r\n" + "\r\n" + "本当に実行してもよろしいですか？";
                // This is a second Yes/No prompt after the OK/Cancel one in btn_next_Click. A
                // restore therefore needs two confirmations.
                if (Logs_MessageBox.Show(msg, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Nothing is copied here. The flag, the backup path and the six edited
                    // connection values are saved to user Settings, and Save writes them to disk.
                    Settings.Default.InnorDB_Restore = "ON";
                    Settings.Default.InnorDB_Restore_FPash = restore_path;
                    Settings.Default.IDBR_sip_svr_addr = txt_sip_svr_addr.Text;
                    Settings.Default.IDBR_dijest_ninsyou = cmb_dijest_ninsyou.Text;
                    Settings.Default.IDBR_user_id = txt_user_id.Text;
                    Settings.Default.IDBR_passwd = txt_passwd.Text;
                    Settings.Default.IDBR_inner_number = txt_inner_number.Text;
                    Settings.Default.IDBR_port = txt_port.Text;
                    Settings.Default.Save();

                    txt_syorijyokyou.Text = "ひかり電話ＣＴＩを再起動します。" + "\r\n" + "\r\n" + "リストア処理は、次回の起動時に自動実行されます。";

                }
                else
                {
                    // This wording contains the phrase that Wizrad_DB_FormClosing searches for to
                    // tell a cancelled run from a confirmed one.
                    txt_syorijyokyou.Text = "内部データベースのリストア処理は取り消されました。";
                }


            }
            catch (Exception ex)
            {
                txt_syorijyokyou.Text = ex.Message;
            }
            Cursor.Current = Cursors.Default;
        }

        private void exec_syokika()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                const string msg = "内部データベースの初期化を行います。" + "\r\n" + "この処理は途中で取り消すことができません。" + "\r\n" + "\r\n" + "本当に実行してもよろしいですか？";
                if (Logs_MessageBox.Show(msg, "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // As with restore, only the flag is saved. The database file itself is left
                    // unchanged by this method.
                    Settings.Default.InnorDB_Syokika = "ON";
                    Settings.Default.Save();

                    txt_syorijyokyou.Text = "ひかり電話ＣＴＩを再起動します。" + "\r\n" + "\r\n" + "初期化処理は、次回の起動時に自動実行されます。";

                }
                else
                {
                    txt_syorijyokyou.Text = "内部データベースの初期化処理は取り消されました。";
                }


            }
            catch (Exception ex)
            {
                txt_syorijyokyou.Text = ex.Message;
            }
            Cursor.Current = Cursors.Default;
        }

        private void Wizrad_DB_FormClosing(object sender, FormClosingEventArgs e)
        {
            // All four conditions must hold; the single & still evaluates every operand. For
            // example, a confirmed restore sets the caption to "再起動" and has no cancel phrase, so
            // the result is Yes. If the second prompt is refused, the caption is still "再起動" but
            // the cancel phrase is present, so the result is not set. A finished backup shows "完了"
            // but neither restore nor initialization is checked, so it never yields Yes.
            if (page == 4 & (btn_close.Text == "完了" || btn_close.Text == "再起動")
                & txt_syorijyokyou.Text.IndexOf("処理は取り消されました") < 0 & (rbtn_restore.Checked || rbtn_syokika.Checked))
            {
                DialogResult = DialogResult.Yes;
            }
        }

        private bool read_setting_from_DB()
        {
            bool retBoolean = false;

            // The connection string is just the file chosen on page 2, so the backup file itself
            // is queried, not the live database.
            string pathStr = "Data Source=" + txt_file_path.Text;
            var cn = new SqlCeConnection(pathStr);
            try
            {
                cn.Open();

                string sql = "SELECT * FROM setting WHERE id = '01'";
                DataSet ds = new DataSet();
                using (var da = new SqlCeDataAdapter(sql, cn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }

                // If no row with id '01' exists, Rows[0] throws. The catch below then shows the
                // error and the method returns false.
                txt_sip_svr_addr.Text = ds.Tables[0].Rows[0]["sip_svr_addr"].ToString();
                // The backup's column for the digest-authentication choice is named
                // cmb_dijest_ninsyou, the same as the combo box.
                cmb_dijest_ninsyou.Text = ds.Tables[0].Rows[0]["cmb_dijest_ninsyou"].ToString();
                txt_user_id.Text = ds.Tables[0].Rows[0]["user_id"].ToString();
                txt_passwd.Text = ds.Tables[0].Rows[0]["passwd"].ToString();
                txt_inner_number.Text = ds.Tables[0].Rows[0]["inner_number"].ToString();
                txt_port.Text = ds.Tables[0].Rows[0]["port"].ToString();

                retBoolean = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                retBoolean = false;
            }
            finally
            {
                // The connection is closed in finally, so it is released whether the read
                // succeeded or threw.
                cn.Close();
            }

            return retBoolean;
        }

        private bool read_version_from_DB()
        {
            bool retBoolean = false;
            string pathStr = "Data Source=" + txt_file_path.Text;
            var cn = new SqlCeConnection(pathStr);
            try
            {
                cn.Open();

                string sql =  "SELECT * FROM M_DB_VER WHERE id = '01'";
                DataSet ds = new DataSet();
                using (var da = new SqlCeDataAdapter(sql, cn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }
                string dbVersion = ds.Tables[0].Rows[0]["VERSION"].ToString();
                // A file is rejected when its VERSION value starts with "FAX" or ends with "-CL".
                // Any other value, including an empty one, passes.
                if (dbVersion.StartsWith("FAX") || dbVersion.EndsWith("-CL"))
                {
                    Logs_MessageBox.Show("このファイルは、ひかり電話ＣＴＩのバックアップデータではありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed on this path too.
                    return false;
                }

                retBoolean = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                retBoolean = false;
            }
            finally
            {
                cn.Close();
            }

            return retBoolean;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All four panels sit at the same origin with the same 407 by 223 size, so only their
        /// Visible flags decide which page shows. The digest combo's list starts with an empty
        /// item, so the empty text set when switching operations matches an entry.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Wizrad_DB));
            btn_prev = new Button();
            btn_next = new Button();
            btn_close = new Button();
            pan_1 = new Panel();
            rbtn_syokika = new RadioButton();
            rbtn_restore = new RadioButton();
            rbtn_backup = new RadioButton();
            label2 = new Label();
            pan_2 = new Panel();
            btn_sansyou = new Button();
            txt_file_path = new TextBox();
            lbl_fname = new Label();
            pan_4 = new Panel();
            label3 = new Label();
            txt_syorijyokyou = new TextBox();
            pan_3 = new Panel();
            label61 = new Label();
            txt_inner_number = new TextBox();
            label1 = new Label();
            txt_sip_svr_addr = new TextBox();
            label38 = new Label();
            cmb_dijest_ninsyou = new ComboBox();
            lbl_user_id = new Label();
            txt_user_id = new TextBox();
            label4 = new Label();
            lbl_passwd = new Label();
            label5 = new Label();
            txt_port = new TextBox();
            txt_passwd = new TextBox();
            pan_1.SuspendLayout();
            pan_2.SuspendLayout();
            pan_4.SuspendLayout();
            pan_3.SuspendLayout();
            SuspendLayout();
            // 
            // btn_prev
            // 
            btn_prev.Location = new Point(125, 229);
            btn_prev.Name = "btn_prev";
            btn_prev.Size = new Size(75, 23);
            btn_prev.TabIndex = 0;
            btn_prev.Text = "< 戻る";
            btn_prev.UseVisualStyleBackColor = true;
            btn_prev.Click += new EventHandler(btn_prev_Click);
            // 
            // btn_next
            // 
            btn_next.Location = new Point(206, 229);
            btn_next.Name = "btn_next";
            btn_next.Size = new Size(75, 23);
            btn_next.TabIndex = 1;
            btn_next.Text = "次へ >";
            btn_next.UseVisualStyleBackColor = true;
            btn_next.Click += new EventHandler(btn_next_Click);
            // 
            // btn_close
            // 
            btn_close.Location = new Point(320, 229);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(75, 23);
            btn_close.TabIndex = 2;
            btn_close.Text = "キャンセル";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += new EventHandler(btn_close_Click);
            // 
            // pan_1
            // 
            pan_1.Controls.Add(rbtn_syokika);
            pan_1.Controls.Add(rbtn_restore);
            pan_1.Controls.Add(rbtn_backup);
            pan_1.Controls.Add(label2);
            pan_1.Location = new Point(0, 0);
            pan_1.Name = "pan_1";
            pan_1.Size = new Size(407, 223);
            pan_1.TabIndex = 3;
            // 
            // rbtn_syokika
            // 
            rbtn_syokika.AutoSize = true;
            rbtn_syokika.Location = new Point(58, 139);
            rbtn_syokika.Name = "rbtn_syokika";
            rbtn_syokika.Size = new Size(150, 16);
            rbtn_syokika.TabIndex = 3;
            rbtn_syokika.Text = "内部データベースの初期化";
            rbtn_syokika.UseVisualStyleBackColor = true;
            rbtn_syokika.CheckedChanged += new EventHandler(rbtn_syokika_CheckedChanged);
            // 
            // rbtn_restore
            // 
            rbtn_restore.AutoSize = true;
            rbtn_restore.Location = new Point(58, 99);
            rbtn_restore.Name = "rbtn_restore";
            rbtn_restore.Size = new Size(147, 16);
            rbtn_restore.TabIndex = 2;
            rbtn_restore.Text = "内部データベースのリストア";
            rbtn_restore.UseVisualStyleBackColor = true;
            rbtn_restore.CheckedChanged += new EventHandler(rbtn_restore_CheckedChanged);
            // 
            // rbtn_backup
            // 
            rbtn_backup.AutoSize = true;
            rbtn_backup.Location = new Point(58, 59);
            rbtn_backup.Name = "rbtn_backup";
            rbtn_backup.Size = new Size(164, 16);
            rbtn_backup.TabIndex = 1;
            rbtn_backup.Text = "内部データベースのバックアップ";
            rbtn_backup.UseVisualStyleBackColor = true;
            rbtn_backup.CheckedChanged += new EventHandler(rbtn_backup_CheckedChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(24, 19);
            label2.Name = "label2";
            label2.Size = new Size(164, 12);
            label2.TabIndex = 0;
            label2.Text = "実行する処理を選択してください。";
            // 
            // pan_2
            // 
            pan_2.Controls.Add(btn_sansyou);
            pan_2.Controls.Add(txt_file_path);
            pan_2.Controls.Add(lbl_fname);
            pan_2.Location = new Point(0, 0);
            pan_2.Name = "pan_2";
            pan_2.Size = new Size(407, 223);
            pan_2.TabIndex = 5;
            // 
            // btn_sansyou
            // 
            btn_sansyou.Location = new Point(318, 85);
            btn_sansyou.Name = "btn_sansyou";
            btn_sansyou.Size = new Size(52, 23);
            btn_sansyou.TabIndex = 2;
            btn_sansyou.Text = "参照";
            btn_sansyou.UseVisualStyleBackColor = true;
            btn_sansyou.Click += new EventHandler(btn_sansyou_Click);
            // 
            // txt_file_path
            // 
            txt_file_path.Location = new Point(58, 59);
            txt_file_path.Name = "txt_file_path";
            txt_file_path.ReadOnly = true;
            txt_file_path.Size = new Size(312, 19);
            txt_file_path.TabIndex = 1;
            txt_file_path.TextChanged += new EventHandler(txt_file_path_TextChanged);
            // 
            // lbl_fname
            // 
            lbl_fname.AutoSize = true;
            lbl_fname.Location = new Point(24, 19);
            lbl_fname.Name = "lbl_fname";
            lbl_fname.Size = new Size(131, 12);
            lbl_fname.TabIndex = 0;
            lbl_fname.Text = "ファイルを指定してください。";
            // 
            // pan_4
            // 
            pan_4.Controls.Add(label3);
            pan_4.Controls.Add(txt_syorijyokyou);
            pan_4.Location = new Point(0, 0);
            pan_4.Name = "pan_4";
            pan_4.Size = new Size(407, 223);
            pan_4.TabIndex = 6;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(39, 28);
            label3.Name = "label3";
            label3.Size = new Size(53, 12);
            label3.TabIndex = 0;
            label3.Text = "処理結果";
            // 
            // txt_syorijyokyou
            // 
            txt_syorijyokyou.Location = new Point(41, 43);
            txt_syorijyokyou.Multiline = true;
            txt_syorijyokyou.Name = "txt_syorijyokyou";
            txt_syorijyokyou.ReadOnly = true;
            txt_syorijyokyou.Size = new Size(327, 149);
            txt_syorijyokyou.TabIndex = 1;
            // 
            // pan_3
            // 
            pan_3.Controls.Add(label61);
            pan_3.Controls.Add(txt_inner_number);
            pan_3.Controls.Add(label1);
            pan_3.Controls.Add(txt_sip_svr_addr);
            pan_3.Controls.Add(label38);
            pan_3.Controls.Add(cmb_dijest_ninsyou);
            pan_3.Controls.Add(lbl_user_id);
            pan_3.Controls.Add(txt_user_id);
            pan_3.Controls.Add(label4);
            pan_3.Controls.Add(lbl_passwd);
            pan_3.Controls.Add(label5);
            pan_3.Controls.Add(txt_port);
            pan_3.Controls.Add(txt_passwd);
            pan_3.Location = new Point(0, 0);
            pan_3.Name = "pan_3";
            pan_3.Size = new Size(407, 223);
            pan_3.TabIndex = 7;
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Location = new Point(58, 110);
            label61.Name = "label61";
            label61.Size = new Size(81, 12);
            label61.TabIndex = 3;
            label61.Text = "ダイジェスト認証";
            // 
            // txt_inner_number
            // 
            txt_inner_number.Location = new Point(246, 125);
            txt_inner_number.MaxLength = 5;
            txt_inner_number.Name = "txt_inner_number";
            txt_inner_number.Size = new Size(53, 19);
            txt_inner_number.TabIndex = 10;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(24, 19);
            label1.Name = "label1";
            label1.Size = new Size(348, 12);
            label1.TabIndex = 0;
            label1.Text = "接続設定を変更してリストアする場合は、以下の内容を変更してください。";
            // 
            // txt_sip_svr_addr
            // 
            txt_sip_svr_addr.Location = new Point(73, 74);
            txt_sip_svr_addr.MaxLength = 30;
            txt_sip_svr_addr.Name = "txt_sip_svr_addr";
            txt_sip_svr_addr.Size = new Size(100, 19);
            txt_sip_svr_addr.TabIndex = 2;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new Point(231, 110);
            label38.Name = "label38";
            label38.Size = new Size(77, 12);
            label38.TabIndex = 9;
            label38.Text = "内線電話番号";
            // 
            // cmb_dijest_ninsyou
            // 
            cmb_dijest_ninsyou.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_dijest_ninsyou.FormattingEnabled = true;
            cmb_dijest_ninsyou.Items.AddRange(new object[] { "", "行う", "行わない" });
            cmb_dijest_ninsyou.Location = new Point(73, 125);
            cmb_dijest_ninsyou.Name = "cmb_dijest_ninsyou";
            cmb_dijest_ninsyou.Size = new Size(79, 20);
            cmb_dijest_ninsyou.TabIndex = 4;
            // 
            // lbl_user_id
            // 
            lbl_user_id.AutoSize = true;
            lbl_user_id.Location = new Point(58, 161);
            lbl_user_id.Name = "lbl_user_id";
            lbl_user_id.Size = new Size(56, 12);
            lbl_user_id.TabIndex = 5;
            lbl_user_id.Text = "ユーザーID";
            // 
            // txt_user_id
            // 
            txt_user_id.Location = new Point(73, 176);
            txt_user_id.MaxLength = 20;
            txt_user_id.Name = "txt_user_id";
            txt_user_id.Size = new Size(100, 19);
            txt_user_id.TabIndex = 6;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(58, 59);
            label4.Name = "label4";
            label4.Size = new Size(98, 12);
            label4.TabIndex = 1;
            label4.Text = "SIPサーバーアドレス";
            // 
            // lbl_passwd
            // 
            lbl_passwd.AutoSize = true;
            lbl_passwd.Location = new Point(231, 59);
            lbl_passwd.Name = "lbl_passwd";
            lbl_passwd.Size = new Size(52, 12);
            lbl_passwd.TabIndex = 7;
            lbl_passwd.Text = "パスワード";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(231, 161);
            label5.Name = "label5";
            label5.Size = new Size(57, 12);
            label5.TabIndex = 11;
            label5.Text = "ポート番号";
            // 
            // txt_port
            // 
            txt_port.Location = new Point(246, 176);
            txt_port.MaxLength = 10;
            txt_port.Name = "txt_port";
            txt_port.Size = new Size(53, 19);
            txt_port.TabIndex = 12;
            // 
            // txt_passwd
            // 
            txt_passwd.Location = new Point(246, 74);
            txt_passwd.MaxLength = 20;
            txt_passwd.Name = "txt_passwd";
            txt_passwd.PasswordChar = '*';
            txt_passwd.Size = new Size(100, 19);
            txt_passwd.TabIndex = 8;
            // 
            // Wizrad_DB
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(407, 266);
            Controls.Add(btn_close);
            Controls.Add(btn_next);
            Controls.Add(btn_prev);
            Controls.Add(pan_3);
            Controls.Add(pan_1);
            Controls.Add(pan_4);
            Controls.Add(pan_2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Wizrad_DB";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ひかり電話ＣＴＩ　内部データベースメンテナンス　ウイザード";
            FormClosing += new FormClosingEventHandler(Wizrad_DB_FormClosing);
            Load += new EventHandler(Wizrad_DB_Load);
            pan_1.ResumeLayout(false);
            pan_1.PerformLayout();
            pan_2.ResumeLayout(false);
            pan_2.PerformLayout();
            pan_4.ResumeLayout(false);
            pan_4.PerformLayout();
            pan_3.ResumeLayout(false);
            pan_3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
