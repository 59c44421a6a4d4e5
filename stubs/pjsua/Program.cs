// pjsua-i386-Win32.exe (PJSIP の SIP ユーザーエージェント pjsua) の代わり。
// 002 が起動するときと同じ引数を受け、--local-port の UDP で SIP の INVITE を待ち、着信ごとに同じフォルダの
// Hikari_Denwa_CTI_Popup.exe を 発信者番号・発信者URI・着信先URI の3つの引数で起動する。INVITE には 180 Ringing を返す。
// SIP サーバー (ルーター) は機器なので登録 (REGISTER) はせず、ログに書くだけ。標準入力の "q" で終了する。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace pjsua
{
    static class Program
    {
        static StreamWriter log;
        static UdpClient udp;

        static int Main(string[] args)
        {
            // --name=value の形の引数
            Dictionary<string, string> opt = new Dictionary<string, string>();
            foreach (string a in args)
            {
                int eq = a.IndexOf('=');
                // Only the --name=value form is read here; pjsua's option parser also takes a
                // value as the next argument, and in this stub that next argument is skipped
                // because it does not start with "--".
                if (a.StartsWith("--")) opt[eq > 0 ? a.Substring(2, eq - 2) : a.Substring(2)] = eq > 0 ? a.Substring(eq + 1) : "";
            }

            string logFile;
            if (opt.TryGetValue("log-file", out logFile) && logFile != "")
            {
                // Windows のパス区切り (\) をこの OS の区切りにする
                logFile = logFile.Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFile)));
                log = new StreamWriter(logFile, true, new UTF8Encoding(false));
                log.AutoFlush = true;
            }
            // パスワードはログに書かない
            Log("pjsua (stand-in) " + string.Join(" ", Array.FindAll(args, a => !a.StartsWith("--password="))));

            string id, registrar;
            opt.TryGetValue("id", out id);
            opt.TryGetValue("registrar", out registrar);
            // Unlike pjsua, which sends REGISTER to the --registrar server for the --id account,
            // this stub only writes the account and registrar to the log and registers nothing.
            Log("Account " + id + ": registration to " + registrar + " is not done (the SIP server is a device that is not rebuilt)");

            int port = 5060;
            if (opt.ContainsKey("local-port")) port = int.Parse(opt["local-port"]);
            try
            {
                // ほかのプロセスが使っているポートには入らない (Mono は既定でアドレスの再使用を許すので切る)
                udp = new UdpClient(AddressFamily.InterNetwork);
                udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                udp.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            }
            catch (SocketException ex)
            {
                Log("PJSIP_BIND_ERROR: UDP port " + port + ": " + ex.Message);
                return 1;
            }
            Log("SIP UDP transport started on 0.0.0.0:" + port);

            Thread th = new Thread(Receive);
            th.IsBackground = true;
            th.Start();

            // 標準入力の "q" (または入力の終わり) で終了
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim() == "q") break;
            }
            Log("Shutting down");
            udp.Close();
            if (log != null) log.Close();
            return 0;
        }

        static void Log(string text)
        {
            string s = DateTime.Now.ToString("HH:mm:ss.fff") + " " + text;
            Console.WriteLine(s);
            if (log != null) lock (log) log.WriteLine(s);
        }

        /// <summary>SIP の要求を受けて応答する。新しい Call-ID の INVITE ならポップアップを起動する</summary>
        static void Receive()
        {
            List<string> calls = new List<string>();
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = udp.Receive(ref from); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }

                string msg = Encoding.UTF8.GetString(data);
                // ヘッダー部 (空行まで) だけを見る
                string head = msg.Replace("\r\n", "\n");
                if (head.IndexOf("\n\n") >= 0) head = head.Remove(head.IndexOf("\n\n"));
                string[] lines = head.Split('\n');
                string[] req = lines[0].Split(' ');
                // 応答 (SIP/2.0 ...) と ACK には答えない
                if (req.Length < 3 || req[0] == "SIP/2.0" || req[0] == "ACK") continue;
                Log("RX " + data.Length + " bytes " + lines[0] + " from " + from);

                string fromHdr = Header(lines, "From", "f");
                string toHdr = Header(lines, "To", "t");
                string callId = Header(lines, "Call-ID", "i");

                // 応答: Via, From, To, Call-ID, CSeq をそのまま返す
                StringBuilder res = new StringBuilder();
                res.Append("SIP/2.0 " + (req[0] == "INVITE" ? "180 Ringing" : "200 OK") + "\r\n");
                foreach (string l in lines)
                {
                    string n = l.Split(':')[0].Trim().ToLower();
                    if (n == "via" || n == "v" || n == "from" || n == "f" || n == "to" || n == "t" || n == "call-id" || n == "i" || n == "cseq")
                        res.Append(l + "\r\n");
                }
                res.Append("Content-Length: 0\r\n\r\n");
                byte[] b = Encoding.UTF8.GetBytes(res.ToString());
                udp.Send(b, b.Length, from);

                if (req[0] != "INVITE" || calls.Contains(callId)) continue;
                calls.Add(callId);

                // 発信者番号 = From の URI のユーザー部、発信者URI = <From の URI>、着信先URI = <To の URI>
                string callerUri = Uri(fromHdr);
                string receiverUri = Uri(toHdr);
                string caller = callerUri.Substring(callerUri.IndexOf(':') + 1);
                if (caller.IndexOf('@') >= 0) caller = caller.Remove(caller.IndexOf('@'));
                if (caller.IndexOf(';') >= 0) caller = caller.Remove(caller.IndexOf(';'));
                Log("Incoming call from " + fromHdr + " to " + toHdr);
                StartPopup(caller, "<" + callerUri + ">", "<" + receiverUri + ">");
            }
        }

        /// <summary>ヘッダーの値 (長い名前か短い名前)</summary>
        static string Header(string[] lines, string name, string shortName)
        {
            foreach (string l in lines)
            {
                int c = l.IndexOf(':');
                if (c <= 0) continue;
                string n = l.Substring(0, c).Trim();
                if (n.Equals(name, StringComparison.OrdinalIgnoreCase) || n.Equals(shortName, StringComparison.OrdinalIgnoreCase))
                    return l.Substring(c + 1).Trim();
            }
            return "";
        }

        /// <summary>From/To の値から URI を取り出す: "名前" &lt;sip:x@y&gt;;tag=z → sip:x@y</summary>
        static string Uri(string value)
        {
            int lt = value.IndexOf('<');
            if (lt >= 0) return value.Substring(lt + 1, value.IndexOf('>', lt) - lt - 1);
            int sc = value.IndexOf(';');
            return sc >= 0 ? value.Remove(sc) : value;
        }

        /// <summary>同じフォルダの Hikari_Denwa_CTI_Popup.exe を起動する (Windows 以外は mono で)</summary>
        static void StartPopup(string callerId, string callerUrl, string receiverUrl)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(dir, "Hikari_Denwa_CTI_Popup.exe");
            string args = callerId + " \"" + callerUrl + "\" \"" + receiverUrl + "\"";
            ProcessStartInfo si = Environment.OSVersion.Platform == PlatformID.Win32NT
                ? new ProcessStartInfo(exe, args) : new ProcessStartInfo("mono", "\"" + exe + "\" " + args);
            si.UseShellExecute = false;
            si.WorkingDirectory = dir;
            try
            {
                Process.Start(si);
                Log("Popup started: " + si.FileName + " " + si.Arguments);
            }
            catch (Exception ex)
            {
                Log("Popup start failed: " + exe + ": " + ex.Message);
            }
        }
    }
}
