// Stand-in for Windows PowerShell 5.1 and the deployment toolkit's module: carries out, in process,
// the few scripts the plug-in sends. The toolkit's persistent deployment shares are read from the
// environment variable MDT_PERSISTENT_DRIVES, as "NAME=path;NAME=path".
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public class PSPropertyInfo
    {
        public PSPropertyInfo(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class PSMemberInfoCollection
    {
        private readonly Dictionary<string, object> _values;

        internal PSMemberInfoCollection(Dictionary<string, object> values)
        {
            _values = values;
        }

        public PSPropertyInfo this[string name] => _values.TryGetValue(name, out var value) ? new PSPropertyInfo(value) : null;
    }

    public class PSObject
    {
        internal PSObject(Dictionary<string, object> values)
        {
            Members = Properties = new PSMemberInfoCollection(values);
        }

        public PSMemberInfoCollection Members { get; }

        public PSMemberInfoCollection Properties { get; }
    }

    public class TypeTable
    {
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class PowerShellProcessInstance : IDisposable
    {
        public Process Process { get; } = new Process { StartInfo = { FileName = "powershell.exe" } };

        public void Dispose()
        {
            Process.Dispose();
        }
    }

    public class PowerShell : IDisposable
    {
        private readonly List<string> _scripts = new List<string>();

        /// <summary>
        /// Stored but never read, so scripts run the same whatever runspace is set. PowerShell runs
        /// them in the runspace given here.
        /// </summary>
        public Runspace Runspace { get; set; }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PowerShell AddScript(string script)
        {
            _scripts.Add(script);
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            return Run(_scripts);
        }

        public void Dispose()
        {
        }

        /// <summary>Runs the scripts in order; the output of the last one is the result.</summary>
        internal static Collection<PSObject> Run(IEnumerable<string> scripts)
        {
            var output = new Collection<PSObject>();
            // Each script runs on its own and does not get the previous one's output as input, and
            // the first failing script stops the rest. PowerShell instead chains the added scripts
            // into one pipeline.
            foreach (var script in scripts)
            {
                output = Run(script.Trim());
            }
            return output;
        }

        private static Collection<PSObject> Run(string script)
        {
            var output = new Collection<PSObject>();
            Match copy;
            if (script == "Get-TimeZone -ListAvailable")
            {
                foreach (var zone in TimeZoneInfo.GetSystemTimeZones())
                {
                    // Windows names a zone "(UTC+hh:mm) name"; Mono's own display names are bare offsets.
                    var offset = zone.BaseUtcOffset;
                    output.Add(Object("DisplayName", "(UTC" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hh\\:mm") + ") " + zone.Id, "Id", zone.Id));
                }
            }
            else if (script == "Get-WinSystemLocale")
            {
                output.Add(Object("Name", CultureInfo.CurrentCulture.Name));
            }
            else if (Regex.IsMatch(script, @"^Import-Module '.*MicrosoftDeploymentToolkit\.psd1'$") || script == "Restore-MDTPersistentDrive")
            {
                // The toolkit's module is this stand-in itself, and its drives are always restored.
            }
            else if (script == "Get-PSDrive -PSProvider MDTProvider")
            {
                var drives = Environment.GetEnvironmentVariable("MDT_PERSISTENT_DRIVES") ?? string.Empty;
                foreach (var drive in drives.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = drive.Split(new[] { '=' }, 2);
                    output.Add(Object("Name", parts[0], "Root", parts.Length > 1 ? parts[1] : string.Empty));
                }
            }
            else if ((copy = Regex.Match(script, @"^copy '((?:[^']|'')*)' '((?:[^']|'')*)' -force -recurse$")).Success)
            {
                Copy(copy.Groups[1].Value.Replace("''", "'"), copy.Groups[2].Value.Replace("''", "'"));
            }
            else
            {
                throw new RuntimeException("The term '" + script + "' is not recognized as the name of a cmdlet, function, script file, or operable program.");
            }
            return output;
        }

        private static PSObject Object(params string[] namesAndValues)
        {
            var values = new Dictionary<string, object>();
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                values[namesAndValues[i]] = namesAndValues[i + 1];
            }
            return new PSObject(values);
        }

        /// <summary>
        /// Copy-Item -Force -Recurse: a folder copied to a destination that does not exist becomes
        /// that destination, and into an existing folder it goes under its own name. Files are
        /// overwritten.
        /// </summary>
        private static void Copy(string source, string destination)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new RuntimeException("Cannot bind argument to parameter 'Path' because it is an empty string.");
            }
            if (File.Exists(source))
            {
                File.Copy(source, Directory.Exists(destination) ? Path.Combine(destination, Path.GetFileName(source)) : destination, true);
                return;
            }
            if (!Directory.Exists(source))
            {
                throw new RuntimeException("Cannot find path '" + source + "' because it does not exist.");
            }
            if (Directory.Exists(destination))
            {
                destination = Path.Combine(destination, new DirectoryInfo(source).Name);
            }
            CopyTree(source, destination);
        }

        private static void CopyTree(string source, string destination)
        {
            Directory.CreateDirectory(destination);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
            }
            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyTree(folder, Path.Combine(destination, Path.GetFileName(folder)));
            }
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public class RunspaceFactory
    {
        public static Runspace CreateRunspace()
        {
            return new Runspace();
        }

        /// <summary>
        /// Both arguments are ignored and the scripts run in this process. PowerShell starts a
        /// separate powershell.exe from the process instance for an out-of-process runspace.
        /// </summary>
        public static Runspace CreateOutOfProcessRunspace(TypeTable typeTable, PowerShellProcessInstance processInstance)
        {
            return new Runspace();
        }
    }

    public class Runspace : IDisposable
    {
        /// <summary>
        /// This does nothing in the stub, so commands run whether or not Open was called. A real
        /// runspace must be opened before it can run commands.
        /// </summary>
        public void Open()
        {
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline();
        }

        public void Dispose()
        {
        }
    }

    public class CommandCollection
    {
        internal readonly List<string> Scripts = new List<string>();

        public void AddScript(string script)
        {
            Scripts.Add(script);
        }
    }

    public class PipelineReader<T>
    {
        internal readonly Queue<T> Items = new Queue<T>();

        public int Count => Items.Count;

        public T Read()
        {
            return Items.Dequeue();
        }
    }

    public class Pipeline : IDisposable
    {
        public CommandCollection Commands { get; } = new CommandCollection();

        /// <summary>The script's errors: as in PowerShell, a failing command is written here and Invoke returns.</summary>
        public PipelineReader<object> Error { get; } = new PipelineReader<object>();

        public Collection<PSObject> Invoke()
        {
            try
            {
                return PowerShell.Run(Commands.Scripts);
            }
            catch (RuntimeException e)
            {
                Error.Items.Enqueue(e.Message);
                return new Collection<PSObject>();
            }
        }

        public void Dispose()
        {
        }
    }
}
