/*
 * Keeps the card terminal's settings in one POS registry subkey that is shared by every profile,
 * and carries out a purchase. The amount is packed into a request frame for the chosen protocol
 * and written over TCP. The reply is read until it parses as a whole frame, and its first response
 * code is returned. Connection and read failures are rethrown as one message that names the
 * terminal's address.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Microsoft.Win32;
using Protocol.Classes;
using Protocol.Classes.JSON;
using Protocol.Classes.SimpleTLV;
using Protocol.Classes.TLV;
using Protocol.Enums;
using Protocol.Interfaces;
using Protocol.Utility.JSON;
using Protocol.Utility.SimpleTLV;
using Protocol.Utility.TLV;

namespace TaltaDex
{
    /// <summary>
    /// The card terminal (PC-POS): its settings in the POS subkey (not per profile) and a purchase
    /// request in the terminal's wire format (003_Protocol).
    /// </summary>
    public class POSInterface : ServiceInterface
    {
        /// <summary>
        /// Used by initialize and by the settings form whenever no port is stored.
        /// </summary>
        public const int POS_DEFAULT_PORT = 8888;

        /// <summary>
        /// Only fills in values that are missing, so existing settings survive repeated calls.
        /// </summary>
        public static void initialize(LauncherProfile lp = null)
        {
            // The path is built with a null profile, so the same subkey serves every profile.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(getRegistryKeyPath("POS", null));
            if (rk.GetValue("POSDeviceIP") == null)
                rk.SetValue("POSDeviceIP", "", RegistryValueKind.String);
            if (rk.GetValue("POSDevicePort") == null)
                rk.SetValue("POSDevicePort", POS_DEFAULT_PORT, RegistryValueKind.DWord);
            if (rk.GetValue("POSProtocol") == null)
                rk.SetValue("POSProtocol", Protocols.TLV.ToString(), RegistryValueKind.String);
            rk.Close();
        }

        /// <summary>
        /// The lp argument does not affect which key is opened.
        /// </summary>
        public static RegistryKey getRegistryKey(LauncherProfile lp, bool writable = true)
        {
            return openRegistryKey("POS", null, writable);
        }

        /// <summary>
        /// Sends a purchase request for amount to the terminal at ip:port in the given protocol and
        /// returns the response code of its reply; throws when the terminal can't be reached or
        /// its reply can't be read.
        /// </summary>
        public static string purchase(string ip, int port, Protocols protocol, long amount)
        {
            // GetManager returns a manager of the protocol's type; each cast below relies on that
            // pairing.
            IManager request = Manager.GetManager(protocol);
            byte[] frame;
            switch (protocol)
            {
                case Protocols.TLV:
                    // The amount goes as its decimal text. Any protocol other than TLV and
                    // SimpleTLV takes the JSON branch.
                    frame = ((TLVManager)request).ADD(TagUtility.Amount, amount.ToString()).Serialize();
                    break;
                case Protocols.SimpleTLV:
                    frame = ((SimpleTLVManager)request).ADD(SimpleTagUtility.Amount, amount.ToString()).Serialize();
                    break;
                default:
                    frame = ((JSONManager)request).ADD(KeyUtility.SpentAmount, amount.ToString()).Serialize();
                    break;
            }

            IManager reply;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    // The connection attempt is given 5 seconds; after that, each read may block
                    // for up to 60 seconds before it throws.
                    if (!client.ConnectAsync(ip, port).Wait(5000))
                        throw new Exception("زمان انتظار به پایان رسید");
                    client.ReceiveTimeout = 60000;
                    NetworkStream stream = client.GetStream();
                    stream.Write(frame, 0, frame.Length);
                    reply = receive(stream, protocol);
                }
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost message, such as the socket error wrapped
                // inside the AggregateException from a failed ConnectAsync.
                throw new Exception("خطا در برقراری ارتباط با کارتخوان " + ip + ":" + port + "\n" + ex.GetBaseException().Message);
            }

            // Only the first code is returned; a reply with none is an error rather than an empty
            // result.
            List<string> codes = new List<string>();
            if (reply is TLVManager)
                foreach (BeanTLV tlv in ((TLVManager)reply).GetTLVs(TagUtility.ResponseCode))
                    codes.Add(tlv.GetString());
            else if (reply is SimpleTLVManager)
                foreach (BeanSimpleTLV tlv in ((SimpleTLVManager)reply).GetTLVs(SimpleTagUtility.ResponseCode))
                    codes.Add(tlv.GetString());
            else if (((JSONManager)reply).GetBean(KeyUtility.ResponseCode) != null)
                codes.Add(((JSONManager)reply).GetBean(KeyUtility.ResponseCode).Value);
            if (codes.Count == 0)
                throw new Exception("پاسخ کارتخوان کد پاسخ ندارد");
            return codes[0];
        }

        /// <summary>
        /// Reads until what has come parses as one frame of the protocol.
        /// </summary>
        private static IManager receive(NetworkStream stream, Protocols protocol)
        {
            // Every byte received so far is kept, and a full parse is tried after each read. A
            // parse exception is taken to mean the frame is incomplete, so reading continues. A
            // fresh manager is used for each attempt so that a failed partial parse leaves no
            // state behind. If the peer closes the connection (Read returns 0) before the frame
            // parses, the reply is reported as incomplete.
            List<byte> data = new List<byte>();
            byte[] buffer = new byte[4096];
            int n;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (int i = 0; i < n; i++)
                    data.Add(buffer[i]);
                IManager reply = Manager.GetManager(protocol);
                try
                {
                    reply.Parse(data.ToArray());
                    return reply;
                }
                catch
                {
                    // not the whole frame yet
                }
            }
            throw new Exception("پاسخ کارتخوان ناقص است");
        }
    }
}
