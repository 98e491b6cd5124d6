// Stand-in for the Deployment Workbench (host program): the base step page, its page data and the
// property manager over the step's variables. Only the members the plug-in calls are here.
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.BDD.Workbench
{
    public class SmsPageData
    {
        /// <summary>The deployment share's drive name, such as DS001.</summary>
        public string PSDriveName { get; set; }

        /// <summary>The step element inside the task sequence document.</summary>
        public XmlNode currentNode { get; set; }
    }

    public class TaskSequenceProperty
    {
        private readonly XmlElement _step;
        private readonly string _name;

        internal TaskSequenceProperty(XmlElement step, string name)
        {
            _step = step;
            _name = name;
        }

        public string StringValue
        {
            get { return Variable()?.InnerText ?? string.Empty; }
            set
            {
                var variable = Variable();
                if (variable == null)
                {
                    var list = _step["defaultVarList"] ?? (XmlElement)_step.PrependChild(_step.OwnerDocument.CreateElement("defaultVarList"));
                    variable = (XmlElement)list.AppendChild(_step.OwnerDocument.CreateElement("variable"));
                    variable.SetAttribute("name", _name);
                    variable.SetAttribute("property", _name);
                }
                variable.InnerText = value ?? string.Empty;
            }
        }

        private XmlElement Variable()
        {
            return (XmlElement)_step.SelectSingleNode("defaultVarList/variable[@name='" + _name + "']");
        }

        public bool BooleanValue
        {
            get { return bool.TryParse(StringValue, out var result) && result; }
            set { StringValue = value ? "true" : "false"; }
        }
    }

    public class TaskSequencePropertyManager
    {
        private readonly XmlElement _step;

        public TaskSequencePropertyManager(XmlElement step)
        {
            _step = step;
        }

        public TaskSequenceProperty this[string name] => new TaskSequenceProperty(_step, name);
    }

    public class TaskSequenceActionControl : UserControl
    {
        protected TextBox txtParentActionType = new TextBox { Location = new System.Drawing.Point(10, 5), Width = 360, ReadOnly = true };
        protected TextBox txtParentActionName = new TextBox { Location = new System.Drawing.Point(10, 30), Width = 360 };
        protected TextBox txtParentActionDescription = new TextBox { Location = new System.Drawing.Point(10, 55), Width = 360 };

        private readonly SmsPageData _pageData;

        public TaskSequenceActionControl()
        {
            Controls.Add(txtParentActionType);
            Controls.Add(txtParentActionName);
            Controls.Add(txtParentActionDescription);
        }

        public TaskSequenceActionControl(SmsPageData pageData) : this()
        {
            _pageData = pageData;
            PropertyManager = new TaskSequencePropertyManager((XmlElement)pageData.currentNode);
        }

        public bool Initialized { get; set; }

        public TaskSequencePropertyManager PropertyManager { get; }

        /// <summary>What the host calls on OK: true when the page's values were saved.</summary>
        public bool Apply()
        {
            return ApplyChanges(out _, out _);
        }

        /// <summary>Saves the step's name and description, the part of a step the host owns.</summary>
        protected virtual bool ApplyChanges(out Control errorControl, out bool showError)
        {
            showError = false;
            if (HasError(out errorControl))
            {
                return false;
            }
            var step = (XmlElement)_pageData.currentNode;
            step.SetAttribute("name", txtParentActionName.Text);
            step.SetAttribute("description", txtParentActionDescription.Text);
            return true;
        }

        /// <summary>A step needs a name.</summary>
        public bool HasError(out Control errorControl)
        {
            errorControl = string.IsNullOrWhiteSpace(txtParentActionName.Text) ? txtParentActionName : null;
            return errorControl != null;
        }

        /// <summary>Takes the user to the field in error.</summary>
        public void FixErrors()
        {
            if (HasError(out var errorControl))
            {
                errorControl.Focus();
            }
        }

        /// <summary>The example host asks nothing about unsaved changes, so the flag is not kept.</summary>
        public void SetDirtyFlag(bool dirty)
        {
        }
    }
}
