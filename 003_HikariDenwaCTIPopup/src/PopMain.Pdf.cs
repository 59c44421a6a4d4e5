/*
 * Manages three PDF attachment slots on the popup form and reads customer row versions from a
 * local SQL Server Compact database. For each slot there are add, delete, download and view
 * handlers. They share that slot's text box, picture box, pdf_path_N field and del_pdf_path_N
 * field, and the text box is what each handler checks to decide whether the slot holds a file.
 * Adding copies the chosen file into a per-user application-data folder and renders a JPEG
 * thumbnail of its first page with Ghostscript. Download and view turn a bare file name into a
 * full path by trying a Documents subfolder first and then the application-data folder. Both
 * tray-icon handlers close the bform window and hide the icon.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using GhostscriptSharp;

namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {
        /// <summary>
        /// Returns true only when the m_kokyaku row with this id still has the row version held in
        /// the old_rowver field. The id text is parsed as a long; if it does not parse, NULL is
        /// bound instead, and since "id = NULL" matches no row in SQL the result is false. The
        /// result is also false when no row matches, when the versions differ, or when the query
        /// throws (after the error box). Example: rver read as 1234 with old_rowver 1234 gives
        /// true; 1235 gives false.
        /// </summary>
        private bool latest_check_for_kokyaku_db(string id)
        {
            bool result = false;

            // The connection string comes from the App_Data setting. Open runs before the try, so
            // a failure to open is not caught or shown here and goes to the caller instead.
            SqlCeConnection cn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                // The query converts rowver to bigint so the column comes back as a boxed long.
                // The cast in the comparison below depends on that type.
                string sql = "SELECT CONVERT(bigint, rowver) as rver FROM m_kokyaku WHERE id = @id";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(sql, cn))
                {
                    long id_value;
                    // The (object) cast is needed because the two branches of the conditional are
                    // long and DBNull, which have no common type without it.
                    da.SelectCommand.Parameters.AddWithValue("@id", long.TryParse(id, out id_value) ? (object)id_value : DBNull.Value);
                    da.Fill(ds);
                    da.Dispose();
                }
                // Only the first returned row is compared; with no row, result keeps its initial
                // false.
                if (ds.Tables[0].Rows.Count > 0) {
                    if ((long)ds.Tables[0].Rows[0]["rver"] == old_rowver) {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                cn.Close();
            }

            return result;
        }

        /// <summary>
        /// Reads the current row version for the id with the same query and conversion as the check
        /// above. It returns -1 in three cases: the id is not numeric (NULL is bound and no row
        /// matches), no row exists, or the query throws. So the value alone does not show which of
        /// these happened.
        /// </summary>
        private long get_rowver_for_kokyaku_db(string id)
        {
            long return_value = -1;

            // As in the check, the connection is opened outside the try, so an open failure
            // reaches the caller instead of producing -1.
            SqlCeConnection cn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                string sql = "SELECT CONVERT(bigint, rowver) as rver FROM m_kokyaku WHERE id = @id";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(sql, cn))
                {
                    long id_value;
                    da.SelectCommand.Parameters.AddWithValue("@id", long.TryParse(id, out id_value) ? (object)id_value : DBNull.Value);
                    da.Fill(ds);
                    da.Dispose();
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // This value is the one later compared by latest_check_for_kokyaku_db. Both
                    // methods must convert rowver the same way or the comparison never matches.
                    return_value = (long)ds.Tables[0].Rows[0]["rver"];
                }
            }
            catch (Exception ex)
            {
                // The error is shown and the method falls through to return its initial -1.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }

            return return_value;
        }

        // 1件目
        // ***** PDF追加 ***** 
        private void btn_pdf_insert_1_Click(object sender, EventArgs e)
        {
            try
            {
                // Image becomes non-null only once a thumbnail has loaded into the picture box, so
                // the overwrite prompt appears only for a slot that already shows a preview.
                // Answering Cancel leaves the slot unchanged.
                if (pic_pdf_1.Image != null)
                {
                    if (Logs_MessageBox.Show("既にPDFが追加されていますが、\r\n追加してもよろしいですか？",
                            "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }

                // The filter also offers all files, so the chosen file need not have a .pdf
                // extension; its extension carries into the master copy name below.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDFファイル|*.pdf|すべてのファイル|*.*";
                dlg.Title = "PDFファイルを指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                // On cancel the dialog is disposed and the cursor reset before returning, and
                // nothing in the slot changes.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                // The master copy keeps the chosen file's extension. For example,
                // C:\doc\Contract.PDF becomes pdf_master_1.PDF in the application-data folder,
                // replacing any earlier copy with that name.
                string pdf_master_path = app_folder + "pdf_master_1" + System.IO.Path.GetExtension(dlg.FileName);
                System.IO.File.Copy(dlg.FileName, pdf_master_path, true);

                dlg.Dispose();

                // Only the name, such as pdf_master_1.pdf, goes into the text box. The download
                // and view handlers rebuild a full path from such a bare name.
                txt_pdf_file_name_1.Text = System.IO.Path.GetFileName(pdf_master_path);
                // pdf_path_1 keeps the full path of the master copy, and the text box keeps only
                // its name.
                pdf_path_1 = pdf_master_path;

                string temp_path = Environment.CurrentDirectory;
                // GeneratePageThumb is given relative file names, so the working directory is
                // switched to the application-data folder for the thumbnail step. It is set back
                // afterwards, also when the copy or the thumbnail step throws.
                Environment.CurrentDirectory = app_folder;
                try
                {
                    // サムネイル作成
                    System.IO.File.Copy(dlg.FileName, "pdf_master_1.pdf", true);
                    // The copy just before this always names its target pdf_master_1.pdf, so
                    // Ghostscript reads a fixed name whatever the source extension was. The first
                    // page is rendered into pdf_master_1.jpg in the same folder, replacing any
                    // earlier thumbnail. If this step throws, the master copy, text box and
                    // pdf_path_1 have already been updated but the picture has not.
                    GhostscriptWrapper.GeneratePageThumb("pdf_master_1.pdf", "pdf_master_1.jpg", 1, 100, 100, 0, 0);

                    // The JPEG written above, whatever the case or kind of the chosen file's
                    // extension.
                    pic_pdf_1.ImageLocation = app_folder + "pdf_master_1.jpg";
                }
                finally
                {
                    Environment.CurrentDirectory = temp_path;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog, the copies or the thumbnail step ends here as an
                // error box. Steps already completed are not undone.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDF削除 ***** 
        private void btn_pdf_delete_1_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty text box means the slot holds no attachment, so there is nothing to
                // delete.
                if (string.IsNullOrEmpty(txt_pdf_file_name_1.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFを削除します。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // Clearing both Image and ImageLocation blanks the picture box, and the add
                // handler's Image check then treats the slot as empty again.
                pic_pdf_1.Image = null;
                pic_pdf_1.ImageLocation = "";
                // The text as shown, usually a bare name, is kept in del_pdf_path_1 before the box
                // is cleared. No file is removed from disk here.
                this.del_pdf_path_1 = txt_pdf_file_name_1.Text;
                txt_pdf_file_name_1.Text = "";
                pdf_path_1 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDFダウンロード ***** 
        private void btn_pdf_download_1_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pdf_file_name_1.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFをダウンロードします。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // The text box content is used unchanged as the source when it contains a folder
                // part.
                string src_path = txt_pdf_file_name_1.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\PDF\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_1.Text))
                {
                    // A bare name is one whose GetFileName equals the whole text. For example,
                    // "pdf_master_1.pdf" is looked up first in Documents\Hikari Denwa CTI\PDF; if
                    // it is not there, the application-data folder is used without checking that
                    // the file exists. "D:\files\a.pdf" gives "a.pdf", which is not equal, so that
                    // path is used as written.
                    if (System.IO.Path.GetFileName(txt_pdf_file_name_1.Text) == txt_pdf_file_name_1.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text)))
                        {
                            src_path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            src_path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text);
                        }
                    }
                }

                // 保存ダイアログ
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDF形式|*.pdf";
                dlg.Title = "PDFファイル名と保存先を指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                // Cancelling the save dialog disposes it and returns before anything is copied.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // ファイル保存
                dlg.Dispose();

                // The copy replaces any existing file at the chosen destination. A missing source
                // file throws, and the catch below reports it.
                System.IO.File.Copy(src_path, dlg.FileName, true);
                Logs_MessageBox.Show("PDFをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        // 2件目
        // ***** PDF追加 ***** 
        private void btn_pdf_insert_2_Click(object sender, EventArgs e)
        {
            try
            {
                // Works as in the first slot, using pic_pdf_2, txt_pdf_file_name_2, pdf_path_2 and
                // the pdf_master_2 file names.
                if (pic_pdf_2.Image != null)
                {
                    if (Logs_MessageBox.Show("既にPDFが追加されていますが、\r\n追加してもよろしいですか？",
                            "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDFファイル|*.pdf|すべてのファイル|*.*";
                dlg.Title = "PDFファイルを指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                // The chosen file's extension is kept, so a .PDF source gives pdf_master_2.PDF,
                // and an earlier copy with that name is overwritten.
                string pdf_master_path = app_folder + "pdf_master_2" + System.IO.Path.GetExtension(dlg.FileName);
                System.IO.File.Copy(dlg.FileName, pdf_master_path, true);

                dlg.Dispose();

                txt_pdf_file_name_2.Text = System.IO.Path.GetFileName(pdf_master_path);
                pdf_path_2 = pdf_master_path;

                string temp_path = Environment.CurrentDirectory;
                // The working directory is switched because the Ghostscript call below uses
                // relative names. It is set back also when the copy or the thumbnail step throws.
                Environment.CurrentDirectory = app_folder;
                try
                {
                    // サムネイル作成
                    System.IO.File.Copy(dlg.FileName, "pdf_master_2.pdf", true);
                    // Renders the first page of the fixed-name pdf_master_2.pdf into
                    // pdf_master_2.jpg in the application-data folder. If it throws, the name and
                    // path fields are already set but the preview is not.
                    GhostscriptWrapper.GeneratePageThumb("pdf_master_2.pdf", "pdf_master_2.jpg", 1, 100, 100, 0, 0);

                    pic_pdf_2.ImageLocation = app_folder + "pdf_master_2.jpg";
                }
                finally
                {
                    Environment.CurrentDirectory = temp_path;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDF削除 ***** 
        private void btn_pdf_delete_2_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pdf_file_name_2.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFを削除します。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // Blanking the picture lets the add handler treat this slot as empty again.
                pic_pdf_2.Image = null;
                pic_pdf_2.ImageLocation = "";
                // The displayed name is kept in del_pdf_path_2; the file itself stays on disk.
                this.del_pdf_path_2 = txt_pdf_file_name_2.Text;
                txt_pdf_file_name_2.Text = "";
                pdf_path_2 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDFダウンロード ***** 
        private void btn_pdf_download_2_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pdf_file_name_2.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFをダウンロードします。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                string src_path = txt_pdf_file_name_2.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\PDF\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_2.Text))
                {
                    // A bare name is looked up in Documents\Hikari Denwa CTI\PDF first and
                    // otherwise taken from the application-data folder. Text with a folder part is
                    // used as written.
                    if (System.IO.Path.GetFileName(txt_pdf_file_name_2.Text) == txt_pdf_file_name_2.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text)))
                        {
                            src_path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            src_path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text);
                        }
                    }
                }

                // 保存ダイアログ
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDF形式|*.pdf";
                dlg.Title = "PDFファイル名と保存先を指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // ファイル保存
                dlg.Dispose();

                // Overwrites the chosen destination; a missing source throws into the catch below.
                System.IO.File.Copy(src_path, dlg.FileName, true);
                Logs_MessageBox.Show("PDFをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 3件目
        // ***** PDF追加 ***** 
        private void btn_pdf_insert_3_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as the first slot, for pic_pdf_3, txt_pdf_file_name_3, pdf_path_3 and
                // the pdf_master_3 files.
                if (pic_pdf_3.Image != null)
                {
                    if (Logs_MessageBox.Show("既にPDFが追加されていますが、\r\n追加してもよろしいですか？",
                            "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                        return;
                }

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDFファイル|*.pdf|すべてのファイル|*.*";
                dlg.Title = "PDFファイルを指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                // Keeps the source extension, e.g. pdf_master_3.PDF, and replaces an existing copy
                // of that name.
                string pdf_master_path = app_folder + "pdf_master_3" + System.IO.Path.GetExtension(dlg.FileName);
                System.IO.File.Copy(dlg.FileName, pdf_master_path, true);

                dlg.Dispose();

                txt_pdf_file_name_3.Text = System.IO.Path.GetFileName(pdf_master_path);
                pdf_path_3 = pdf_master_path;

                string temp_path = Environment.CurrentDirectory;
                // The working directory is switched for the relative names passed to Ghostscript,
                // and set back also when the copy or the thumbnail step throws.
                Environment.CurrentDirectory = app_folder;
                try
                {
                    // サムネイル作成
                    System.IO.File.Copy(dlg.FileName, "pdf_master_3.pdf", true);
                    // Renders the first page of pdf_master_3.pdf into pdf_master_3.jpg. The
                    // working directory is restored by the finally even if this throws.
                    GhostscriptWrapper.GeneratePageThumb("pdf_master_3.pdf", "pdf_master_3.jpg", 1, 100, 100, 0, 0);

                    pic_pdf_3.ImageLocation = app_folder + "pdf_master_3.jpg";
                }
                finally
                {
                    Environment.CurrentDirectory = temp_path;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDF削除 ***** 
        private void btn_pdf_delete_3_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pdf_file_name_3.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFを削除します。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // Blanking the picture makes the add handler skip its overwrite prompt next time.
                pic_pdf_3.Image = null;
                pic_pdf_3.ImageLocation = "";
                // The displayed name is kept in del_pdf_path_3 before the box is cleared; nothing
                // is deleted on disk.
                this.del_pdf_path_3 = txt_pdf_file_name_3.Text;
                txt_pdf_file_name_3.Text = "";
                pdf_path_3 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDFダウンロード ***** 
        private void btn_pdf_download_3_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pdf_file_name_3.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("PDFをダウンロードします。\r\nよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                string src_path = txt_pdf_file_name_3.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\PDF\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_3.Text))
                {
                    // Same lookup as the other slots: Documents\Hikari Denwa CTI\PDF first for a
                    // bare name, then the application-data folder. A name with a folder part is
                    // used unchanged.
                    if (System.IO.Path.GetFileName(txt_pdf_file_name_3.Text) == txt_pdf_file_name_3.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text)))
                        {
                            src_path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            src_path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text);
                        }
                    }
                }

                // 保存ダイアログ
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "PDF形式|*.pdf";
                dlg.Title = "PDFファイル名と保存先を指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // ファイル保存
                dlg.Dispose();

                // The copy replaces any file at the destination, and a failure is reported by the
                // catch below.
                System.IO.File.Copy(src_path, dlg.FileName, true);
                Logs_MessageBox.Show("PDFをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }





        // ***** PDF表示 ***** 
        private void pic_pdf_1_Click(object sender, EventArgs e)
        {
            try
            {
                // Viewing needs a name in the slot's text box; an empty box only shows a warning.
                if (string.IsNullOrEmpty(txt_pdf_file_name_1.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string path = txt_pdf_file_name_1.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // This folder name is spelled "pdf" in lower case, and the download handlers spell
                // it "PDF". Windows file names are normally matched without regard to case, so
                // both usually resolve to the same folder.
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\pdf\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_1.Text))
                {

                    // A bare name is resolved against the Documents subfolder if the file exists
                    // there, and otherwise against the application-data folder. Text with a folder
                    // part is opened as written.
                    if (System.IO.Path.GetFileName(txt_pdf_file_name_1.Text) == txt_pdf_file_name_1.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text)))
                        {
                            path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_1.Text);
                        }
                    }
                }

                // Process.Start with a document path asks the shell to open it with the program
                // registered for its extension. A missing file or a missing association throws
                // into the catch below.
                System.Diagnostics.Process.Start(path);

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDF表示 ***** 
        private void pic_pdf_2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same resolution and open steps as the first slot, for txt_pdf_file_name_2.
                if (string.IsNullOrEmpty(txt_pdf_file_name_2.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string path = txt_pdf_file_name_2.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\pdf\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_2.Text))
                {

                    if (System.IO.Path.GetFileName(txt_pdf_file_name_2.Text) == txt_pdf_file_name_2.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text)))
                        {
                            path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_2.Text);
                        }
                    }
                }

                // The shell opens the resolved file with its associated program; failures end in
                // the error box.
                System.Diagnostics.Process.Start(path);

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ***** PDF表示 ***** 
        private void pic_pdf_3_Click(object sender, EventArgs e)
        {
            try
            {
                // Same resolution and open steps as the first slot, for txt_pdf_file_name_3.
                if (string.IsNullOrEmpty(txt_pdf_file_name_3.Text))
                {
                    Logs_MessageBox.Show("PDFが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string path = txt_pdf_file_name_3.Text;

                // 「ドキュメント」フォルダ
                string doc_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pdf_folder = doc_folder + "\\Hikari Denwa CTI\\pdf\\";

                if (!string.IsNullOrEmpty(txt_pdf_file_name_3.Text))
                {

                    if (System.IO.Path.GetFileName(txt_pdf_file_name_3.Text) == txt_pdf_file_name_3.Text)
                    {
                        if (System.IO.File.Exists(pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text)))
                        {
                            path = pdf_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text);
                        }
                        else
                        {
                            string app_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
                            path = app_folder + System.IO.Path.GetFileName(txt_pdf_file_name_3.Text);
                        }
                    }
                }

                // The shell opens the resolved file with its associated program; failures end in
                // the error box.
                System.Diagnostics.Process.Start(path);

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the bform window if one is set and then hides the tray icon. Any exception from
        /// either step is swallowed, and if Close throws the icon stays visible.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                if (bform != null)
                {
                    bform.Close();
                }
                notifyIcon1.Visible = false;
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// Runs the same steps as the balloon-tip handler when the tray icon itself is clicked.
        /// Errors are ignored in the same way.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            try
            {
                if (bform != null)
                {
                    bform.Close();
                }
                notifyIcon1.Visible = false;
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components. It is disposed only on an explicit
            // Dispose (disposing true), and base.Dispose runs in every case afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
