using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Net.Sockets;
using Newtonsoft.Json;

namespace Hikari_Denwa_CTI
{
    //クライアント一覧の更新（Mainのスレッドで実行する）
    public delegate void dlgsetList(ClientHandler cl);
    //受信文字の処理（Mainのスレッドで実行する）
    public delegate void dlgsetText(ClientHandler cl, string text);

    /// <summary>
    /// CTIサーバーに接続したクライアント１台分の送受信。
    /// 受信した文字（Shift-JIS）はMainのスレッドで処理する。
    ///   [SQL_QUERY]SELECT文            → 結果をJSON（テーブル名「データ」）で返信
    ///   [CHK_CTI_FOLDER] / [CHK_CTI_FOLDER_ALL] → ドキュメントのHikari Denwa CTIフォルダのファイル一覧をJSONで返信
    ///   それ以外                        → Main.WriteReadText（着信報告の中継）
    /// 返信はMain.WriteText_and_Sendが末尾に"\r\n"を付けて送る。切断されたらMain.deleteClientを呼ぶ。
    /// </summary>
    public class ClientHandler
    {
        private Socket sock;
        private Main frm;
        private byte[] buf = new byte[8192];

        //クライアントのハンドル（クライアント選択リストの表示に使う）
        public IntPtr ClientHandle { get; private set; }

        public ClientHandler(Socket s, Main m)
        {
            sock = s;
            frm = m;
            ClientHandle = s.Handle;
        }

        //受信開始
        public void StartRead()
        {
            try
            {
                sock.BeginReceive(buf, 0, buf.Length, SocketFlags.None, new AsyncCallback(ReadCallback), null);
            }
            catch (Exception)
            {
                Disconnect();
            }
        }

        //送信
        public void WriteString(byte[] send)
        {
            sock.Send(send);
        }

        private void ReadCallback(IAsyncResult ar)
        {
            int len = 0;
            try
            {
                len = sock.EndReceive(ar);
            }
            catch (Exception)
            {
                len = 0;
            }

            //切断された
            if (len <= 0)
            {
                Disconnect();
                return;
            }

            string text = frm.ecSjis.GetString(buf, 0, len).TrimEnd('\r', '\n', '\0');
            try
            {
                frm.BeginInvoke(new dlgsetText(ReadText), new object[] { this, text });
            }
            catch (Exception)
            {
                //Mainが閉じられた後
                return;
            }

            StartRead();
        }

        private void Disconnect()
        {
            try
            {
                sock.Close();
                frm.BeginInvoke(new dlgsetList(frm.deleteClient), new object[] { this });
            }
            catch (Exception)
            {
            }
        }

        //受信文字の処理（Mainのスレッド）
        private void ReadText(ClientHandler cl, string text)
        {
            try
            {
                if (text.StartsWith("[SQL_QUERY]"))
                {
                    frm.WriteText_and_Send(cl, sql_query(text.Substring("[SQL_QUERY]".Length)));
                }
                else if (text.StartsWith("[CHK_CTI_FOLDER"))
                {
                    frm.WriteText_and_Send(cl, get_File_Ichiran(text));
                }
                else
                {
                    frm.WriteReadText(cl, text);
                }
            }
            catch (Exception ex)
            {
                frm.WriteLog("エラー：" + ex.Message);
            }
        }

        /// <summary>
        /// 内部データベースにSELECT文を実行し、結果をJSONで返す。
        /// 失敗したときは空のテーブル「データ」を返す。
        /// </summary>
        private string sql_query(string sql)
        {
            DataSet ds = new DataSet();
            SqlCeConnection cn = null;

            try
            {
                cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
                cn.Open();

                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }
                ds.Tables[0].TableName = "データ";
            }
            catch (Exception ex)
            {
                frm.WriteLog("エラー：" + ex.Message);
                ds = new DataSet();
                ds.Tables.Add(new DataTable("データ"));
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                }
            }

            return JsonConvert.SerializeObject(ds);
        }

        /// <summary>
        /// 稼働中の内部データベースをdb_backupにコピーしてから、
        /// ドキュメントのHikari Denwa CTIフォルダのファイル一覧（WCF_Connect.get_File_Ichiran）をJSONで返す。
        /// 失敗したときは空のテーブル「データ」を返す。
        /// </summary>
        private string get_File_Ichiran(string text)
        {
            string cti_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Hikari Denwa CTI";
            string db_file = Properties.Settings.Default.App_Data.Replace("Data Source=", "");
            if (File.Exists(db_file))
            {
                File.Copy(db_file, cti_folder + @"\db_backup\hd_cti.sdf", true);
            }

            DataTable dt = WCF_Connect.get_File_Ichiran(cti_folder, text);
            if (dt == null)
            {
                dt = new DataTable("データ");
                new DataSet().Tables.Add(dt);
            }

            return JsonConvert.SerializeObject(dt.DataSet);
        }
    }
}
