namespace Hikari_Denwa_CTI.FileManagerServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FileManagerServiceReference.IFileManagerServiceLibrary")]
    public interface IFileManagerServiceLibrary {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/GetStream", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/GetStreamResponse")]
        System.IO.Stream GetStream(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/GetStream", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/GetStreamResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetString", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetStringResponse")]
        void SetString(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetString", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetStringResponse")]
        System.Threading.Tasks.Task SetStringAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/Del_File", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/Del_FileResponse")]
        bool Del_File(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/Del_File", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/Del_FileResponse")]
        System.Threading.Tasks.Task<bool> Del_FileAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetStream", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetStreamResponse")]
        string SetStream(System.IO.Stream stream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetStream", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetStreamResponse")]
        System.Threading.Tasks.Task<string> SetStreamAsync(System.IO.Stream stream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/get_fileList", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/get_fileListResponse")]
        string[] get_fileList(string path, string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/get_fileList", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/get_fileListResponse")]
        System.Threading.Tasks.Task<string[]> get_fileListAsync(string path, string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/get_DataTable_from_select_DB", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/get_DataTable_from_select_DBResponse")]
        Hikari_Denwa_CTI.FileManagerServiceReference.Responce_DB get_DataTable_from_select_DB(string sql);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/get_DataTable_from_select_DB", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/get_DataTable_from_select_DBResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.FileManagerServiceReference.Responce_DB> get_DataTable_from_select_DBAsync(string sql);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/exec_nonquery", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/exec_nonqueryResponse")]
        int exec_nonquery(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/exec_nonquery", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/exec_nonqueryResponse")]
        System.Threading.Tasks.Task<int> exec_nonqueryAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/GetItem", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/GetItemResponse")]
        Hikari_Denwa_CTI.FileManagerServiceReference.ItemInfo GetItem();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/GetItem", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/GetItemResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.FileManagerServiceReference.ItemInfo> GetItemAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetItem", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetItemResponse")]
        void SetItem(Hikari_Denwa_CTI.FileManagerServiceReference.ItemInfo item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/SetItem", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/SetItemResponse")]
        System.Threading.Tasks.Task SetItemAsync(Hikari_Denwa_CTI.FileManagerServiceReference.ItemInfo item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/DownloadFile", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/DownloadFileResponse")]
        Hikari_Denwa_CTI.FileManagerServiceReference.RemoteFileInfo DownloadFile(Hikari_Denwa_CTI.FileManagerServiceReference.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/DownloadFile", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/DownloadFileResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.FileManagerServiceReference.RemoteFileInfo> DownloadFileAsync(Hikari_Denwa_CTI.FileManagerServiceReference.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/UploadFile", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/UploadFileResponse")]
        Hikari_Denwa_CTI.FileManagerServiceReference.UploadFileResponse UploadFile(Hikari_Denwa_CTI.FileManagerServiceReference.RemoteFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileManagerServiceLibrary/UploadFile", ReplyAction="http://tempuri.org/IFileManagerServiceLibrary/UploadFileResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.FileManagerServiceReference.UploadFileResponse> UploadFileAsync(Hikari_Denwa_CTI.FileManagerServiceReference.RemoteFileInfo request);
    }
}
