/*
 * Supports the PopMain customer form with helpers that start a mail program, speak text aloud, pad
 * dash-separated phone numbers, and read and write the m_kokyaku and taiou_rireki tables in a SQL
 * Server Compact database. Every database method opens its own connection from
 * Properties.Settings.Default.App_Data, builds its SQL by joining values passed through sql_atai,
 * and closes the connection in finally. The writing methods run their statements in a transaction,
 * commit on success, and on any exception roll back, show the message through Logs_MessageBox and
 * return false. The customer insert and update read every value straight from the form's controls,
 * so those controls must be filled before either is called. The taiou_rireki methods take their
 * values as arguments, and both existence checks return a row count, or -1 when the query fails.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {
        #region メールソフト起動
        /// <summary>
        /// Opens the default mail program for the address in txt_email through a mailto: URI after
        /// two basic checks. Any exception from the launch is shown in a message box instead of
        /// being passed up.
        /// </summary>
        private void btn_mailsoft_Click(object sender, EventArgs e)
        {
            try
            {
                // Only null or empty text is rejected here; text made only of spaces passes this
                // check and goes on to the '@' check.
                if (string.IsNullOrEmpty(txt_email.Text) == true)
                {
                    Logs_MessageBox.Show("電子メールアドレスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The only format rule is that an '@' appears somewhere, so values such as "a@" or
                // "@b" are accepted.
                if (txt_email.Text.IndexOf("@") == -1)
                {
                    Logs_MessageBox.Show("電子メールアドレスが正しくありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Process.Start with a mailto: URI passes the address to the program the system
                // has registered for that scheme, using the text exactly as typed.
                System.Diagnostics.Process.Start("mailto:" + txt_email.Text);
            }
            catch (Exception ex)
            {
                // Catches failures from Process.Start, shows the exception text, and leaves the
                // form unchanged.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

        }
        #endregion

        #region 音声出力
        /// <summary>
        /// 読み上げる文字列[speechtext]を音声で出力
        /// </summary>
        /// <param name="speechtext"></param>
        /// <returns></returns>
        private bool speech_voice(string speechtext)
        {

            try
            {
                // GetVoices with two empty strings sets no required or optional attribute filter,
                // so every installed voice token comes back and is searched below.
                VoiceInfo = Tts.GetVoices("", "");
                // If no token matches, the loop ends without an assignment and Tts keeps the voice
                // it already had. The text is still spoken in that voice.
                for (int i = 0; i < VoiceInfo.Count; i++)
                {
                    // The match is on the exact Name attribute of the Japanese Haruka voice. The
                    // token found becomes the voice of Tts.
                    if (VoiceInfo.Item(i).GetAttribute("Name") == "Microsoft Server Speech Text to Speech Voice (ja-JP, Haruka)")
                    {
                        Tts.Voice = VoiceInfo.Item(i);
                        break;
                    }
                }

                // SVSFlagsAsync makes Speak return as soon as the text is queued.
                // SVSFPurgeBeforeSpeak discards any speech still queued or playing, so each new
                // call cuts off the previous one instead of waiting behind it.
                SpeechLib.SpeechVoiceSpeakFlags SpFlags = SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak;

                Tts.Speak(speechtext, SpFlags);

                // true means only that the text was handed to the engine; because the call is
                // asynchronous, speaking may still be in progress.
                return true;
            }

            catch
            {
                // Any exception from the voice lookup or from Speak ends here and shows the same
                // initialization message whatever the cause. The caller gets false.
                Logs_MessageBox.Show("初期化中にエラーが発生しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion


        #region 「-」で区切られた番号を4ケタの間隔にする。
        /// <summary>
        /// 「-」で区切られた番号を4ケタの間隔にする。
        /// </summary>
        /// <param name="tel_str"></param>
        /// <returns></returns>
        private string henkan_tel(string tel_str, int mode)
        {

            try
            {
                char[] delimiterChars ={ '-' };
                // Split keeps empty pieces, so "--" gives three empty segments, and text with no
                // '-' gives one segment that holds the whole string.
                string[] sTmp = tel_str.Split(delimiterChars);
                string tels = "";


                // mode sets the width of the first segment: 5 characters for mode 1 and 3 for mode
                // 2. Later segments are always padded to 4. Any other mode matches no case, leaves
                // tels empty and returns "".
                switch (mode)
                {
                    case 1:
                        if (sTmp.Length == 1)
                        {
                            // PadRight only adds trailing spaces and never shortens, so a segment
                            // longer than its width stays whole; "0120" stays "0120" in mode 2.
                            tels = sTmp[0].PadRight(5, ' ');
                        }
                        else if (sTmp.Length == 2)
                        {
                            tels = sTmp[0].PadRight(5, ' ') + "-" + sTmp[1].PadRight(4, ' ');
                        }
                        else
                        {
                            // Used for three or more segments, and any segment after the third is
                            // dropped. In mode 1, "03-1234-5678" becomes "03   -1234-5678": the
                            // first part gets three spaces to reach width 5, and the other parts
                            // already have 4 characters.
                            tels = sTmp[0].PadRight(5, ' ') + "-" + sTmp[1].PadRight(4, ' ') + "-" + sTmp[2].PadRight(4, ' ');
                        }

                        break;
                    case 2: //着信時
                        if (sTmp.Length == 1)
                        {
                            tels = sTmp[0].PadRight(3, ' ');
                        }
                        else if (sTmp.Length == 2)
                        {
                            tels = sTmp[0].PadRight(3, ' ') + "-" + sTmp[1].PadRight(4, ' ');
                        }
                        else
                        {
                            // In mode 2, "090-12-3" becomes "090-12  -3   ": "090" already fills
                            // width 3, "12" gets two spaces and "3" gets three.
                            tels = sTmp[0].PadRight(3, ' ') + "-" + sTmp[1].PadRight(4, ' ') + "-" + sTmp[2].PadRight(4, ' ');
                        }

                        break;
                }

                // The result holds padding spaces. The insert and update methods strip every space
                // from the phone, fax, mobile, IP phone and postal values before storing them.
                return tels;
            }

            catch (Exception ex)
            {
                // A null tel_str throws on Split and is reported here, and the caller receives ""
                // instead of a formatted number.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        #endregion

        #region SQLで扱うあたいを不正対策する
        /// <summary>
        /// SQLで扱うあたいを不正対策する
        /// </summary>
        /// <param name="atai"></param>
        /// <returns></returns>
        private string sql_atai(object atai, int mode = 1)
        {
            string sqlatai = "";
            // In every mode, null, empty and whitespace-only values become the bare SQL keyword
            // null, with no quotes, so an empty text box stores NULL instead of an empty string.
            if (atai == null || string.IsNullOrEmpty(atai.ToString()) == true || atai.ToString().TrimEnd().Length == 0) return "null";
            switch (mode)
            {
                //文字列の場合
                case 1:
                    // Text literal: the value is wrapped in single quotes and each quote inside it
                    // is doubled, so it's becomes 'it''s'. Leading and trailing spaces are kept.
                    sqlatai = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                //数値の場合
                case 2:
                    decimal num;
                    // The number test uses invariant culture and allows surrounding whitespace, a
                    // leading sign and a decimal point, but no thousands separator or exponent.
                    // "-12.5" passes and is written bare, while "1,000" or "12a" fails and takes
                    // the quoted form below.
                    if (decimal.TryParse(atai.ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num))
                    {
                        // The original text is written, including any spaces around it, not the
                        // parsed decimal, so " 7 " goes into the SQL as " 7 ".
                        sqlatai = atai.ToString();
                    }
                    else
                    {
                        sqlatai = "'" + atai.ToString().Replace("'", "''") + "'";
                    }
                    break;
                //西暦年月日の場合
                case 3:
                    // Mode 3 quotes exactly like mode 1 and does no date check or reformatting, so
                    // the caller must pass text already in the form the column expects.
                    sqlatai = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
                //日付の場合
                case 4:
                    // DateTime.Parse uses the current culture and is not inside a try in this
                    // method, so a value it cannot read throws out of sql_atai to whoever built
                    // the statement.
                    DateTime sqldt = DateTime.Parse(atai.ToString());
                    // ToShortDateString also follows the current culture, so the format of this
                    // literal depends on the machine's regional settings. The quote doubling used
                    // by the other modes is not applied here.
                    sqlatai = "'" + sqldt.ToShortDateString() + "'";
                    break;
                default:
                    // Any mode outside 1 to 4 is quoted the same way as mode 1.
                    sqlatai = "'" + atai.ToString().Replace("'", "''") + "'";
                    break;
            }

            return sqlatai;
        }
        #endregion

        #region テーブル「m_kokyaku」を更新
        /// <summary>
        /// 入力された[顧客番号]でテーブル「m_kokyaku」データが存在しているか
        /// </summary>
        /// <param name="id"></param>
        /// <returns>整数（-1:SQL問題発生、0：見つからない、その他：整数）</returns>
        int exist_check_kokyaku_for_DB(string id)
        {
            // The -1 stays only when the query throws; otherwise it is replaced by the row count.
            int search_rt = -1;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            // Open is called before the try, so an exception while opening goes to the caller
            // instead of being shown here and turned into -1.
            objConn.Open();

            try
            {
                //テーブル「m_kokyaku」を検索
                string mysql = "SELECT id FROM m_kokyaku WHERE id = " + sql_atai(id, 2);

                //データテーブルに格納
                System.Data.DataSet ds = new System.Data.DataSet();

                // The id goes through mode 2, so a numeric id is compared without quotes. An empty
                // id becomes "id = null", which matches no row, so the result is 0.
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(mysql, objConn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }

                // Fill puts the single SELECT's result in Tables[0]. The count is 0 when no row
                // has the id, and can be more than 1 only if the table holds duplicate ids.
                search_rt = ds.Tables[0].Rows.Count;

            }
            catch (Exception ex)
            {
                // The failure is shown to the user, and -1 tells the caller that the count is
                // unknown, not zero.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                search_rt = -1;
            }
            finally
            {
                // Runs on both paths, so the connection is closed whether a count or -1 is
                // returned.
                objConn.Close();
            }

            return search_rt;
        }


        /// <summary>
        /// テーブル「m_kokyaku」にデータを挿入
        /// </summary>
        /// <returns>True(成功) False(失敗)</returns>
        private bool insert_kokyaku_db()
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            // Opening the connection and starting the transaction happen before the try, so an
            // exception from either leaves the method without the rollback and message in the
            // catch.
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {

                string s_sex = "";
                // The combo text must match exactly. Any other text, including empty, becomes "",
                // which sql_atai stores as NULL.
                switch (cmb_sex.Text)
                {
                    case "男性":
                        s_sex = "1";
                        break;
                    case "女性":
                        s_sex = "2";
                        break;
                    default:
                        s_sex = "";
                        break;
                }

                //画像テンポラリファイル名
                string tmp_img_file_name = "";
                // Stored file names are built from txt_id and the chosen file's extension, not
                // from the original name. With id 15 and a chosen file ending in .jpg, the column
                // gets "15.jpg"; an empty box gives "" and so NULL.
                if (string.IsNullOrEmpty(txt_filename.Text) == true)
                {
                    tmp_img_file_name = "";
                }
                else
                {
                    tmp_img_file_name = txt_id.Text + System.IO.Path.GetExtension(txt_filename.Text);
                }

                //手書きメモファイル名
                string tmp_tegaki_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_1.Text) == true)
                {
                    tmp_tegaki_file_name_1 = "";
                }
                else
                {
                    // Handwritten memo names always end in .bmp whatever the source file, so slot
                    // 1 for id 15 becomes "15_1.bmp".
                    tmp_tegaki_file_name_1 = txt_id.Text + "_1.bmp";
                }

                string tmp_tegaki_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_2.Text) == true)
                {
                    tmp_tegaki_file_name_2 = "";
                }
                else
                {
                    tmp_tegaki_file_name_2 = txt_id.Text + "_2.bmp";
                }

                string tmp_tegaki_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_3.Text) == true)
                {
                    tmp_tegaki_file_name_3 = "";
                }
                else
                {
                    tmp_tegaki_file_name_3 = txt_id.Text + "_3.bmp";
                }

                //画像添付ファイル名
                string tmp_gazou_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_file_name_1.Text) == true)
                {
                    tmp_gazou_file_name_1 = "";
                }
                else
                {
                    // Image attachments put the slot number before the extension, so a second
                    // image ending in .png for id 15 becomes "15_2.png". The PDF slots below
                    // follow the same pattern.
                    tmp_gazou_file_name_1 = txt_id.Text + "_1" + System.IO.Path.GetExtension(txt_file_name_1.Text);
                }

                string tmp_gazou_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_file_name_2.Text) == true)
                {
                    tmp_gazou_file_name_2 = "";
                }
                else
                {
                    tmp_gazou_file_name_2 = txt_id.Text + "_2" + System.IO.Path.GetExtension(txt_file_name_2.Text);
                }

                string tmp_gazou_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_file_name_3.Text) == true)
                {
                    tmp_gazou_file_name_3 = "";
                }
                else
                {
                    tmp_gazou_file_name_3 = txt_id.Text + "_3" + System.IO.Path.GetExtension(txt_file_name_3.Text);
                }

                //PDFファイル名
                string tmp_pdf_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_1.Text) == true)
                {
                    tmp_pdf_file_name_1 = "";
                }
                else
                {
                    tmp_pdf_file_name_1 = txt_id.Text + "_1" + System.IO.Path.GetExtension(txt_pdf_file_name_1.Text);
                }

                string tmp_pdf_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_2.Text) == true)
                {
                    tmp_pdf_file_name_2 = "";
                }
                else
                {
                    tmp_pdf_file_name_2 = txt_id.Text + "_2" + System.IO.Path.GetExtension(txt_pdf_file_name_2.Text);
                }

                string tmp_pdf_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_3.Text) == true)
                {
                    tmp_pdf_file_name_3 = "";
                }
                else
                {
                    tmp_pdf_file_name_3 = txt_id.Text + "_3" + System.IO.Path.GetExtension(txt_pdf_file_name_3.Text);
                }

                //テーブル「m_kokyaku」にデータ挿入
                Command.CommandText = "INSERT m_kokyaku (\r\n" +
                                        "id,\r\n" +
                                        "name,\r\n" +
                                        "name_kana,\r\n" +
                                        "s_date,\r\n" +
                                        "sex,\r\n" +
                                        "corp_name,\r\n" +
                                        "corp_name_kana,\r\n" +
                                        "busyo,\r\n" +
                                        "yakusyoku,\r\n" +
                                        "renrakusaki,\r\n" +
                                        "renraku_houhou,\r\n" +
                                        "biko,\r\n" +
                                        "yubin_no,\r\n" +
                                        "jyusho1,\r\n" +
                                        "jyusho2,\r\n" +
                                        "tel1,\r\n" +
                                        "tel2,\r\n" +
                                        "tel3,\r\n" +
                                        "fax,\r\n" +
                                        "mobile,\r\n" +
                                        "ip_tel,\r\n" +
                                        "email,\r\n" +
                                        "url,\r\n" +
                                        "pict_file,\r\n" +
                                        "tegakimemo1,\r\n" +
                                        "tegakimemo2,\r\n" +
                                        "tegakimemo3,\r\n" +
                                        "gazoutemp1,\r\n" +
                                        "gazoutemp2,\r\n" +
                                        "gazoutemp3,\r\n" +
                                        "pdf1,\r\n" +
                                        "pdf2,\r\n" +
                                        "pdf3\r\n" +
                                        ") VALUES (" +
                                        sql_atai(txt_id.Text, 2) + ",\r\n" +
                                        sql_atai(txt_name.Text, 1) + ",\r\n" +
                                        sql_atai(txt_name_kana.Text, 1) + ",\r\n" +
                                        sql_atai(txt_s_date.Text.Replace("年", "").Replace("月", "").Replace("日", "").Trim(), 3) + ",\r\n" +
                                        sql_atai(s_sex, 1) + ",\r\n" +
                                        sql_atai(txt_corp_name.Text, 1) + ",\r\n" +
                                        sql_atai(txt_corp_kana.Text, 1) + ",\r\n" +
                                        sql_atai(cmb_busyo.Text, 1) + ",\r\n" +
                                        sql_atai(cmb_yakusyoku.Text, 1) + ",\r\n" +
                                        sql_atai(cmb_renrakusaki.Text, 1) + ",\r\n" +
                                        sql_atai(cmb_renraku_houhou.Text, 1) + ",\r\n" +
                                        sql_atai(txt_biko.Text, 1) + ",\r\n" +
                                        sql_atai(txt_yubin.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_jyusho1.Text, 1) + ",\r\n" +
                                        sql_atai(txt_jyusho2.Text, 1) + ",\r\n" +
                                        sql_atai(txt_tel1.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_tel2.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_tel3.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_fax.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_mobile.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_ip_tel.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        sql_atai(txt_email.Text, 1) + ",\r\n" +
                                        sql_atai(txt_url.Text, 1) + ",\r\n" +
                                        sql_atai(tmp_img_file_name, 1) + ",\r\n" +
                                        sql_atai(tmp_tegaki_file_name_1, 1) + ",\r\n" +
                                        sql_atai(tmp_tegaki_file_name_2, 1) + ",\r\n" +
                                        sql_atai(tmp_tegaki_file_name_3, 1) + ",\r\n" +
                                        sql_atai(tmp_gazou_file_name_1, 1) + ",\r\n" +
                                        sql_atai(tmp_gazou_file_name_2, 1) + ",\r\n" +
                                        sql_atai(tmp_gazou_file_name_3, 1) + ",\r\n" +
                                        sql_atai(tmp_pdf_file_name_1, 1) + ",\r\n" +
                                        sql_atai(tmp_pdf_file_name_2, 1) + ",\r\n" +
                                        sql_atai(tmp_pdf_file_name_3, 1) + "\r\n" +
                                        ")\r\n";
                // If a row with this id already exists, the failure is caught below, rolled back
                // and returned as false.
                Command.ExecuteNonQuery();

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                // Set only after the commit succeeds. In the statement above, the id goes in
                // through mode 2 (bare when numeric), the birth date has its 年, 月 and 日 markers
                // removed and is quoted through mode 3, and every space is removed from the
                // postal, phone, fax, mobile and IP phone values before quoting.
                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // A failed statement or commit is rolled back and the exception text is shown. The
                // caller sees false, and nothing is thrown again.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                // Runs after either the commit or the rollback and releases the connection opened
                // at the start of the method.
                objConn.Close();
            }

            return blnRt;
        }

        /// <summary>
        /// テーブル「m_kokyaku」を修正
        /// </summary>
        /// <returns>True(成功) False(失敗)</returns>
        private bool update_kokyaku_db()
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            // As in the insert, the open and BeginTransaction calls are outside the try, so their
            // exceptions are not caught by this method.
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {
                string s_sex = "";
                // Mapped the same way as in insert_kokyaku_db. Because the UPDATE rewrites every
                // column except id, an unselected sex clears the stored value to NULL.
                switch (cmb_sex.Text)
                {
                    case "男性":
                        s_sex = "1";
                        break;
                    case "女性":
                        s_sex = "2";
                        break;
                    default:
                        s_sex = "";
                        break;
                }

                //画像テンポラリファイル名
                string tmp_img_file_name = "";
                // File names are derived as in the insert. Every file column is rewritten, so
                // clearing a box on the form sets that column to NULL.
                if (string.IsNullOrEmpty(txt_filename.Text) == true)
                {
                    tmp_img_file_name = "";
                }
                else
                {
                    tmp_img_file_name = txt_id.Text + System.IO.Path.GetExtension(txt_filename.Text);
                }

                //手書きメモファイル名
                string tmp_tegaki_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_1.Text) == true)
                {
                    tmp_tegaki_file_name_1 = "";
                }
                else
                {
                    tmp_tegaki_file_name_1 = txt_id.Text + "_1.bmp";
                }

                string tmp_tegaki_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_2.Text) == true)
                {
                    tmp_tegaki_file_name_2 = "";
                }
                else
                {
                    tmp_tegaki_file_name_2 = txt_id.Text + "_2.bmp";
                }

                string tmp_tegaki_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_tegaki_file_name_3.Text) == true)
                {
                    tmp_tegaki_file_name_3 = "";
                }
                else
                {
                    tmp_tegaki_file_name_3 = txt_id.Text + "_3.bmp";
                }

                //画像添付ファイル名
                string tmp_gazou_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_file_name_1.Text) == true)
                {
                    tmp_gazou_file_name_1 = "";
                }
                else
                {
                    tmp_gazou_file_name_1 = txt_id.Text + "_1" + System.IO.Path.GetExtension(txt_file_name_1.Text);
                }

                string tmp_gazou_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_file_name_2.Text) == true)
                {
                    tmp_gazou_file_name_2 = "";
                }
                else
                {
                    tmp_gazou_file_name_2 = txt_id.Text + "_2" + System.IO.Path.GetExtension(txt_file_name_2.Text);
                }

                string tmp_gazou_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_file_name_3.Text) == true)
                {
                    tmp_gazou_file_name_3 = "";
                }
                else
                {
                    tmp_gazou_file_name_3 = txt_id.Text + "_3" + System.IO.Path.GetExtension(txt_file_name_3.Text);
                }

                //PDFファイル名
                string tmp_pdf_file_name_1 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_1.Text) == true)
                {
                    tmp_pdf_file_name_1 = "";
                }
                else
                {
                    tmp_pdf_file_name_1 = txt_id.Text + "_1" + System.IO.Path.GetExtension(txt_pdf_file_name_1.Text);
                }

                string tmp_pdf_file_name_2 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_2.Text) == true)
                {
                    tmp_pdf_file_name_2 = "";
                }
                else
                {
                    tmp_pdf_file_name_2 = txt_id.Text + "_2" + System.IO.Path.GetExtension(txt_pdf_file_name_2.Text);
                }

                string tmp_pdf_file_name_3 = "";
                if (string.IsNullOrEmpty(txt_pdf_file_name_3.Text) == true)
                {
                    tmp_pdf_file_name_3 = "";
                }
                else
                {
                    tmp_pdf_file_name_3 = txt_id.Text + "_3" + System.IO.Path.GetExtension(txt_pdf_file_name_3.Text);
                }

                //テーブル「m_kokyaku」のデータ更新
                Command.CommandText = "UPDATE m_kokyaku SET\r\n" +
                                        "name = " + sql_atai(txt_name.Text, 1) + ",\r\n" +
                                        "name_kana = " + sql_atai(txt_name_kana.Text, 1) + ",\r\n" +
                                        "s_date = " + sql_atai(txt_s_date.Text.Replace("年", "").Replace("月", "").Replace("日", "").Trim(), 3) + ",\r\n" +
                                        "sex = " + sql_atai(s_sex, 1) + ",\r\n" +
                                        "corp_name = " + sql_atai(txt_corp_name.Text, 1) + ",\r\n" +
                                        "corp_name_kana = " + sql_atai(txt_corp_kana.Text, 1) + ",\r\n" +
                                        "busyo = " + sql_atai(cmb_busyo.Text, 1) + ",\r\n" +
                                        "yakusyoku = " + sql_atai(cmb_yakusyoku.Text, 1) + ",\r\n" +
                                        "renrakusaki = " + sql_atai(cmb_renrakusaki.Text, 1) + ",\r\n" +
                                        "renraku_houhou = " + sql_atai(cmb_renraku_houhou.Text, 1) + ",\r\n" +
                                        "biko = " + sql_atai(txt_biko.Text, 1) + ",\r\n" +
                                        "yubin_no = " + sql_atai(txt_yubin.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "jyusho1 = " + sql_atai(txt_jyusho1.Text, 1) + ",\r\n" +
                                        "jyusho2 = " + sql_atai(txt_jyusho2.Text, 1) + ",\r\n" +
                                        "tel1 = " + sql_atai(txt_tel1.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "tel2 = " + sql_atai(txt_tel2.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "tel3 = " + sql_atai(txt_tel3.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "fax = " + sql_atai(txt_fax.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "mobile = " + sql_atai(txt_mobile.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "ip_tel = " + sql_atai(txt_ip_tel.Text.Replace(" ", ""), 1) + ",\r\n" +
                                        "email = " + sql_atai(txt_email.Text, 1) + ",\r\n" +
                                        "url = " + sql_atai(txt_url.Text, 1) + ",\r\n" +
                                        "pict_file = " + sql_atai(tmp_img_file_name, 1) + ",\r\n" +
                                        "tegakimemo1 = " + sql_atai(tmp_tegaki_file_name_1, 1) + ",\r\n" +
                                        "tegakimemo2 = " + sql_atai(tmp_tegaki_file_name_2, 1) + ",\r\n" +
                                        "tegakimemo3 = " + sql_atai(tmp_tegaki_file_name_3, 1) + ",\r\n" +
                                        "gazoutemp1 = " + sql_atai(tmp_gazou_file_name_1, 1) + ",\r\n" +
                                        "gazoutemp2 = " + sql_atai(tmp_gazou_file_name_2, 1) + ",\r\n" +
                                        "gazoutemp3 = " + sql_atai(tmp_gazou_file_name_3, 1) + ",\r\n" +
                                        "pdf1 = " + sql_atai(tmp_pdf_file_name_1, 1) + ",\r\n" +
                                        "pdf2 = " + sql_atai(tmp_pdf_file_name_2, 1) + ",\r\n" +
                                        "pdf3 = " + sql_atai(tmp_pdf_file_name_3, 1) + "\r\n" +
                                        "WHERE id = " + sql_atai(txt_id.Text, 2) + "\r\n";
                // The row is found by id alone. If no row has that id, nothing changes, no
                // exception is raised, and the method still commits and returns true.
                Command.ExecuteNonQuery();

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                // true reports only that the statement and commit did not throw; the number of
                // rows changed is not checked.
                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // The rollback undoes the UPDATE, so a failure leaves the stored row exactly as it
                // was before the call.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                // Closed on both the success path and the failure path.
                objConn.Close();
            }

            return blnRt;
        }

        /// <summary>
        /// テーブル「m_kokyaku」を削除
        /// </summary>
        /// <returns>True(成功) False(失敗)</returns>
        private bool delete_kokyaku_db()
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {

                //テーブル「m_kokyaku」のデータ削除
                Command.CommandText = "DELETE FROM m_kokyaku WHERE id = " + sql_atai(txt_id.Text, 2);
                // Removes every m_kokyaku row with this id, and returns true even when no row
                // matched. History rows in taiou_rireki for the same id are not touched here;
                // delete_taiou_rireki_db without a list removes them.
                Command.ExecuteNonQuery();

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // Any failure rolls the DELETE back, so the customer row remains.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                objConn.Close();
            }

            return blnRt;
        }
        #endregion

        #region テーブル「taiou_rireki」を更新
        /// <summary>
        /// 入力された[顧客番号]で入力された[対応日]のデータが存在しているか
        /// </summary>
        /// <param name="id"></param>
        /// <param name="taiou_bi"></param>
        /// <returns>整数（-1:SQL問題発生、0：見つからない、その他：整数）</returns>
        int exist_check_taiou_rireki_for_DB(string id, string taiou_bi)
        {
            // -1 means the query failed, matching the convention of the customer check.
            int search_rt = -1;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            objConn.Open();

            try
            {
                //テーブル「taiou_rireki」を検索
                string mysql = "SELECT id FROM taiou_rireki WHERE id = " + sql_atai(id, 1) + " AND taiou_bi = " + sql_atai(taiou_bi, 1);

                //データテーブルに格納
                System.Data.DataSet ds = new System.Data.DataSet();

                // Here the id goes through mode 1 and is compared as a quoted text literal, not in
                // the mode 2 form the insert, update and delete methods use. taiou_bi is compared
                // exactly as passed, with no date reformatting.
                using (System.Data.SqlServerCe.SqlCeDataAdapter da = new System.Data.SqlServerCe.SqlCeDataAdapter(mysql, objConn))
                {
                    da.Fill(ds);
                    da.Dispose();
                }

                // Counts the rows that match both the id and the given date; 0 means no history
                // entry exists for that pair.
                search_rt = ds.Tables[0].Rows.Count;

            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                search_rt = -1;
            }
            finally
            {
                // The connection is closed whether a count or -1 is returned.
                objConn.Close();
            }

            return search_rt;
        }

        /// <summary>
        /// テーブル「taiou_rireki」にデータを挿入
        /// </summary>
        /// <param name="id"></param>
        /// <param name="taiou_bi"></param>
        /// <param name="kenmei"></param>
        /// <param name="naiyou"></param>
        /// <param name="sts"></param>
        /// <returns>True(成功) False(失敗)</returns>
        private bool insert_taiou_rireki_db(string id, string taiou_bi, string kenmei, string naiyou, string sts)
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {

                //テーブル「taiou_rireki」にデータ挿入
                Command.CommandText = "INSERT taiou_rireki (\r\n" +
                                        "id,\r\n" +
                                        "taiou_bi,\r\n" +
                                        "kenmei,\r\n" +
                                        "naiyou,\r\n" +
                                        "status\r\n" +
                                        ") VALUES (\r\n" +
                                        sql_atai(id, 2) + ",\r\n" +
                                        sql_atai(taiou_bi, 1) + ",\r\n" +
                                        sql_atai(kenmei, 1) + ",\r\n" +
                                        sql_atai(naiyou, 1) + ",\r\n" +
                                        sql_atai(sts, 1) + "\r\n" +
                                        ")\r\n";
                // All five values come from the caller as strings, and empty or whitespace-only
                // values are stored as NULL. taiou_bi is stored exactly as passed, so later
                // checks, updates and deletes must pass it in the same form to find this row.
                Command.ExecuteNonQuery();

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                // true only after the commit; any earlier exception skips this line and goes to
                // the rollback below.
                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // The insert is rolled back and the exception text, such as a key conflict
                // reported by the database, is shown.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                objConn.Close();
            }

            return blnRt;
        }

        /// <summary>
        /// テーブル「taiou_rireki」を修正
        /// </summary>
        /// <param name="id"></param>
        /// <param name="taiou_bi"></param>
        /// <param name="kenmei"></param>
        /// <param name="naiyou"></param>
        /// <param name="sts"></param>
        /// <returns>True(成功) False(失敗)</returns>
        private bool update_taiou_rireki_db(string id, string taiou_bi, string kenmei, string naiyou, string sts)
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {

                //テーブル「taiou_rireki」のデータ更新
                Command.CommandText = "UPDATE taiou_rireki SET\r\n" +
                                        "kenmei = " + sql_atai(kenmei, 1) + ",\r\n" +
                                        "naiyou = " + sql_atai(naiyou, 1) + ",\r\n" +
                                        "status = " + sql_atai(sts, 1) + "\r\n" +
                                        "WHERE id = " + sql_atai(id, 2) + " AND taiou_bi = " + sql_atai(taiou_bi, 1);
                // Only kenmei, naiyou and status change, because id and taiou_bi only select the
                // row. If no row matches, nothing changes and the method still returns true.
                Command.ExecuteNonQuery();

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // A failure rolls the row back to its previous values and returns false.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                objConn.Close();
            }

            return blnRt;
        }

        /// <summary>
        /// テーブル「taiou_rireki」を削除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dl"></param>
        /// <returns>True(成功) False(失敗)</returns>
        private bool delete_taiou_rireki_db(string id, ArrayList dl = null)
        {
            bool blnRt = false;
            System.Data.SqlServerCe.SqlCeConnection objConn = new System.Data.SqlServerCe.SqlCeConnection(Properties.Settings.Default.App_Data);
            objConn.Open();

            //【すべてのDB操作で使用】トランザクション開始
            System.Data.SqlServerCe.SqlCeTransaction Transaction = objConn.BeginTransaction();

            //コマンドオブジェクト
            System.Data.SqlServerCe.SqlCeCommand Command = objConn.CreateCommand();
            //【すべてのDB操作で使用】トランザクションを反映
            Command.Transaction = Transaction;

            try
            {

                //テーブル「taiou_rireki」のデータ削除
                if (dl == null)
                {
                    //テーブル「taiou_rireki」のデータ削除
                    Command.CommandText = "DELETE FROM taiou_rireki WHERE id = " + sql_atai(id, 2);
                    // With no list, every history row for the id is removed in one statement,
                    // whatever its date.
                    Command.ExecuteNonQuery();
                }
                else
                {
                    // Each element is cast to string as it is read, so an element of another type
                    // throws InvalidCastException and leads to the rollback. An empty list deletes
                    // nothing but still commits and returns true.
                    foreach (string s in dl)
                    {
                        Command.CommandText = "DELETE FROM taiou_rireki WHERE id = " + sql_atai(id, 2) + " AND taiou_bi = " + sql_atai(s, 1);
                        // Each date gets its own DELETE, and all of them share the one
                        // transaction. If any statement fails, the rows already deleted earlier in
                        // this loop are restored as well.
                        Command.ExecuteNonQuery();
                    }
                }

                //【すべてのDB操作で使用】トランザクションコミット
                Transaction.Commit();

                // Reached only after every DELETE and the commit succeed.
                blnRt = true;
            }
            catch (Exception ex)
            {
                //【すべてのDB操作で使用】トランザクションロールバック
                Transaction.Rollback();
                // The rollback covers the single statement and every statement in the loop, so a
                // partial delete is never kept.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blnRt = false;
            }
            finally
            {
                objConn.Close();
            }

            return blnRt;
        }
        #endregion



    }
}
