using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace TaltaDex
{
    /// <summary>
    /// The program's own local server on 127.0.0.1, port (app.ini port + 1). A connection whose
    /// first byte is '{' carries one JSON command from another copy of the program
    /// (passCommandToAnotherRunningApp), acted on through Program.getInstance() on the UI thread;
    /// any other connection is an HTTP request handed to RALTEBEXHandler.
    /// </summary>
    public class MelviviaServer
    {
        private static TcpListener listener;
        private static int listeningPort;

        public static void initialize(int port)
        {
            if (listener != null)
                return;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeningPort = port;
            new Thread(acceptClients) { IsBackground = true, Name = "MelviviaServer" }.Start();
        }

        public static void stop()
        {
            if (listener == null)
                return;
            listener.Stop();
            listener = null;
            listeningPort = 0;
        }

        /// <summary>
        /// The port the server listens on; before initialize, the one it will take (app.ini port + 1).
        /// </summary>
        public static int getListeningPortNumber()
        {
            if (listeningPort > 0)
                return listeningPort;
            return int.Parse(new IniParser(IniParser.appDir() + "\\app.ini")
                .GetSetting("LauncherSettings", "port")) + 1;
        }

        /// <summary>
        /// Sends one JSON command to the copy of the program that is already running.
        /// </summary>
        public static void passCommandToAnotherRunningApp(string json)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, getListeningPortNumber());
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                stream.Write(bytes, 0, bytes.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                // Waits until the running copy has read the command and closed the connection.
                stream.Read(new byte[1], 0, 1);
            }
        }

        private static void acceptClients()
        {
            TcpListener current = listener;
            while (true)
            {
                Socket clientSocket;
                try
                {
                    clientSocket = current.AcceptSocket();
                }
                catch
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(state => handleClient(clientSocket));
            }
        }

        private static void handleClient(Socket clientSocket)
        {
            try
            {
                clientSocket.ReceiveTimeout = 30000;
                byte[] first = new byte[1];
                if (clientSocket.Receive(first, 1, SocketFlags.Peek) == 1 && first[0] == '{')
                {
                    string json;
                    using (NetworkStream stream = new NetworkStream(clientSocket, true))
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        json = reader.ReadToEnd();
                    executeCommand(JObject.Parse(json));
                }
                else
                    new RALTEBEXHandler(clientSocket);
            }
            catch { }
            finally
            {
                try { clientSocket.Close(); } catch { }
            }
        }

        /// <summary>
        /// Does what the command line switches of a second copy ask, as MainForm does at start.
        /// </summary>
        private static void executeCommand(JObject command)
        {
            MainForm mainForm = Program.getInstance();
            if (mainForm == null)
                return;
            string action = (string)command["action"];
            mainForm.BeginInvoke(new Action(() =>
            {
                if (action == "startBuffet" || action == "syncBuffet")
                {
                    LauncherProfile lp = MainForm.validateBuffetLauncherProfile(null);
                    if (lp == null)
                        MessageBox.Show("تنظیمات بوفه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        if (action == "syncBuffet" || (bool?)command["syncBuffet"] == true)
                            mainForm.buffetSyncToolStripMenuItem_Click(null, null);
                        if (action == "startBuffet")
                            mainForm.launchBuffetPage(lp, false);
                    }
                }
                else if (action == "startLibrary" || action == "syncLibrary")
                {
                    LauncherProfile lp = MainForm.validateLibraryLauncherProfile(null);
                    if (lp == null)
                        MessageBox.Show("تنظیمات کتابخانه به درستی انجام نشده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        if (action == "syncLibrary" || (bool?)command["syncLibrary"] == true)
                            mainForm.librarySyncToolStripMenuItem_Click(null, null);
                        if (action == "startLibrary")
                            mainForm.launchLibraryPage(lp, false);
                    }
                }
            }));
        }
    }
}
