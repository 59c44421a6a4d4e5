/*
 * Sends the incoming-call notification mail, opens saved mail-history items, places the popup on
 * screen and reacts to edits in the history grids, all on the PopMain form. The send path looks up
 * the receiving line in the local SQL CE table m_gaisen and fills a fixed text or the
 * pKenmei/pHonbun templates from the form fields. It then sends one System.Net.Mail message per
 * enabled recipient. Mail-history clicks fetch the chosen message over POP3 or IMAP with MailKit
 * into a .eml file under the user's Documents folder, kept inside that tree by get_mail_file_path,
 * and open it. Edit flags and the del_list of deleted keys collect grid changes, and the resync
 * button reloads everything and resets del_list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Pop3;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using System.Text;

namespace Hikari_Denwa_CTI_Popup
{
    /// <summary>
    /// 着信ポップアップ
    /// </summary>
    public partial class PopMain : Form
    {
        /// <summary>
        /// 着信時のメール送信をする関数
        /// </summary>
        /// <returns></returns>
        private bool send_tyakushin_mail()
        {
            // Outer try: an exception not handled inside lands in the generic catch below, which
            // shows a mail-settings message and returns false. This covers a bad port, an unknown
            // encoding name, an invalid address or a failed send.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DateTime tyakushin_dt;
                // tyakushin_nichiji is the call time held as text on the form. If it doesn't parse
                // as a date, no lookup or mail happens and the method still returns true.
                if (DateTime.TryParse(tyakushin_nichiji, out tyakushin_dt) == true)
                {
                    // Local copies of the customer fields, so that replacing them with 未登録 below
                    // leaves the text boxes unchanged.
                    string id = txt_id.Text;
                    string corp_name = txt_corp_name.Text;
                    string name = txt_name.Text;
                    string hyouji_tel = "";
                    string syubetu_name = "";

                    // The connection string is the App_Data setting. The finally block below
                    // closes the connection on both the success and the failure path.
                    SqlCeConnection cn = new SqlCeConnection(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.App_Data);
                    string strSQL = "";

                    cn.Open();

                    try
                    {
                        //外線設定にＤＢから外線Noより表示電話番号、種別を取得する
                        strSQL = "SELECT" + "\r\n";
                        strSQL = strSQL + "daihyou_tel as 表示電話番号," + "\r\n";
                        strSQL = strSQL + "youto as 種別" + "\r\n";
                        strSQL = strSQL + "FROM m_gaisen" + "\r\n";
                        // The receiving line is matched on gaisen_tel, using the trimmed
                        // Receiver_ID setting after it passes through sql_atai with argument 1,
                        // and the result is joined into the SQL text.
                        strSQL = strSQL + "WHERE gaisen_tel = " + sql_atai(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Receiver_ID.Trim(), 1) + "\r\n";

                        DataSet myDS = new DataSet();
                        SqlCeDataAdapter myDA = new SqlCeDataAdapter(strSQL, cn);
                        myDA.Fill(myDS);
                        myDA.Dispose();

                        // Only the first matching row is used. With no match, the raw Receiver_ID
                        // becomes the own-line number and the type becomes 未登録, so both mail
                        // fields always get a value.
                        if (myDS.Tables[0].Rows.Count > 0)
                        {
                            hyouji_tel = myDS.Tables[0].Rows[0]["表示電話番号"].ToString();
                            syubetu_name = myDS.Tables[0].Rows[0]["種別"].ToString();
                        }
                        else
                        {
                            hyouji_tel = Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Receiver_ID.Trim();
                            syubetu_name = "未登録";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup shows the exception text and returns false before any
                        // mail is built.
                        Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cn.Close();
                        Cursor.Current = Cursors.Default;
                        return (false);
                    }
                    finally
                    {
                        cn.Close();
                        Cursor.Current = Cursors.Default;
                    }
                    //顧客IDと会社名に入力がない場合は、DB更新しない
                    if (txt_id.Text == "" || txt_corp_name.Text == "")
                    {
                        // When the customer ID or company name is blank, mail goes out only if the
                        // Oshirase setting is "1". Otherwise the method returns true without
                        // sending. When it does send, ID, company and contact name all become 未登録,
                        // even if the name box held text.
                        if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Oshirase != "1")
                        {
                            Cursor.Current = Cursors.Default;
                            return (true);
                        }
                        id = "未登録";
                        corp_name = "未登録";
                        name = "未登録";
                    }

                    // weblink_str collects up to five search-site blocks, each made of a "▽"+site
                    // name line and the URL template with %caller_id% replaced. Example: template
                    // "q=%caller_id%" with Caller_ID "0311112222" gives "q=0311112222".
                    String weblink_str = "";

                    // The sites are appended in the fixed order 1 to 5, and only those whose
                    // chk_web_n is "1". With none checked the string stays empty, and the
                    // fixed-format body then leaves out the search-site section.
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_1 == "1")
                    {
                        weblink_str = weblink_str + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_1 + "\r\n";
                        weblink_str = weblink_str + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_1.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_2 == "1")
                    {
                        weblink_str = weblink_str + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_2 + "\r\n";
                        weblink_str = weblink_str + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_2.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_3 == "1")
                    {
                        weblink_str = weblink_str + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_3 + "\r\n";
                        weblink_str = weblink_str + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_3.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_4 == "1")
                    {
                        weblink_str = weblink_str + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_4 + "\r\n";
                        weblink_str = weblink_str + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_4.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_web_5 == "1")
                    {
                        weblink_str = weblink_str + "▽" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.site_5 + "\r\n";
                        weblink_str = weblink_str + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.url_str_5.Replace("%caller_id%", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID) + "\r\n";
                    }
                    String title = "";
                    String body = "";

                    //メールタイトルの編集
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.chk_mail_tsuuchi_houhou == "1")
                    {
                        // Fixed format, used when chk_mail_tsuuchi_houhou is "1": the subject is
                        // Mail_Title as it stands with no placeholder replacement, and the body is
                        // built line by line.
                        title = Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Mail_Title;

                        body = "★ひかり電話ＣＴＩ　着信通知★" + "\r\n";
                        body = body + "\r\n";
                        // The format gives a zero-padded four-digit year, month, day and 24-hour
                        // time, each followed by its Japanese unit character.
                        body = body + "着信日時：" + tyakushin_dt.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "\r\n";
                        body = body + "\r\n";
                        body = body + "電話番号：" + Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID + "\r\n";
                        body = body + "顧客ID  ：" + id + "\r\n";
                        body = body + "会社名  ：" + corp_name + "\r\n";
                        body = body + "担当者名：" + name + "\r\n";
                        body = body + "\r\n";
                        body = body + "自局番号：" + hyouji_tel + "\r\n";
                        body = body + "種別　　：" + syubetu_name + "\r\n";

                        if (!string.IsNullOrEmpty(weblink_str))
                        {
                            body = body + "\r\n";
                            body = body + "電話番号検索サイト：" + "\r\n";
                            body = body + weblink_str;
                        }
                    }
                    else
                    {
                        // Template format: every {{...}} token below is replaced in pKenmei with
                        // form values, and tokens not listed stay in the subject as literal text.
                        // Because each token includes its braces, {{電話番号}} doesn't match inside
                        // {{電話番号検索サイトのリンク}}.
                        title = pKenmei;
                        title = title.Replace("{{着信日時}}", tyakushin_dt.ToString("yyyy年MM月dd日 HH時mm分ss秒"));
                        title = title.Replace("{{電話番号}}", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID);
                        title = title.Replace("{{顧客ID}}", id);
                        title = title.Replace("{{会社名}}", corp_name);
                        title = title.Replace("{{担当者名}}", name);
                        title = title.Replace("{{自局番号}}", hyouji_tel);
                        title = title.Replace("{{種別}}", syubetu_name);
                        // Phone-style fields lose hyphens and spaces, so "03-1111 2222" becomes
                        // "0311112222".
                        title = title.Replace("{{携帯電話}}", txt_mobile.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{電子メール}}", txt_email.Text);
                        title = title.Replace("{{ＵＲＬ}}", txt_url.Text);
                        title = title.Replace("{{部署}}", cmb_busyo.Text);
                        title = title.Replace("{{役職}}", cmb_yakusyoku.Text);
                        // weblink_str ends each line with CRLF, so using this token in the subject
                        // puts line breaks into it.
                        title = title.Replace("{{電話番号検索サイトのリンク}}", weblink_str);
                        title = title.Replace("{{会社名ふりがな}}", txt_corp_kana.Text);
                        title = title.Replace("{{電話1}}", txt_tel1.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{電話2}}", txt_tel2.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{電話3}}", txt_tel3.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{FAX}}", txt_fax.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{IP電話}}", txt_ip_tel.Text.Replace("-", "").Replace(" ", "").Trim());
                        title = title.Replace("{{担当者ふりがな}}", txt_name_kana.Text);
                        title = title.Replace("{{生年月日}}", txt_s_date.Text);
                        title = title.Replace("{{性別}}", cmb_sex.Text);
                        // The postal code only loses underscore characters and surrounding space.
                        // Hyphens are kept, unlike the phone fields.
                        title = title.Replace("{{郵便番号}}", txt_yubin.Text.Replace("_", "").Trim());
                        title = title.Replace("{{住所１}}", txt_jyusho1.Text);
                        title = title.Replace("{{住所２}}", txt_jyusho2.Text);
                        title = title.Replace("{{連絡先}}", cmb_renrakusaki.Text);
                        title = title.Replace("{{連絡方法}}", cmb_renraku_houhou.Text);
                        title = title.Replace("{{メモ}}", txt_biko.Text);

                        // The body uses the same token list as the subject. When adding or
                        // changing a placeholder, keep both lists in step.
                        body = pHonbun;
                        body = body.Replace("{{着信日時}}", tyakushin_dt.ToString("yyyy年MM月dd日 HH時mm分ss秒"));
                        body = body.Replace("{{電話番号}}", Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID);
                        body = body.Replace("{{顧客ID}}", id);
                        body = body.Replace("{{会社名}}", corp_name);
                        body = body.Replace("{{担当者名}}", name);
                        body = body.Replace("{{自局番号}}", hyouji_tel);
                        body = body.Replace("{{種別}}", syubetu_name);
                        body = body.Replace("{{携帯電話}}", txt_mobile.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{電子メール}}", txt_email.Text);
                        body = body.Replace("{{ＵＲＬ}}", txt_url.Text);
                        body = body.Replace("{{部署}}", cmb_busyo.Text);
                        body = body.Replace("{{役職}}", cmb_yakusyoku.Text);
                        body = body.Replace("{{電話番号検索サイトのリンク}}", weblink_str);
                        body = body.Replace("{{会社名ふりがな}}", txt_corp_kana.Text);
                        body = body.Replace("{{電話1}}", txt_tel1.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{電話2}}", txt_tel2.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{電話3}}", txt_tel3.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{FAX}}", txt_fax.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{IP電話}}", txt_ip_tel.Text.Replace("-", "").Replace(" ", "").Trim());
                        body = body.Replace("{{担当者ふりがな}}", txt_name_kana.Text);
                        body = body.Replace("{{生年月日}}", txt_s_date.Text);
                        body = body.Replace("{{性別}}", cmb_sex.Text);
                        body = body.Replace("{{郵便番号}}", txt_yubin.Text.Replace("_", "").Trim());
                        body = body.Replace("{{住所１}}", txt_jyusho1.Text);
                        body = body.Replace("{{住所２}}", txt_jyusho2.Text);
                        body = body.Replace("{{連絡先}}", cmb_renrakusaki.Text);
                        body = body.Replace("{{連絡方法}}", cmb_renraku_houhou.Text);
                        body = body.Replace("{{メモ}}", txt_biko.Text);
                    }

                    //サーバー証明書の検証
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = this.OnRemoteCertificateValidationCallback;

                    //２．送信元メールサーバーのSMTP設定
                    System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                    // Host and port come from settings. int.Parse throws on a non-numeric port,
                    // and the outer catch handles it.
                    smtp.Host = Hikari_Denwa_CTI_Popup.Properties.Settings.Default.SendSvr_Addr;              //送信元サーバー
                    smtp.Port = int.Parse(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.SendSvr_Port);   //送信サーバーポート番号

                    //認証が必要な場合
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.SMTP_Auth == "1")
                    {
                        // Credentials are attached only when SMTP_Auth is "1". Otherwise the
                        // client sends without setting credentials.
                        smtp.Credentials = new System.Net.NetworkCredential(
                            Hikari_Denwa_CTI_Popup.Properties.Settings.Default.AccountNM,  //ユーザーアカウント
                            Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MPasswd     //パスワード
                        );
                    }

                    //SSLの認証が必要な場合
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.SendSvr_SSL == "1")
                    {
                        // SmtpClient's EnableSsl upgrades a plain connection with STARTTLS. It
                        // does not open an implicit TLS connection.
                        smtp.EnableSsl = true;
                    }
                    else
                    {
                        smtp.EnableSsl = false;
                    }

                    //３．送信メールを作成(メール通知先が１つでも複数宛でも、全部１つのインスタンスを使うと不具合が発生するので、３つとも個別に作る）
                    
                    System.Net.Mail.MailMessage m1 = new System.Net.Mail.MailMessage();
                    // All three messages are created and later disposed even when their recipient
                    // is switched off.
                    System.Net.Mail.MailMessage m2 = new System.Net.Mail.MailMessage();
                    System.Net.Mail.MailMessage m3 = new System.Net.Mail.MailMessage();

                    // pSendMode "1" sends HTML. Each CRLF in the body gains a "<BR>" before it so
                    // line breaks still show, e.g. "顧客ID  ：A1\r\n" becomes "顧客ID  ：A1<BR>\r\n".
                    // The subject is left unchanged.
                    if (pSendMode == "1")
                    {
                        m1.IsBodyHtml = true;
                        m2.IsBodyHtml = true;
                        m3.IsBodyHtml = true;
                        body = body.Replace("\r\n", "<BR>\r\n");
                    }
                    else
                    {
                        m1.IsBodyHtml = false;
                        m2.IsBodyHtml = false;
                        m3.IsBodyHtml = false;
                    }
                    //４．送信メールを送信する
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi1 == "1")
                    {
                        // Recipient 1 gets body, subject and headers in the MojiCode1 encoding, so
                        // the three recipients can receive the same text in different charsets. An
                        // unknown encoding name throws.
                        m1.BodyEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode1);
                        m1.SubjectEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode1);
                        m1.HeadersEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode1);
                        m1.Priority = System.Net.Mail.MailPriority.Normal;
                        m1.Subject = title;  //件名

                        m1.Body = body;                             //本文
                        m1.From = new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Mail,          //送信者メールアドレス
                                                                 Hikari_Denwa_CTI_Popup.Properties.Settings.Default.USER_NM);  //送信者名称
                        // One address per message: the From address is the Mail setting with
                        // USER_NM as its display name, and the To address is this recipient's
                        // Tsuuchi_Maddr setting.
                        m1.To.Add(new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi_Maddr_1)); //メール送信先メールアドレス1
                        // Send is synchronous and blocks the form until the server replies. A
                        // failure jumps to the outer catch, so later recipients are skipped.
                        smtp.Send(m1);                 //送信を実行

                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi2 == "1")
                    {
                        // Same steps as recipient 1, using MojiCode2 and Tsuuchi_Maddr_2.
                        m2.BodyEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode2);
                        m2.SubjectEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode2);
                        m2.HeadersEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode2);
                        m2.Priority = System.Net.Mail.MailPriority.Normal;
                        m2.Subject = title;  //件名

                        m2.Body = body;                             //本文
                        m2.From = new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Mail,          //送信者メールアドレス
                                                                 Hikari_Denwa_CTI_Popup.Properties.Settings.Default.USER_NM);  //送信者名称
                        m2.To.Add(new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi_Maddr_2)); //メール送信先メールアドレス2
                        smtp.Send(m2);                 //送信を実行

                    }
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi3 == "1")
                    {
                        // Same steps again for recipient 3, using MojiCode3 and Tsuuchi_Maddr_3.
                        m3.BodyEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode3);
                        m3.SubjectEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode3);
                        m3.HeadersEncoding = System.Text.Encoding.GetEncoding(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MojiCode3);
                        m3.Priority = System.Net.Mail.MailPriority.Normal;
                        m3.Subject = title;  //件名

                        m3.Body = body;                             //本文
                        m3.From = new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Mail,          //送信者メールアドレス
                                                                 Hikari_Denwa_CTI_Popup.Properties.Settings.Default.USER_NM);  //送信者名称
                        m3.To.Add(new System.Net.Mail.MailAddress(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Tsuuchi_Maddr_3)); //メール送信先メールアドレス3
                        smtp.Send(m3);                 //送信を実行

                    }

                    //Dispose
                    m1.Dispose();
                    m2.Dispose();
                    m3.Dispose();
                    smtp.Dispose();

                }
                // This line is reached after sending and also when the call time didn't parse;
                // both cases return true.
                Cursor.Current = Cursors.Default;
                return (true);
            }
            catch
            {
                // The same message appears whatever the cause, whether an SMTP error, a bad
                // setting or an invalid address.
                Logs_MessageBox.Show("メール送信処理に失敗しました。" + "\r\n" + "メールアカウント設定または着信時メール通知を確認してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
                return (false);
            }
        }
        /// <summary>
        /// サーバー証明書の検証
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool OnRemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                             System.Security.Cryptography.X509Certificates.X509Chain chain,
                                                             System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Any name mismatch, chain problem or missing certificate gives a non-None value, so
            // the TLS handshake fails and Send throws.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// メールファイルのパスを取得する（保存フォルダ配下のみ）
        /// </summary>
        private static string get_mail_file_path(string baseFolder, string filePath)
        {
            // Both paths are resolved to absolute form, and the file must start with the base
            // folder plus a trailing separator, compared ignoring case. Example: base "C:\A\mail"
            // becomes "C:\A\mail\", and "C:\A\mail\INBOX\..\..\x.eml" resolves to "C:\A\x.eml",
            // which fails the check.
            string baseFull = Path.GetFullPath(baseFolder);
            // The added separator keeps a sibling such as "C:\A\mailbox\x.eml" from passing as if
            // it were inside "C:\A\mail".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull = baseFull + Path.DirectorySeparatorChar;
            }
            string fileFull = Path.GetFullPath(filePath);
            if (!fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                // Callers don't handle this exception themselves. It reaches their generic catch,
                // which shows the message.
                throw new InvalidOperationException("メールファイルの保存先が不正です。");
            }
            return fileFull;
        }
        /// <summary>
        /// Google Map表示ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_google_map_Click(object sender, EventArgs e)
        {
            try
            {
                //住所の入力値をもとに、住所検索文字を整える
                string jyusho = (txt_jyusho1.Text.Trim() + " " + txt_jyusho2.Text.Trim()).Trim();

                //Google MapのサイトURLの編集
                string url = @"http://maps.google.co.jp/maps?hl=ja&q=";
                // HttpUtility.UrlEncode uses UTF-8 by default, matching ie=UTF-8, and turns spaces
                // into "+". Process.Start then hands the URL to the default browser.
                url = url + System.Web.HttpUtility.UrlEncode(jyusho) + @"&lr=lang_ja&um=1&ie=UTF-8&sa=N&tab=wl&z=15";

                //ブラウザ起動
                System.Diagnostics.Process.Start(url);

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 着信履歴、メール履歴表示タブ切り替え時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //着信履歴表示タブの場合
            if (tabControl1.SelectedIndex == 0)
            {
                // After a tab switch, the current cell moves to column index 1 of the first row of
                // the grid now shown, but only when that grid has rows.
                if (dgv_ichiran.RowCount > 0)
                {
                    dgv_ichiran.CurrentCell = dgv_ichiran[1, 0];
                }
            }
            //メール履歴表示タブの場合
            else if (tabControl1.SelectedIndex == 1)
            {
                if (dgv_ichiran_mail.RowCount > 0)
                {
                    dgv_ichiran_mail.CurrentCell = dgv_ichiran_mail[1, 0];
                }
            }
        }
        /// <summary>
        /// メール履歴画面「本文」列クリック時イベント
        /// メールを開くのはダブルクリック禁止にして、シングルクリック時にメールを開くにした。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_ichiran_mail_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The cast assumes this handler is attached only to DataGridViews.
                DataGridView dgv = (DataGridView)sender;

                //「本文」列クリック時のみ
                if (dgv.Columns[e.ColumnIndex].Name == "本文")
                {
                    // Receiving TLS is off unless RecvSvr_SSL is "1". MailKit's Auto then uses TLS
                    // at connect for the standard SSL ports and STARTTLS where offered on others.
                    SecureSocketOptions socketOptionRx = SecureSocketOptions.None;
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.RecvSvr_SSL == "1")
                    {
                        socketOptionRx = SecureSocketOptions.Auto;
                    }

                    //1:pop3
                    if (Hikari_Denwa_CTI_Popup.Properties.Settings.Default.AccountKbn == "1")
                    {
                        // AccountKbn "1" selects POP3. Any other value takes the IMAP branch.
                        using (var client = new Pop3Client())
                        {
                            //取得したメールを保存するフォルダ
                            var savefolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            // POP3 mail is cached under Documents\Hikari Denwa CTI\mail\INBOX\ as
                            // files named from the row's UID cell.
                            var savepath = savefolder + "\\Hikari Denwa CTI\\mail\\INBOX\\";

                            lock (client.SyncRoot)
                            {
                                // Connect to the server
                                client.Connect(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.RecvSvr_Addr,
                                                int.Parse(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.RecvSvr_Port),
                                                socketOptionRx);

                                // In some cases, you may want to disable a particular authentication mechanism, in which case you can do this:
                                client.AuthenticationMechanisms.Remove("XOAUTH2");

                                // POP3 logs in with AccountNM, while the IMAP branch uses
                                // IMAP4_AccountNM. Both use MPasswd.
                                client.Authenticate(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.AccountNM, Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MPasswd);

                                // Login happens before the cache check, so opening an already
                                // cached file still needs a working server connection.
                                var mailfile = get_mail_file_path(savepath, savepath + dgv.Rows[e.RowIndex].Cells["UID"].Value.ToString() + ".eml");

                                //メールファイルが無い場合はサーバーから取得する
                                if (!File.Exists(mailfile))
                                {
                                    // Without a cached file, every message on the server is
                                    // downloaded in turn. The one whose Message-Id equals the UID
                                    // cell is written, so the time taken grows with the mailbox
                                    // size.
                                    Cursor.Current = Cursors.WaitCursor;
                                    for (int i = 0; i < client.Count; i++)
                                    {
                                        MimeMessage message = client.GetMessage(i);

                                        if (message.MessageId == dgv.Rows[e.RowIndex].Cells["UID"].Value.ToString())
                                        {
                                            // If several messages share that Message-Id, each
                                            // writes the same file and the last one stays. If none
                                            // matches, no file exists and the open below throws.
                                            message.WriteTo(mailfile);
                                        }
                                    }
                                    Cursor.Current = Cursors.Default;
                                }
                                //メール本文をリストから取り出し、メールが保存されているフォルダを開く
                                System.Diagnostics.Process.Start(mailfile);

                                // Disconnect(true) ends the session cleanly before the using
                                // disposes the client.
                                client.Disconnect(true);
                            }
                        }
                    }
                    //2:imap
                    else
                    {
                        // IMAP branch: messages are fetched directly by UID from the mailbox named
                        // in the row.
                        using (var client = new ImapClient())
                        {
                            lock (client.SyncRoot)
                            {
                                client.Connect(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.RecvSvr_Addr,
                                                int.Parse(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.RecvSvr_Port),
                                                socketOptionRx);

                                // In some cases, you may want to disable a particular authentication mechanism, in which case you can do this:
                                client.AuthenticationMechanisms.Remove("XOAUTH2");

                                client.Authenticate(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.IMAP4_AccountNM, Hikari_Denwa_CTI_Popup.Properties.Settings.Default.MPasswd);


                                //取得したメールを保存するフォルダ
                                var savefolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);


                                long uid;
                                // The UID cell must parse as a long. Otherwise a message is shown
                                // and the return leaves through the using, which disposes the
                                // client.
                                if (!long.TryParse(dgv.Rows[e.RowIndex].Cells["UID"].Value.ToString(), out uid))
                                {
                                    Logs_MessageBox.Show("内部エラーが発生しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                                // An empty MAILBOX cell skips both fetching and opening, and only
                                // Disconnect runs.
                                if (!String.IsNullOrEmpty(dgv.Rows[e.RowIndex].Cells["MAILBOX"].Value.ToString()))
                                {
                                    //メールファイルの格納フォルダを指定
                                    var savepath = savefolder + "\\Hikari Denwa CTI\\mail\\" + dgv.Rows[e.RowIndex].Cells["MAILBOX"].Value.ToString().Replace("/", "_") + "\\";
                                    // The folder is named per mailbox, with "/" turned into "_"
                                    // ("INBOX/Sent" becomes "INBOX_Sent"). The check is against
                                    // the mail root, so any mailbox folder is allowed but nothing
                                    // outside mail\.
                                    var mailfile = get_mail_file_path(savefolder + "\\Hikari Denwa CTI\\mail\\", savepath + dgv.Rows[e.RowIndex].Cells["UID"].Value.ToString() + ".eml");
                                    //メールファイルが無い場合はサーバーから取得する
                                    if (!File.Exists(mailfile))
                                    {

                                        // Only INBOX and the six sent-folder names listed are
                                        // fetched. Any other name writes nothing, so the open
                                        // below throws unless the file was saved earlier.
                                        switch (dgv.Rows[e.RowIndex].Cells["MAILBOX"].Value.ToString())
                                        {
                                            //受信メール
                                            case "INBOX":
                                                // Opening read-only uses IMAP EXAMINE, so the fetch
                                                // doesn't change flags on the server. A UID no
                                                // longer on the server raises
                                                // MessageNotFoundException.
                                                client.Inbox.Open(FolderAccess.ReadOnly);
                                                var inbox_msg = client.Inbox.GetMessage(UniqueId.Parse(uid.ToString()));
                                                inbox_msg.WriteTo(mailfile);
                                                break;

                                            //送信メール
                                            case "INBOX.Sent":
                                            case "INBOX.Sent Items":
                                            case "INBOX/Sent":
                                            case "INBOX/Sent Items":
                                            case "Sent":
                                            case "Sent Items":
                                                // Sent folders are looked up under the first
                                                // personal namespace, with the MAILBOX text passed
                                                // as given to GetSubfolder.
                                                var personal = client.GetFolder(client.PersonalNamespaces[0]);

                                                var sent_folder = personal.GetSubfolder(dgv.Rows[e.RowIndex].Cells["MAILBOX"].Value.ToString());
                                                sent_folder.Open(FolderAccess.ReadOnly);
                                                var msg = sent_folder.GetMessage(UniqueId.Parse(uid.ToString()));
                                                msg.WriteTo(mailfile);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    //メール本文をリストから取り出し、メールが保存されているフォルダを開く
                                    System.Diagnostics.Process.Start(mailfile);
                                }
                                // Reached on every IMAP path except the invalid-UID return and
                                // exceptions.
                                client.Disconnect(true);
                            }
                        }
                    }
                }
            }
            //メッセージがサーバーに見つからない
            catch (MessageNotFoundException)
            {
                // MailKit raises this when the UID is gone from the server. The user is told to
                // clear the history and restart so the history is rebuilt.
                Logs_MessageBox.Show("メッセージがメールサーバーに存在せず、ローカルディスクにも保存されていません。" + "\r\n" + "\r\n" + "【対処方法】" + "\r\n"
                                    + "　１．メール履歴表示画面を開きます。" + "\r\n"
                                    + "　２．全履歴削除をクリックしてメール履歴を一旦削除します。" + "\r\n"
                                    + "　３．ひかり電話ＣＴＩを再起動してください。" + "\r\n"
                                    + "　４．再起動後、メール履歴が再構築されます。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //ポップアップ画面の表示位置を変更する
        private void set_form_position(string posi)
        {
            try
            {
                // Positions use the primary screen's working area, which excludes the taskbar,
                // whichever screen the form is on.
                int system_width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                int system_height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

                int form_width = this.Width;
                int form_height = this.Height;

                int moto_x;
                int moto_y;
                // The top-edge positions place the form 7 pixels down instead of at 0.
                int jiyuu = 7;

                switch (posi)
                {
                    //中央
                    case "0":
                        // Example: with a 1920×1040 working area and a 400×300 form, x = 960−200 =
                        // 760 and y = 520−150 = 370.
                        moto_x = (system_width / 2) - (form_width / 2);
                        moto_y = (system_height / 2) - (form_height / 2);
                        break;
                    //右下
                    case "1":
                        // Same example for bottom right: x = 1920−400 = 1520 and y = 1040−300 =
                        // 740, so the form touches the right and bottom edges.
                        moto_x = system_width - form_width;
                        moto_y = system_height - form_height;
                        break;
                    //右上
                    case "2":
                        moto_x = system_width - form_width;
                        moto_y = jiyuu;
                        break;
                    //左上
                    case "3":
                        moto_x = 0;
                        moto_y = jiyuu;
                        break;
                    //左下
                    case "4":
                        moto_x = 0;
                        moto_y = system_height - form_height;
                        break;
                    // Any other value, null included, centres the form just as "0" does.
                    default:
                        moto_x = (system_width / 2) - (form_width / 2);
                        moto_y = (system_height / 2) - (form_height / 2);
                        break;
                }

                Rectangle rectangle = new Rectangle(moto_x, moto_y, form_width, form_height);
                // DesktopBounds sets position and size together. The size is the form's current
                // one, so only the position changes.
                DesktopBounds = rectangle;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 対応履歴画面でセル更新時に編集済みフラグを更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_ichiran_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                //件名、内容、ステータスのセルが更新されたら、編集済フラグを更新
                //（最新の情報に更新の後はステータスの列の位置が変わるので、列は名前で見る）
                string col = e.ColumnIndex >= 0 ? dgv_ichiran.Columns[e.ColumnIndex].Name : "";
                // Columns are matched by name because their positions can change after a refresh.
                // The row index must be non-negative.
                if ((col == "件名" || col == "内容" || col == "ステータス") && e.RowIndex >= 0 && e.RowIndex <= dgv_ichiran.Rows.Count)
                {
                    // 変更フラグ holds the edited flag. Only edits to these columns set it, and this
                    // handler never resets it to anything else.
                    dgv_ichiran.Rows[e.RowIndex].Cells["変更フラグ"].Value = "1";
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 対応履歴画面で行を削除した際に削除された行のキーを削除リストに追加する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_ichiran_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Runs before the row is removed, so the row's first cell is still readable. That cell
            // must hold a value because ToString is called on it directly, and there is no catch
            // here.
            del_list.Add(e.Row.Cells[0].Value.ToString());
        }
        /// <summary>
        /// 顧客情報、対応履歴情報と商談情報を再取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_douki_Click(object sender, EventArgs e)
        {
            try
            {
                // The reload runs in order: clear the screen, find the ID from Caller_ID, read the
                // customer, picture, call history and mail history. Any step returning false stops
                // the rest, and the buttons stay as they were.
                Cursor.Current = Cursors.WaitCursor;

                //クリア
                if (!Init_Gamen())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                string id = get_id_from_tel_no(Hikari_Denwa_CTI_Popup.Properties.Settings.Default.Caller_ID);
                // old_rowver is taken from the customer row before the customer data is read, and
                // it is stored in the shared field.
                old_rowver = get_rowver_for_kokyaku_db(id);

                //顧客情報をＤＢから取得
                if (!select_kokyaku_from_DB(id))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                //画像がある場合は表示
                if (!load_picture())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                //対応履歴情報を着信履歴及び対応履歴一覧テーブルに取得
                if (!select_taiou_rireki_from_DB(id, false))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                //メール履歴情報をメール履歴情報テーブルに取得
                if (!select_taiou_rireki_mail_from_DB(id))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //編集用配列をクリア
                del_list = new ArrayList();

                //メッセージと「同期ボタン」を非表示
                lbl_message.Visible = false;
                // After a successful resync, the sync message and button are hidden, and the
                // register button and the three sets of attach/delete buttons are shown.
                btn_douki.Visible = false;

                //「登録ボタン」表示
                btn_input.Visible = true;

                //見積ボタン表示
                btn_tegaki_insert_1.Visible = true;
                btn_tegaki_insert_2.Visible = true;
                btn_tegaki_insert_3.Visible = true;
                btn_tegaki_delete_1.Visible = true;
                btn_tegaki_delete_2.Visible = true;
                btn_tegaki_delete_3.Visible = true;

                //提出用表示
                btn_temp_insert_1.Visible = true;
                btn_temp_insert_2.Visible = true;
                btn_temp_insert_3.Visible = true;
                btn_temp_delete_1.Visible = true;
                btn_temp_delete_2.Visible = true;
                btn_temp_delete_3.Visible = true;

                //見積ＰＤＦ表示
                btn_pdf_insert_1.Visible = true;
                btn_pdf_insert_2.Visible = true;
                btn_pdf_insert_3.Visible = true;
                btn_pdf_delete_1.Visible = true;
                btn_pdf_delete_2.Visible = true;
                btn_pdf_delete_3.Visible = true;

                // Each early return and the catch reset the cursor on their own, so every exit
                // leaves the default cursor.
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
