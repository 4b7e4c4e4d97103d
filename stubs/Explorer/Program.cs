// Stand-in for Windows Explorer (explorer.exe), which the main program starts from its folder as
// `explorer.exe /select, "file"`, `explorer.exe /expand, "folder"` or `explorer.exe folder`: shows the folder
// through the desktop's xdg-open where there is one, and writes the path it was asked to show.
using System;
using System.Diagnostics;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        var path = string.Join(" ", args).Trim();
        if (path.StartsWith("/")) path = path.Substring(path.IndexOf(',') + 1);
        path = path.Trim().Trim('"').Replace('\\', '/');
        var folder = File.Exists(path) ? Path.GetDirectoryName(path) : path;
        Console.WriteLine(path);
        if (!Directory.Exists(folder)) return 1;
        try { Process.Start("xdg-open", "\"" + folder + "\""); } catch (Exception) { }
        return 0;
    }
}
