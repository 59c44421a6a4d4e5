/*
 * Belongs to the Settei settings form. It loads the outside-line table from the local SQL Server
 * Compact database into a grid, copies the form's controls into the application settings when the
 * register button is pressed, tests the mail account with MailKit over POP3 or IMAP, and switches
 * which settings panel is visible. Registering runs in a fixed order: confirmation, inp_check, an
 * optional mail test when receive polling is on, the settings copy and Save, and then
 * input_setting_for_db. The dialog closes with OK only after all of these succeed. When the mail
 * test fails, select_gamen brings up the mail-account panel so the user can correct it. The form's
 * controls and Properties.Settings.Default are the state shared between these methods.
 */
using System;
using Hikari_Denwa_CTI_Popup;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using MimeKit;
using MailKit;
using MailKit.Net.Pop3;
using MailKit.Net.Imap;
using System.Collections.Generic;

namespace Hikari_Denwa_CTI
{
    public partial class Settei : Form
        {
        #region 【読込】外線DB取得
        //*********************************
        //外線DB取得
        //*********************************
        private bool select_gaisen_from_DB()
        {
            // Stays false unless the query, the grid binding and the row selection all finish
            // without throwing.
            bool flg_ret = false;

            //DB接続
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            // The connection stays open for the fill below, and the finally block closes it
            // whether the query succeeds or fails.
            cn.Open();

            try
            {
                // SQLコマンド作成
                string strSQL = "SELECT\r\n" +
                                "id as ID,\r\n" +
                                "gaisen_tel as 電話番号,\r\n" +
                                "youto as 種別,\r\n" +
                                "daihyou_tel as 表示電話番号\r\n" +
                                "FROM m_gaisen\r\n" +
                                "ORDER BY id ASC\r\n";

                // The SQL aliases become the grid's column names, and the width lines and the ID
                // lookup below index columns by those names, so renaming an alias means changing
                // those lines too.
                DataSet dsTable = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(strSQL, cn))
                {
                    // Fill builds one table from the single SELECT, which is why Tables[0] is read
                    // below. Because the connection is already open, Fill leaves it open.
                    da.Fill(dsTable);
                    da.Dispose();
                }

                // Binding the table makes the grid generate one column per alias. If an alias is
                // missing, the Columns[...] lookups below throw, and the catch reports the error.
                dgv_gaisen_ichiran.DataSource = dsTable.Tables[0];

                dgv_gaisen_ichiran.RowHeadersWidth = 25;
                // Widths are fixed pixel values for the four generated columns. The row header is
                // narrowed to 25 so the ID column fits.
                dgv_gaisen_ichiran.Columns["ID"].Width = 43;
                dgv_gaisen_ichiran.Columns["電話番号"].Width = 128;
                dgv_gaisen_ichiran.Columns["表示電話番号"].Width = 128;
                dgv_gaisen_ichiran.Columns["種別"].Width = 128;

                // Clears the current cell so the grid starts with no focused cell before the rows
                // are marked as selected.
                dgv_gaisen_ichiran.CurrentCell = null;

                // Row 0 is marked as the default selection whenever the grid has rows. The loop
                // below also marks the row whose ID matches txt_gaisen_id.
                if (dgv_gaisen_ichiran.Rows.Count > 0)
                {
                    dgv_gaisen_ichiran.Rows[0].Selected = true;
                }

                for (int i = 0; i < dgv_gaisen_ichiran.RowCount; i++)
                {
                    // Compares the ID cell's text with the trimmed text box. For example, ID 3
                    // matches " 3 ". The break stops at the first match, because id values come
                    // from the ordered id column.
                    if (dgv_gaisen_ichiran.Rows[i].Cells["ID"].Value.ToString() == txt_gaisen_id.Text.Trim())
                    {
                        dgv_gaisen_ichiran.Rows[i].Selected = true;
                        break;
                    }
                }
                // Success is reported only after the grid is bound and the selection is set.
                flg_ret = true;
            }
            catch (Exception ex)
            {
                // Any error from the query, the binding or a column lookup is shown in a message
                // box, and the method returns false instead of throwing.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                flg_ret = false;
            }
            finally
            {
                // Closes the connection on both the success and the error path.
                cn.Close();
            }
            // Returns true when the grid is loaded, and false after an error has been shown.
            return flg_ret;
        }
        #endregion
        #region 【実行】登録ボタンclick
        //*********************************
        //登録ボタンclick
        //*********************************
        private void btn_input_Click(object sender, EventArgs e)
        {

            // The whole handler is inside one try. An exception anywhere, including from a
            // settings assignment or the database write, shows its message, resets the cursor and
            // leaves the dialog open.
            try
            {
                // Choosing Cancel at this prompt leaves the handler with nothing saved.
                if (Logs_MessageBox.Show("設定を登録してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {

                    // メール連携チェック
                    if (this.inp_check())
                    {
                        // The live mail test runs only when receive polling is checked. The
                        // warning offers only OK, so the test always follows it, and a failed test
                        // returns before any setting is written.
                        if (chk_receive_poring.Checked == true)//着信時のポーリング機能が有効になっているとき
                        {
                            Logs_MessageBox.Show("入力したメールアカウント設定で\r\nメールが正しく受信できるかチェックを行います。\r\n\r\nチェックを行いたくない場合は、受信ポーリング開始のチェックを外してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // inp_mail_check has already shown its own errors and may have
                            // switched to the mail-account panel, so this path only needs to
                            // return.
                            if (this.inp_mail_check() == false)
                            {
                                return;
                            }
                        }

                        // Sets the wait cursor for the settings copy and the database write. The
                        // cursor is reset on the failure path, the success path and in the catch
                        // below.
                        Cursor.Current = Cursors.WaitCursor;

                        //アプリケーション設定保存
                        Properties.Settings.Default.sip_svr_addr = txt_sip_svr_addr.Text;                   //SIPサーバIPアドレス
                        // Stores the combo box's displayed text, not an index.
                        Properties.Settings.Default.cmb_dijest_ninsyou = cmb_dijest_ninsyou.Text;           //ダイジェスト認証使用

                        // The account fields are copied as plain text. This handler does no
                        // numeric or format check on them.
                        Properties.Settings.Default.user_id = txt_user_id.Text;                             //NTT提供のユーザーID
                        Properties.Settings.Default.inner_number = txt_inner_number.Text;                   //NTT提供の内線番号
                        Properties.Settings.Default.passwd = txt_passwd.Text;                               //NTT提供のパスワード

                        // The port is kept as a string in the settings. Any conversion to a number
                        // happens where it is read.
                        Properties.Settings.Default.port = txt_port.Text;                                   //NTT提供のポート番号 

                        // Stored as typed text, the same as the message and repeat-count fields
                        // that follow.
                        Properties.Settings.Default.disp_timer = txt_disp_timer.Text;                       //ポップアップ表示時間

                        Properties.Settings.Default.tou_mess = txt_tou_mongon1.Text;                        //通話中応答メッセージ
                        Properties.Settings.Default.tou_saisei_kaisu = txt_tou_saisei_kaisu.Text;           //通話中応答メッセージ再生回数

                        Properties.Settings.Default.mitou_mess1 = txt_mitou_mongon1.Text;                   //未登録時応答メッセージ
                        Properties.Settings.Default.mitou_mess2 = txt_mitou_mongon2.Text;                   //未登録時応答メッセージ
                        Properties.Settings.Default.mitou_saisei_kaisu = txt_mitou_saisei_kaisu.Text;       //未登録時応答メッセージ再生回数

                        Properties.Settings.Default.wav_file = txt_wav_fname.Text;                          //未登録時応答メッセージwav

                        //着時動作 1:音声 2:音 3:なし
                        if (rbtn_onsei.Checked == true)
                        {
                            Properties.Settings.Default.tyakushin_dousa = "1";
                        }
                        else if (rbtn_oto.Checked == true)
                        {
                            Properties.Settings.Default.tyakushin_dousa = "2";
                        }
                        else if (rbtn_none.Checked == true)
                        {
                            Properties.Settings.Default.tyakushin_dousa = "3";
                        }
                        else
                        {
                            // When none of the three radio buttons is checked, the value falls
                            // back to 1, the same code as the voice option.
                            Properties.Settings.Default.tyakushin_dousa = "1";
                        }

                        //IMAPアカウントエイリアス
                        Properties.Settings.Default.IMAP4_AccountNM = txt_imap_account.Text;

                        //受信ポーリング間隔
                        Properties.Settings.Default.Recv_Poring = txt_receive_poring.Text;
                        //受信ポーリング開始
                        if (chk_receive_poring.Checked == true)
                        {
                            // Polling is stored as the strings ON and OFF, unlike the 1 or
                            // empty-string convention used by the other checkboxes, so readers
                            // must compare against these exact strings.
                            Properties.Settings.Default.Recv_Poring_Flag = "ON";
                        }
                        else
                        {
                            Properties.Settings.Default.Recv_Poring_Flag = "OFF";
                        }

                        Properties.Settings.Default.USER_NM = Txt_Name.Text;                                //通知元メールアカウント表示名

                        Properties.Settings.Default.Mail = Txt_MailAddress.Text;                            //通知元メールアドレス

                        //アカウント種別 ■１=POP３／２＝ＩＭＡＰ
                        if (Cmb_AccountKbn.Text == "ＰＯＰ３")
                        {
                            // Matches the full-width combo text exactly. Any other text, including
                            // an empty selection, stores an empty string. inp_mail_check uses the
                            // same text and treats everything except POP3 as IMAP.
                            Properties.Settings.Default.AccountKbn = "1";
                        }
                        else if (Cmb_AccountKbn.Text == "ＩＭＡＰ")
                        {
                            Properties.Settings.Default.AccountKbn = "2";
                        }
                        else
                        {
                            Properties.Settings.Default.AccountKbn = "";
                        }

                        // Server addresses and ports are saved as entered. Only inp_mail_check
                        // parses the receive port into a number.
                        Properties.Settings.Default.RecvSvr_Addr = Txt_RecvMail_SvrAddr.Text;              //受信メールサーバーアドレス
                        Properties.Settings.Default.RecvSvr_Port = Txt_RecvMail_SvrPort.Text;              //受信メールサーバーポート
                        Properties.Settings.Default.SendSvr_Addr = Txt_SendMail_SvrAddr.Text;              //送信メールサーバーアドレス
                        Properties.Settings.Default.SendSvr_Port = Txt_SendMail_SvrPort.Text;              //送信メールサーバーポート

                        //受信メールサーバーＳＳＬ設定使用 ■１=使用する
                        if (Chk_RecvMail_SSL.Checked == true)
                        {
                            // Checkboxes from here on follow one convention: "1" when checked and
                            // an empty string when unchecked.
                            Properties.Settings.Default.RecvSvr_SSL = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.RecvSvr_SSL = "";
                        }

                        //送信メールサーバーＳＳＬ設定使用 ■１=使用する
                        if (Chk_SendMail_SSL.Checked == true)
                        {
                            Properties.Settings.Default.SendSvr_SSL = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.SendSvr_SSL = "";
                        }

                        //ＳＭＴＰ認証初設定■１＝行なう
                        if (Chk_SMTP.Checked == true)
                        {
                            Properties.Settings.Default.SMTP_Auth = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.SMTP_Auth = "";
                        }

                        // Stores the displayed authentication-method text, in the same way as the
                        // digest-authentication combo.
                        Properties.Settings.Default.SMTP_Auth_Houshiki = cmb_ninsyo_houshiki.Text;              //認証方式

                        Properties.Settings.Default.AccountNM = Txt_Account.Text;                                      //メールアカウント
                        Properties.Settings.Default.MPasswd = Txt_MPasswd.Text;                                        //パスワード
/////////////////////////////////////////////
                        //通知①
                        if (chk_mail_1.Checked == true)
                        {
                            // The three notification flags pair by number with the three recipient
                            // addresses and the three character-code combos that follow.
                            Properties.Settings.Default.Tsuuchi1 = "1";

                        }
                        else
                        {
                            Properties.Settings.Default.Tsuuchi1 = "";

                        }

                        //通知②
                        if (chk_mail_2.Checked == true)
                        {
                            Properties.Settings.Default.Tsuuchi2 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.Tsuuchi2 = "";
                        }

                        //通知③
                        if (chk_mail_3.Checked == true)
                        {
                            Properties.Settings.Default.Tsuuchi3 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.Tsuuchi3 = "";

                        }
                        //送信先メールアドレス①
                        Properties.Settings.Default.Tsuuchi_Maddr_1 = Txt_tsuuchisakiMailAddr_1.Text;

                        //送信先メールアドレス②
                        Properties.Settings.Default.Tsuuchi_Maddr_2 = Txt_tsuuchisakiMailAddr_2.Text;

                        //送信先メールアドレス③
                        Properties.Settings.Default.Tsuuchi_Maddr_3 = Txt_tsuuchisakiMailAddr_3.Text;

                        //文字コード１
                        Properties.Settings.Default.MojiCode1 = Cmb_MojiCode_1.Text;
                        //文字コード２
                        Properties.Settings.Default.MojiCode2 = Cmb_MojiCode_2.Text;
                        //文字コード３
                        Properties.Settings.Default.MojiCode3 = Cmb_MojiCode_3.Text;
                        //タイトル
                        Properties.Settings.Default.Mail_Title = txt_mail_title.Text;

                        //通知方法 ●ユーザー入力モード　●■１=ユーザー入力モード　２＝固定フォーマットモード
                        if (rbtn_tsuuchi_all.Checked == true && rbtn_tsuuchi_kokyaku.Checked == false)
                        {
                            // Stores 1 only when the all option is checked and the kokyaku option
                            // is not, and 2 for the reverse. If both or neither are checked, it
                            // stores an empty string.
                            Properties.Settings.Default.Oshirase = "1";
                        }
                        else if (rbtn_tsuuchi_all.Checked == false && rbtn_tsuuchi_kokyaku.Checked == true)
                        {
                            Properties.Settings.Default.Oshirase = "2";
                        }
                        else
                        {
                            Properties.Settings.Default.Oshirase = "";
                        }

                        if (rbtn_kitei.Checked == true)
                        {
                            // Stores 1 for the kitei option and 2 for the customize option. If
                            // neither is checked, it stores an empty string.
                            Properties.Settings.Default.chk_mail_tsuuchi_houhou = "1";
                        }
                        else if (rbtn_customize.Checked == true)
                        {
                            Properties.Settings.Default.chk_mail_tsuuchi_houhou = "2";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_mail_tsuuchi_houhou = "";
                        }
/////////////////////////////////////////////
                        //設定検索
                        //サイト１　□
                        if (chk_web_1.Checked == true)
                        {
                            // The five site flags use the 1 or empty-string convention. Each pairs
                            // by number with site_n and url_str_n below, so site 3's flag, name
                            // and URL share the suffix 3.
                            Properties.Settings.Default.chk_web_1 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_web_1 = "";
                        }

                        //サイト２　□
                        if (chk_web_2.Checked == true)
                        {
                            Properties.Settings.Default.chk_web_2 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_web_2 = "";
                        }

                        //サイト３　□
                        if (chk_web_3.Checked == true)
                        {
                            Properties.Settings.Default.chk_web_3 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_web_3 = "";
                        }

                        //サイト４　□
                        if (chk_web_4.Checked == true)
                        {
                            Properties.Settings.Default.chk_web_4 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_web_4 = "";
                        }

                        //サイト５　□
                        if (chk_web_5.Checked == true)
                        {
                            Properties.Settings.Default.chk_web_5 = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_web_5 = "";
                        }

                        //サイト名１
                        Properties.Settings.Default.site_1 = txt_site_1.Text;
                        //サイト名２
                        Properties.Settings.Default.site_2 = txt_site_2.Text;
                        //サイト名３
                        Properties.Settings.Default.site_3 = txt_site_3.Text;
                        //サイト名４
                        Properties.Settings.Default.site_4 = txt_site_4.Text;
                        //サイト名５
                        Properties.Settings.Default.site_5 = txt_site_5.Text;
                        //URL１
                        Properties.Settings.Default.url_str_1 = txt_url_1.Text;
                        //URL２
                        Properties.Settings.Default.url_str_2 = txt_url_2.Text;
                        //URL３
                        Properties.Settings.Default.url_str_3 = txt_url_3.Text;
                        //URL４
                        Properties.Settings.Default.url_str_4 = txt_url_4.Text;
                        //URL５
                        Properties.Settings.Default.url_str_5 = txt_url_5.Text;

                        //待受ポート
                        Properties.Settings.Default.listen_port = txt_cti_port.Text;

/////////////////////////////////////////////
                        //ポップアップ表示場所

                        //ポップアップ表示方法 ■１→「通常ﾓｰﾄﾞ」／２→「他の画面の邪魔にならないﾓｰﾄﾞ」／※３→表示しない　4=トースト通知
                        if (rbtn_normal_size.Checked == true)
                        {
                            // Popup display codes run from 1 to 4 in radio-button order, and when
                            // nothing is checked the value falls back to 1, the normal size.
                            Properties.Settings.Default.popup_disp = "1";
                        }
                        else if (rbtn_mini_size.Checked == true)
                        {
                            Properties.Settings.Default.popup_disp = "2";
                        }
                        else if (rbtn_no_disp.Checked == true)
                        {
                            Properties.Settings.Default.popup_disp = "3";
                        }
                        else if (rbtn_toast.Checked == true)
                        {
                            Properties.Settings.Default.popup_disp = "4";
                        }
                        else
                        {
                            // The fallback matches the normal-size code, so an unchecked group
                            // still stores a valid value.
                            Properties.Settings.Default.popup_disp = "1";
                        }

                        //トースト通知設定 　■１→「規定」／２→「カスタム」
                        if (rbtn_toast_kitei.Checked == true)
                        {
                            // Any state other than the kitei option being checked, including none
                            // checked, is stored as 2.
                            Properties.Settings.Default.Toast_tuuchi = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.Toast_tuuchi = "2";
                        }

                        Properties.Settings.Default.Toast_Title = txt_toast_title.Text;             //トースト通知の通知タイトル


                        //FAX着信時に表示しない ■１＝はい
                        if (chk_no_disp_on_fax.Checked == true)
                        {
                            // After this block, the transparency slider is stored as its value
                            // times ten. For example, slider position 7 is saved as 70.
                            Properties.Settings.Default.chk_no_disp_on_fax = "1";
                        }
                        else
                        {
                            Properties.Settings.Default.chk_no_disp_on_fax = "";
                        }

                        //トースト透明度
                        Properties.Settings.Default.trb_toumeido = trb_toumeido.Value * 10;

                        //普通のポップアップの表示場所
                        if (rbtn_normal_C.Checked)
                        {
                            // The normal popup position codes are 0 to 4, and centre (0) is also
                            // the fallback when no button is checked.
                            Properties.Settings.Default.disp_posi_normal = "0";
                        }
                        else if (rbtn_normal_RB.Checked)
                        {
                            Properties.Settings.Default.disp_posi_normal = "1";
                        }
                        else if (rbtn_normal_RT.Checked)
                        {
                            Properties.Settings.Default.disp_posi_normal = "2";
                        }
                        else if (rbtn_normal_LT.Checked)
                        {
                            Properties.Settings.Default.disp_posi_normal = "3";
                        }
                        else if (rbtn_normal_LB.Checked)
                        {
                            Properties.Settings.Default.disp_posi_normal = "4";
                        }
                        else//どのボタンにもチェックが入っていないなら０を入れる。念のため
                        {
                            Properties.Settings.Default.disp_posi_normal = "0";
                        }



                        //「他の画面の邪魔にならないポップアップ」のポップアップ表示場所
                        if (rbtn_mini_CT.Checked)
                        {
                            // The mini popup has its own numbering from 0 to 5. The same corner
                            // gets different codes in the two groups: the right-bottom position is
                            // 1 for the normal popup and 2 here.
                            Properties.Settings.Default.disp_poji_mini = "0";
                        }
                        else if (rbtn_mini_CB.Checked)
                        {
                            Properties.Settings.Default.disp_poji_mini = "1";
                        }
                        else if (rbtn_mini_RB.Checked)
                        {
                            Properties.Settings.Default.disp_poji_mini = "2";
                        }
                        else if (rbtn_mini_RT.Checked)
                        {
                            Properties.Settings.Default.disp_poji_mini = "3";
                        }
                        else if (rbtn_mini_LT.Checked)
                        {
                            Properties.Settings.Default.disp_poji_mini = "4";
                        }
                        else if (rbtn_mini_LB.Checked)
                        {
                            Properties.Settings.Default.disp_poji_mini = "5";
                        }
                        else//どのボタンにもチェックが入っていないなら０を入れる。念のため
                        {
                            // After this chain, each colour is stored as the signed ARGB integer
                            // of a text box's BackColor in text form. For example, opaque white is
                            // saved as -1.
                            Properties.Settings.Default.disp_poji_mini = "0";
                        }

                        //フォアカラー
                        Properties.Settings.Default.popupMini_box_argb = txt_foreColor.BackColor.ToArgb().ToString();
                        //バックカラー
                        Properties.Settings.Default.popupMini_back_argb = txt_backColor.BackColor.ToArgb().ToString();



                        // ｱﾌﾟﾘ設定
                        Properties.Settings.Default.Save();

                        // The settings above are saved to disk before this database write. If the
                        // write fails, those settings stay saved even though the dialog remains
                        // open.
                        if (this.input_setting_for_db() == true)
                        {
                            // After this message, the owner is cast to Main to refresh its port
                            // display. If the owner is not a Main form, the cast throws into the
                            // catch after both saves have already happened.
                            Logs_MessageBox.Show("設定を登録しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            //メイン画面のCTIポート表示を更新
                            ((Main)this.Owner).textBoxPortNo.Text = Properties.Settings.Default.listen_port;
                        }
                        else
                        {
                            // The dialog stays open, so the failed save is not taken as OK.
                            Logs_MessageBox.Show("設定の登録に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Resets the cursor here because the return below skips the reset that
                            // follows.
                            Cursor.Current = Cursors.Default;
                            // Leaves the dialog open without setting a DialogResult.
                            return;
                        }

                        // Resets the cursor on the success path before the dialog closes.
                        Cursor.Current = Cursors.Default;

                        // The dialog closes with OK only when the DB write succeeded.
                        this.DialogResult = DialogResult.OK;
                        // Setting DialogResult before Close lets the caller see OK. The only other
                        // exits, through the returns and the catch, leave the dialog open.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Also covers errors from the settings copy and from the cast to Main, and leaves
                // the dialog open.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Restores the cursor that may have been set to the wait cursor before the
                // failure.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #region 【実行】メール連携チェック
        //*********************************
        //メール連携チェック
        //*********************************
        /// <summary>
        /// メール連携チェック
        /// </summary>
        /// <returns></returns>
        private bool inp_mail_check()
        {
            // flg_ret becomes true only when the whole POP3 or IMAP sequence reaches its end.
            // chk_ng marks the mail-level failures that get the shared account-error message in
            // finally.
            bool flg_ret = false;
            bool chk_ng = false;
            // Every exception is caught below, so the cursor reset after the finally block is
            // always reached.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //受信メールのＳＳＬ設定
                MailKit.Security.SecureSocketOptions socketOptionRx = MailKit.Security.SecureSocketOptions.None;
                // Without SSL, the connection uses plain text. Auto lets MailKit choose SSL on
                // connect for the usual SSL ports, or STARTTLS when the server offers it.
                if (Chk_RecvMail_SSL.Checked == true)
                {
                    socketOptionRx = MailKit.Security.SecureSocketOptions.Auto;
                }

                //ＰＯＰ３の場合
                if (Cmb_AccountKbn.Text == "ＰＯＰ３")
                {
                    // Only the exact full-width POP3 text reaches this branch. Every other text,
                    // including empty, takes the IMAP branch.
                    using (var client = new Pop3Client())
                    {
                        // Locks the SyncRoot of the client created just above, around the whole
                        // connect, login and disconnect sequence.
                        lock (client.SyncRoot)
                        {
                            //受信メールサーバーに接続
                            client.Connect(Txt_RecvMail_SvrAddr.Text, int.Parse(Txt_RecvMail_SvrPort.Text), socketOptionRx);

                            // OAuth認証の場合にサポートされていないので削除
                            client.AuthenticationMechanisms.Remove("XOAUTH2");

                            // Logs in with the mail account name and password. If the mailbox is
                            // not empty, the next step downloads the first message (index 0) to
                            // prove retrieval works. A port that is not a number makes int.Parse
                            // throw a FormatException first.
                            client.Authenticate(Txt_Account.Text, Txt_MPasswd.Text);

                            // メールボックスが空でない時だけメールを取得する
                            if (client.Count > 0)
                            {
                                //受信ボックスのメールを取得している
                                client.GetMessage(0);
                            }

                            //切断
                            client.Disconnect(true);
                            // Set only after the disconnect, so a failure at any earlier step
                            // leaves the result false.
                            flg_ret = true;

                        }
                    }
                }
                else//ＩＭＡＰの場合
                {

                    // Mirrors the POP3 branch, but it proves access by listing folders instead of
                    // downloading a message.
                    using (var imap = new ImapClient())
                    {
                        // Same lock pattern as the POP3 branch, around the IMAP session.
                        lock (imap.SyncRoot)
                        {

                            //受信メールサーバーに接続
                            imap.Connect(Txt_RecvMail_SvrAddr.Text, int.Parse(Txt_RecvMail_SvrPort.Text), socketOptionRx);

                            // OAuth認証の場合にサポートされていないので削除
                            imap.AuthenticationMechanisms.Remove("XOAUTH2");

                            //IMAPアカウントエイリアスが入力されているか
                            if (string.IsNullOrEmpty(txt_imap_account.Text) == false)
                            {
                                // A non-empty IMAP alias is used as the login name in place of the
                                // mail account. The same rule applies to the alias saved by the
                                // register handler.
                                imap.Authenticate(txt_imap_account.Text, Txt_MPasswd.Text);
                            }
                            else
                            {
                                // With no alias, the IMAP login uses the same account name as
                                // POP3.
                                imap.Authenticate(Txt_Account.Text, Txt_MPasswd.Text);
                            }

                            //フォルダを取得
                            MailKit.IMailFolder data_folder;
                            // Takes the first personal namespace. If the server reports none, the
                            // index throws, and the general catch shows the message without
                            // setting chk_ng.
                            data_folder = imap.GetFolder(imap.PersonalNamespaces[0]);
                            // The subfolder list is requested only to prove that folder access
                            // works, and the result is discarded.
                            data_folder.GetSubfolders(false);

                            //切断
                            imap.Disconnect(true);
                            // Set only after a clean disconnect, the same as in the POP3 branch.
                            flg_ret = true;

                        }
                    }
                }
            }
            catch (MailKit.CommandException)
            {
                // Each MailKit-specific failure below only sets chk_ng. The user sees one
                // account-error message from the finally block instead of the raw exception text.
                chk_ng = true;
            }
            catch (MailKit.FolderNotFoundException)
            {
                chk_ng = true;
            }
            catch (MailKit.FolderNotOpenException)
            {
                chk_ng = true;
            }
            catch (MailKit.MessageNotFoundException)
            {
                chk_ng = true;
            }
            catch (MailKit.ProtocolException)
            {
                chk_ng = true;
            }
            catch (MailKit.ServiceNotAuthenticatedException)
            {
                chk_ng = true;
            }
            catch (MailKit.ServiceNotConnectedException)
            {
                chk_ng = true;
            }
            catch (MailKit.Security.AuthenticationException)
            {
                // Wrong credentials end up here, from either the POP3 or the IMAP Authenticate
                // call.
                chk_ng = true;
            }
            catch (Exception ex)
            {
                //そのようなホストは不明です。
                if (ex.Message.IndexOf("そのようなホストは不明です") >= 0)
                {
                    // Matches the Japanese wording of the host-lookup error. A failure with this
                    // wording is treated as an account error and also opens the mail panel.
                    Logs_MessageBox.Show("受信メールサーバーが見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    chk_ng = true;
                }
                else
                {
                    // Any other error, such as a non-numeric port, shows its raw message. chk_ng
                    // stays false, so the panel is not switched, but the result is still false.
                    Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Runs after any catch. For marked failures, it shows the general account message
                // and brings up the mail-account panel for correction.
                if (chk_ng == true)
                {
                    Logs_MessageBox.Show("メールアカウント設定に誤りがあります。\r\n設定が正しいか確認してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // select_gamen already sets the selector to this title, and the next line sets
                    // it again to the same value.
                    select_gamen("メールアカウント設定");//送受信メールの設定の画面を開く
                    lst_selector.SelectedItem = "メールアカウント設定";
                }

            }
            // Resets the cursor on both the success and the failure path.
            Cursor.Current = Cursors.Default;

            // True means the session completed. On false, the messages have already been shown, so
            // the register handler just returns.
            return flg_ret;

        }
        #endregion

        #region 【実行】選択バー操作関連

        /// <summary>
        /// 選択されたバー以外のパネルを閉じるメソッド 引数にバーの名前入力で操作可能
        /// </summary>
        /// <param name="title"></param>
        private void select_gamen(string title)
        {
            // Each case shows exactly one of the nine panels, hides the other eight and sets the
            // selector to the matching title. Adding a panel means adding it to every case,
            // including the default.
            switch (title)
            {
                //設定情報の画面を開く
                case "接続設定":
                    // The connection panel is the only one shown in this case, the same as in the
                    // default case.
                    lst_selector.SelectedItem = "接続設定";

                    pan_setsuzoku.Visible = true;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //自局番号設定画面を開く
                case "自局番号":
                    // Shows only the own-number panel.
                    lst_selector.SelectedItem = "自局番号";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = true;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //ステータスの画面を開く
                case "ステータス":
                    // Shows only the status panel.
                    lst_selector.SelectedItem = "ステータス";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = true;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;


                //ポップアップ表示方法の画面を開く
                case "ポップアップ表示方法":
                    // Shows only the popup-display panel.
                    lst_selector.SelectedItem = "ポップアップ表示方法";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = true;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //送受信メールの設定の画面を開く
                case "メールアカウント設定":
                    // inp_mail_check uses this title to bring the user back here after a failed
                    // account test.
                    lst_selector.SelectedItem = "メールアカウント設定";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = true;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //着信時の動作方法の画面を開く
                case "着信時の通知方法":
                    // Shows only the incoming-call notification panel.
                    lst_selector.SelectedItem = "着信時の通知方法";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = true;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //メール通知・ＦＡＸ着信時の動作表示方法の画面を開く
                case "着信時メール通知":
                    // Shows only the mail notification panel.
                    lst_selector.SelectedItem = "着信時メール通知";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = true;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;

                //登録設定検索サイトの画面を開く
                case "電話番号検索サイト":
                    // Shows only the search-site panel.
                    lst_selector.SelectedItem = "電話番号検索サイト";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = true;
                    pan_mainte.Visible = false;
                    break;

                // Shows only the maintenance panel.
                case "メンテナンス":
                    lst_selector.SelectedItem = "メンテナンス";
                    pan_setsuzoku.Visible = false;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = true;
                    break;

              
                // An unknown title, or a misspelled one, falls back to the connection panel and
                // resets the selector to match it.
                default:
                    lst_selector.SelectedItem = "接続設定";
                    pan_setsuzoku.Visible = true;
                    pan_jikyoku.Visible = false;
                    pan_status.Visible = false;
                    pan_popup.Visible = false;
                    pan_mail_account.Visible = false;
                    pan_tyakushin_tsuchi.Visible = false;
                    pan_mail_fax_tsuuchi.Visible = false;
                    pan_tel_kensaku.Visible = false;
                    pan_mainte.Visible = false;
                    break;
            }




        }

        #endregion
    }
}
