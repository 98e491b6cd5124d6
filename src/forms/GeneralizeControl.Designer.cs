namespace EvteTo.BDD.TaskAction.forms
{
    partial class GeneralizeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralizeControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.timeZoneComboBox = new System.Windows.Forms.ComboBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.label2 = new System.Windows.Forms.Label();
            this.inputLocaleComboBox = new System.Windows.Forms.ComboBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.systemLocaleComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.showPwdButton = new System.Windows.Forms.Button();
            this.adminPassword = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.adminUserName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.autologonCheckbox = new System.Windows.Forms.CheckBox();
            this.copyProfileCheckBox = new System.Windows.Forms.CheckBox();
            this.timeZoneItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeZoneItemBindingSource)).BeginInit();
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
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.timeZoneComboBox);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // timeZoneComboBox
            // 
            resources.ApplyResources(this.timeZoneComboBox, "timeZoneComboBox");
            this.timeZoneComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.timeZoneComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.timeZoneComboBox.FormattingEnabled = true;
            this.timeZoneComboBox.Name = "timeZoneComboBox";
            this.timeZoneComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.inputLocaleComboBox);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // inputLocaleComboBox
            // 
            resources.ApplyResources(this.inputLocaleComboBox, "inputLocaleComboBox");
            this.inputLocaleComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.inputLocaleComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.inputLocaleComboBox.FormattingEnabled = true;
            this.inputLocaleComboBox.Name = "inputLocaleComboBox";
            this.inputLocaleComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.Panel1.Controls.Add(this.label3);
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            this.splitContainer3.Panel2.Controls.Add(this.systemLocaleComboBox);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // systemLocaleComboBox
            // 
            resources.ApplyResources(this.systemLocaleComboBox, "systemLocaleComboBox");
            this.systemLocaleComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.systemLocaleComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.systemLocaleComboBox.FormattingEnabled = true;
            this.systemLocaleComboBox.Name = "systemLocaleComboBox";
            this.systemLocaleComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.showPwdButton);
            this.groupBox1.Controls.Add(this.adminPassword);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.adminUserName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.autologonCheckbox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // showPwdButton
            // 
            resources.ApplyResources(this.showPwdButton, "showPwdButton");
            this.showPwdButton.Name = "showPwdButton";
            this.showPwdButton.UseVisualStyleBackColor = true;
            this.showPwdButton.Click += new System.EventHandler(this.showPwdButton_Click);
            // 
            // adminPassword
            // 
            resources.ApplyResources(this.adminPassword, "adminPassword");
            this.adminPassword.Name = "adminPassword";
            this.adminPassword.PasswordChar = '*';
            this.adminPassword.TextChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // adminUserName
            // 
            resources.ApplyResources(this.adminUserName, "adminUserName");
            this.adminUserName.Name = "adminUserName";
            this.adminUserName.TextChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // autologonCheckbox
            // 
            resources.ApplyResources(this.autologonCheckbox, "autologonCheckbox");
            this.autologonCheckbox.Checked = true;
            this.autologonCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autologonCheckbox.Name = "autologonCheckbox";
            this.autologonCheckbox.UseVisualStyleBackColor = true;
            this.autologonCheckbox.CheckedChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // copyProfileCheckBox
            // 
            resources.ApplyResources(this.copyProfileCheckBox, "copyProfileCheckBox");
            this.copyProfileCheckBox.Checked = true;
            this.copyProfileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.copyProfileCheckBox.Name = "copyProfileCheckBox";
            this.copyProfileCheckBox.UseVisualStyleBackColor = true;
            this.copyProfileCheckBox.CheckedChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // GeneralizeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.copyProfileCheckBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.splitContainer1);
            this.Name = "GeneralizeControl";
            this.Load += new System.EventHandler(this.GeneralizeControl_Load);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.splitContainer2, 0);
            this.Controls.SetChildIndex(this.splitContainer3, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.copyProfileCheckBox, 0);
            this.Controls.SetChildIndex(this.txtParentActionType, 0);
            this.Controls.SetChildIndex(this.txtParentActionDescription, 0);
            this.Controls.SetChildIndex(this.txtParentActionName, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeZoneItemBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox timeZoneComboBox;
        private System.Windows.Forms.BindingSource timeZoneItemBindingSource;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox inputLocaleComboBox;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox systemLocaleComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox adminUserName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox autologonCheckbox;
        private System.Windows.Forms.CheckBox copyProfileCheckBox;
        private System.Windows.Forms.MaskedTextBox adminPassword;
        private System.Windows.Forms.Button showPwdButton;
    }
}
