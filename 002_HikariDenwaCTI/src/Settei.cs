/*
 * Loads the stored application settings and two database lists into this settings form when it
 * opens. Settei_Load sets the caption from the TM setting and calls init_Form, which copies each
 * Properties.Settings.Default value into its control and fills the status grid and the office-line
 * grid. Only when init_Form returns true does Settei_Load call input_setting_for_db, and only when
 * that also returns true does it start timer1 and preselect the first list entry. Each step shows
 * its own error box and returns false on failure, which ends the load early with the cursor
 * restored. The form has to be shown with a Main form as its Owner, because init_Form reads the
 * state of Main's start button.
 */
using System;
using Hikari_Denwa_CTI_Popup;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using AutoUpdaterDotNET;
using System.Net.Mail;
using log4net;
using System.Collections.Concurrent;
using System.Threading;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Data.Common;
using MimeKit;
using MailKit.Net.Smtp;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Search;
using MailKit;
using MailKit.Security;

namespace Hikari_Denwa_CTI
{
    public partial class Settei : Form
    {
        /// <summary>
        /// Only builds the controls; none of them hold stored values until Settei_Load runs
        /// init_Form.
        /// </summary>
        public Settei()
        {
            InitializeComponent();
        }

        #region 初期起動

        /// <summary>
        /// 設定フォーム　ロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settei_Load(object sender, EventArgs e)
        {
            // Any exception from the steps below ends in one error box. The cursor reset after the
            // catch still runs in that case, so the wait cursor never stays on.
            try
            {
                // マウスポインタを砂時計にする
                Cursor.Current = Cursors.WaitCursor;

                // The comparison is exact and case-sensitive, so any TM value other than "LD+FAX",
                // including an empty one, gives the trial-mode caption.
                if (Properties.Settings.Default.TM != "LD+FAX")
                {
                    Text = "ひかり電話ＣＴＩ　設定（体験版モード）";
                }
                else
                {
                    Text = "ひかり電話ＣＴＩ　設定";
                }

                // init_Form has already shown its own error box when it returns false. Returning
                // here skips input_setting_for_db and the timer, so the form stays open with only
                // the fields filled before the failure.
                if (!init_Form())
                {
                    // マウスポインタを砂時計からデフォルトに戻す
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // Runs only after init_Form succeeded. A false result here likewise leaves timer1
                // stopped and no list entry preselected.
                if (!input_setting_for_db())
                {
                    // マウスポインタを砂時計からデフォルトに戻す
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // The timer is started only at this point, after both loading steps returned true.
                // With 1000 ms its Tick handler fires about once a second while the form is open.
                timer1.Interval = 1000;
                timer1.Start();

                // The item is looked up by its display text, so this string must match the list
                // item exactly.
                lst_selector.SelectedItem = "接続設定";
                this.Activate();
            }
            catch (Exception ex)
            {
                // Only the message text is shown and the exception is not rethrown, so the form
                // still opens.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // マウスポインタを砂時計からデフォルトに戻す
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// フォームの初期化
        /// </summary>
        /// <returns></returns>
        private bool init_Form()
        {
            // Stays false unless every section below runs without an exception and both grid loads
            // return true.
            bool rtn = false;

            try
            {
                #region 接続設定
                // Values are copied as the stored strings without checks. Port numbers and the
                // timer value stay plain text at this point.
                txt_sip_svr_addr.Text = Properties.Settings.Default.sip_svr_addr;
                cmb_dijest_ninsyou.Text = Properties.Settings.Default.cmb_dijest_ninsyou;
                txt_user_id.Text = Properties.Settings.Default.user_id; // User_Id
                txt_passwd.Text = Properties.Settings.Default.passwd; // パスワード
                txt_inner_number.Text = Properties.Settings.Default.inner_number; //内線番号
                txt_port.Text = Properties.Settings.Default.port; // 通信ポート
                txt_disp_timer.Text = Properties.Settings.Default.disp_timer;         // 着信履歴更新タイマー

                txt_cti_svr_addr.Text = Properties.Settings.Default.ip_addr; // IPアドレス
                // The stored MAC address passes through henkan_mac_addr before it is shown, so the
                // box may not hold the raw stored string.
                txt_mac_addr.Text = henkan_mac_addr(Properties.Settings.Default.mac_addr);

                txt_cti_port.Text = Properties.Settings.Default.listen_port; // ポート
                txt_client_count.Text = Properties.Settings.Default.client_count; // 接続クライアント数

                // 稼働状況
                if (((Main)Owner).butStart.Enabled)
                {
                    // An enabled start button on the owning Main form is taken to mean the service
                    // is stopped (grey); a disabled one means running (cyan). If Owner is null the
                    // member access throws, and if it is another form type the cast throws.
                    // init_Form's catch then shows the error and returns false.
                    txt_kadou_jyoutai.Text = "停止中";
                    txt_kadou_jyoutai.BackColor = Color.LightGray;
                }
                else
                {
                    txt_kadou_jyoutai.Text = "稼働中";
                    txt_kadou_jyoutai.BackColor = Color.Cyan;
                }

                #endregion

                #region 着信時 動作設定
                // '1' checks rbtn_onsei and enables only pan_onsei. '2' checks rbtn_oto and
                // enables only pan_oto. '3' checks rbtn_none and disables both panels. Any other
                // value, including empty, falls back to the '1' layout, so exactly one of the two
                // panels or neither is ever enabled.
                switch (Properties.Settings.Default.tyakushin_dousa)
                {
                    case "1":
                        rbtn_onsei.Checked = true;
                        pan_onsei.Enabled = true;
                        pan_oto.Enabled = false;
                        break;
                    case "2":
                        rbtn_oto.Checked = true;
                        pan_onsei.Enabled = false;
                        pan_oto.Enabled = true;
                        break;
                    case "3":
                        rbtn_none.Checked = true;
                        pan_onsei.Enabled = false;
                        pan_oto.Enabled = false;
                        break;
                    default:
                        rbtn_onsei.Checked = true;
                        pan_onsei.Enabled = true;
                        pan_oto.Enabled = false;
                        break;
                }

                // 通音時
                txt_tou_mongon1.Text = Properties.Settings.Default.tou_mess;
                // Repeat counts are kept as text; nothing here checks that they are numeric.
                txt_tou_saisei_kaisu.Text = Properties.Settings.Default.tou_saisei_kaisu;

                // 未応答時
                txt_mitou_mongon1.Text = Properties.Settings.Default.mitou_mess1;
                txt_mitou_mongon2.Text = Properties.Settings.Default.mitou_mess2;
                txt_mitou_saisei_kaisu.Text = Properties.Settings.Default.mitou_saisei_kaisu;

                // 音声ファイル
                txt_wav_fname.Text = Properties.Settings.Default.wav_file;
                #endregion

                #region 電話履歴外線接続先CSV取り込み 設定
                // 電話履歴CSVパターン
                txt_imap_account.Text = Properties.Settings.Default.IMAP4_AccountNM;
                // The polling interval is copied as text whether or not polling is switched on.
                txt_receive_poring.Text = Properties.Settings.Default.Recv_Poring;

                // This flag uses the word "ON", unlike the "1" flags below. "on", "1" or empty all
                // leave the box unchecked.
                if (Properties.Settings.Default.Recv_Poring_Flag == "ON")
                {
                    chk_receive_poring.Checked = true;
                }
                else
                {
                    chk_receive_poring.Checked = false;
                }
                #endregion

                #region メールアカウント設定
                Txt_Name.Text = Properties.Settings.Default.USER_NM;
                Txt_MailAddress.Text = Properties.Settings.Default.Mail;

                // "1" shows ＰＯＰ３ and hides the three IMAP account controls; "2" shows ＩＭＡＰ and
                // makes them visible. Any other value blanks the combo box and leaves those three
                // controls' visibility unchanged.
                if (Properties.Settings.Default.AccountKbn == "1")
                {
                    Cmb_AccountKbn.Text = "ＰＯＰ３";

                    lbl_imap_account.Visible = false;
                    lbl_imap_tyuuigaki.Visible = false;
                    txt_imap_account.Visible = false;

                }
                else if (Properties.Settings.Default.AccountKbn == "2")
                {
                    Cmb_AccountKbn.Text = "ＩＭＡＰ";

                    lbl_imap_account.Visible = true;
                    lbl_imap_tyuuigaki.Visible = true;
                    txt_imap_account.Visible = true;
                }
                else
                {
                    Cmb_AccountKbn.Text = "";
                }

                Txt_RecvMail_SvrAddr.Text = Properties.Settings.Default.RecvSvr_Addr;
                Txt_RecvMail_SvrPort.Text = Properties.Settings.Default.RecvSvr_Port;
                Txt_SendMail_SvrAddr.Text = Properties.Settings.Default.SendSvr_Addr;
                Txt_SendMail_SvrPort.Text = Properties.Settings.Default.SendSvr_Port;

                // Flags are stored as strings and only exactly "1" counts as on. "0", empty or
                // "true" all uncheck the box.
                if (Properties.Settings.Default.RecvSvr_SSL == "1")
                {
                    Chk_RecvMail_SSL.Checked = true;
                }
                else
                {
                    Chk_RecvMail_SSL.Checked = false;
                }

                if (Properties.Settings.Default.SendSvr_SSL == "1")
                {
                    Chk_SendMail_SSL.Checked = true;
                }
                else
                {
                    Chk_SendMail_SSL.Checked = false;
                }

                if (Properties.Settings.Default.SMTP_Auth == "1")
                {
                    Chk_SMTP.Checked = true;
                }
                else
                {
                    Chk_SMTP.Checked = false;
                }

                // Setting Text copies the stored string even if it matches none of the combo box's
                // items.
                cmb_ninsyo_houshiki.Text = Properties.Settings.Default.SMTP_Auth_Houshiki;

                Txt_Account.Text = Properties.Settings.Default.AccountNM;
                Txt_MPasswd.Text = Properties.Settings.Default.MPasswd;

                // The three notification check boxes follow the same "1"-only rule, each paired
                // with the address and encoding boxes filled just after.
                if (Properties.Settings.Default.Tsuuchi1 == "1")
                {
                    chk_mail_1.Checked = true;
                }
                else
                {
                    chk_mail_1.Checked = false;
                }

                if (Properties.Settings.Default.Tsuuchi2 == "1")
                {
                    chk_mail_2.Checked = true;
                }
                else
                {
                    chk_mail_2.Checked = false;
                }

                if (Properties.Settings.Default.Tsuuchi3 == "1")
                {
                    chk_mail_3.Checked = true;
                }
                else
                {
                    chk_mail_3.Checked = false;
                }

                // Addresses and character-encoding names are copied as stored, with no address or
                // encoding check.
                Txt_tsuuchisakiMailAddr_1.Text = Properties.Settings.Default.Tsuuchi_Maddr_1;
                Txt_tsuuchisakiMailAddr_2.Text = Properties.Settings.Default.Tsuuchi_Maddr_2;
                Txt_tsuuchisakiMailAddr_3.Text = Properties.Settings.Default.Tsuuchi_Maddr_3;
                Cmb_MojiCode_1.Text = Properties.Settings.Default.MojiCode1;
                Cmb_MojiCode_2.Text = Properties.Settings.Default.MojiCode2;
                Cmb_MojiCode_3.Text = Properties.Settings.Default.MojiCode3;

                // 件名
                txt_mail_title.Text = Properties.Settings.Default.Mail_Title;

                // Both radio buttons are set explicitly in every branch. Only "2" picks
                // rbtn_tsuuchi_kokyaku; "1", empty or anything else picks rbtn_tsuuchi_all.
                if (Properties.Settings.Default.Oshirase == "1")
                {
                    rbtn_tsuuchi_all.Checked = true;
                    rbtn_tsuuchi_kokyaku.Checked = false;
                }
                else if (Properties.Settings.Default.Oshirase == "2")
                {
                    rbtn_tsuuchi_all.Checked = false;
                    rbtn_tsuuchi_kokyaku.Checked = true;
                }
                else
                {
                    rbtn_tsuuchi_all.Checked = true;
                    rbtn_tsuuchi_kokyaku.Checked = false;
                }

                // 通知方法
                if (Properties.Settings.Default.chk_mail_tsuuchi_houhou == "1")
                {
                    // For "1" and for any unknown value, rbtn_kitei is checked with the title
                    // label and box enabled and btn_customize disabled. "2" inverts these enable
                    // states, so the title box and the customize button are never both usable.
                    rbtn_kitei.Checked = true;
                    lbl_mail_title.Enabled = true;
                    lbl_tyakushin_1.Enabled = true;
                    lbl_tyakushin_2.Enabled = false;
                    txt_mail_title.Enabled = true;
                    btn_customize.Enabled = false;
                }
                else if (Properties.Settings.Default.chk_mail_tsuuchi_houhou == "2")
                {
                    rbtn_customize.Checked = true;
                    lbl_mail_title.Enabled = false;
                    lbl_tyakushin_1.Enabled = false;
                    lbl_tyakushin_2.Enabled = true;
                    txt_mail_title.Enabled = false;
                    btn_customize.Enabled = true;
                }
                else
                {
                    rbtn_kitei.Checked = true;
                    lbl_mail_title.Enabled = true;
                    lbl_tyakushin_1.Enabled = true;
                    lbl_tyakushin_2.Enabled = false;
                    txt_mail_title.Enabled = true;
                    btn_customize.Enabled = false;
                }
                #endregion

                #region 状況設定
                // The ID box is cleared before the grid load. The search loop in
                // select_status_from_DB therefore looks for an empty ID text, which normally
                // matches nothing and leaves the first row selected.
                txt_status_id.Text = "";
                txt_status.Text = "";
                // On failure init_Form returns at once, so none of the later sections, such as
                // phone-search, popup and connection state, are filled.
                if (!select_status_from_DB())
                {
                    return false;
                }
                #endregion

                #region 事業所設定
                txt_gaisen_id.Text = "";
                txt_gaisen_tel.Text = "";
                txt_gaisen_daihyou_tel.Text = "";
                txt_gaisen_youto.Text = "";
                // Same early return as the status load. The four office-line boxes are emptied
                // first so the grid load starts from blank fields.
                if (!select_gaisen_from_DB())
                {
                    return false;
                }
                #endregion

                #region 電話番号検索設定
                // The five web-search check boxes each use the "1"-only rule; the matching site
                // names and URL templates are copied below as plain text.
                if (Properties.Settings.Default.chk_web_1 == "1")
                {
                    chk_web_1.Checked = true;
                }
                else
                {
                    chk_web_1.Checked = false;
                }

                if (Properties.Settings.Default.chk_web_2 == "1")
                {
                    chk_web_2.Checked = true;
                }
                else
                {
                    chk_web_2.Checked = false;
                }

                if (Properties.Settings.Default.chk_web_3 == "1")
                {
                    chk_web_3.Checked = true;
                }
                else
                {
                    chk_web_3.Checked = false;
                }

                if (Properties.Settings.Default.chk_web_4 == "1")
                {
                    chk_web_4.Checked = true;
                }
                else
                {
                    chk_web_4.Checked = false;
                }

                if (Properties.Settings.Default.chk_web_5 == "1")
                {
                    chk_web_5.Checked = true;
                }
                else
                {
                    chk_web_5.Checked = false;
                }

                // Site names and URL strings are copied without checks, and a blank one is kept
                // blank.
                txt_site_1.Text = Properties.Settings.Default.site_1;
                txt_site_2.Text = Properties.Settings.Default.site_2;
                txt_site_3.Text = Properties.Settings.Default.site_3;
                txt_site_4.Text = Properties.Settings.Default.site_4;
                txt_site_5.Text = Properties.Settings.Default.site_5;

                txt_url_1.Text = Properties.Settings.Default.url_str_1;
                txt_url_2.Text = Properties.Settings.Default.url_str_2;
                txt_url_3.Text = Properties.Settings.Default.url_str_3;
                txt_url_4.Text = Properties.Settings.Default.url_str_4;
                txt_url_5.Text = Properties.Settings.Default.url_str_5;
                #endregion

                #region ポップアップ通知 動作設定
                // '1' checks rbtn_normal_size, '2' rbtn_mini_size, '3' rbtn_no_disp, '4'
                // rbtn_toast. Only '4' enables panel1; unknown values behave like '1'.
                switch (Properties.Settings.Default.popup_disp)
                {
                    case "1":
                        rbtn_normal_size.Checked = true;
                        panel1.Enabled = false;
                        break;
                    case "2":
                        rbtn_mini_size.Checked = true;
                        panel1.Enabled = false;
                        break;
                    case "3":
                        rbtn_no_disp.Checked = true;
                        panel1.Enabled = false;
                        break;
                    case "4":
                        rbtn_toast.Checked = true;
                        panel1.Enabled = true;
                        break;
                    default:
                        rbtn_normal_size.Checked = true;
                        panel1.Enabled = false;
                        break;
                }

                // This flag defaults the other way from most flags here. Only "1" checks
                // rbtn_toast_kitei, and any other value, including empty, checks
                // rbtn_toast_customize.
                if(Properties.Settings.Default.Toast_tuuchi == "1")
                {
                    rbtn_toast_kitei.Checked = true;
                    rbtn_toast_customize.Checked = false;
                }
                else
                {
                    rbtn_toast_kitei.Checked = false;
                    rbtn_toast_customize.Checked = true;
                }

                txt_toast_title.Text = Properties.Settings.Default.Toast_Title;

                // Same "1"-only rule as the other check-box flags.
                if (Properties.Settings.Default.chk_no_disp_on_fax == "1")
                {
                    chk_no_disp_on_fax.Checked = true;
                }
                else
                {
                    chk_no_disp_on_fax.Checked = false;
                }

                // Integer division drops the remainder: a stored 85 gives 8 and 9 gives 0. If the
                // result lies outside the track bar's Minimum to Maximum range, the Value setter
                // throws and init_Form ends in its error box.
                trb_toumeido.Value = Properties.Settings.Default.trb_toumeido / 10;

                // '0' to '4' map to rbtn_normal_C, _RB, _RT, _LT and _LB in that order. Any other
                // code falls back to rbtn_normal_C.
                switch (Properties.Settings.Default.disp_posi_normal)
                {
                    case "0":
                        rbtn_normal_C.Checked = true;
                        break;
                    case "1":
                        rbtn_normal_RB.Checked = true;
                        break;
                    case "2":
                        rbtn_normal_RT.Checked = true;
                        break;
                    case "3":
                        rbtn_normal_LT.Checked = true;
                        break;
                    case "4":
                        rbtn_normal_LB.Checked = true;
                        break;
                    default:
                        rbtn_normal_C.Checked = true;
                        break;
                }

                // This setting has six codes: '0' to '5' map to rbtn_mini_CT, _CB, _RB, _RT, _LT
                // and _LB. Unknown codes fall back to rbtn_mini_CT.
                switch (Properties.Settings.Default.disp_poji_mini)
                {
                    case "0":
                        rbtn_mini_CT.Checked = true;
                        break;
                    case "1":
                        rbtn_mini_CB.Checked = true;
                        break;
                    case "2":
                        rbtn_mini_RB.Checked = true;
                        break;
                    case "3":
                        rbtn_mini_RT.Checked = true;
                        break;
                    case "4":
                        rbtn_mini_LT.Checked = true;
                        break;
                    case "5":
                        rbtn_mini_LB.Checked = true;
                        break;
                    default:
                        rbtn_mini_CT.Checked = true;
                        break;
                }

                // Colors are stored as the decimal text of a signed 32-bit ARGB value. For
                // example, "-16777216" parses to 0xFF000000, which is opaque black. Text that does
                // not parse leaves the box's current BackColor unchanged.
                int iBack_argb;
                int iBox_argb;

                if (int.TryParse(Properties.Settings.Default.popupMini_back_argb, out iBack_argb))
                {
                    this.txt_backColor.BackColor = Color.FromArgb(iBack_argb);
                }

                // The box color goes to txt_foreColor's background, and the background color above
                // goes to txt_backColor's, so both sample boxes show colors through BackColor.
                if (int.TryParse(Properties.Settings.Default.popupMini_box_argb, out iBox_argb))
                {
                    this.txt_foreColor.BackColor = Color.FromArgb(iBox_argb);
                }
                #endregion

                #region ＣＴＩサーバ　接続状況
                // Only the exact string "ON" shows the online text with the label enabled. Any
                // other value shows offline and disables the label.
                if (Properties.Settings.Default.line == "ON")
                {
                    tssl_online.Text = "ｵﾝﾗｲﾝ";
                    tssl_online.Enabled = true;
                }
                else
                {
                    tssl_online.Text = "ｵﾌﾗｲﾝ";
                    tssl_online.Enabled = false;
                }
                #endregion

                // Reached only after every section above, including both database loads,
                // completed.
                rtn = true;
            }
            catch (Exception e)
            {
                // The exception is swallowed after the error box, and the false result lets
                // Settei_Load stop.
                Logs_MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return rtn;
        }

        /// <summary>
        /// 状況情報の取得
        /// </summary>
        /// <returns></returns>
        private bool select_status_from_DB()
        {
            // Set to true only after the grid is bound and a row is selected.
            bool rtn = false;

            // The connection is opened before the try block. An open failure, such as a bad
            // App_Data connection string, therefore propagates to init_Form's catch instead of
            // this method's, and the finally that closes the connection does not run.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();

            try
            {
                //SQL句
                string strSQL;

                // The aliases ID and ステータス become the DataTable's column names, which become the
                // grid's column names. The width lines and the search loop look them up by these
                // names, so renaming an alias breaks them.
                strSQL = "SELECT" + "\r\n";
                strSQL += "id as ID," + "\r\n";
                strSQL += "status as ステータス" + "\r\n";
                strSQL += "FROM m_status" + "\r\n";
                strSQL += "ORDER BY id ASC" + "\r\n";

                DataSet ds = new DataSet();

                using (SqlCeDataAdapter da = new SqlCeDataAdapter(strSQL, cn))
                {
                    // Fill creates the table even when m_status has no rows, so Tables[0] exists
                    // and an empty result yields an empty grid.
                    da.Fill(ds);
                    da.Dispose();
                }

                dgv_ichiran.DataSource = ds.Tables[0];
                dgv_ichiran.RowHeadersWidth = 25;
                // Column widths are fixed pixel values and are applied again on every reload.
                dgv_ichiran.Columns["ID"].Width = 43;
                dgv_ichiran.Columns["ステータス"].Width = 384;

                //カレントセルのクリア
                dgv_ichiran.CurrentCell = null;

                //全ての行が選択されている状態を解除し、先頭行を選択する
                if (dgv_ichiran.Rows.Count > 0)
                {
                    // Clearing the current cell first drops any selection that binding left
                    // behind. The first row is then marked, but only when the table returned at
                    // least one row.
                    dgv_ichiran.Rows[0].Selected = true;
                }

                //フォームで入力された値を検索
                for (int i = 0; i < dgv_ichiran.RowCount; i++)
                {
                    // IDs are compared as text against the trimmed ID box. ID 3 matches "3" but
                    // not "03".
                    if (dgv_ichiran.Rows[i].Cells["ID"].Value.ToString() == this.txt_status_id.Text.Trim())
                    {
                        dgv_ichiran.Rows[i].Selected = true;
                        // Stops at the first matching row, so a duplicate ID later in the list is
                        // never selected.
                        break;
                    }
                }
                rtn = true;

            }
            catch (Exception e)
            {
                // The error is shown here, and the false result makes init_Form return false in
                // turn.
                Logs_MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                rtn = false;
            }
            finally
            {
                // Closes the connection whether the query succeeded or failed.
                cn.Close();
            }
            return rtn;
        }
        #endregion

        private StatusStrip statusStrip1;
        /// <summary>
        /// Shows ｵﾝﾗｲﾝ and is enabled only when the line setting is exactly "ON". Otherwise it
        /// shows ｵﾌﾗｲﾝ and is disabled.
        /// </summary>
        private ToolStripStatusLabel tssl_online;
        private Button btn_input;
        /// <summary>
        /// Fully qualified because System.Threading, which has its own Timer type, is also
        /// imported. Started only at the end of Settei_Load with a 1000 ms interval.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Button btn_cancel;
        /// <summary>
        /// Entries are matched by their display text. Settei_Load selects the one reading 接続設定.
        /// </summary>
        private ListBox lst_selector;
        private Panel pan_setsuzoku;
        private Panel pan_popup;
        private GroupBox groupBox3;
        private RadioButton rbtn_toast;
        private CheckBox chk_no_disp_on_fax;
        private RadioButton rbtn_normal_size;
        private RadioButton rbtn_mini_size;
        private RadioButton rbtn_no_disp;
        private GroupBox grp_mini_color;
        private Button btn_foreColor;
        private Button btn_sampleColor;
        /// <summary>
        /// Used through BackColor only. This box shows the mini popup's box color and txt_backColor
        /// shows its background color, both parsed from the stored ARGB strings.
        /// </summary>
        public TextBox txt_foreColor;
        public TextBox txt_backColor;
        private Button btn_backColor;
        private GroupBox grp_disp_posi2;
        /// <summary>
        /// init_Form checks exactly one of these six buttons from disp_poji_mini, with rbtn_mini_CT
        /// as the fallback.
        /// </summary>
        public RadioButton rbtn_mini_CB;
        public RadioButton rbtn_mini_LB;
        public RadioButton rbtn_mini_LT;
        public RadioButton rbtn_mini_RT;
        public RadioButton rbtn_mini_RB;
        public RadioButton rbtn_mini_CT;
        private GroupBox grp_disp_posi1;
        private RadioButton rbtn_normal_LB;
        private RadioButton rbtn_normal_LT;
        private RadioButton rbtn_normal_RT;
        private RadioButton rbtn_normal_RB;
        private RadioButton rbtn_normal_C;
        private Panel pan_tyakushin_tsuchi;
        private Panel pan_onsei;
        private Label label15;
        private Label label16;
        private TextBox txt_mitou_saisei_kaisu;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label9;
        private TextBox txt_tou_saisei_kaisu;
        private TextBox txt_mitou_mongon2;
        private Label label7;
        private Label label8;
        private TextBox txt_mitou_mongon1;
        private TextBox txt_tou_mongon1;
        private Panel pan_oto;
        private Label label10;
        private Button btn_wav_select;
        private TextBox txt_wav_fname;
        private RadioButton rbtn_none;
        private RadioButton rbtn_oto;
        private RadioButton rbtn_onsei;
        private Panel pan_status;
        /// <summary>
        /// Bound to the rows of m_status by select_status_from_DB, with the columns ID and ステータス.
        /// </summary>
        private DataGridView dgv_ichiran;
        private Button btn_status_new;
        private TextBox txt_status;
        private Label label18;
        /// <summary>
        /// Cleared in init_Form before the status grid loads, and its trimmed text is the value the
        /// grid's ID search looks for.
        /// </summary>
        private TextBox txt_status_id;
        private Label label17;
        private Button btn_status_insert;
        private Button btn_status_delete;
        private Panel pan_mail_account;
        /// <summary>
        /// Checked only when Recv_Poring_Flag is exactly "ON", unlike the "1" flags used for the
        /// other check boxes.
        /// </summary>
        internal CheckBox chk_receive_poring;
        internal Label label44;
        internal Label label43;
        internal TextBox txt_receive_poring;
        internal Label lbl_imap_tyuuigaki;
        internal Label lbl_imap_account;
        internal TextBox txt_imap_account;
        internal Label label19;
        internal ComboBox cmb_ninsyo_houshiki;
        internal CheckBox Chk_SendMail_SSL;
        internal CheckBox Chk_RecvMail_SSL;
        internal CheckBox Chk_SMTP;
        internal TextBox Txt_SendMail_SvrPort;
        internal TextBox Txt_RecvMail_SvrPort;
        internal Label label20;
        internal Label label21;
        internal TextBox Txt_MPasswd;
        internal TextBox Txt_Account;
        internal TextBox Txt_SendMail_SvrAddr;
        internal TextBox Txt_RecvMail_SvrAddr;
        internal TextBox Txt_MailAddress;
        internal TextBox Txt_Name;
        internal Label label22;
        internal Label label23;
        internal Label label24;
        internal Label label25;
        internal ComboBox Cmb_AccountKbn;
        internal Label label26;
        internal Label label27;
        internal Label label28;
        internal Label label29;
        internal Label label30;
        internal Label label31;
        private Panel pan_jikyoku;
        private Label label4;
        private Label label3;
        private TextBox txt_gaisen_tel;
        private Label label42;
        private TextBox txt_gaisen_daihyou_tel;
        private Label label41;
        private DataGridView dgv_gaisen_ichiran;
        private Button btn_gaisen_new;
        private TextBox txt_gaisen_youto;
        private Label label39;
        private TextBox txt_gaisen_id;
        private Label label40;
        private Button btn_gaisen_insert;
        private Button btn_gaisen_delete;
        private Panel pan_tel_kensaku;
        internal TextBox txt_site_5;
        internal TextBox txt_site_4;
        internal TextBox txt_site_3;
        internal TextBox txt_site_2;
        internal TextBox txt_site_1;
        private CheckBox chk_web_5;
        private CheckBox chk_web_4;
        internal Label label51;
        internal TextBox txt_url_5;
        internal Label label52;
        internal Label label53;
        internal TextBox txt_url_4;
        internal Label label54;
        private CheckBox chk_web_3;
        private CheckBox chk_web_2;
        private CheckBox chk_web_1;
        internal Label label45;
        internal TextBox txt_url_3;
        internal Label label46;
        internal Label label47;
        internal TextBox txt_url_2;
        internal Label label48;
        internal Label label49;
        internal TextBox txt_url_1;
        internal Label label50;
        private Panel pan_mail_fax_tsuuchi;
        internal Label lbl_tyakushin_2;
        internal Label lbl_tyakushin_1;
        private Button btn_customize;
        private RadioButton rbtn_customize;
        private RadioButton rbtn_kitei;
        private GroupBox groupBox1;
        private RadioButton rbtn_tsuuchi_all;
        private RadioButton rbtn_tsuuchi_kokyaku;
        internal TextBox txt_mail_title;
        internal Label lbl_mail_title;
        private CheckBox chk_mail_3;
        private CheckBox chk_mail_2;
        private CheckBox chk_mail_1;
        internal Label label36;
        internal ComboBox Cmb_MojiCode_3;
        internal Label label34;
        internal TextBox Txt_tsuuchisakiMailAddr_3;
        internal Label label35;
        internal ComboBox Cmb_MojiCode_2;
        internal Label label32;
        internal TextBox Txt_tsuuchisakiMailAddr_2;
        internal Label label33;
        internal ComboBox Cmb_MojiCode_1;
        internal Label Lbl_MojiCode;
        internal TextBox Txt_tsuuchisakiMailAddr_1;
        internal Label Lbl_TensousakiMailAddr;
        private GroupBox groupBox4;
        private Label label37;
        private Label label60;
        /// <summary>
        /// Holds the stored transparency value divided by 10, so each step stands for 10 units of
        /// the stored number.
        /// </summary>
        private TrackBar trb_toumeido;
        private Label label61;
        internal ComboBox cmb_dijest_ninsyou;
        private GroupBox groupBox2;
        private TextBox txt_mac_addr;
        private Label label62;
        /// <summary>
        /// Shows 停止中 on light grey or 稼働中 on cyan, depending only on whether Main's start button is
        /// enabled when the form loads.
        /// </summary>
        private TextBox txt_kadou_jyoutai;
        private Label label59;
        private Button btn_system_log;
        private Button btn_data_log;
        private Label label58;
        private TextBox txt_client_count;
        private Label label57;
        private TextBox txt_cti_svr_addr;
        private Label label56;
        private Label label55;
        private TextBox txt_cti_port;
        private TextBox txt_inner_number;
        private Label label38;
        private Label label6;
        private Label label1;
        private Label label2;
        private TextBox txt_sip_svr_addr;
        private TextBox txt_disp_timer;
        private TextBox txt_user_id;
        private Label label5;
        private TextBox txt_passwd;
        private Label lbl_passwd;
        private TextBox txt_port;
        private Label lbl_user_id;
        private Button btn_toast_customize;
        private RadioButton rbtn_toast_customize;
        private RadioButton rbtn_toast_kitei;
        internal TextBox txt_toast_title;
        /// <summary>
        /// Enabled only when popup_disp is "4"; every other value, including unknown ones, disables
        /// it.
        /// </summary>
        private Panel panel1;
        private Button btn_trace_log;
        private Button btn_pjsua_log;
        private Panel pan_mainte;
        private Button btn_tyakureki_convert;
        /// <summary>
        /// Fully qualified because System.ComponentModel is not imported in this file.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.IContainer components = null;
    }
}
