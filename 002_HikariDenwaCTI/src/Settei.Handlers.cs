/*
 * Event handlers and database helpers for the settings form. They cover writing all application
 * settings into row '01' of the setting table, enabling inputs according to radio and combo
 * choices, and a one-second status refresh read from the owner Main form and the settings. They
 * also handle editing the m_status and m_gaisen masters, opening log files, and converting old
 * call records from taiou_rireki into tyakushin_rireki on a BackgroundWorker. Each database helper
 * opens its own SqlCeConnection from the App_Data setting, writes inside one transaction and
 * closes in finally, with failures reported through Logs_MessageBox. On the master screens, a grid
 * click fills text boxes, insert and delete call master_touroku or master_sakujyo, and the grid is
 * reloaded on success.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    public partial class Settei : Form
    {
        #region 【登録】設定情報DB登録
        /// <summary>
        /// アプリケーション設定を設定テーブル（id='01'）へ書き込む（ポップアップが読み込む）
        /// </summary>
        /// <returns></returns>
        private bool input_setting_for_db()
        {
            // Stays false unless the UPDATE and the commit both complete.
            bool status = false;

            // Open and BeginTransaction sit outside the try, so failures there propagate to the
            // caller without the rollback or finally below.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                // Values come from Properties.Settings.Default, not from the form's controls, so
                // this writes whatever the settings hold at the time of the call.
                Properties.Settings s = Properties.Settings.Default;

                // 列名と値（受信ポーリングは DB では RecvPoring / RecvPoringFlag("1"=ON)）
                object[,] atai = {
                    { "sip_svr_addr", s.sip_svr_addr }, { "cmb_dijest_ninsyou", s.cmb_dijest_ninsyou },
                    { "user_id", s.user_id }, { "passwd", s.passwd }, { "inner_number", s.inner_number },
                    { "port", s.port }, { "listen_port", s.listen_port }, { "disp_timer", s.disp_timer },
                    { "tyakushin_dousa", s.tyakushin_dousa }, { "tou_mess", s.tou_mess },
                    { "mitou_mess1", s.mitou_mess1 }, { "mitou_mess2", s.mitou_mess2 }, { "wav_file", s.wav_file },
                    { "tou_saisei_kaisu", sql_suuchi(s.tou_saisei_kaisu) }, { "mitou_saisei_kaisu", sql_suuchi(s.mitou_saisei_kaisu) },
                    { "USER_NM", s.USER_NM }, { "Mail", s.Mail }, { "AccountKbn", s.AccountKbn },
                    { "RecvSvr_Addr", s.RecvSvr_Addr }, { "RecvSvr_Port", s.RecvSvr_Port },
                    { "SendSvr_Addr", s.SendSvr_Addr }, { "SendSvr_Port", s.SendSvr_Port },
                    { "RecvSvr_SSL", s.RecvSvr_SSL }, { "SendSvr_SSL", s.SendSvr_SSL }, { "SMTP_Auth", s.SMTP_Auth },
                    { "SMTP_Auth_Houshiki", s.SMTP_Auth_Houshiki }, { "AccountNM", s.AccountNM }, { "MPasswd", s.MPasswd },
                    { "IMAP4_AccountNM", s.IMAP4_AccountNM }, { "RecvPoring", s.Recv_Poring },
                    { "RecvPoringFlag", s.Recv_Poring_Flag == "ON" ? "1" : "0" },
                    { "Tsuuchi1", s.Tsuuchi1 }, { "Tsuuchi2", s.Tsuuchi2 }, { "Tsuuchi3", s.Tsuuchi3 },
                    { "Tsuuchi_Maddr_1", s.Tsuuchi_Maddr_1 }, { "Tsuuchi_Maddr_2", s.Tsuuchi_Maddr_2 }, { "Tsuuchi_Maddr_3", s.Tsuuchi_Maddr_3 },
                    { "MojiCode1", s.MojiCode1 }, { "MojiCode2", s.MojiCode2 }, { "MojiCode3", s.MojiCode3 },
                    { "Mail_Title", s.Mail_Title }, { "Oshirase", s.Oshirase }, { "chk_mail_tsuuchi_houhou", s.chk_mail_tsuuchi_houhou },
                    { "chk_web_1", s.chk_web_1 }, { "chk_web_2", s.chk_web_2 }, { "chk_web_3", s.chk_web_3 },
                    { "chk_web_4", s.chk_web_4 }, { "chk_web_5", s.chk_web_5 },
                    { "site_1", s.site_1 }, { "site_2", s.site_2 }, { "site_3", s.site_3 }, { "site_4", s.site_4 }, { "site_5", s.site_5 },
                    { "url_str_1", s.url_str_1 }, { "url_str_2", s.url_str_2 }, { "url_str_3", s.url_str_3 },
                    { "url_str_4", s.url_str_4 }, { "url_str_5", s.url_str_5 },
                    { "popup_disp", s.popup_disp }, { "disp_posi_normal", s.disp_posi_normal }, { "disp_poji_mini", s.disp_poji_mini },
                    { "chk_no_disp_on_fax", s.chk_no_disp_on_fax }, { "Toast_Title", s.Toast_Title }, { "Toast_tuuchi", s.Toast_tuuchi },
                    { "trb_toumeido", s.trb_toumeido },
                    { "popupMini_box_argb", s.popupMini_box_argb }, { "popupMini_back_argb", s.popupMini_back_argb } };

                // Builds one UPDATE with a SET entry per row of atai, each bound to a parameter
                // named after its column. For example, the first two rows give "sip_svr_addr =
                // @sip_svr_addr,\r\ncmb_dijest_ninsyou = @cmb_dijest_ninsyou". Column names come
                // only from the fixed array and values always go through parameters. Adding a
                // setting means adding one pair with the exact DB column name.
                string sql = "UPDATE setting SET\r\n";
                for (int i = 0; i < atai.GetLength(0); i++)
                {
                    // The separator goes before every entry except the first, so no comma is left
                    // dangling before WHERE.
                    sql += (i > 0 ? ",\r\n" : "") + atai[i, 0] + " = @" + atai[i, 0];
                    // 空文字は null で登録する（Main の sql_atai と同じ）
                    object val = atai[i, 1];
                    // Whitespace-only text counts as empty too, so "  " is stored as NULL just
                    // like an empty string.
                    if (val == null || val.ToString().Trim().Length == 0)
                    {
                        val = DBNull.Value;
                    }
                    // AddWithValue infers each parameter type from the value, so numeric columns
                    // receive the int produced by sql_suuchi rather than text.
                    cmd.Parameters.AddWithValue("@" + atai[i, 0], val);
                }
                // Only row id '01' is written. If that row does not exist, the UPDATE affects zero
                // rows and the method still commits and returns true.
                sql += "\r\nWHERE id = '01'\r\n";

                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

                tr.Commit();
                status = true;
            }
            catch (Exception ex)
            {
                // Rolling back means no setting is half-written; the method then reports the error
                // and returns false.
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                status = false;
            }
            finally
            {
                cn.Close();
            }

            return status;
        }

        /// <summary>
        /// 数値列の値（数値でなければ null）
        /// </summary>
        private object sql_suuchi(string atai)
        {
            // int.TryParse accepts an optional sign and surrounding whitespace, so "3" and " 3 "
            // give 3. An empty string, null or "3.5" give DBNull, which stores NULL in the column.
            int num;
            if (int.TryParse(atai, out num))
            {
                return num;
            }
            return DBNull.Value;
        }

        /// <summary>
        /// MACアドレスを表示用に変換（例：001122AABBCC → 00-11-22-AA-BB-CC）
        /// </summary>
        private string henkan_mac_addr(string mac_addr)
        {
            string rtn = "";
            if (string.IsNullOrEmpty(mac_addr))
            {
                return rtn;
            }
            // Takes two characters at a time and puts a hyphen before each pair after the first;
            // an odd length leaves a single last character, so "ABC" gives "AB-C". The input must
            // be bare characters, since existing separators are kept: "00-11" gives "00--1-1".
            for (int i = 0; i < mac_addr.Length; i += 2)
            {
                if (i > 0)
                {
                    rtn += "-";
                }
                // Math.Min keeps Substring in range for a last group of only one character.
                rtn += mac_addr.Substring(i, Math.Min(2, mac_addr.Length - i));
            }
            return rtn;
        }
        #endregion

        #region 【画面】フォームイベント
        private void Settei_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown because a control can only take focus once the form is
            // visible.
            btn_input.Focus();
        }

        /// <summary>
        /// timer1_Tick casts Owner and writes controls, so stopping the timer here keeps ticks from
        /// running against a closing form.
        /// </summary>
        private void Settei_FormClosing(object sender, FormClosingEventArgs e)
        {
            //稼働状況の更新を止める
            timer1.Stop();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            //何も登録せずに閉じる
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 稼働状況の表示（１秒毎）
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Any exception stops the timer before the message appears, so a lasting failure
            // produces one message instead of one every second.
            try
            {
                //CTIサーバ 稼働状況
                if (((Main)Owner).butStart.Enabled)
                {
                    // The owner Main form's start button serves as the state: while it is enabled
                    // the server is not running, so this branch shows stopped.
                    txt_kadou_jyoutai.Text = "停止中";
                    txt_kadou_jyoutai.BackColor = Color.LightGray;
                }
                else
                {
                    txt_kadou_jyoutai.Text = "稼働中";
                    txt_kadou_jyoutai.BackColor = Color.Cyan;
                }

                //接続中のクライアント数
                txt_client_count.Text = Properties.Settings.Default.client_count;

                //SIPサーバ 接続状況
                if (Properties.Settings.Default.line == "ON")
                {
                    // Only the exact string "ON" in the line setting counts as online; any other
                    // value, including none, goes to the else branch.
                    tssl_online.Text = "ｵﾝﾗｲﾝ";
                    tssl_online.Enabled = true;
                }
                else
                {
                    tssl_online.Text = "ｵﾌﾗｲﾝ";
                    tssl_online.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                timer1.Stop();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 【画面】選択バー
        private void lst_selector_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can fire with Index -1, for example on an empty list, and Items[-1] would
            // throw.
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();

            Brush b;
            // Selected items get the highlight background from DrawBackground, so the text uses
            // the matching highlight text brush to stay readable.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                b = SystemBrushes.HighlightText;
            }
            else
            {
                b = SystemBrushes.WindowText;
            }

            //項目の高さの中央に表示する
            string txt = lst_selector.Items[e.Index].ToString();
            SizeF sz = e.Graphics.MeasureString(txt, e.Font);
            // Text starts 8 pixels from the left and is centred vertically. For a 30-pixel item
            // with text 12 pixels high, y is Bounds.Y + 9.
            e.Graphics.DrawString(txt, e.Font, b, e.Bounds.X + 8, e.Bounds.Y + (e.Bounds.Height - sz.Height) / 2);

            e.DrawFocusRectangle();
        }

        private void lst_selector_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared, which also raises this
                // event.
                if (lst_selector.SelectedItem != null)
                {
                    select_gamen(lst_selector.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 【画面】選択による入力可否
        private void cmb_dijest_ninsyou_SelectedIndexChanged(object sender, EventArgs e)
        {
            //ダイジェスト認証を行う時だけユーザーID・パスワードを入力する
            bool flg = (cmb_dijest_ninsyou.Text == "行う");
            // The combo is compared by its display text, so only an item reading exactly "行う"
            // enables the credential fields.
            lbl_user_id.Enabled = flg;
            txt_user_id.Enabled = flg;
            lbl_passwd.Enabled = flg;
            txt_passwd.Enabled = flg;
        }

        private void Cmb_AccountKbn_SelectedIndexChanged(object sender, EventArgs e)
        {
            //IMAPの時だけIMAPアカウントエイリアスを表示する
            bool flg = (Cmb_AccountKbn.Text == "ＩＭＡＰ");
            // The comparison uses the full-width text, so any other spelling of the item hides the
            // alias fields.
            lbl_imap_account.Visible = flg;
            lbl_imap_tyuuigaki.Visible = flg;
            txt_imap_account.Visible = flg;
        }

        private void rbtn_onsei_CheckedChanged(object sender, EventArgs e)
        {
            tyakushin_dousa_sentaku();
        }

        private void rbtn_oto_CheckedChanged(object sender, EventArgs e)
        {
            tyakushin_dousa_sentaku();
        }

        private void rbtn_none_CheckedChanged(object sender, EventArgs e)
        {
            tyakushin_dousa_sentaku();
        }

        /// <summary>
        /// 着信時動作：選択された方法のパネルだけ入力可にする
        /// </summary>
        private void tyakushin_dousa_sentaku()
        {
            // All three radio handlers call this, so both panels are recomputed on every change;
            // with rbtn_none checked, both panels are disabled.
            pan_onsei.Enabled = rbtn_onsei.Checked;
            pan_oto.Enabled = rbtn_oto.Checked;
        }

        private void rbtn_toast_CheckedChanged(object sender, EventArgs e)
        {
            //トースト通知の時だけトースト通知設定を入力可にする
            panel1.Enabled = rbtn_toast.Checked;
        }

        private void rbtn_toast_kitei_CheckedChanged(object sender, EventArgs e)
        {
            toast_tsuuchi_sentaku();
        }

        private void rbtn_toast_customize_CheckedChanged(object sender, EventArgs e)
        {
            toast_tsuuchi_sentaku();
        }

        /// <summary>
        /// トースト通知：既定はタイトル入力、カスタマイズは定義ボタン
        /// </summary>
        private void toast_tsuuchi_sentaku()
        {
            // With neither radio checked, both the title box and the define button are disabled.
            txt_toast_title.Enabled = rbtn_toast_kitei.Checked;
            btn_toast_customize.Enabled = rbtn_toast_customize.Checked;
        }

        private void rbtn_kitei_Click(object sender, EventArgs e)
        {
            // These are Click handlers, not CheckedChanged, so these enable states follow user
            // clicks and are not applied when code sets Checked.
            lbl_mail_title.Enabled = true;
            lbl_tyakushin_1.Enabled = true;
            lbl_tyakushin_2.Enabled = false;
            txt_mail_title.Enabled = true;
            btn_customize.Enabled = false;
        }

        private void rbtn_customize_Click(object sender, EventArgs e)
        {
            lbl_mail_title.Enabled = false;
            lbl_tyakushin_1.Enabled = false;
            lbl_tyakushin_2.Enabled = true;
            txt_mail_title.Enabled = false;
            btn_customize.Enabled = true;
        }
        #endregion

        #region 【画面】メッセージ定義・色・WAVファイル
        private void btn_customize_Click(object sender, EventArgs e)
        {
            try
            {
                //メール通知のメッセージ定義（M_SOUSHIN_BUNSHO）
                using (message_customize fmc = new message_customize())
                {
                    // ShowDialog blocks until the dialog closes. The using block disposes it
                    // afterwards, because a form shown modally is not disposed when it closes.
                    fmc.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_toast_customize_Click(object sender, EventArgs e)
        {
            try
            {
                //トースト通知の定義（M_SOUSHIN_BUNSHO_TOAST）
                using (message_customize_toast fmt = new message_customize_toast())
                {
                    // Same modal pattern as btn_customize_Click, for the toast definition dialog.
                    fmt.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_foreColor_Click(object sender, EventArgs e)
        {
            iro_sentaku(txt_foreColor);
        }

        private void btn_backColor_Click(object sender, EventArgs e)
        {
            iro_sentaku(txt_backColor);
        }

        /// <summary>
        /// 色の選択（選んだ色はテキストボックスの背景色で保持し、登録時に保存する）
        /// </summary>
        private void iro_sentaku(TextBox txt)
        {
            try
            {
                using (ColorDialog cd = new ColorDialog())
                {
                    // Starting from the current back colour means cancelling the dialog leaves the
                    // previous choice untouched.
                    cd.Color = txt.BackColor;
                    if (cd.ShowDialog(this) == DialogResult.OK)
                    {
                        txt.BackColor = cd.Color;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ミニサイズ表示のサンプル（選んだ色と透明度で表示）
        /// </summary>
        private void btn_sampleColor_Click(object sender, EventArgs e)
        {
            try
            {
                using (Form fm = new Form())
                {
                    fm.Text = "サンプル表示";
                    fm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    fm.StartPosition = FormStartPosition.CenterParent;
                    fm.ClientSize = new Size(260, 90);
                    fm.BackColor = txt_backColor.BackColor;
                    // The trackbar value is read in tenths: 7 gives Opacity 0.7 and 10 gives fully
                    // opaque.
                    fm.Opacity = trb_toumeido.Value / 10.0;
                    string[] koumoku = { "00001", "株式会社　サンプル", "見本　太郎" };
                    for (int i = 0; i < koumoku.Length; i++)
                    {
                        TextBox txt = new TextBox();
                        txt.ReadOnly = true;
                        txt.Text = koumoku[i];
                        txt.BackColor = txt_foreColor.BackColor;
                        // Boxes are stacked 26 pixels apart from y 8, so the three sit at y 8, 34
                        // and 60. Each is 19 pixels high and fits inside the 90-pixel client area.
                        txt.SetBounds(10, 8 + i * 26, 240, 19);
                        fm.Controls.Add(txt);
                    }
                    // The sample form is modal, and disposing it at the end of the using block
                    // also disposes the text boxes added to it.
                    fm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_wav_select_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Title = "WAVファイルの選択";
                    ofd.Filter = "WAVファイル(*.wav)|*.wav";
                    // Preselects the current file so the dialog opens on the previous choice.
                    if (!string.IsNullOrEmpty(txt_wav_fname.Text))
                    {
                        ofd.FileName = txt_wav_fname.Text;
                    }
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        txt_wav_fname.Text = ofd.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 【実行】ステータスマスタ
        private void dgv_ichiran_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //選択行を入力欄へ
            if (e.RowIndex < 0)
            {
                return;
            }
            // Cells are looked up by the grid's bound column names, so these strings must match
            // the names used when the status list is loaded.
            txt_status_id.Text = dgv_ichiran.Rows[e.RowIndex].Cells["ID"].Value.ToString();
            txt_status.Text = dgv_ichiran.Rows[e.RowIndex].Cells["ステータス"].Value.ToString();
        }

        private void btn_status_new_Click(object sender, EventArgs e)
        {
            txt_status_id.Text = "";
            txt_status.Text = "";
            txt_status_id.Focus();
        }

        private void btn_status_insert_Click(object sender, EventArgs e)
        {
            try
            {
                int id;
                // The ID is typed by the user, and master_touroku uses it to choose between update
                // and insert, so typing an existing ID overwrites that row.
                if (!int.TryParse(txt_status_id.Text.Trim(), out id))
                {
                    Logs_MessageBox.Show("IDには数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_status_id.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txt_status.Text.Trim()))
                {
                    Logs_MessageBox.Show("ステータスが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_status.Focus();
                    return;
                }
                // Validation runs before the confirmation, and cancelling leaves the database
                // untouched.
                if (Logs_MessageBox.Show("登録してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                //IDが有れば更新、無ければ追加
                if (master_touroku("m_status", id, new string[] { "status" }, new object[] { txt_status.Text.Trim() }))
                {
                    // The grid is reloaded only on success; master_touroku has already shown any
                    // error.
                    select_status_from_DB();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_status_delete_Click(object sender, EventArgs e)
        {
            try
            {
                int id;
                // Delete takes the ID from the text box, not from the grid selection, so any typed
                // number is deleted once confirmed.
                if (!int.TryParse(txt_status_id.Text.Trim(), out id))
                {
                    Logs_MessageBox.Show("削除するIDを選択してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("ID：" + id.ToString() + " を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // An ID with no row still counts as success, because a DELETE that affects zero
                // rows is not an error.
                if (master_sakujyo("m_status", id))
                {
                    // Inputs are cleared only after a successful delete, so after a failure the
                    // user can retry with the same values.
                    txt_status_id.Text = "";
                    txt_status.Text = "";
                    select_status_from_DB();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 【実行】自局番号（外線）マスタ
        private void dgv_gaisen_ichiran_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Values shown under 種別 and 表示電話番号 go into the boxes that are later saved to youto and
            // daihyou_tel.
            DataGridViewRow row = dgv_gaisen_ichiran.Rows[e.RowIndex];
            txt_gaisen_id.Text = row.Cells["ID"].Value.ToString();
            txt_gaisen_tel.Text = row.Cells["電話番号"].Value.ToString();
            txt_gaisen_youto.Text = row.Cells["種別"].Value.ToString();
            txt_gaisen_daihyou_tel.Text = row.Cells["表示電話番号"].Value.ToString();
        }

        private void btn_gaisen_new_Click(object sender, EventArgs e)
        {
            txt_gaisen_id.Text = "";
            txt_gaisen_tel.Text = "";
            txt_gaisen_youto.Text = "";
            txt_gaisen_daihyou_tel.Text = "";
            txt_gaisen_id.Focus();
        }

        private void btn_gaisen_insert_Click(object sender, EventArgs e)
        {
            try
            {
                int id;
                if (!int.TryParse(txt_gaisen_id.Text.Trim(), out id))
                {
                    Logs_MessageBox.Show("IDには数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_gaisen_id.Focus();
                    return;
                }
                // Only the phone number is required; an empty type or display number is stored as
                // NULL by master_touroku.
                if (string.IsNullOrEmpty(txt_gaisen_tel.Text.Trim()))
                {
                    Logs_MessageBox.Show("電話番号が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt_gaisen_tel.Focus();
                    return;
                }
                if (Logs_MessageBox.Show("登録してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                // cols and vals are paired by index, so the two arrays must list their entries in
                // the same order.
                if (master_touroku("m_gaisen", id,
                    new string[] { "gaisen_tel", "daihyou_tel", "youto" },
                    new object[] { txt_gaisen_tel.Text.Trim(), txt_gaisen_daihyou_tel.Text.Trim(), txt_gaisen_youto.Text.Trim() }))
                {
                    select_gaisen_from_DB();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_gaisen_delete_Click(object sender, EventArgs e)
        {
            try
            {
                int id;
                if (!int.TryParse(txt_gaisen_id.Text.Trim(), out id))
                {
                    Logs_MessageBox.Show("削除するIDを選択してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Logs_MessageBox.Show("ID：" + id.ToString() + " を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // Same success handling as the status master: the inputs are cleared and the grid
                // reloaded only when the delete committed.
                if (master_sakujyo("m_gaisen", id))
                {
                    txt_gaisen_id.Text = "";
                    txt_gaisen_tel.Text = "";
                    txt_gaisen_youto.Text = "";
                    txt_gaisen_daihyou_tel.Text = "";
                    select_gaisen_from_DB();
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 【登録】マスタ登録・削除
        /// <summary>
        /// マスタ登録（IDが有れば更新、無ければ追加）
        /// </summary>
        private bool master_touroku(string table, int id, string[] cols, object[] vals)
        {
            // Stays false on any error, so callers skip their grid reload.
            bool rtn = false;

            // Open and BeginTransaction are outside the try, so their failures reach the caller's
            // catch without a rollback.
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            SqlCeTransaction tr = cn.BeginTransaction();

            try
            {
                SqlCeCommand cmd = cn.CreateCommand();
                cmd.Transaction = tr;
                // The table name is concatenated into the SQL while the id is a parameter; the
                // shown callers pass fixed table literals.
                cmd.CommandText = "SELECT COUNT(*) FROM " + table + " WHERE id = @id";
                cmd.Parameters.AddWithValue("@id", id);
                // The count runs in the same transaction as the write, so the existence check and
                // the UPDATE or INSERT commit together.
                int kensu = Convert.ToInt32(cmd.ExecuteScalar());

                string sql;
                if (kensu > 0)
                {
                    // For example, table m_gaisen with cols gaisen_tel and daihyou_tel builds
                    // "UPDATE m_gaisen SET gaisen_tel = @gaisen_tel, daihyou_tel = @daihyou_tel
                    // WHERE id = @id".
                    sql = "UPDATE " + table + " SET ";
                    for (int i = 0; i < cols.Length; i++)
                    {
                        sql += (i > 0 ? ", " : "") + cols[i] + " = @" + cols[i];
                    }
                    sql += " WHERE id = @id";
                }
                else
                {
                    // For example, cols { "status" } gives "INSERT INTO m_status (id, status)
                    // VALUES (@id, @status)". Joining with ", @" puts an @ before every column
                    // after the first.
                    sql = "INSERT INTO " + table + " (id, " + string.Join(", ", cols) + ") VALUES (@id, @" + string.Join(", @", cols) + ")";
                }

                SqlCeCommand cmd2 = cn.CreateCommand();
                cmd2.Transaction = tr;
                cmd2.CommandText = sql;
                cmd2.Parameters.AddWithValue("@id", id);
                for (int i = 0; i < cols.Length; i++)
                {
                    // Empty text becomes NULL. Unlike input_setting_for_db this does not trim, but
                    // the shown callers trim before passing values. vals[i] must not be null,
                    // since ToString is called on it.
                    cmd2.Parameters.AddWithValue("@" + cols[i], string.IsNullOrEmpty(vals[i].ToString()) ? DBNull.Value : vals[i]);
                }
                cmd2.ExecuteNonQuery();

                tr.Commit();
                rtn = true;
            }
            catch (Exception ex)
            {
                // Rolling back leaves the table as it was; rtn stays false.
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
            return rtn;
        }

        /// <summary>
        /// マスタ削除
        /// </summary>
        private bool master_sakujyo(string table, int id)
        {
            bool rtn = false;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            SqlCeTransaction tr = cn.BeginTransaction();
            SqlCeCommand cmd = cn.CreateCommand();
            cmd.Transaction = tr;

            try
            {
                // The table name is concatenated here as in master_touroku. A missing id deletes
                // nothing and still commits and returns true.
                cmd.CommandText = "DELETE FROM " + table + " WHERE id = @id";
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();

                tr.Commit();
                rtn = true;
            }
            catch (Exception ex)
            {
                tr.Rollback();
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
            return rtn;
        }
        #endregion

        #region 【画面】ログ表示
        /// <summary>
        /// ログフォルダ（%APPDATA%\EVNENIA.JP\ひかり電話ＣＴＩ\Logs）
        /// </summary>
        private string log_folder()
        {
            // Only builds the path; it neither checks for the folder nor creates it.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\Logs";
        }

        /// <summary>
        /// ログファイルを関連付けられたアプリケーションで開く
        /// </summary>
        private void log_hyouji(string fname)
        {
            try
            {
                // Covers both an empty name, which btn_pjsua_log_Click passes when it finds no
                // log, and a file that does not exist.
                if (string.IsNullOrEmpty(fname) || !File.Exists(fname))
                {
                    Logs_MessageBox.Show("ログファイルがありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Opens the file with the application associated with its extension.
                Process.Start(fname);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_system_log_Click(object sender, EventArgs e)
        {
            log_hyouji(log_folder() + "\\System.log");
        }

        private void btn_data_log_Click(object sender, EventArgs e)
        {
            log_hyouji(log_folder() + "\\Data.log");
        }

        private void btn_trace_log_Click(object sender, EventArgs e)
        {
            log_hyouji(log_folder() + "\\Trace.log");
        }

        private void btn_pjsua_log_Click(object sender, EventArgs e)
        {
            //子プロセス（pjsua）が起動毎に書く Pjsua_yyyyMMddHHmmss.log の最新
            string fname = "";
            // Without the folder, fname stays empty and log_hyouji reports that there is no log
            // file.
            if (Directory.Exists(log_folder()))
            {
                // The names differ only in a yyyyMMddHHmmss stamp of fixed width, so text order is
                // time order and after sorting the last entry is the newest.
                string[] files = Directory.GetFiles(log_folder(), "Pjsua_*.log");
                Array.Sort(files);
                if (files.Length > 0)
                {
                    fname = files[files.Length - 1];
                }
            }
            log_hyouji(fname);
        }
        #endregion

        #region 【実行】旧着信履歴データのコンバート
        private void btn_tyakureki_convert_Click(object sender, EventArgs e)
        {
            try
            {
                // Blocks a second start while a run is in progress; RunWorkerAsync would throw on
                // a busy worker.
                if (backgroundWorker1.IsBusy)
                {
                    Logs_MessageBox.Show("コンバート処理中です。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (Logs_MessageBox.Show("旧着信履歴データを新着信履歴データにコンバートします。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // DoWork runs on a worker thread, so this handler returns immediately.
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 対応履歴の「外線着信有り（項目名）」を着信履歴へ登録する（同じ着信日時が有れば登録しない）
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Records are matched by this prefix of kenmei, and the text after the prefix names
            // which customer phone column to copy.
            const string gaisen_kenmei = "外線着信有り";
            int touroku = 0;
            int skip = 0;

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            // tr stays null until the SELECT has finished, so the catch rolls back only when a
            // transaction was actually started.
            SqlCeTransaction tr = null;

            try
            {
                //旧着信履歴（対応履歴）と顧客の電話番号
                string sql = "SELECT t.taiou_bi, t.kenmei, t.id, k.tel1, k.tel2, k.tel3, k.fax, k.mobile, k.ip_tel\r\n" +
                             "FROM taiou_rireki t LEFT OUTER JOIN m_kokyaku k ON k.id = t.id\r\n" +
                             "WHERE t.kenmei LIKE @kenmei\r\n" +
                             "ORDER BY t.taiou_bi ASC\r\n";
                // The SELECT runs before any transaction, and every matching row is loaded into
                // memory before the first insert. Ascending taiou_bi converts the oldest records
                // first.
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(sql, cn))
                {
                    // The % makes LIKE match any kenmei that starts with the prefix.
                    da.SelectCommand.Parameters.AddWithValue("@kenmei", gaisen_kenmei + "%");
                    da.Fill(ds);
                    da.Dispose();
                }

                // All inserts share one transaction, so an error in any row rolls back every row
                // of this run.
                tr = cn.BeginTransaction();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    //件名の（）内の項目の電話番号
                    string col = "";
                    // The prefix is cut off and the rest trimmed. For example, "外線着信有り （FAX）"
                    // leaves "（FAX）" and selects the fax column. Parentheses must be full-width;
                    // any other suffix leaves col empty and tel_no NULL.
                    switch (row["kenmei"].ToString().Substring(gaisen_kenmei.Length).Trim())
                    {
                        case "（電話1）": col = "tel1"; break;
                        case "（電話2）": col = "tel2"; break;
                        case "（電話3）": col = "tel3"; break;
                        case "（FAX）": col = "fax"; break;
                        case "（携帯電話）": col = "mobile"; break;
                        case "（IP電話）": col = "ip_tel"; break;
                    }
                    object tel_no = DBNull.Value;
                    // When no customer matched, every phone column is NULL and tel_no stays NULL.
                    // The column is read only when col is set.
                    if (col != "" && row[col].ToString().Trim() != "")
                    {
                        // Hyphens and spaces are removed, so "012-345-6789" becomes "0123456789".
                        tel_no = row[col].ToString().Replace("-", "").Replace(" ", "").Trim();
                    }

                    //同じ着信日時の着信履歴が有れば登録しない
                    SqlCeCommand cmd = cn.CreateCommand();
                    cmd.Transaction = tr;
                    // Duplicates are judged by taiou_bi alone across the whole table. That
                    // includes rows inserted earlier in this run within the same transaction, so a
                    // second run skips everything already converted.
                    cmd.CommandText = "SELECT COUNT(*) FROM tyakushin_rireki WHERE taiou_bi = @taiou_bi";
                    cmd.Parameters.AddWithValue("@taiou_bi", row["taiou_bi"]);
                    if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                    {
                        skip++;
                        continue;
                    }

                    SqlCeCommand cmd2 = cn.CreateCommand();
                    cmd2.Transaction = tr;
                    cmd2.CommandText = "INSERT INTO tyakushin_rireki (taiou_bi, tel_no, id) VALUES (@taiou_bi, @tel_no, @id)";
                    cmd2.Parameters.AddWithValue("@taiou_bi", row["taiou_bi"]);
                    cmd2.Parameters.AddWithValue("@tel_no", tel_no);
                    // The id is copied from the old record as it is, and is DBNull when the record
                    // had none.
                    cmd2.Parameters.AddWithValue("@id", row["id"]);
                    cmd2.ExecuteNonQuery();
                    touroku++;
                }
                tr.Commit();

                // touroku counts inserted rows and skip counts rows whose taiou_bi already
                // existed; both are shown only after the commit.
                Logs_MessageBox.Show("コンバートが完了しました。\r\n（登録：" + touroku.ToString() + "件　登録済み：" + skip.ToString() + "件）", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                if (tr != null)
                {
                    // Rolling back discards every insert of this run, and no completion message is
                    // shown.
                    tr.Rollback();
                }
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
        }
        #endregion
    }
}
