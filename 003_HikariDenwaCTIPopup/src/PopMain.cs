/*
 * Builds the incoming-call popup for a telephone CTI client: when the form loads, it finds the
 * customer that matches the caller number, fills the customer form, notifies the operator, and
 * fills the history and incoming-call lists. PopMain_Load runs a fixed chain of bool-returning
 * steps; the first one that returns false ends the load, so later steps can rely on the earlier
 * ones having run. The notification step can read the caller's name aloud through SAPI, loop a wav
 * file, send a mail, or open a mini popup, toast or black overlay form. WndProc listens for
 * WM_COPYDATA text from another process and stops the ringing and speech once a line reports that
 * the call has ended.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

// for data-base access
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using SpeechLib;
using System.Net.Sockets;
using Microsoft.VisualBasic.Devices;
using System.Data.SqlTypes;
using MimeKit;
using MailKit.Security;
using MailKit.Net.Smtp;
using MailKit.Net.Pop3;

namespace Hikari_Denwa_CTI_Popup
{
    public partial class PopMain : Form
    {
        /// <summary>
        /// Holds a SAPI voice token list; the code shown never assigns or reads it.
        /// </summary>
        ISpeechObjectTokens VoiceInfo;
        /// <summary>
        /// SAPI voice used for reading out the caller. WndProc pauses it when a call ends, so it
        /// must outlive the single speech_voice call.
        /// </summary>
        private SpeechLib.SpVoice Tts = new SpeechLib.SpVoice();
        private System.Collections.ArrayList del_list;
        /// <summary>
        /// Visual Basic Audio player. Load starts a background loop on it, and the loop runs until
        /// WndProc calls Stop when a DISCONNECTED message arrives.
        /// </summary>
        Audio audio = new Audio();

        /// <summary>
        /// Windows message number for WM_COPYDATA, which lets another process hand this window a
        /// block of bytes.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        private int t_count = 0;
        /// <summary>
        /// Value from the disp_timer setting, parsed during load. TryParse leaves it at 0 when the
        /// setting is empty or not a number.
        /// </summary>
        private int d_timer = 0;
        private String pKenmei;
        private String pHonbun;
        private String pSendMode;
        private String tKenmei;
        private String tHonbun;
        private int tByou;

        /// <summary>
        /// Time of arrival, stamped once at the start of load in "yyyy/MM/dd HH:mm:ss" form, so it
        /// marks when the popup opened and not when a record was saved.
        /// </summary>
        public string tyakushin_nichiji = "";

        private String gazou_path_1 = "";
        private String gazou_path_2 = "";
        private String gazou_path_3 = "";
        private String del_gazou_path_1 = "";
        private String del_gazou_path_2 = "";
        private String del_gazou_path_3 = "";


        private String tegaki_gazou_path_1 = "";
        private String tegaki_gazou_path_2 = "";
        private String tegaki_gazou_path_3 = "";
        private String del_tegaki_gazou_path_1 = "";
        private String del_tegaki_gazou_path_2 = "";
        private String del_tegaki_gazou_path_3 = "";

        private String pdf_path_1 = "";
        private String pdf_path_2 = "";
        private String pdf_path_3 = "";
        private String del_pdf_path_1 = "";
        private String del_pdf_path_2 = "";
        private String del_pdf_path_3 = "";

        /// <summary>
        /// Row version of the matched customer row, read during load through
        /// get_rowver_for_kokyaku_db; -1 is its value until load has run.
        /// </summary>
        private long old_rowver = -1;

        //黒塗りフォームの宣言
        public BlackForm bform = null;

        /// <summary>
        /// Designer component container; the remaining fields are designer-created controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tssl_tyakushin;
        private System.Windows.Forms.Button btn_input;
        private System.Windows.Forms.DataGridView dgv_ichiran;
        private System.Windows.Forms.GroupBox grp_kokyaku;
        private System.Windows.Forms.TabControl tab_kokyaku;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.MaskedTextBox txt_ip_tel;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txt_url;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btn_homepage;
        private System.Windows.Forms.TextBox txt_email;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btn_mailsoft;
        private System.Windows.Forms.ComboBox cmb_yakusyoku;
        private System.Windows.Forms.ComboBox cmb_busyo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.MaskedTextBox txt_tel3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.MaskedTextBox txt_tel2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txt_corp_kana;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox txt_corp_name;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox txt_filename;
        private System.Windows.Forms.MaskedTextBox txt_mobile;
        private System.Windows.Forms.MaskedTextBox txt_fax;
        private System.Windows.Forms.MaskedTextBox txt_tel1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.PictureBox pic_image;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.MaskedTextBox txt_s_date;
        private System.Windows.Forms.ComboBox cmb_sex;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_name_kana;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox txt_id;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.MaskedTextBox txt_yubin;
        private System.Windows.Forms.TextBox txt_jyusho2;
        private System.Windows.Forms.TextBox txt_jyusho1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmb_renrakusaki;
        private System.Windows.Forms.ComboBox cmb_renraku_houhou;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txt_biko;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox txt_tegaki_file_name_3;
        private System.Windows.Forms.TextBox txt_tegaki_file_name_2;
        private System.Windows.Forms.TextBox txt_tegaki_file_name_1;
        private System.Windows.Forms.Button btn_tegaki_delete_3;
        private System.Windows.Forms.Button btn_tegaki_download_3;
        private System.Windows.Forms.Button btn_tegaki_insert_3;
        private System.Windows.Forms.Button btn_tegaki_delete_2;
        private System.Windows.Forms.Button btn_tegaki_download_2;
        private System.Windows.Forms.Button btn_tegaki_insert_2;
        private System.Windows.Forms.Button btn_tegaki_delete_1;
        private System.Windows.Forms.Button btn_tegaki_download_1;
        private System.Windows.Forms.Button btn_tegaki_insert_1;
        private System.Windows.Forms.PictureBox pic_tegaki_3;
        private System.Windows.Forms.PictureBox pic_tegaki_2;
        private System.Windows.Forms.PictureBox pic_tegaki_1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox txt_file_name_3;
        private System.Windows.Forms.TextBox txt_file_name_2;
        private System.Windows.Forms.TextBox txt_file_name_1;
        private System.Windows.Forms.Button btn_temp_delete_3;
        private System.Windows.Forms.Button btn_temp_download_3;
        private System.Windows.Forms.Button btn_temp_insert_3;
        private System.Windows.Forms.Button btn_temp_delete_2;
        private System.Windows.Forms.Button btn_temp_download_2;
        private System.Windows.Forms.Button btn_temp_insert_2;
        private System.Windows.Forms.Button btn_temp_delete_1;
        private System.Windows.Forms.Button btn_temp_download_1;
        private System.Windows.Forms.Button btn_temp_insert_1;
        private System.Windows.Forms.PictureBox pic_temp_3;
        private System.Windows.Forms.PictureBox pic_temp_2;
        private System.Windows.Forms.PictureBox pic_temp_1;
        private System.Windows.Forms.Button btn_nokori;
        private System.Windows.Forms.Button btn_google_map;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_tel;
        private System.Windows.Forms.TabPage tab_mail;
        private System.Windows.Forms.DataGridView dgv_ichiran_mail;
        private System.Windows.Forms.Button btn_douki;
        private System.Windows.Forms.Label lbl_message;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TextBox txt_pdf_file_name_3;
        private System.Windows.Forms.TextBox txt_pdf_file_name_2;
        private System.Windows.Forms.TextBox txt_pdf_file_name_1;
        private System.Windows.Forms.Button btn_pdf_delete_3;
        private System.Windows.Forms.Button btn_pdf_download_3;
        private System.Windows.Forms.Button btn_pdf_insert_3;
        private System.Windows.Forms.Button btn_pdf_delete_2;
        private System.Windows.Forms.Button btn_pdf_download_2;
        private System.Windows.Forms.Button btn_pdf_insert_2;
        private System.Windows.Forms.Button btn_pdf_delete_1;
        private System.Windows.Forms.Button btn_pdf_download_1;
        private System.Windows.Forms.Button btn_pdf_insert_1;
        private System.Windows.Forms.PictureBox pic_pdf_3;
        private System.Windows.Forms.PictureBox pic_pdf_2;
        private System.Windows.Forms.PictureBox pic_pdf_1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;

        /// <summary>
        /// Receives every window message. Only WM_COPYDATA is handled here; everything else goes to
        /// the base Form handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The try also wraps base.WndProc, so an exception from ordinary message handling is
            // shown in a box instead of escaping the message loop.
            try
            {
                if (m.Msg == WM_COPYDATA)
                {
                    // LParam points at a COPYDATASTRUCT owned by the sender. It is valid only
                    // during this call, so the bytes are copied out at once.
                    COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                    // An empty payload is skipped, but the message is still acknowledged with
                    // result 1 below.
                    if (cds.cbData > 0)
                    {
                        byte[] data = new byte[cds.cbData];
                        Marshal.Copy(cds.lpData, data, 0, cds.cbData);
                        // Bytes are decoded as ASCII. Only the prefix is tested, so text after
                        // "DISCONNECTED" is ignored.
                        String strrecv = System.Text.Encoding.ASCII.GetString(data);
                        if (strrecv.StartsWith("DISCONNECTED"))
                        {
                            //通話終了
                            audio.Stop();
                            // Pause leaves the SAPI voice paused instead of clearing its queue;
                            // any text not yet spoken stays queued.
                            Tts.Pause();
                        }
                    }
                    // A result of 1 is returned to the sender of WM_COPYDATA. base.WndProc runs
                    // for every other message; for this one its default result 0 would replace it.
                    m.Result = (IntPtr)1;
                    return;
                }

                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds the controls only. All data loading waits for the Load event.
        /// </summary>
        public PopMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing the form ends the popup. Load never adds a FormClosing check for unsaved edits.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Load pipeline. Each helper returns false on failure, and the handler then resets the
        /// cursor and returns, leaving the form partly filled. Modal dialogs opened here (PopMini,
        /// BlackForm) block the rest of the handler until they close.
        /// </summary>
        private void PopMain_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Stamped before any database work, so the time is the popup's start and not the
                // moment loading finished.
                tyakushin_nichiji = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                //セッション終了イベントを処理
                Microsoft.Win32.SystemEvents.SessionEnding +=
                    new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);

                //DB設定情報の読込
                if (!read_setting_from_DB())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // A PopSocket form opens only when both ip_addr and listen_port are non-empty. It
                // is owned by this form, is not modal, and load continues at once.
                if (!String.IsNullOrEmpty(Properties.Settings.Default.ip_addr) && !String.IsNullOrEmpty(Properties.Settings.Default.listen_port))
                {
                    PopSocket fm = new PopSocket();
                    fm.Show(this);
                }

                // Places the form using the disp_posi_normal setting before any data is shown.
                set_form_position(Properties.Settings.Default.disp_posi_normal);

                d_timer = 0;
                Int32.TryParse(Properties.Settings.Default.disp_timer, out d_timer);

                // Only the exact string "ON" makes the form top-most; any other value, including
                // "on", turns it off.
                if (Properties.Settings.Default.top_most == "ON")
                {
                    TopMost = true;
                }
                else
                {
                    TopMost = false;
                }

                //画面初期化
                if (!Init_Gamen())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // The combo boxes are filled before the customer record is read, so that its
                // stored department, title and contact values can be selected in them.
                if (!select_id_max_from_DB())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (!set_cmb_busyo())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (!set_cmb_yakusyoku())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (!set_cmb_renrakusaki())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (!set_cmb_renraku_houhou())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // Maps the caller number to a customer ID. Later code treats an empty result as
                // "no customer matched".
                string id_check = get_id_from_tel_no(Properties.Settings.Default.Caller_ID);

                // The row version is read before the latest-data check and the customer load, so
                // it reflects the record as it stood when the popup opened.
                old_rowver = get_rowver_for_kokyaku_db(id_check);

                // With no matched ID, button visibility is left as the designer set it.
                if (!String.IsNullOrEmpty(id_check))
                {
                    // When the local customer data counts as current, edit and attachment buttons
                    // are shown and the sync button and message are hidden. When it does not, the
                    // reverse applies and only btn_douki is offered. The same 18 insert and delete
                    // buttons switch together in both branches.
                    if (latest_check_for_kokyaku_db(id_check))
                    {
                        lbl_message.Visible = false;
                        btn_douki.Visible = false;
                        btn_input.Visible = true;
                        btn_tegaki_insert_1.Visible = true;
                        btn_tegaki_insert_2.Visible = true;
                        btn_tegaki_insert_3.Visible = true;
                        btn_tegaki_delete_1.Visible = true;
                        btn_tegaki_delete_2.Visible = true;
                        btn_tegaki_delete_3.Visible = true;
                        btn_temp_insert_1.Visible = true;
                        btn_temp_insert_2.Visible = true;
                        btn_temp_insert_3.Visible = true;
                        btn_temp_delete_1.Visible = true;
                        btn_temp_delete_2.Visible = true;
                        btn_temp_delete_3.Visible = true;
                        btn_pdf_insert_1.Visible = true;
                        btn_pdf_insert_2.Visible = true;
                        btn_pdf_insert_3.Visible = true;
                        btn_pdf_delete_1.Visible = true;
                        btn_pdf_delete_2.Visible = true;
                        btn_pdf_delete_3.Visible = true;
                    }
                    else
                    {
                        lbl_message.Visible = true;
                        btn_douki.Visible = true;
                        btn_input.Visible = false;
                        btn_tegaki_insert_1.Visible = false;
                        btn_tegaki_insert_2.Visible = false;
                        btn_tegaki_insert_3.Visible = false;
                        btn_tegaki_delete_1.Visible = false;
                        btn_tegaki_delete_2.Visible = false;
                        btn_tegaki_delete_3.Visible = false;
                        btn_temp_insert_1.Visible = false;
                        btn_temp_insert_2.Visible = false;
                        btn_temp_insert_3.Visible = false;
                        btn_temp_delete_1.Visible = false;
                        btn_temp_delete_2.Visible = false;
                        btn_temp_delete_3.Visible = false;
                        btn_pdf_insert_1.Visible = false;
                        btn_pdf_insert_2.Visible = false;
                        btn_pdf_insert_3.Visible = false;
                        btn_pdf_delete_1.Visible = false;
                        btn_pdf_delete_2.Visible = false;
                        btn_pdf_delete_3.Visible = false;
                    }
                }


                //顧客情報
                if (!select_kokyaku_from_DB(id_check))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }


                //1秒ごとに処理は走らせる
                timer1.Interval = 1000;
                timer1.Start();

                // When chk_no_disp_on_fax is "1" and the caller number equals the fax field with
                // hyphens and spaces removed, every notification below is skipped. For example, a
                // fax field of "12-34 56" compares as "123456".
                if (!(Properties.Settings.Default.chk_no_disp_on_fax == "1"
                    && Properties.Settings.Default.Caller_ID == (txt_fax.Text).Replace("-", "").Replace(" ", "").Trim()))
                {
                    //着信通知画面表示
                    if (Properties.Settings.Default.popup_disp == "4")
                    {
                        if (!disp_toast_mess())
                        {
                            return;
                        }
                    }


                    // tyakushin_dousa picks the ring action: "1" speaks, "2" loops a wav file, and
                    // any other value does nothing.
                    if (Properties.Settings.Default.tyakushin_dousa == "1")
                    {
                        //読み上げ
                        String voice_text = "";
                        String one_text = "";

                        // A matched customer needs both an ID and a company kana. With a person
                        // kana the text reads "<company>の、<person><tou_mess>"; without one it
                        // reads "<company><tou_mess>".
                        if (!String.IsNullOrEmpty(txt_id.Text) && !String.IsNullOrEmpty(txt_corp_kana.Text))
                        {
                            //顧客あり
                            if (!String.IsNullOrEmpty(txt_name_kana.Text))
                            {
                                //個人顧客
                                one_text = txt_corp_kana.Text + "の、" + txt_name_kana.Text + Properties.Settings.Default.tou_mess;
                            }
                            else
                            {
                                //法人顧客
                                one_text = txt_corp_kana.Text + Properties.Settings.Default.tou_mess;
                            }

                            int cnt = 0;
                            Int32.TryParse(Properties.Settings.Default.tou_saisei_kaisu, out cnt);

                            // The phrase is repeated tou_saisei_kaisu times. For example, with a
                            // count of 3 and phrase "A", voice_text becomes "AAA". A count of 0 or
                            // an unparsable value leaves voice_text empty.
                            for (int i = 0; i < cnt; i++)
                            {
                                voice_text = voice_text + one_text;
                            }
                        }
                        else
                        {
                            //他顧客
                            one_text = Properties.Settings.Default.mitou_mess1 + Properties.Settings.Default.Caller_ID + Properties.Settings.Default.mitou_mess2;

                            int cnt = 0;
                            Int32.TryParse(Properties.Settings.Default.mitou_saisei_kaisu, out cnt);

                            for (int i = 0; i < cnt; i++)
                            {
                                voice_text = voice_text + one_text;
                            }
                        }

                        // The text is spoken through speech_voice. A failure there ends the load
                        // before the mail is sent and before pictures and history are filled.
                        if (!speech_voice(voice_text))
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                    else if (Properties.Settings.Default.tyakushin_dousa == "2")
                    {
                        //着音
                        audio.Play(Properties.Settings.Default.wav_file, Microsoft.VisualBasic.AudioPlayMode.BackgroundLoop);
                    }
                    else
                    {
                        //何もしない
                    }

                    // The incoming-call mail step runs for each ring action. If it returns false,
                    // load stops before pictures and history.
                    if (!send_tyakushin_mail())
                    {
                        return;
                    }

                    //ミニ
                    if (Properties.Settings.Default.popup_disp == "2")
                    {
                        PopMini fm = new PopMini();
                        fm.Opacity = Properties.Settings.Default.trb_toumeido / 100.0;
                        fm.ShowDialog(this);
                    }
                }

                //画像表示
                if (!load_picture())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //対応履歴（履歴ID降順）
                if (!select_taiou_rireki_from_DB(id_check, true))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //対応履歴（メールアドレス）
                if (!select_taiou_rireki_mail_from_DB(id_check))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // The list is created only here, near the end of load, so code that uses it
                // depends on load having reached this point.
                del_list = new ArrayList();


                // For an unmatched caller, the number is pre-filled into one phone field of the
                // blank customer form, chosen by prefix: 090, 080, 070, 060, 040, 030, 020 and 010
                // go to mobile, 050 goes to IP phone, and anything else goes to tel1. For example,
                // "0501234" lands in txt_ip_tel.
                if (id_check == "")
                {
                    //判別不能時に新規データの先頭に着信番号を表示する。
                    string num = Properties.Settings.Default.Caller_ID;

                    if (num.StartsWith("090")
                            || num.StartsWith("080")
                            || num.StartsWith("070")
                            || num.StartsWith("060")
                            || num.StartsWith("040")
                            || num.StartsWith("030")
                            || num.StartsWith("020")
                            || num.StartsWith("010"))
                    {
                        //携帯電話
                        txt_mobile.Text = Properties.Settings.Default.Caller_ID;
                    }
                    else if (num.StartsWith("050"))
                    {
                        //IP電話
                        txt_ip_tel.Text = Properties.Settings.Default.Caller_ID;
                    }
                    else
                    {
                        txt_tel1.Text = Properties.Settings.Default.Caller_ID;
                    }

                }

                //一覧表示
                tssl_tyakushin.Text = "着信: \"" + Properties.Settings.Default.Caller_ID + "\" "
                    + Properties.Settings.Default.Caller_Url + "     自局: \"" + Properties.Settings.Default.Receiver_ID + "\" "
                    + Properties.Settings.Default.Receiver_Url;

                // The two overview lists are refreshed last. A failure in either skips the cursor
                // reset and the black form.
                if (!update_taiou_ichiran())
                {
                    return;
                }

                if (!update_tyakushin_ichiran())
                {
                    return;
                }

                Cursor.Current = Cursors.Default;

                //ブラックフォーム
                if ((Properties.Settings.Default.chk_no_disp_on_fax == "1" && Properties.Settings.Default.Caller_ID == (txt_fax.Text).Replace("-", "").Replace(" ", "").Trim())
                    || Properties.Settings.Default.popup_disp == "3" || Properties.Settings.Default.popup_disp == "4")
                {
                    bform = new BlackForm();
                    bform.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the load chain is shown in a box and ends the load. Controls
                // filled before the exception keep their values.
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Cursor.Current = Cursors.Default;
            }

        }

    }
}
