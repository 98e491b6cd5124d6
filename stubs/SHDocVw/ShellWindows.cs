// Stand-in for the Windows shell's list of open folder windows (SHDocVw). The open windows are
// files in the folder "ShellWindows" under the temp directory: the file's name is the window's
// handle, its first line the program showing the window, its second line the folder's URL. The
// user32 stand-in's SendMessage(WM_CLOSE) removes the file.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SHDocVw
{
    public class InternetExplorer
    {
        public string FullName { get; set; }

        public string LocationURL { get; set; }

        public int HWND { get; set; }
    }

    public class ShellWindows : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            var windows = new List<InternetExplorer>();
            var folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "ShellWindows"));
            if (folder.Exists)
            {
                foreach (var file in folder.GetFiles())
                {
                    var lines = File.ReadAllLines(file.FullName);
                    if (lines.Length >= 2 && int.TryParse(file.Name, out var hwnd))
                    {
                        windows.Add(new InternetExplorer { FullName = lines[0], LocationURL = lines[1], HWND = hwnd });
                    }
                }
            }
            return windows.GetEnumerator();
        }
    }
}
