#!/bin/bash
# ひかり電話ＣＴＩポップアップ (003, Hikari_Denwa_CTI_Popup.exe) を単独で起動するコマンド。
# ふだんは SIP 子プロセス (pjsua) が着信のたびに起動する。引数は発信者ID、発信者URI、着信先ID/URI (1～4 個)。
#   1. 内部データベースのひな形 hd_cti.sdf を %APPDATA%\EVNENIA.JP\ひかり電話ＣＴＩ に置く (無いときだけ、インストーラーの代わり)。
#   2. ドキュメントの Hikari Denwa CTI フォルダ (顔写真・手書きメモ・画像・PDF・メール) を作る (002 が起動時に作るものと同じ)。
#   3. ペイント (MSPAINT.EXE) の代わりを PATH に入れる。
# 例: 003_HikariDenwaCTIPopup/start.sh 0312345678 "<sip:0312345678@ntt.example>" "<tel:0501234567;phone-context=ntt.example>"
set -u
root=$(cd "$(dirname "$(readlink -f "$0")")/.." && pwd)
appdata="$HOME/.config/EVNENIA.JP/ひかり電話ＣＴＩ"
mkdir -p "$appdata"
[ -f "$appdata/hd_cti.sdf" ] || cp "$root/bin/hd_cti.sdf" "$appdata/hd_cti.sdf"
docs="$HOME/Hikari Denwa CTI"
mkdir -p "$docs"/{picture,tegaki,gazoutemp,db_backup,pdf} "$docs"/mail/{INBOX,INBOX.Sent,"INBOX.Sent Items",INBOX_Sent,"INBOX_Sent Items",Sent,"Sent Items"}
export MONO_IOMAP=all
export PATH="$root/stubs/MSPAINT:$PATH"
cd "$root/bin" && exec mono Hikari_Denwa_CTI_Popup.exe "$@"
