/*
 * Provides an editor page for a task-sequence action that lets the user choose which installer
 * features to install. On load it finds the exe installer, extracts its msi into the deployment
 * share when the msi folder is missing, and reads the msi's feature list. It then builds one
 * checkbox per feature into three group boxes and re-checks them from the saved "Feature"
 * property. On apply it gathers the checked codes, adds parent and fixed codes, and stores the
 * comma-joined list with the installer file name. The fields _uiLoaded and _exeInstaller are both
 * set by the load handler and decide whether apply validates at all and whether it can save.
 */
using Microsoft.BDD.Workbench;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EvteTo.BDD.TaskAction.common;
using EvteTo.BDD.TaskAction.Properties;
using Message = EvteTo.BDD.TaskAction.Properties.Message;

namespace EvteTo.BDD.TaskAction.forms
{
    public class EvteToToolsControl : TaskSequenceActionControl
    {
        /// <summary>
        /// Set at the very start of the Load handler, even if later steps there fail; while false,
        /// ApplyChanges skips all checks and defers to the base class.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// Full path of the exe installer, assigned only after both the exe and the extracted msi
        /// were found; ApplyChanges refuses to save while it is null.
        /// </summary>
        private string _exeInstaller;

        // Variables used by the Control Designer.
        private IContainer components;

        // Controls used by the class control.
        private GroupBox deviceDriverGroupBox;
        private GroupBox vmciGroupBox;
        private GroupBox toolboxGroupBox;
        private Label verLabel;

        // The default constructor. Needed by the framework.
        public EvteToToolsControl()
            : base()
        {
            this.InitializeComponent();
        }

        // Constructor that the TaskActionEditor will use
        public EvteToToolsControl(SmsPageData pageData)
            : base(pageData)
        {
            this.InitializeComponent();
            txtParentActionType.Text = "EvteTo Horizon " + Message.Installation;
            txtParentActionName.Text = "EvteTo Tools";
            // Written to static CommonUtil state from pageData.PSDriveName, so every instance of
            // this control overwrites the same value.
            CommonUtil.DeploymentPath = MdtBasicInfo.CurrentDeploymentShareLocation(pageData.PSDriveName);
            // Width is pinned at 398 while height may range from 520 to 1040; AutoScroll shows
            // scroll bars when the checkboxes laid out by DrawCheckBox need more room.
            MinimumSize = new Size(398, 520);
            MaximumSize = new Size(398, 1040);
            AutoScroll = true;
            Initialized = true;
        }

        // Called when the control is asked to apply its values.
        protected override bool ApplyChanges(out Control errorControl, out bool showError)
        {
            if (!_uiLoaded) return base.ApplyChanges(out errorControl, out showError);

            // On a validation error FixErrors runs and false is returned with showError false, so
            // the page stays unsaved without the base class raising its own error display.
            if (HasError(out errorControl))
            {
                this.FixErrors();
                errorControl = null;
                showError = false;
                return false;
            }

            if (_exeInstaller == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 +
                    " EvteTo Tools " + Message.Installer + ". \r\n" + Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.EvteToTools, txtParentActionName.Text);
                errorControl = null;
                showError = false;
                return false;
            }

            var toolboxFeature = CommonUtil.GetInstallFeature(toolboxGroupBox);
            var vmciFeature = CommonUtil.GetInstallFeature(vmciGroupBox);
            var driverFeature = CommonUtil.GetInstallFeature(deviceDriverGroupBox);
            // Every code is appended with a leading comma, so a non-empty builder always starts
            // with ',', which Substring(1) strips before saving.
            StringBuilder installedFeature = new StringBuilder();
            if (!string.IsNullOrEmpty(toolboxFeature))
            {
                installedFeature.Append(",").Append(toolboxFeature);
            }
            if (!string.IsNullOrEmpty(vmciFeature))
            {
                installedFeature.Append(",").Append(vmciFeature);
                // A checked child implies its parent: ",X" lacks "VMCI", so ",VMCI" is appended.
                // This is a substring test, so any appended text already containing "VMCI"
                // suppresses it.
                if (!installedFeature.ToString().Contains("VMCI"))
                {
                    installedFeature.Append(",").Append("VMCI");
                }
            }
            if (!string.IsNullOrEmpty(driverFeature))
            {
                installedFeature.Append(",").Append(driverFeature);
                if (!installedFeature.ToString().Contains("Drivers"))
                {
                    installedFeature.Append(",").Append("Drivers");
                }
            }

            if (installedFeature.Length > 0)
            {
                // Example: if only toolbox code A is checked, the builder holds ",A", and the
                // stored value becomes "A,TrayIcon,VGAuth,Common,Toolbox,Plugins,Unity". The fixed
                // codes are added only when at least one box was checked.
                installedFeature.Append(",").Append("TrayIcon,VGAuth,Common,Toolbox,Plugins,Unity");
                PropertyManager["Feature"].StringValue = installedFeature.ToString().Substring(1);
            }
            else
            {
                CommonUtil.ShowMessageBox(Message.NoInstallOptionSelected, txtParentActionName.Text);
                errorControl = null;
                showError = false;
                return false;
            }

            // Only the file name is stored, without its directory.
            PropertyManager["ExeInstaller"].StringValue = System.IO.Path.GetFileName(_exeInstaller);

            return base.ApplyChanges(out errorControl, out showError);
        }

        private void EvteToToolsControl_Load(object sender, EventArgs e)
        {
            _uiLoaded = true;
            WaitingForm waiting = new WaitingForm();
            try
            {
                string exeVmTools = CommonUtil.ValidateExeInstaller(
                    SupportProduct.EvteToTools, "EvteTo Tools", string.Empty, "EvteTo, Inc.");
                if (exeVmTools == null)
                {
                    CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 +
                    " EvteTo Tools " + Message.Installer + ". \r\n" + Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.EvteToTools, txtParentActionName.Text);
                    return;
                }

                // Extraction runs only when the "msi" folder is absent; an existing folder is
                // reused without checking what it holds.
                if (!System.IO.Directory.Exists(DeploymentShareFolder.EvteToTools + "msi"))
                {
                    waiting.Text = Message.PleaseWait;
                    waiting.SetInfo(Message.ExtractVmToolsMsi);
                    waiting.Show();
                    //Need to extract msi from the exe installer firstly
                    CommonUtil.ExtractEvteToToolsMsi(exeVmTools);
                    // If extraction throws, this Close is skipped and the catch block closes the
                    // waiting form instead.
                    waiting.Close();
                }

                //Just use the extract msi to get all of the features.
                string msiVmTools = CommonUtil.ValidateExtractedMsi(SupportProduct.EvteToTools);
                if (msiVmTools == null)
                {
                    CommonUtil.ShowMessageBox(Message.NotFoundVmToolsMsi, txtParentActionName.Text);
                    return;
                }

                // Assigned only after the msi check passes, so a failed load leaves it null and
                // apply is blocked.
                _exeInstaller = exeVmTools;

                FileVersionInfo info = CommonUtil.GetExeInstallerVersionInfo(_exeInstaller);
                CommonUtil.PrintVersionInfo(verLabel, info.ProductName, info.FileVersion);

                List<InstallationFeature> list = CommonUtil.QueryInstallerFeature(msiVmTools);

                DrawCheckBox(list, deviceDriverGroupBox.Controls, vmciGroupBox.Controls, toolboxGroupBox.Controls);
                if (!string.IsNullOrEmpty(PropertyManager["Feature"].StringValue))
                {
                    string features = PropertyManager["Feature"].StringValue;
                    CommonUtil.LoadLastCheckboxSelection(features, deviceDriverGroupBox.Controls);
                    CommonUtil.LoadLastCheckboxSelection(features, vmciGroupBox.Controls);
                    CommonUtil.LoadLastCheckboxSelection(features, toolboxGroupBox.Controls);
                    // Restoring the saved choices is no edit of the user's.
                    SetDirtyFlag(false);
                }
            }
            catch (Exception ex)
            {
                waiting.Close();
                CommonUtil.ShowMessageBox(ex.Message, null);
            }
        }

        /// <summary>
        /// Builds one checkbox per displayable feature, stacks each group's boxes vertically, then
        /// resizes the three group boxes and repositions two of them to fit.
        /// </summary>
        public void DrawCheckBox(List<InstallationFeature> list, Control.ControlCollection deviceGbControl, Control.ControlCollection vmciGbControl, Control.ControlCollection toolboxGbControl)
        {
            // Each group keeps its own next-Y position, starting at 20 and growing by each added
            // box's height.
            int lastYdevice = 20;
            int lastYvmci = 20;
            int lastToolbox = 20;
            CheckBox checkBox;
            Localization localization = new Localization(SupportProduct.EvteToTools, Localization.GetTwoLetterLanguageName());
            foreach (var element in list)
            {
                // Entries without text or description, entries with Order 0, and the parent codes
                // Drivers and VMCI are skipped; ApplyChanges adds those parents itself when a
                // child is checked.
                if (!string.IsNullOrEmpty(element.Text) && !string.IsNullOrEmpty(element.Description)
                    && !element.Code.Equals("Drivers") && !element.Code.Equals("VMCI") && element.Order != 0)
                {
                    // The localized name is used when available, otherwise the msi's own text;
                    // names of 60 or more characters get a 34-pixel box instead of 20 to fit a
                    // second line in the fixed 330 width.
                    string featureName = localization.GetFeatureName(element.Parent, element.Code) ?? element.Text;
                    checkBox = new CheckBox()
                    {
                        AutoSize = false,
                        Width = 330,
                        CheckAlign = ContentAlignment.TopLeft,
                        TextAlign = ContentAlignment.TopLeft,
                        Tag = element.Code,
                        Text = featureName,
                        Height = featureName.Length >= 60 ? 34 : 20,
                        Name = element.Code
                    };

                    // Registered with components so Dispose releases it along with the control.
                    ToolTip toolTip = new ToolTip(components);
                    string featureDescription = localization.GetFeatureDescription(element.Parent, element.Code) ?? element.Description ?? "";
                    toolTip.SetToolTip(checkBox, featureDescription);

                    if (element.IsSelectedByDefault())
                    {
                        checkBox.Checked = true;
                        // Audio and VMXNet stay unchecked even when the msi marks them as selected
                        // by default.
                        if (element.Code.Equals("Audio") || element.Code.Equals("VMXNet"))
                        {
                            checkBox.Checked = false;
                        }
                    }

                    checkBox.CheckedChanged += SelectedValueChanged;
                    // A feature whose parent matches none of these four codes is built but never
                    // added to any group box.
                    if (element.Parent.Equals("VMCI") || element.Parent.Equals("FileIntrospection"))
                    {
                        checkBox.Location = new Point(10, lastYvmci);
                        lastYvmci = lastYvmci + checkBox.Height;
                        vmciGbControl.Add(checkBox);
                    }
                    else if (element.Parent.Equals("Drivers"))
                    {
                        checkBox.Location = new Point(10, lastYdevice);
                        lastYdevice = lastYdevice + checkBox.Height;
                        deviceGbControl.Add(checkBox);
                    }
                    else if (element.Parent.Equals("Toolbox"))
                    {
                        checkBox.Location = new Point(10, lastToolbox);
                        lastToolbox = lastToolbox + checkBox.Height;
                        toolboxGbControl.Add(checkBox);
                    }
                }
            }

            // Each group gets 10 pixels below its last box, e.g. two 20-pixel toolbox boxes give
            // lastToolbox 60 and a height of 70.
            toolboxGroupBox.Height = lastToolbox + 10;
            deviceDriverGroupBox.Height = lastYdevice + 10;
            vmciGroupBox.Height = lastYvmci + 10;
            this.Height = deviceDriverGroupBox.Height + toolboxGroupBox.Height + vmciGroupBox.Height + 20;
            // Example: with lastToolbox 60 (height 70) and lastYdevice 80 (height 90), the driver
            // box sits at y 225 and the VMCI box at 70+90+160 = 320.
            deviceDriverGroupBox.Location = new Point(17, lastToolbox + 165);
            vmciGroupBox.Location = new Point(17, toolboxGroupBox.Height + deviceDriverGroupBox.Height + 160);
        }

        /// <summary>
        /// Any checkbox toggle marks the page dirty; the Load handler clears this flag after
        /// restoring saved choices.
        /// </summary>
        private void SelectedValueChanged(object sender, EventArgs e) => SetDirtyFlag(true);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup: sizes and positions come from the resource file, and the Load
        /// handler that fills the checkboxes is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvteToToolsControl));
            this.deviceDriverGroupBox = new System.Windows.Forms.GroupBox();
            this.vmciGroupBox = new System.Windows.Forms.GroupBox();
            this.toolboxGroupBox = new System.Windows.Forms.GroupBox();
            this.verLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtParentActionType
            // 
            resources.ApplyResources(this.txtParentActionType, "txtParentActionType");
            // 
            // txtParentActionDescription
            // 
            resources.ApplyResources(this.txtParentActionDescription, "txtParentActionDescription");
            // 
            // txtParentActionName
            // 
            resources.ApplyResources(this.txtParentActionName, "txtParentActionName");
            // 
            // deviceDriverGroupBox
            // 
            resources.ApplyResources(this.deviceDriverGroupBox, "deviceDriverGroupBox");
            this.deviceDriverGroupBox.Name = "deviceDriverGroupBox";
            this.deviceDriverGroupBox.TabStop = false;
            // 
            // vmciGroupBox
            // 
            resources.ApplyResources(this.vmciGroupBox, "vmciGroupBox");
            this.vmciGroupBox.Name = "vmciGroupBox";
            this.vmciGroupBox.TabStop = false;
            // 
            // toolboxGroupBox
            // 
            resources.ApplyResources(this.toolboxGroupBox, "toolboxGroupBox");
            this.toolboxGroupBox.Name = "toolboxGroupBox";
            this.toolboxGroupBox.TabStop = false;
            // 
            // verLabel
            // 
            resources.ApplyResources(this.verLabel, "verLabel");
            this.verLabel.Name = "verLabel";
            // 
            // EvteToToolsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.verLabel);
            this.Controls.Add(this.toolboxGroupBox);
            this.Controls.Add(this.vmciGroupBox);
            this.Controls.Add(this.deviceDriverGroupBox);
            this.Name = "EvteToToolsControl";
            this.Load += new System.EventHandler(this.EvteToToolsControl_Load);
            this.Controls.SetChildIndex(this.txtParentActionType, 0);
            this.Controls.SetChildIndex(this.txtParentActionDescription, 0);
            this.Controls.SetChildIndex(this.txtParentActionName, 0);
            this.Controls.SetChildIndex(this.deviceDriverGroupBox, 0);
            this.Controls.SetChildIndex(this.vmciGroupBox, 0);
            this.Controls.SetChildIndex(this.toolboxGroupBox, 0);
            this.Controls.SetChildIndex(this.verLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
