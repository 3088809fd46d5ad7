namespace Sytavio.ClientDbUpdater.localhost {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://sidekick.example")]
    public class SidekickTable {
        
        private string applicationNameField;
        
        private string tableNameField;
        
        private string tableKeysField;
        
        private int tableRowsField;
        
        private long tableSizeField;
        
        private int orderNumberField;
        
        private string mappedTableNameField;
        
        private string mappedTableKeysField;
        
        private SidekickTableColumnMapping[] columnMappingListField;
        
        /// <remarks/>
        public string ApplicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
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
        public string TableKeys {
            get {
                return this.tableKeysField;
            }
            set {
                this.tableKeysField = value;
            }
        }
        
        /// <remarks/>
        public int TableRows {
            get {
                return this.tableRowsField;
            }
            set {
                this.tableRowsField = value;
            }
        }
        
        /// <remarks/>
        public long TableSize {
            get {
                return this.tableSizeField;
            }
            set {
                this.tableSizeField = value;
            }
        }
        
        /// <remarks/>
        public int OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        /// <remarks/>
        public string MappedTableName {
            get {
                return this.mappedTableNameField;
            }
            set {
                this.mappedTableNameField = value;
            }
        }
        
        /// <remarks/>
        public string MappedTableKeys {
            get {
                return this.mappedTableKeysField;
            }
            set {
                this.mappedTableKeysField = value;
            }
        }
        
        /// <remarks/>
        public SidekickTableColumnMapping[] ColumnMappingList {
            get {
                return this.columnMappingListField;
            }
            set {
                this.columnMappingListField = value;
            }
        }
    }
}
