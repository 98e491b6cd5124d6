/*
 * Provides the task sequence action page that configures an App Volumes Agent install: it shows
 * the detected installer version, edits a server address, port and certificate-validation choice,
 * and saves them as step properties. The constructor fills the parent action captions, records the
 * deployment share path and adjusts layout by UI language. The Load handler then locates the
 * installer, reads saved properties into an AppVolumesAgent object and binds the controls to it.
 * ApplyChanges validates the edited values and writes them back, and text or check changes mark
 * the page dirty.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.BDD.Workbench;
using EvteTo.BDD.TaskAction.common;
using EvteTo.BDD.TaskAction.Properties;
using Message = EvteTo.BDD.TaskAction.Properties.Message;
using EvteTo.BDD.TaskAction.model;

namespace EvteTo.BDD.TaskAction.forms
{
#pragma warning disable CS0618 // Type or member is obsolete
    public class AppVolumesAgentControl : TaskSequenceActionControl
#pragma warning restore CS0618 // Type or member is obsolete
    {
        #region FIELDS

        /// <summary>
        /// Model that the three editable controls are bound to in Load; ApplyChanges reads the
        /// values it saves from this object rather than from the controls.
        /// </summary>
        private AppVolumesAgent _config = new AppVolumesAgent();
        /// <summary>
        /// Full installer path returned by ValidateMsiInstaller, or null when none was found; only
        /// its file name is saved.
        /// </summary>
        private string _installer;
        private string _productName;
        private string _currentVersion;
        /// <summary>
        /// Set at the start of Load, so a call to ApplyChanges before the page has loaded skips all
        /// validation and saving.
        /// </summary>
        private bool _uiLoaded = false;

        #endregion

        #region CONTROLS

        private System.ComponentModel.IContainer components;
        private Label addressLabel;
        private TextBox addressTextBox;
        private Label portLabel;
        private TextBox portTextBox;
        private ErrorProvider errorProvider1;
        private Label verLabel;
        private CheckBox disableSSLCertiValidationCheckBox;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// support no Argument constructor for design mode
        /// </summary>
        public AppVolumesAgentControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the deployment share path on CommonUtil here, so it is already set when Load later
        /// looks for the installer.
        /// </summary>
        public AppVolumesAgentControl(SmsPageData pageData)
            : base(pageData)
        {
            InitializeComponent();
            this.txtParentActionType.Text = "EvteTo Horizon " + Message.Installation;
            this.txtParentActionName.Text = "App Volumes Agent";
            CommonUtil.DeploymentPath = MdtBasicInfo.CurrentDeploymentShareLocation(pageData.PSDriveName);
            string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            ChangeLayoutBylanguage(lang);
            this.Initialized = true;
        }

        /// <summary>
        /// Only Spanish changes the layout: the address box is passed to CommonUtil.MoveControl
        /// with offsets 15 and 0, and other languages keep the designer layout.
        /// </summary>
        private void ChangeLayoutBylanguage(string language)
        {
            if (LanguageSupport.es.ToString().Equals(language))
            {
                CommonUtil.MoveControl(addressTextBox, 15, 0);
            }
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// Checks run in order and stop at the first failure: control errors, a missing installer,
        /// the address, then the port. Only when all of them pass are the four properties written
        /// and the base result returned.
        /// </summary>
        protected override bool ApplyChanges(out Control errorControl, out bool showError)
        {
            if (!this._uiLoaded)
            {
                return base.ApplyChanges(out errorControl, out showError);
            }

            // When HasError finds an error, FixErrors runs and the page still reports failure,
            // with no control to focus.
            if (this.HasError(out errorControl))
            {
                this.FixErrors();
                errorControl = null;
                showError = true;
                return false;
            }

            // The installer lookup happens only in Load, so a missing installer is reported again
            // on every save attempt.
            if (this._installer == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " App Volumes Agent " + Message.Installer + ". \r\n"
                    + Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.AppVolumesAgent, this.txtParentActionName.Text);
                showError = false;
                return false;
            }

            // Validation runs on the trimmed text box value, and the trimmed value is saved.
            if (!CommonUtil.ValidateFQDN(this.addressTextBox.Text.Trim()))
            {
                CommonUtil.ShowMessageBox(Message.InvalidAddress, this.txtParentActionName.Text);
                showError = false;
                return false;
            }

            if (!CommonUtil.ValidatePort(this.portTextBox.Text.Trim()))
            {
                CommonUtil.ShowMessageBox(Message.InvalidPort, this.txtParentActionName.Text);
                showError = false;
                return false;
            }

            this.PropertyManager["Installer"].StringValue = Path.GetFileName(this._installer);
            this.PropertyManager["IP"].StringValue = this._config.Address.Trim();
            this.PropertyManager["PORT"].StringValue = this._config.Port.Trim();
            // The stored flag is inverted: a checked box makes DisableCertificateValidation true,
            // which saves 0, and an unchecked box saves 1.
            this.PropertyManager["EnforceSSLCertificateValidation"].StringValue = this._config.DisableCertificateValidation ? "0" : "1";
            return base.ApplyChanges(out errorControl, out showError);
        }

        #endregion

        #region EVENT HANDLERS

        private void AppVolumesControl_Load(object sender, EventArgs e)
        {
            this._uiLoaded = true;
            _installer = CommonUtil.ValidateMsiInstaller(SupportProduct.AppVolumesAgent, "App Volumes Agent", out _productName, out _currentVersion);

            if (_installer == null)
            {
                CommonUtil.ShowMessageBox(Message.NotFound_PromptText_1 + " App Volumes Agent " + Message.Installer + ". \r\n"
                    + Message.NotFound_PromptText_2 + " " + DeploymentShareFolder.AppVolumesAgent, this.txtParentActionName.Text);
                return;
            }

            CommonUtil.PrintVersionInfo(this.verLabel, _productName, _currentVersion);
            // Defaults the port to 443. Each saved property that is non-empty then overrides the
            // default or the model field.
            this._config.Port = "443";
            if (!string.IsNullOrEmpty(PropertyManager["IP"].StringValue))
            {
                this._config.Address = PropertyManager["IP"].StringValue;
            }
            if (!string.IsNullOrEmpty(PropertyManager["PORT"].StringValue))
            {
                this._config.Port = PropertyManager["PORT"].StringValue;
            }
            if (!string.IsNullOrEmpty(PropertyManager["EnforceSSLCertificateValidation"].StringValue))
            {
                // Only the exact string 0 turns validation off; 1 or any other non-empty value
                // leaves the box unchecked.
                this._config.DisableCertificateValidation = "0".Equals(PropertyManager["EnforceSSLCertificateValidation"].StringValue);
            }
            // AppVolumesAgent raises no change notice, so the bindings are added once the values are set.
            this.addressTextBox.DataBindings.Add("Text", this._config, "Address", true, DataSourceUpdateMode.OnPropertyChanged);
            this.portTextBox.DataBindings.Add("Text", this._config, "Port", true, DataSourceUpdateMode.OnPropertyChanged);
            this.disableSSLCertiValidationCheckBox.DataBindings.Add("Checked", this._config, "DisableCertificateValidation", true, DataSourceUpdateMode.OnPropertyChanged);
        }
		
		/// <summary>
		/// Any edit to the address or port text, or a click on the check box, marks the step as
		/// changed.
		/// </summary>
		private void SelectedValueChanged(object sender, EventArgs e)
        {
            this.SetDirtyFlag(true);
        }

        private void disableSSLCertiValidationCheckBox_Click(object sender, EventArgs e)
        {
            this.SelectedValueChanged(sender, e);
        }

        #endregion

        #region AUTO GENERATED

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control takes its text, position and error-icon settings from this control's
        /// resource file, and BeginInit and EndInit on the error provider bracket the setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppVolumesAgentControl));
            this.addressLabel = new Label();
            this.addressTextBox = new TextBox();
            this.portLabel = new Label();
            this.portTextBox = new TextBox();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.verLabel = new Label();
            this.disableSSLCertiValidationCheckBox = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtParentActionType
            // 
            resources.ApplyResources(this.txtParentActionType, "txtParentActionType");
            this.errorProvider1.SetError(this.txtParentActionType, resources.GetString("txtParentActionType.Error"));
            this.errorProvider1.SetIconAlignment(this.txtParentActionType, ((ErrorIconAlignment)(resources.GetObject("txtParentActionType.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.txtParentActionType, ((int)(resources.GetObject("txtParentActionType.IconPadding"))));
            // 
            // txtParentActionDescription
            // 
            resources.ApplyResources(this.txtParentActionDescription, "txtParentActionDescription");
            this.errorProvider1.SetError(this.txtParentActionDescription, resources.GetString("txtParentActionDescription.Error"));
            this.errorProvider1.SetIconAlignment(this.txtParentActionDescription, ((ErrorIconAlignment)(resources.GetObject("txtParentActionDescription.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.txtParentActionDescription, ((int)(resources.GetObject("txtParentActionDescription.IconPadding"))));
            // 
            // txtParentActionName
            // 
            resources.ApplyResources(this.txtParentActionName, "txtParentActionName");
            this.errorProvider1.SetError(this.txtParentActionName, resources.GetString("txtParentActionName.Error"));
            this.errorProvider1.SetIconAlignment(this.txtParentActionName, ((ErrorIconAlignment)(resources.GetObject("txtParentActionName.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.txtParentActionName, ((int)(resources.GetObject("txtParentActionName.IconPadding"))));
            // 
            // addressLabel
            // 
            resources.ApplyResources(this.addressLabel, "addressLabel");
            this.errorProvider1.SetError(this.addressLabel, resources.GetString("addressLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.addressLabel, ((ErrorIconAlignment)(resources.GetObject("addressLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.addressLabel, ((int)(resources.GetObject("addressLabel.IconPadding"))));
            this.addressLabel.Name = "addressLabel";
            // 
            // addressTextBox
            // 
            resources.ApplyResources(this.addressTextBox, "addressTextBox");
            this.errorProvider1.SetError(this.addressTextBox, resources.GetString("addressTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.addressTextBox, ((ErrorIconAlignment)(resources.GetObject("addressTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.addressTextBox, ((int)(resources.GetObject("addressTextBox.IconPadding"))));
            this.addressTextBox.Name = "addressTextBox";
            this.addressTextBox.TextChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.errorProvider1.SetError(this.portLabel, resources.GetString("portLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.portLabel, ((ErrorIconAlignment)(resources.GetObject("portLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.portLabel, ((int)(resources.GetObject("portLabel.IconPadding"))));
            this.portLabel.Name = "portLabel";
            // 
            // portTextBox
            // 
            resources.ApplyResources(this.portTextBox, "portTextBox");
            this.errorProvider1.SetError(this.portTextBox, resources.GetString("portTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.portTextBox, ((ErrorIconAlignment)(resources.GetObject("portTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.portTextBox, ((int)(resources.GetObject("portTextBox.IconPadding"))));
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.TextChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // verLabel
            // 
            resources.ApplyResources(this.verLabel, "verLabel");
            this.errorProvider1.SetError(this.verLabel, resources.GetString("verLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.verLabel, ((ErrorIconAlignment)(resources.GetObject("verLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.verLabel, ((int)(resources.GetObject("verLabel.IconPadding"))));
            this.verLabel.Name = "verLabel";
            // 
            // disableSSLCertiValidationCheckBox
            // 
            resources.ApplyResources(this.disableSSLCertiValidationCheckBox, "disableSSLCertiValidationCheckBox");
            this.errorProvider1.SetError(this.disableSSLCertiValidationCheckBox, resources.GetString("disableSSLCertiValidationCheckBox.Error"));
            this.errorProvider1.SetIconAlignment(this.disableSSLCertiValidationCheckBox, ((ErrorIconAlignment)(resources.GetObject("disableSSLCertiValidationCheckBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.disableSSLCertiValidationCheckBox, ((int)(resources.GetObject("disableSSLCertiValidationCheckBox.IconPadding"))));
            this.disableSSLCertiValidationCheckBox.Name = "disableSSLCertiValidationCheckBox";
            this.disableSSLCertiValidationCheckBox.UseVisualStyleBackColor = true;
            this.disableSSLCertiValidationCheckBox.Click += new System.EventHandler(this.disableSSLCertiValidationCheckBox_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.disableSSLCertiValidationCheckBox);
            this.Controls.Add(this.verLabel);
            this.Controls.Add(this.portTextBox);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.addressTextBox);
            this.Controls.Add(this.addressLabel);
            this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.errorProvider1.SetIconAlignment(this, ((ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "AppVolumesAgentControl";
            this.Load += new System.EventHandler(this.AppVolumesControl_Load);
            this.Controls.SetChildIndex(this.txtParentActionType, 0);
            this.Controls.SetChildIndex(this.txtParentActionDescription, 0);
            this.Controls.SetChildIndex(this.txtParentActionName, 0);
            this.Controls.SetChildIndex(this.addressLabel, 0);
            this.Controls.SetChildIndex(this.addressTextBox, 0);
            this.Controls.SetChildIndex(this.portLabel, 0);
            this.Controls.SetChildIndex(this.portTextBox, 0);
            this.Controls.SetChildIndex(this.verLabel, 0);
            this.Controls.SetChildIndex(this.disableSSLCertiValidationCheckBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
