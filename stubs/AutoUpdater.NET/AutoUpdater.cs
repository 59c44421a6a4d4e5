// AutoUpdater.NET (更新情報の XML を読んでプログラムの更新を案内するライブラリ) の代わり。
// 002 が呼ぶ AutoUpdater.Start(url) だけを持つ: XML を取得し、<version> が実行中のプログラムより新しければ
// 更新するか尋ねて <url> をシェルで開く。サーバーにつながらないときは何も表示しない。
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        /// <summary>appCast (更新情報の XML の URL) を裏で確認する</summary>
        public static void Start(string appCast)
        {
            Assembly entry = Assembly.GetEntryAssembly();
            Version installed = entry != null ? entry.GetName().Version : new Version(0, 0);
            // 問い合わせは呼んだスレッド (画面) に戻して行う
            SynchronizationContext ui = SynchronizationContext.Current;

            Thread th = new Thread(() =>
            {
                XDocument doc;
                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        wc.Encoding = Encoding.UTF8;
                        doc = XDocument.Parse(wc.DownloadString(appCast));
                    }
                }
                catch (Exception)
                {
                    // サーバーにつながらない・XML が読めないときは何も表示しない
                    return;
                }
                XElement ver = doc.Descendants("version").FirstOrDefault();
                XElement url = doc.Descendants("url").FirstOrDefault();
                Version latest;
                if (ver == null || url == null || !Version.TryParse(ver.Value.Trim(), out latest) || latest <= installed) return;

                // The real AutoUpdater.NET shows its own update dialog and then downloads and runs
                // the file named by <url>. This stub asks in a plain message box and only hands
                // the address to the shell.
                SendOrPostCallback ask = state =>
                {
                    if (MessageBox.Show("新しいバージョン " + latest + " があります。(現在のバージョン " + installed + ")\r\n今すぐ更新しますか？",
                            "更新のお知らせ", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Windows はシェルで開く。Mono の Process.Start は URL を開けないので xdg-open に渡す
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT) Process.Start(url.Value.Trim());
                        else Process.Start("xdg-open", "\"" + url.Value.Trim() + "\"");
                    }
                };
                if (ui != null) ui.Post(ask, null); else ask(null);
            });
            th.IsBackground = true;
            th.Start();
        }
    }
}
