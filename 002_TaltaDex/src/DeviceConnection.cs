using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TaltaDex
{
    /// <summary>
    /// The network code that every time-clock driver (ZKSDK, BioStar, BioStar2, EOS, Madakto, Tiam)
    /// shares. The vendors' own protocols are not known here; all drivers speak one line protocol:
    /// the device greets with "READY"; "LOG from to" (yyyyMMddHHmmss, "-" for open) is answered with
    /// one record a line, "yyyy-MM-dd HH:mm:ss enrollNo inout verify" ("-" for no verify method),
    /// then "END"; "LISTEN" is answered with "OK" and then each new record as it is punched.
    /// When a driver can't connect, readLog returns null.
    /// </summary>
    internal abstract class DeviceConnection : AttendanceDeviceInterface
    {
        private const string TIME_FORMAT = "yyyyMMddHHmmss";
        private string ip;
        private int port;
        private bool isConnected, isListening, isClosing;
        private TcpClient listenClient;

        /// <summary>
        /// A listening driver that can't connect throws: AttendanceDeviceListener retries on that.
        /// </summary>
        protected DeviceConnection(string ip, int port, bool connect, bool addListeners = false, AttendanceDeviceListener listener = null)
        {
            setAttendanceDeviceListener(listener);
            if (connect) this.connect(ip, port, addListeners, addListeners);
        }

        /// <summary>
        /// Listeners once added stay on the driver, so a later connect (a reconnect) listens again.
        /// </summary>
        public override bool connect(string IP, int port, bool throwExceptionOnFailure = false, bool addListeners = false)
        {
            ip = IP;
            this.port = port;
            isListening |= addListeners;
            disconnect();
            try
            {
                StreamReader reader;
                TcpClient client = open(out reader);
                if (isListening)
                {
                    if (send(client, reader, "LISTEN") != "OK")
                    {
                        client.Close();
                        throw new Exception("دستگاه درخواست دریافت برخط رکوردها را نپذیرفت");
                    }
                    isClosing = false;
                    listenClient = client;
                    new Thread(() => listen(client, reader)) { IsBackground = true }.Start();
                }
                else
                    client.Close();
                isConnected = true;
            }
            catch (Exception ex)
            {
                isConnected = false;
                if (throwExceptionOnFailure)
                    throw new Exception(string.Format("اتصال با دستگاه {0}:{1} برقرار نشد\n{2}", IP, port, ex.Message), ex);
                return false;
            }
            if (isListening)
                onDeviceConnected();
            return true;
        }

        public override void disconnect()
        {
            isClosing = true;
            isConnected = false;
            if (listenClient != null)
                listenClient.Close();
            listenClient = null;
        }

        /// <summary>
        /// Rows of { epochSeconds, enrollNo, inout, verifyOrNull } punched between from and to; the
        /// device's clock time is counted as seconds since 1970. Null when the device is not connected.
        /// </summary>
        public override ArrayList readLog(int numLog, DateTime? from = null, DateTime? to = null)
        {
            if (!isConnected)
                return null;
            ArrayList rows = new ArrayList();
            StreamReader reader;
            using (TcpClient client = open(out reader))
            {
                string line = send(client, reader, string.Format("LOG {0} {1}", from?.ToString(TIME_FORMAT, CultureInfo.InvariantCulture) ?? "-", to?.ToString(TIME_FORMAT, CultureInfo.InvariantCulture) ?? "-"));
                for (; line != "END"; line = reader.ReadLine())
                {
                    if (line == null)
                        throw new Exception("ارتباط با دستگاه در میانه خواندن رکوردها قطع شد");
                    rows.Add(parseRecord(line));
                }
            }
            return rows;
        }

        private TcpClient open(out StreamReader reader)
        {
            TcpClient client = new TcpClient();
            if (!client.ConnectAsync(ip, port).Wait(5000))
            {
                client.Close();
                throw new Exception("دستگاه پاسخ نمی دهد");
            }
            client.ReceiveTimeout = 30000;
            reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            if (reader.ReadLine() != "READY")
            {
                client.Close();
                throw new Exception("پاسخ دستگاه نامعتبر است");
            }
            return client;
        }

        /// <summary>
        /// Sends one command line and returns the first line of the answer.
        /// </summary>
        private static string send(TcpClient client, StreamReader reader, string command)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(command + "\n");
            client.GetStream().Write(bytes, 0, bytes.Length);
            return reader.ReadLine();
        }

        private void listen(TcpClient client, StreamReader reader)
        {
            try
            {
                client.ReceiveTimeout = 0;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    object[] rec = parseRecord(line);
                    onNewAttendanceRecord(rec[1].ToString(), (long)rec[0], rec[2].ToString(), (string)rec[3]);
                }
            }
            catch { }
            if (!isClosing && listenClient == client)
            {
                isConnected = false;
                onDeviceDisconnected();
            }
        }

        private static object[] parseRecord(string line)
        {
            string[] f = line.Split(' ');
            DateTime t = DateTime.ParseExact(f[0] + " " + f[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return new object[] { (long)(t - new DateTime(1970, 1, 1)).TotalSeconds, long.Parse(f[2]), f[3], f[4] == "-" ? null : f[4] };
        }
    }
}
