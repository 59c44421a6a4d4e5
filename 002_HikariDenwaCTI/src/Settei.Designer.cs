namespace Hikari_Denwa_CTI
{
    partial class Settei
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settei));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl_online = new System.Windows.Forms.ToolStripStatusLabel();
            this.btn_input = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lst_selector = new System.Windows.Forms.ListBox();
            this.pan_setsuzoku = new System.Windows.Forms.Panel();
            this.label61 = new System.Windows.Forms.Label();
            this.cmb_dijest_ninsyou = new System.Windows.Forms.ComboBox();
            this.txt_inner_number = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_sip_svr_addr = new System.Windows.Forms.TextBox();
            this.txt_disp_timer = new System.Windows.Forms.TextBox();
            this.txt_user_id = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_passwd = new System.Windows.Forms.TextBox();
            this.lbl_passwd = new System.Windows.Forms.Label();
            this.txt_port = new System.Windows.Forms.TextBox();
            this.lbl_user_id = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_trace_log = new System.Windows.Forms.Button();
            this.btn_pjsua_log = new System.Windows.Forms.Button();
            this.txt_mac_addr = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.txt_kadou_jyoutai = new System.Windows.Forms.TextBox();
            this.label59 = new System.Windows.Forms.Label();
            this.btn_system_log = new System.Windows.Forms.Button();
            this.btn_data_log = new System.Windows.Forms.Button();
            this.label58 = new System.Windows.Forms.Label();
            this.txt_client_count = new System.Windows.Forms.TextBox();
            this.label57 = new System.Windows.Forms.Label();
            this.txt_cti_svr_addr = new System.Windows.Forms.TextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.txt_cti_port = new System.Windows.Forms.TextBox();
            this.pan_popup = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.trb_toumeido = new System.Windows.Forms.TrackBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_toast_customize = new System.Windows.Forms.Button();
            this.rbtn_toast_customize = new System.Windows.Forms.RadioButton();
            this.rbtn_toast_kitei = new System.Windows.Forms.RadioButton();
            this.txt_toast_title = new System.Windows.Forms.TextBox();
            this.rbtn_toast = new System.Windows.Forms.RadioButton();
            this.chk_no_disp_on_fax = new System.Windows.Forms.CheckBox();
            this.rbtn_normal_size = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_size = new System.Windows.Forms.RadioButton();
            this.rbtn_no_disp = new System.Windows.Forms.RadioButton();
            this.grp_mini_color = new System.Windows.Forms.GroupBox();
            this.btn_foreColor = new System.Windows.Forms.Button();
            this.btn_sampleColor = new System.Windows.Forms.Button();
            this.txt_foreColor = new System.Windows.Forms.TextBox();
            this.txt_backColor = new System.Windows.Forms.TextBox();
            this.btn_backColor = new System.Windows.Forms.Button();
            this.grp_disp_posi2 = new System.Windows.Forms.GroupBox();
            this.rbtn_mini_CB = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_LB = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_LT = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_RT = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_RB = new System.Windows.Forms.RadioButton();
            this.rbtn_mini_CT = new System.Windows.Forms.RadioButton();
            this.grp_disp_posi1 = new System.Windows.Forms.GroupBox();
            this.rbtn_normal_LB = new System.Windows.Forms.RadioButton();
            this.rbtn_normal_LT = new System.Windows.Forms.RadioButton();
            this.rbtn_normal_RT = new System.Windows.Forms.RadioButton();
            this.rbtn_normal_RB = new System.Windows.Forms.RadioButton();
            this.rbtn_normal_C = new System.Windows.Forms.RadioButton();
            this.pan_tyakushin_tsuchi = new System.Windows.Forms.Panel();
            this.pan_onsei = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txt_mitou_saisei_kaisu = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_tou_saisei_kaisu = new System.Windows.Forms.TextBox();
            this.txt_mitou_mongon2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_mitou_mongon1 = new System.Windows.Forms.TextBox();
            this.txt_tou_mongon1 = new System.Windows.Forms.TextBox();
            this.pan_oto = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.btn_wav_select = new System.Windows.Forms.Button();
            this.txt_wav_fname = new System.Windows.Forms.TextBox();
            this.rbtn_none = new System.Windows.Forms.RadioButton();
            this.rbtn_oto = new System.Windows.Forms.RadioButton();
            this.rbtn_onsei = new System.Windows.Forms.RadioButton();
            this.pan_status = new System.Windows.Forms.Panel();
            this.dgv_ichiran = new System.Windows.Forms.DataGridView();
            this.btn_status_new = new System.Windows.Forms.Button();
            this.txt_status = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txt_status_id = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btn_status_insert = new System.Windows.Forms.Button();
            this.btn_status_delete = new System.Windows.Forms.Button();
            this.pan_mail_account = new System.Windows.Forms.Panel();
            this.chk_receive_poring = new System.Windows.Forms.CheckBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.txt_receive_poring = new System.Windows.Forms.TextBox();
            this.lbl_imap_tyuuigaki = new System.Windows.Forms.Label();
            this.lbl_imap_account = new System.Windows.Forms.Label();
            this.txt_imap_account = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmb_ninsyo_houshiki = new System.Windows.Forms.ComboBox();
            this.Chk_SendMail_SSL = new System.Windows.Forms.CheckBox();
            this.Chk_RecvMail_SSL = new System.Windows.Forms.CheckBox();
            this.Chk_SMTP = new System.Windows.Forms.CheckBox();
            this.Txt_SendMail_SvrPort = new System.Windows.Forms.TextBox();
            this.Txt_RecvMail_SvrPort = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.Txt_MPasswd = new System.Windows.Forms.TextBox();
            this.Txt_Account = new System.Windows.Forms.TextBox();
            this.Txt_SendMail_SvrAddr = new System.Windows.Forms.TextBox();
            this.Txt_RecvMail_SvrAddr = new System.Windows.Forms.TextBox();
            this.Txt_MailAddress = new System.Windows.Forms.TextBox();
            this.Txt_Name = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.Cmb_AccountKbn = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.pan_jikyoku = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_gaisen_tel = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.txt_gaisen_daihyou_tel = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.dgv_gaisen_ichiran = new System.Windows.Forms.DataGridView();
            this.btn_gaisen_new = new System.Windows.Forms.Button();
            this.txt_gaisen_youto = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txt_gaisen_id = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.btn_gaisen_insert = new System.Windows.Forms.Button();
            this.btn_gaisen_delete = new System.Windows.Forms.Button();
            this.pan_tel_kensaku = new System.Windows.Forms.Panel();
            this.txt_site_5 = new System.Windows.Forms.TextBox();
            this.txt_site_4 = new System.Windows.Forms.TextBox();
            this.txt_site_3 = new System.Windows.Forms.TextBox();
            this.txt_site_2 = new System.Windows.Forms.TextBox();
            this.txt_site_1 = new System.Windows.Forms.TextBox();
            this.chk_web_5 = new System.Windows.Forms.CheckBox();
            this.chk_web_4 = new System.Windows.Forms.CheckBox();
            this.label51 = new System.Windows.Forms.Label();
            this.txt_url_5 = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.txt_url_4 = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.chk_web_3 = new System.Windows.Forms.CheckBox();
            this.chk_web_2 = new System.Windows.Forms.CheckBox();
            this.chk_web_1 = new System.Windows.Forms.CheckBox();
            this.label45 = new System.Windows.Forms.Label();
            this.txt_url_3 = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.txt_url_2 = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.txt_url_1 = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.pan_mail_fax_tsuuchi = new System.Windows.Forms.Panel();
            this.lbl_tyakushin_2 = new System.Windows.Forms.Label();
            this.lbl_tyakushin_1 = new System.Windows.Forms.Label();
            this.btn_customize = new System.Windows.Forms.Button();
            this.rbtn_customize = new System.Windows.Forms.RadioButton();
            this.rbtn_kitei = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtn_tsuuchi_all = new System.Windows.Forms.RadioButton();
            this.rbtn_tsuuchi_kokyaku = new System.Windows.Forms.RadioButton();
            this.txt_mail_title = new System.Windows.Forms.TextBox();
            this.lbl_mail_title = new System.Windows.Forms.Label();
            this.chk_mail_3 = new System.Windows.Forms.CheckBox();
            this.chk_mail_2 = new System.Windows.Forms.CheckBox();
            this.chk_mail_1 = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.Cmb_MojiCode_3 = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.Txt_tsuuchisakiMailAddr_3 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.Cmb_MojiCode_2 = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.Txt_tsuuchisakiMailAddr_2 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.Cmb_MojiCode_1 = new System.Windows.Forms.ComboBox();
            this.Lbl_MojiCode = new System.Windows.Forms.Label();
            this.Txt_tsuuchisakiMailAddr_1 = new System.Windows.Forms.TextBox();
            this.Lbl_TensousakiMailAddr = new System.Windows.Forms.Label();
            this.pan_mainte = new System.Windows.Forms.Panel();
            this.btn_tyakureki_convert = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.statusStrip1.SuspendLayout();
            this.pan_setsuzoku.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pan_popup.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trb_toumeido)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grp_mini_color.SuspendLayout();
            this.grp_disp_posi2.SuspendLayout();
            this.grp_disp_posi1.SuspendLayout();
            this.pan_tyakushin_tsuchi.SuspendLayout();
            this.pan_onsei.SuspendLayout();
            this.pan_oto.SuspendLayout();
            this.pan_status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran)).BeginInit();
            this.pan_mail_account.SuspendLayout();
            this.pan_jikyoku.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_gaisen_ichiran)).BeginInit();
            this.pan_tel_kensaku.SuspendLayout();
            this.pan_mail_fax_tsuuchi.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pan_mainte.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_online});
            this.statusStrip1.Location = new System.Drawing.Point(0, 439);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(750, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssl_online
            // 
            this.tssl_online.Image = global::Hikari_Denwa_CTI.Properties.Resources.tel11_5b;
            this.tssl_online.Name = "tssl_online";
            this.tssl_online.Size = new System.Drawing.Size(16, 17);
            // 
            // btn_input
            // 
            this.btn_input.Location = new System.Drawing.Point(582, 412);
            this.btn_input.Name = "btn_input";
            this.btn_input.Size = new System.Drawing.Size(75, 23);
            this.btn_input.TabIndex = 0;
            this.btn_input.Text = "OK";
            this.btn_input.UseVisualStyleBackColor = true;
            this.btn_input.Click += new System.EventHandler(this.btn_input_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(663, 412);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lst_selector
            // 
            this.lst_selector.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lst_selector.FormattingEnabled = true;
            this.lst_selector.ItemHeight = 30;
            this.lst_selector.Items.AddRange(new object[] {
            "接続設定",
            "自局番号",
            "ステータス",
            "ポップアップ表示方法",
            "メールアカウント設定",
            "着信時の通知方法",
            "着信時メール通知",
            "電話番号検索サイト",
            "メンテナンス"});
            this.lst_selector.Location = new System.Drawing.Point(12, 12);
            this.lst_selector.Name = "lst_selector";
            this.lst_selector.Size = new System.Drawing.Size(199, 394);
            this.lst_selector.TabIndex = 4;
            this.lst_selector.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lst_selector_DrawItem);
            this.lst_selector.SelectedIndexChanged += new System.EventHandler(this.lst_selector_SelectedIndexChanged);
            // 
            // pan_setsuzoku
            // 
            this.pan_setsuzoku.BackColor = System.Drawing.SystemColors.Window;
            this.pan_setsuzoku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_setsuzoku.Controls.Add(this.label61);
            this.pan_setsuzoku.Controls.Add(this.cmb_dijest_ninsyou);
            this.pan_setsuzoku.Controls.Add(this.txt_inner_number);
            this.pan_setsuzoku.Controls.Add(this.label38);
            this.pan_setsuzoku.Controls.Add(this.label6);
            this.pan_setsuzoku.Controls.Add(this.label1);
            this.pan_setsuzoku.Controls.Add(this.label2);
            this.pan_setsuzoku.Controls.Add(this.txt_sip_svr_addr);
            this.pan_setsuzoku.Controls.Add(this.txt_disp_timer);
            this.pan_setsuzoku.Controls.Add(this.txt_user_id);
            this.pan_setsuzoku.Controls.Add(this.label5);
            this.pan_setsuzoku.Controls.Add(this.txt_passwd);
            this.pan_setsuzoku.Controls.Add(this.lbl_passwd);
            this.pan_setsuzoku.Controls.Add(this.txt_port);
            this.pan_setsuzoku.Controls.Add(this.lbl_user_id);
            this.pan_setsuzoku.Controls.Add(this.groupBox2);
            this.pan_setsuzoku.Location = new System.Drawing.Point(217, 12);
            this.pan_setsuzoku.Name = "pan_setsuzoku";
            this.pan_setsuzoku.Size = new System.Drawing.Size(521, 394);
            this.pan_setsuzoku.TabIndex = 5;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(17, 69);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(81, 12);
            this.label61.TabIndex = 18;
            this.label61.Text = "ダイジェスト認証";
            // 
            // cmb_dijest_ninsyou
            // 
            this.cmb_dijest_ninsyou.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_dijest_ninsyou.FormattingEnabled = true;
            this.cmb_dijest_ninsyou.Items.AddRange(new object[] {
            "行う",
            "行わない"});
            this.cmb_dijest_ninsyou.Location = new System.Drawing.Point(32, 84);
            this.cmb_dijest_ninsyou.Name = "cmb_dijest_ninsyou";
            this.cmb_dijest_ninsyou.Size = new System.Drawing.Size(79, 20);
            this.cmb_dijest_ninsyou.TabIndex = 19;
            this.cmb_dijest_ninsyou.SelectedIndexChanged += new System.EventHandler(this.cmb_dijest_ninsyou_SelectedIndexChanged);
            // 
            // txt_inner_number
            // 
            this.txt_inner_number.Location = new System.Drawing.Point(32, 237);
            this.txt_inner_number.MaxLength = 5;
            this.txt_inner_number.Name = "txt_inner_number";
            this.txt_inner_number.Size = new System.Drawing.Size(53, 19);
            this.txt_inner_number.TabIndex = 25;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(17, 222);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(77, 12);
            this.label38.TabIndex = 24;
            this.label38.Text = "内線電話番号";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(91, 342);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 12);
            this.label6.TabIndex = 30;
            this.label6.Text = "（0は、ずっと表示）";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "SIPサーバーアドレス";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 324);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 12);
            this.label2.TabIndex = 28;
            this.label2.Text = "ポップアップ表示　時間（秒）";
            // 
            // txt_sip_svr_addr
            // 
            this.txt_sip_svr_addr.Location = new System.Drawing.Point(32, 33);
            this.txt_sip_svr_addr.MaxLength = 30;
            this.txt_sip_svr_addr.Name = "txt_sip_svr_addr";
            this.txt_sip_svr_addr.Size = new System.Drawing.Size(100, 19);
            this.txt_sip_svr_addr.TabIndex = 17;
            // 
            // txt_disp_timer
            // 
            this.txt_disp_timer.Location = new System.Drawing.Point(32, 339);
            this.txt_disp_timer.MaxLength = 5;
            this.txt_disp_timer.Name = "txt_disp_timer";
            this.txt_disp_timer.Size = new System.Drawing.Size(53, 19);
            this.txt_disp_timer.TabIndex = 29;
            // 
            // txt_user_id
            // 
            this.txt_user_id.Location = new System.Drawing.Point(32, 135);
            this.txt_user_id.MaxLength = 20;
            this.txt_user_id.Name = "txt_user_id";
            this.txt_user_id.Size = new System.Drawing.Size(100, 19);
            this.txt_user_id.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 273);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 12);
            this.label5.TabIndex = 26;
            this.label5.Text = "ポート番号";
            // 
            // txt_passwd
            // 
            this.txt_passwd.Location = new System.Drawing.Point(32, 186);
            this.txt_passwd.MaxLength = 20;
            this.txt_passwd.Name = "txt_passwd";
            this.txt_passwd.PasswordChar = '*';
            this.txt_passwd.Size = new System.Drawing.Size(100, 19);
            this.txt_passwd.TabIndex = 23;
            // 
            // lbl_passwd
            // 
            this.lbl_passwd.AutoSize = true;
            this.lbl_passwd.Location = new System.Drawing.Point(17, 171);
            this.lbl_passwd.Name = "lbl_passwd";
            this.lbl_passwd.Size = new System.Drawing.Size(52, 12);
            this.lbl_passwd.TabIndex = 22;
            this.lbl_passwd.Text = "パスワード";
            // 
            // txt_port
            // 
            this.txt_port.Location = new System.Drawing.Point(32, 288);
            this.txt_port.MaxLength = 10;
            this.txt_port.Name = "txt_port";
            this.txt_port.Size = new System.Drawing.Size(53, 19);
            this.txt_port.TabIndex = 27;
            // 
            // lbl_user_id
            // 
            this.lbl_user_id.AutoSize = true;
            this.lbl_user_id.Location = new System.Drawing.Point(17, 120);
            this.lbl_user_id.Name = "lbl_user_id";
            this.lbl_user_id.Size = new System.Drawing.Size(56, 12);
            this.lbl_user_id.TabIndex = 20;
            this.lbl_user_id.Text = "ユーザーID";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_trace_log);
            this.groupBox2.Controls.Add(this.btn_pjsua_log);
            this.groupBox2.Controls.Add(this.txt_mac_addr);
            this.groupBox2.Controls.Add(this.label62);
            this.groupBox2.Controls.Add(this.txt_kadou_jyoutai);
            this.groupBox2.Controls.Add(this.label59);
            this.groupBox2.Controls.Add(this.btn_system_log);
            this.groupBox2.Controls.Add(this.btn_data_log);
            this.groupBox2.Controls.Add(this.label58);
            this.groupBox2.Controls.Add(this.txt_client_count);
            this.groupBox2.Controls.Add(this.label57);
            this.groupBox2.Controls.Add(this.txt_cti_svr_addr);
            this.groupBox2.Controls.Add(this.label56);
            this.groupBox2.Controls.Add(this.label55);
            this.groupBox2.Controls.Add(this.txt_cti_port);
            this.groupBox2.Location = new System.Drawing.Point(250, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(250, 355);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ＣＴＩサーバー機能";
            // 
            // btn_trace_log
            // 
            this.btn_trace_log.Location = new System.Drawing.Point(130, 321);
            this.btn_trace_log.Name = "btn_trace_log";
            this.btn_trace_log.Size = new System.Drawing.Size(81, 23);
            this.btn_trace_log.TabIndex = 14;
            this.btn_trace_log.Text = "トレースログ";
            this.btn_trace_log.UseVisualStyleBackColor = true;
            this.btn_trace_log.Click += new System.EventHandler(this.btn_trace_log_Click);
            // 
            // btn_pjsua_log
            // 
            this.btn_pjsua_log.Location = new System.Drawing.Point(40, 321);
            this.btn_pjsua_log.Name = "btn_pjsua_log";
            this.btn_pjsua_log.Size = new System.Drawing.Size(81, 23);
            this.btn_pjsua_log.TabIndex = 13;
            this.btn_pjsua_log.Text = "PJSUAログ";
            this.btn_pjsua_log.UseVisualStyleBackColor = true;
            this.btn_pjsua_log.Click += new System.EventHandler(this.btn_pjsua_log_Click);
            // 
            // txt_mac_addr
            // 
            this.txt_mac_addr.Location = new System.Drawing.Point(40, 97);
            this.txt_mac_addr.MaxLength = 30;
            this.txt_mac_addr.Name = "txt_mac_addr";
            this.txt_mac_addr.ReadOnly = true;
            this.txt_mac_addr.Size = new System.Drawing.Size(100, 19);
            this.txt_mac_addr.TabIndex = 3;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(24, 82);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(66, 12);
            this.label62.TabIndex = 2;
            this.label62.Text = "MACアドレス";
            // 
            // txt_kadou_jyoutai
            // 
            this.txt_kadou_jyoutai.BackColor = System.Drawing.SystemColors.Window;
            this.txt_kadou_jyoutai.Location = new System.Drawing.Point(40, 201);
            this.txt_kadou_jyoutai.MaxLength = 30;
            this.txt_kadou_jyoutai.Name = "txt_kadou_jyoutai";
            this.txt_kadou_jyoutai.ReadOnly = true;
            this.txt_kadou_jyoutai.Size = new System.Drawing.Size(53, 19);
            this.txt_kadou_jyoutai.TabIndex = 7;
            this.txt_kadou_jyoutai.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(24, 186);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(63, 12);
            this.label59.TabIndex = 6;
            this.label59.Text = "現在の状態";
            // 
            // btn_system_log
            // 
            this.btn_system_log.Location = new System.Drawing.Point(130, 297);
            this.btn_system_log.Name = "btn_system_log";
            this.btn_system_log.Size = new System.Drawing.Size(81, 23);
            this.btn_system_log.TabIndex = 12;
            this.btn_system_log.Text = "システムログ";
            this.btn_system_log.UseVisualStyleBackColor = true;
            this.btn_system_log.Click += new System.EventHandler(this.btn_system_log_Click);
            // 
            // btn_data_log
            // 
            this.btn_data_log.Location = new System.Drawing.Point(40, 297);
            this.btn_data_log.Name = "btn_data_log";
            this.btn_data_log.Size = new System.Drawing.Size(81, 23);
            this.btn_data_log.TabIndex = 11;
            this.btn_data_log.Text = "データログ";
            this.btn_data_log.UseVisualStyleBackColor = true;
            this.btn_data_log.Click += new System.EventHandler(this.btn_data_log_Click);
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(99, 257);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(17, 12);
            this.label58.TabIndex = 10;
            this.label58.Text = "台";
            // 
            // txt_client_count
            // 
            this.txt_client_count.Location = new System.Drawing.Point(40, 253);
            this.txt_client_count.MaxLength = 30;
            this.txt_client_count.Name = "txt_client_count";
            this.txt_client_count.ReadOnly = true;
            this.txt_client_count.Size = new System.Drawing.Size(53, 19);
            this.txt_client_count.TabIndex = 9;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(24, 238);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(138, 12);
            this.label57.TabIndex = 8;
            this.label57.Text = "現在接続中のクライアント数";
            // 
            // txt_cti_svr_addr
            // 
            this.txt_cti_svr_addr.Location = new System.Drawing.Point(40, 45);
            this.txt_cti_svr_addr.MaxLength = 30;
            this.txt_cti_svr_addr.Name = "txt_cti_svr_addr";
            this.txt_cti_svr_addr.ReadOnly = true;
            this.txt_cti_svr_addr.Size = new System.Drawing.Size(100, 19);
            this.txt_cti_svr_addr.TabIndex = 1;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(24, 30);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(51, 12);
            this.label56.TabIndex = 0;
            this.label56.Text = "IPアドレス";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(24, 134);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(107, 12);
            this.label55.TabIndex = 4;
            this.label55.Text = "Listenするポート番号";
            // 
            // txt_cti_port
            // 
            this.txt_cti_port.Location = new System.Drawing.Point(40, 149);
            this.txt_cti_port.MaxLength = 10;
            this.txt_cti_port.Name = "txt_cti_port";
            this.txt_cti_port.Size = new System.Drawing.Size(53, 19);
            this.txt_cti_port.TabIndex = 5;
            // 
            // pan_popup
            // 
            this.pan_popup.BackColor = System.Drawing.SystemColors.Window;
            this.pan_popup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_popup.Controls.Add(this.groupBox4);
            this.pan_popup.Controls.Add(this.groupBox3);
            this.pan_popup.Controls.Add(this.grp_mini_color);
            this.pan_popup.Controls.Add(this.grp_disp_posi2);
            this.pan_popup.Controls.Add(this.grp_disp_posi1);
            this.pan_popup.Location = new System.Drawing.Point(217, 12);
            this.pan_popup.Name = "pan_popup";
            this.pan_popup.Size = new System.Drawing.Size(521, 394);
            this.pan_popup.TabIndex = 32;
            this.pan_popup.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label37);
            this.groupBox4.Controls.Add(this.label60);
            this.groupBox4.Controls.Add(this.trb_toumeido);
            this.groupBox4.Location = new System.Drawing.Point(287, 173);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(213, 78);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ミニサイズ表示の透明度レベル";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(161, 57);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(17, 12);
            this.label37.TabIndex = 2;
            this.label37.Text = "10";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(39, 57);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(11, 12);
            this.label60.TabIndex = 1;
            this.label60.Text = "1";
            // 
            // trb_toumeido
            // 
            this.trb_toumeido.Location = new System.Drawing.Point(31, 22);
            this.trb_toumeido.Minimum = 1;
            this.trb_toumeido.Name = "trb_toumeido";
            this.trb_toumeido.Size = new System.Drawing.Size(151, 45);
            this.trb_toumeido.TabIndex = 0;
            this.trb_toumeido.Value = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.rbtn_toast);
            this.groupBox3.Controls.Add(this.chk_no_disp_on_fax);
            this.groupBox3.Controls.Add(this.rbtn_normal_size);
            this.groupBox3.Controls.Add(this.rbtn_mini_size);
            this.groupBox3.Controls.Add(this.rbtn_no_disp);
            this.groupBox3.Location = new System.Drawing.Point(17, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(250, 358);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "表示方法";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_toast_customize);
            this.panel1.Controls.Add(this.rbtn_toast_customize);
            this.panel1.Controls.Add(this.rbtn_toast_kitei);
            this.panel1.Controls.Add(this.txt_toast_title);
            this.panel1.Location = new System.Drawing.Point(17, 120);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(227, 117);
            this.panel1.TabIndex = 3;
            // 
            // btn_toast_customize
            // 
            this.btn_toast_customize.Location = new System.Drawing.Point(42, 83);
            this.btn_toast_customize.Name = "btn_toast_customize";
            this.btn_toast_customize.Size = new System.Drawing.Size(174, 23);
            this.btn_toast_customize.TabIndex = 7;
            this.btn_toast_customize.Text = "通知の定義をカスタマイズする";
            this.btn_toast_customize.UseVisualStyleBackColor = true;
            this.btn_toast_customize.Click += new System.EventHandler(this.btn_toast_customize_Click);
            // 
            // rbtn_toast_customize
            // 
            this.rbtn_toast_customize.AutoSize = true;
            this.rbtn_toast_customize.Location = new System.Drawing.Point(18, 61);
            this.rbtn_toast_customize.Name = "rbtn_toast_customize";
            this.rbtn_toast_customize.Size = new System.Drawing.Size(201, 16);
            this.rbtn_toast_customize.TabIndex = 6;
            this.rbtn_toast_customize.TabStop = true;
            this.rbtn_toast_customize.Text = "カスタマイズしたメッセージを通知をする";
            this.rbtn_toast_customize.UseVisualStyleBackColor = true;
            this.rbtn_toast_customize.CheckedChanged += new System.EventHandler(this.rbtn_toast_customize_CheckedChanged);
            // 
            // rbtn_toast_kitei
            // 
            this.rbtn_toast_kitei.AutoSize = true;
            this.rbtn_toast_kitei.Location = new System.Drawing.Point(18, 3);
            this.rbtn_toast_kitei.Name = "rbtn_toast_kitei";
            this.rbtn_toast_kitei.Size = new System.Drawing.Size(154, 16);
            this.rbtn_toast_kitei.TabIndex = 4;
            this.rbtn_toast_kitei.TabStop = true;
            this.rbtn_toast_kitei.Text = "既定のメッセージを通知する";
            this.rbtn_toast_kitei.UseVisualStyleBackColor = true;
            this.rbtn_toast_kitei.CheckedChanged += new System.EventHandler(this.rbtn_toast_kitei_CheckedChanged);
            // 
            // txt_toast_title
            // 
            this.txt_toast_title.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_toast_title.Location = new System.Drawing.Point(42, 25);
            this.txt_toast_title.MaxLength = 255;
            this.txt_toast_title.Name = "txt_toast_title";
            this.txt_toast_title.Size = new System.Drawing.Size(174, 19);
            this.txt_toast_title.TabIndex = 5;
            // 
            // rbtn_toast
            // 
            this.rbtn_toast.AutoSize = true;
            this.rbtn_toast.Location = new System.Drawing.Point(17, 94);
            this.rbtn_toast.Name = "rbtn_toast";
            this.rbtn_toast.Size = new System.Drawing.Size(210, 16);
            this.rbtn_toast.TabIndex = 2;
            this.rbtn_toast.Text = "トースト通知（バルーン通知）で表示する";
            this.rbtn_toast.UseVisualStyleBackColor = true;
            this.rbtn_toast.CheckedChanged += new System.EventHandler(this.rbtn_toast_CheckedChanged);
            // 
            // chk_no_disp_on_fax
            // 
            this.chk_no_disp_on_fax.AutoSize = true;
            this.chk_no_disp_on_fax.BackColor = System.Drawing.Color.Transparent;
            this.chk_no_disp_on_fax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chk_no_disp_on_fax.Location = new System.Drawing.Point(17, 317);
            this.chk_no_disp_on_fax.Name = "chk_no_disp_on_fax";
            this.chk_no_disp_on_fax.Size = new System.Drawing.Size(131, 16);
            this.chk_no_disp_on_fax.TabIndex = 9;
            this.chk_no_disp_on_fax.Text = "FAXの時は表示しない";
            this.chk_no_disp_on_fax.UseVisualStyleBackColor = false;
            // 
            // rbtn_normal_size
            // 
            this.rbtn_normal_size.AutoSize = true;
            this.rbtn_normal_size.Location = new System.Drawing.Point(17, 20);
            this.rbtn_normal_size.Name = "rbtn_normal_size";
            this.rbtn_normal_size.Size = new System.Drawing.Size(213, 16);
            this.rbtn_normal_size.TabIndex = 0;
            this.rbtn_normal_size.Text = "通常サイズのポップアップ画面を表示する";
            this.rbtn_normal_size.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_size
            // 
            this.rbtn_mini_size.AutoSize = true;
            this.rbtn_mini_size.Location = new System.Drawing.Point(17, 57);
            this.rbtn_mini_size.Name = "rbtn_mini_size";
            this.rbtn_mini_size.Size = new System.Drawing.Size(205, 16);
            this.rbtn_mini_size.TabIndex = 1;
            this.rbtn_mini_size.Text = "ミニサイズのポップアップ画面を表示する";
            this.rbtn_mini_size.UseVisualStyleBackColor = true;
            // 
            // rbtn_no_disp
            // 
            this.rbtn_no_disp.AutoSize = true;
            this.rbtn_no_disp.Location = new System.Drawing.Point(17, 267);
            this.rbtn_no_disp.Name = "rbtn_no_disp";
            this.rbtn_no_disp.Size = new System.Drawing.Size(76, 16);
            this.rbtn_no_disp.TabIndex = 8;
            this.rbtn_no_disp.Text = "表示しない";
            this.rbtn_no_disp.UseVisualStyleBackColor = true;
            // 
            // grp_mini_color
            // 
            this.grp_mini_color.Controls.Add(this.btn_foreColor);
            this.grp_mini_color.Controls.Add(this.btn_sampleColor);
            this.grp_mini_color.Controls.Add(this.txt_foreColor);
            this.grp_mini_color.Controls.Add(this.txt_backColor);
            this.grp_mini_color.Controls.Add(this.btn_backColor);
            this.grp_mini_color.Location = new System.Drawing.Point(287, 257);
            this.grp_mini_color.Name = "grp_mini_color";
            this.grp_mini_color.Size = new System.Drawing.Size(213, 120);
            this.grp_mini_color.TabIndex = 9;
            this.grp_mini_color.TabStop = false;
            this.grp_mini_color.Text = "ミニサイズの表示色";
            // 
            // btn_foreColor
            // 
            this.btn_foreColor.Location = new System.Drawing.Point(15, 25);
            this.btn_foreColor.Name = "btn_foreColor";
            this.btn_foreColor.Size = new System.Drawing.Size(75, 23);
            this.btn_foreColor.TabIndex = 0;
            this.btn_foreColor.Text = "BOX色選択";
            this.btn_foreColor.UseVisualStyleBackColor = true;
            this.btn_foreColor.Click += new System.EventHandler(this.btn_foreColor_Click);
            // 
            // btn_sampleColor
            // 
            this.btn_sampleColor.Location = new System.Drawing.Point(124, 84);
            this.btn_sampleColor.Name = "btn_sampleColor";
            this.btn_sampleColor.Size = new System.Drawing.Size(75, 23);
            this.btn_sampleColor.TabIndex = 4;
            this.btn_sampleColor.Text = "サンプル表示";
            this.btn_sampleColor.UseVisualStyleBackColor = true;
            this.btn_sampleColor.Click += new System.EventHandler(this.btn_sampleColor_Click);
            // 
            // txt_foreColor
            // 
            this.txt_foreColor.BackColor = System.Drawing.Color.LemonChiffon;
            this.txt_foreColor.Location = new System.Drawing.Point(96, 27);
            this.txt_foreColor.Name = "txt_foreColor";
            this.txt_foreColor.ReadOnly = true;
            this.txt_foreColor.Size = new System.Drawing.Size(36, 19);
            this.txt_foreColor.TabIndex = 1;
            this.txt_foreColor.TabStop = false;
            // 
            // txt_backColor
            // 
            this.txt_backColor.BackColor = System.Drawing.Color.LightSkyBlue;
            this.txt_backColor.Location = new System.Drawing.Point(96, 56);
            this.txt_backColor.Name = "txt_backColor";
            this.txt_backColor.ReadOnly = true;
            this.txt_backColor.Size = new System.Drawing.Size(36, 19);
            this.txt_backColor.TabIndex = 3;
            this.txt_backColor.TabStop = false;
            // 
            // btn_backColor
            // 
            this.btn_backColor.Location = new System.Drawing.Point(15, 54);
            this.btn_backColor.Name = "btn_backColor";
            this.btn_backColor.Size = new System.Drawing.Size(75, 23);
            this.btn_backColor.TabIndex = 2;
            this.btn_backColor.Text = "背景色選択";
            this.btn_backColor.UseVisualStyleBackColor = true;
            this.btn_backColor.Click += new System.EventHandler(this.btn_backColor_Click);
            // 
            // grp_disp_posi2
            // 
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_CB);
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_LB);
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_LT);
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_RT);
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_RB);
            this.grp_disp_posi2.Controls.Add(this.rbtn_mini_CT);
            this.grp_disp_posi2.Location = new System.Drawing.Point(287, 95);
            this.grp_disp_posi2.Name = "grp_disp_posi2";
            this.grp_disp_posi2.Size = new System.Drawing.Size(213, 72);
            this.grp_disp_posi2.TabIndex = 7;
            this.grp_disp_posi2.TabStop = false;
            this.grp_disp_posi2.Text = "ミニサイズの表示位置";
            // 
            // rbtn_mini_CB
            // 
            this.rbtn_mini_CB.AutoSize = true;
            this.rbtn_mini_CB.Location = new System.Drawing.Point(82, 42);
            this.rbtn_mini_CB.Name = "rbtn_mini_CB";
            this.rbtn_mini_CB.Size = new System.Drawing.Size(59, 16);
            this.rbtn_mini_CB.TabIndex = 7;
            this.rbtn_mini_CB.Text = "中央下";
            this.rbtn_mini_CB.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_LB
            // 
            this.rbtn_mini_LB.AutoSize = true;
            this.rbtn_mini_LB.Location = new System.Drawing.Point(17, 42);
            this.rbtn_mini_LB.Name = "rbtn_mini_LB";
            this.rbtn_mini_LB.Size = new System.Drawing.Size(47, 16);
            this.rbtn_mini_LB.TabIndex = 5;
            this.rbtn_mini_LB.Text = "左下";
            this.rbtn_mini_LB.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_LT
            // 
            this.rbtn_mini_LT.AutoSize = true;
            this.rbtn_mini_LT.Location = new System.Drawing.Point(17, 20);
            this.rbtn_mini_LT.Name = "rbtn_mini_LT";
            this.rbtn_mini_LT.Size = new System.Drawing.Size(47, 16);
            this.rbtn_mini_LT.TabIndex = 4;
            this.rbtn_mini_LT.Text = "左上";
            this.rbtn_mini_LT.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_RT
            // 
            this.rbtn_mini_RT.AutoSize = true;
            this.rbtn_mini_RT.Location = new System.Drawing.Point(152, 20);
            this.rbtn_mini_RT.Name = "rbtn_mini_RT";
            this.rbtn_mini_RT.Size = new System.Drawing.Size(47, 16);
            this.rbtn_mini_RT.TabIndex = 8;
            this.rbtn_mini_RT.Text = "右上";
            this.rbtn_mini_RT.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_RB
            // 
            this.rbtn_mini_RB.AutoSize = true;
            this.rbtn_mini_RB.Location = new System.Drawing.Point(152, 42);
            this.rbtn_mini_RB.Name = "rbtn_mini_RB";
            this.rbtn_mini_RB.Size = new System.Drawing.Size(47, 16);
            this.rbtn_mini_RB.TabIndex = 9;
            this.rbtn_mini_RB.Text = "右下";
            this.rbtn_mini_RB.UseVisualStyleBackColor = true;
            // 
            // rbtn_mini_CT
            // 
            this.rbtn_mini_CT.AutoSize = true;
            this.rbtn_mini_CT.Location = new System.Drawing.Point(82, 20);
            this.rbtn_mini_CT.Name = "rbtn_mini_CT";
            this.rbtn_mini_CT.Size = new System.Drawing.Size(59, 16);
            this.rbtn_mini_CT.TabIndex = 6;
            this.rbtn_mini_CT.Text = "中央上";
            this.rbtn_mini_CT.UseVisualStyleBackColor = true;
            // 
            // grp_disp_posi1
            // 
            this.grp_disp_posi1.Controls.Add(this.rbtn_normal_LB);
            this.grp_disp_posi1.Controls.Add(this.rbtn_normal_LT);
            this.grp_disp_posi1.Controls.Add(this.rbtn_normal_RT);
            this.grp_disp_posi1.Controls.Add(this.rbtn_normal_RB);
            this.grp_disp_posi1.Controls.Add(this.rbtn_normal_C);
            this.grp_disp_posi1.Location = new System.Drawing.Point(287, 19);
            this.grp_disp_posi1.Name = "grp_disp_posi1";
            this.grp_disp_posi1.Size = new System.Drawing.Size(213, 70);
            this.grp_disp_posi1.TabIndex = 6;
            this.grp_disp_posi1.TabStop = false;
            this.grp_disp_posi1.Text = "通常サイズの表示位置";
            // 
            // rbtn_normal_LB
            // 
            this.rbtn_normal_LB.AutoSize = true;
            this.rbtn_normal_LB.Location = new System.Drawing.Point(17, 42);
            this.rbtn_normal_LB.Name = "rbtn_normal_LB";
            this.rbtn_normal_LB.Size = new System.Drawing.Size(47, 16);
            this.rbtn_normal_LB.TabIndex = 4;
            this.rbtn_normal_LB.Text = "左下";
            this.rbtn_normal_LB.UseVisualStyleBackColor = true;
            // 
            // rbtn_normal_LT
            // 
            this.rbtn_normal_LT.AutoSize = true;
            this.rbtn_normal_LT.Location = new System.Drawing.Point(17, 20);
            this.rbtn_normal_LT.Name = "rbtn_normal_LT";
            this.rbtn_normal_LT.Size = new System.Drawing.Size(47, 16);
            this.rbtn_normal_LT.TabIndex = 3;
            this.rbtn_normal_LT.Text = "左上";
            this.rbtn_normal_LT.UseVisualStyleBackColor = true;
            // 
            // rbtn_normal_RT
            // 
            this.rbtn_normal_RT.AutoSize = true;
            this.rbtn_normal_RT.Location = new System.Drawing.Point(152, 20);
            this.rbtn_normal_RT.Name = "rbtn_normal_RT";
            this.rbtn_normal_RT.Size = new System.Drawing.Size(47, 16);
            this.rbtn_normal_RT.TabIndex = 6;
            this.rbtn_normal_RT.Text = "右上";
            this.rbtn_normal_RT.UseVisualStyleBackColor = true;
            // 
            // rbtn_normal_RB
            // 
            this.rbtn_normal_RB.AutoSize = true;
            this.rbtn_normal_RB.Location = new System.Drawing.Point(152, 42);
            this.rbtn_normal_RB.Name = "rbtn_normal_RB";
            this.rbtn_normal_RB.Size = new System.Drawing.Size(47, 16);
            this.rbtn_normal_RB.TabIndex = 7;
            this.rbtn_normal_RB.Text = "右下";
            this.rbtn_normal_RB.UseVisualStyleBackColor = true;
            // 
            // rbtn_normal_C
            // 
            this.rbtn_normal_C.AutoSize = true;
            this.rbtn_normal_C.Location = new System.Drawing.Point(82, 31);
            this.rbtn_normal_C.Name = "rbtn_normal_C";
            this.rbtn_normal_C.Size = new System.Drawing.Size(47, 16);
            this.rbtn_normal_C.TabIndex = 5;
            this.rbtn_normal_C.Text = "中央";
            this.rbtn_normal_C.UseVisualStyleBackColor = true;
            // 
            // pan_tyakushin_tsuchi
            // 
            this.pan_tyakushin_tsuchi.BackColor = System.Drawing.SystemColors.Window;
            this.pan_tyakushin_tsuchi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_tyakushin_tsuchi.Controls.Add(this.pan_onsei);
            this.pan_tyakushin_tsuchi.Controls.Add(this.pan_oto);
            this.pan_tyakushin_tsuchi.Controls.Add(this.rbtn_none);
            this.pan_tyakushin_tsuchi.Controls.Add(this.rbtn_oto);
            this.pan_tyakushin_tsuchi.Controls.Add(this.rbtn_onsei);
            this.pan_tyakushin_tsuchi.Location = new System.Drawing.Point(217, 12);
            this.pan_tyakushin_tsuchi.Name = "pan_tyakushin_tsuchi";
            this.pan_tyakushin_tsuchi.Size = new System.Drawing.Size(521, 394);
            this.pan_tyakushin_tsuchi.TabIndex = 33;
            // 
            // pan_onsei
            // 
            this.pan_onsei.Controls.Add(this.label15);
            this.pan_onsei.Controls.Add(this.label16);
            this.pan_onsei.Controls.Add(this.txt_mitou_saisei_kaisu);
            this.pan_onsei.Controls.Add(this.label14);
            this.pan_onsei.Controls.Add(this.label13);
            this.pan_onsei.Controls.Add(this.label12);
            this.pan_onsei.Controls.Add(this.label11);
            this.pan_onsei.Controls.Add(this.label9);
            this.pan_onsei.Controls.Add(this.txt_tou_saisei_kaisu);
            this.pan_onsei.Controls.Add(this.txt_mitou_mongon2);
            this.pan_onsei.Controls.Add(this.label7);
            this.pan_onsei.Controls.Add(this.label8);
            this.pan_onsei.Controls.Add(this.txt_mitou_mongon1);
            this.pan_onsei.Controls.Add(this.txt_tou_mongon1);
            this.pan_onsei.Enabled = false;
            this.pan_onsei.Location = new System.Drawing.Point(29, 37);
            this.pan_onsei.Name = "pan_onsei";
            this.pan_onsei.Size = new System.Drawing.Size(465, 126);
            this.pan_onsei.TabIndex = 6;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(330, 81);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 11;
            this.label15.Text = "再生回数";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(439, 81);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(17, 12);
            this.label16.TabIndex = 13;
            this.label16.Text = "回";
            // 
            // txt_mitou_saisei_kaisu
            // 
            this.txt_mitou_saisei_kaisu.Location = new System.Drawing.Point(389, 78);
            this.txt_mitou_saisei_kaisu.MaxLength = 2;
            this.txt_mitou_saisei_kaisu.Name = "txt_mitou_saisei_kaisu";
            this.txt_mitou_saisei_kaisu.Size = new System.Drawing.Size(44, 19);
            this.txt_mitou_saisei_kaisu.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(113, 35);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "（担当者ふりがな）";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 35);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(91, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "（会社名ふりがな）";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(183, 105);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 9;
            this.label12.Text = "（着信番号）";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(330, 10);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 4;
            this.label11.Text = "再生回数";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(439, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "回";
            // 
            // txt_tou_saisei_kaisu
            // 
            this.txt_tou_saisei_kaisu.Location = new System.Drawing.Point(389, 7);
            this.txt_tou_saisei_kaisu.MaxLength = 2;
            this.txt_tou_saisei_kaisu.Name = "txt_tou_saisei_kaisu";
            this.txt_tou_saisei_kaisu.Size = new System.Drawing.Size(44, 19);
            this.txt_tou_saisei_kaisu.TabIndex = 5;
            // 
            // txt_mitou_mongon2
            // 
            this.txt_mitou_mongon2.Location = new System.Drawing.Point(254, 102);
            this.txt_mitou_mongon2.MaxLength = 255;
            this.txt_mitou_mongon2.Name = "txt_mitou_mongon2";
            this.txt_mitou_mongon2.Size = new System.Drawing.Size(179, 19);
            this.txt_mitou_mongon2.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 74);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(123, 12);
            this.label7.TabIndex = 7;
            this.label7.Text = "【電話番号が未登録時】";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(134, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "【電話番号が登録済み時】";
            // 
            // txt_mitou_mongon1
            // 
            this.txt_mitou_mongon1.Location = new System.Drawing.Point(18, 102);
            this.txt_mitou_mongon1.MaxLength = 255;
            this.txt_mitou_mongon1.Name = "txt_mitou_mongon1";
            this.txt_mitou_mongon1.Size = new System.Drawing.Size(159, 19);
            this.txt_mitou_mongon1.TabIndex = 8;
            // 
            // txt_tou_mongon1
            // 
            this.txt_tou_mongon1.Location = new System.Drawing.Point(210, 32);
            this.txt_tou_mongon1.MaxLength = 255;
            this.txt_tou_mongon1.Name = "txt_tou_mongon1";
            this.txt_tou_mongon1.Size = new System.Drawing.Size(223, 19);
            this.txt_tou_mongon1.TabIndex = 3;
            // 
            // pan_oto
            // 
            this.pan_oto.Controls.Add(this.label10);
            this.pan_oto.Controls.Add(this.btn_wav_select);
            this.pan_oto.Controls.Add(this.txt_wav_fname);
            this.pan_oto.Location = new System.Drawing.Point(29, 243);
            this.pan_oto.Name = "pan_oto";
            this.pan_oto.Size = new System.Drawing.Size(392, 28);
            this.pan_oto.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "WAVファイル：";
            // 
            // btn_wav_select
            // 
            this.btn_wav_select.Location = new System.Drawing.Point(353, 2);
            this.btn_wav_select.Name = "btn_wav_select";
            this.btn_wav_select.Size = new System.Drawing.Size(30, 23);
            this.btn_wav_select.TabIndex = 2;
            this.btn_wav_select.Text = "…";
            this.btn_wav_select.UseVisualStyleBackColor = true;
            this.btn_wav_select.Click += new System.EventHandler(this.btn_wav_select_Click);
            // 
            // txt_wav_fname
            // 
            this.txt_wav_fname.Location = new System.Drawing.Point(84, 4);
            this.txt_wav_fname.MaxLength = 255;
            this.txt_wav_fname.Name = "txt_wav_fname";
            this.txt_wav_fname.ReadOnly = true;
            this.txt_wav_fname.Size = new System.Drawing.Size(263, 19);
            this.txt_wav_fname.TabIndex = 1;
            // 
            // rbtn_none
            // 
            this.rbtn_none.AutoSize = true;
            this.rbtn_none.Location = new System.Drawing.Point(16, 323);
            this.rbtn_none.Name = "rbtn_none";
            this.rbtn_none.Size = new System.Drawing.Size(73, 16);
            this.rbtn_none.TabIndex = 8;
            this.rbtn_none.TabStop = true;
            this.rbtn_none.Text = "何もしない";
            this.rbtn_none.UseVisualStyleBackColor = true;
            this.rbtn_none.CheckedChanged += new System.EventHandler(this.rbtn_none_CheckedChanged);
            // 
            // rbtn_oto
            // 
            this.rbtn_oto.AutoSize = true;
            this.rbtn_oto.Location = new System.Drawing.Point(16, 221);
            this.rbtn_oto.Name = "rbtn_oto";
            this.rbtn_oto.Size = new System.Drawing.Size(84, 16);
            this.rbtn_oto.TabIndex = 7;
            this.rbtn_oto.TabStop = true;
            this.rbtn_oto.Text = "音で知らせる";
            this.rbtn_oto.UseVisualStyleBackColor = true;
            this.rbtn_oto.CheckedChanged += new System.EventHandler(this.rbtn_oto_CheckedChanged);
            // 
            // rbtn_onsei
            // 
            this.rbtn_onsei.AutoSize = true;
            this.rbtn_onsei.Location = new System.Drawing.Point(16, 18);
            this.rbtn_onsei.Name = "rbtn_onsei";
            this.rbtn_onsei.Size = new System.Drawing.Size(96, 16);
            this.rbtn_onsei.TabIndex = 5;
            this.rbtn_onsei.TabStop = true;
            this.rbtn_onsei.Text = "音声で知らせる";
            this.rbtn_onsei.UseVisualStyleBackColor = true;
            this.rbtn_onsei.CheckedChanged += new System.EventHandler(this.rbtn_onsei_CheckedChanged);
            // 
            // pan_status
            // 
            this.pan_status.BackColor = System.Drawing.SystemColors.Window;
            this.pan_status.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_status.Controls.Add(this.dgv_ichiran);
            this.pan_status.Controls.Add(this.btn_status_new);
            this.pan_status.Controls.Add(this.txt_status);
            this.pan_status.Controls.Add(this.label18);
            this.pan_status.Controls.Add(this.txt_status_id);
            this.pan_status.Controls.Add(this.label17);
            this.pan_status.Controls.Add(this.btn_status_insert);
            this.pan_status.Controls.Add(this.btn_status_delete);
            this.pan_status.Location = new System.Drawing.Point(217, 12);
            this.pan_status.Name = "pan_status";
            this.pan_status.Size = new System.Drawing.Size(521, 394);
            this.pan_status.TabIndex = 6;
            // 
            // dgv_ichiran
            // 
            this.dgv_ichiran.AllowUserToAddRows = false;
            this.dgv_ichiran.AllowUserToDeleteRows = false;
            this.dgv_ichiran.AllowUserToOrderColumns = true;
            this.dgv_ichiran.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_ichiran.Location = new System.Drawing.Point(23, 15);
            this.dgv_ichiran.MultiSelect = false;
            this.dgv_ichiran.Name = "dgv_ichiran";
            this.dgv_ichiran.ReadOnly = true;
            this.dgv_ichiran.RowTemplate.Height = 21;
            this.dgv_ichiran.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_ichiran.Size = new System.Drawing.Size(471, 213);
            this.dgv_ichiran.TabIndex = 15;
            this.dgv_ichiran.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_ichiran_CellClick);
            // 
            // btn_status_new
            // 
            this.btn_status_new.Location = new System.Drawing.Point(336, 356);
            this.btn_status_new.Name = "btn_status_new";
            this.btn_status_new.Size = new System.Drawing.Size(50, 23);
            this.btn_status_new.TabIndex = 12;
            this.btn_status_new.Text = "新規";
            this.btn_status_new.UseVisualStyleBackColor = true;
            this.btn_status_new.Click += new System.EventHandler(this.btn_status_new_Click);
            // 
            // txt_status
            // 
            this.txt_status.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_status.Location = new System.Drawing.Point(45, 316);
            this.txt_status.MaxLength = 255;
            this.txt_status.Name = "txt_status";
            this.txt_status.Size = new System.Drawing.Size(159, 19);
            this.txt_status.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(30, 301);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(50, 12);
            this.label18.TabIndex = 10;
            this.label18.Text = "ステータス";
            // 
            // txt_status_id
            // 
            this.txt_status_id.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_status_id.Location = new System.Drawing.Point(45, 266);
            this.txt_status_id.MaxLength = 5;
            this.txt_status_id.Name = "txt_status_id";
            this.txt_status_id.Size = new System.Drawing.Size(66, 19);
            this.txt_status_id.TabIndex = 9;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(30, 251);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(16, 12);
            this.label17.TabIndex = 8;
            this.label17.Text = "ID";
            // 
            // btn_status_insert
            // 
            this.btn_status_insert.Location = new System.Drawing.Point(444, 356);
            this.btn_status_insert.Name = "btn_status_insert";
            this.btn_status_insert.Size = new System.Drawing.Size(50, 23);
            this.btn_status_insert.TabIndex = 14;
            this.btn_status_insert.Text = "登録";
            this.btn_status_insert.UseVisualStyleBackColor = true;
            this.btn_status_insert.Click += new System.EventHandler(this.btn_status_insert_Click);
            // 
            // btn_status_delete
            // 
            this.btn_status_delete.Location = new System.Drawing.Point(390, 356);
            this.btn_status_delete.Name = "btn_status_delete";
            this.btn_status_delete.Size = new System.Drawing.Size(50, 23);
            this.btn_status_delete.TabIndex = 13;
            this.btn_status_delete.Text = "削除";
            this.btn_status_delete.UseVisualStyleBackColor = true;
            this.btn_status_delete.Click += new System.EventHandler(this.btn_status_delete_Click);
            // 
            // pan_mail_account
            // 
            this.pan_mail_account.BackColor = System.Drawing.SystemColors.Window;
            this.pan_mail_account.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_mail_account.Controls.Add(this.chk_receive_poring);
            this.pan_mail_account.Controls.Add(this.label44);
            this.pan_mail_account.Controls.Add(this.label43);
            this.pan_mail_account.Controls.Add(this.txt_receive_poring);
            this.pan_mail_account.Controls.Add(this.lbl_imap_tyuuigaki);
            this.pan_mail_account.Controls.Add(this.lbl_imap_account);
            this.pan_mail_account.Controls.Add(this.txt_imap_account);
            this.pan_mail_account.Controls.Add(this.label19);
            this.pan_mail_account.Controls.Add(this.cmb_ninsyo_houshiki);
            this.pan_mail_account.Controls.Add(this.Chk_SendMail_SSL);
            this.pan_mail_account.Controls.Add(this.Chk_RecvMail_SSL);
            this.pan_mail_account.Controls.Add(this.Chk_SMTP);
            this.pan_mail_account.Controls.Add(this.Txt_SendMail_SvrPort);
            this.pan_mail_account.Controls.Add(this.Txt_RecvMail_SvrPort);
            this.pan_mail_account.Controls.Add(this.label20);
            this.pan_mail_account.Controls.Add(this.label21);
            this.pan_mail_account.Controls.Add(this.Txt_MPasswd);
            this.pan_mail_account.Controls.Add(this.Txt_Account);
            this.pan_mail_account.Controls.Add(this.Txt_SendMail_SvrAddr);
            this.pan_mail_account.Controls.Add(this.Txt_RecvMail_SvrAddr);
            this.pan_mail_account.Controls.Add(this.Txt_MailAddress);
            this.pan_mail_account.Controls.Add(this.Txt_Name);
            this.pan_mail_account.Controls.Add(this.label22);
            this.pan_mail_account.Controls.Add(this.label23);
            this.pan_mail_account.Controls.Add(this.label24);
            this.pan_mail_account.Controls.Add(this.label25);
            this.pan_mail_account.Controls.Add(this.Cmb_AccountKbn);
            this.pan_mail_account.Controls.Add(this.label26);
            this.pan_mail_account.Controls.Add(this.label27);
            this.pan_mail_account.Controls.Add(this.label28);
            this.pan_mail_account.Controls.Add(this.label29);
            this.pan_mail_account.Controls.Add(this.label30);
            this.pan_mail_account.Controls.Add(this.label31);
            this.pan_mail_account.Location = new System.Drawing.Point(217, 12);
            this.pan_mail_account.Name = "pan_mail_account";
            this.pan_mail_account.Size = new System.Drawing.Size(521, 394);
            this.pan_mail_account.TabIndex = 34;
            // 
            // chk_receive_poring
            // 
            this.chk_receive_poring.AutoSize = true;
            this.chk_receive_poring.Location = new System.Drawing.Point(140, 210);
            this.chk_receive_poring.Name = "chk_receive_poring";
            this.chk_receive_poring.Size = new System.Drawing.Size(117, 16);
            this.chk_receive_poring.TabIndex = 55;
            this.chk_receive_poring.Text = "受信ポーリング開始";
            this.chk_receive_poring.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(290, 212);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(98, 12);
            this.label44.TabIndex = 56;
            this.label44.Text = "受信ポーリング間隔";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(446, 212);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(17, 12);
            this.label43.TabIndex = 58;
            this.label43.Text = "分";
            // 
            // txt_receive_poring
            // 
            this.txt_receive_poring.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_receive_poring.Location = new System.Drawing.Point(394, 209);
            this.txt_receive_poring.MaxLength = 3;
            this.txt_receive_poring.Name = "txt_receive_poring";
            this.txt_receive_poring.Size = new System.Drawing.Size(48, 19);
            this.txt_receive_poring.TabIndex = 57;
            // 
            // lbl_imap_tyuuigaki
            // 
            this.lbl_imap_tyuuigaki.AutoSize = true;
            this.lbl_imap_tyuuigaki.ForeColor = System.Drawing.Color.Red;
            this.lbl_imap_tyuuigaki.Location = new System.Drawing.Point(158, 356);
            this.lbl_imap_tyuuigaki.Name = "lbl_imap_tyuuigaki";
            this.lbl_imap_tyuuigaki.Size = new System.Drawing.Size(270, 12);
            this.lbl_imap_tyuuigaki.TabIndex = 68;
            this.lbl_imap_tyuuigaki.Text = "※未入力時は、ログオン情報のアカウント名を使用します";
            // 
            // lbl_imap_account
            // 
            this.lbl_imap_account.AutoSize = true;
            this.lbl_imap_account.Location = new System.Drawing.Point(31, 337);
            this.lbl_imap_account.Name = "lbl_imap_account";
            this.lbl_imap_account.Size = new System.Drawing.Size(88, 12);
            this.lbl_imap_account.TabIndex = 66;
            this.lbl_imap_account.Text = "IMAPアカウント名";
            // 
            // txt_imap_account
            // 
            this.txt_imap_account.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_imap_account.Location = new System.Drawing.Point(140, 334);
            this.txt_imap_account.MaxLength = 40;
            this.txt_imap_account.Name = "txt_imap_account";
            this.txt_imap_account.Size = new System.Drawing.Size(264, 19);
            this.txt_imap_account.TabIndex = 67;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(224, 124);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 12);
            this.label19.TabIndex = 59;
            this.label19.Text = "認証方式";
            this.label19.Visible = false;
            // 
            // cmb_ninsyo_houshiki
            // 
            this.cmb_ninsyo_houshiki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ninsyo_houshiki.FormattingEnabled = true;
            this.cmb_ninsyo_houshiki.Items.AddRange(new object[] {
            "AUTH CRAM-MD5",
            "AUTH LOGIN",
            "AUTH PLAIN",
            "POP Before SMTP"});
            this.cmb_ninsyo_houshiki.Location = new System.Drawing.Point(283, 121);
            this.cmb_ninsyo_houshiki.Name = "cmb_ninsyo_houshiki";
            this.cmb_ninsyo_houshiki.Size = new System.Drawing.Size(160, 20);
            this.cmb_ninsyo_houshiki.TabIndex = 60;
            this.cmb_ninsyo_houshiki.Visible = false;
            // 
            // Chk_SendMail_SSL
            // 
            this.Chk_SendMail_SSL.AutoSize = true;
            this.Chk_SendMail_SSL.Location = new System.Drawing.Point(454, 171);
            this.Chk_SendMail_SSL.Name = "Chk_SendMail_SSL";
            this.Chk_SendMail_SSL.Size = new System.Drawing.Size(44, 16);
            this.Chk_SendMail_SSL.TabIndex = 53;
            this.Chk_SendMail_SSL.Text = "SSL";
            this.Chk_SendMail_SSL.UseVisualStyleBackColor = true;
            // 
            // Chk_RecvMail_SSL
            // 
            this.Chk_RecvMail_SSL.AutoSize = true;
            this.Chk_RecvMail_SSL.Location = new System.Drawing.Point(454, 147);
            this.Chk_RecvMail_SSL.Name = "Chk_RecvMail_SSL";
            this.Chk_RecvMail_SSL.Size = new System.Drawing.Size(44, 16);
            this.Chk_RecvMail_SSL.TabIndex = 48;
            this.Chk_RecvMail_SSL.Text = "SSL";
            this.Chk_RecvMail_SSL.UseVisualStyleBackColor = true;
            // 
            // Chk_SMTP
            // 
            this.Chk_SMTP.AutoSize = true;
            this.Chk_SMTP.Location = new System.Drawing.Point(140, 194);
            this.Chk_SMTP.Name = "Chk_SMTP";
            this.Chk_SMTP.Size = new System.Drawing.Size(78, 16);
            this.Chk_SMTP.TabIndex = 54;
            this.Chk_SMTP.Text = "SMTP認証";
            this.Chk_SMTP.UseVisualStyleBackColor = true;
            // 
            // Txt_SendMail_SvrPort
            // 
            this.Txt_SendMail_SvrPort.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_SendMail_SvrPort.Location = new System.Drawing.Point(394, 169);
            this.Txt_SendMail_SvrPort.MaxLength = 10;
            this.Txt_SendMail_SvrPort.Name = "Txt_SendMail_SvrPort";
            this.Txt_SendMail_SvrPort.Size = new System.Drawing.Size(48, 19);
            this.Txt_SendMail_SvrPort.TabIndex = 52;
            // 
            // Txt_RecvMail_SvrPort
            // 
            this.Txt_RecvMail_SvrPort.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_RecvMail_SvrPort.Location = new System.Drawing.Point(394, 145);
            this.Txt_RecvMail_SvrPort.MaxLength = 10;
            this.Txt_RecvMail_SvrPort.Name = "Txt_RecvMail_SvrPort";
            this.Txt_RecvMail_SvrPort.Size = new System.Drawing.Size(48, 19);
            this.Txt_RecvMail_SvrPort.TabIndex = 47;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(361, 172);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(33, 12);
            this.label20.TabIndex = 51;
            this.label20.Text = "ポート";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(361, 148);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(33, 12);
            this.label21.TabIndex = 46;
            this.label21.Text = "ポート";
            // 
            // Txt_MPasswd
            // 
            this.Txt_MPasswd.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_MPasswd.Location = new System.Drawing.Point(140, 297);
            this.Txt_MPasswd.MaxLength = 20;
            this.Txt_MPasswd.Name = "Txt_MPasswd";
            this.Txt_MPasswd.PasswordChar = '*';
            this.Txt_MPasswd.Size = new System.Drawing.Size(264, 19);
            this.Txt_MPasswd.TabIndex = 65;
            // 
            // Txt_Account
            // 
            this.Txt_Account.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_Account.Location = new System.Drawing.Point(140, 273);
            this.Txt_Account.MaxLength = 40;
            this.Txt_Account.Name = "Txt_Account";
            this.Txt_Account.Size = new System.Drawing.Size(264, 19);
            this.Txt_Account.TabIndex = 63;
            // 
            // Txt_SendMail_SvrAddr
            // 
            this.Txt_SendMail_SvrAddr.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_SendMail_SvrAddr.Location = new System.Drawing.Point(140, 169);
            this.Txt_SendMail_SvrAddr.MaxLength = 60;
            this.Txt_SendMail_SvrAddr.Name = "Txt_SendMail_SvrAddr";
            this.Txt_SendMail_SvrAddr.Size = new System.Drawing.Size(215, 19);
            this.Txt_SendMail_SvrAddr.TabIndex = 50;
            // 
            // Txt_RecvMail_SvrAddr
            // 
            this.Txt_RecvMail_SvrAddr.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_RecvMail_SvrAddr.Location = new System.Drawing.Point(140, 145);
            this.Txt_RecvMail_SvrAddr.MaxLength = 60;
            this.Txt_RecvMail_SvrAddr.Name = "Txt_RecvMail_SvrAddr";
            this.Txt_RecvMail_SvrAddr.Size = new System.Drawing.Size(215, 19);
            this.Txt_RecvMail_SvrAddr.TabIndex = 45;
            // 
            // Txt_MailAddress
            // 
            this.Txt_MailAddress.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_MailAddress.Location = new System.Drawing.Point(140, 62);
            this.Txt_MailAddress.MaxLength = 60;
            this.Txt_MailAddress.Name = "Txt_MailAddress";
            this.Txt_MailAddress.Size = new System.Drawing.Size(262, 19);
            this.Txt_MailAddress.TabIndex = 37;
            // 
            // Txt_Name
            // 
            this.Txt_Name.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.Txt_Name.Location = new System.Drawing.Point(140, 39);
            this.Txt_Name.MaxLength = 40;
            this.Txt_Name.Name = "Txt_Name";
            this.Txt_Name.Size = new System.Drawing.Size(262, 19);
            this.Txt_Name.TabIndex = 35;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(31, 300);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(52, 12);
            this.label22.TabIndex = 64;
            this.label22.Text = "パスワード";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(31, 276);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(61, 12);
            this.label23.TabIndex = 62;
            this.label23.Text = "アカウント名";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(31, 172);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(97, 12);
            this.label24.TabIndex = 49;
            this.label24.Text = "送信メールサーバー";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(31, 148);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(97, 12);
            this.label25.TabIndex = 44;
            this.label25.Text = "受信メールサーバー";
            // 
            // Cmb_AccountKbn
            // 
            this.Cmb_AccountKbn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_AccountKbn.FormattingEnabled = true;
            this.Cmb_AccountKbn.Items.AddRange(new object[] {
            "ＰＯＰ３",
            "ＩＭＡＰ"});
            this.Cmb_AccountKbn.Location = new System.Drawing.Point(140, 121);
            this.Cmb_AccountKbn.Name = "Cmb_AccountKbn";
            this.Cmb_AccountKbn.Size = new System.Drawing.Size(68, 20);
            this.Cmb_AccountKbn.TabIndex = 40;
            this.Cmb_AccountKbn.SelectedIndexChanged += new System.EventHandler(this.Cmb_AccountKbn_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(31, 124);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(83, 12);
            this.label26.TabIndex = 39;
            this.label26.Text = "アカウントの種類";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(31, 65);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(93, 12);
            this.label27.TabIndex = 36;
            this.label27.Text = "電子メールアドレス";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(31, 42);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(29, 12);
            this.label28.TabIndex = 34;
            this.label28.Text = "名前";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label29.Location = new System.Drawing.Point(17, 252);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(168, 12);
            this.label29.TabIndex = 61;
            this.label29.Text = "メールサーバーへのログオン情報";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label30.Location = new System.Drawing.Point(17, 103);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(75, 12);
            this.label30.TabIndex = 38;
            this.label30.Text = "サーバー情報";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label31.Location = new System.Drawing.Point(17, 22);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(64, 12);
            this.label31.TabIndex = 33;
            this.label31.Text = "ユーザ情報";
            // 
            // pan_jikyoku
            // 
            this.pan_jikyoku.BackColor = System.Drawing.SystemColors.Window;
            this.pan_jikyoku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_jikyoku.Controls.Add(this.label4);
            this.pan_jikyoku.Controls.Add(this.label3);
            this.pan_jikyoku.Controls.Add(this.txt_gaisen_tel);
            this.pan_jikyoku.Controls.Add(this.label42);
            this.pan_jikyoku.Controls.Add(this.txt_gaisen_daihyou_tel);
            this.pan_jikyoku.Controls.Add(this.label41);
            this.pan_jikyoku.Controls.Add(this.dgv_gaisen_ichiran);
            this.pan_jikyoku.Controls.Add(this.btn_gaisen_new);
            this.pan_jikyoku.Controls.Add(this.txt_gaisen_youto);
            this.pan_jikyoku.Controls.Add(this.label39);
            this.pan_jikyoku.Controls.Add(this.txt_gaisen_id);
            this.pan_jikyoku.Controls.Add(this.label40);
            this.pan_jikyoku.Controls.Add(this.btn_gaisen_insert);
            this.pan_jikyoku.Controls.Add(this.btn_gaisen_delete);
            this.pan_jikyoku.Location = new System.Drawing.Point(217, 12);
            this.pan_jikyoku.Name = "pan_jikyoku";
            this.pan_jikyoku.Size = new System.Drawing.Size(521, 394);
            this.pan_jikyoku.TabIndex = 35;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(226, 281);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 12);
            this.label4.TabIndex = 27;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(156, 273);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(337, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "※FAX回線の場合は、文字列の中に「FAX」の3文字を含めてください。";
            // 
            // txt_gaisen_tel
            // 
            this.txt_gaisen_tel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_gaisen_tel.Location = new System.Drawing.Point(45, 217);
            this.txt_gaisen_tel.MaxLength = 20;
            this.txt_gaisen_tel.Name = "txt_gaisen_tel";
            this.txt_gaisen_tel.Size = new System.Drawing.Size(159, 19);
            this.txt_gaisen_tel.TabIndex = 17;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(30, 200);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(53, 12);
            this.label42.TabIndex = 16;
            this.label42.Text = "電話番号";
            // 
            // txt_gaisen_daihyou_tel
            // 
            this.txt_gaisen_daihyou_tel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_gaisen_daihyou_tel.Location = new System.Drawing.Point(45, 316);
            this.txt_gaisen_daihyou_tel.MaxLength = 20;
            this.txt_gaisen_daihyou_tel.Name = "txt_gaisen_daihyou_tel";
            this.txt_gaisen_daihyou_tel.Size = new System.Drawing.Size(159, 19);
            this.txt_gaisen_daihyou_tel.TabIndex = 21;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(30, 250);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(29, 12);
            this.label41.TabIndex = 18;
            this.label41.Text = "種別";
            // 
            // dgv_gaisen_ichiran
            // 
            this.dgv_gaisen_ichiran.AllowUserToAddRows = false;
            this.dgv_gaisen_ichiran.AllowUserToDeleteRows = false;
            this.dgv_gaisen_ichiran.AllowUserToOrderColumns = true;
            this.dgv_gaisen_ichiran.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_gaisen_ichiran.Location = new System.Drawing.Point(23, 15);
            this.dgv_gaisen_ichiran.MultiSelect = false;
            this.dgv_gaisen_ichiran.Name = "dgv_gaisen_ichiran";
            this.dgv_gaisen_ichiran.ReadOnly = true;
            this.dgv_gaisen_ichiran.RowTemplate.Height = 21;
            this.dgv_gaisen_ichiran.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_gaisen_ichiran.Size = new System.Drawing.Size(471, 114);
            this.dgv_gaisen_ichiran.TabIndex = 25;
            this.dgv_gaisen_ichiran.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_gaisen_ichiran_CellClick);
            // 
            // btn_gaisen_new
            // 
            this.btn_gaisen_new.Location = new System.Drawing.Point(336, 356);
            this.btn_gaisen_new.Name = "btn_gaisen_new";
            this.btn_gaisen_new.Size = new System.Drawing.Size(50, 23);
            this.btn_gaisen_new.TabIndex = 22;
            this.btn_gaisen_new.Text = "新規";
            this.btn_gaisen_new.UseVisualStyleBackColor = true;
            this.btn_gaisen_new.Click += new System.EventHandler(this.btn_gaisen_new_Click);
            // 
            // txt_gaisen_youto
            // 
            this.txt_gaisen_youto.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_gaisen_youto.Location = new System.Drawing.Point(45, 268);
            this.txt_gaisen_youto.MaxLength = 255;
            this.txt_gaisen_youto.Name = "txt_gaisen_youto";
            this.txt_gaisen_youto.Size = new System.Drawing.Size(105, 19);
            this.txt_gaisen_youto.TabIndex = 19;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(30, 300);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(77, 12);
            this.label39.TabIndex = 20;
            this.label39.Text = "表示電話番号";
            // 
            // txt_gaisen_id
            // 
            this.txt_gaisen_id.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_gaisen_id.Location = new System.Drawing.Point(45, 164);
            this.txt_gaisen_id.MaxLength = 5;
            this.txt_gaisen_id.Name = "txt_gaisen_id";
            this.txt_gaisen_id.Size = new System.Drawing.Size(66, 19);
            this.txt_gaisen_id.TabIndex = 15;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(30, 150);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(16, 12);
            this.label40.TabIndex = 14;
            this.label40.Text = "ID";
            // 
            // btn_gaisen_insert
            // 
            this.btn_gaisen_insert.Location = new System.Drawing.Point(444, 356);
            this.btn_gaisen_insert.Name = "btn_gaisen_insert";
            this.btn_gaisen_insert.Size = new System.Drawing.Size(50, 23);
            this.btn_gaisen_insert.TabIndex = 24;
            this.btn_gaisen_insert.Text = "登録";
            this.btn_gaisen_insert.UseVisualStyleBackColor = true;
            this.btn_gaisen_insert.Click += new System.EventHandler(this.btn_gaisen_insert_Click);
            // 
            // btn_gaisen_delete
            // 
            this.btn_gaisen_delete.Location = new System.Drawing.Point(390, 356);
            this.btn_gaisen_delete.Name = "btn_gaisen_delete";
            this.btn_gaisen_delete.Size = new System.Drawing.Size(50, 23);
            this.btn_gaisen_delete.TabIndex = 23;
            this.btn_gaisen_delete.Text = "削除";
            this.btn_gaisen_delete.UseVisualStyleBackColor = true;
            this.btn_gaisen_delete.Click += new System.EventHandler(this.btn_gaisen_delete_Click);
            // 
            // pan_tel_kensaku
            // 
            this.pan_tel_kensaku.BackColor = System.Drawing.SystemColors.Window;
            this.pan_tel_kensaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_tel_kensaku.Controls.Add(this.txt_site_5);
            this.pan_tel_kensaku.Controls.Add(this.txt_site_4);
            this.pan_tel_kensaku.Controls.Add(this.txt_site_3);
            this.pan_tel_kensaku.Controls.Add(this.txt_site_2);
            this.pan_tel_kensaku.Controls.Add(this.txt_site_1);
            this.pan_tel_kensaku.Controls.Add(this.chk_web_5);
            this.pan_tel_kensaku.Controls.Add(this.chk_web_4);
            this.pan_tel_kensaku.Controls.Add(this.label51);
            this.pan_tel_kensaku.Controls.Add(this.txt_url_5);
            this.pan_tel_kensaku.Controls.Add(this.label52);
            this.pan_tel_kensaku.Controls.Add(this.label53);
            this.pan_tel_kensaku.Controls.Add(this.txt_url_4);
            this.pan_tel_kensaku.Controls.Add(this.label54);
            this.pan_tel_kensaku.Controls.Add(this.chk_web_3);
            this.pan_tel_kensaku.Controls.Add(this.chk_web_2);
            this.pan_tel_kensaku.Controls.Add(this.chk_web_1);
            this.pan_tel_kensaku.Controls.Add(this.label45);
            this.pan_tel_kensaku.Controls.Add(this.txt_url_3);
            this.pan_tel_kensaku.Controls.Add(this.label46);
            this.pan_tel_kensaku.Controls.Add(this.label47);
            this.pan_tel_kensaku.Controls.Add(this.txt_url_2);
            this.pan_tel_kensaku.Controls.Add(this.label48);
            this.pan_tel_kensaku.Controls.Add(this.label49);
            this.pan_tel_kensaku.Controls.Add(this.txt_url_1);
            this.pan_tel_kensaku.Controls.Add(this.label50);
            this.pan_tel_kensaku.Location = new System.Drawing.Point(217, 12);
            this.pan_tel_kensaku.Name = "pan_tel_kensaku";
            this.pan_tel_kensaku.Size = new System.Drawing.Size(521, 394);
            this.pan_tel_kensaku.TabIndex = 36;
            // 
            // txt_site_5
            // 
            this.txt_site_5.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_site_5.Location = new System.Drawing.Point(124, 319);
            this.txt_site_5.MaxLength = 100;
            this.txt_site_5.Name = "txt_site_5";
            this.txt_site_5.Size = new System.Drawing.Size(300, 19);
            this.txt_site_5.TabIndex = 47;
            // 
            // txt_site_4
            // 
            this.txt_site_4.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_site_4.Location = new System.Drawing.Point(124, 246);
            this.txt_site_4.MaxLength = 100;
            this.txt_site_4.Name = "txt_site_4";
            this.txt_site_4.Size = new System.Drawing.Size(300, 19);
            this.txt_site_4.TabIndex = 42;
            // 
            // txt_site_3
            // 
            this.txt_site_3.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_site_3.Location = new System.Drawing.Point(124, 173);
            this.txt_site_3.MaxLength = 100;
            this.txt_site_3.Name = "txt_site_3";
            this.txt_site_3.Size = new System.Drawing.Size(300, 19);
            this.txt_site_3.TabIndex = 37;
            // 
            // txt_site_2
            // 
            this.txt_site_2.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_site_2.Location = new System.Drawing.Point(124, 100);
            this.txt_site_2.MaxLength = 100;
            this.txt_site_2.Name = "txt_site_2";
            this.txt_site_2.Size = new System.Drawing.Size(300, 19);
            this.txt_site_2.TabIndex = 32;
            // 
            // txt_site_1
            // 
            this.txt_site_1.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_site_1.Location = new System.Drawing.Point(124, 27);
            this.txt_site_1.MaxLength = 100;
            this.txt_site_1.Name = "txt_site_1";
            this.txt_site_1.Size = new System.Drawing.Size(300, 19);
            this.txt_site_1.TabIndex = 27;
            // 
            // chk_web_5
            // 
            this.chk_web_5.AutoSize = true;
            this.chk_web_5.Location = new System.Drawing.Point(21, 321);
            this.chk_web_5.Name = "chk_web_5";
            this.chk_web_5.Size = new System.Drawing.Size(15, 14);
            this.chk_web_5.TabIndex = 45;
            this.chk_web_5.UseVisualStyleBackColor = true;
            // 
            // chk_web_4
            // 
            this.chk_web_4.AutoSize = true;
            this.chk_web_4.Location = new System.Drawing.Point(21, 248);
            this.chk_web_4.Name = "chk_web_4";
            this.chk_web_4.Size = new System.Drawing.Size(15, 14);
            this.chk_web_4.TabIndex = 40;
            this.chk_web_4.UseVisualStyleBackColor = true;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label51.Location = new System.Drawing.Point(42, 322);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(50, 12);
            this.label51.TabIndex = 46;
            this.label51.Text = "サイト名5";
            // 
            // txt_url_5
            // 
            this.txt_url_5.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_url_5.Location = new System.Drawing.Point(124, 340);
            this.txt_url_5.MaxLength = 255;
            this.txt_url_5.Name = "txt_url_5";
            this.txt_url_5.Size = new System.Drawing.Size(348, 19);
            this.txt_url_5.TabIndex = 49;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(42, 343);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(69, 12);
            this.label52.TabIndex = 48;
            this.label52.Text = "URL文字列5";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label53.Location = new System.Drawing.Point(42, 249);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(50, 12);
            this.label53.TabIndex = 41;
            this.label53.Text = "サイト名4";
            // 
            // txt_url_4
            // 
            this.txt_url_4.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_url_4.Location = new System.Drawing.Point(124, 267);
            this.txt_url_4.MaxLength = 255;
            this.txt_url_4.Name = "txt_url_4";
            this.txt_url_4.Size = new System.Drawing.Size(348, 19);
            this.txt_url_4.TabIndex = 44;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(42, 270);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(69, 12);
            this.label54.TabIndex = 43;
            this.label54.Text = "URL文字列4";
            // 
            // chk_web_3
            // 
            this.chk_web_3.AutoSize = true;
            this.chk_web_3.Location = new System.Drawing.Point(21, 175);
            this.chk_web_3.Name = "chk_web_3";
            this.chk_web_3.Size = new System.Drawing.Size(15, 14);
            this.chk_web_3.TabIndex = 35;
            this.chk_web_3.UseVisualStyleBackColor = true;
            // 
            // chk_web_2
            // 
            this.chk_web_2.AutoSize = true;
            this.chk_web_2.Location = new System.Drawing.Point(21, 102);
            this.chk_web_2.Name = "chk_web_2";
            this.chk_web_2.Size = new System.Drawing.Size(15, 14);
            this.chk_web_2.TabIndex = 30;
            this.chk_web_2.UseVisualStyleBackColor = true;
            // 
            // chk_web_1
            // 
            this.chk_web_1.AutoSize = true;
            this.chk_web_1.Location = new System.Drawing.Point(21, 29);
            this.chk_web_1.Name = "chk_web_1";
            this.chk_web_1.Size = new System.Drawing.Size(15, 14);
            this.chk_web_1.TabIndex = 25;
            this.chk_web_1.UseVisualStyleBackColor = true;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label45.Location = new System.Drawing.Point(42, 176);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(50, 12);
            this.label45.TabIndex = 36;
            this.label45.Text = "サイト名3";
            // 
            // txt_url_3
            // 
            this.txt_url_3.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_url_3.Location = new System.Drawing.Point(124, 194);
            this.txt_url_3.MaxLength = 255;
            this.txt_url_3.Name = "txt_url_3";
            this.txt_url_3.Size = new System.Drawing.Size(348, 19);
            this.txt_url_3.TabIndex = 39;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(42, 197);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(69, 12);
            this.label46.TabIndex = 38;
            this.label46.Text = "URL文字列3";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label47.Location = new System.Drawing.Point(42, 103);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(50, 12);
            this.label47.TabIndex = 31;
            this.label47.Text = "サイト名2";
            // 
            // txt_url_2
            // 
            this.txt_url_2.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_url_2.Location = new System.Drawing.Point(124, 121);
            this.txt_url_2.MaxLength = 255;
            this.txt_url_2.Name = "txt_url_2";
            this.txt_url_2.Size = new System.Drawing.Size(348, 19);
            this.txt_url_2.TabIndex = 34;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(42, 124);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(69, 12);
            this.label48.TabIndex = 33;
            this.label48.Text = "URL文字列2";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label49.Location = new System.Drawing.Point(42, 30);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(50, 12);
            this.label49.TabIndex = 26;
            this.label49.Text = "サイト名1";
            // 
            // txt_url_1
            // 
            this.txt_url_1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_url_1.Location = new System.Drawing.Point(124, 48);
            this.txt_url_1.MaxLength = 255;
            this.txt_url_1.Name = "txt_url_1";
            this.txt_url_1.Size = new System.Drawing.Size(348, 19);
            this.txt_url_1.TabIndex = 29;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(42, 51);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(69, 12);
            this.label50.TabIndex = 28;
            this.label50.Text = "URL文字列1";
            // 
            // pan_mail_fax_tsuuchi
            // 
            this.pan_mail_fax_tsuuchi.BackColor = System.Drawing.SystemColors.Window;
            this.pan_mail_fax_tsuuchi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_mail_fax_tsuuchi.Controls.Add(this.lbl_tyakushin_2);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.lbl_tyakushin_1);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.btn_customize);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.rbtn_customize);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.rbtn_kitei);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.groupBox1);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.txt_mail_title);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.lbl_mail_title);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.chk_mail_3);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.chk_mail_2);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.chk_mail_1);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.label36);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Cmb_MojiCode_3);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.label34);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Txt_tsuuchisakiMailAddr_3);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.label35);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Cmb_MojiCode_2);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.label32);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Txt_tsuuchisakiMailAddr_2);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.label33);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Cmb_MojiCode_1);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Lbl_MojiCode);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Txt_tsuuchisakiMailAddr_1);
            this.pan_mail_fax_tsuuchi.Controls.Add(this.Lbl_TensousakiMailAddr);
            this.pan_mail_fax_tsuuchi.Location = new System.Drawing.Point(217, 12);
            this.pan_mail_fax_tsuuchi.Name = "pan_mail_fax_tsuuchi";
            this.pan_mail_fax_tsuuchi.Size = new System.Drawing.Size(521, 394);
            this.pan_mail_fax_tsuuchi.TabIndex = 37;
            // 
            // lbl_tyakushin_2
            // 
            this.lbl_tyakushin_2.AutoSize = true;
            this.lbl_tyakushin_2.Location = new System.Drawing.Point(76, 325);
            this.lbl_tyakushin_2.Name = "lbl_tyakushin_2";
            this.lbl_tyakushin_2.Size = new System.Drawing.Size(41, 12);
            this.lbl_tyakushin_2.TabIndex = 29;
            this.lbl_tyakushin_2.Text = "（着信）";
            // 
            // lbl_tyakushin_1
            // 
            this.lbl_tyakushin_1.AutoSize = true;
            this.lbl_tyakushin_1.Location = new System.Drawing.Point(76, 245);
            this.lbl_tyakushin_1.Name = "lbl_tyakushin_1";
            this.lbl_tyakushin_1.Size = new System.Drawing.Size(41, 12);
            this.lbl_tyakushin_1.TabIndex = 24;
            this.lbl_tyakushin_1.Text = "（着信）";
            // 
            // btn_customize
            // 
            this.btn_customize.Location = new System.Drawing.Point(121, 320);
            this.btn_customize.Name = "btn_customize";
            this.btn_customize.Size = new System.Drawing.Size(174, 23);
            this.btn_customize.TabIndex = 30;
            this.btn_customize.Text = "メッセージの定義をカスタマイズする";
            this.btn_customize.UseVisualStyleBackColor = true;
            this.btn_customize.Click += new System.EventHandler(this.btn_customize_Click);
            // 
            // rbtn_customize
            // 
            this.rbtn_customize.AutoSize = true;
            this.rbtn_customize.Location = new System.Drawing.Point(32, 300);
            this.rbtn_customize.Name = "rbtn_customize";
            this.rbtn_customize.Size = new System.Drawing.Size(192, 16);
            this.rbtn_customize.TabIndex = 28;
            this.rbtn_customize.TabStop = true;
            this.rbtn_customize.Text = "カスタマイズしたメッセージを通知する";
            this.rbtn_customize.UseVisualStyleBackColor = true;
            this.rbtn_customize.Click += new System.EventHandler(this.rbtn_customize_Click);
            // 
            // rbtn_kitei
            // 
            this.rbtn_kitei.AutoSize = true;
            this.rbtn_kitei.Location = new System.Drawing.Point(32, 201);
            this.rbtn_kitei.Name = "rbtn_kitei";
            this.rbtn_kitei.Size = new System.Drawing.Size(154, 16);
            this.rbtn_kitei.TabIndex = 22;
            this.rbtn_kitei.TabStop = true;
            this.rbtn_kitei.Text = "既定のメッセージを通知する";
            this.rbtn_kitei.UseVisualStyleBackColor = true;
            this.rbtn_kitei.Click += new System.EventHandler(this.rbtn_kitei_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtn_tsuuchi_all);
            this.groupBox1.Controls.Add(this.rbtn_tsuuchi_kokyaku);
            this.groupBox1.Location = new System.Drawing.Point(316, 201);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(184, 65);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "着信の通知";
            // 
            // rbtn_tsuuchi_all
            // 
            this.rbtn_tsuuchi_all.AutoSize = true;
            this.rbtn_tsuuchi_all.Location = new System.Drawing.Point(17, 18);
            this.rbtn_tsuuchi_all.Name = "rbtn_tsuuchi_all";
            this.rbtn_tsuuchi_all.Size = new System.Drawing.Size(91, 16);
            this.rbtn_tsuuchi_all.TabIndex = 0;
            this.rbtn_tsuuchi_all.TabStop = true;
            this.rbtn_tsuuchi_all.Text = "すべて知らせる";
            this.rbtn_tsuuchi_all.UseVisualStyleBackColor = true;
            // 
            // rbtn_tsuuchi_kokyaku
            // 
            this.rbtn_tsuuchi_kokyaku.AutoSize = true;
            this.rbtn_tsuuchi_kokyaku.Location = new System.Drawing.Point(17, 40);
            this.rbtn_tsuuchi_kokyaku.Name = "rbtn_tsuuchi_kokyaku";
            this.rbtn_tsuuchi_kokyaku.Size = new System.Drawing.Size(143, 16);
            this.rbtn_tsuuchi_kokyaku.TabIndex = 1;
            this.rbtn_tsuuchi_kokyaku.TabStop = true;
            this.rbtn_tsuuchi_kokyaku.Text = "顧客登録済のみ知らせる";
            this.rbtn_tsuuchi_kokyaku.UseVisualStyleBackColor = true;
            // 
            // txt_mail_title
            // 
            this.txt_mail_title.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_mail_title.Location = new System.Drawing.Point(121, 242);
            this.txt_mail_title.MaxLength = 255;
            this.txt_mail_title.Name = "txt_mail_title";
            this.txt_mail_title.Size = new System.Drawing.Size(174, 19);
            this.txt_mail_title.TabIndex = 25;
            // 
            // lbl_mail_title
            // 
            this.lbl_mail_title.AutoSize = true;
            this.lbl_mail_title.Location = new System.Drawing.Point(53, 222);
            this.lbl_mail_title.Name = "lbl_mail_title";
            this.lbl_mail_title.Size = new System.Drawing.Size(114, 12);
            this.lbl_mail_title.TabIndex = 23;
            this.lbl_mail_title.Text = "メールのタイトル（件名）";
            // 
            // chk_mail_3
            // 
            this.chk_mail_3.AutoSize = true;
            this.chk_mail_3.Location = new System.Drawing.Point(19, 112);
            this.chk_mail_3.Name = "chk_mail_3";
            this.chk_mail_3.Size = new System.Drawing.Size(130, 16);
            this.chk_mail_3.TabIndex = 14;
            this.chk_mail_3.Text = "通知先メールアドレス3";
            this.chk_mail_3.UseVisualStyleBackColor = true;
            // 
            // chk_mail_2
            // 
            this.chk_mail_2.AutoSize = true;
            this.chk_mail_2.Location = new System.Drawing.Point(19, 66);
            this.chk_mail_2.Name = "chk_mail_2";
            this.chk_mail_2.Size = new System.Drawing.Size(130, 16);
            this.chk_mail_2.TabIndex = 7;
            this.chk_mail_2.Text = "通知先メールアドレス2";
            this.chk_mail_2.UseVisualStyleBackColor = true;
            // 
            // chk_mail_1
            // 
            this.chk_mail_1.AutoSize = true;
            this.chk_mail_1.Location = new System.Drawing.Point(19, 20);
            this.chk_mail_1.Name = "chk_mail_1";
            this.chk_mail_1.Size = new System.Drawing.Size(130, 16);
            this.chk_mail_1.TabIndex = 0;
            this.chk_mail_1.Text = "通知先メールアドレス1";
            this.chk_mail_1.UseVisualStyleBackColor = true;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label36.Location = new System.Drawing.Point(17, 176);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(57, 12);
            this.label36.TabIndex = 21;
            this.label36.Text = "通知方法";
            // 
            // Cmb_MojiCode_3
            // 
            this.Cmb_MojiCode_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_MojiCode_3.FormattingEnabled = true;
            this.Cmb_MojiCode_3.Items.AddRange(new object[] {
            "utf-8",
            "shift_jis",
            "iso-2022-jp"});
            this.Cmb_MojiCode_3.Location = new System.Drawing.Point(416, 130);
            this.Cmb_MojiCode_3.Name = "Cmb_MojiCode_3";
            this.Cmb_MojiCode_3.Size = new System.Drawing.Size(84, 20);
            this.Cmb_MojiCode_3.TabIndex = 18;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label34.Location = new System.Drawing.Point(408, 112);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(62, 12);
            this.label34.TabIndex = 17;
            this.label34.Text = "文字コード3";
            // 
            // Txt_tsuuchisakiMailAddr_3
            // 
            this.Txt_tsuuchisakiMailAddr_3.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_tsuuchisakiMailAddr_3.Location = new System.Drawing.Point(56, 130);
            this.Txt_tsuuchisakiMailAddr_3.MaxLength = 60;
            this.Txt_tsuuchisakiMailAddr_3.Name = "Txt_tsuuchisakiMailAddr_3";
            this.Txt_tsuuchisakiMailAddr_3.Size = new System.Drawing.Size(346, 19);
            this.Txt_tsuuchisakiMailAddr_3.TabIndex = 16;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(36, 112);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(0, 12);
            this.label35.TabIndex = 15;
            // 
            // Cmb_MojiCode_2
            // 
            this.Cmb_MojiCode_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_MojiCode_2.FormattingEnabled = true;
            this.Cmb_MojiCode_2.Items.AddRange(new object[] {
            "utf-8",
            "shift_jis",
            "iso-2022-jp"});
            this.Cmb_MojiCode_2.Location = new System.Drawing.Point(416, 84);
            this.Cmb_MojiCode_2.Name = "Cmb_MojiCode_2";
            this.Cmb_MojiCode_2.Size = new System.Drawing.Size(84, 20);
            this.Cmb_MojiCode_2.TabIndex = 11;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label32.Location = new System.Drawing.Point(408, 66);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(62, 12);
            this.label32.TabIndex = 10;
            this.label32.Text = "文字コード2";
            // 
            // Txt_tsuuchisakiMailAddr_2
            // 
            this.Txt_tsuuchisakiMailAddr_2.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_tsuuchisakiMailAddr_2.Location = new System.Drawing.Point(56, 84);
            this.Txt_tsuuchisakiMailAddr_2.MaxLength = 60;
            this.Txt_tsuuchisakiMailAddr_2.Name = "Txt_tsuuchisakiMailAddr_2";
            this.Txt_tsuuchisakiMailAddr_2.Size = new System.Drawing.Size(346, 19);
            this.Txt_tsuuchisakiMailAddr_2.TabIndex = 9;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(36, 68);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(0, 12);
            this.label33.TabIndex = 8;
            // 
            // Cmb_MojiCode_1
            // 
            this.Cmb_MojiCode_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb_MojiCode_1.FormattingEnabled = true;
            this.Cmb_MojiCode_1.Items.AddRange(new object[] {
            "utf-8",
            "shift_jis",
            "iso-2022-jp"});
            this.Cmb_MojiCode_1.Location = new System.Drawing.Point(416, 38);
            this.Cmb_MojiCode_1.Name = "Cmb_MojiCode_1";
            this.Cmb_MojiCode_1.Size = new System.Drawing.Size(84, 20);
            this.Cmb_MojiCode_1.TabIndex = 4;
            // 
            // Lbl_MojiCode
            // 
            this.Lbl_MojiCode.AutoSize = true;
            this.Lbl_MojiCode.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Lbl_MojiCode.Location = new System.Drawing.Point(408, 20);
            this.Lbl_MojiCode.Name = "Lbl_MojiCode";
            this.Lbl_MojiCode.Size = new System.Drawing.Size(62, 12);
            this.Lbl_MojiCode.TabIndex = 3;
            this.Lbl_MojiCode.Text = "文字コード1";
            // 
            // Txt_tsuuchisakiMailAddr_1
            // 
            this.Txt_tsuuchisakiMailAddr_1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.Txt_tsuuchisakiMailAddr_1.Location = new System.Drawing.Point(56, 38);
            this.Txt_tsuuchisakiMailAddr_1.MaxLength = 60;
            this.Txt_tsuuchisakiMailAddr_1.Name = "Txt_tsuuchisakiMailAddr_1";
            this.Txt_tsuuchisakiMailAddr_1.Size = new System.Drawing.Size(346, 19);
            this.Txt_tsuuchisakiMailAddr_1.TabIndex = 2;
            // 
            // Lbl_TensousakiMailAddr
            // 
            this.Lbl_TensousakiMailAddr.AutoSize = true;
            this.Lbl_TensousakiMailAddr.Location = new System.Drawing.Point(36, 22);
            this.Lbl_TensousakiMailAddr.Name = "Lbl_TensousakiMailAddr";
            this.Lbl_TensousakiMailAddr.Size = new System.Drawing.Size(0, 12);
            this.Lbl_TensousakiMailAddr.TabIndex = 1;
            // 
            // pan_mainte
            // 
            this.pan_mainte.BackColor = System.Drawing.SystemColors.Window;
            this.pan_mainte.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_mainte.Controls.Add(this.btn_tyakureki_convert);
            this.pan_mainte.Location = new System.Drawing.Point(217, 12);
            this.pan_mainte.Name = "pan_mainte";
            this.pan_mainte.Size = new System.Drawing.Size(521, 394);
            this.pan_mainte.TabIndex = 42;
            // 
            // btn_tyakureki_convert
            // 
            this.btn_tyakureki_convert.Location = new System.Drawing.Point(20, 20);
            this.btn_tyakureki_convert.Name = "btn_tyakureki_convert";
            this.btn_tyakureki_convert.Size = new System.Drawing.Size(356, 23);
            this.btn_tyakureki_convert.TabIndex = 1;
            this.btn_tyakureki_convert.Text = "旧着信履歴データ　⇒　新着信履歴データ　　　コンバート";
            this.btn_tyakureki_convert.UseVisualStyleBackColor = true;
            this.btn_tyakureki_convert.Click += new System.EventHandler(this.btn_tyakureki_convert_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // Settei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 461);
            this.Controls.Add(this.pan_mainte);
            this.Controls.Add(this.lst_selector);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_input);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pan_setsuzoku);
            this.Controls.Add(this.pan_status);
            this.Controls.Add(this.pan_tyakushin_tsuchi);
            this.Controls.Add(this.pan_mail_account);
            this.Controls.Add(this.pan_jikyoku);
            this.Controls.Add(this.pan_popup);
            this.Controls.Add(this.pan_tel_kensaku);
            this.Controls.Add(this.pan_mail_fax_tsuuchi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Settei";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ひかりFAX電話CTI　設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Settei_FormClosing);
            this.Load += new System.EventHandler(this.Settei_Load);
            this.Shown += new System.EventHandler(this.Settei_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pan_setsuzoku.ResumeLayout(false);
            this.pan_setsuzoku.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pan_popup.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trb_toumeido)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grp_mini_color.ResumeLayout(false);
            this.grp_mini_color.PerformLayout();
            this.grp_disp_posi2.ResumeLayout(false);
            this.grp_disp_posi2.PerformLayout();
            this.grp_disp_posi1.ResumeLayout(false);
            this.grp_disp_posi1.PerformLayout();
            this.pan_tyakushin_tsuchi.ResumeLayout(false);
            this.pan_tyakushin_tsuchi.PerformLayout();
            this.pan_onsei.ResumeLayout(false);
            this.pan_onsei.PerformLayout();
            this.pan_oto.ResumeLayout(false);
            this.pan_oto.PerformLayout();
            this.pan_status.ResumeLayout(false);
            this.pan_status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ichiran)).EndInit();
            this.pan_mail_account.ResumeLayout(false);
            this.pan_mail_account.PerformLayout();
            this.pan_jikyoku.ResumeLayout(false);
            this.pan_jikyoku.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_gaisen_ichiran)).EndInit();
            this.pan_tel_kensaku.ResumeLayout(false);
            this.pan_tel_kensaku.PerformLayout();
            this.pan_mail_fax_tsuuchi.ResumeLayout(false);
            this.pan_mail_fax_tsuuchi.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pan_mainte.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
