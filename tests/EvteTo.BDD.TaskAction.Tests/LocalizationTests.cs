/*
 * The tests look up feature names and descriptions from Localization's embedded table by product,
 * language, parent feature and feature key. Horizon Agent features have no parent, while Tools
 * features are nested under one. A language the table lacks gives null. AnswerFileConfigTests
 * checks the settings literal that ToString builds.
 */
using EvteTo.BDD.TaskAction.common;
using EvteTo.BDD.TaskAction.model;
using Xunit;

namespace EvteTo.BDD.TaskAction.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void FeatureNamesAndDescriptionsComeFromTheEmbeddedTableWithTheMappedKeys()
        {
            var agent = new Localization(SupportProduct.HorizonAgent, "en");
            // Horizon Agent keys have no parent, so null is passed first. Keys such as PrintRedir
            // and VMWMediaProviderProxy are looked up as the installer names them.
            Assert.Equal("Core components of the agent", agent.GetFeatureName(null, "Core"));
            Assert.Equal("Printer redirection", agent.GetFeatureName(null, "PrintRedir"));
            Assert.Equal("Lets users print to printers of their client machine.", agent.GetFeatureDescription(null, "PrintRedir"));
            Assert.Equal("Media provider proxy", agent.GetFeatureName(null, "VMWMediaProviderProxy"));
            Assert.Equal("Hands media playback on to the client machine.", agent.GetFeatureDescription(null, "VMWMediaProviderProxy"));

            var tools = new Localization(SupportProduct.EvteToTools, "en");
            // Tools features need their parent as the first argument. Audio sits under Drivers,
            // FileIntrospection under VMCI, and NetworkIntrospection under FileIntrospection, so
            // the nesting goes more than one level deep.
            Assert.Equal("Audio driver", tools.GetFeatureName("Drivers", "Audio"));
            Assert.Equal("Sound card driver.", tools.GetFeatureDescription("Drivers", "Audio"));
            Assert.Equal("Performance counters", tools.GetFeatureName("Toolbox", "Perfmon"));
            Assert.Equal("Adds the virtual machine's counters to the performance monitor.", tools.GetFeatureDescription("Toolbox", "Perfmon"));
            Assert.Equal("Time provider", tools.GetFeatureName("Toolbox", "VmwTimeProvider"));
            Assert.Equal("Service discovery", tools.GetFeatureName("Toolbox", "ServiceDiscovery"));
            Assert.Equal("Network introspection", tools.GetFeatureName("FileIntrospection", "NetworkIntrospection"));
            Assert.Equal("File introspection", tools.GetFeatureName("VMCI", "FileIntrospection"));
        }

        [Fact]
        public void ALanguageTheTableLacksGivesNoName()
        {
            // There is no fallback to English: a language without entries gives null and not the
            // English text.
            Assert.Null(new Localization(SupportProduct.HorizonAgent, "de").GetFeatureName(null, "Core"));
        }
    }

    public class AnswerFileConfigTests
    {
        [Fact]
        public void ToStringWritesTheSettingsLiteral()
        {
            var config = new AnswerFileConfig { TimeZone = "UTC", InputLocale = "en-US", SystemLocale = "en-US", AdminUsername = "administrator", AdminPassword = "Secret123", Autologon = false };
            // CopyProfile is never set yet is written as true, so true is its default. Booleans
            // are unquoted, strings are in single quotes, and the whole literal is wrapped in
            // double quotes.
            Assert.Equal("\"{'TimeZone':'UTC','InputLocale':'en-US','SystemLocale':'en-US','AdminUsername':'administrator','AdminPassword':'Secret123','Autologon':false,'CopyProfile':true}\"", config.ToString());
        }
    }
}
