/*
 * Loads the saved configuration from a local SQL Server Compact database into the user settings,
 * and the mail and toast templates into PopMain members. read_setting_from_DB opens one connection
 * and reads the single setting row. It copies each column as text into
 * Properties.Settings.Default, normalising two on/off switches and the opacity number, then saves
 * the settings. It then reads the first row of each template table into members that the rest of
 * PopMain uses. It returns true only when every step in the try finishes; any exception shows an
 * error box and yields false, and the connection is closed on both paths.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Hikari_Denwa_CTI_Popup.Properties;

using System.Data.SqlServerCe;


// --------------------------------------------------------------------------------
// ひかり電話ＣＴＩ ポップアップアプリ
// ポップアップ の 制御クラス
// --------------------------------------------------------------------------------


namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {

        // 設定情報をDBから読み込む
        private bool read_setting_from_DB()
        {
            // Starts false so that only reaching the end of the try block reports success.
            bool ret = false;

            // Open is called before the try, so a failure to open goes to the caller instead of
            // showing the error box and returning false.
            SqlCeConnection jDB_cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            jDB_cn.Open();

            try
            {
                // 設定値
                // Exactly one settings row, id '01', is expected. If it is absent, Rows[0] throws,
                // the catch returns false, and Save below is skipped.
                string jDB_query = "SELECT * FROM setting WHERE id = '01'";
                DataSet jDS = new DataSet();
                // The adapter gets a connection that is already open, so Fill leaves it open for
                // the two template queries that follow on the same connection.
                using (SqlCeDataAdapter jda = new SqlCeDataAdapter(jDB_query, jDB_cn))
                {
                    jda.Fill(jDS);
                    jda.Dispose();
                }

                // Each column is read by name from the first row. A column missing from the table
                // throws and ends the load in the catch, and the settings assigned before it are
                // changed in memory but not saved. A NULL column value becomes an empty string
                // through DBNull.ToString.
                Properties.Settings.Default.pc_name = jDS.Tables[0].Rows[0]["pc_name"].ToString();
                Properties.Settings.Default.ip_addr = jDS.Tables[0].Rows[0]["ip_addr"].ToString();
                Properties.Settings.Default.gw_addr = jDS.Tables[0].Rows[0]["gw_addr"].ToString();
                Properties.Settings.Default.mac_addr = jDS.Tables[0].Rows[0]["mac_addr"].ToString();
                Properties.Settings.Default.listen_port = jDS.Tables[0].Rows[0]["listen_port"].ToString();
                
                // フォーム 常に手前に表示
                string top_most = jDS.Tables[0].Rows[0]["top_most"].ToString();
                // Only the exact text "ON" keeps the form on top. "on", NULL or any other text is
                // stored as "OFF", so code that reads the setting only ever sees those two values.
                if (top_most == "ON") { Properties.Settings.Default.top_most = "ON"; } else { Properties.Settings.Default.top_most = "OFF"; }

                Properties.Settings.Default.disp_timer = jDS.Tables[0].Rows[0]["disp_timer"].ToString();   // 表示時間
                Properties.Settings.Default.tou_mess = jDS.Tables[0].Rows[0]["tou_mess"].ToString();   // 通知内容１
                Properties.Settings.Default.mitou_mess1 = jDS.Tables[0].Rows[0]["mitou_mess1"].ToString();   // 通知内容２
                Properties.Settings.Default.mitou_mess2 = jDS.Tables[0].Rows[0]["mitou_mess2"].ToString();   // 通知内容３
                Properties.Settings.Default.wav_file = jDS.Tables[0].Rows[0]["wav_file"].ToString();   // ポップアップWAVE音

                Properties.Settings.Default.tou_saisei_kaisu = jDS.Tables[0].Rows[0]["tou_saisei_kaisu"].ToString();   // ポップアップWAVE再生回数 - [通知内容１]
                Properties.Settings.Default.mitou_saisei_kaisu = jDS.Tables[0].Rows[0]["mitou_saisei_kaisu"].ToString();   // ポップアップWAVE再生回数 - [通知内容２]
                Properties.Settings.Default.tyakushin_dousa = jDS.Tables[0].Rows[0]["tyakushin_dousa"].ToString();   // テスト着信動作

                Properties.Settings.Default.USER_NM = jDS.Tables[0].Rows[0]["USER_NM"].ToString();   // 送信者名か判別しやすい名前
                Properties.Settings.Default.Mail = jDS.Tables[0].Rows[0]["Mail"].ToString();   // 送信者 メールアドレス

                Properties.Settings.Default.AccountKbn = jDS.Tables[0].Rows[0]["AccountKbn"].ToString();   // アカウント区分
                Properties.Settings.Default.RecvSvr_Addr = jDS.Tables[0].Rows[0]["RecvSvr_Addr"].ToString();   // サーバIPアドレスor名（受信）

                Properties.Settings.Default.RecvSvr_Port = jDS.Tables[0].Rows[0]["RecvSvr_Port"].ToString();   // サーバ ポート番号（受信）

                Properties.Settings.Default.SendSvr_Addr = jDS.Tables[0].Rows[0]["SendSvr_Addr"].ToString();   // サーバIPアドレスor名（送信）

                Properties.Settings.Default.SendSvr_Port = jDS.Tables[0].Rows[0]["SendSvr_Port"].ToString();   // サーバ ポート番号（送信）

                Properties.Settings.Default.RecvSvr_SSL = jDS.Tables[0].Rows[0]["RecvSvr_SSL"].ToString();   // サーバにSSLのチェックを入れる
                Properties.Settings.Default.SendSvr_SSL = jDS.Tables[0].Rows[0]["SendSvr_SSL"].ToString();    // サーバにSSLのチェックを入れる

                Properties.Settings.Default.SMTP_Auth_Houshiki = jDS.Tables[0].Rows[0]["SMTP_Auth_Houshiki"].ToString();    // SMTP 認証方式

                Properties.Settings.Default.AccountNM = jDS.Tables[0].Rows[0]["AccountNM"].ToString();   // アカウント名
                Properties.Settings.Default.MPasswd = jDS.Tables[0].Rows[0]["MPasswd"].ToString();   // アカウント パスワード
                Properties.Settings.Default.SMTP_Auth = jDS.Tables[0].Rows[0]["SMTP_Auth"].ToString();   // SMTP認証（true or false）

                Properties.Settings.Default.IMAP4_AccountNM = jDS.Tables[0].Rows[0]["IMAP4_AccountNM"].ToString();   // 受信接続 アカウント名

                // The database column names differ from the setting names here. The flag is stored
                // in the database as "1" but is exposed as "ON"/"OFF": "1" gives ON, and "0", NULL
                // or any other text gives OFF.
                Properties.Settings.Default.Recv_Poring = jDS.Tables[0].Rows[0]["RecvPoring"].ToString();    // 受信ポーリング間隔
                if (jDS.Tables[0].Rows[0]["RecvPoringFlag"].ToString() == "1")
                {
                    Properties.Settings.Default.Recv_Poring_Flag = "ON";    // 受信ポーリング 有り無し
                }
                else
                {
                    Properties.Settings.Default.Recv_Poring_Flag = "OFF";   // 受信ポーリング 有り無し
                }

                // -------- メール通知

                Properties.Settings.Default.Tsuuchi1 = jDS.Tables[0].Rows[0]["Tsuuchi1"].ToString();   // 通知先１
                Properties.Settings.Default.Tsuuchi2 = jDS.Tables[0].Rows[0]["Tsuuchi2"].ToString();   // 通知先２
                Properties.Settings.Default.Tsuuchi3 = jDS.Tables[0].Rows[0]["Tsuuchi3"].ToString();   // 通知先３

                Properties.Settings.Default.Tsuuchi_Maddr_1 = jDS.Tables[0].Rows[0]["Tsuuchi_Maddr_1"].ToString();   // 通知先 メアド１
                Properties.Settings.Default.Tsuuchi_Maddr_2 = jDS.Tables[0].Rows[0]["Tsuuchi_Maddr_2"].ToString();   // 通知先 メアド２
                Properties.Settings.Default.Tsuuchi_Maddr_3 = jDS.Tables[0].Rows[0]["Tsuuchi_Maddr_3"].ToString();   // 通知先 メアド３

                Properties.Settings.Default.MojiCode1 = jDS.Tables[0].Rows[0]["MojiCode1"].ToString();   // 文字コード１
                Properties.Settings.Default.MojiCode2 = jDS.Tables[0].Rows[0]["MojiCode2"].ToString();   // 文字コード２
                Properties.Settings.Default.MojiCode3 = jDS.Tables[0].Rows[0]["MojiCode3"].ToString();   // 文字コード３

                Properties.Settings.Default.Mail_Title = jDS.Tables[0].Rows[0]["Mail_Title"].ToString();   // 件名情報

                Properties.Settings.Default.Oshirase = jDS.Tables[0].Rows[0]["Oshirase"].ToString();   // 表示通知先情報

                // メール通知方法
                Properties.Settings.Default.chk_mail_tsuuchi_houhou = jDS.Tables[0].Rows[0]["chk_mail_tsuuchi_houhou"].ToString();   // メール通知方法

                // Web検索表示
                Properties.Settings.Default.chk_web_1 = jDS.Tables[0].Rows[0]["chk_web_1"].ToString();   // Web検索表示（ ON / OFF ）
                Properties.Settings.Default.chk_web_2 = jDS.Tables[0].Rows[0]["chk_web_2"].ToString();   // Web検索表示（ ON / OFF ）
                Properties.Settings.Default.chk_web_3 = jDS.Tables[0].Rows[0]["chk_web_3"].ToString();   // Web検索表示（ ON / OFF ）
                Properties.Settings.Default.chk_web_4 = jDS.Tables[0].Rows[0]["chk_web_4"].ToString();   // Web検索表示（ ON / OFF ）
                Properties.Settings.Default.chk_web_5 = jDS.Tables[0].Rows[0]["chk_web_5"].ToString();   // Web検索表示（ ON / OFF ）

                // 名称
                Properties.Settings.Default.site_1 = jDS.Tables[0].Rows[0]["site_1"].ToString();    // 名称タイトル
                Properties.Settings.Default.site_2 = jDS.Tables[0].Rows[0]["site_2"].ToString();    // 名称タイトル
                Properties.Settings.Default.site_3 = jDS.Tables[0].Rows[0]["site_3"].ToString();    // 名称タイトル
                Properties.Settings.Default.site_4 = jDS.Tables[0].Rows[0]["site_4"].ToString();    // 名称タイトル
                Properties.Settings.Default.site_5 = jDS.Tables[0].Rows[0]["site_5"].ToString();    // 名称タイトル

                // URL
                Properties.Settings.Default.url_str_1 = jDS.Tables[0].Rows[0]["url_str_1"].ToString();   // URL 情報
                Properties.Settings.Default.url_str_2 = jDS.Tables[0].Rows[0]["url_str_2"].ToString();   // URL 情報
                Properties.Settings.Default.url_str_3 = jDS.Tables[0].Rows[0]["url_str_3"].ToString();   // URL 情報
                Properties.Settings.Default.url_str_4 = jDS.Tables[0].Rows[0]["url_str_4"].ToString();   // URL 情報
                Properties.Settings.Default.url_str_5 = jDS.Tables[0].Rows[0]["url_str_5"].ToString();   // URL 情報

                // ポップアップ表示　画面（ ON / OFF ）
                Properties.Settings.Default.popup_disp = jDS.Tables[0].Rows[0]["popup_disp"].ToString();  // ポップアップ表示

                // ポップアップ表示場所
                Properties.Settings.Default.disp_posi_normal = jDS.Tables[0].Rows[0]["disp_posi_normal"].ToString();  // 表示場所（詳細）
                Properties.Settings.Default.disp_poji_mini = jDS.Tables[0].Rows[0]["disp_poji_mini"].ToString();  // 表示場所（簡易）

                // FAX着信時のポップ抑止
                Properties.Settings.Default.chk_no_disp_on_fax = jDS.Tables[0].Rows[0]["chk_no_disp_on_fax"].ToString();  // FAX着信時のポップ抑止

                // TOAST通知
                Properties.Settings.Default.Toast_Title = jDS.Tables[0].Rows[0]["Toast_Title"].ToString();  // タイトル
                Properties.Settings.Default.Toast_tuuchi = jDS.Tables[0].Rows[0]["Toast_tuuchi"].ToString();  // 内容

                // 透明度
                int IntBuff = 0;
                // Opacity is the only setting parsed as a number. For example, "80" stores 80,
                // while NULL or "abc" falls back to 100. TryParse does not clamp, so a number such
                // as 250 is stored as read.
                if(int.TryParse(jDS.Tables[0].Rows[0]["trb_toumeido"].ToString(), out IntBuff))
                {
                    Properties.Settings.Default.trb_toumeido = IntBuff;  // 透明度
                }
                else
                {
                    Properties.Settings.Default.trb_toumeido = 100;  // 透明度
                }
                
                // These colours stay as text here, but PopMini converts them with int.Parse. They
                // must therefore hold an integer ARGB value, or the mini popup's Load throws.
                Properties.Settings.Default.popupMini_box_argb = jDS.Tables[0].Rows[0]["popupMini_box_argb"].ToString(); 　//  枠内背景色情報
                Properties.Settings.Default.popupMini_back_argb = jDS.Tables[0].Rows[0]["popupMini_back_argb"].ToString(); 　  // 枠外背景色情報

                // Save runs before the template tables are read. If a later query throws, the
                // settings are already saved even though the method returns false.
                Properties.Settings.Default.Save();

                // 文書テンプレート読込み
                // 通知メール本文
                DataSet wSoushin_bunsho_ds = new DataSet();
                // Only the first row of this table is used; any further rows are ignored.
                string wSoushin_bunsho_query = "SELECT * FROM M_SOUSHIN_BUNSHO\r\n";   // 送信文書テンプレート
                using (SqlCeDataAdapter wda = new SqlCeDataAdapter(wSoushin_bunsho_query, jDB_cn))
                {
                    wda.Fill(wSoushin_bunsho_ds);
                    wda.Dispose();
                }

                // An empty table leaves the subject and body as empty strings and sets the send
                // mode to "2". These three values are PopMain members, so they keep whatever this
                // branch assigns until the next load.
                if (wSoushin_bunsho_ds.Tables[0].Rows.Count > 0)
                {
                    pKenmei = wSoushin_bunsho_ds.Tables[0].Rows[0]["Kenmei"].ToString();
                    pHonbun = wSoushin_bunsho_ds.Tables[0].Rows[0]["Honbun"].ToString();
                    pSendMode = wSoushin_bunsho_ds.Tables[0].Rows[0]["Send_Mode"].ToString();
                }
                else
                {
                    pKenmei = "";
                    pHonbun = "";
                    pSendMode = "2";
                }

                // Toast
                DataSet tSoushin_bunsho_ds = new DataSet();
                string tSoushin_bunsho_query = "SELECT * FROM M_SOUSHIN_BUNSHO_TOAST\r\n";   // 送信文書テンプレート
                using (SqlCeDataAdapter tda = new SqlCeDataAdapter(tSoushin_bunsho_query, jDB_cn))
                {
                    tda.Fill(tSoushin_bunsho_ds);
                    tda.Dispose();
                }

                if (tSoushin_bunsho_ds.Tables[0].Rows.Count > 0)
                {
                    tKenmei = tSoushin_bunsho_ds.Tables[0].Rows[0]["Kenmei"].ToString();
                    tHonbun = tSoushin_bunsho_ds.Tables[0].Rows[0]["Honbun"].ToString();
                    // tByou holds the toast display seconds. A NULL or non-numeric byou falls back
                    // to 30, the same value used when the table has no rows.
                    if (!int.TryParse(tSoushin_bunsho_ds.Tables[0].Rows[0]["byou"].ToString(), out tByou))
                    {
                        tByou = 30;
                    }
                }
                else
                {
                    tKenmei = "";
                    tHonbun = "";
                    tByou = 30;
                }

                // Reached only after the setting row and both template tables have been read
                // without an exception.
                ret = true;
            }
            catch (Exception ex)
            {
                // エラー
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The error box has already shown the exception message, so the caller learns of
                // the failure only through this false.
                ret = false;
            }
            finally
            {
                // Runs on both success and failure, so the connection opened above is always
                // closed once the try has been entered.
                jDB_cn.Close();
            }

            return ret;
        }

        // COPYDATASTRUCT構造体を作る
        struct COPYDATASTRUCT
        {
            /// <summary>
            /// The field order and types follow the Win32 COPYDATASTRUCT sent with WM_COPYDATA. A
            /// C# struct is laid out in sequence by default, so reordering or retyping fields would
            /// break the native layout.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
    }
}
