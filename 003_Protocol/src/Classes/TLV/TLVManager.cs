using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Protocol.Interfaces;
using Protocol.Utility.TLV;
using Protocol.Enums;

namespace Protocol.Classes.TLV
{
    /// <summary>
    /// مدیر پروتکل تلف و مسئول استفاده از تمامی عملیات بسته بندی و باز کردن بسته ها
    /// </summary>
    [ComVisible(false)]
    public class TLVManager : ISerializable, IManager
    {
        #region IManager Members

        public List<string> Tags
        {
            get
            {
                List<string> Results = new List<string>();

                // Tags come back in insertion order, and duplicates are kept.
                foreach (BeanTLV Item in Data)
                {
                    Results.Add(TagUtility.Encode(Item.T));
                }

                return Results;
            }
        }

        public List<BeanTLV> Data { get; private set; }

        public int BeanCount
        {
            get
            {
                return Tags.Count;
            }
        }

        Protocols IManager.Protocol
        {
            get { return Protocols.TLV; }
        }

        #endregion

        /// <summary>
        /// این سازنده با استفاده از پارامترهای داده شده مقداردهی اولیه می کند
        /// </summary>
        /// 
        public TLVManager()
        {
            // Resets the shared static tables, which every TLVManager instance shares.
            TLVUtility.Initialize();
            TagUtility.Initialize();

            Data = new List<BeanTLV>();
        }


        /// <summary>
        /// این متد یک مجموعه تگ را به مجموعه متنی ورودی اضافه می کند.
        /// </summary>
        /// <param name="tlv">تگ ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(BeanTLV tlv)
        {
            Data.Add(tlv);
            return this;
        }


        /// <summary>
        /// این متد یک مجموعه تگ تک بایتی را به مجموعه بسته به همراه مقدار انتخابی اضافه می کند. این متد مقدار ورودی را در مجموعه بایت متقابل ذخیره می کند.
        /// </summary>
        /// <param name="T">مجموعه تک بایتی تگ</param>
        /// <param name="L">طول مقدار تگ</param>
        /// <param name="V">مجموعه بایتی مقدار تگ</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(BeanTAG T, BeanLEN L, BeanVALUE V)
        {
            BeanTLV tlv = new BeanTLV(T, L, V);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد یک مجموعه تگ تک بایتی را به مجموعه بسته به همراه مقدار انتخابی اضافه می کند. این متد مقدار ورودی را در مجموعه بایت متقابل ذخیره می کند.
        /// </summary>
        /// <param name="T">مجموعه تک بایتی تگ</param>
        /// <param name="L">طول مقدار تگ</param>
        /// <param name="V">مقدار تگ</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(byte[] T, byte L, string V)
        {
            BeanTAG tag = new BeanTAG(T);
            BeanLEN len = new BeanLEN(L);
            BeanVALUE val = new BeanVALUE(V);

            BeanTLV tlv = new BeanTLV(tag, len, val);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد تگ و مقدار ورودی را به مجموعه بسته تلفنی مورد نظر اضافه می کند
        /// که از آن جایی که داده های ورودی از ۲۵۵ بایت متجاوز نمی باشند. بنابراین متد template از نوع بایت در کلاس ها اختیار شده است.
        /// </summary>
        /// <param name="T">مجموعه بایت تگ ورودی</param>
        /// <param name="V">مقدار ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(BeanTAG T, BeanVALUE V)
        {
            if (V.Data.Length > 0xFF)
            {
                throw new Exception("this method not suport Value len > 255");
            }

            // Additional data needs the two-byte length from ADDAdditionalData; a single byte here
            // would mismatch what TagLens_ declares.
            if (T == new BeanTAG(TagUtility.AdditionalData))
            {
                throw new Exception("this method not suport Additional Data. use ADDAdditionalData Method.");
            }

            BeanTLV tlv = new BeanTLV(T, new BeanLEN((byte)V.Data.Length), V);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد تگ و مقدار ورودی را به مجموعه بسته تلفنی مورد نظر اضافه می کند
        /// که از آن جایی که داده های ورودی از ۲۵۵ بایت متجاوز نمی باشند. بنابراین متد template از نوع بایت در کلاس ها اختیار شده است.
        /// </summary>
        /// <param name="T">مقدار تگ ورودی</param>
        /// <param name="V">مقدار ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(byte[] T, string V)
        {
            // Checks the character count, but BeanVALUE encodes the text with code page 1256. The
            // length byte is written from V.Length, not from the encoded byte count.
            if (V.Length > 255)
            {
                throw new Exception("this method not suport Value len > 255");
            }

            BeanTAG tag = new BeanTAG(T);
            if (tag == new BeanTAG(TagUtility.AdditionalData))
            {
                throw new Exception("this method not suport Additional Data. use ADDAdditionalData Method.");
            }

            BeanLEN len = new BeanLEN((byte)V.Length);
            BeanVALUE val = new BeanVALUE(V);

            BeanTLV tlv = new BeanTLV(tag, len, val);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد تگ و مقدار ورودی را به مجموعه بسته تلفنی مورد نظر اضافه می کند
        /// که از آن جایی که داده های ورودی از ۲۵۵ بایت متجاوز نمی باشند. بنابراین متد template از نوع بایت در کلاس ها اختیار شده است.
        /// </summary>
        /// <param name="T">مقدار تگ ورودی</param>
        /// <param name="V">مقدار ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(byte[] T, byte[] V)
        {
            if (V.Length > 255)
            {
                throw new Exception("this method not suport Value len > 255");
            }

            BeanTAG tag = new BeanTAG(T);
            if (tag == new BeanTAG(TagUtility.AdditionalData))
            {
                throw new Exception("this method not suport Additional Data. use ADDAdditionalData Method.");
            }

            BeanVALUE val = new BeanVALUE(V);

            BeanTLV tlv = new BeanTLV(tag, new BeanLEN((byte)V.Length), val);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد تگ و مقدار ورودی را به مجموعه بسته تلفنی مورد نظر اضافه می کند
        /// که از آن جایی که داده های ورودی از ۲۵۵ بایت متجاوز نمی باشند. بنابراین متد template از نوع بایت در کلاس ها اختیار شده است.
        /// </summary>
        /// <param name="T">مقدار تگ ورودی</param>
        /// <param name="V">مقدار ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADD(byte[] T, byte V)
        {
            BeanTAG tag = new BeanTAG(T);
            if (tag == new BeanTAG(TagUtility.AdditionalData))
            {
                throw new Exception("this method not suport Additional Data. use ADDAdditionalData Method.");
            }
            BeanVALUE val = new BeanVALUE(new byte[] { V });

            BeanTLV tlv = new BeanTLV(tag, new BeanLEN((byte)1), val);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد مخصوص مقدار عبارت داده های اضافی وماست که می تواند در خود تا 65535 بایت را جای دهد. بنابراین در آن را با متد مجزایی آماده کرده ایم.
        /// </summary>
        /// <param name="V">مقدار ورودی از مجموعه تک بایتی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public TLVManager ADDAdditionalData(string V)
        {
            // The limit is the character count. BeanLEN(short) only holds up to 32767, so a longer
            // string overflows into a negative value.
            if (V.Length > 65535)
            {
                throw new Exception("this method not suport Value len > 65535");
            }

            BeanTAG T = new BeanTAG(TagUtility.AdditionalData);
            BeanLEN L = new BeanLEN((short)V.Length);
            BeanVALUE VALUE = new BeanVALUE(V);

            BeanTLV tlv = new BeanTLV(T, L, VALUE);
            Data.Add(tlv);

            return this;
        }


        /// <summary>
        /// این متد مجموعه داده های موجود در این بسته تلفن را باز سازی می کند.
        /// </summary>
        /// <returns>داده های بازسازی شده به فرم بایت</returns>
        public byte[] Serialize()
        {
            List<byte> Holder = new List<byte>();
            // Frame: header, then each entry's tag, length and value, then footer.
            Holder.AddRange(TLVUtility.DataHeader_Send);

            foreach (BeanTLV Item in Data)
            {
                Holder.AddRange(Item.Serialize());
            }

            Holder.AddRange(TLVUtility.DataFooter_Send);

            return Holder.ToArray();
        }

        /// <summary>
        /// این متد داده ورودی را به عنوان پاسخ پردازش می کند.
        /// </summary>
        /// <param name="RawData">پاسخ پردازشگر پرداخت</param>
        public void Parse(byte[] RawData)
        {
            // The data must be at least as long as the header and footer together before either is
            // compared.
            if (RawData.Length < TLVUtility.DataHeader_Receive.Length + TLVUtility.DataFooter_Receive.Length)
            {
                throw new Exception("Bad header. This RawData is not true Selvotia PC-POS pakage");
            }

            if (Encoding.ASCII.GetString(RawData, 0, TLVUtility.DataHeader_Receive.Length) != Encoding.ASCII.GetString(TLVUtility.DataHeader_Receive))
            {
                throw new Exception("Bad header. This RawData is not true Selvotia PC-POS pakage");
            }

            if (Encoding.ASCII.GetString(RawData, (RawData.Length - TLVUtility.DataFooter_Receive.Length), TLVUtility.DataFooter_Receive.Length) != Encoding.ASCII.GetString(TLVUtility.DataFooter_Receive))
            {
                throw new Exception("Bad footer. This RawData is not true Selvotia PC-POS pakage");
            }

            int index = TLVUtility.DataHeader_Receive.Length;
            int end = RawData.Length - TLVUtility.DataFooter_Receive.Length;
            // Each step checks the remaining bytes before copying, so a truncated tag, length or
            // value throws instead of reading past the footer.
            while (index < end)
            {
                if (BeanTAG.DefaultSize > end - index)
                {
                    throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
                }
                byte[] bTag = new byte[BeanTAG.DefaultSize];
                Array.Copy(RawData, index, bTag, 0, bTag.Length);
                BeanTAG Tag = new BeanTAG(bTag);
                // The tag is read exactly as received, with no byte reversal. GetTagLenSize
                // reverses it when building the lookup key.
                index += Tag.DataLen;

                int lenSize;
                try
                {
                    lenSize = TagUtility.GetTagLenSize(Tag);
                }
                catch (KeyNotFoundException)
                {
                    throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
                }
                if (lenSize > end - index)
                {
                    throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
                }
                byte[] bLen = new byte[lenSize];
                Array.Copy(RawData, index, bLen, 0, bLen.Length);
                BeanLEN Len = new BeanLEN(bLen);
                index += Len.DataLen;

                int valueLen = Len.GetDataValue();
                if (valueLen < 0 || valueLen > end - index)
                {
                    throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
                }
                byte[] bVal = new byte[valueLen];
                Array.Copy(RawData, index, bVal, 0, bVal.Length);
                BeanVALUE Value = new BeanVALUE(bVal);
                index += Value.DataLen;

                // Appends to Data without clearing it, so parsing twice gathers entries from both
                // messages.
                Data.Add(new BeanTLV(Tag, Len, Value));
            }
        }


        /// <summary>
        /// این متد تمام تگهای مشخص شده در Tag را از پاسخ بازیابی ایجاد شده می نماید.
        /// </summary>
        /// <param name="tag">تگ موردنظر</param>
        /// <returns>لیست تگها</returns>
        public List<BeanTLV> GetTLVs(BeanTAG tag)
        {
            List<BeanTLV> Results = new List<BeanTLV>();
            foreach (BeanTLV Item in Data)
            {
                // Matches on ==, so which entries count depends on the operator defined on
                // BeanTAG.
                if (Item.T == tag)
                {
                    Results.Add(Item);
                }
            }

            return Results;
        }

        /// <summary>
        /// این متد تمام تگهای مشخص شده در Tag را از پاسخ بازیابی ایجاد شده می نماید.
        /// </summary>
        /// <param name="tag">تگ موردنظر</param>
        /// <returns>لیست تگها</returns>
        public List<BeanTLV> GetTLVs(byte[] tag)
        {
            List<BeanTLV> Results = new List<BeanTLV>();
            foreach (BeanTLV Item in Data)
            {
                if (Item.T == new BeanTAG(tag))
                {
                    Results.Add(Item);
                }
            }

            return Results;
        }

        /// <summary>
        /// این متد تنها برای زمانی استفاده میشه که بخواهیم اطلاعات کالیبراسیون را بر روی دستگاه کارتخوان بارگذاری نماییم.
        /// </summary>
        /// <param name="Command">دستوری که باید در دستگاه کارتخوان ارسال شود تا عمل کالیبراسیون کارتخوان را تحقق بخشد</param>
        public void SetCommand(string Command)
        {
            if (Command.Length > 255)
            {
                throw new Exception("this method not suport Value len > 255");
            }

            BeanTAG T = new BeanTAG(TagUtility.Command);
            BeanLEN L = null;
            BeanVALUE V = new BeanVALUE(Command);

            BeanTLV tlv = new BeanTLV(T, L, V);
            // Replaces all existing entries. The command frame holds this one entry only.
            Data.Clear();
            Data.Add(tlv);
        }
    }
}
