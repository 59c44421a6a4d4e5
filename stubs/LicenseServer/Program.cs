// 代替品: ライセンス登録画面（002 License）が問い合わせるライセンスサーバー。
// どのライセンスキーにも "NG"（認証しない）と答えるだけの HTTP サーバー。キーを受け入れることはない。
// 使い方: LicenseServer.exe [待ち受けURL]（既定 http://127.0.0.1:54230/ 、002 の設定 License_Svr と同じ）
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LicenseServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:54230/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("LicenseServer: " + prefix);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string body;
                using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    body = sr.ReadToEnd();
                }
                Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + body);
                byte[] res = Encoding.UTF8.GetBytes("NG");
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = res.Length;
                ctx.Response.OutputStream.Write(res, 0, res.Length);
                ctx.Response.Close();
            }
        }
    }
}
