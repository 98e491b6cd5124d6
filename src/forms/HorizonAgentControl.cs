/*
 * Configures a Horizon Agent install as a task-sequence page. On Load it finds the EXE installer,
 * extracts its MSI once if the msi folder is missing, reads the version, fills the two combo
 * boxes, binds four controls to a HorizonAgent model, draws a checkbox for each shown MSI feature,
 * and restores earlier choices from PropertyManager. Each combo box and checkbox change marks the
 * page dirty. ApplyChanges writes the model values and a feature list back to PropertyManager, but
 * only after Load has run and both an installer and a version were found.
 */
using Microsoft.BDD.Workbench;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvteTo.BDD.TaskAction.common;
using System.ComponentModel;
using EvteTo.BDD.TaskAction.Properties;
using Message = EvteTo.BDD.TaskAction.Properties.Message;
using EvteTo.BDD.TaskAction.model;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace EvteTo.BDD.TaskAction.forms
{
    public partial class HorizonAgentControl : TaskSequenceActionControl
    {
        /// <summary>
        /// Set from the installer's FileVersion in Load; while null, ApplyChanges shows a message
        /// and refuses to save.
        /// </summary>
        private string _currentVersion;

        /// <summary>
        /// Source for the four data bindings; ApplyChanges reads the IP, RDP and redirection values
        /// from here, not from the controls.
        /// </summary>
        private readonly HorizonAgent _installFeature = new HorizonAgent();

        /// <summary>
        /// Set at the very start of Load; until then ApplyChanges skips every check and writes no
        /// properties.
        /// </summary>
        private bool _uiLoaded;

        /// <summary>
        /// Full installer path, set only after the extracted MSI is also found; ApplyChanges stores
        /// just its file name.
        /// </summary>
        private string _exeInstaller;

        /// <summary>
        /// Static, so one value is shared by every instance; Load resets it to false before
        /// extracting.
        /// </summary>
        public static bool MsiExtracted { get; set; }

        /// <summary>
        /// Builds the controls only, without page data, size limits, language layout or the
        /// Initialized flag.
        /// </summary>
        public HorizonAgentControl()
        {
            InitializeComponent();
        }

        public HorizonAgentControl(SmsPageData pageData) : base(pageData)
        {
            InitializeComponent();

            txtParentActionType.Text = "EvteTo Horizon " + Message.Installation;
            txtParentActionName.Text = "Horizon Agent";
            // DeploymentPath is static, so each page built this way overwrites it for all
            // CommonUtil callers.
            CommonUtil.DeploymentPath = MdtBasicInfo.CurrentDeploymentShareLocation(pageData.PSDriveName);
            // Width is fixed at 398 while height may grow to 1040 as DrawCheckBox resizes the
            // control; AutoScroll covers taller content.
            MinimumSize = new System.Drawing.Size(398, 520);
            MaximumSize = new System.Drawing.Size(398, 1040);
            AutoScroll = true;
            featureGroupBox.Width = 360;
            var language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            // Must follow InitializeComponent, since it moves a control created there.
            ChangeLayoutBylanguage(language);
            Initialized = true;
        }

        private void ChangeLayoutBylanguage(string language)
        {
            // Japanese and Spanish UIs shift the IP combo box by (+10, 0); other languages keep
            // the designer layout.
            if (LanguageSupport.ja.ToString().Equals(language) || LanguageSupport.es.ToString().Equals(language))
            {
                CommonUtil.MoveControl(ipVerComboBox, +10, 0);
            }
        }

        protected override bool ApplyChanges(out Control errorControl, out bool showError)
        {
            if (!_uiLoaded)
            {
                return base.ApplyChanges(out errorControl, out showError);
            }

            //The following code is to show error message on the same page.
            if (HasError(out errorControl))
            {
                // Returning false with showError false keeps the user on this page without the
                // base error dialog.
                FixErrors();
                errorControl = null;
                showError = false;
                return false;
            }
            // Null when Load stopped early because no installer or no extracted MSI was found.
            if (_exeInstaller == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " EvteTo Horizon Agent " + Message.Installer + ". \r\n" 
                    + Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.HorizonAgent,txtParentActionName.Text);
                errorControl = null;
                showError = false;
                return false;
            }
            // Reached when the installer was found but reported no file version.
            if (_currentVersion == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFoundHzAgentInstaller,txtParentActionName.Text);
                showError = false;
                return false;
            }
            PropertyManager["ExeInstaller"].StringValue = Path.GetFileName(_exeInstaller);
            PropertyManager["IP"].StringValue = _installFeature.VDM_IP_PROTOCOL_USAGE;
            PropertyManager["RDP"].StringValue = _installFeature.RDP_CHOICE;
            // Booleans are saved as "1" or "0", matching the "1" comparison Load uses to restore
            // them.
            PropertyManager["UNCPathRedirection"].StringValue = _installFeature.ENABLE_UNC_REDIRECTION ? "1" : "0";
            PropertyManager["URLContentRedirection"].StringValue = _installFeature.URL_FILTERING_ENABLED ? "1" : "0";
            // Saved last, after the model values, because GetInstallFeature also reads RDP_CHOICE.
            PropertyManager["Feature"].StringValue = GetInstallFeature();

            return base.ApplyChanges(out errorControl, out showError);
        }

        private void InitIpVersionComboBox()
        {
            // Text and stored value are the same, so the saved IP property is "IPv4" or "IPv6".
            CommonUtil.BindDataToComboBox(ipVerComboBox, new List<ComboBoxItem>
            {
                new ComboBoxItem("IPv4","IPv4"),
                new ComboBoxItem("IPv6","IPv6"),
            });
        }
        private void InitRdpComboBox()
        {
            // Only the text is localized; the stored value is "1" or "0", and "1" also adds RDP to
            // the feature list.
            CommonUtil.BindDataToComboBox(rdpComboBox, new List<ComboBoxItem>
            {
                new ComboBoxItem(Message.Enable,"1"),
                new ComboBoxItem(Message.Disable,"0"),
            });
        }

        /// <summary>
        /// Order matters: locate the installer, extract if needed, find the MSI, then fill lists,
        /// bind, draw features and restore saved values.
        /// </summary>
        private void HorizonAgentControl_Load(object sender, EventArgs e)
        {
            _uiLoaded = true;
            string exeInstallerPath = CommonUtil.ValidateExeInstaller(SupportProduct.HorizonAgent, "EvteTo Horizon Agent", string.Empty, "EvteTo, Inc.");

            if (exeInstallerPath == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " EvteTo Horizon Agent " + Message.Installer + ". \r\n" + Message.NotFound_PromptText_2 + " "
                                          + DeploymentShareFolder.HorizonAgent, txtParentActionName.Text);
                return;
            }

            // The path is plain concatenation, so the folder value needs a trailing separator for
            // this to name an msi subfolder.
            if (!Directory.Exists(DeploymentShareFolder.HorizonAgent + "msi"))
            {
                // The waiting form is shown without blocking and closed as soon as ExtractAgentMsi
                // returns.
                WaitingForm waitingBar = new WaitingForm();
                MsiExtracted = false;
                waitingBar.Text = Message.PleaseWait;
                waitingBar.SetInfo(Message.ExtractHzAgentMsi);
                waitingBar.Show();
                CommonUtil.ExtractAgentMsi(exeInstallerPath);
                waitingBar.Close();
            }

            string msi = CommonUtil.ValidateExtractedMsi(SupportProduct.HorizonAgent);
            if (msi == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFoundHzAgentMsi,txtParentActionName.Text);
                return;
            }
            // Only set here, so a later ApplyChanges sees null whenever either lookup above
            // failed.
            _exeInstaller = exeInstallerPath;
            FileVersionInfo info = CommonUtil.GetExeInstallerVersionInfo(exeInstallerPath);
            _currentVersion = info.FileVersion;
            CommonUtil.PrintVersionInfo(verLabel, info.ProductName, info.FileVersion);
            // Lists are filled before BindingControls so the bound SelectedValue has items to
            // match.
            InitIpVersionComboBox();

            InitRdpComboBox();

            // Binding precedes the restores below, so restored selections flow into
            // _installFeature through OnPropertyChanged.
            BindingControls();
            List<InstallationFeature> installerFeatureList = CommonUtil.QueryInstallerFeature(msi);
            DrawCheckBox(installerFeatureList, featureGroupBox.Controls);

            // The null-conditional makes a missing property count as empty, leaving the list's
            // default selection.
            if (!string.IsNullOrEmpty(PropertyManager["IP"]?.StringValue))
            {
                CommonUtil.LoadLastComboboxSelection(PropertyManager["IP"].StringValue, ipVerComboBox);
            }

            if (!string.IsNullOrEmpty(PropertyManager["RDP"]?.StringValue))
            {
                CommonUtil.LoadLastComboboxSelection(PropertyManager["RDP"].StringValue, rdpComboBox);
            }

            if (!string.IsNullOrEmpty(PropertyManager["Feature"]?.StringValue))
            {
                CommonUtil.LoadLastCheckboxSelection(PropertyManager["Feature"].StringValue, featureGroupBox.Controls);
            }

            // Checked only when the saved value is exactly "1"; a missing or other value unchecks
            // the box.
            uncPathRedirCheckBox.Checked = ("1" == PropertyManager["UNCPathRedirection"]?.StringValue);
            urlContentRedirCheckBox.Checked = ("1" == PropertyManager["URLContentRedirection"]?.StringValue);
            // Drawing the page and restoring the saved choices is no edit of the user's.
            SetDirtyFlag(false);

        }

        private void BindingControls()
        {
            // OnPropertyChanged pushes each control change into the model at once rather than on
            // validation.
            ipVerComboBox.DataBindings.Add(new Binding("SelectedValue", _installFeature, "VDM_IP_PROTOCOL_USAGE",
                true,
                DataSourceUpdateMode.OnPropertyChanged));
            rdpComboBox.DataBindings.Add(new Binding("SelectedValue", _installFeature, "RDP_CHOICE",
                true,
                DataSourceUpdateMode.OnPropertyChanged));
            uncPathRedirCheckBox.DataBindings.Add(new Binding("Checked", _installFeature, "ENABLE_UNC_REDIRECTION",
                true,
                DataSourceUpdateMode.OnPropertyChanged));
            urlContentRedirCheckBox.DataBindings.Add(new Binding("Checked", _installFeature, "URL_FILTERING_ENABLED",
                true,
                DataSourceUpdateMode.OnPropertyChanged));
        }

        public void DrawCheckBox(List<InstallationFeature> list, ControlCollection control)
        {
            // Vertical position of the next checkbox inside the group box, starting 20 pixels from
            // its top.
            int y = 20;
            var translate = new Localization(SupportProduct.HorizonAgent, Localization.GetTwoLetterLanguageName());
            foreach (InstallationFeature item in list)
            {
                // Features with empty text or Order 0, and the five listed codes, get no checkbox.
                if (string.IsNullOrEmpty(item.Text) || 0 == item.Order
                    || item.Code.Equals("UNCRedirection")
                    || item.Code.Equals("URLRedirection")
                    || item.Code.Equals("FlashURLRedirection")
                    || item.Code.Equals("HybridLogon")
                    || item.Code.Equals("RDSH3D"))
                    continue;

                // 330 pixels fits inside the 360-pixel group box after the 10-pixel left offset.
                CheckBox checkBox = new CheckBox { AutoSize = false, Width = 330}; 
                checkBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
                checkBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                checkBox.Tag = item.Code;
                var nameInfo = translate.GetFeatureName(item.Parent, item.Code);
                checkBox.Text = nameInfo??item.Text;
                // Text of 60 or more characters gets 34 pixels for a wrapped second line; shorter
                // text gets 20.
                checkBox.Height = checkBox.Text.Length >= 60 ? 34 : 20;
                checkBox.Name = item.Code;
                checkBox.AutoSize = false;
                // Registered with components so the tooltip is disposed with the control.
                var toolTip = new ToolTip(components);
                var description = translate.GetFeatureDescription(item.Parent, item.Code);
                // Falls back from the translated description to the MSI description, then to an
                // empty string.
                toolTip.SetToolTip(checkBox, description??item.Description??"");
                if (item.Code.Equals("Core"))
                {
                    // The user can't toggle Core; its state comes from the default or a restored
                    // selection.
                    checkBox.Enabled = false;
                }
                if (item.IsSelectedByDefault())
                {
                    checkBox.Checked = true;
                }

                // Boxes stack downward: heights 20, 34, 20 start at y 20, 40, 74 and leave y at
                // 94, so the group box becomes 114 and the control 134.
                checkBox.Location = new System.Drawing.Point(10, y);
                y = y + checkBox.Height;
                // Hooked after the default check is set, so drawing doesn't mark the page dirty.
                checkBox.CheckedChanged += SelectedValueChanged;
                control.Add(checkBox);
            }
            featureGroupBox.Height = 20 + y;
            this.Height = featureGroupBox.Height+20;
        }

        /// <summary>
        /// Exact matches return a shorter title, except Persona Management, which matches by
        /// substring; any other text is returned unchanged.
        /// </summary>
        private string ShortenHorizonFeatureTitle(string str)
        {
            if (str.Equals("EvteTo Virtualization Pack for Skype for Business"))
            {
                return "Virtualization Pack for Skype";
            }
            if (str.Equals("EvteTo Horizon View Composer Agent"))
            {
                return "View Composer Agent";
            }
            if (str.Equals("EvteTo Horizon Instant Clone Agent"))
            {
                return "Instant Clone Agent";
            }
            if (str.Equals("vRealize Operations Desktop Agent"))
            {
                return "vRealize Operations Agent";
            }
            if (str.Contains("Persona Management"))
            {
                return "Horizon Persona Management";
            }
            if (str.Equals("Help Desk Plugin for Horizon Agent"))
            {
                return "Help Desk for Horizon Agent";
            }
            if (str.Equals("EvteTo Client IP Transparency"))
            {
                return "Client IP Transparency";
            }

            return str;
        }
        /// <summary>
        /// Three fixed codes come first, then the Tag of each checked box in control order, then
        /// RDP; with Core and A checked and RDP "1" the result is
        /// "VmwVidd,TSMMR,BlastUDP,Core,A,RDP".
        /// </summary>
        private string GetInstallFeature()
        {
            var install = new StringBuilder("VmwVidd,TSMMR,BlastUDP");
            foreach (var control in featureGroupBox.Controls)
            {
                //judgment CheckBox
                if (control is CheckBox checkBox && checkBox.Checked)
                {
                    // Tag holds the feature code, so disabled Core is included whenever it is
                    // checked.
                    install.Append(",").Append(checkBox.Tag);
                }
            }
            if ("1".Equals(_installFeature.RDP_CHOICE))
            {
                install.Append(",RDP");
            }

            return install.ToString();
        }

        /// <summary>
        /// Shared handler for both combo boxes, both fixed checkboxes and every drawn feature
        /// checkbox.
        /// </summary>
        private void SelectedValueChanged(object sender,EventArgs e)
        {
            SetDirtyFlag(true);
        }
    }
}
