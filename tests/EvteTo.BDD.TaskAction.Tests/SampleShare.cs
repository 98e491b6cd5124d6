using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.BDD.Workbench;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvteTo.BDD.TaskAction.Tests
{
    /// <summary>
    /// One sample share for the whole run (the plug-in keeps the first share it resolves), made by
    /// stubs/make-share.sh in a temp folder and registered as the toolkit's drive DS001. Each test
    /// gets its own copy of the task sequence.
    /// </summary>
    public static class SampleShare
    {
        public static readonly string Root;
        public static readonly string Folder;

        static SampleShare()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "EvteTo.BDD.TaskAction.slnx")))
            {
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            }
            var temp = Path.Combine(Path.GetTempPath(), "evteto-tests-" + Guid.NewGuid().ToString("N"));
            Folder = Path.Combine(temp, "share");
            Directory.CreateDirectory(Path.Combine(temp, "temp"));
            Run("bash", "\"" + Path.Combine(Root, "stubs", "make-share.sh") + "\" \"" + Folder + "\"");
            Environment.SetEnvironmentVariable("MDT_PERSISTENT_DRIVES", "DS001=" + Folder);
            Environment.SetEnvironmentVariable("temp", Path.Combine(temp, "temp"));
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "cmd") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        private static void Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        public static XmlElement Step(string name, string variables = "")
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(Folder, "Control", "TS001", "ts.xml"));
            var step = (XmlElement)document.SelectSingleNode("//step[@name='" + name + "']");
            step.InnerXml = "<defaultVarList>" + variables + "</defaultVarList>";
            return step;
        }

        public static string Var(XmlElement step, string name)
        {
            return step.SelectSingleNode("defaultVarList/variable[@name='" + name + "']")?.InnerText;
        }

        /// <summary>Creates the page as the Workbench does and shows it, so that its Load handler runs.</summary>
        public static T Open<T>(XmlElement step) where T : TaskSequenceActionControl
        {
            var page = (T)Activator.CreateInstance(typeof(T), new SmsPageData { PSDriveName = "DS001", currentNode = step });
            var window = new Form();
            window.Controls.Add(page);
            window.Show();
            return page;
        }

        public static TControl Find<TControl>(Control page, string name) where TControl : Control
        {
            return (TControl)page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Waits for the warnings that CommonUtil.ShowMessageBox opens on threads of their own,
        /// closes them, and gives their titles.
        /// </summary>
        public static string[] CloseWarnings(int count)
        {
            var deadline = DateTime.Now.AddSeconds(10);
            Form[] boxes;
            while ((boxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()).Length < count && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }
            foreach (var box in boxes)
            {
                box.Invoke((Action)box.Close);
            }
            return boxes.Select(box => box.Text).ToArray();
        }
    }
}
