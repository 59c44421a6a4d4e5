#!/bin/bash
# ひかり電話ＣＴＩポップアップ (003, Hikari_Denwa_CTI_Popup.exe) を単独で起動するコマンド。
# ふだんは SIP 子プロセス (pjsua) が着信のたびに起動する。引数は発信者ID、発信者URI、着信先ID/URI (1～4 個)。
#   1. 内部データベースのひな形 hd_cti.sdf を %APPDATA%\EVNENIA.JP\ひかり電話ＣＴＩ に置く (無いときだけ、インストーラーの代わり)。
#   2. ペイント (MSPAINT.EXE) の代わりを PATH に入れる。
# 例: 003_HikariDenwaCTIPopup/start.sh 0312345678 "<sip:0312345678@ntt.example>" "<tel:0501234567;phone-context=ntt.example>"
set -u
root=$(cd "$(dirname "$(readlink -f "$0")")/.." && pwd)
appdata="$HOME/.config/EVNENIA.JP/ひかり電話ＣＴＩ"
mkdir -p "$appdata"
[ -f "$appdata/hd_cti.sdf" ] || cp "$root/bin/hd_cti.sdf" "$appdata/hd_cti.sdf"
export MONO_IOMAP=all
export PATH="$root/stubs/MSPAINT:$PATH"
cd "$root/bin" && exec mono Hikari_Denwa_CTI_Popup.exe "$@"
