namespace Sytavio.ClientDbUpdater.localhost {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://sidekick.example")]
    public class UserSettings {
        
        private int maximumNoUpdateTimeField;
        
        private int updateWarningTimeField;
        
        private System.DateTime licenseExpirationDateField;
        
        private int licenseExpirationWarningTimeField;
        
        /// <remarks/>
        public int MaximumNoUpdateTime {
            get {
                return this.maximumNoUpdateTimeField;
            }
            set {
                this.maximumNoUpdateTimeField = value;
            }
        }
        
        /// <remarks/>
        public int UpdateWarningTime {
            get {
                return this.updateWarningTimeField;
            }
            set {
                this.updateWarningTimeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LicenseExpirationDate {
            get {
                return this.licenseExpirationDateField;
            }
            set {
                this.licenseExpirationDateField = value;
            }
        }
        
        /// <remarks/>
        public int LicenseExpirationWarningTime {
            get {
                return this.licenseExpirationWarningTimeField;
            }
            set {
                this.licenseExpirationWarningTimeField = value;
            }
        }
    }
}
