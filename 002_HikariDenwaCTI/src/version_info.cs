/*
 * Fills an about box with the running program's product name and version when it loads, and closes
 * it on OK.
 */
using System;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// バージョン情報（タスクトレイメニュー「バージョン」）
    /// </summary>
    public partial class version_info : Form
    {
        public version_info()
        {
            InitializeComponent();
        }

        private void version_info_Load(object sender, EventArgs e)
        {
            try
            {
                // Both values come from the running program's assembly attributes, so the texts
                // set in the designer are replaced at load.
                lbl_product.Text = Application.ProductName;
                lbl_version.Text = "バージョン " + Application.ProductVersion;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
