namespace Hikari_Denwa_CTI.SmartConnectServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SmartConnectServiceReference.ISmartConnectService_FAXLibrary")]
    public interface ISmartConnectService_FAXLibrary {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/GetStream", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/GetStreamResponse")]
        System.IO.Stream GetStream(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/GetStream", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/GetStreamResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetStreamAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetString", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStringResponse")]
        void SetString(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetString", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStringResponse")]
        System.Threading.Tasks.Task SetStringAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/Del_File", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/Del_FileResponse")]
        bool Del_File(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/Del_File", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/Del_FileResponse")]
        System.Threading.Tasks.Task<bool> Del_FileAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStream", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStreamResponse")]
        string SetStream(System.IO.Stream stream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStream", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetStreamResponse")]
        System.Threading.Tasks.Task<string> SetStreamAsync(System.IO.Stream stream);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/get_fileList", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/get_fileListResponse")]
        string[] get_fileList(string path, string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/get_fileList", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/get_fileListResponse")]
        System.Threading.Tasks.Task<string[]> get_fileListAsync(string path, string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/get_DataTable_from_select_DB", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/get_DataTable_from_select_DBRespon" +
            "se")]
        Hikari_Denwa_CTI.SmartConnectServiceReference.Responce_DB get_DataTable_from_select_DB(string sql);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/get_DataTable_from_select_DB", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/get_DataTable_from_select_DBRespon" +
            "se")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.SmartConnectServiceReference.Responce_DB> get_DataTable_from_select_DBAsync(string sql);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/exec_nonquery", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/exec_nonqueryResponse")]
        int exec_nonquery(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/exec_nonquery", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/exec_nonqueryResponse")]
        System.Threading.Tasks.Task<int> exec_nonqueryAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/GetItem", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/GetItemResponse")]
        Hikari_Denwa_CTI.SmartConnectServiceReference.ItemInfo GetItem();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/GetItem", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/GetItemResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.SmartConnectServiceReference.ItemInfo> GetItemAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetItem", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetItemResponse")]
        void SetItem(Hikari_Denwa_CTI.SmartConnectServiceReference.ItemInfo item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/SetItem", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/SetItemResponse")]
        System.Threading.Tasks.Task SetItemAsync(Hikari_Denwa_CTI.SmartConnectServiceReference.ItemInfo item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/DownloadFile", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/DownloadFileResponse")]
        Hikari_Denwa_CTI.SmartConnectServiceReference.RemoteFileInfo DownloadFile(Hikari_Denwa_CTI.SmartConnectServiceReference.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/DownloadFile", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/DownloadFileResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.SmartConnectServiceReference.RemoteFileInfo> DownloadFileAsync(Hikari_Denwa_CTI.SmartConnectServiceReference.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/UploadFile", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/UploadFileResponse")]
        Hikari_Denwa_CTI.SmartConnectServiceReference.UploadFileResponse UploadFile(Hikari_Denwa_CTI.SmartConnectServiceReference.RemoteFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmartConnectService_FAXLibrary/UploadFile", ReplyAction="http://tempuri.org/ISmartConnectService_FAXLibrary/UploadFileResponse")]
        System.Threading.Tasks.Task<Hikari_Denwa_CTI.SmartConnectServiceReference.UploadFileResponse> UploadFileAsync(Hikari_Denwa_CTI.SmartConnectServiceReference.RemoteFileInfo request);
    }
}
