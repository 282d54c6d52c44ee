using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The program's statics, Mono's registry and WinForms are shared by all tests: run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The site stand-in (`Stubs.exe site`) as a child process on 127.0.0.1:port, with a copy of
    /// stubs/data/site in its own data folder; Dispose stops it and removes the folder.
    /// </summary>
    public class SiteStandIn : IDisposable
    {
        public readonly string dataDir = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
        private readonly Process site;

        public SiteStandIn(int port)
        {
            string bin = Path.GetDirectoryName(typeof(SiteStandIn).Assembly.Location);
            string sample = Path.Combine(bin, "..", "..", "stubs", "data", "site");
            Directory.CreateDirectory(Path.Combine(dataDir, "images"));
            foreach (string f in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
                File.Copy(f, Path.Combine(dataDir, f.Substring(sample.Length + 1)), true);
            site = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Stubs.exe") + "\" site " + port + " \"" + dataDir + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            site.OutputDataReceived += (s, e) => { };
            site.ErrorDataReceived += (s, e) => { };
            site.BeginOutputReadLine();
            site.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; } catch { Thread.Sleep(100); }
        }

        public virtual void Dispose()
        {
            site.Kill();
            site.WaitForExit();
            Directory.Delete(dataDir, true);
        }
    }
}
