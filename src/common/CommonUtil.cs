/*
 * Static helpers for the task-action dialogs: binding and restoring WinForms selections, finding
 * product installers under DeploymentPath\EvteTo\<product>, extracting MSI payloads from EXE
 * installers into the share, checking user input, and building option lists from PowerShell,
 * Windows or embedded resources. DeploymentPath is shared state read by every share-relative
 * helper and by DeploymentShareFolder, so it has to be set before any of them runs. Selections
 * round-trip as comma-separated tag strings: GetInstallFeature builds one from the checked boxes
 * and LoadLastCheckboxSelection ticks boxes back from it. Installer lookups return null when
 * nothing matches, and ValidateExeInstaller also raises a warning box on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.BDD.Workbench;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Deployment.WindowsInstaller.Linq;
using EvteTo.BDD.TaskAction.Properties;
using Message = EvteTo.BDD.TaskAction.Properties.Message;
using Process = System.Diagnostics.Process;
using ProcessWindowStyle = System.Diagnostics.ProcessWindowStyle;
using Runspace = System.Management.Automation.Runspaces.Runspace;

namespace EvteTo.BDD.TaskAction.common
{
    public class CommonUtil
    {
        /// <summary>
        /// Root of the deployment share that the installer lookups and DeploymentShareFolder build
        /// paths under; it starts null, and Path.Combine throws until it is assigned.
        /// </summary>
        public static string DeploymentPath;

        /// <summary>
        /// Manufacturer an installer must report, compared with ordinal, case-sensitive equality in
        /// ValidateMsiInstaller and as the default in ValidateExeInstaller.
        /// </summary>
        private const string CompanyInfo = "EvteTo, Inc.";

        // WIN32 api call to close installer once extraction is done.
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// DisplayMember and ValueMember must match ComboBoxItem's property names, and DropDownList
        /// blocks typed text so the selection is always an item from data.
        /// </summary>
        public static void BindDataToComboBox(ComboBox comboBox, List<ComboBoxItem> data)
        {
            comboBox.DataSource = data;
            comboBox.DisplayMember = "DisplayText";
            comboBox.ValueMember = "ItemValue";
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Reads the Feature table read-only through the LINQ wrapper and maps each row to an
        /// InstallationFeature, using Display as Order (a null Display becomes 0). The list comes
        /// back sorted ascending by Order; on any read error a blocking message box is shown and
        /// the exception is rethrown.
        /// </summary>
        public static List<InstallationFeature> QueryInstallerFeature(string installerPath)
        {
            var featureList = new List<InstallationFeature>();
            try
            {
                using (var database = new QDatabase(installerPath, DatabaseOpenMode.ReadOnly))
                {
                    var featuresQuery = from p in database.Features select p;
                    foreach (var feature in featuresQuery)
                    {
                        featureList.Add(new InstallationFeature(feature.Feature, feature.Title, feature.Description, feature.Display.GetValueOrDefault(), feature.Level, feature.Feature_Parent));
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to read installer feature table");
                throw;
            }
            return featureList.OrderBy(o => o.Order).ToList();
        }

        /// <summary>
        /// Wrapping both the stored list and each tag in commas makes the match whole-token: for
        /// "A,BC" the search text is ",A,BC,", so tag BC is checked but tag B is not. Each control
        /// is cast to CheckBox, so the collection must hold nothing else.
        /// </summary>
        public static void LoadLastCheckboxSelection(string feature, Control.ControlCollection gbControl)
        {
            string loadedCheckboxList = "," + feature + ",";
            foreach (CheckBox checkBox in gbControl)
            {
                if (loadedCheckboxList.Contains("," + checkBox.Tag + ","))
                {
                    checkBox.Checked = true;
                    continue;
                }

                checkBox.Checked = false;
            }
        }

        /// <summary>
        /// Selects the ComboBoxItem whose ItemValue equals value. The loop keeps going after a hit,
        /// so the last match wins; an empty value or no match leaves the current selection
        /// untouched.
        /// </summary>
        public static void LoadLastComboboxSelection(string value, ComboBox cb)
        {
            if (!String.IsNullOrEmpty(value))
            {
                foreach (ComboBoxItem item in cb.Items)
                {
                    if (item.ItemValue.Equals(value))
                    {
                        cb.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Same matching as LoadLastComboboxSelection, but against DisplayText.
        /// </summary>
        public static void LoadLastComboboxSelectionByDisplayText(string value, ComboBox cb)
        {
            if (!String.IsNullOrEmpty(value))
            {
                foreach (ComboBoxItem item in cb.Items)
                {
                    if (item.DisplayText.Equals(value))
                    {
                        cb.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the saved value from the task sequence property pName, then matches it against
        /// ItemValue as the string overload does.
        /// </summary>
        public static void LoadLastComboboxSelection(TaskSequencePropertyManager pManager, string pName, ComboBox cb)
        {
            var loadedValue = pManager[pName].StringValue;
            if (!String.IsNullOrEmpty(loadedValue))
            {
                foreach (ComboBoxItem item in cb.Items)
                {
                    if (item.ItemValue.Equals(loadedValue))
                    {
                        cb.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Searches &lt;share&gt;\EvteTo\&lt;product&gt;\msi and returns the first file whose
        /// name starts with either prefix, or null when none does. If the msi folder does not
        /// exist, GetFiles throws.
        /// </summary>
        public static string ValidateExtractedMsi(SupportProduct product)
        {
            var msiPath = Path.Combine(DeploymentPath, "EvteTo", product.ToString(), "msi");
            var localMsiFiles = Directory.GetFiles(msiPath, "*.msi");
            foreach (var localMsiPath in localMsiFiles)
            {
                var fileInfo = new FileInfo(localMsiPath);
                if (fileInfo.Name.StartsWith("EvteTo-Horizon-Agent") || fileInfo.Name.StartsWith("EvteTo Tools"))
                {
                    return localMsiPath;
                }
            }
            return null;
        }

        public static string GetOsotVersion()
        {
            try
            {
                var fileVersion = Assembly.GetExecutingAssembly().GetName().Version;
                var architecture = Environment.Is64BitOperatingSystem ? "x86_64" : "x86";
                return string.Format("{0}-{1}-{2}.{3}_{4}.exe", "EvteToHorizonOSOptimizationTool", architecture, fileVersion.Major, fileVersion.Minor, fileVersion.Revision);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps the first two dot-separated parts of the product version, e.g. 7.13.2 gives 7.13;
        /// a version with no dot makes the second index throw.
        /// </summary>
        public static string GetProductVersion()
        {
            var productVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion.Split('.');
            return productVersion[0] + "." + productVersion[1];
        }

        /// <summary>
        /// Util method to retrieve valid installer path for EXE-based installer (Horizon-Guest-Agenta and App-Volume-Agent)
        /// </summary>
        /// <param name="productType"></param>
        /// <param name="expectedProductName"></param>
        /// <param name="productVersion"></param>
        /// <param name="companyName"></param>
        /// <returns></returns>
        public static string ValidateExeInstaller(SupportProduct productType, string expectedProductName, string productVersion, string companyName = CompanyInfo)
        {
            // Only the top level of <share>\EvteTo\<product> is searched, not its subfolders.
            var exePath = Path.Combine(DeploymentPath, "EvteTo", productType.ToString());
            var localExeFiles = Directory.GetFiles(exePath, "*.exe");
            foreach (var localExePath in localExeFiles)
            {
                var installerVersionInfo = FileVersionInfo.GetVersionInfo(localExePath);
                // Product name and company must both match exactly (ordinal, case-sensitive); the
                // first file passing every check is returned.
                if (expectedProductName.Equals(installerVersionInfo.ProductName) && companyName.Equals(installerVersionInfo.CompanyName))
                {
                    // An empty productVersion accepts any version; otherwise it is a prefix, so
                    // 7.13 accepts 7.13.0.1234.
                    if (productVersion == string.Empty || installerVersionInfo.ProductVersion.StartsWith(productVersion))
                    {
                        return localExePath;
                    }
                }
            }
            // The warning runs on its own thread, so the caller gets null at once without waiting
            // for the box to close.
            ShowMessageBox("Expected product " + expectedProductName + " version " + productVersion + " for  product by EvteTo, Inc. was not found");
            return null;
        }

        public static FileVersionInfo GetExeInstallerVersionInfo(string path)
        {
            return FileVersionInfo.GetVersionInfo(path);
        }

        public static void PrintVersionInfo(Label label, string productName, string version)
        {
            // Joins the localized prefix, product name and version with single spaces.
            label.Text = Message.VerLabelPrefix + " " + productName + " " + version;
        }

        /// <summary>
        /// Util method to retrieve valid installer path for MSI-based installer (EvteToTools and Dynamic Enviroment Manager)
        /// </summary>
        /// <param name="product"></param>
        /// <param name="expectedProductName"></param>
        /// <param name="productName"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string ValidateMsiInstaller(SupportProduct product, string expectedProductName, out string productName, out string version)
        {
            // Looks only at .msi files directly in the product folder, opening each read-only and
            // reading ProductName, Manufacturer and ProductVersion from its Property table.
            var msiPath = Path.Combine(DeploymentPath, "EvteTo", product.ToString());
            var localMsiFiles = Directory.GetFiles(msiPath, "*.msi");
            // If no file matches, the out values keep what the last examined file held, or stay
            // null when the folder has no msi files.
            productName = null;
            version = null;
            foreach (var localMsiPath in localMsiFiles)
            {
                using (var installerDatabase = new Database(localMsiPath, DatabaseOpenMode.ReadOnly))
                {
                    // The as-string cast gives null when the property row is missing, and the null
                    // check below then skips the file.
                    productName = installerDatabase.ExecuteScalar("SELECT `Value` FROM `Property` WHERE `Property` = '{0}'", "ProductName") as string;
                    var companyName = installerDatabase.ExecuteScalar("SELECT `Value` FROM `Property` WHERE `Property` = '{0}'", "Manufacturer") as string;
                    version = installerDatabase.ExecuteScalar("SELECT `Value` FROM `Property` WHERE `Property` = '{0}'", "ProductVersion") as string;
                    if (productName != null)
                    {

                        // EvteTo Tools will have product name as "EvteTo Tools" if no admx support
                        // EvteTo Tools will have product name as "EvteTo Tools AMD64 SSE" and "EvteTo Tools x86 SSE2" if admx support
                        if (expectedProductName.Equals(productName) || (productName.Contains(expectedProductName)))
                        {
                            // Unlike the EXE check, the manufacturer here is always CompanyInfo.
                            if (CompanyInfo.Equals(companyName))
                            {
                                return localMsiPath;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Util method to display Message Box in thread to avoid hanging
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        public static void ShowMessageBox(string message, string title = null)
        {
            // Each call starts a new thread, so the caller is never blocked and several boxes can
            // be open at once; DefaultDesktopOnly shows the box on the active desktop, and the
            // title falls back to Warning.
            var t = new Thread(() => MessageBox.Show(message, title == null ? "Warning" : title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly));
            t.Start();
        }

        /// <summary>
        /// Util method to help retrieve installation features in EvteTo Tools and Horizon Agent
        /// </summary>
        /// <param name="groupBox"></param>
        /// <returns></returns>
        public static string GetInstallFeature(GroupBox groupBox)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var control in groupBox.Controls)
            {
                if (control is CheckBox checkBox && checkBox.Checked)
                {
                    // Only checked CheckBoxes count; other controls in the group are skipped, so
                    // labels can sit beside them.
                    sb.Append(",").Append(checkBox.Tag);
                }
            }
            // Drops the leading comma: tags A and C checked give ",A,C" and then A,C; with nothing
            // checked the result is null, not an empty string.
            return sb.ToString().Length > 0 ? sb.ToString().Substring(1) : null;
        }

        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.

            var dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // Subfolders are listed before the destination is created, so a destination nested
            // inside the source is not copied into itself.
            var dirs = dir.GetDirectories();
            // If the destination directory doesn't exist, create it.
            Directory.CreateDirectory(destDirName);

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                var temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is off, so a file already present at the destination throws
                // IOException and ends the copy part-way.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (!copySubDirs)
            {
                return;
            }

            foreach (var subdir in dirs)
            {
                var temppath = Path.Combine(destDirName, subdir.Name);
                // Recursion always passes true, so the copy reaches every level below.
                DirectoryCopy(subdir.FullName, temppath, true);
            }
        }

        public static void ExtractAgentMsi(string exePath)
        {
            // extract msi from installer exe file.
            var arguments = string.Format("/C \"\"{0}\" /x\"", exePath);
            // The exe path sits in its own quotes inside an outer pair because cmd /C strips the
            // outermost quotes, which keeps a path with spaces intact; the window search below
            // starts only after cmd has exited.
            using (var proc = new Process
            {
                StartInfo =
                {
                    Arguments = arguments,
                    FileName = "CMD.exe",
                    WindowStyle = ProcessWindowStyle.Hidden
                }
            })
            {
                proc.Start();
                proc.WaitForExit();
            }

            // find extracted msi path in temporary folder.
            var searching = true;
            // Polls the open shell windows with no delay between passes until the extract folder
            // appears, so the method does not return until such a window exists.
            while (searching)
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                var shellWindows = new SHDocVw.ShellWindows();
                foreach (SHDocVw.InternetExplorer window in shellWindows)
                {
                    // Keeps only windows hosted by explorer.exe whose location is an absolute URI,
                    // so windows without a folder location are skipped before the URI is turned
                    // into a local path.
                    if (Path.GetFileNameWithoutExtension(window.FullName).ToLowerInvariant() == "explorer" &&
                        Uri.IsWellFormedUriString(window.LocationURL, UriKind.Absolute))
                    {
                        var localPath = new Uri(window.LocationURL).LocalPath;
                        var localPathFolderName = Path.GetFileName(localPath);
                        // The extract folder is recognised by its name alone: one starting with
                        // VMW and ending with .tmp.
                        if (localPathFolderName.StartsWith("VMW") && localPathFolderName.EndsWith(".tmp"))
                        {
                            // The whole folder is copied into HorizonAgent\msi\ before its window
                            // is closed; break leaves the foreach and searching = false ends the
                            // while loop.
                            DirectoryCopy(localPath, DeploymentShareFolder.HorizonAgent + "\\msi\\", true);
                            CloseWindow(new IntPtr(window.HWND));
                            searching = false;
                            break;
                        }
                    }
                }
            }
        }

        public static void CloseWindow(IntPtr hwnd)
        {
            // 0x10 is WM_CLOSE; SendMessage waits until the window has handled it.
            const uint wmClose = 0x10;
            SendMessage(hwnd, wmClose, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Runs the Tools installer with /s /x and then copies the newest "}~setup" folder from
        /// TEMP into EvteToTools\msi. Any failure is rethrown with only the inner message kept.
        /// </summary>
        public static void ExtractEvteToToolsMsi(string exePath)
        {
            try
            {
                // /s makes the installer run silently alongside /x; the quoting follows the same
                // cmd /C rule as ExtractAgentMsi.
                var arguments = string.Format("/C \"\"{0}\" /s /x\"", exePath);
                using (var proc = new Process
                {
                    StartInfo =
                    {
                        Arguments = arguments,
                        FileName = "CMD.exe",
                        WindowStyle = ProcessWindowStyle.Hidden
                    }
                })
                {
                    // Start the process with the / C parameter
                    proc.Start();
                    proc.WaitForExit();
                }

                string extractFolderPath = null;

                // A missing TEMP variable throws here and is reported through the wrapping catch
                // below.
                var tempFolder = new DirectoryInfo(Environment.GetEnvironmentVariable("temp") ?? throw new InvalidOperationException());
                // Setup folders from earlier runs may remain, so they are sorted by last write
                // time and the newest is taken as this run's extract.
                var setupFolders = tempFolder.GetDirectories().Where(p => p.Name.EndsWith("}~setup")).OrderByDescending(p => p.LastWriteTime).ToArray();
                if (setupFolders.Length > 0)
                {
                    extractFolderPath = setupFolders[0].FullName;
                }

                // Use powershell to overwrite original xcopy method which sometimes keep failed.
                using (var runspace = RunspaceFactory.CreateRunspace())
                {
                    runspace.Open();
                    using (Pipeline pipeline = runspace.CreatePipeline())
                    {
                        // Single quotes are doubled because both paths sit inside PowerShell
                        // single-quoted strings. If no folder was found, the source is an empty
                        // string and the copy fails.
                        pipeline.Commands.AddScript(string.Format("copy '{0}' '{1}' -force -recurse", (extractFolderPath ?? string.Empty).Replace("'", "''"), Path.Combine(DeploymentShareFolder.EvteToTools, "msi\\").Replace("'", "''")));
                        pipeline.Invoke();
                        // A failed copy is written to the error stream, not thrown.
                        if (pipeline.Error.Count > 0)
                        {
                            // The first error record's text becomes the message, which the catch
                            // below wraps.
                            throw new Exception(pipeline.Error.Read().ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only e.Message is kept; the original exception and its stack trace are not
                // attached.
                throw new Exception("Failed to extract EvteTo Tools installer. \r\nError:" + e.Message);
            }
        }

        public static bool ValidateFQDN(string ipText)
        {
            var ipPattern = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            // The host form needs 4 to 253 characters: one or more labels each followed by a dot,
            // each label 1 to 63 letters, digits or hyphens, not starting or ending with a hyphen,
            // then a final label of 2 to 63 letters. host.example.com passes; localhost fails for
            // lack of a dot.
            var urlPattern = "^(?=^.{4,253}$)(^((?!-)[a-zA-Z0-9-]{0,62}[a-zA-Z0-9]\\.)+[a-zA-Z]{2,63}$)$";
            var ipRegex = new Regex(ipPattern);
            var urlRegex = new Regex(urlPattern);
            return !string.IsNullOrEmpty(ipText) && (ipRegex.IsMatch(ipText) || urlRegex.IsMatch(ipText));
        }


        public static bool ValidatePort(string portText)
        {
            int port;
            // Accepts 1 to 65535 only: 443 passes, while 0, 65536, -1, 80a, empty and null all
            // fail.
            if (!Int32.TryParse(portText, out port))
            {
                return false;
            }
            if (string.IsNullOrEmpty(portText))
            {
                return false;
            }
            if (port < 1 || port >= 65536)
            {
                return false;
            }
            return true;
        }

        public static bool ValidateLGPO()
        {
            // Checks only that LGPO.exe exists under <share>\EvteTo\OSOT, not its version.
            return File.Exists(Path.Combine(DeploymentPath, @"EvteTo\OSOT\LGPO.exe"));
        }


        public static bool ValidateSdelete()
        {
            // Picks sdelete64.exe on 64-bit Windows and sdelete.exe otherwise, whatever the
            // bitness of this process.
            return File.Exists(Path.Combine(DeploymentPath, @"EvteTo\OSOT\", Environment.Is64BitOperatingSystem ? "sdelete64.exe" : "sdelete.exe"));
        }

        public static bool ValidateOsUserName(string username)
        {
            if (string.IsNullOrEmpty(username) || username.Length > 64)
            {
                return false;
            }
            var invalidCharacters = new Regex(@"[""\\/\[\]:;|=,+*?<>]", RegexOptions.Singleline);
            if (invalidCharacters.IsMatch(username))
            {
                return false;
            }
            return true;
        }

        public static bool ValidateOsPassword(string password)
        {
            // A whitespace-only password is rejected before the pattern runs. The pattern then
            // needs 8 to 120 characters with at least one lowercase letter, one uppercase letter
            // and one digit: Passw0rd passes, password1 fails.
            if (!String.IsNullOrEmpty(password.Trim()))
            {
                var passwordRule = new Regex("^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d).{8,120}$");
                if (passwordRule.IsMatch(password) == false)
                {
                    return false;
                }
                return true;
            }
            return false;
        }



        public static List<ComboBoxItem> GetTimeZoneComboBoxOption()
        {
            var data = new List<ComboBoxItem>();
            // Runs Get-TimeZone in an in-process PowerShell and pairs each zone's DisplayName, as
            // the shown text, with its Id, as the stored value.
            using (PowerShell powerShellInstance = PowerShell.Create())
            {
                powerShellInstance.AddScript("Get-TimeZone -ListAvailable");
                var commandResults = powerShellInstance.Invoke();
                foreach (var commandResult in commandResults)
                {
                    data.Add(new ComboBoxItem(commandResult.Members["DisplayName"].Value.ToString(), commandResult.Members["Id"].Value.ToString()));
                }
            }
            return data;
        }

        public static string GetPsDriveLocalPath(string psName)
        {
            string deploymentPath = null;
            using (var ppi = new PowerShellProcessInstance())
            {
                var applicationFilePath = ppi.Process.StartInfo.FileName;
                // The host path is lower-cased and SysWOW64 swapped for sysnative, so a 32-bit
                // caller still starts 64-bit PowerShell.
                applicationFilePath = applicationFilePath.ToLowerInvariant().Replace("\\syswow64\\", "\\sysnative\\");
                ppi.Process.StartInfo.FileName = applicationFilePath;
                using (var runspace = RunspaceFactory.CreateOutOfProcessRunspace(null, ppi))
                {
                    runspace.Open();
                    using (PowerShell powerShellInstance = PowerShell.Create())
                    {
                        powerShellInstance.Runspace = runspace;
                        // Imports the MDT module from MdtBasicInfo.InstallLocation, restores saved
                        // MDT drives and lists the MDTProvider drives; the three scripts run in
                        // order in one invocation.
                        powerShellInstance.AddScript(string.Format("Import-Module '{0}" + @"\bin\MicrosoftDeploymentToolkit.psd1'", MdtBasicInfo.InstallLocation));
                        powerShellInstance.AddScript("Restore-MDTPersistentDrive");
                        powerShellInstance.AddScript("Get-PSDrive -PSProvider MDTProvider");

                        var commandResults = powerShellInstance.Invoke();
                        foreach (var commandResult in commandResults)
                        {
                            // Names compare case-sensitively and a later match overwrites an
                            // earlier one; null comes back when no drive is named psName. Unlike
                            // MdtBasicInfo.CurrentDeploymentShareLocation, nothing is cached.
                            if (commandResult.Properties["Name"].Value.ToString().Equals(psName))
                            {
                                deploymentPath = commandResult.Properties["Root"].Value.ToString();
                            }
                        }
                    }
                }
            }
            return deploymentPath;
        }

        public static List<ComboBoxItem> GetInputLocaleComboBoxOption()
        {
            string content = null;
            var data = new List<ComboBoxItem>();
            // Matches a line holding only whitespace together with the line breaks after it, so
            // entries in the resource are separated by blank lines.
            var pattern = @"^\s+$[\r\n]*";
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("EvteTo.BDD.TaskAction.resource.input_locale.txt"))
            {
                // A missing resource leaves content null, and the method then returns an empty
                // list.
                if (stream != null)
                    content = new StreamReader(stream).ReadToEnd();
            }

            if (content != null)
            {
                string[] lines = Regex.Split(content, pattern, RegexOptions.Multiline);
                foreach (string line in lines)
                {
                    if (line.Length == 0) continue;
                    // Each entry is display text and value separated by a colon; fields past the
                    // second are ignored and TrimEnd drops the trailing line break. An entry with
                    // no colon throws on fields[1].
                    string[] fields = Regex.Split(line, ":");
                    data.Add(new ComboBoxItem(fields[0], fields[1].TrimEnd()));
                }
            }
            return data;
        }

        public static List<ComboBoxItem> InitSystemLocaleOption()
        {
            var data = new List<ComboBoxItem>();
            // Lists the installed input languages, shown by English name with the culture name as
            // value, e.g. English (United States) and en-US.
            foreach (InputLanguage input in InputLanguage.InstalledInputLanguages)
            {
                data.Add(new ComboBoxItem(input.Culture.EnglishName, input.Culture.Name));
            }
            return data;
        }

        public static void MoveControl(Control control, int xDistance, int yDistance)
        {
            // Shifts by the given offsets; negative values move left or up.
            var xPoint = control.Location.X + xDistance;
            var yPoint = control.Location.Y + yDistance;
            control.Location = new System.Drawing.Point(xPoint, yPoint);
        }

        public static void ResizeControl(Control control, uint width, uint height)
        {
            // The += already writes Width and Height, so the Size assignment sets the same values:
            // a 100 by 30 control grown by 20 and 10 ends up 120 by 40.
            var newWidth = control.Width += (int)width;
            var newHeight = control.Height += (int)height;
            control.Size = new System.Drawing.Size(newWidth, newHeight);
        }
    }
}
