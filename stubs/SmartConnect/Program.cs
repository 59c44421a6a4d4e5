// スタンドイン: 「ひかり電話ＣＴＩスマートコネクト」(SmartConnect の Windows サービス) の代わり。
// http://<ホスト>:<ポート>/nsFileManagerServiceLibrary.FileManagerServiceLibrary で待ち受ける WCF ホスト
// (BasicHttpBinding, TransferMode.Streamed) で、プログラムが呼ぶ SetItem / GetItem / GetStream だけを持つ。
// 使い方: SmartConnectService.exe [ポート (既定 54215)] [ホスト (既定 localhost)]
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;

namespace nsFileManagerServiceLibrary
{
    //サーバーのユーザー情報（ひかり電話ＣＴＩが５秒ごとに SetItem で送る）
    [DataContract]
    public class ItemInfo
    {
        [DataMember] public string UserName;
        [DataMember] public string MyDocument;
        [DataMember] public string AppData;
        [DataMember] public string MachineName;
    }

    [ServiceContract]
    public interface IFileManagerServiceLibrary
    {
        [OperationContract]
        Stream GetStream(string filePath);

        [OperationContract]
        ItemInfo GetItem();

        [OperationContract]
        void SetItem(ItemInfo item);
    }

    public class FileManagerServiceLibrary : IFileManagerServiceLibrary
    {
        static ItemInfo item_info = null;

        //ファイルをストリームで返す
        public Stream GetStream(string filePath)
        {
            return File.OpenRead(filePath);
        }

        //最後に SetItem されたユーザー情報を返す
        public ItemInfo GetItem()
        {
            return item_info;
        }

        public void SetItem(ItemInfo item)
        {
            item_info = item;
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "54215";
            string host = args.Length > 1 ? args[1] : "localhost";

            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.TransferMode = TransferMode.Streamed;

            ServiceHost sh = new ServiceHost(typeof(FileManagerServiceLibrary));
            sh.AddServiceEndpoint(typeof(IFileManagerServiceLibrary), binding,
                "http://" + host + ":" + port + "/nsFileManagerServiceLibrary.FileManagerServiceLibrary");
            sh.Open();
            Console.WriteLine("SmartConnect サービスを開始しました。(" + host + ":" + port + ")");

            //Windows サービスと同じく、止められるまで動き続ける
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
