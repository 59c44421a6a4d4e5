/*
 * Fills and refreshes the pop-up shown for an incoming call. It clears the screen fields, finds a
 * customer id from the caller's number, loads that customer's response history and mail history
 * into two grids, saves the top history row, and shows a tray balloon built from form fields and
 * settings. Each database method opens its own SqlCeConnection from the App_Data setting, runs SQL
 * built as a string through a SqlCeDataAdapter into a DataSet, and closes the connection in
 * finally. Most failures are shown through Logs_MessageBox and reported as false, or as an empty
 * id, so callers must check the result. The methods share the form controls, the incoming-call
 * timestamp tyakushin_nichiji and the countdown fields d_timer and t_count. update_taiou_ichiran
 * reads row 0 of dgv_ichiran, so it depends on select_taiou_rireki_from_DB having filled that grid
 * first.
 */
using log4net;
using MailKit.Net.Imap;
using Microsoft.Win32;
using MimeKit;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Collections.Generic;
using SpeechLib;
using MailKit.Net.Smtp;

namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {

        /// <summary>
        /// トースト通知
        /// </summary>
        /// <returns></returns>
        private Boolean disp_toast_mess(){
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DateTime dt;
                // If tyakushin_nichiji does not parse as a date, the whole block is skipped and
                // the method still returns true without showing a balloon, so true does not mean a
                // balloon was displayed.
                if (DateTime.TryParse(tyakushin_nichiji, out dt))
                {

                    // Customer values are taken from whatever the form currently shows, so the
                    // customer fields must be loaded before this is called.
                    string tKokyakuId = txt_id.Text;
                    string tKokyakuKaisha = txt_corp_name.Text;
                    string tKokyakuName = txt_name.Text;
                    string tJikyokuBangou = "";
                    string tJikyokuBangouShubetsu = "";

                    SqlCeConnection conn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
                    // Open sits outside the try, so a failure to open the database is caught by
                    // the outer catch rather than the inner one, and the result is still false.
                    conn.Open();
                    try
                    {
                        string sql;
                        {
                            // Looks up the m_gaisen row whose gaisen_tel matches the trimmed
                            // Receiver_ID setting; the Japanese aliases let the row be read by
                            // those names just below.
                            sql = "" 
                                    + "SELECT" + "\r\n"
                                    + "daihyou_tel as 表示電話番号," + "\r\n"
                                    + "youto as 種別" + "\r\n"
                                    + "FROM m_gaisen" + "\r\n"
                                    + "WHERE gaisen_tel = " + sql_atai(Properties.Settings.Default.Receiver_ID.Trim(), 1) + "\r\n"
                                    ;

                            DataSet ds = new DataSet();
                            using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, conn))
                            {
                                adapter.Fill(ds);
                                adapter.Dispose();
                            }

                            // Only the first matching row is used; with no match, the raw
                            // Receiver_ID stands in as the number and the type becomes "未登録".
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                tJikyokuBangou = ds.Tables[0].Rows[0]["表示電話番号"].ToString();
                                tJikyokuBangouShubetsu = ds.Tables[0].Rows[0]["種別"].ToString();
                            }
                            else
                            {
                                tJikyokuBangou = Properties.Settings.Default.Receiver_ID.Trim();
                                tJikyokuBangouShubetsu = "未登録";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The finally block still runs after this return, so the connection close
                        // and cursor reset happen again there.
                        Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        conn.Close();
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                        Cursor.Current = Cursors.Default;
                    }

                    // A customer counts as unregistered when either the id or the company name is
                    // empty. All three values are then replaced, even a filled name: id "12" with
                    // an empty company gives "未登録" for id, company and name.
                    if (string.IsNullOrEmpty(txt_id.Text) || string.IsNullOrEmpty(txt_corp_name.Text))
                    {
                        tKokyakuId = "未登録";
                        tKokyakuKaisha = "未登録";
                        tKokyakuName = "未登録";
                    }

                    // For each of the five site slots whose chk_web_n setting is exactly "1", two
                    // lines are appended: "▽" plus the site name, then url_str_n with every
                    // %caller_id% replaced by Caller_ID. For example, "search?tel=%caller_id%"
                    // with Caller_ID "0312345678" becomes "search?tel=0312345678".
                    string tDenwaLinkStr = "";
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_1 == "1")
                    {
                        tDenwaLinkStr = tDenwaLinkStr + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_1 + "\r\n";
                        tDenwaLinkStr = tDenwaLinkStr + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_1.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_2 == "1")
                    {
                        tDenwaLinkStr = tDenwaLinkStr + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_2 + "\r\n";
                        tDenwaLinkStr = tDenwaLinkStr + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_2.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_3 == "1")
                    {
                        tDenwaLinkStr = tDenwaLinkStr + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_3 + "\r\n";
                        tDenwaLinkStr = tDenwaLinkStr + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_3.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_4 == "1")
                    {
                        tDenwaLinkStr = tDenwaLinkStr + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_4 + "\r\n";
                        tDenwaLinkStr = tDenwaLinkStr + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_4.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_5 == "1")
                    {
                        tDenwaLinkStr = tDenwaLinkStr + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_5 + "\r\n";
                        tDenwaLinkStr = tDenwaLinkStr + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_5.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }

                    string tTitle;
                    string tText;

                    // When Toast_tuuchi is "1", a fixed layout is used: the title comes from
                    // Toast_Title and the body has the date, number, company and name. The link
                    // text and the m_gaisen values are then not used.
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Toast_tuuchi == "1")
                    {
                        tTitle = Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Toast_Title;
                        tText= dt.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "\r\n 電話番号：" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID + "\r\n 会社名  ：" + tKokyakuKaisha + "\r\n 担当者名：" + tKokyakuName;
                    }
                    else
                    {
                        // Otherwise the tKenmei and tHonbun templates have each known {{...}}
                        // placeholder replaced with an exact match. "{{会社名}}" cannot touch
                        // "{{会社名ふりがな}}", and "{{電話番号}}" cannot touch "{{電話番号検索サイトのリンク}}", because
                        // the closing braces must follow directly. Unknown placeholders stay as
                        // literal text.
                        tTitle = tKenmei;
                        tTitle = tTitle.Replace("{{着信日時}}", dt.ToString("yyyy年MM月dd日 HH時mm分ss秒"));
                        tTitle = tTitle.Replace("{{電話番号}}", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID);
                        tTitle = tTitle.Replace("{{顧客ID}}", tKokyakuId);
                        tTitle = tTitle.Replace("{{会社名}}", tKokyakuKaisha);
                        tTitle = tTitle.Replace("{{担当者名}}", tKokyakuName);
                        tTitle = tTitle.Replace("{{自局番号}}", tJikyokuBangou);
                        tTitle = tTitle.Replace("{{種別}}", tJikyokuBangouShubetsu);
                        // In the title, the mobile number loses only hyphens; the body version
                        // below also removes spaces, so the two can differ for "090 1234-5678".
                        tTitle = tTitle.Replace("{{携帯電話}}", txt_mobile.Text.Replace("-", "").Trim());
                        tTitle = tTitle.Replace("{{電子メール}}", txt_email.Text);
                        tTitle = tTitle.Replace("{{ＵＲＬ}}", txt_url.Text);
                        tTitle = tTitle.Replace("{{部署}}", cmb_busyo.Text);
                        tTitle = tTitle.Replace("{{役職}}", cmb_yakusyoku.Text);
                        tTitle = tTitle.Replace("{{電話番号検索サイトのリンク}}", tDenwaLinkStr);
                        tTitle = tTitle.Replace("{{会社名ふりがな}}", txt_corp_kana.Text);
                        // Phone-type fields have hyphens and spaces removed, so "03-1234 5678" is
                        // inserted as "0312345678".
                        tTitle = tTitle.Replace("{{電話1}}", txt_tel1.Text.Replace("-", "").Replace(" ", "").Trim());
                        tTitle = tTitle.Replace("{{電話2}}", txt_tel2.Text.Replace("-", "").Replace(" ", "").Trim());
                        tTitle = tTitle.Replace("{{電話3}}", txt_tel3.Text.Replace("-", "").Replace(" ", "").Trim());
                        tTitle = tTitle.Replace("{{FAX}}", txt_fax.Text.Replace("-", "").Replace(" ", "").Trim());
                        tTitle = tTitle.Replace("{{IP電話}}", txt_ip_tel.Text.Replace("-", "").Replace(" ", "").Trim());
                        tTitle = tTitle.Replace("{{担当者ふりがな}}", txt_name_kana.Text);
                        tTitle = tTitle.Replace("{{生年月日}}", txt_s_date.Text);
                        tTitle = tTitle.Replace("{{性別}}", cmb_sex.Text);
                        // The postal code only has "_" characters removed and is trimmed; hyphens
                        // are kept.
                        tTitle = tTitle.Replace("{{郵便番号}}", txt_yubin.Text.Replace("_", "").Trim());
                        tTitle = tTitle.Replace("{{住所１}}", txt_jyusho1.Text);
                        tTitle = tTitle.Replace("{{住所２}}", txt_jyusho2.Text);
                        tTitle = tTitle.Replace("{{連絡先}}", cmb_renrakusaki.Text);
                        tTitle = tTitle.Replace("{{連絡方法}}", cmb_renraku_houhou.Text);
                        tTitle = tTitle.Replace("{{メモ}}", txt_biko.Text);

                        // Uses the same placeholder list as the title, with the mobile number
                        // stripped of spaces as well as hyphens.
                        tText = tHonbun;
                        tText = tText.Replace("{{着信日時}}", dt.ToString("yyyy年MM月dd日 HH時mm分ss秒"));
                        tText = tText.Replace("{{電話番号}}", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID);
                        tText = tText.Replace("{{顧客ID}}", tKokyakuId);
                        tText = tText.Replace("{{会社名}}", tKokyakuKaisha);
                        tText = tText.Replace("{{担当者名}}", tKokyakuName);
                        tText = tText.Replace("{{自局番号}}", tJikyokuBangou);
                        tText = tText.Replace("{{種別}}", tJikyokuBangouShubetsu);
                        tText = tText.Replace("{{携帯電話}}", txt_mobile.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{電子メール}}", txt_email.Text);
                        tText = tText.Replace("{{ＵＲＬ}}", txt_url.Text);
                        tText = tText.Replace("{{部署}}", cmb_busyo.Text);
                        tText = tText.Replace("{{役職}}", cmb_yakusyoku.Text);
                        tText = tText.Replace("{{電話番号検索サイトのリンク}}", tDenwaLinkStr);
                        tText = tText.Replace("{{会社名ふりがな}}", txt_corp_kana.Text);
                        tText = tText.Replace("{{電話1}}", txt_tel1.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{電話2}}", txt_tel2.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{電話3}}", txt_tel3.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{FAX}}", txt_fax.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{IP電話}}", txt_ip_tel.Text.Replace("-", "").Replace(" ", "").Trim());
                        tText = tText.Replace("{{担当者ふりがな}}", txt_name_kana.Text);
                        tText = tText.Replace("{{生年月日}}", txt_s_date.Text);
                        tText = tText.Replace("{{性別}}", cmb_sex.Text);
                        tText = tText.Replace("{{郵便番号}}", txt_yubin.Text.Replace("_", "").Trim());
                        tText = tText.Replace("{{住所１}}", txt_jyusho1.Text);
                        tText = tText.Replace("{{住所２}}", txt_jyusho2.Text);
                        tText = tText.Replace("{{連絡先}}", cmb_renrakusaki.Text);
                        tText = tText.Replace("{{連絡方法}}", cmb_renraku_houhou.Text);
                        tText = tText.Replace("{{メモ}}", txt_biko.Text);
                    }

                    // The icon is made visible before ShowBalloonTip so the balloon has a tray
                    // icon to attach to; tByou is passed as the timeout in milliseconds.
                    notifyIcon1.BalloonTipTitle = tTitle;
                    notifyIcon1.BalloonTipText = tText;
                    notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                    notifyIcon1.Visible = true;
                    notifyIcon1.ShowBalloonTip(tByou);
                   
                }

                Cursor.Current = Cursors.Default;
                return true;
            }
            catch (Exception ex)
            {
                // Catches failures outside the database block, such as settings access, template
                // replacement or the balloon call; each failure gives false.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return false;
            }
        }

        /// <summary>
        /// 最大IDを取り出す
        /// </summary>
        /// <returns></returns>
        private Boolean select_id_max_from_DB()
        {
            // Stays false unless the query and the text update both finish.
            Boolean tRet = false;

            SqlCeConnection conn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            // As in the other database methods, Open is outside the try, so a connection failure
            // goes to the caller instead of the message box.
            conn.Open();
            try
            {
                // max(id) + 1 gives the next id: with ids 1 to 7 the result is 8. On an empty
                // table max is NULL, so the cell reads as an empty string.
                string sql = "SELECT max(id) + 1 FROM m_kokyaku";

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, conn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // An empty cell, meaning no customers yet, makes the first id "1".
                if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString()))
                {
                    txt_id.Text = ds.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    txt_id.Text = "1";
                }
                tRet = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tRet = false;
            }
            finally
            {
                conn.Close();
            }
            return tRet;
        }

        /// <summary>
        /// 対応日付の存在はチェック〜更新
        /// </summary>
        /// <returns></returns>
        private Boolean update_taiou_ichiran()
        {

            try
            {
                // Runs only when id, company name, company kana and tel1 are all filled. Otherwise
                // nothing is saved and the method still returns true, so true also covers a
                // skipped save.
                if (!string.IsNullOrEmpty(txt_id.Text) && !string.IsNullOrEmpty(txt_corp_name.Text) && !string.IsNullOrEmpty(txt_corp_kana.Text) &&
                    !string.IsNullOrEmpty(txt_tel1.Text))
                {

                    Cursor.Current = Cursors.WaitCursor;

                    if (!string.IsNullOrEmpty(txt_id.Text))
                    {
                        string tkokyakuId = txt_id.Text;
                        // Only row 0 of dgv_ichiran is saved, which is the first row of the
                        // history query ordered by taiou_bi descending. If the grid is empty or a
                        // cell Value is null, the exception is caught below and the method returns
                        // false.
                        string tTaiouBi = dgv_ichiran.Rows[0].Cells["着信日時"].Value.ToString();
                        string tTaiouKenmei = dgv_ichiran.Rows[0].Cells["件名"].Value.ToString();
                        string tNaiyou = dgv_ichiran.Rows[0].Cells["内容"].Value.ToString();
                        string tTaiouSet = dgv_ichiran.Rows[0].Cells["ステータス"].Value.ToString();

                        DateTime dt;
                        // The date is parsed only as a check; the original string, not dt, is
                        // passed on as the key.
                        if (DateTime.TryParse(tTaiouBi, out dt))
                        {
                            //--対応日付有無
                            int tKensu = exist_check_taiou_rireki_for_DB(tkokyakuId, tTaiouBi);
                            // The count picks the action: below 0 means the check failed, 0 means
                            // insert, and any positive count means update. This acts as an upsert
                            // keyed on the customer id and the date string.
                            if (tKensu < 0)
                            {
                                Cursor.Current = Cursors.Default;
                                return false;
                            }
                            else if (tKensu == 0)
                            {
                                //--挿入
                                if (!insert_taiou_rireki_db(tkokyakuId, tTaiouBi, tTaiouKenmei, tNaiyou, tTaiouSet))
                                {
                                    Cursor.Current = Cursors.Default;
                                    return false;
                                }
                            }
                            else
                            {
                                //--更新
                                if (!update_taiou_rireki_db(tkokyakuId, tTaiouBi, tTaiouKenmei, tNaiyou, tTaiouSet))
                                {
                                    Cursor.Current = Cursors.Default;
                                    return false;
                                }
                            }
                        }
                    }
                }

                Cursor.Current = Cursors.Default;
                return true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return false;
            }

        }

        /// <summary>
        /// 電話番号から対象idを取得する
        /// </summary>
        /// <returns></returns>
        private string get_id_from_tel_no(string caller_id)
        {
            // Stays empty when nothing matches or the query fails, so a caller cannot tell those
            // two cases apart.
            string tID = "";

            SqlCeConnection conn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            conn.Open();
            try
            {
                // Hyphens are removed in SQL on six phone columns: a stored "03-1234-5678" matches
                // caller "0312345678". Spaces are not removed here, unlike the comparisons done on
                // form fields.
                string sql = ""
                    + "SELECT * FROM m_kokyaku WHERE" + "\r\n"
                    + "(replace(tel1, '-', '')   = " + sql_atai(caller_id, 1) + ") OR" + "\r\n"
                    + "(replace(tel2, '-', '')   = " + sql_atai(caller_id, 1) + ") OR" + "\r\n"
                    + "(replace(tel3, '-', '')   = " + sql_atai(caller_id, 1) + ") OR" + "\r\n"
                    + "(replace(fax, '-', '')    = " + sql_atai(caller_id, 1) + ") OR" + "\r\n"
                    + "(replace(mobile, '-', '') = " + sql_atai(caller_id, 1) + ") OR" + "\r\n"
                    + "(replace(ip_tel, '-', '') = " + sql_atai(caller_id, 1) + ")" + "\r\n"
                    ;

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, conn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // With several customers sharing a number, the first row returned wins; there is
                // no ORDER BY, so which one is not fixed.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    tID = ds.Tables[0].Rows[0]["id"].ToString();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            return tID;
        }

        /// <summary>
        /// フォーム閉じる前
        /// </summary>
        private void PopMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Stopping the timer first keeps timer1_Tick from calling Close again while the
                // form is already closing.
                timer1.Stop();
                // Speaking an empty string with the purge flag throws away any speech still queued
                // on Tts, and the async flag keeps closing from waiting on it.
                Tts.Speak("", SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// タイマー
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // A d_timer of 0 turns auto-close off, so each tick only hides the countdown button.
            if (d_timer != 0)
            {
                // Each tick adds one to t_count, and the label treats one tick as one second. With
                // d_timer 30, tick 30 shows 0 remaining and tick 31 makes the difference -1, which
                // calls Close.
                t_count++;
                if (d_timer - t_count < 0)
                {
                    this.Close();
                }
                // This line also runs on the tick that calls Close, so the label can briefly show
                // -1.
                btn_nokori.Text = "残り" + (d_timer - t_count).ToString() + "秒で表示が消えます。　　ここをクリックすると停止します。";
            }
            else
            {
                btn_nokori.Visible = false;
            }
        }

        /// <summary>
        /// フォーム閉じた後
        /// </summary>
        private void PopMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // SystemEvents.SessionEnding is a static event, so the handler is removed here;
            // otherwise the event would keep a reference to this closed form.
            SystemEvents.SessionEnding -= SystemEvents_SessionEnding;
        }

        /// <summary>
        /// システム終了イベント
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {

            // Closing through the normal path lets PopMain_FormClosing stop the timer and the
            // speech when the Windows session ends.
            this.Close();
        }

        /// <summary>
        /// 画面項目の初期化
        /// </summary>
        /// <returns></returns>
        private Boolean Init_Gamen()
        {
            try
            {

                // Uses the same countdown text as timer1_Tick, so the label is correct before the
                // first tick.
                if (d_timer == 0)
                {
                    btn_nokori.Visible = false;
                }
                else
                {
                    btn_nokori.Visible = true;
                    btn_nokori.Text = "残り" + (d_timer - t_count).ToString() + "秒で表示が消えます。　　ここをクリックすると停止します。";
                }

                //--Tabページの初期化
                txt_id.Text = "";
                // Every customer field is blanked so nothing from a previous caller remains when a
                // different customer, or none, is loaded.
                txt_name.Text = "";
                txt_name_kana.Text = "";
                txt_s_date.Text = "";
                txt_corp_kana.Text = "";
                txt_corp_name.Text = "";
                txt_biko.Text = "";
                txt_yubin.Text = "";
                txt_jyusho1.Text = "";
                txt_jyusho2.Text = "";
                txt_tel1.Text = "";
                txt_tel2.Text = "";
                txt_tel3.Text = "";
                txt_fax.Text = "";
                txt_mobile.Text = "";
                txt_ip_tel.Text = "";
                txt_url.Text = "";
                txt_email.Text = "";
                cmb_sex.Text = "";
                cmb_busyo.Text = "";
                cmb_yakusyoku.Text = "";
                cmb_renrakusaki.Text = "";
                cmb_renraku_houhou.Text = "";
                // Blanking Text alone may leave an item selected, so the selection index is also
                // cleared to -1 for each combo box.
                cmb_sex.SelectedIndex = -1;
                cmb_busyo.SelectedIndex = -1;
                cmb_yakusyoku.SelectedIndex = -1;
                cmb_renrakusaki.SelectedIndex = -1;
                cmb_renraku_houhou.SelectedIndex = -1;

                //--顧客画像の初期化
                pic_image.Image = Properties.Resources.l_070;
                // ImageLocation is emptied so the picture box does not reload an earlier file path
                // over the default image l_070 set just above.
                pic_image.ImageLocation = "";
                txt_filename.Text = "";
                //--顧客手書きの初期化
                pic_tegaki_1.Image = null;
                pic_tegaki_1.ImageLocation = "";
                txt_tegaki_file_name_1.Text = "";
                pic_tegaki_2.Image = null;
                pic_tegaki_2.ImageLocation = "";
                txt_tegaki_file_name_2.Text = "";
                pic_tegaki_3.Image = null;
                pic_tegaki_3.ImageLocation = "";
                txt_tegaki_file_name_3.Text = "";
                //--顧客付属情報の初期化
                pic_temp_1.Image = null;
                pic_temp_1.ImageLocation = "";
                txt_file_name_1.Text = "";
                pic_temp_2.Image = null;
                pic_temp_2.ImageLocation = "";
                txt_file_name_2.Text = "";
                pic_temp_3.Image = null;
                pic_temp_3.ImageLocation = "";
                txt_file_name_3.Text = "";
                //--ＰＤＦの初期化
                pic_pdf_1.Image = null;
                pic_pdf_1.ImageLocation = "";
                txt_pdf_file_name_1.Text = "";
                pic_pdf_2.Image = null;
                pic_pdf_2.ImageLocation = "";
                txt_pdf_file_name_2.Text = "";
                pic_pdf_3.Image = null;
                pic_pdf_3.ImageLocation = "";
                txt_pdf_file_name_3.Text = "";

                // The path fields, including the del_ ones, are emptied together with their
                // picture boxes so no stale path is used for the next customer.
                gazou_path_1 = "";
                gazou_path_2 = "";
                gazou_path_3 = "";
                tegaki_gazou_path_1 = "";
                tegaki_gazou_path_2 = "";
                tegaki_gazou_path_3 = "";
                pdf_path_1 = "";
                pdf_path_2 = "";
                pdf_path_3 = "";
                del_gazou_path_1 = "";
                del_gazou_path_2 = "";
                del_gazou_path_3 = "";
                del_tegaki_gazou_path_1 = "";
                del_tegaki_gazou_path_2 = "";
                del_tegaki_gazou_path_3 = "";
                del_pdf_path_1 = "";
                del_pdf_path_2 = "";
                del_pdf_path_3 = "";

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 顧客エリアにＤＧＶ表示
        /// </summary>
        /// <returns></returns>
        private Boolean select_taiou_rireki_from_DB(String id , Boolean with_tyakushin = true)
        {
            // Stays false if any step fails, including the status query or the column swap.
            Boolean tRet = false;

            SqlCeConnection conn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            conn.Open();
            try
            {
                string tDenwaBangou = Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID;

                // The subject for the current call starts as "外線着信有り" and gets a suffix from the
                // first rule that matches.
                string kenmei = "外線着信有り";

                // Caller_ID is compared, in order, with tel1, tel2, tel3, fax, mobile and ip_tel
                // after hyphens and spaces are removed. An empty Caller_ID matches the first empty
                // field, so with tel1 blank it gets "（電話1）".
                if (tDenwaBangou == txt_tel1.Text.Replace("-", "").Replace(" ", "").Trim())
                {
                    kenmei = kenmei + "（電話1）";
                }else if (tDenwaBangou == txt_tel2.Text.Replace("-", "").Replace(" ", "").Trim()){
                    kenmei = kenmei + "（電話2）";
                }
                else if (tDenwaBangou == txt_tel3.Text.Replace("-", "").Replace(" ", "").Trim())
                {
                    kenmei = kenmei + "（電話3）";
                }
                else if (tDenwaBangou == txt_fax.Text.Replace("-", "").Replace(" ", "").Trim()){
                    kenmei = kenmei + "（FAX）";
                }
                else if (tDenwaBangou == txt_mobile.Text.Replace("-", "").Replace(" ", "").Trim()){
                    kenmei = kenmei + "（携帯電話）";
                } else if (tDenwaBangou == txt_ip_tel.Text.Replace("-", "").Replace(" ", "").Trim()){
                    kenmei = kenmei + "（IP電話）";
                }
                else if (tDenwaBangou.StartsWith("090") || tDenwaBangou.StartsWith("080") || tDenwaBangou.StartsWith("070") || tDenwaBangou.StartsWith("060") || tDenwaBangou.StartsWith("040") || tDenwaBangou.StartsWith("030") || tDenwaBangou.StartsWith("020") || tDenwaBangou.StartsWith("010")){
                    kenmei = kenmei + "（携帯電話）";
                }
                else if (tDenwaBangou.StartsWith("050"))
                {
                    kenmei = kenmei + "（IP電話）";
                }

                string sql = "";
                // When with_tyakushin is true, the current call is added as a row with the
                // timestamp tyakushin_nichiji, the subject above and empty content and status.
                // UNION, not UNION ALL, removes an exact duplicate row, and ORDER BY applies to
                // the combined result.
                if (with_tyakushin == true)
                {
                    sql = ""
                     + "SELECT" + "\r\n"
                     + "taiou_bi as 着信日時," + "\r\n"
                     + "kenmei as 件名," + "\r\n"
                     + "naiyou as 内容," + "\r\n"
                     + "status as ステータス," + "\r\n"
                     + "'' as 変更フラグ" + "\r\n"
                     + "FROM taiou_rireki" + "\r\n"
                     + "WHERE id = " + sql_atai(id, 2) + "\r\n"

                     + "UNION SELECT" + "\r\n"
                     + "" + sql_atai(tyakushin_nichiji, 1) + " as 着信日時," + "\r\n"
                     + " '" + kenmei + "' as 件名," + "\r\n"
                     + " '' as 内容," + "\r\n"
                     + " '' as ステータス," + "\r\n"
                     + " '' as 変更フラグ" + "\r\n"

                     + "ORDER BY taiou_bi DESC" + "\r\n"
                     ;
                }
                else
                {

                    sql = ""
                    + "SELECT" + "\r\n"
                    + "taiou_bi as 着信日時," + "\r\n"
                    + "kenmei as 件名," + "\r\n"
                    + "naiyou as 内容," + "\r\n"
                    + "status as ステータス," + "\r\n"
                    + "'' as 変更フラグ" + "\r\n"
                    + "FROM taiou_rireki" + "\r\n"
                    + "WHERE id = " + sql_atai(id, 2) + "\r\n"

                    + "ORDER BY taiou_bi DESC" + "\r\n"
                    ;
                }

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, conn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                // Binding the table rebuilds the columns, so the widths and styles are set again
                // on every call.
                dgv_ichiran.DataSource = ds.Tables[0];
                dgv_ichiran.RowHeadersWidth = 25;
                dgv_ichiran.Columns["着信日時"].Width = 120;
                dgv_ichiran.Columns["件名"].Width = 200;
                dgv_ichiran.Columns["内容"].Width = 247;
                dgv_ichiran.Columns["ステータス"].Width = 100;
                // 着信日時 is read-only because update_taiou_ichiran uses it, together with the id, as
                // the key to save row 0.
                dgv_ichiran.Columns["着信日時"].ReadOnly  = true;
                dgv_ichiran.Columns["着信日時"].DefaultCellStyle.BackColor  = Color.LightGreen;
                // 変更フラグ is always '' from the query and is kept only as a hidden column.
                dgv_ichiran.Columns["変更フラグ"].Visible = false;


                //--ステータス　コンボボックス挿入
                DataGridViewComboBoxColumn dgvStateColumn = new DataGridViewComboBoxColumn();

                string sql_sub = ""
                    + "SELECT" + "\r\n"
                    + "id as ID," + "\r\n"
                    + "status as ステータス" + "\r\n"
                    + "FROM m_status" + "\r\n"
                    + "ORDER BY id ASC" + "\r\n"
                    ;

                DataSet ds_sub = new DataSet();
                using (SqlCeDataAdapter adapter_sub = new SqlCeDataAdapter(sql_sub, conn))
                {
                    adapter_sub.Fill(ds_sub);
                    adapter_sub.Dispose();
                }
                dgvStateColumn.Items.Add("");
                for (int i = 0; i < ds_sub.Tables[0].Rows.Count; i++)
                {
                    dgvStateColumn.Items.Add(ds_sub.Tables[0].Rows[i]["ステータス"].ToString());
                }

                // DataPropertyName ties the combo column to the same ステータス field, so edits still
                // go into the bound DataTable.
                dgvStateColumn.DataPropertyName = "ステータス";
                // The combo column is inserted at the old column's index before the old column is
                // removed, so it keeps its place. It takes the name ステータス only after the removal,
                // so two columns never share that name.
                dgv_ichiran.Columns.Insert(dgv_ichiran.Columns["ステータス"].Index, dgvStateColumn);
                dgv_ichiran.Columns.Remove("ステータス");
                dgvStateColumn.Name = "ステータス";
                dgvStateColumn.DisplayStyleForCurrentCellOnly = true;

                if (dgv_ichiran.RowCount > 0)
                {
                    // Column 3 is now the status combo column, so the cursor starts on the status
                    // of the top row.
                    dgv_ichiran.CurrentCell = dgv_ichiran[3, 0];
                }

                tRet = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tRet = false;
            }
            finally
            {
                conn.Close();
            }
            return tRet;
        }

        /// <summary>
        /// 顧客メールエリアにＤＧＶ表示
        /// </summary>
        /// <returns></returns>
        private Boolean select_taiou_rireki_mail_from_DB(string id)
        {
            Boolean tRet = false;

            SqlCeConnection conn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
            conn.Open();
            try
            {

                // kbn '1' shows "受信" and '2' shows "送信"; any other value gives NULL. UID and
                // MAILBOX are loaded but hidden below, so they stay in each row without being
                // shown.
                string sql = ""
                    + "SELECT" + "\r\n"
                    + "mail_bi as メール日時," + "\r\n"
                    + "CASE kbn WHEN '1' THEN '受信' WHEN '2' THEN '送信' END as 区分," + "\r\n"
                    + "kenmei as 件名," + "\r\n"
                    + "uid as UID," + "\r\n"
                    + "mail_rireki.mail_box as MAILBOX" + "\r\n"
                    + "FROM mail_rireki" + "\r\n"
                    + "WHERE id = " + sql_atai(id, 2) + "\r\n"

                    + "ORDER BY mail_bi DESC " + "\r\n"
                    ;

                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, conn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                dgv_ichiran_mail.ReadOnly = true;
                dgv_ichiran_mail.DataSource = ds.Tables[0];
                dgv_ichiran_mail.RowHeadersWidth = 25;
                dgv_ichiran_mail.Columns["区分"].Width = 60;
                dgv_ichiran_mail.Columns["件名"].Width = 412;
                dgv_ichiran_mail.Columns["UID"].Width = 75;
                dgv_ichiran_mail.Columns["UID"].Visible = false;
                dgv_ichiran_mail.Columns["MAILBOX"].Width = 75;
                dgv_ichiran_mail.Columns["MAILBOX"].Visible = false;
                dgv_ichiran_mail.Columns["メール日時"].Width = 120;
                dgv_ichiran_mail.Columns["メール日時"].DefaultCellStyle.BackColor = Color.LightGreen;

                // The query yields five bound columns, so the button column is added only while
                // the count is below 6. On later calls the existing button column brings the count
                // to 6 and no second button is added.
                if (dgv_ichiran_mail.Columns.Count < 6)
                {
                    DataGridViewButtonColumn dgvButtonColumn = new DataGridViewButtonColumn();
                    dgvButtonColumn.Name = "本文";
                    dgvButtonColumn.UseColumnTextForButtonValue = true;
                    dgvButtonColumn.Text = "メール起動";
                    dgv_ichiran_mail.Columns.Add(dgvButtonColumn);
                    dgv_ichiran_mail.Columns["本文"].Width = 75;
                }

                if (dgv_ichiran_mail.RowCount > 0)
                {
                    // Column 1 is 区分, where the cursor starts on the newest mail row.
                    dgv_ichiran_mail.CurrentCell = dgv_ichiran_mail[1, 0];
                }

                tRet = true;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tRet = false;
            }
            finally
            {
                conn.Close();
            }
            return tRet;
        }

        /// <summary>
        /// ＵＲＬボタンクリック
        /// </summary>
        private void btn_homepage_Click(object sender, EventArgs e)
        {
            try
            {
                if(string.IsNullOrEmpty(txt_url.Text)){
                    Logs_MessageBox.Show("URLが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!txt_url.Text.StartsWith("http://") && !txt_url.Text.StartsWith("https://"))
                {
                    Logs_MessageBox.Show("URLが正しくありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Process.Start hands the URL to the shell, which opens it with the default
                // handler for that scheme.
                Process.Start(txt_url.Text);

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
