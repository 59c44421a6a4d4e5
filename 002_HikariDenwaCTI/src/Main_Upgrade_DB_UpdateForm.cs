/*
 * Notice dialog telling the user the internal database was upgraded and existing data is kept; OK
 * just closes it.
 */
using System;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// 内部データベースのアップグレード完了のお知らせ（起動時のDBアップグレード後に表示）
    /// </summary>
    public partial class Main_Upgrade_DB_UpdateForm : Form
    {
        public Main_Upgrade_DB_UpdateForm()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
