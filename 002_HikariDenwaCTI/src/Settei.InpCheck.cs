/*
 * Checks the settings form's fields one at a time, in a fixed order, and stops at the first field
 * that fails. The order runs through the connection page, the notification-method page, the mail
 * account page, the incoming-call mail page and the number-lookup-site page. On a failure it shows
 * a warning through Logs_MessageBox and passes the same page name to select_gamen and to
 * lst_selector.SelectedItem, so the shown page and the list agree. It then focuses the failing
 * control and returns false. CheckIPAddress holds the dotted four-part address test used for the
 * SIP server field.
 */
using System;
using Hikari_Denwa_CTI_Popup;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI
{
    public partial class Settei : Form
    {

        /// <summary>
        /// Returns true only when every check that applies passes. Which checks apply depends on
        /// the digest combo, the two notification radio buttons and the mail and site checkboxes.
        /// The order of the blocks decides which error the user sees first when several fields are
        /// wrong. Within each field the empty test comes first, then the numeric test, then any
        /// range test. So a range test's int.Parse only sees text that is non-empty and has passed
        /// Validation.IsNumeric. The method only reads controls and moves the page and focus; it
        /// writes no setting values.
        /// </summary>
        private bool inp_check()
        {
            //入力のチェック
            //メッセージは必要最小限にする

            //SIPサーバーアドレスのチェック
            if (string.IsNullOrEmpty(this.txt_sip_svr_addr.Text))
            {
                // The steps in each failure branch stay in this order: message, page switch, list
                // sync, then Focus. The control is asked for focus only after its page has been
                // selected, because a WinForms control takes focus only while it is visible and
                // enabled. Every branch on the connection page passes the same name to both calls,
                // "接続設定".
                Logs_MessageBox.Show("SIPサーバーアドレスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_sip_svr_addr.Focus();
                return false;
            }
            if (!this.CheckIPAddress(this.txt_sip_svr_addr.Text))
            {
                Logs_MessageBox.Show("SIPサーバーアドレスの入力に誤りがあります。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_sip_svr_addr.Focus();
                return false;
            }
            //SIPサーバーアドレスのチェック

            //ダイジェスト認証のチェック
            if (string.IsNullOrEmpty(this.cmb_dijest_ninsyou.Text))
            {
                // An empty Text on the combo box is taken to mean nothing has been chosen, so this
                // test runs before the value is compared.
                Logs_MessageBox.Show("ダイジェスト認証が未選択です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.cmb_dijest_ninsyou.Focus();
                return false;
            }
            // Only the exact text "行う" makes the user ID and password required. Any other
            // non-empty choice skips both checks, and those fields may then be left blank.
            if (this.cmb_dijest_ninsyou.Text == "行う")
            {
                if (string.IsNullOrEmpty(this.txt_user_id.Text))
                {
                    // The user ID is checked before the password, so when both are blank only the
                    // user ID message appears.
                    Logs_MessageBox.Show("ユーザーIDが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("接続設定");
                    this.lst_selector.SelectedItem = "接続設定";
                    this.txt_user_id.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_passwd.Text))
                {
                    Logs_MessageBox.Show("パスワードが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("接続設定");
                    this.lst_selector.SelectedItem = "接続設定";
                    this.txt_passwd.Focus();
                    return false;
                }
            }
            //ダイジェスト認証のチェック

            //内線電話番号のチェック
            if (string.IsNullOrEmpty(this.txt_inner_number.Text))
            {
                // The extension number must be present and must pass Validation.IsNumeric. This
                // code applies no length or range limit to it.
                Logs_MessageBox.Show("内線電話番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_inner_number.Focus();
                return false;
            }
            if (!Validation.IsNumeric(this.txt_inner_number.Text))
            {
                Logs_MessageBox.Show("内線電話番号が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_inner_number.Focus();
                return false;
            }
            //内線電話番号のチェック

            //ポートのチェック
            if (string.IsNullOrEmpty(this.txt_port.Text))
            {
                Logs_MessageBox.Show("ポート番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_port.Focus();
                return false;
            }
            // The numeric test must pass before the int.Parse calls on the next check run.
            if (!Validation.IsNumeric(this.txt_port.Text))
            {
                Logs_MessageBox.Show("ポート番号が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_port.Focus();
                return false;
            }
            // The accepted range is 1000 to 65535, inclusive at both ends. For example, 5060
            // passes, while 999 and 65536 both fail. The text is parsed twice, and both calls give
            // the same value.
            if (int.Parse(this.txt_port.Text) < 1000 || int.Parse(this.txt_port.Text) > 65535)
            {
                Logs_MessageBox.Show("ポート番号には1000～65535の数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_port.Focus();
                return false;
            }
            //ポートのチェック

            //表示タイマーのチェック
            if (string.IsNullOrEmpty(this.txt_disp_timer.Text))
            {
                // The display timer must be non-empty and numeric. This code applies no lower or
                // upper bound to it, unlike the two port fields.
                Logs_MessageBox.Show("表示タイマーが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_disp_timer.Focus();
                return false;
            }
            if (!Validation.IsNumeric(this.txt_disp_timer.Text))
            {
                Logs_MessageBox.Show("表示タイマーが数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_disp_timer.Focus();
                return false;
            }
            //表示タイマーのチェック

            //Listenするポートのチェック
            if (string.IsNullOrEmpty(this.txt_cti_port.Text))
            {
                // The listen port follows the same empty-then-numeric order as the SIP port.
                Logs_MessageBox.Show("Listenするポート番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_cti_port.Focus();
                return false;
            }
            if (!Validation.IsNumeric(this.txt_cti_port.Text))
            {
                Logs_MessageBox.Show("Listenするポート番号が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_cti_port.Focus();
                return false;
            }
            // Only a lower bound of 1000 is applied to the listen port. For example, 999 fails and
            // 1000 passes. This check has no upper limit of 65535, unlike the SIP port check.
            if (int.Parse(this.txt_cti_port.Text) < 1000)
            {
                Logs_MessageBox.Show("Listenするポート番号には1000以上の数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("接続設定");
                this.lst_selector.SelectedItem = "接続設定";
                this.txt_cti_port.Focus();
                return false;
            }
            //Listenするポートのチェック

            //通知方法のチェック（音声ガイダンスが、選択されている場合）
            if (this.rbtn_onsei.Checked)
            {
                //登録済みの再生回数
                if (string.IsNullOrEmpty(this.txt_tou_saisei_kaisu.Text))
                {
                    // This whole block runs only while rbtn_onsei is checked, so voice-guidance
                    // fields left blank do not matter for other notification choices. Its errors
                    // switch to the "着信時の通知方法" page. The registered-number fields are checked
                    // before the unregistered-number fields.
                    Logs_MessageBox.Show("電話番号が登録済み時の再生回数が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_tou_saisei_kaisu.Focus();
                    return false;
                }
                // The play count for a registered number must be numeric, but no range is applied.
                // Whatever IsNumeric accepts passes here.
                if (!Validation.IsNumeric(this.txt_tou_saisei_kaisu.Text))
                {
                    Logs_MessageBox.Show("電話番号が登録済み時の再生回数が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_tou_saisei_kaisu.Focus();
                    return false;
                }
                // For a registered number, only the first text field is required here.
                if (string.IsNullOrEmpty(this.txt_tou_mongon1.Text))
                {
                    Logs_MessageBox.Show("電話番号が登録済み時の文言が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_tou_mongon1.Focus();
                    return false;
                }
                //未登録時の再生回数
                if (string.IsNullOrEmpty(this.txt_mitou_saisei_kaisu.Text))
                {
                    // The play count for an unregistered number gets the same two checks as the
                    // registered one: non-empty, then numeric.
                    Logs_MessageBox.Show("電話番号が未登録時の再生回数が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_mitou_saisei_kaisu.Focus();
                    return false;
                }
                if (!Validation.IsNumeric(this.txt_mitou_saisei_kaisu.Text))
                {
                    Logs_MessageBox.Show("電話番号が未登録時の再生回数が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_mitou_saisei_kaisu.Focus();
                    return false;
                }
                // For an unregistered number, both the first half and the second half of the text
                // are required, and the first half is checked first.
                if (string.IsNullOrEmpty(this.txt_mitou_mongon1.Text))
                {
                    Logs_MessageBox.Show("電話番号が未登録時の文言前半が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_mitou_mongon1.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_mitou_mongon2.Text))
                {
                    Logs_MessageBox.Show("電話番号が未登録時の文言後半が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_mitou_mongon2.Focus();
                    return false;
                }
            }
            //通知方法のチェック（オトが、選択されている場合）
            if (this.rbtn_oto.Checked)
            {
                // When rbtn_oto is checked, only a non-empty WAV path is required. The method does
                // not check whether the file exists or is a valid WAV file.
                if (string.IsNullOrEmpty(this.txt_wav_fname.Text))
                {
                    Logs_MessageBox.Show("WAVファイルのパス名が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時の通知方法");
                    this.lst_selector.SelectedItem = "着信時の通知方法";
                    this.txt_wav_fname.Focus();
                    return false;
                }
            }

            //名前のチェック
            if (string.IsNullOrEmpty(this.Txt_Name.Text))
            {
                // From here on, the mail account checks run every time, whatever notification
                // method is chosen. Their errors switch to the "メールアカウント設定" page.
                Logs_MessageBox.Show("名前が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_Name.Focus();
                return false;
            }
            //名前のチェック

            //電子メールアドレスのチェック
            if (string.IsNullOrEmpty(this.Txt_MailAddress.Text))
            {
                // The mail address is tested only for being non-empty. Its format is not checked.
                Logs_MessageBox.Show("電子メールアドレスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_MailAddress.Focus();
                return false;
            }
            //電子メールアドレスのチェック

            //受信メールサーバーアドレスのチェック
            if (string.IsNullOrEmpty(this.Txt_RecvMail_SvrAddr.Text))
            {
                Logs_MessageBox.Show("受信メールサーバーアドレスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_RecvMail_SvrAddr.Focus();
                return false;
            }
            //受信メールサーバーアドレスのチェック

            //受信メールサーバーポート番号のチェック
            if (string.IsNullOrEmpty(this.Txt_RecvMail_SvrPort.Text))
            {
                // The receiving mail server port is tested only for being non-empty, with no
                // numeric or range check. So text such as "abc" passes here.
                Logs_MessageBox.Show("受信メールサーバーポート番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_RecvMail_SvrPort.Focus();
                return false;
            }
            //受信メールサーバーポート番号のチェック

            //送信メールサーバーアドレスのチェック
            if (string.IsNullOrEmpty(this.Txt_SendMail_SvrAddr.Text))
            {
                Logs_MessageBox.Show("送信メールサーバーアドレスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_SendMail_SvrAddr.Focus();
                return false;
            }
            //送信メールサーバーアドレスのチェック

            //送信メールサーバーポート番号のチェック
            if (string.IsNullOrEmpty(this.Txt_SendMail_SvrPort.Text))
            {
                // The sending mail server port has the same empty-only rule as the receiving port.
                Logs_MessageBox.Show("送信メールサーバーポート番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_SendMail_SvrPort.Focus();
                return false;
            }
            //送信メールサーバーポート番号のチェック

            //受信ポーリング間隔のチェック
            if (string.IsNullOrEmpty(this.txt_receive_poring.Text))
            {
                // The polling interval gets three checks in order: non-empty, numeric, then at
                // least 1.
                Logs_MessageBox.Show("受信ポーリング間隔が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.txt_receive_poring.Focus();
                return false;
            }
            if (!Validation.IsNumeric(this.txt_receive_poring.Text))
            {
                Logs_MessageBox.Show("受信ポーリング間隔が数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.txt_receive_poring.Focus();
                return false;
            }
            // The interval is parsed with TryParse after IsNumeric. If TryParse returns false, the
            // lower-bound test below is skipped, and validation moves on to the account name.
            if (int.TryParse(this.txt_receive_poring.Text, out int poring_interval))
            {
                // For example, "0" fails here, while "1" and "15" pass.
                if (poring_interval < 1)
                {
                    Logs_MessageBox.Show("受信ポーリング間隔は１以上の数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("メールアカウント設定");
                    this.lst_selector.SelectedItem = "メールアカウント設定";
                    this.txt_receive_poring.Focus();
                    return false;
                }

            }
            //受信ポーリング間隔のチェック

            //アカウント名のチェック
            if (string.IsNullOrEmpty(this.Txt_Account.Text))
            {
                // The account name is tested only for being non-empty.
                Logs_MessageBox.Show("アカウント名が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_Account.Focus();
                return false;
            }
            //アカウント名のチェック

            //パスワードのチェック （その2: メールアカウント設定のパスワード欄に入力したパスワード）
            if (string.IsNullOrEmpty(this.Txt_MPasswd.Text))
            {
                // This is the mail account password, which is a different control from txt_passwd
                // on the connection page. It is required every time, even when digest
                // authentication is not used.
                Logs_MessageBox.Show("パスワードが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.select_gamen("メールアカウント設定");
                this.lst_selector.SelectedItem = "メールアカウント設定";
                this.Txt_MPasswd.Focus();
                return false;
            }
            //パスワードのチェック （その2: メールアカウント設定のパスワード欄に入力したパスワード）

            //レ点が入っていれば、通知先メールアドレスは、必須入力

            //通知先メールアドレス1のチェック
            if (this.chk_mail_1.Checked)
            {
                // Each notification address is required only while its own checkbox is ticked. An
                // unticked row is skipped even if its text is blank, and a filled-in address is
                // not checked for format. The rows are checked in order 1, 2, 3.
                if (string.IsNullOrEmpty(this.Txt_tsuuchisakiMailAddr_1.Text))
                {
                    Logs_MessageBox.Show("通知先メールアドレス1が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時メール通知");
                    this.lst_selector.SelectedItem = "着信時メール通知";
                    this.Txt_tsuuchisakiMailAddr_1.Focus();
                    return false;
                }
            }
            //通知先メールアドレス1のチェック
            //通知先メールアドレス2のチェック
            if (this.chk_mail_2.Checked)
            {
                // Row 2 follows the same rule as row 1: it is needed only if chk_mail_2 is ticked.
                if (string.IsNullOrEmpty(this.Txt_tsuuchisakiMailAddr_2.Text))
                {
                    Logs_MessageBox.Show("通知先メールアドレス2が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時メール通知");
                    this.lst_selector.SelectedItem = "着信時メール通知";
                    this.Txt_tsuuchisakiMailAddr_2.Focus();
                    return false;
                }
            }
            //通知先メールアドレス2のチェック
            //通知先メールアドレス3のチェック
            if (this.chk_mail_3.Checked)
            {
                // Row 3 follows the same rule: it is needed only if chk_mail_3 is ticked.
                if (string.IsNullOrEmpty(this.Txt_tsuuchisakiMailAddr_3.Text))
                {
                    Logs_MessageBox.Show("通知先メールアドレス3が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時メール通知");
                    this.lst_selector.SelectedItem = "着信時メール通知";
                    this.Txt_tsuuchisakiMailAddr_3.Focus();
                    return false;
                }
            }
            //通知先メールアドレス3のチェック

            //着信時メールタイトルと着信のお知らせは、通知先メールアドレスのいずれかにレ点が入っていれば、必須
            if (this.chk_mail_1.Checked || this.chk_mail_2.Checked || this.chk_mail_3.Checked)
            {
                //着信時メールタイトルのチェック
                if (string.IsNullOrEmpty(this.txt_mail_title.Text))
                {
                    // The mail title is needed once any of the three notification boxes is ticked.
                    // For example, ticking only chk_mail_2 still makes it required. When no box is
                    // ticked, a blank title passes.
                    Logs_MessageBox.Show("メールのタイトル（件名）（着信）が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時メール通知");
                    this.lst_selector.SelectedItem = "着信時メール通知";
                    this.txt_mail_title.Focus();
                    return false;
                }
                //着信のお知らせのチェック
                if (!this.rbtn_tsuuchi_all.Checked && !this.rbtn_tsuuchi_kokyaku.Checked)
                {
                    // One of the two notification-scope radio buttons must be selected. If neither
                    // is, focus goes to rbtn_tsuuchi_all, the first choice.
                    Logs_MessageBox.Show("着信のお知らせが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("着信時メール通知");
                    this.lst_selector.SelectedItem = "着信時メール通知";
                    this.rbtn_tsuuchi_all.Focus();
                    return false;
                }
            }
            //着信時メールタイトルと着信のお知らせは、通知先メールアドレスに必須チェックのチェック

            //電話番号検索サイトのチェック
            if (this.chk_web_1.Checked)
            {
                //1
                if (string.IsNullOrEmpty(this.txt_site_1.Text))
                {
                    // Each of the five lookup-site rows is checked only while its checkbox is
                    // ticked. The site name is checked before the URL, so when both are blank only
                    // the name message shows. Errors switch to the "電話番号検索サイト" page. The URL text
                    // is tested only for being non-empty.
                    Logs_MessageBox.Show("サイト名1が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_site_1.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_url_1.Text))
                {
                    Logs_MessageBox.Show("URL文字列1が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_url_1.Focus();
                    return false;
                }
            }

            //2
            if (this.chk_web_2.Checked)
            {
                // Row 2 applies the same name-then-URL rule, and only while chk_web_2 is ticked.
                if (string.IsNullOrEmpty(this.txt_site_2.Text))
                {
                    Logs_MessageBox.Show("サイト名2が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_site_2.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_url_2.Text))
                {
                    Logs_MessageBox.Show("URL文字列2が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_url_2.Focus();
                    return false;
                }
            }



            //3
            if (this.chk_web_3.Checked)
            {
                // Row 3 applies the same rule, and only while chk_web_3 is ticked.
                if (string.IsNullOrEmpty(this.txt_site_3.Text))
                {
                    Logs_MessageBox.Show("サイト名3が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_site_3.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_url_3.Text))
                {
                    Logs_MessageBox.Show("URL文字列3が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_url_3.Focus();
                    return false;
                }
            }


            //4
            if (this.chk_web_4.Checked)
            {
                // Row 4 applies the same rule, and only while chk_web_4 is ticked.
                if (string.IsNullOrEmpty(this.txt_site_4.Text))
                {
                    Logs_MessageBox.Show("サイト名4が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";                   
                    this.txt_site_4.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_url_4.Text))
                {
                    Logs_MessageBox.Show("URL文字列4が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_url_4.Focus();
                    return false;
                }
            }


            //5
            if (this.chk_web_5.Checked)
            {
                // Row 5 applies the same rule, and only while chk_web_5 is ticked.
                if (string.IsNullOrEmpty(this.txt_site_5.Text))
                {
                    Logs_MessageBox.Show("サイト名5が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_site_5.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txt_url_5.Text))
                {
                    Logs_MessageBox.Show("URL文字列5が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.select_gamen("電話番号検索サイト");
                    this.lst_selector.SelectedItem = "電話番号検索サイト";
                    this.txt_url_5.Focus();
                    return false;
                }
            }

            // The method reaches this line only after every check that applies has passed. In that
            // case no message is shown and the page and focus are left as they were.
            return true;
        }
        /// <summary>
        /// IPアドレスの検証
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public bool CheckIPAddress(String ip)
        {
            int count = ip.Length - ip.Replace(".", "").Length;
            //「.」で区切られた文字数
            if (count != 3)
            {
                // For example, "1.2.3" gives a count of 2 and "1.2.3.4.5" gives 4, so both return
                // false before any part is parsed.
                return false;
            }

            // With exactly three dots, Split returns exactly four parts. An empty part, such as
            // the middle one in "1..2.3", is the empty string and fails the parse below.
            String[] ip_parts = ip.Split('.');
            foreach (string s in ip_parts)
            {
                //数値以外のものがないか
                try
                {
                    // int.Parse with default styles also accepts surrounding white space, a
                    // leading sign and leading zeros. So parts such as " 1", "+1" or "001" get
                    // past this test.
                    int.Parse(s);
                }
                catch
                {
                    // The bare catch turns any parse exception into false. This covers non-digit
                    // text and values beyond the int range.
                    return false;
                }

                //意味のない値ではないか
                if (int.Parse(s) < 0 || int.Parse(s) > 255)
                {
                    return false;
                }
            }

            // All four parts have parsed and are in range, so the address is accepted.
            return true;
        }

    }

}
