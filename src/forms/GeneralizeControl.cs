/*
 * Wizard page control that collects generalize settings for a task-sequence step and writes them
 * into PropertyManager: time zone, input locale, system locale, admin account, autologon and
 * copy-profile. The constructor sets the step header and adjusts label widths for the UI language.
 * The Load handler looks for the tool executable and, only if it is found, fills the three combo
 * boxes and restores earlier values. Every edit goes through SelectedValueChanged, which marks the
 * page dirty. ApplyChanges validates, stores each field, then packs them into one escaped argument
 * string under GeneralizeCfg, adding a flag when the sequence's SecurityCfg variable disables
 * antivirus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using EvteTo.BDD.TaskAction.common;
using EvteTo.BDD.TaskAction.Properties;
using Message = EvteTo.BDD.TaskAction.Properties.Message;
using System.Management.Automation;
using System.IO;
using Microsoft.BDD.Workbench;

namespace EvteTo.BDD.TaskAction.forms
{
    public partial class GeneralizeControl : TaskSequenceActionControl
    {
        /// <summary>
        /// Set at the start of Load, before the executable check, so ApplyChanges still validates
        /// when the executable was not found. While false, ApplyChanges goes straight to the base
        /// class without touching any property.
        /// </summary>
        private bool _uiLoaded = false;
        /// <summary>
        /// Path returned by ValidateExeInstaller, or null when it was not found; ApplyChanges
        /// refuses to save while null and stores only its file name.
        /// </summary>
        private string _osotExe = null;
        /// <summary>
        /// Kept so IsDisableAntivirusInFirstLogon can reach the task-sequence XML through
        /// currentNode.
        /// </summary>
        private SmsPageData _pageData;

        public GeneralizeControl()
        {
            InitializeComponent();
        }

        public GeneralizeControl(SmsPageData pageData)
            : base(pageData)
		{
			InitializeComponent();
            txtParentActionType.Text = "Windows OS Optimization Tool for EvteTo Horizon";
            txtParentActionName.Text = "Generalize";
            txtParentActionDescription.Text = string.Empty;
            // Sets the shared CommonUtil.DeploymentPath from the page's drive name; this happens
            // before the Load handler runs.
            CommonUtil.DeploymentPath = MdtBasicInfo.CurrentDeploymentShareLocation(pageData.PSDriveName);
            _pageData = pageData;

            // The two-letter UI language, for example "de" for a German UI, picks the layout
            // branch below.
            string language = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            ChangeLayoutBylanguage(language);
            Initialized = true;
        }

        /// <summary>
        /// Only German, Spanish and French change the layout; any other language keeps the designer
        /// layout. Each branch passes the same amount to the split container, its first panel and
        /// its label, so the three stay in step. Spanish also calls MoveControl on the user name
        /// box.
        /// </summary>
        private void ChangeLayoutBylanguage(string language)
        {
            if (LanguageSupport.de.ToString().Equals(language))
            {
                CommonUtil.ResizeControl(splitContainer2, 80, 0);
                CommonUtil.ResizeControl(splitContainer2.Panel1, 80, 0);
                CommonUtil.ResizeControl(label2, 80, 0);

                CommonUtil.ResizeControl(splitContainer3, 80, 0);
                CommonUtil.ResizeControl(splitContainer3.Panel1, 80, 0);
                CommonUtil.ResizeControl(label3, 80, 0);
            }
            else if (LanguageSupport.es.ToString().Equals(language))
            {
                CommonUtil.ResizeControl(splitContainer2, 300, 0);
                CommonUtil.ResizeControl(splitContainer2.Panel1, 300, 0);
                CommonUtil.ResizeControl(label2, 300, 0);

                CommonUtil.ResizeControl(splitContainer3, 300, 0);
                CommonUtil.ResizeControl(splitContainer3.Panel1, 300, 0);
                CommonUtil.ResizeControl(label3, 300, 0);

                CommonUtil.MoveControl(adminUserName, 20, 0);
            }
            else if (LanguageSupport.fr.ToString().Equals(language))
            {
                CommonUtil.ResizeControl(splitContainer2, 230, 0);
                CommonUtil.ResizeControl(splitContainer2.Panel1, 230, 0);
                CommonUtil.ResizeControl(label2, 230, 0);

                CommonUtil.ResizeControl(splitContainer3, 230, 0);
                CommonUtil.ResizeControl(splitContainer3.Panel1, 230, 0);
                CommonUtil.ResizeControl(label3, 230, 0);
            }
        }

        private void GeneralizeControl_Load(object sender, EventArgs e)
        {
            _uiLoaded = true;

            _osotExe = CommonUtil.ValidateExeInstaller(SupportProduct.OSOT, "EvteToOSOptimizationTool", CommonUtil.GetProductVersion(),
                "EvteTo, Inc.");
            // When the executable is missing, the message is shown and the combo boxes stay empty;
            // ApplyChanges later repeats the message and blocks saving.
            if (_osotExe == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " EvteTo Horizon OSOT "+Message.Application+". \r\n" +
                    Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.OSOT,
                    txtParentActionName.Text);
                return;
            }

            // initial wizard page ui
            InitTimeZoneComboBox();
            // Each list is first filled and preselected from the machine's current setting, and
            // LoadLastComboboxSelection is called afterwards with the stored key.
            CommonUtil.LoadLastComboboxSelection(PropertyManager, "TimeZone", timeZoneComboBox);

            InitInputLocaleComboBox();
            CommonUtil.LoadLastComboboxSelection(PropertyManager, "InputLocale", inputLocaleComboBox);

            InitSystemLocaleComboBox();
            CommonUtil.LoadLastComboboxSelection(PropertyManager, "SystemLocale", systemLocaleComboBox);

            string oldUserName = PropertyManager["AdminUsername"].StringValue;
            adminUserName.Text = string.IsNullOrEmpty(oldUserName) ? "administrator" : oldUserName;
            autologonCheckbox.Checked = PropertyManager["Autologon"].BooleanValue;
            copyProfileCheckBox.Checked = PropertyManager["CopyProfile"].BooleanValue;

            // An empty stored user name marks a page never saved. In that case both check boxes
            // are forced on, overriding the stored booleans read just above, and the user name box
            // shows "administrator".
            if (string.IsNullOrEmpty(PropertyManager["AdminUsername"].StringValue))
            {
                autologonCheckbox.Checked = true;
                copyProfileCheckBox.Checked = true;
            }
        }

        private void InitTimeZoneComboBox()
        {
            List<ComboBoxItem> list = CommonUtil.GetTimeZoneComboBoxOption();
            CommonUtil.BindDataToComboBox(timeZoneComboBox, list);
            foreach (ComboBoxItem item in list)
            {
                // Preselects the entry whose value equals the local time zone Id; if none matches,
                // the selection is left as the binding set it.
                if (item.ItemValue.Equals(TimeZoneInfo.Local.Id))
                {
                    timeZoneComboBox.SelectedItem = item;
                    break;
                }
            }
        }

        private void InitInputLocaleComboBox()
        {
            List<ComboBoxItem> list = CommonUtil.GetInputLocaleComboBoxOption();
            CommonUtil.BindDataToComboBox(inputLocaleComboBox, list);

            InputLanguage currentInput = InputLanguage.CurrentInputLanguage;
            foreach (ComboBoxItem item in list)
            {
                // Item values are comma-separated and only the first field is compared,
                // case-insensitively, with the current input culture: a value starting "en-US,"
                // matches culture "en-US".
                if (System.Text.RegularExpressions.Regex.Split(item.ItemValue, ",",
                    System.Text.RegularExpressions.RegexOptions.Multiline)[0].Equals(currentInput.Culture.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    inputLocaleComboBox.SelectedItem = item;
                    break;
                }
            }
        }

        private void InitSystemLocaleComboBox()
        {
            List<ComboBoxItem> list = CommonUtil.InitSystemLocaleOption();
            CommonUtil.BindDataToComboBox(systemLocaleComboBox, list);

            // Runs the Get-WinSystemLocale cmdlet in a new PowerShell instance, reads the Name
            // member of the first result and selects the item whose value matches it exactly, with
            // case counting.
            using (PowerShell ps = PowerShell.Create())
            {
                ps.AddScript("Get-WinSystemLocale");

                Collection<PSObject> objs = ps.Invoke();
                PSObject localeObj = objs[0];
                foreach (ComboBoxItem item in list)
                {
                    if(item.ItemValue.Equals(localeObj.Members["Name"].Value.ToString()))
                    {
                        systemLocaleComboBox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        protected override bool ApplyChanges(out Control errorControl, out bool showError)
        {
            if (!_uiLoaded)
            {
                return base.ApplyChanges(out errorControl, out showError);
            }
            // check fields validate is error
           if (HasError(out errorControl))
           {
               // On validation errors FixErrors is called and saving stops, with no error control
               // and no error shown by the base class.
               FixErrors();
               errorControl = null;
               showError = false;
               return false;
           }

            if (_osotExe == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " EvteTo Horizon OSOT "+Message.Application+". \r\n" +
                    Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.OSOT,
                    txtParentActionName.Text);
                errorControl = null;
                showError = false;
                return false;
            }

            // The user name is trimmed before validation and again before it is stored.
            if (!CommonUtil.ValidateOsUserName(adminUserName.Text.Trim()))
            {
                CommonUtil.ShowMessageBox(Message.InvalidAdminUsername, txtParentActionName.Text);
                errorControl = null;
                showError = false;
                return false;
            }

            // Doubled braces are literal braces in string.Format. The five text fields sit inside
            // single quotes, while Autologon and CopyProfile are written bare as lower-case true
            // or false.
            string template = "{{'TimeZone':'{0}','InputLocale':'{1}','SystemLocale':'{2}','AdminUsername':'{3}','AdminPassword':'{4}'," +
                "'Autologon':{5},'CopyProfile':{6}}}";

            // basic info
            PropertyManager["TimeZone"].StringValue = timeZoneComboBox.SelectedValue as string;
            PropertyManager["InputLocale"].StringValue = inputLocaleComboBox.SelectedValue as string;
            PropertyManager["SystemLocale"].StringValue = systemLocaleComboBox.SelectedValue as string;

            // admin info
            PropertyManager["AdminUsername"].StringValue = adminUserName.Text.Trim();
            PropertyManager["AdminPassword"].StringValue = adminPassword.Text.Trim();
            PropertyManager["Autologon"].BooleanValue = autologonCheckbox.Checked;
            PropertyManager["CopyProfile"].BooleanValue = copyProfileCheckBox.Checked;

            // The name and password are quoted values: a backslash or single quote in them is escaped.
            string paramCfg = string.Format(template,
                    PropertyManager["TimeZone"].StringValue,
                    PropertyManager["InputLocale"].StringValue,
                    PropertyManager["SystemLocale"].StringValue,
                    PropertyManager["AdminUsername"].StringValue.Replace("\\", "\\\\").Replace("'", "\\'"),
                    PropertyManager["AdminPassword"].StringValue.Replace("\\", "\\\\").Replace("'", "\\'"),
                    PropertyManager["Autologon"].BooleanValue.ToString().ToLower(),
                    PropertyManager["CopyProfile"].BooleanValue.ToString().ToLower());
            string disableAVArgs = IsDisableAntivirusInFirstLogon() ? "-DisableAntivirus" : string.Empty;
            // Example: with Autologon checked, the config holds 'Autologon':true. The whole string
            // is URI-escaped (a space becomes %20) and prefixed with -mdtg. When antivirus is not
            // disabled, the empty flag leaves a trailing space that Trim removes.
            PropertyManager["GeneralizeCfg"].StringValue = ("-mdtg " + Uri.EscapeUriString(paramCfg) + " " + disableAVArgs).Trim();

            // Only the file name of the executable is stored, not its full path.
            PropertyManager["OsotToolFileName"].StringValue = Path.GetFileName(_osotExe);
            return base.ApplyChanges(out errorControl, out showError);
        }
        
        private void showPwdButton_Click(object sender, EventArgs e)
        {
            // The button text tracks the state. "-" means the password is hidden, so a click
            // clears PasswordChar to reveal it and sets the text to "*"; the next click masks it
            // again and restores "-".
            bool show = "-".Equals(((Button)sender).Text);
            adminPassword.PasswordChar = show ? '\0':'*';
            ((Button)sender).Text = show ? "*" : "-";
        }

        #region Common method
        /// <summary>
        /// Climbs ParentNode links to the topmost node so the XPath search covers the whole
        /// task-sequence document, not just this step. Only the first SecurityCfg variable is
        /// checked, and lower-casing lets "-Antivirus Disable" match as well.
        /// </summary>
        private bool IsDisableAntivirusInFirstLogon()
        {
            System.Xml.XmlNode parentNode = _pageData.currentNode;
            while (parentNode.ParentNode != null)
            {
                parentNode = parentNode.ParentNode;
            }
            System.Xml.XmlNode node = parentNode.SelectSingleNode("//variable[@name='SecurityCfg']");
            if (node != null && node.InnerText.ToLower().Contains("-antivirus disable"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by all combo boxes, text boxes and check boxes, so any edit on the page sets the
        /// dirty flag.
        /// </summary>
        private void SelectedValueChanged(object sender, EventArgs e)
        {
            SetDirtyFlag(true);
        }
        #endregion
    }

    
}
