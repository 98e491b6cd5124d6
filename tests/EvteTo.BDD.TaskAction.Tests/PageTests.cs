/*
 * The tests open each wizard page on a task-sequence step built by Step, then drive its controls
 * through Find and call Apply. They read back the step variables it wrote through Var. Each
 * product has a test of a first load with the defaults, and one that starts from saved variables,
 * checks they are shown, and writes them again. Tests where Apply fails expect false, exactly one
 * warning, and no variable written, because a refused Apply leaves the step untouched.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EvteTo.BDD.TaskAction.forms;
using Xunit;
using static EvteTo.BDD.TaskAction.Tests.SampleShare;

namespace EvteTo.BDD.TaskAction.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Every Tools save adds this fixed list after the chosen features, whatever is checked.
        /// The leading comma joins it to the chosen part.
        /// </summary>
        private const string BaseFeatures = ",TrayIcon,VGAuth,Common,Toolbox,Plugins,Unity";

        private static CheckBox[] Boxes(Control page, string groupBox)
        {
            // Every control in the group box is expected to be a CheckBox, since Cast throws on
            // anything else.
            return Find<GroupBox>(page, groupBox).Controls.Cast<CheckBox>().ToArray();
        }

        [Fact]
        public void HorizonAgentPageExtractsTheMsiListsItsFeaturesAndSavesTheChoices()
        {
            var step = Step("Horizon Agent");
            var page = Open<HorizonAgentControl>(step);

            // Opening the page must already have extracted the agent's MSI from the exe into the
            // share's msi folder.
            Assert.True(File.Exists(Path.Combine(Folder, "EvteTo", "HorizonAgent", "msi", "EvteTo-Horizon-Agent-x86_64-8.0.0.msi")));
            // Extraction must leave no shell window open.
            Assert.Empty(new SHDocVw.ShellWindows().Cast<object>());
            // The captions come from the English table in the MSI's feature order, not from the
            // MSI's own titles.
            Assert.Equal(new[] { "Core components of the agent", "USB device redirection", "Scanner redirection", "Printer redirection", "Media provider proxy" },
                Boxes(page, "featureGroupBox").Select(b => b.Text));
            Find<CheckBox>(page, "uncPathRedirCheckBox").Checked = true;

            Assert.True(page.Apply());
            // The exe name is saved, not the name of the MSI extracted from it.
            Assert.Equal("EvteTo-Horizon-Agent-x86_64-8.0.0.exe", Var(step, "ExeInstaller"));
            Assert.Equal("IPv4", Var(step, "IP"));
            Assert.Equal("1", Var(step, "RDP"));
            Assert.Equal("1", Var(step, "UNCPathRedirection"));
            Assert.Equal("0", Var(step, "URLContentRedirection"));
            // VmwVidd, TSMMR and BlastUDP always come first, then the checked boxes in display
            // order. Scanner redirection is unchecked by default. RDP comes last because RDP is 1.
            // UNC path redirection goes into its own variable and not into this list.
            Assert.Equal("VmwVidd,TSMMR,BlastUDP,Core,USB,PrintRedir,VMWMediaProviderProxy,RDP", Var(step, "Feature"));
        }

        [Fact]
        public void HorizonAgentPageRestoresItsChoicesAndLeavesRdpOutWhenDisabled()
        {
            var step = Step("Horizon Agent", "<variable name='IP'>IPv6</variable><variable name='RDP'>0</variable>" +
                "<variable name='URLContentRedirection'>1</variable><variable name='Feature'>VmwVidd,Core,ScannerRedirection</variable>");
            var page = Open<HorizonAgentControl>(step);

            Assert.Equal("IPv6", Find<ComboBox>(page, "ipVerComboBox").SelectedValue);
            Assert.True(Find<CheckBox>(page, "urlContentRedirCheckBox").Checked);
            Assert.False(Find<CheckBox>(page, "uncPathRedirCheckBox").Checked);
            // Only boxes whose tag is in the saved list are checked, so USB and the two other
            // default features stay off.
            Assert.Equal(new[] { "Core", "ScannerRedirection" }, Boxes(page, "featureGroupBox").Where(b => b.Checked).Select(b => b.Tag));

            Assert.True(page.Apply());
            Assert.Equal("IPv6", Var(step, "IP"));
            Assert.Equal("0", Var(step, "RDP"));
            Assert.Equal("1", Var(step, "URLContentRedirection"));
            // VmwVidd appears once even though the saved list also held it, and RDP is left out
            // because RDP was saved as 0.
            Assert.Equal("VmwVidd,TSMMR,BlastUDP,Core,ScannerRedirection", Var(step, "Feature"));
        }

        [Fact]
        public void HorizonAgentPageShowsTheMsiTitlesInALanguageWithoutTranslations()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            // German has no entries in the table, so the captions fall back to the MSI's own
            // feature titles. The culture is restored in finally.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                var page = Open<HorizonAgentControl>(Step("Horizon Agent"));
                Assert.Equal(new[] { "Core", "USB Redirection", "Scanner Redirection", "Print Redirection", "Media Provider Proxy" },
                    Boxes(page, "featureGroupBox").Select(b => b.Text));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void EvteToToolsPageExtractsTheMsiListsItsFeaturesAndSavesTheChoices()
        {
            var step = Step("EvteTo Tools");
            var page = Open<EvteToToolsControl>(step);

            Assert.True(File.Exists(Path.Combine(Folder, "EvteTo", "EvteToTools", "msi", "EvteTo Tools64.msi")));
            Assert.Equal(new[] { "Performance counters", "Time provider", "Service discovery" }, Boxes(page, "toolboxGroupBox").Select(b => b.Text));
            Assert.Equal(new[] { "File introspection", "Network introspection", "Virtual sockets" }, Boxes(page, "vmciGroupBox").Select(b => b.Text));
            Assert.Equal(new[] { "Audio driver", "Network adapter driver", "Display driver" }, Boxes(page, "deviceDriverGroupBox").Select(b => b.Text));

            Assert.True(page.Apply());
            // By default Perfmon, ServiceDiscovery, VSock and SVGA are checked. Each group's
            // parent is added right after the group's checked children: VMCI after VSock and
            // Drivers after SVGA.
            Assert.Equal("Perfmon,ServiceDiscovery,VSock,VMCI,SVGA,Drivers" + BaseFeatures, Var(step, "Feature"));
            Assert.Equal("EvteTo-Tools-12.1.0-x86_64.exe", Var(step, "ExeInstaller"));
        }

        [Fact]
        public void EvteToToolsPageRestoresItsChoicesAndAddsEachGroupParentOnce()
        {
            var step = Step("EvteTo Tools", "<variable name='Feature'>VmwTimeProvider,FileIntrospection,NetworkIntrospection,Audio</variable>");
            var page = Open<EvteToToolsControl>(step);

            Assert.Equal(new object[] { "VmwTimeProvider", "FileIntrospection", "NetworkIntrospection", "Audio" },
                new[] { "toolboxGroupBox", "vmciGroupBox", "deviceDriverGroupBox" }.SelectMany(g => Boxes(page, g)).Where(b => b.Checked).Select(b => b.Tag));
            Assert.True(page.Apply());
            // VMCI is added once after its two checked children, and Drivers after Audio. The
            // Toolbox group adds no parent here, since Toolbox is already among the base features.
            Assert.Equal("VmwTimeProvider,FileIntrospection,NetworkIntrospection,VMCI,Audio,Drivers" + BaseFeatures, Var(step, "Feature"));

            foreach (var box in Boxes(page, "vmciGroupBox").Concat(Boxes(page, "deviceDriverGroupBox")))
            {
                box.Checked = false;
            }
            Assert.True(page.Apply());
            // With the VMCI and driver groups empty, their parents VMCI and Drivers are dropped as
            // well, while the base features stay.
            Assert.Equal("VmwTimeProvider" + BaseFeatures, Var(step, "Feature"));
        }

        [Fact]
        public void EvteToToolsPageRefusesToSaveWithNothingChosen()
        {
            var step = Step("EvteTo Tools");
            var page = Open<EvteToToolsControl>(step);
            foreach (var box in new[] { "toolboxGroupBox", "vmciGroupBox", "deviceDriverGroupBox" }.SelectMany(g => Boxes(page, g)))
            {
                box.Checked = false;
            }

            // With nothing chosen, Apply refuses and shows one warning titled with the product
            // name. Feature stays null, showing that nothing was written.
            Assert.False(page.Apply());
            Assert.Equal(new[] { "EvteTo Tools" }, CloseWarnings(1));
            Assert.Null(Var(step, "Feature"));
        }

        [Fact]
        public void AppVolumesAgentPageFindsTheMsiAndSavesTheManagerAddress()
        {
            var step = Step("App Volumes Agent");
            var page = Open<AppVolumesAgentControl>(step);

            // The label shows the product name and version read from the MSI in the share, and the
            // port defaults to 443.
            Assert.Equal("Installer found: App Volumes Agent 4.10.0", Find<Label>(page, "verLabel").Text);
            Assert.Equal("443", Find<TextBox>(page, "portTextBox").Text);
            Find<TextBox>(page, "addressTextBox").Text = "manager.example.com";

            Assert.True(page.Apply());
            Assert.Equal("App Volumes Agent.msi", Var(step, "Installer"));
            Assert.Equal("manager.example.com", Var(step, "IP"));
            Assert.Equal("443", Var(step, "PORT"));
            // Certificate validation is enforced unless the disable box is checked, so the default
            // saves 1.
            Assert.Equal("1", Var(step, "EnforceSSLCertificateValidation"));
        }

        [Fact]
        public void AppVolumesAgentPageRestoresItsChoicesAndSavesTheCertificateCheckInverted()
        {
            var step = Step("App Volumes Agent", "<variable name='IP'>10.1.2.3</variable><variable name='PORT'>8443</variable>" +
                "<variable name='EnforceSSLCertificateValidation'>0</variable>");
            var page = Open<AppVolumesAgentControl>(step);

            Assert.Equal("10.1.2.3", Find<TextBox>(page, "addressTextBox").Text);
            Assert.Equal("8443", Find<TextBox>(page, "portTextBox").Text);
            var disable = Find<CheckBox>(page, "disableSSLCertiValidationCheckBox");
            // The box is the inverse of the variable: a saved 0 shows as a checked disable box.
            Assert.True(disable.Checked);
            Assert.True(page.Apply());
            Assert.Equal("8443", Var(step, "PORT"));
            Assert.Equal("0", Var(step, "EnforceSSLCertificateValidation"));

            disable.Checked = false;
            Assert.True(page.Apply());
            Assert.Equal("1", Var(step, "EnforceSSLCertificateValidation"));
        }

        [Fact]
        public void AppVolumesAgentPageRefusesAnInvalidAddressThenAnInvalidPort()
        {
            var step = Step("App Volumes Agent");
            var page = Open<AppVolumesAgentControl>(step);
            Find<TextBox>(page, "addressTextBox").Text = "not an address";
            // The address is checked first. Once it is valid, the out-of-range port is caught. IP
            // stays null, so neither failing Apply wrote the valid address.
            Assert.False(page.Apply());
            Assert.Equal(new[] { "App Volumes Agent" }, CloseWarnings(1));

            Find<TextBox>(page, "addressTextBox").Text = "10.1.2.3";
            Find<TextBox>(page, "portTextBox").Text = "65536";
            Assert.False(page.Apply());
            Assert.Equal(new[] { "App Volumes Agent" }, CloseWarnings(1));
            Assert.Null(Var(step, "IP"));
        }

        [Fact]
        public void GeneralizePageFindsTheOsotToolAndSavesTheAnswerFileSettings()
        {
            var step = Step("Generalize");
            var page = Open<GeneralizeControl>(step);

            var timeZones = Find<ComboBox>(page, "timeZoneComboBox");
            // ItemValue holds the zone Id, so this expects a runtime whose zone Ids are names like
            // Europe/Berlin.
            Assert.Contains(timeZones.Items.Cast<common.ComboBoxItem>(), item => item.ItemValue == "Europe/Berlin");
            timeZones.SelectedValue = "Europe/Berlin";
            Find<ComboBox>(page, "inputLocaleComboBox").SelectedValue = "de-DE";
            // The password holds a quote and a backslash to exercise escaping in the saved config.
            Find<MaskedTextBox>(page, "adminPassword").Text = "Secret'12\\3";
            var userName = Find<TextBox>(page, "adminUserName");
            userName.Text = "domain\\administrator";
            // The backslash in the user name is refused before anything is written, so
            // GeneralizeCfg stays null.
            Assert.False(page.Apply());
            Assert.Equal(new[] { "Generalize" }, CloseWarnings(1));
            Assert.Null(Var(step, "GeneralizeCfg"));

            userName.Text = "administrator";
            Assert.True(page.Apply());
            Assert.Equal("Europe/Berlin", Var(step, "TimeZone"));
            Assert.Equal("de-DE", Var(step, "InputLocale"));
            Assert.Equal("administrator", Var(step, "AdminUsername"));
            // Autologon defaults to true.
            Assert.Equal("true", Var(step, "Autologon"));
            // The literal follows -mdtg with its braces encoded as %7B and %7D. A quote in a value
            // gets a backslash before it, and a backslash is doubled, then each backslash is
            // encoded as %5C. So Secret'12\3 becomes Secret%5C'12%5C%5C3. SystemLocale is whatever
            // the page saved. -DisableAntivirus is added because no setting enables antivirus.
            Assert.Equal("-mdtg %7B'TimeZone':'Europe/Berlin','InputLocale':'de-DE','SystemLocale':'" + Var(step, "SystemLocale") +
                "','AdminUsername':'administrator','AdminPassword':'Secret%5C'12%5C%5C3','Autologon':true,'CopyProfile':true%7D -DisableAntivirus", Var(step, "GeneralizeCfg"));
            // The OSOT tool is stored by file name only.
            Assert.Equal("EvteToHorizonOSOptimizationTool-x86_64-1.0_0.exe", Var(step, "OsotToolFileName"));
        }

        [Fact]
        public void GeneralizePageRestoresItsChoicesAndKeepsAntivirusWhenNoStepDisablesIt()
        {
            var step = Step("Generalize", "<variable name='InputLocale'>fr-FR</variable><variable name='AdminUsername'>local'admin</variable>" +
                "<variable name='Autologon'>false</variable><variable name='CopyProfile'>true</variable>");
            // Setting the document's SecurityCfg to "-antivirus enable" is what keeps
            // -DisableAntivirus off the end of the saved config.
            step.OwnerDocument.SelectSingleNode("//variable[@name='SecurityCfg']").InnerText = "-antivirus enable";
            var page = Open<GeneralizeControl>(step);

            Assert.Equal("fr-FR", Find<ComboBox>(page, "inputLocaleComboBox").SelectedValue);
            Assert.Equal("local'admin", Find<TextBox>(page, "adminUserName").Text);
            Assert.False(Find<CheckBox>(page, "autologonCheckbox").Checked);
            Assert.True(page.Apply());
            // The restored name escapes its quote as %5C'. No password was saved, so AdminPassword
            // is empty. The restored Autologon false and CopyProfile true are written back.
            Assert.EndsWith("'AdminUsername':'local%5C'admin','AdminPassword':'','Autologon':false,'CopyProfile':true%7D", Var(step, "GeneralizeCfg"));
        }
    }
}
