namespace Sytavio.Sidekick.LicenseManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://license-test.example/LicenseService2/LicenseService.asmx")]
        public string Sytavio_Sidekick_LicenseManager_LicenseService_Sidekick_x0020_LicenseService_x0020_Service_x0020_2_1 {
            get {
                return ((string)(this["Sytavio_Sidekick_LicenseManager_LicenseService_Sidekick_x0020_LicenseService_x0020_Service_x0020_2_1"]));
            }
        }
    }
}
