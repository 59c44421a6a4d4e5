-- ひかり電話ＣＴＩ 内部データベース (hd_cti.sdf) の初期状態 (DBバージョン 3.4)
-- ビルド時に sqlite3 でテンプレート hd_cti.sdf を作る (System.Data.SqlServerCe スタブが開く SQLite ファイル)。
-- setting の '01' 行は「初期化状態」: Main.Check_InnerDB_is_Cleared が見る項目は空のまま、
-- 数値として読まれる項目 (ポート、色、透明度、回数など) は既定値の数字を持つ。

CREATE TABLE setting (
    id                      nvarchar(2)     NOT NULL,
    sip_svr_addr            nvarchar(100),
    cmb_dijest_ninsyou      nvarchar(30),
    user_id                 nvarchar(100),
    passwd                  nvarchar(100),
    inner_number            nvarchar(30),
    port                    nvarchar(10),
    top_most                nvarchar(3),
    disp_timer              nvarchar(10),
    tyakushin_dousa         nvarchar(1),
    tou_mess                nvarchar(255),
    mitou_mess1             nvarchar(255),
    mitou_mess2             nvarchar(255),
    wav_file                nvarchar(255),
    tou_saisei_kaisu        nvarchar(10),
    mitou_saisei_kaisu      nvarchar(10),
    USER_NM                 nvarchar(100),
    Mail                    nvarchar(100),
    AccountKbn              nvarchar(1),
    RecvSvr_Addr            nvarchar(100),
    RecvSvr_Port            nvarchar(10),
    SendSvr_Addr            nvarchar(100),
    SendSvr_Port            nvarchar(10),
    RecvSvr_SSL             nvarchar(1),
    SendSvr_SSL             nvarchar(1),
    SMTP_Auth_Houshiki      nvarchar(30),
    AccountNM               nvarchar(100),
    MPasswd                 nvarchar(255),
    SMTP_Auth               nvarchar(1),
    IMAP4_AccountNM         nvarchar(40),
    RecvPoring              smallint,
    RecvPoringFlag          nvarchar(1),
    Tsuuchi1                nvarchar(1),
    Tsuuchi2                nvarchar(1),
    Tsuuchi3                nvarchar(1),
    Tsuuchi_Maddr_1         nvarchar(100),
    Tsuuchi_Maddr_2         nvarchar(100),
    Tsuuchi_Maddr_3         nvarchar(100),
    MojiCode1               nvarchar(30),
    MojiCode2               nvarchar(30),
    MojiCode3               nvarchar(30),
    Mail_Title              nvarchar(255),
    Oshirase                nvarchar(1),
    chk_web_1               nvarchar(1),
    chk_web_2               nvarchar(1),
    chk_web_3               nvarchar(1),
    chk_web_4               nvarchar(1),
    chk_web_5               nvarchar(1),
    site_1                  nvarchar(100),
    site_2                  nvarchar(100),
    site_3                  nvarchar(100),
    site_4                  nvarchar(100),
    site_5                  nvarchar(100),
    url_str_1               nvarchar(255),
    url_str_2               nvarchar(255),
    url_str_3               nvarchar(255),
    url_str_4               nvarchar(255),
    url_str_5               nvarchar(255),
    pc_name                 nvarchar(255),
    ip_addr                 nvarchar(30),
    gw_addr                 nvarchar(30),
    mac_addr                nvarchar(30),
    listen_port             nvarchar(10),
    chk_auto_douki          nvarchar(1),
    cmb_douki_kokyaku       nvarchar(30),
    cmb_douki_tyakushin     nvarchar(30),
    cmb_douki_settei        nvarchar(30),
    txt_smart_connect_port  nvarchar(10),
    chk_prog1               nvarchar(1),
    chk_prog2               nvarchar(1),
    chk_prog3               nvarchar(1),
    chk_prog4               nvarchar(1),
    chk_prog5               nvarchar(1),
    cmb_prog_jikyoku1       nvarchar(30),
    cmb_prog_jikyoku2       nvarchar(30),
    cmb_prog_jikyoku3       nvarchar(30),
    cmb_prog_jikyoku4       nvarchar(30),
    cmb_prog_jikyoku5       nvarchar(30),
    txt_prog_path1          nvarchar(255),
    txt_prog_path2          nvarchar(255),
    txt_prog_path3          nvarchar(255),
    txt_prog_path4          nvarchar(255),
    txt_prog_path5          nvarchar(255),
    chk_brow1               nvarchar(1),
    chk_brow2               nvarchar(1),
    chk_brow3               nvarchar(1),
    chk_brow4               nvarchar(1),
    chk_brow5               nvarchar(1),
    cmb_brow_jikyoku1       nvarchar(30),
    cmb_brow_jikyoku2       nvarchar(30),
    cmb_brow_jikyoku3       nvarchar(30),
    cmb_brow_jikyoku4       nvarchar(30),
    cmb_brow_jikyoku5       nvarchar(30),
    txt_brow_url1           nvarchar(255),
    txt_brow_url2           nvarchar(255),
    txt_brow_url3           nvarchar(255),
    txt_brow_url4           nvarchar(255),
    txt_brow_url5           nvarchar(255),
    popup_disp              nvarchar(1),
    disp_posi_normal        nvarchar(1),
    disp_poji_mini          nvarchar(1),
    popupMini_box_argb      nvarchar(30),
    popupMini_back_argb     nvarchar(30),
    chk_popup               nvarchar(1),
    chk_tyakushin           nvarchar(1),
    chk_telno_kensaku       nvarchar(1),
    chk_mail_account        nvarchar(1),
    chk_tyakushin_mail      nvarchar(1),
    chk_mail_tsuuchi_houhou nvarchar(1),
    trb_toumeido            smallint,
    chk_no_disp_on_fax      nvarchar(1),
    Toast_Title             nvarchar(255),
    Toast_tuuchi            nvarchar(1),
    CONSTRAINT pk_setting PRIMARY KEY (id)
);

INSERT INTO setting (
    id, port, top_most, tyakushin_dousa, tou_saisei_kaisu, mitou_saisei_kaisu,
    RecvSvr_Port, SendSvr_Addr, SendSvr_Port, RecvSvr_SSL, SendSvr_SSL, SMTP_Auth, RecvPoring, RecvPoringFlag,
    Tsuuchi2, Tsuuchi3, MojiCode2, MojiCode3, Oshirase, chk_web_2, chk_web_3, chk_web_4, chk_web_5,
    listen_port, popup_disp, disp_posi_normal, disp_poji_mini,
    popupMini_box_argb, popupMini_back_argb, chk_mail_tsuuchi_houhou, trb_toumeido,
    chk_no_disp_on_fax, Toast_Title, Toast_tuuchi
) VALUES (
    '01', '5060', 'OFF', '0', '1', '1',
    '110', 'localhost', '25', '0', '0', '0', 5, '0',
    '0', '0', 'iso-2022-jp', 'iso-2022-jp', '0', '0', '0', '0', '0',
    '3000', '1', '0', '2',
    '-64', '-986896', '1', 100,
    '1', 'ひかり電話ＣＴＩ　着信通知', '1'
);

-- 顧客マスタ (rowver: 行の挿入・更新のたびに大きくなる版数。トリガーで保つ)
CREATE TABLE m_kokyaku (
    id              numeric(10,0)   NOT NULL,
    name            nvarchar(100),
    name_kana       nvarchar(100),
    s_date          nvarchar(8),
    sex             nvarchar(1),
    corp_name       nvarchar(100),
    corp_name_kana  nvarchar(100),
    busyo           nvarchar(100),
    yakusyoku       nvarchar(100),
    renrakusaki     nvarchar(100),
    renraku_houhou  nvarchar(100),
    biko            nvarchar(4000),
    yubin_no        nvarchar(10),
    jyusho1         nvarchar(255),
    jyusho2         nvarchar(255),
    tel1            nvarchar(20),
    tel2            nvarchar(20),
    tel3            nvarchar(20),
    fax             nvarchar(20),
    mobile          nvarchar(20),
    ip_tel          nvarchar(20),
    email           nvarchar(100),
    url             nvarchar(255),
    pict_file       nvarchar(255),
    tegakimemo1     nvarchar(255),
    tegakimemo2     nvarchar(255),
    tegakimemo3     nvarchar(255),
    gazoutemp1      nvarchar(255),
    gazoutemp2      nvarchar(255),
    gazoutemp3      nvarchar(255),
    rowver          rowversion,
    rownum          varbinary(8),
    pdf1            nvarchar(255),
    pdf2            nvarchar(255),
    pdf3            nvarchar(255),
    CONSTRAINT pk_m_kokyaku PRIMARY KEY (id)
);
CREATE TRIGGER m_kokyaku_rowver_ins AFTER INSERT ON m_kokyaku BEGIN UPDATE m_kokyaku SET rowver = (SELECT IFNULL(MAX(rowver), 0) + 1 FROM m_kokyaku) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER m_kokyaku_rowver_upd AFTER UPDATE ON m_kokyaku BEGIN UPDATE m_kokyaku SET rowver = (SELECT IFNULL(MAX(rowver), 0) + 1 FROM m_kokyaku) WHERE rowid = NEW.rowid; END;

-- 対応履歴
CREATE TABLE taiou_rireki (
    id          numeric(10,0)   NOT NULL,
    taiou_bi    nvarchar(100)   NOT NULL,
    kenmei      nvarchar(100),
    naiyou      nvarchar(4000),
    status      nvarchar(100),
    rowver      rowversion,
    rownum      varbinary(8),
    CONSTRAINT pk_taiou_rireki PRIMARY KEY (id, taiou_bi)
);
CREATE TRIGGER taiou_rireki_rowver_ins AFTER INSERT ON taiou_rireki BEGIN UPDATE taiou_rireki SET rowver = (SELECT IFNULL(MAX(rowver), 0) + 1 FROM taiou_rireki) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER taiou_rireki_rowver_upd AFTER UPDATE ON taiou_rireki BEGIN UPDATE taiou_rireki SET rowver = (SELECT IFNULL(MAX(rowver), 0) + 1 FROM taiou_rireki) WHERE rowid = NEW.rowid; END;

-- 着信履歴
CREATE TABLE tyakushin_rireki (
    taiou_bi        nvarchar(100)   NOT NULL,
    tel_no          nvarchar(100),
    jikyoku_tel_no  nvarchar(100),
    youto           nvarchar(100),
    id              numeric(10,0)
);

-- メール履歴
CREATE TABLE mail_rireki (
    id          nvarchar(10)    NOT NULL,
    mail_bi     nvarchar(100)   NOT NULL,
    kbn         nvarchar(1),
    kenmei      nvarchar(100),
    uid         nvarchar(100),
    SX_MailAddr nvarchar(60),
    RX_MailAddr nvarchar(60),
    mail_box    nvarchar(100),
    CONSTRAINT pk_mail_rireki PRIMARY KEY (id, mail_bi)
);

-- ステータスマスタ
CREATE TABLE m_status (
    id      numeric(10,0)   NOT NULL,
    status  nvarchar(100),
    CONSTRAINT pk_m_status PRIMARY KEY (id)
);

-- 外線マスタ
CREATE TABLE m_gaisen (
    id          numeric(10,0)   NOT NULL,
    gaisen_tel  nvarchar(30),
    daihyou_tel nvarchar(30),
    youto       nvarchar(100),
    CONSTRAINT pk_m_gaisen PRIMARY KEY (id)
);

-- 送信文書 (着信通知メール)。日付は文字列のまま読まれるので nvarchar
CREATE TABLE M_SOUSHIN_BUNSHO (
    BUNSHO_ID   nvarchar(2)     NOT NULL,
    Kenmei      nvarchar(4000),
    Honbun      nvarchar(4000),
    Ins_Date    nvarchar(30),
    Upd_Date    nvarchar(30),
    Send_Mode   nvarchar(1),
    CONSTRAINT pk_M_SOUSHIN_BUNSHO PRIMARY KEY (BUNSHO_ID)
);
INSERT INTO M_SOUSHIN_BUNSHO (BUNSHO_ID, Kenmei, Honbun, Ins_Date, Upd_Date, Send_Mode) VALUES (
    '01', 'ひかり電話ＣＴＩ　着信通知メール',
    '★ひかり電話ＣＴＩ　着信通知★' || char(13, 10) || char(13, 10) ||
    '着信日時：{{着信日時}}' || char(13, 10) || char(13, 10) ||
    '電話番号：{{電話番号}}' || char(13, 10) ||
    '顧客ID  ：{{顧客ID}}' || char(13, 10) ||
    '会社名  ：{{会社名}}' || char(13, 10) ||
    '担当者名：{{担当者名}}' || char(13, 10) || char(13, 10) ||
    '自局番号：{{自局番号}}' || char(13, 10) ||
    '種別　　：{{種別}}' || char(13, 10) || char(13, 10) ||
    '電話番号検索サイト：' || char(13, 10) ||
    '{{電話番号検索サイトのリンク}}',
    '2016-11-23 00:00:00.000', '2016-11-23 00:00:00.000', '0');

-- 送信文書 (トースト通知)
CREATE TABLE M_SOUSHIN_BUNSHO_TOAST (
    BUNSHO_ID   nvarchar(2)     NOT NULL,
    Kenmei      nvarchar(4000),
    Honbun      nvarchar(4000),
    Ins_Date    nvarchar(30),
    Upd_Date    nvarchar(30),
    Send_Mode   nvarchar(1),
    byou        numeric(18,0),
    CONSTRAINT pk_M_SOUSHIN_BUNSHO_TOAST PRIMARY KEY (BUNSHO_ID)
);
INSERT INTO M_SOUSHIN_BUNSHO_TOAST (BUNSHO_ID, Kenmei, Honbun, Ins_Date, Upd_Date, Send_Mode, byou) VALUES (
    '01', '★ひかりFAX電話CTI　着信通知★',
    ' 電話番号：{{電話番号}}' || char(13, 10) ||
    ' 会社名  ：{{会社名}}' || char(13, 10) ||
    ' 担当者名：{{担当者名}}',
    '2016-11-23 00:00:00.000', '2017-06-21 00:00:00.000', '0', 30);

-- DBバージョン
CREATE TABLE M_DB_VER (
    ID      nvarchar(2)     NOT NULL,
    VERSION nvarchar(30),
    CONSTRAINT pk_M_DB_VER PRIMARY KEY (ID)
);
INSERT INTO M_DB_VER (ID, VERSION) VALUES ('01', '3.4');
