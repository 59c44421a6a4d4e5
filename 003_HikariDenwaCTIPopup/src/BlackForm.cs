/*
 * Stands as an invisible modal child of its owner and defers the owner's close until this form has
 * closed and the owner has finished being shown.
 */
using System;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI_Popup
{
    /// <summary>
    /// 黒塗りフォーム
    /// 表示しないモード（ポップアップ非表示・トースト通知・FAX着信時の抑止）で、
    /// ポップアップ画面が表示されないようにモーダルで開いておくフォーム。
    /// 自身は何も表示せず、トーストのバルーンまたは通知アイコンのクリックで閉じられる。
    /// </summary>
    public partial class BlackForm : Form
    {
        public BlackForm()
        {
            InitializeComponent();
        }

        private void BlackForm_Shown(object sender, EventArgs e)
        {
            // 表示時間のタイマーがポップアップ画面を閉じるときは、先にこの画面を閉じる。
            // モーダル表示中で無効になったオーナーには閉じる要求が届かない環境（Mono）があるため、オーナーを有効にしておく。
            this.Owner.Enabled = true;
            this.Owner.FormClosing += Owner_FormClosing;
        }

        private void Owner_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 読み込み中のポップアップ画面は、この画面を閉じて表示処理が終わってから閉じる
            e.Cancel = true;
            this.Owner.Shown += Owner_Shown;
            this.Close();
        }

        private void Owner_Shown(object sender, EventArgs e)
        {
            Form owner = (Form)sender;
            Timer t = new Timer();
            // The tick runs after the Shown handlers have returned, and the timer is stopped and
            // disposed on its first tick, so the owner is closed once.
            t.Tick += delegate { t.Stop(); t.Dispose(); owner.Close(); };
            t.Start();
        }

        private void BlackForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unhooking here lets the owner's next close go through instead of being cancelled
            // again.
            this.Owner.FormClosing -= Owner_FormClosing;
        }
    }
}
