namespace EvteTo.BDD.TaskAction.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   无法进行外部实例化。此类型具有一个内部构造函数以防止其他程序集派生自
        ///   此类型。
        /// </summary>
        internal Message() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvteTo.BDD.TaskAction.Properties.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆盖当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        internal static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        internal static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        internal static string ExtractHzAgentMsi {
            get {
                return ResourceManager.GetString("ExtractHzAgentMsi", resourceCulture);
            }
        }
        
        internal static string Extracting {
            get {
                return ResourceManager.GetString("Extracting", resourceCulture);
            }
        }
        
        internal static string ExtractVmToolsMsi {
            get {
                return ResourceManager.GetString("ExtractVmToolsMsi", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox0 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox0", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox1 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox1", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox10 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox10", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox11 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox11", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox2 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox2", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox3 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox3", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox4 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox4", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox5 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox5", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox6 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox6", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox7 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox7", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox8 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox8", resourceCulture);
            }
        }
        
        internal static string FinalizeCheckbox9 {
            get {
                return ResourceManager.GetString("FinalizeCheckbox9", resourceCulture);
            }
        }
        
        internal static string Installation {
            get {
                return ResourceManager.GetString("Installation", resourceCulture);
            }
        }
        
        internal static string Installer {
            get {
                return ResourceManager.GetString("Installer", resourceCulture);
            }
        }
        
        internal static string InvalidAddress {
            get {
                return ResourceManager.GetString("InvalidAddress", resourceCulture);
            }
        }
        
        internal static string InvalidAdminUsername {
            get {
                return ResourceManager.GetString("InvalidAdminUsername", resourceCulture);
            }
        }
        
        internal static string InvalidPort {
            get {
                return ResourceManager.GetString("InvalidPort", resourceCulture);
            }
        }
        
        internal static string NoFinalizeOptionSelected {
            get {
                return ResourceManager.GetString("NoFinalizeOptionSelected", resourceCulture);
            }
        }
        
        internal static string NoInstallOptionSelected {
            get {
                return ResourceManager.GetString("NoInstallOptionSelected", resourceCulture);
            }
        }
        
        internal static string NotFound_PromptText_1 {
            get {
                return ResourceManager.GetString("NotFound_PromptText_1", resourceCulture);
            }
        }
        
        internal static string NotFound_PromptText_2 {
            get {
                return ResourceManager.GetString("NotFound_PromptText_2", resourceCulture);
            }
        }
        
        internal static string NotFoundHzAgentInstaller {
            get {
                return ResourceManager.GetString("NotFoundHzAgentInstaller", resourceCulture);
            }
        }
        
        internal static string NotFoundHzAgentMsi {
            get {
                return ResourceManager.GetString("NotFoundHzAgentMsi", resourceCulture);
            }
        }
        
        internal static string NotFoundVmToolsMsi {
            get {
                return ResourceManager.GetString("NotFoundVmToolsMsi", resourceCulture);
            }
        }
        
        internal static string OptimizeImportSelection_Alert {
            get {
                return ResourceManager.GetString("OptimizeImportSelection_Alert", resourceCulture);
            }
        }
        
        internal static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        internal static string VerLabelPrefix {
            get {
                return ResourceManager.GetString("VerLabelPrefix", resourceCulture);
            }
        }
        
        internal static string VisualEffect_Balanced {
            get {
                return ResourceManager.GetString("VisualEffect_Balanced", resourceCulture);
            }
        }
        
        internal static string VisualEffect_BestPerformance {
            get {
                return ResourceManager.GetString("VisualEffect_BestPerformance", resourceCulture);
            }
        }
        
        internal static string VisualEffect_BestQuality {
            get {
                return ResourceManager.GetString("VisualEffect_BestQuality", resourceCulture);
            }
        }
    }
}
