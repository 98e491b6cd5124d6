namespace EvteTo.BDD.TaskAction.forms
{
    partial class HorizonAgentControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HorizonAgentControl));
            this.ipVerComboBox = new System.Windows.Forms.ComboBox();
            this.ipVerLabel = new System.Windows.Forms.Label();
            this.rdpLabel = new System.Windows.Forms.Label();
            this.rdpComboBox = new System.Windows.Forms.ComboBox();
            this.featureGroupBox = new System.Windows.Forms.GroupBox();
            this.verLabel = new System.Windows.Forms.Label();
            this.urlContentRedirCheckBox = new System.Windows.Forms.CheckBox();
            this.uncPathRedirCheckBox = new System.Windows.Forms.CheckBox();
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
            // ipVerComboBox
            // 
            resources.ApplyResources(this.ipVerComboBox, "ipVerComboBox");
            this.ipVerComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.ipVerComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ipVerComboBox.FormattingEnabled = true;
            this.ipVerComboBox.Name = "ipVerComboBox";
            this.ipVerComboBox.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // ipVerLabel
            // 
            resources.ApplyResources(this.ipVerLabel, "ipVerLabel");
            this.ipVerLabel.Name = "ipVerLabel";
            // 
            // rdpLabel
            // 
            resources.ApplyResources(this.rdpLabel, "rdpLabel");
            this.rdpLabel.Name = "rdpLabel";
            // 
            // rdpComboBox
            // 
            resources.ApplyResources(this.rdpComboBox, "rdpComboBox");
            this.rdpComboBox.FormattingEnabled = true;
            this.rdpComboBox.Name = "rdpComboBox";
            this.rdpComboBox.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // featureGroupBox
            // 
            resources.ApplyResources(this.featureGroupBox, "featureGroupBox");
            this.featureGroupBox.Name = "featureGroupBox";
            this.featureGroupBox.TabStop = false;
            // 
            // verLabel
            // 
            resources.ApplyResources(this.verLabel, "verLabel");
            this.verLabel.Name = "verLabel";
            // 
            // urlContentRedirCheckBox
            // 
            resources.ApplyResources(this.urlContentRedirCheckBox, "urlContentRedirCheckBox");
            this.urlContentRedirCheckBox.Name = "urlContentRedirCheckBox";
            this.urlContentRedirCheckBox.UseVisualStyleBackColor = true;
            this.urlContentRedirCheckBox.CheckedChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // uncPathRedirCheckBox
            // 
            resources.ApplyResources(this.uncPathRedirCheckBox, "uncPathRedirCheckBox");
            this.uncPathRedirCheckBox.Name = "uncPathRedirCheckBox";
            this.uncPathRedirCheckBox.UseVisualStyleBackColor = true;
            this.uncPathRedirCheckBox.CheckedChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // HorizonAgentControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uncPathRedirCheckBox);
            this.Controls.Add(this.urlContentRedirCheckBox);
            this.Controls.Add(this.verLabel);
            this.Controls.Add(this.featureGroupBox);
            this.Controls.Add(this.rdpLabel);
            this.Controls.Add(this.rdpComboBox);
            this.Controls.Add(this.ipVerLabel);
            this.Controls.Add(this.ipVerComboBox);
            this.Name = "HorizonAgentControl";
            this.Load += new System.EventHandler(this.HorizonAgentControl_Load);
            this.Controls.SetChildIndex(this.ipVerComboBox, 0);
            this.Controls.SetChildIndex(this.ipVerLabel, 0);
            this.Controls.SetChildIndex(this.rdpComboBox, 0);
            this.Controls.SetChildIndex(this.rdpLabel, 0);
            this.Controls.SetChildIndex(this.featureGroupBox, 0);
            this.Controls.SetChildIndex(this.txtParentActionType, 0);
            this.Controls.SetChildIndex(this.txtParentActionDescription, 0);
            this.Controls.SetChildIndex(this.txtParentActionName, 0);
            this.Controls.SetChildIndex(this.verLabel, 0);
            this.Controls.SetChildIndex(this.urlContentRedirCheckBox, 0);
            this.Controls.SetChildIndex(this.uncPathRedirCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox ipVerComboBox;
        private System.Windows.Forms.Label ipVerLabel;
        private System.Windows.Forms.Label rdpLabel;
        private System.Windows.Forms.ComboBox rdpComboBox;
        private System.Windows.Forms.GroupBox featureGroupBox;
        private System.Windows.Forms.Label verLabel;
        private System.Windows.Forms.CheckBox urlContentRedirCheckBox;
        private System.Windows.Forms.CheckBox uncPathRedirCheckBox;
    }
}
