/*
 * Lets the user draw, view, clear and export up to three hand-written memo bitmaps, and saves a
 * record of an incoming call into the local SQL Server Compact database. Each memo slot pairs a
 * file-name text box, a picture box and a path field. Insert copies a template bitmap into the
 * roaming application-data folder and opens it in Paint. View works out where the named file
 * lives, opens it in Paint and reloads the picture when Paint closes. Delete only clears the slot
 * and saves the old name in a del_ field; download copies the file from the Documents memo folder.
 * The call record is inserted or updated by its timestamp, and the displayed number and type are
 * looked up from the outside-line master table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SpeechLib;
using System.Diagnostics;
using System.Web;
using System.IO;
using System.Data.SqlServerCe;
using MailKit;
using MailKit.Search;
using MimeKit;
using Hikari_Denwa_CTI_Popup.Properties;

namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {
        /// <summary>
        /// 手書きメモ表示btn
        /// </summary>
        private void pic_tegaki_1_Click(object sender, EventArgs e)
        {
            // Every failure inside, including Paint failing to start, is shown to the user in a
            // message box instead of being rethrown, so the click handler never crashes the form.
            try
            {
                // An empty file-name box means slot 1 has no memo, so nothing is opened.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_1.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // This raw text stays the path unless it is a bare file name; text that contains a
                // folder part, such as a full path, is passed to Paint unchanged.
                string picture_path = txt_tegaki_file_name_1.Text;
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                // The Documents folder path has no trailing separator, so the subfolder is
                // appended with a leading backslash and ends with one, ready to take a file name.
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";

                // Always true here, because empty text already returned above.
                if (!String.IsNullOrEmpty(txt_tegaki_file_name_1.Text))
                {
                    // GetFileName equals the whole text only when the text has no directory part.
                    // For example, "tegaki_master_2.bmp" passes, while a full path to that file
                    // does not.
                    if (System.IO.Path.GetFileName(txt_tegaki_file_name_1.Text) == txt_tegaki_file_name_1.Text)
                    {
                        // The Documents memo folder is checked first; if the file is not there,
                        // the application-data folder used by the insert handlers is tried
                        // instead.
                        if (System.IO.File.Exists(tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_1.Text)))
                        {
                            picture_path = tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_1.Text);
                        }
                        else
                        {
                            // This branch does not check that the file exists, so Paint may be
                            // given a path to a missing file.
                            string app_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\";
                            picture_path = app_folder + System.IO.Path.GetFileName(txt_tegaki_file_name_1.Text);
                        }
                    }
                }
                // Paint is started maximized with the path in quotes, so paths with spaces reach
                // it as one argument.
                Process p = new Process();
                p.StartInfo.FileName = @"MSPAINT.EXE";
                p.StartInfo.Arguments = "\"" + picture_path + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                // WaitForExit blocks the UI thread until the user closes Paint, so the form does
                // not respond while the memo is being edited.
                p.WaitForExit();
                // Setting ImageLocation after Paint exits reloads the bitmap from disk, so the
                // picture box shows whatever the user saved in Paint.
                pic_tegaki_1.ImageLocation = picture_path;
            }
            catch (Exception ex)
            {
                // Paint failing to start, or a bad path, ends up here as a plain error message.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモ削除ボタンの処理
        /// </summary>
        private void btn_tegaki_delete_1_Click(object sender, EventArgs e)
        {
            try
            {
                // A memo can only be cleared from a slot that has one.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_1.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Anything other than OK on the confirmation leaves the slot untouched.
                if (Logs_MessageBox.Show("手書きメモを削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                // Both Image and ImageLocation are cleared, so the picture box is emptied and does
                // not reload the old file from its location.
                pic_tegaki_1.Image = null;
                pic_tegaki_1.ImageLocation = "";
                // The file on disk is not deleted here. Its name is only copied to
                // del_tegaki_gazou_path_1 before the text box is cleared, so whatever reads that
                // field can still find it.
                del_tegaki_gazou_path_1 = txt_tegaki_file_name_1.Text;
                txt_tegaki_file_name_1.Text = "";
                // Clearing the full-path field together with the name keeps slot 1 reading as
                // empty everywhere.
                tegaki_gazou_path_1 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモダウンロードボタンの処理
        /// </summary>
        private void btn_tegaki_download_1_Click(object sender, EventArgs e)
        {
            try
            {
                // Download needs a registered memo name; with none, the user is warned and no
                // dialog opens.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_1.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The user confirms before the save dialog appears; cancelling here ends the
                // method.
                if (Logs_MessageBox.Show("手書きメモをダウンロードします。"
                + "\r\nよろしいですか？",
                "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                // The dialog only offers .bmp, matching the bitmap format the insert handlers
                // produce.
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "BMP形式(*.bmp)|*.bmp";
                dlg.Title =
                            "手書きメモのファイル名と保存先を指定してください。";
                // CheckPathExists makes the dialog reject folders that do not exist, and
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                //OK（保存）が押されなかったら戻る
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    // On cancel the dialog is disposed and the cursor reset before returning, so
                    // no export takes place.
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;
                    return;
                }
                //保存先として選択されたフォルダを取得する
                string picture_path = dlg.FileName;
                // Only the chosen file name is kept, so the dialog can be disposed at this point.
                dlg.Dispose();
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";
                // Only the Documents memo folder is searched. The text box value is appended as
                // is, so a memo that exists only in the application-data folder is reported as not
                // found.
                if (System.IO.File.Exists(tegaki_path + txt_tegaki_file_name_1.Text))
                {
                    // Overwrite is true, so an existing file at the chosen path is replaced; this
                    // matches the overwrite prompt the save dialog shows by default.
                    System.IO.File.Copy(tegaki_path + txt_tegaki_file_name_1.Text, picture_path, true);
                    Logs_MessageBox.Show("手書きメモをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A missing source file gives a warning rather than an exception, so the error
                    // path below is kept for I/O failures.
                    Logs_MessageBox.Show("手書きメモが見つかりません。"
                        + "\r\n" + "手書きメモのダウンロードに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 手書きメモ挿入ボタンの処理
        /// </summary>
        private void btn_tegaki_insert_2_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a loaded image triggers the prompt, because inserting replaces the slot's
                // single fixed file.
                if (pic_tegaki_2.Image != null)
                {
                    if (Logs_MessageBox.Show("既に画像が追加されていますが、"
                    + "\r\n" + "追加してもよろしいですか？",
                    "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                }
                //一時データの保存先、テンプレートファイルのパス
                //Environment.SpecialFolder.ApplicationDataのパスを取得
                string app_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\";
                // Slot 2 always uses the same file name, so each insert overwrites the previous
                // drawing for this slot.
                string tegakisyori_gazou_path = app_folder + "tegaki_master_2.bmp";
                // The template is read by a relative path, so it comes from the process's current
                // working directory; if it is missing, Copy throws and the error is shown by the
                // catch below.
                System.IO.File.Copy("tegaki_master.bmp", tegakisyori_gazou_path, true);
                Process p = new Process();
                p.StartInfo.FileName = @"MSPAINT.EXE";
                p.StartInfo.Arguments = "\"" + tegakisyori_gazou_path + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                // Start runs Paint on the fresh copy, and WaitForExit holds this handler until the
                // user closes Paint, so the drawing has been saved before the slot is updated.
                p.Start();
                p.WaitForExit();
                p.Dispose();
                // The text box keeps just the file name, while tegaki_gazou_path_2 keeps the full
                // application-data path; the view handler later rebuilds the path from that name.
                txt_tegaki_file_name_2.Text = System.IO.Path.GetFileName(tegakisyori_gazou_path);
                tegaki_gazou_path_2 = tegakisyori_gazou_path;
                //手書きメモ表示
                pic_tegaki_2.ImageLocation = tegakisyori_gazou_path;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモ削除ボタンの処理
        /// </summary>
        private void btn_tegaki_delete_2_Click(object sender, EventArgs e)
        {
            try
            {
                // The slot 2 delete follows the same steps as slot 1: confirm, blank the picture,
                // and keep the old name in del_tegaki_gazou_path_2.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_2.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("手書きメモを削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                pic_tegaki_2.Image = null;
                pic_tegaki_2.ImageLocation = "";
                // The file itself stays on disk; only its name moves to the del_ field.
                del_tegaki_gazou_path_2 = txt_tegaki_file_name_2.Text;
                txt_tegaki_file_name_2.Text = "";
                tegaki_gazou_path_2 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモダウンロードボタンの処理
        /// </summary>
        private void btn_tegaki_download_2_Click(object sender, EventArgs e)
        {
            try
            {
                // The slot 2 download follows the same steps as slot 1 and also looks only in the
                // Documents memo folder.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_2.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("手書きメモをダウンロードします。"
                + "\r\nよろしいですか？",
                "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "BMP形式(*.bmp)|*.bmp";
                dlg.Title =
                            "手書きメモのファイル名と保存先を指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                //OK（保存）が押されなかったら戻る
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    // The cursor is reset even though this method never sets a wait cursor.
                    Cursor.Current = Cursors.Default;
                    return;
                }
                //保存先として選択されたフォルダを取得する
                string picture_path = dlg.FileName;
                dlg.Dispose();
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";
                // The registered name is joined straight onto the folder with no GetFileName
                // check, unlike the view handler.
                if (System.IO.File.Exists(tegaki_path + txt_tegaki_file_name_2.Text))
                {
                    System.IO.File.Copy(tegaki_path + txt_tegaki_file_name_2.Text, picture_path, true);
                    Logs_MessageBox.Show("手書きメモをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Logs_MessageBox.Show("手書きメモが見つかりません。"
                        + "\r\n" + "手書きメモのダウンロードに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 手書きメモ挿入ボタンの処理
        /// </summary>
        private void btn_tegaki_insert_3_Click(object sender, EventArgs e)
        {
            try
            {
                // The slot 3 insert matches slot 2 but uses its own fixed target name, so the
                // slots never overwrite each other's files.
                if (pic_tegaki_3.Image != null)
                {
                    if (Logs_MessageBox.Show("既に画像が追加されていますが、"
                    + "\r\n" + "追加してもよろしいですか？",
                    "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                }
                //一時データの保存先、テンプレートファイルのパス
                //Environment.SpecialFolder.ApplicationDataのパスを取得
                string app_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\";
                // The name is fixed per slot, so this slot's earlier drawing is replaced on every
                // insert.
                string tegakisyori_gazou_path = app_folder + "tegaki_master_3.bmp";
                // The template comes from the current working directory and overwrites the slot's
                // copy.
                System.IO.File.Copy("tegaki_master.bmp", tegakisyori_gazou_path, true);
                Process p = new Process();
                p.StartInfo.FileName = @"MSPAINT.EXE";
                p.StartInfo.Arguments = "\"" + tegakisyori_gazou_path + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                // The UI thread is blocked until Paint closes.
                p.WaitForExit();
                p.Dispose();
                // The text box gets the bare file name and tegaki_gazou_path_3 gets the full path,
                // keeping the two forms the other handlers expect.
                txt_tegaki_file_name_3.Text = System.IO.Path.GetFileName(tegakisyori_gazou_path);
                tegaki_gazou_path_3 = tegakisyori_gazou_path;
                //手書きメモ表示
                pic_tegaki_3.ImageLocation = tegakisyori_gazou_path;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモ削除ボタンの処理
        /// </summary>
        private void btn_tegaki_delete_3_Click(object sender, EventArgs e)
        {
            try
            {
                // The slot 3 delete follows the same steps as slots 1 and 2.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_3.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("手書きメモを削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                pic_tegaki_3.Image = null;
                pic_tegaki_3.ImageLocation = "";
                // The name is kept in del_tegaki_gazou_path_3 and the file is not removed from
                // disk.
                del_tegaki_gazou_path_3 = txt_tegaki_file_name_3.Text;
                txt_tegaki_file_name_3.Text = "";
                tegaki_gazou_path_3 = "";
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモダウンロードボタンの処理
        /// </summary>
        private void btn_tegaki_download_3_Click(object sender, EventArgs e)
        {
            try
            {
                // The slot 3 download follows the same steps as the other slots.
                if (String.IsNullOrEmpty(txt_tegaki_file_name_3.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("手書きメモをダウンロードします。"
                + "\r\nよろしいですか？",
                "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "";
                dlg.Filter = "BMP形式(*.bmp)|*.bmp";
                dlg.Title =
                            "手書きメモのファイル名と保存先を指定してください。";
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                //OK（保存）が押されなかったら戻る
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    dlg.Dispose();
                    Cursor.Current = Cursors.Default;//Cursors…マウスカーソルの種類
                    return;
                }
                //保存先として選択されたフォルダを取得する
                string picture_path = dlg.FileName;
                dlg.Dispose();
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";
                // As in the other slots, only the Documents memo folder is searched for the file.
                if (System.IO.File.Exists(tegaki_path + txt_tegaki_file_name_3.Text))
                {
                    System.IO.File.Copy(tegaki_path + txt_tegaki_file_name_3.Text, picture_path, true);
                    Logs_MessageBox.Show("手書きメモをダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Logs_MessageBox.Show("手書きメモが見つかりません。"
                        + "\r\n" + "手書きメモのダウンロードに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 手書きメモ表示btn
        /// </summary>
        private void pic_tegaki_2_Click(object sender, EventArgs e)
        {
            // The slot 2 view uses the same path resolution as slot 1: a bare name is looked for
            // in the Documents memo folder, then in application data.
            try
            {
                if (String.IsNullOrEmpty(txt_tegaki_file_name_2.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string picture_path = txt_tegaki_file_name_2.Text;
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";
                if (!String.IsNullOrEmpty(txt_tegaki_file_name_2.Text))
                {
                    // Text with a directory part skips the lookup and is opened exactly as
                    // written.
                    if (System.IO.Path.GetFileName(txt_tegaki_file_name_2.Text) == txt_tegaki_file_name_2.Text)
                    {
                        if (System.IO.File.Exists(tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_2.Text)))
                        {
                            picture_path = tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_2.Text);
                        }
                        else
                        {
                            // The fallback path is used even when no file exists there.
                            string app_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\";
                            picture_path = app_folder + System.IO.Path.GetFileName(txt_tegaki_file_name_2.Text);
                        }
                    }
                }
                Process p = new Process();
                p.StartInfo.FileName = @"MSPAINT.EXE";
                p.StartInfo.Arguments = "\"" + picture_path + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                // Paint runs modally for the form, and the picture box reloads once it closes.
                p.WaitForExit();
                pic_tegaki_2.ImageLocation = picture_path;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 手書きメモ表示btn
        /// </summary>
        private void pic_tegaki_3_Click(object sender, EventArgs e)
        {
            // The slot 3 view uses the same path resolution as slots 1 and 2.
            try
            {
                if (String.IsNullOrEmpty(txt_tegaki_file_name_3.Text))
                {
                    Logs_MessageBox.Show("手書きメモが登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string picture_path = txt_tegaki_file_name_3.Text;
                //文字起こしシートの手書きメモを開く
                string Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); //ドキュメント
                string tegaki_path = Folder + @"\Hikari Denwa CTI\tegaki\";
                if (!String.IsNullOrEmpty(txt_tegaki_file_name_3.Text))
                {
                    // A bare name is resolved against the two folders; any other text is treated
                    // as a usable path.
                    if (System.IO.Path.GetFileName(txt_tegaki_file_name_3.Text) == txt_tegaki_file_name_3.Text)
                    {
                        if (System.IO.File.Exists(tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_3.Text)))
                        {
                            picture_path = tegaki_path + System.IO.Path.GetFileName(txt_tegaki_file_name_3.Text);
                        }
                        else
                        {
                            string app_folder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\";
                            picture_path = app_folder + System.IO.Path.GetFileName(txt_tegaki_file_name_3.Text);
                        }
                    }
                }
                Process p = new Process();
                p.StartInfo.FileName = @"MSPAINT.EXE";
                p.StartInfo.Arguments = "\"" + picture_path + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                // Paint is waited on, then the saved bitmap is reloaded into pic_tegaki_3.
                p.WaitForExit();
                pic_tegaki_3.ImageLocation = picture_path;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 残り時間のカウントと音声再生を止める。
        /// </summary>
        private void btn_nokori_Click(object sender, EventArgs e)
        {
            // Zeroing d_timer and stopping timer1 ends the countdown, and hiding the button stops
            // it being pressed again.
            d_timer = 0;
            timer1.Stop();
            btn_nokori.Visible = false;
            audio.Stop();
            // Speech is paused rather than stopped, while the audio player is stopped.
            Tts.Pause();

        }
        /// <summary>
        /// 着信履歴一覧登録
        /// </summary>
        /// <returns></returns>
        private bool update_tyakushin_ichiran()
        {
            try
            {
                // The wait cursor is put back to the default on every return path, including the
                // catch.
                Cursor.Current = Cursors.WaitCursor;
                DateTime dt;
                // If tyakushin_nichiji does not parse as a date and time, nothing is written and
                // the method still returns true. The parsed value is not used; the original string
                // is what goes to the database.
                if (DateTime.TryParse(tyakushin_nichiji, out dt))
                {
                    // The caller ID and receiver ID come from application settings, and the id
                    // comes from the form's text box.
                    string callerid = Settings.Default.Caller_ID;
                    string id = txt_id.Text;
                    //取引先着信履歴テーブルに既に登録があるかどうか
                    int count = exist_check_tyakushin_rireki_for_DB(tyakushin_nichiji);
                    if (count < 0)
                    {
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    if (count == 0)
                    {
                        // Insert and update both get the same four values, so a row ends up the
                        // same whichever branch runs.
                        if (!insert_tyakushin_rireki_db(tyakushin_nichiji, callerid, Settings.Default.Receiver_ID, id))
                        {
                            Cursor.Current = Cursors.Default;
                            return false;
                        }
                    }
                    else
                    {
                        if (!update_tyakushin_rireki_db(tyakushin_nichiji, callerid, Settings.Default.Receiver_ID, id))
                        {
                            Cursor.Current = Cursors.Default;
                            return false;
                        }
                    }
                }
                // The database write succeeded, or was skipped because the timestamp did not
                // parse.
                Cursor.Current = Cursors.Default;
                return true;
            }
            catch (Exception ex)
            {
                // This also catches a connection that fails to open in the helper methods, since
                // they call Open outside their own try blocks.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return false;
            }
        }
        /// <summary>
        /// 履歴件数検索
        /// </summary>
        /// <returns></returns>
        private int exist_check_tyakushin_rireki_for_DB(string taiou_bi)
        {
            // The count starts at -1, so any path that does not finish the query reports failure
            // rather than zero rows.
            int kensu = -1;
            SqlCeConnection cn = new SqlCeConnection(Settings.Default.App_Data);
            // Open runs before the try, so an open failure goes to the caller instead of returning
            // -1.
            cn.Open();
            try
            {
                // Rows are matched on taiou_bi, the call timestamp string. tel_no is selected only
                // so the rows can be counted.
                string query = "SELECT tel_no FROM tyakushin_rireki" + " WHERE taiou_bi = " + sql_atai(taiou_bi);
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(query, cn))
                {
                    // The explicit Dispose inside the using block does no harm; the using block
                    // disposes the adapter again on exit.
                    da.Fill(ds);
                    da.Dispose();
                }
                // Every row that matches is counted, so duplicate timestamps give a count above 1,
                // and the caller treats that the same as 1.
                kensu = ds.Tables[0].Rows.Count;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                kensu = -1;
            }
            finally
            {
                // The connection is closed whether or not the query worked.
                cn.Close();
            }
            return kensu;
        }
        /// <summary>
        /// 着信履歴情報テーブルINSERT
        /// </summary>
        private bool insert_tyakushin_rireki_db(string taiou_bi, string callid, string receiveid, string id)
        {
            // ret stays false unless the insert commits.
            bool ret = false;

            string daihyou_tel = "";
            string youto = "";

            // Open runs outside the try, so a connection failure goes to the caller's catch.
            SqlCeConnection cn = new SqlCeConnection(Settings.Default.App_Data);
            cn.Open();
            try
            {
                // The receiving line is looked up in m_gaisen to get its display number and type
                // before the call row is written.
                string Query = "SELECT" + "\r\n";
                Query = Query + "daihyou_tel as 表示電話番号," + "\r\n";
                Query = Query + "youto as 種別" + "\r\n";
                Query = Query + "FROM m_gaisen" + "\r\n";
                // The receiver ID is trimmed, so spaces around the setting value do not stop the
                // match.
                Query = Query + "WHERE gaisen_tel = " + sql_atai(receiveid.Trim()) + "\r\n";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(Query, cn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }
                // When several master rows match, only the first one is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    daihyou_tel = ds.Tables[0].Rows[0]["表示電話番号"].ToString();
                    youto = ds.Tables[0].Rows[0]["種別"].ToString();
                }
                else
                {
                    // An unknown line falls back to the trimmed receiver ID as its display number
                    // and to the type "未登録".
                    daihyou_tel = receiveid.Trim();
                    youto = "未登録";
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed lookup closes the connection and returns false before any transaction
                // starts, so no row is written.
                cn.Close();
                return ret;
            }
            // The single INSERT runs inside a transaction, so a failure can be rolled back before
            // the connection closes.
            SqlCeTransaction tsn = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tsn;
            try
            {
                // Every value goes through sql_atai before being joined into the statement; the id
                // column is passed with the extra argument 2.
                string sql =
                "INSERT tyakushin_rireki (" + "\r\n" +
                "taiou_bi," + "\r\n" +
                "tel_no," + "\r\n" +
                "jikyoku_tel_no," + "\r\n" +
                "youto," + "\r\n" +
                "id" + "\r\n" +
                ") VALUES (" + "\r\n" +
                sql_atai(taiou_bi) + "," + "\r\n" +
                sql_atai(callid) + "," + "\r\n" +
                sql_atai(daihyou_tel) + "," + "\r\n" +
                sql_atai(youto) + "," + "\r\n" +
                sql_atai(id, 2) + "\r\n" +
                ")" + "\r\n";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // ret becomes true only after Commit succeeds.
                tsn.Commit();
                ret = true;
            }
            catch (Exception ex)
            {
                // The rollback undoes the partial write, and the error is shown to the user rather
                // than thrown.
                tsn.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            finally
            {
                // The connection is closed after both commit and rollback.
                cn.Close();
            }
            return ret;
        }
        /// <summary>
        /// 着信履歴情報テーブルUPDATE
        /// </summary>
        private bool update_tyakushin_rireki_db(string taiou_bi, string callid, string receiveid, string id)
        {
            // ret stays false unless the update commits.
            bool ret = false;

            string daihyou_tel = "";
            string youto = "";

            SqlCeConnection cn = new SqlCeConnection(Settings.Default.App_Data);
            cn.Open();
            // The same m_gaisen lookup as the insert runs here, so an updated row gets the current
            // display number and type of the line.
            try
            {
                string Query = "SELECT" + "\r\n";
                Query = Query + "daihyou_tel as 表示電話番号," + "\r\n";
                Query = Query + "youto as 種別" + "\r\n";
                Query = Query + "FROM m_gaisen" + "\r\n";
                Query = Query + "WHERE gaisen_tel = " + sql_atai(receiveid.Trim()) + "\r\n";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(Query, cn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }
                // When several master rows match, only the first one is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    daihyou_tel = ds.Tables[0].Rows[0]["表示電話番号"].ToString();
                    youto = ds.Tables[0].Rows[0]["種別"].ToString();
                }
                else
                {
                    // An unregistered line is stored under the trimmed receiver ID with the type
                    // "未登録", the same as in the insert.
                    daihyou_tel = receiveid.Trim();
                    youto = "未登録";
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A failed lookup closes the connection and returns false without changing the
                // table.
                cn.Close();
                return ret;
            }
            // The update runs in a transaction like the insert, so both writes commit or roll back
            // the same way.
            SqlCeTransaction tsn = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tsn;
            try
            {
                // Every row with this taiou_bi is rewritten, so duplicate timestamps all receive
                // the same caller, line, type and id.
                string sql =
                "UPDATE tyakushin_rireki SET" + "\r\n" +
                "tel_no = " + sql_atai(callid) + "," + "\r\n" +
                "jikyoku_tel_no = " + sql_atai(daihyou_tel) + "," + "\r\n" +
                "youto = " + sql_atai(youto) + "," + "\r\n" +
                "id = " + sql_atai(id, 2) + "\r\n" +
                "WHERE taiou_bi = " + sql_atai(taiou_bi);
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                // Commit succeeds even if no row matched the timestamp.
                tsn.Commit();
                ret = true;
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back, the message shown, and false returned
                // so the caller can report the save as failed.
                tsn.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = false;
            }
            finally
            {
                // The connection is closed on both the success and failure paths.
                cn.Close();
            }
            return ret;
        }
    }
}
