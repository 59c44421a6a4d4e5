/*
 * Shows one customer's photo in a fixed dialog and lets the user pick a new image file or clear
 * it. The constructor stores the ID and the current path. Load then shows that file, or an image
 * from the project resources when there is none. The two buttons keep pic_image, the filepath
 * field and the owner's txt_filename text box in step. The form must be shown with a PopMain as
 * Owner, because both buttons cast Owner to reach txt_filename. Only the path string is handed
 * back, and no file is copied or deleted. Each handler reports exceptions through Logs_MessageBox
 * instead of letting them escape.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI_Popup
{
    /// <summary>
    /// 顧客写真の選択・削除画面
    /// 選択した画像のフルパス（削除した場合は空文字）を呼び出し元の txt_filename に返す。
    /// </summary>
    public partial class pict_form : Form
    {
        private string kokyaku_id = "";
        private string filepath = "";

        public pict_form(string id, string path)
        {
            InitializeComponent();
            kokyaku_id = id;
            filepath = path;
        }

        private void pict_form_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "顧客写真（顧客ID：" + kokyaku_id + "）";
                // A path whose file no longer exists falls back to the resource image, but the
                // stale path itself stays in filepath.
                if (!String.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    pic_image.ImageLocation = filepath;
                }
                else
                {
                    pic_image.Image = Properties.Resources.l_070;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //写真の選択
        private void btn_sentaku_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog Dlg = new OpenFileDialog();
                Dlg.FileName = "";
                Dlg.Filter = "画像ファイル|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif|すべてのファイル|*.*";
                Dlg.Title = "画像ファイルを指定してください。";
                Dlg.CheckPathExists = true;
                Dlg.RestoreDirectory = true;
                if (Dlg.ShowDialog() != DialogResult.OK)
                {
                    Dlg.Dispose();
                    return;
                }
                filepath = Dlg.FileName;
                Dlg.Dispose();
                pic_image.Image = null;
                pic_image.ImageLocation = filepath;
                ((PopMain)this.Owner).txt_filename.Text = filepath;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //写真の削除
        private void btn_sakujyo_Click(object sender, EventArgs e)
        {
            try
            {
                // Whether there is anything to delete is judged from the owner's text box, not
                // from filepath, so whatever that box holds decides.
                if (String.IsNullOrEmpty(((PopMain)this.Owner).txt_filename.Text))
                {
                    Logs_MessageBox.Show("写真が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("写真を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                filepath = "";
                pic_image.Image = Properties.Resources.l_070;
                pic_image.ImageLocation = "";
                ((PopMain)this.Owner).txt_filename.Text = "";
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
    }
}
