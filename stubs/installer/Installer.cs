// Stand-in for the products' installers, built once per product (HORIZON_AGENT, EVTETO_TOOLS or
// OSOT defined) with that product's version info and its MSI embedded. Extraction writes the MSI
// where the real installer leaves it: the agent (/x) into a new folder VMW<n>.tmp under the temp
// directory, on which it opens a folder window of the shell stand-in; Tools (/s /x) into a new
// folder {<guid>}~setup under the folder that the variable temp names. OSOT is only inspected.
using System;
using System.IO;
using System.Reflection;

#if HORIZON_AGENT
[assembly: AssemblyProduct("EvteTo Horizon Agent")]
[assembly: AssemblyFileVersion("8.0.0.21000")]
[assembly: AssemblyInformationalVersion("8.0.0")]
#elif EVTETO_TOOLS
[assembly: AssemblyProduct("EvteTo Tools")]
[assembly: AssemblyFileVersion("12.1.0.24000")]
[assembly: AssemblyInformationalVersion("12.1.0")]
#elif OSOT
[assembly: AssemblyProduct("EvteToOSOptimizationTool")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
#endif
[assembly: AssemblyCompany("EvteTo, Inc.")]

public static class Installer
{
    public static int Main(string[] args)
    {
        if (Array.IndexOf(args, "/x") < 0)
        {
            return 0;
        }
#if HORIZON_AGENT
        var folder = Path.Combine(Path.GetTempPath(), "VMW" + Environment.TickCount + ".tmp");
        WriteMsi(folder);
        var windows = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ShellWindows"));
        var handle = new Random().Next(1, int.MaxValue);
        File.WriteAllLines(Path.Combine(windows.FullName, handle.ToString()), new[] { "explorer.exe", new Uri(folder).AbsoluteUri });
#elif EVTETO_TOOLS
        WriteMsi(Path.Combine(Environment.GetEnvironmentVariable("temp"), "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}~setup"));
#endif
        return 0;
    }

    private static void WriteMsi(string folder)
    {
        Directory.CreateDirectory(folder);
        var assembly = Assembly.GetExecutingAssembly();
        foreach (var name in assembly.GetManifestResourceNames())
        {
            using (var msi = File.Create(Path.Combine(folder, name)))
            {
                assembly.GetManifestResourceStream(name).CopyTo(msi);
            }
        }
    }
}
