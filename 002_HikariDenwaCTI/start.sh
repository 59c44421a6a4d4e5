#!/bin/bash
# ひかり電話ＣＴＩ (002, Hikari_Denwa_CTI.exe) の起動コマンド。
# Windows とインストーラーが受け持つ部分をここで行ってから、プログラムのフォルダ (bin/) で起動する。
#   1. Mono のレジストリ (ファイル) に .NET Framework 4.8 と音声合成パッケージ (Speech Platform) の
#      インストール情報を書く (Program.cs の起動チェックが HKLM を読む)。
#      スマートコネクトはインストールされていない扱い (インストールの問い合わせには「いいえ」)。
#   2. 内部データベースのひな形 hd_cti.sdf を %APPDATA%\EVNENIA.JP\ひかり電話ＣＴＩ に置く (無いときだけ)。
#   3. スマートコネクト (Windows サービス) の代わり SmartConnectService.exe と、
#      ライセンスサーバーの代わり LicenseServer.exe を裏で起動する (動いていないときだけ)。
#   4. ペイント (MSPAINT.EXE) の代わりを PATH に入れる。
#   5. 多重起動はプロセス名で判定するので、Windows と同じくプロセス名が Hikari_Denwa_CTI になるよう、
#      その名前の Mono (mono のハードリンク) で起動する。
# 使い方: 002_HikariDenwaCTI/start.sh   (HOME ごとに設定・データベース・レジストリが分かれる)
set -u
root=$(cd "$(dirname "$(readlink -f "$0")")/.." && pwd)
bin="$root/bin"

export MONO_IOMAP=all
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$HOME/.mono/registry}"
export PATH="$root/stubs/MSPAINT:$PATH"

# 1. レジストリ: HKLM のキー (Mono はキーをフォルダ、値を values.xml に持つ。キー名は小文字)
reg_key() {  # reg_key キー 名前 型 値 [名前 型 値 ...]
    local dir="$MONO_REGISTRY_PATH/LocalMachine/$(echo "$1" | tr 'A-Z\\' 'a-z/')"
    shift
    mkdir -p "$dir"
    {
        echo "<values>"
        while [ $# -ge 3 ]; do
            echo "<value name=\"$1\" type=\"$2\">$3</value>"
            shift 3
        done
        echo "</values>"
    } > "$dir/values.xml"
}
uninst='SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall'
uninst32='SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall'
reg_key 'SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full' Release int 528040 Version string 4.8.03761
reg_key "$uninst\\{1D3E8F2A-7C41-4B6E-9A05-3F2C8D7E6B10}" DisplayName string 'Microsoft Server Speech Platform Runtime (x64)' DisplayVersion string 11.0.7400.345
reg_key "$uninst32\\{2A4F9E3B-8D52-4C7F-AB16-4E3D9F8A7C21}" DisplayName string 'Microsoft Server Speech Platform Runtime (x86)' DisplayVersion string 11.0.7400.345
reg_key "$uninst32\\{3B5A0F4C-9E63-4D80-BC27-5F4EA09B8D32}" DisplayName string 'Microsoft Server Speech Text to Speech Voice (ja-JP, Haruka)' DisplayVersion string 11.0.7400.345
reg_key "$uninst32\\{4C6B1A5D-AF74-4E91-CD38-6A5FB1AC9E43}" DisplayName string 'Microsoft Server Speech Recognition Language - TELE (ja-JP)' DisplayVersion string 11.0.7400.345

# 2. 内部データベース
appdata="$HOME/.config/EVNENIA.JP/ひかり電話ＣＴＩ"
mkdir -p "$appdata/Logs"
[ -f "$appdata/hd_cti.sdf" ] || cp "$bin/hd_cti.sdf" "$appdata/hd_cti.sdf"

# 3. スマートコネクトとライセンスサーバー (そのポートで誰も待ち受けていないときだけ起動し、動かしたままにする)
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if ! listening 54215; then
    (cd "$bin" && exec nohup mono SmartConnectService.exe </dev/null >"$appdata/Logs/SmartConnectService.out" 2>&1) &
fi
if [ -f "$bin/LicenseServer.exe" ] && ! listening 54230; then
    (cd "$bin" && exec nohup mono LicenseServer.exe </dev/null >"$appdata/Logs/LicenseServer.out" 2>&1) &
fi

# 5. プロセス名 Hikari_Denwa_CTI の Mono
host="$HOME/.local/lib/hikari_denwa_cti/Hikari_Denwa_CTI"
mono_bin=$(readlink -f "$(command -v mono)")
if ! cmp -s "$host" "$mono_bin"; then
    mkdir -p "$(dirname "$host")"
    ln -f "$mono_bin" "$host" 2>/dev/null || cp -f "$mono_bin" "$host"
fi

cd "$bin" && exec "$host" Hikari_Denwa_CTI.exe "$@"
