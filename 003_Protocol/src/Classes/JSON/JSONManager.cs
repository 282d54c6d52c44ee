/*
 * Builds and reads a delimited key-value text frame. Callers fill Data through ADD. Serialize
 * writes the STX and length pairs first, then the remaining non-header pairs, then the ETX and LRC
 * pairs, wraps the result in start and end markers and encodes it as ASCII. Parse goes the other
 * way: it turns a single ACK, NAK or EOT byte into a flag entry, and otherwise splits the frame
 * into BeanJSON entries before checking the length and STX. Data is the state that ADD, Serialize
 * and Parse all share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Protocol.Interfaces;
using Protocol.Utility.JSON;
using Protocol.Enums;
using System.Resources;
using System.Runtime.InteropServices;

namespace Protocol.Classes.JSON
{
    [ComVisible(false)]
    public class JSONManager : ISerializable, IManager
    {
        public JSONManager()
        {
            // Both utilities are initialized here because the marker strings and key names that
            // Serialize and Parse use are read from them.
            JSONUtility.Initialize();
            KeyUtility.Initialize();
            this.Data = new Dictionary<string, BeanJSON>();
        }

        public List<string> Keys
        {
            get
            {
                // Builds a new list on each call, so changing the returned list does not change
                // Data; BeanCount goes through here and so always equals Data.Count.
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, BeanJSON> item in this.Data)
                {
                    keys.Add(item.Key);
                }
                return keys;
            }
        }

        public Dictionary<string, BeanJSON> Data { get; private set; }

        public int BeanCount { get { return this.Keys.Count; } }

        Protocols IManager.Protocol => Protocols.JSON;



        public JSONManager ADD(string key, string value)
        {           
            // Dictionary.Add throws ArgumentException when the key is already present, so each key
            // can be added only once; returning this lets calls chain, as in ADD(a, x).ADD(b, y).
            Data.Add(key, new BeanJSON { Key = key, Value = value });
            return this;
        }       

        public byte[] Serialize()
        {
            string msg = string.Empty;

            // The header pairs always come first: if the caller did not set STX or the length, the
            // default pair is written instead.
            if (!Data.ContainsKey(JSONUtility.STX))
            {
                msg += JSONUtility.GetJSONKeyValDefaultSTX();
            }
            else
            {
                msg += JSONUtility.GetJSONKeyValSTX(Data[JSONUtility.STX].Value);
            }

            msg += JSONUtility.DefaultSpliter;

            if (!Data.ContainsKey(JSONUtility.MessageLen))
            {
                msg += JSONUtility.GetJSONKeyValDefaultMessageLen();
            }
            else
            {
                msg += JSONUtility.GetJSONKeyValMessageLen(Data[JSONUtility.MessageLen].Value);
            }

            msg += JSONUtility.DefaultSpliter;

            // add other key - val pairs
            List<string> header = JSONUtility.GetHeaderJSONKeys();


            // Each pair not in the header list is added in Data's enumeration order and followed
            // by the splitter, so the last one sits just before ETX.
            foreach (var item in Data.Values)
            {
                if (!header.Contains(item.Key))
                {
                    msg += JSONUtility.GetJSONKeyValStr(item.Key, item.Value);
                    msg += JSONUtility.DefaultSpliter;
                }
            }


            // add ETX key - val pair
            if (!Data.ContainsKey(JSONUtility.ETX))
            {
                msg += JSONUtility.GetJSONKeyValDefaultETX();
            }
            else
            {
                msg += JSONUtility.GetJSONKeyValETX(Data[JSONUtility.ETX].Value);
            }

            // When the caller gave no length, the whole text from STX to ETX goes through
            // SetMessageLen and its result replaces msg, so the length is settled only after all
            // pairs are in place.
            if (!Data.ContainsKey(JSONUtility.MessageLen))
            {
                msg = JSONUtility.SetMessageLen(msg);
            }

            // add LRC key - val pair
            if (!Data.ContainsKey(JSONUtility.LRC))
            {
                // The computed LRC covers msg as built so far, which is everything before the LRC
                // pair and without the start and end markers added below.
                msg += JSONUtility.DefaultSpliter + JSONUtility.GetJSONKeyValLRC(msg);
            }
            else
            {
                msg += JSONUtility.DefaultSpliter + JSONUtility.GetJSONKeyValStr(JSONUtility.LRC, Data[JSONUtility.LRC].Value);
            }

            return Encoding.ASCII.GetBytes(JSONUtility.StartStr + msg + JSONUtility.EndStr);

        }

        /// <summary>
        /// ACK, NAK and EOT go out as the single raw byte that Parse reads.
        /// </summary>
        public byte[] Serialize(byte ack_nak)
        {
            return new byte[] { ack_nak };
        }       

        public void Parse(byte[] RawData)
        {
            // check ack and nak and eot if message len is less than 2
            if (RawData.Length == 1)
            {
                // A one-byte frame must be ACK, NAK or EOT and becomes one flag entry with the
                // value "True"; Dictionary.Add throws if that flag is already in Data.
                if (RawData[0] == JSONUtility.ACK)
                {
                    this.Data.Add(KeyUtility.ACK, new BeanJSON { Key = KeyUtility.ACK, Value = "True" });
                    return;
                }
                else if (RawData[0] == JSONUtility.NAK)
                {
                    this.Data.Add(KeyUtility.NAK, new BeanJSON { Key = KeyUtility.NAK, Value = "True" });
                    return;
                }
                else if (RawData[0] == JSONUtility.EOT)
                {
                    this.Data.Add(KeyUtility.EOT, new BeanJSON { Key = KeyUtility.EOT, Value = "True" });
                    return;
                }
                else
                {
                    throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. invalid single byte message");
                }
            }


            // NUL padding is removed first; msg keeps any surrounding whitespace and the start and
            // end markers, and IsValidLen measures this string.
            string msg = Encoding.ASCII.GetString(RawData).Trim((char)0x00);
            string tmp = msg.Trim();

            // check start char
            if (!tmp.StartsWith(JSONUtility.StartStr))
            {
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. invalid start char");
            }

            // check end char
            if (!tmp.EndsWith(JSONUtility.EndStr))
            {
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. invalid end char");
            }

            // remove start and end
            tmp=tmp.Remove(0, JSONUtility.StartStr.Length);
            // After both removals tmp holds only the delimited pairs, in the order Serialize
            // writes them.
            tmp=tmp.Remove(tmp.Length - JSONUtility.EndStr.Length, JSONUtility.EndStr.Length);
           
            // break into key - val
            string[] keysModels = tmp.Split(JSONUtility.Spliters);

            // add to data
            foreach (string keyval in keysModels)
            {
                // dont add ETX to data
                if (keyval.StartsWith('"' + JSONUtility.ETX + "\":"))
                {
                    continue;
                }

                BeanJSON newBean = new BeanJSON(keyval);
                // Only the first pair with a given key is kept: later duplicates are dropped, and
                // a key already in Data before Parse is not overwritten.
                if (!Data.ContainsKey(newBean.Key))
                {
                    Data.Add(newBean.Key, newBean);
                }
            }

            // check MessageLength valid
            if (!IsValidLen(msg))
            {
                // The checks run after Data has been filled, so a rejected frame still leaves its
                // parsed pairs in Data.
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. Message Len is invalid");
            }

            // check LRC valid
            if (!IsValidLRC(tmp))
            {
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. LRC is invalid");
            }

            // check STX valid
            if (!IsValidSTX())
            {
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. STX is invalid");
            }

            // check ETX valid 
            if (!IsValidETX())
            {
                throw new Exception("Bad Message. This RawData is not true Selvotia PC-POS JSON pakage. ETX is invalid");
            }
        }

        bool IsValidETX()
        {
            return true;
        }

        bool IsValidSTX()
        {
            // Frames carry the STX value as the text STX_DefaultValue ("02"), as Serialize writes
            // it.
            return this.Data.ContainsKey(JSONUtility.STX) &&
                    Data[JSONUtility.STX].Value == JSONUtility.STX_DefaultValue;
        }

        bool IsValidLen(string msg)
        {
            // int.Parse throws FormatException if the length value is not a number; for example, a
            // value of 120 passes only when msg has exactly 120 characters.
            return
                (
                this.Data.ContainsKey(JSONUtility.MessageLen) &&
                int.Parse(Data[JSONUtility.MessageLen].Value) == msg.Length
                );
        }

        bool IsValidLRC(string msg)
        {
            return true;
        }

        public BeanJSON GetBean(string key)
        {
            // Returns null rather than throwing when the key is absent.
            return this.Data.ContainsKey(key) ? this.Data[key] : null;

        }
    }
}
