// Stand-in for the card terminal (PC-POS) that TaltaDex's POS settings talk to: a device that
// can't be had here. `Stubs.exe pos <port> <protocol>` (protocol TLV, JSON or SimpleTLV) listens
// on 127.0.0.1:<port>, parses each request with 003_Protocol's manager for that protocol and
// answers in the same frame format with the request's amount echoed and a response code computed
// from it: 00 for a positive amount, 13 (invalid amount) otherwise.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Protocol.Classes;
using Protocol.Classes.JSON;
using Protocol.Classes.SimpleTLV;
using Protocol.Classes.TLV;
using Protocol.Enums;
using Protocol.Interfaces;
using Protocol.Utility.JSON;
using Protocol.Utility.SimpleTLV;
using Protocol.Utility.TLV;

namespace Stubs
{
    public static class Pos
    {
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Stubs.exe pos <port> <TLV|JSON|SimpleTLV>");
                return 2;
            }
            Start(int.Parse(args[1]), (Protocols)Enum.Parse(typeof(Protocols), args[2], true));
            Console.WriteLine("pos: listening on 127.0.0.1:" + args[1] + ", protocol " + args[2]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Listens on 127.0.0.1:port and answers on a background thread until Stop.</summary>
        public static TcpListener Start(int port, Protocols protocol)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch { return; } // stopped
                    using (client)
                        try { Answer(client.GetStream(), protocol); }
                        catch (Exception ex) { Console.Error.WriteLine("pos: " + ex.Message); }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(NetworkStream stream, Protocols protocol)
        {
            stream.ReadTimeout = 10000;
            IManager request = Read(stream, protocol);
            string amount = "";
            if (request is TLVManager)
                foreach (BeanTLV tlv in ((TLVManager)request).GetTLVs(TagUtility.Amount)) amount = tlv.GetString();
            else if (request is SimpleTLVManager)
                foreach (BeanSimpleTLV tlv in ((SimpleTLVManager)request).GetTLVs(SimpleTagUtility.Amount)) amount = tlv.GetString();
            else if (((JSONManager)request).GetBean(KeyUtility.SpentAmount) != null)
                amount = ((JSONManager)request).GetBean(KeyUtility.SpentAmount).Value;
            long value;
            string code = long.TryParse(amount, out value) && value > 0 ? "00" : "13";

            IManager reply = Manager.GetManager(protocol);
            byte[] frame;
            if (reply is TLVManager)
                frame = ((TLVManager)reply).ADD(TagUtility.Amount, amount).ADD(TagUtility.ResponseCode, code).Serialize();
            else if (reply is SimpleTLVManager)
                frame = ((SimpleTLVManager)reply).ADD(SimpleTagUtility.Amount, amount).ADD(SimpleTagUtility.ResponseCode, code).Serialize();
            else
                frame = ((JSONManager)reply).ADD(KeyUtility.SpentAmount, amount).ADD(KeyUtility.ResponseCode, code).Serialize();
            stream.Write(frame, 0, frame.Length);
            Console.WriteLine("pos: amount " + amount + " -> " + code);
        }

        /// <summary>Reads until what has come parses as one frame of the protocol.</summary>
        static IManager Read(NetworkStream stream, Protocols protocol)
        {
            var data = new List<byte>();
            var buffer = new byte[4096];
            int n;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (int i = 0; i < n; i++) data.Add(buffer[i]);
                IManager request = Manager.GetManager(protocol);
                try { request.Parse(data.ToArray()); return request; }
                catch { } // not the whole frame yet
            }
            throw new Exception("connection closed before a whole frame");
        }
    }
}
