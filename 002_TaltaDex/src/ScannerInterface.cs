using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TaltaDex
{
    /// <summary>
    /// The document scanner, reached through app.ini's [OMRSettings] scanCommand. The command (a
    /// program and its first arguments; a program that starts with a backslash is relative to the
    /// folder of TaltaDex.exe) is run with the page size and the output path appended, and writes
    /// one page image there per call.
    /// </summary>
    public class ScannerInterface
    {
        public enum ScanSize { A4, A5 }

        public static string getScanCommand()
        {
            return DBInterface.getSetting("OMRSettings", "scanCommand", "").Trim();
        }

        /// <summary>
        /// Scans one page into outputPath; false when the scanner has no page left.
        /// </summary>
        public static bool scan(ScanSize size, string outputPath)
        {
            string command = getScanCommand(), args = "";
            if (command.IndexOf(' ') > 0)
            {
                args = command.Substring(command.IndexOf(' ') + 1) + " ";
                command = command.Substring(0, command.IndexOf(' '));
            }
            if (command.StartsWith("\\"))
                command = Path.GetFullPath((IniParser.appDir() + command).Replace('\\', Path.DirectorySeparatorChar));
            if (File.Exists(outputPath))
                File.Delete(outputPath);
            ProcessStartInfo psi = new ProcessStartInfo(command, args + size + " \"" + outputPath + "\"");
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                return p.ExitCode == 0 && File.Exists(outputPath);
            }
        }
    }
}
