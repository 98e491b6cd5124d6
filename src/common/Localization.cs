/*
 * Data types for installer feature lists and combo-box entries, plus Localization, which loads one
 * embedded XML string table per product and looks up translated feature names and descriptions. A
 * lookup maps a feature code through per-product special cases, builds a resource key from it and
 * takes the first String element under the language element whose Id contains that key.
 * GetTwoLetterLanguageName derives a language code from the current UI culture, falling back to
 * en.
 */
using System.Reflection;
using System.Threading;
using System.Xml;

namespace EvteTo.BDD.TaskAction.common
{
    /// <summary>
    /// Order is filled from the MSI Display column in QueryInstallerFeature and is the sort key
    /// there.
    /// </summary>
    public class InstallationFeature
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public int Level { get; set; }
        public string Parent { get; set; }

        public InstallationFeature(string code, string text, string description, int order, int level, string parent)
        {
            Code = code;
            Text = text;
            Description = description;
            Order = order;
            Level = level;
            Parent = parent;
        }

        /// <summary>
        /// A Level of 100 or less counts as selected by default: Level 1 is selected and Level 200
        /// is not.
        /// </summary>
        public bool IsSelectedByDefault()
        {
            return (Level <= 100);
        }
    }

    /// <summary>
    /// DisplayText and ItemValue are the property names BindDataToComboBox binds to, so renaming
    /// them breaks that binding.
    /// </summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(string text, string value)
        {
            DisplayText = text;
            ItemValue = value;
        }

        public string DisplayText { get; set; }

        public string ItemValue { get; set; }
    }

    /// <summary>
    /// Members are compared only through ToString(), so each name has to be the exact lowercase
    /// two-letter ISO code.
    /// </summary>
    enum LanguageSupport
    {
        en, fr, es, de, ja, ko, zh
    }

    public class Localization
    {
        private XmlDocument _xml;
        private string _product;
        private readonly string _language;


        public Localization(SupportProduct product, string language)
        {
            // The resource name follows the enum member, e.g. HorizonAgent loads
            // EvteTo.BDD.TaskAction.localization.HorizonAgent.xml; the stream is disposed once the
            // document is loaded.
            using (var xmlFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("EvteTo.BDD.TaskAction.localization." + product + ".xml"))
            {
                _xml = new XmlDocument();
                _xml.Load(xmlFile);
            }
            _product = product.ToString();
            _language = language;
        }

        public string GetFeatureName(string featureParent, string featureCode)
        {
            var resourceKey = string.Empty;
            if (SupportProduct.EvteToTools.ToString().Equals(_product))
            {
                var featureNameMapping = SpecialFeatureCodeProcessForVmTools(featureCode, false);
                // Tools keys are the mapped code upper-cased behind an underscore, e.g. Perfmon
                // gives _GUESTSDK_PERF_NAME.
                resourceKey = "_" + featureNameMapping.ToUpper();
            }
            else if (SupportProduct.HorizonAgent.ToString().Equals(_product))
            {
                var featureNameMapping = SpecialFeatureCodeProcessForHzAgent(featureCode, false);
                // Agent keys get FEATURE_NAME_ unless the mapped code already starts with an
                // underscore: PrintRedir gives FEATURE_NAME_VMWPRINT, VMWMediaProviderProxy gives
                // _TITLE_MEDIAPROVIDERPROXY.
                resourceKey = featureNameMapping.StartsWith("_") ? featureNameMapping.ToUpper() : "FEATURE_NAME_" + featureNameMapping.ToUpper();
            }
            // contains() is a substring test, so the first String element whose Id includes the
            // key is taken; with no such element, or no element named _language, the result is
            // null.
            return _xml.SelectSingleNode("/FeatureTables/" + _language + "/String[contains(@Id,'" + resourceKey + "')]")?.InnerText;
        }

        public string GetFeatureDescription(string featureParent, string featureCode)
        {
            var resourceKey = string.Empty;
            if (SupportProduct.EvteToTools.ToString().Equals(_product))
            {
                var featureNameMapping = SpecialFeatureCodeProcessForVmTools(featureCode, true);
                // Description keys add _DESC, so Perfmon gives _GUESTSDK_PERF_DESC.
                resourceKey = "_" + featureNameMapping.ToUpper() + "_DESC";
            }
            else if (SupportProduct.HorizonAgent.ToString().Equals(_product))
            {
                var featureNameMapping = SpecialFeatureCodeProcessForHzAgent(featureCode, true);
                // Agent descriptions always use FEATURE_DESC_, e.g. VMWMediaProviderProxy gives
                // FEATURE_DESC_MEDIAPROVIDERPROXY.
                resourceKey = "FEATURE_DESC_" + featureNameMapping.ToUpper();
            }
            return _xml.SelectSingleNode("/FeatureTables/" + _language + "/String[contains(@Id,'" + resourceKey + "')]")?.InnerText;
        }

        /// <summary>
        /// Maps Tools feature codes whose resource keys differ from the code; only Perfmon depends
        /// on isDesc, and unlisted codes pass through unchanged.
        /// </summary>
        private string SpecialFeatureCodeProcessForVmTools(string featureCode, bool isDesc)
        {
            if (featureCode.Equals("VmwTimeProvider"))
            {
                return "VMW_TIME_PROVIDER";
            }
            else if (featureCode.Equals("Perfmon"))
            {
                if (!isDesc)
                    return "GUESTSDK_PERF_NAME";
                return "GUESTSDK_PERF";
            }
            else if (featureCode.Equals("ServiceDiscovery"))
            {
                return "SERVICE_DISCOVERY";
            }
            else if (featureCode.Equals("NetworkIntrospection"))
            {
                return "NET_FILTER";
            }
            else if (featureCode.Equals("FileIntrospection"))
            {
                return "VSHIELD";
            }
            return featureCode;
        }

        /// <summary>
        /// Maps agent feature codes the same way; the name key for VMWMediaProviderProxy already
        /// begins with an underscore, which GetFeatureName uses as it is.
        /// </summary>
        private string SpecialFeatureCodeProcessForHzAgent(string featureCode, bool isDesc)
        {
            if (featureCode.Equals("VMWMediaProviderProxy"))
            {
                if (!isDesc)
                    return "_TITLE_MEDIAPROVIDERPROXY";
                return "MEDIAPROVIDERPROXY";
            }
            else if (featureCode.Equals("PrintRedir"))
            {
                return "VMWPRINT";
            }
            return featureCode;
        }



        public static string GetTwoLetterLanguageName()
        {
            // The full culture name is returned only for Chinese: zh-TW gives zh-TW, fr-CA gives
            // fr, and pt-BR falls back to en.
            var localName = Thread.CurrentThread.CurrentUICulture.Name;
            var twoLetterName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            if (twoLetterName.Equals(LanguageSupport.en.ToString())
    || twoLetterName.Equals(LanguageSupport.fr.ToString())
    || twoLetterName.Equals(LanguageSupport.es.ToString())
    || twoLetterName.Equals(LanguageSupport.de.ToString())
    || twoLetterName.Equals(LanguageSupport.ja.ToString())
    || twoLetterName.Equals(LanguageSupport.ko.ToString()))
            {
                // Other support language based on 2 letter codes
                return twoLetterName;
            }
            else if (twoLetterName.Equals(LanguageSupport.zh.ToString()))
            {
                //zh is a special language for multiple code, e.g. zh-CN (Chinese-simplified), zh-HK (Chinese-Hong Kong), zh-TW (Chinese-Taiwan)
                return localName;
            }
            else
            {
                return LanguageSupport.en.ToString();
            }
        }
    }
}
