namespace Sytavio.ClientDbUpdater.localhost {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://sidekick.example")]
    public class IncrementalUpdateZipFile {
        
        private string tableNameField;
        
        private string fileNameField;
        
        private long fileSizeField;
        
        private string xmlFileNameField;
        
        private long xmlFileSizeField;
        
        /// <remarks/>
        public string TableName {
            get {
                return this.tableNameField;
            }
            set {
                this.tableNameField = value;
            }
        }
        
        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public long FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }

        /// <remarks/>
        public string XmlFileName {
            get {
                return this.xmlFileNameField;
            }
            set {
                this.xmlFileNameField = value;
            }
        }
        
        /// <remarks/>
        public long XmlFileSize {
            get {
                return this.xmlFileSizeField;
            }
            set {
                this.xmlFileSizeField = value;
            }
        }
    }
}
