// The client of the update web service "Sidekick Service 2.1" as the WSE 3 web reference generates it
// (the synchronous methods that LocalDBUpdater and FileTransfer call). Its URL comes from the settings.
namespace Sytavio.ClientDbUpdater.localhost {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsewsdl3", "3.0.5305.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Sidekick Service 2.1Soap", Namespace="https://sidekick.example")]
    public partial class SidekickService21Wse : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        /// <remarks/>
        public SidekickService21Wse() {
            this.Url = global::Sytavio.ClientDbUpdater.Properties.Settings.Default.Sytavio_ClientUpdater_SidekickService_Sidekick_x0020_Service_x0020_2_1;
        }

        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/Ping", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Ping() {
            this.Invoke("Ping", new object[0]);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/PingWithSystemInfo", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PingWithSystemInfo(string applicationName, string applicationVersion, string operatingSystem) {
            this.Invoke("PingWithSystemInfo", new object[] {
                        applicationName, applicationVersion, operatingSystem});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetUserSettings", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserSettings GetUserSettings() {
            object[] results = this.Invoke("GetUserSettings", new object[0]);
            return ((UserSettings)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetMaxRequestLength", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetMaxRequestLength() {
            object[] results = this.Invoke("GetMaxRequestLength", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/InitializeFullUpdateEx", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitializeFullUpdateEx(string applicationName) {
            object[] results = this.Invoke("InitializeFullUpdateEx", new object[] {
                        applicationName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateFileList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FullUpdateZipFile[] GetFullUpdateFileList(string guid) {
            object[] results = this.Invoke("GetFullUpdateFileList", new object[] {
                        guid});
            return ((FullUpdateZipFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateTableList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SidekickTable[] GetFullUpdateTableList(string guid) {
            object[] results = this.Invoke("GetFullUpdateTableList", new object[] {
                        guid});
            return ((SidekickTable[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateUrl", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFullUpdateUrl(string guid) {
            object[] results = this.Invoke("GetFullUpdateUrl", new object[] {
                        guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetFullUpdateFile(string fileName, string guid) {
            object[] results = this.Invoke("GetFullUpdateFile", new object[] {
                        fileName, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateFileSize", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetFullUpdateFileSize(string fileName, string guid) {
            object[] results = this.Invoke("GetFullUpdateFileSize", new object[] {
                        fileName, guid});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateFileChunk", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetFullUpdateFileChunk(string fileName, long offset, int bufferSize, string guid) {
            object[] results = this.Invoke("GetFullUpdateFileChunk", new object[] {
                        fileName, offset, bufferSize, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetFullUpdateFileHash", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFullUpdateFileHash(string fileName, string guid) {
            object[] results = this.Invoke("GetFullUpdateFileHash", new object[] {
                        fileName, guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/FinalizeFullUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime FinalizeFullUpdate(string guid) {
            object[] results = this.Invoke("FinalizeFullUpdate", new object[] {
                        guid});
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/ReportAbortFullUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReportAbortFullUpdate(string guid) {
            this.Invoke("ReportAbortFullUpdate", new object[] {
                        guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/InitializeIncrementalUpdateEx", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitializeIncrementalUpdateEx(string applicationName, System.DateTime lastUpdateDate) {
            object[] results = this.Invoke("InitializeIncrementalUpdateEx", new object[] {
                        applicationName, lastUpdateDate});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateTableList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SidekickTable[] GetIncrementalUpdateTableList(string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateTableList", new object[] {
                        guid});
            return ((SidekickTable[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/CreateIncrementalUpdateFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreateIncrementalUpdateFile(string tableName, string guid) {
            this.Invoke("CreateIncrementalUpdateFile", new object[] {
                        tableName, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateFileList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IncrementalUpdateZipFile[] GetIncrementalUpdateFileList(string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateFileList", new object[] {
                        guid});
            return ((IncrementalUpdateZipFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetIncrementalUpdateFile(string fileName, string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateFile", new object[] {
                        fileName, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateFileSize", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetIncrementalUpdateFileSize(string fileName, string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateFileSize", new object[] {
                        fileName, guid});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateFileChunk", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetIncrementalUpdateFileChunk(string fileName, long offset, int bufferSize, string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateFileChunk", new object[] {
                        fileName, offset, bufferSize, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetIncrementalUpdateFileHash", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetIncrementalUpdateFileHash(string fileName, string guid) {
            object[] results = this.Invoke("GetIncrementalUpdateFileHash", new object[] {
                        fileName, guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetDeletedRecords", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetDeletedRecords(string tableName, string tableKeys, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] zipData, string guid) {
            object[] results = this.Invoke("GetDeletedRecords", new object[] {
                        tableName, tableKeys, zipData, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/FinalizeIncrementalUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime FinalizeIncrementalUpdate(string guid) {
            object[] results = this.Invoke("FinalizeIncrementalUpdate", new object[] {
                        guid});
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/ReportAbortIncrementalUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReportAbortIncrementalUpdate(string guid) {
            this.Invoke("ReportAbortIncrementalUpdate", new object[] {
                        guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/InitializePNCUpdateEx", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitializePNCUpdateEx(string applicationName, string pncList) {
            object[] results = this.Invoke("InitializePNCUpdateEx", new object[] {
                        applicationName, pncList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateTableList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SidekickTable[] GetPNCUpdateTableList(string guid) {
            object[] results = this.Invoke("GetPNCUpdateTableList", new object[] {
                        guid});
            return ((SidekickTable[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/CreatePNCUpdateFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CreatePNCUpdateFile(string tableName, string guid) {
            this.Invoke("CreatePNCUpdateFile", new object[] {
                        tableName, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateFileList", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IncrementalUpdateZipFile[] GetPNCUpdateFileList(string guid) {
            object[] results = this.Invoke("GetPNCUpdateFileList", new object[] {
                        guid});
            return ((IncrementalUpdateZipFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPNCUpdateFile(string fileName, string guid) {
            object[] results = this.Invoke("GetPNCUpdateFile", new object[] {
                        fileName, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateFileSize", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetPNCUpdateFileSize(string fileName, string guid) {
            object[] results = this.Invoke("GetPNCUpdateFileSize", new object[] {
                        fileName, guid});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateFileChunk", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetPNCUpdateFileChunk(string fileName, long offset, int bufferSize, string guid) {
            object[] results = this.Invoke("GetPNCUpdateFileChunk", new object[] {
                        fileName, offset, bufferSize, guid});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetPNCUpdateFileHash", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPNCUpdateFileHash(string fileName, string guid) {
            object[] results = this.Invoke("GetPNCUpdateFileHash", new object[] {
                        fileName, guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/FinalizePNCUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime FinalizePNCUpdate(string guid) {
            object[] results = this.Invoke("FinalizePNCUpdate", new object[] {
                        guid});
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/ReportAbortPNCUpdate", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ReportAbortPNCUpdate(string guid) {
            this.Invoke("ReportAbortPNCUpdate", new object[] {
                        guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/InitializeUploadLogEx", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitializeUploadLogEx(string applicationName) {
            object[] results = this.Invoke("InitializeUploadLogEx", new object[] {
                        applicationName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/UploadDiagnosticLogFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadDiagnosticLogFile(string fileName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, string guid) {
            this.Invoke("UploadDiagnosticLogFile", new object[] {
                        fileName, buffer, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/UploadDiagnosticLogFileChunk", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadDiagnosticLogFileChunk(string fileName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, long offset, string guid) {
            this.Invoke("UploadDiagnosticLogFileChunk", new object[] {
                        fileName, buffer, offset, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetDiagnosticLogFileHash", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDiagnosticLogFileHash(string fileName, string guid) {
            object[] results = this.Invoke("GetDiagnosticLogFileHash", new object[] {
                        fileName, guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/ImportDiagnosticLogFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ImportDiagnosticLogFile(string fileName, System.DateTime logDate, string guid) {
            this.Invoke("ImportDiagnosticLogFile", new object[] {
                        fileName, logDate, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/UploadProgrammingLogFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadProgrammingLogFile(string fileName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, string guid) {
            this.Invoke("UploadProgrammingLogFile", new object[] {
                        fileName, buffer, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/UploadProgrammingLogFileChunk", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadProgrammingLogFileChunk(string fileName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buffer, long offset, string guid) {
            this.Invoke("UploadProgrammingLogFileChunk", new object[] {
                        fileName, buffer, offset, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/GetProgrammingLogFileHash", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProgrammingLogFileHash(string fileName, string guid) {
            object[] results = this.Invoke("GetProgrammingLogFileHash", new object[] {
                        fileName, guid});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/ImportProgrammingLogFile", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ImportProgrammingLogFile(string fileName, System.DateTime lastUpdateDate, string guid) {
            this.Invoke("ImportProgrammingLogFile", new object[] {
                        fileName, lastUpdateDate, guid});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://sidekick.example/FinalizeUploadLog", RequestNamespace="https://sidekick.example", ResponseNamespace="https://sidekick.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void FinalizeUploadLog(string guid) {
            this.Invoke("FinalizeUploadLog", new object[] {
                        guid});
        }
    }
}
