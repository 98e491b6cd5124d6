// The host's part of a custom step page: creates the page for one step of a task sequence file,
// shows it with OK and Cancel, and on OK applies it and writes the file back.
// Usage: EvteTo.BDD.TaskAction.Example <ts.xml> <step name> <drive name>
// The step's type attribute names the page class in EvteTo.BDD.TaskAction.forms.
using System;
using System.Windows.Forms;
using System.Xml;
using EvteTo.BDD.TaskAction.forms;
using Microsoft.BDD.Workbench;

namespace EvteTo.BDD.TaskAction.Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: EvteTo.BDD.TaskAction.Example <ts.xml> <step name> <drive name>");
                return 2;
            }
            var document = new XmlDocument();
            document.Load(args[0]);
            var step = document.SelectSingleNode("//step[@name='" + args[1] + "']");
            if (step == null)
            {
                Console.Error.WriteLine("No step named " + args[1] + " in " + args[0]);
                return 2;
            }
            var pageData = new SmsPageData { PSDriveName = args[2], currentNode = step };
            var pageType = typeof(HorizonAgentControl).Assembly.GetType("EvteTo.BDD.TaskAction.forms." + step.Attributes["type"].Value, true);
            var page = (TaskSequenceActionControl)Activator.CreateInstance(pageType, pageData);

            var window = new Form { Text = args[1], ClientSize = new System.Drawing.Size(page.Width, page.Height + 30) };
            var ok = new Button { Text = "OK", Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            page.Dock = DockStyle.Fill;
            window.Controls.Add(page);
            window.Controls.Add(buttons);
            window.CancelButton = cancel;
            ok.Click += (sender, e) =>
            {
                if (!page.Apply())
                {
                    return;
                }
                document.Save(args[0]);
                foreach (XmlNode variable in step.SelectNodes("defaultVarList/variable"))
                {
                    Console.WriteLine(variable.Attributes["name"].Value + "=" + variable.InnerText);
                }
                window.DialogResult = DialogResult.OK;
            };
            return window.ShowDialog() == DialogResult.OK ? 0 : 1;
        }
    }
}
