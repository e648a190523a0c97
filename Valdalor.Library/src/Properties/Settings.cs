/*
 * Holds the proxy's service address as one application-scoped setting, read through a single
 * shared instance.
 */
namespace Valdalor.Library.Properties {
    
    
    /// <summary>
    /// Application-scoped, so a program's .config can point the service at another address; the
    /// default is the stand-in service on this machine.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so several threads can read settings at once; the static
        /// initializer creates it once, before Default is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// WebServiceUrl marks this as the proxy's address setting; being application-scoped it has
        /// only a getter, and the default below applies when the .config gives no value.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/OnlineCloudService.asmx")]
        public string Valdalor_Library_OnlineCloudService_OnlineCloudService {
            get {
                return ((string)(this["Valdalor_Library_OnlineCloudService_OnlineCloudService"]));
            }
        }
    }
}
