// SAPI (Microsoft Speech API) の音声合成 COM の相互運用アセンブリ Interop.SpeechLib の代わり。
// ポップアップが呼ぶメンバー (SpVoice.GetVoices / Voice / Speak / Pause、ISpeechObjectTokens、ISpeechObjectToken、
// SpeechVoiceSpeakFlags) だけを持ち、読み上げは Debian の espeak-ng に渡す。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace SpeechLib
{
    /// <summary>Speak のフラグ</summary>
    [Flags]
    public enum SpeechVoiceSpeakFlags
    {
        SVSFDefault = 0,
        SVSFlagsAsync = 1,          // 読み上げの終わりを待たずに戻る
        SVSFPurgeBeforeSpeak = 2    // 読み上げ中の音声を止めてから読む
    }

    /// <summary>音声トークン (声ひとつ)</summary>
    public interface ISpeechObjectToken
    {
        string GetAttribute(string AttributeName);
    }

    /// <summary>音声トークンの一覧</summary>
    public interface ISpeechObjectTokens
    {
        int Count { get; }
        ISpeechObjectToken Item(int Index);
    }

    class VoiceToken : ISpeechObjectToken
    {
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public string GetAttribute(string AttributeName)
        {
            string value;
            return Attributes.TryGetValue(AttributeName, out value) ? value : "";
        }
    }

    class VoiceTokens : ISpeechObjectTokens
    {
        public List<ISpeechObjectToken> List = new List<ISpeechObjectToken>();

        public int Count { get { return List.Count; } }

        public ISpeechObjectToken Item(int Index) { return List[Index]; }
    }

    /// <summary>音声合成 (espeak-ng を起動して読み上げる)</summary>
    public class SpVoice
    {
        // 既定の声: 製品が前提とする日本語の声に合わせ、espeak-ng の日本語 (ja) を使う
        const string VOICE = "ja";
        const int SIGSTOP = 19;

        [DllImport("libc", SetLastError = true)]
        static extern int kill(int pid, int sig);

        Process speaking;

        /// <summary>読み上げる声 (GetVoices の一つ。null なら既定の声)</summary>
        public ISpeechObjectToken Voice { get; set; }

        /// <summary>espeak-ng の声の一覧 (属性 Name, Language)</summary>
        public ISpeechObjectTokens GetVoices(string RequiredAttributes = "", string OptionalAttributes = "")
        {
            // SAPI returns only voices matching RequiredAttributes, but this stub ignores both
            // filters and lists every voice espeak-ng reports.
            VoiceTokens tokens = new VoiceTokens();
            ProcessStartInfo si = new ProcessStartInfo("espeak-ng", "--voices");
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.StandardOutputEncoding = Encoding.UTF8;
            using (Process p = Process.Start(si))
            {
                // 1行目は見出し: Pty Language Age/Gender VoiceName File Other Languages
                p.StandardOutput.ReadLine();
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null)
                {
                    string[] col = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (col.Length < 4) continue;
                    VoiceToken t = new VoiceToken();
                    // SAPI gives Language as a hex language ID, 411 for Japanese. Here it is the
                    // espeak-ng code, which Speak passes back to -v.
                    t.Attributes["Language"] = col[1];
                    t.Attributes["Name"] = col[3];
                    tokens.List.Add(t);
                }
                p.WaitForExit();
            }
            return tokens;
        }

        /// <summary>Text を読み上げる</summary>
        public int Speak(string Text, SpeechVoiceSpeakFlags Flags = SpeechVoiceSpeakFlags.SVSFDefault)
        {
            if ((Flags & SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak) != 0 && speaking != null)
            {
                // 一時停止中のプロセスも SIGKILL で終わる
                try { if (!speaking.HasExited) speaking.Kill(); } catch (InvalidOperationException) { }
                speaking = null;
            }
            if (string.IsNullOrEmpty(Text)) return 0;

            ProcessStartInfo si = new ProcessStartInfo("espeak-ng", "-v " + (Voice != null ? Voice.GetAttribute("Language") : VOICE));
            si.UseShellExecute = false;
            si.RedirectStandardInput = true;
            speaking = Process.Start(si);
            // 文字列は標準入力から UTF-8 で渡す (引数の引用符の問題を避ける)
            byte[] b = Encoding.UTF8.GetBytes(Text);
            speaking.StandardInput.BaseStream.Write(b, 0, b.Length);
            speaking.StandardInput.Close();

            if ((Flags & SpeechVoiceSpeakFlags.SVSFlagsAsync) == 0) speaking.WaitForExit();
            return 1;
        }

        /// <summary>読み上げを一時停止する (プロセスを SIGSTOP で止める)</summary>
        public void Pause()
        {
            // SAPI pairs Pause with Resume, but this stub has no Resume, so a stopped espeak-ng
            // stays stopped unless a purging Speak kills it.
            if (speaking != null && !speaking.HasExited) kill(speaking.Id, SIGSTOP);
        }
    }
}
