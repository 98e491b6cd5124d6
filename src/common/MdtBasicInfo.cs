/*
 * Locates MDT on disk and resolves a deployment share's root path by asking a separate PowerShell
 * process for the MDT provider drives. The first non-null root found is kept in a static field and
 * returned by every later call.
 */
using System;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace EvteTo.BDD.TaskAction.common
{
    public class MdtBasicInfo
    {
        private static string _currentDeploymentLocation;

        public static string InstallLocation
        {
            // Parent folder of the application's base directory; the MDT module is loaded from its
            // bin folder.
            get { return Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory)?.ToString(); }
        }

        public static string CurrentDeploymentShareLocation(string psName)
        {
            // The cache ignores psName: once set, any name gets the same root. A null result is
            // not cached, so the next call queries PowerShell again.
            if (_currentDeploymentLocation != null)
            {
                return _currentDeploymentLocation;
            }
            using (var ppi = new PowerShellProcessInstance())
            {
                var applicationFilePath = ppi.Process.StartInfo.FileName;
                // A 32-bit process sees System32 through SysWOW64; swapping in sysnative makes the
                // child PowerShell run as 64-bit.
                applicationFilePath = applicationFilePath.ToLowerInvariant().Replace("\\syswow64\\", "\\sysnative\\");
                ppi.Process.StartInfo.FileName = applicationFilePath;
                using (var runspace = RunspaceFactory.CreateOutOfProcessRunspace(null, ppi))
                {
                    runspace.Open();
                    using (var powerShellInstance = PowerShell.Create())
                    {
                        powerShellInstance.Runspace = runspace;
                        powerShellInstance.AddScript(string.Format("Import-Module '{0}" + @"\bin\MicrosoftDeploymentToolkit.psd1'", InstallLocation));
                        powerShellInstance.AddScript("Restore-MDTPersistentDrive");
                        powerShellInstance.AddScript("Get-PSDrive -PSProvider MDTProvider");
                        var commandResults = powerShellInstance.Invoke();
                        foreach (var commandResult in commandResults)
                        {
                            if (commandResult.Properties["Name"].Value.ToString().Equals(psName))
                            {
                                _currentDeploymentLocation = commandResult.Properties["Root"].Value.ToString();
                            }
                        }
                    }
                }
            }
            return _currentDeploymentLocation;
        }
    }
}
