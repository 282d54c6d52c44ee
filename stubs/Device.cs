// Stand-in for the attendance time clocks (ZKEM, BioStar, BioStar2, Elm-o-sanat, Madakto, Tiam)
// that TaltaDex reads at IP:port: devices that can't be had here. `Stubs.exe device <port> <recordsFile>`
// listens on 127.0.0.1:<port> and holds the punch records of recordsFile, one a line:
// `yyyy-MM-dd HH:mm:ss enrollNo inout verify` (verify `-` when none); append a line to punch.
// It speaks the one line protocol of TaltaDex's DeviceConnection: it greets with `READY`;
// `LOG <from> <to>` (yyyyMMddHHmmss, `-` for open) is answered with the records between the two
// times and `END`; `LISTEN` is answered with `OK` and then each record appended to the file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public static class Device
    {
        public static int Run(string[] args)
        {
            string file = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "device.txt");
            Start(int.Parse(args.Length > 1 ? args[1] : "4370"), file);
            Console.WriteLine("device: listening on 127.0.0.1:" + (args.Length > 1 ? args[1] : "4370") + ", records in " + file);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Serves the device in the background until the returned listener is stopped.</summary>
        public static TcpListener Start(int port, string file)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client, file)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }   // the listener was stopped
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(TcpClient client, string file)
        {
            using (client)
            try
            {
                var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                writer.WriteLine("READY");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] cmd = line.Trim().Split(' ');
                    Console.WriteLine("device: " + line);
                    if (cmd[0] == "LOG" && cmd.Length == 3)
                    {
                        DateTime? from = ParseTime(cmd[1]), to = ParseTime(cmd[2]);
                        foreach (string rec in Records(file))
                        {
                            DateTime t = RecordTime(rec);
                            if ((from == null || t >= from) && (to == null || t <= to))
                                writer.WriteLine(rec);
                        }
                        writer.WriteLine("END");
                    }
                    else if (cmd[0] == "LISTEN")
                    {
                        int seen = Records(file).Length;
                        writer.WriteLine("OK");
                        // Push what is appended until the client goes away.
                        while (!(client.Client.Poll(0, SelectMode.SelectRead) && client.Client.Available == 0))
                        {
                            string[] recs = Records(file);
                            for (; seen < recs.Length; seen++)
                                writer.WriteLine(recs[seen]);
                            Thread.Sleep(200);
                        }
                        return;
                    }
                    else
                        writer.WriteLine("ERR unknown command");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("device: " + ex.Message);
            }
        }

        /// <summary>The complete record lines of the file (a line still being written is left out).</summary>
        static string[] Records(string file)
        {
            string text;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                text = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            string[] lines = text.Split('\n');
            return lines.Take(lines.Length - 1).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        static DateTime RecordTime(string rec)
        {
            return DateTime.ParseExact(rec.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static DateTime? ParseTime(string s)
        {
            return s == "-" ? (DateTime?)null : DateTime.ParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}
