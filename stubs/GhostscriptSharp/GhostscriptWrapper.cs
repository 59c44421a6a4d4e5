// GhostscriptSharp (Ghostscript の DLL を呼ぶ .NET ラッパー) の代わり。
// ポップアップが呼ぶ GhostscriptWrapper.GeneratePageThumb だけを持ち、Debian の gs コマンドで PDF のページを JPEG にする。
using System;
using System.Diagnostics;
using System.IO;

namespace GhostscriptSharp
{
    public class GhostscriptWrapper
    {
        /// <summary>
        /// inputPath (PDF) の page ページ目を解像度 dpiX x dpiY で outputPath (JPEG) に出力する。
        /// width, height が 0 のときはページの大きさのまま、指定があればその大きさに収める。
        /// 相対パスはカレントディレクトリから解決する。
        /// </summary>
        public static void GeneratePageThumb(string inputPath, string outputPath, int page, int dpiX, int dpiY, int width = 0, int height = 0)
        {
            string args = "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=jpeg" +
                " -dFirstPage=" + page + " -dLastPage=" + page +
                " -r" + dpiX + "x" + dpiY;
            if (width > 0 && height > 0) args += " -g" + width + "x" + height + " -dPDFFitPage";
            args += " \"-sOutputFile=" + Path.GetFullPath(outputPath) + "\" \"" + Path.GetFullPath(inputPath) + "\"";

            ProcessStartInfo si = new ProcessStartInfo("gs", args);
            si.UseShellExecute = false;
            si.RedirectStandardError = true;
            using (Process p = Process.Start(si))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception("Ghostscript: " + inputPath + " の変換に失敗しました。" + err);
            }
        }
    }
}
