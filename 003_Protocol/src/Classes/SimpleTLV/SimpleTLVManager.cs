using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Protocol.Interfaces;
using Protocol.Utility.SimpleTLV;
using Protocol.Enums;

namespace Protocol.Classes.SimpleTLV
{
    /// <summary>
    /// مدیر پروتکل تلف و مسئول استفاده از تمامی عملیات بسته بندی و باز کردن بسته ها
    /// </summary>
    [ComVisible(false)]
    public class SimpleTLVManager : ISerializable, IManager
    {
        #region IManager Members

        public List<byte> Tags
        {
            get
            {
                List<byte> Results = new List<byte>();

                foreach (BeanSimpleTLV Item in Data)
                {
                    Results.Add(Item.T);
                }

                return Results;
            }
        }

        public List<BeanSimpleTLV> Data { get; private set; }

        public int BeanCount
        {
            get
            {
                return Tags.Count;
            }
        }

        Protocols IManager.Protocol
        {
            get { return Protocols.SimpleTLV; }
        }

        #endregion

        /// <summary>
        /// این سازنده با استفاده از پارامترهای داده شده مقداردهی اولیه می کند
        /// </summary>
        /// 
        public SimpleTLVManager()
        {
            // Resets the shared static tag codes on every construction.
            SimpleTagUtility.Initialize();            
            Data = new List<BeanSimpleTLV>();
        }


        /// <summary>
        /// این متد یک عبارت تگ طول مقدار آماده را به مجموعه بسته تلفنی مورد نظر اضافه می کند.
        /// </summary>
        /// <param name="tlv">عبارت تگ طول مقدار ورودی</param>
        /// <returns>بسته تلفنی فعلی</returns>
        public SimpleTLVManager ADD(BeanSimpleTLV tlv)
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
        public SimpleTLVManager ADD(byte T, byte L, byte[] V)
        {
            // L is stored unchecked; a wrong length will misalign the receiver's parse.
            BeanSimpleTLV tlv = new BeanSimpleTLV(T, L, V);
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
        public SimpleTLVManager ADD(byte T, byte[] V)
        {
            if (V.Length > 255)
            {
                throw new Exception("this method not suport Value len > 255");
            }
            BeanSimpleTLV tlv = new BeanSimpleTLV(T, (byte)V.Length, V);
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
        public SimpleTLVManager ADD(byte T, string V)
        {
            // ASCII turns every non-ASCII character into '?'. The limit applies to bytes.
            byte[] bytes=Encoding.ASCII.GetBytes(V);
            if (bytes.Length > 255)
            {
                throw new Exception("this method not suport Value len > 255");
            }
            BeanSimpleTLV tlv = new BeanSimpleTLV(T,(byte)bytes.Length,bytes);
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
            // A two-byte big-endian payload length goes first; it is filled in after the entries
            // are written.
            Holder.AddRange(new byte[2]);//جای خالی برای طول داده

            foreach (BeanSimpleTLV Item in Data)
            {
                Holder.AddRange(Item.Serialize());
            }

            // 300 payload bytes give { 0x01, 0x2C }. Payloads over 65535 bytes wrap around.
            Holder[0] = (byte)((Holder.Count - 2) / 256);
            Holder[1] = (byte)(Holder.Count - 2 - Holder[0] * 256);

            return Holder.ToArray();
        }

        /// <summary>
        /// این متد داده ورودی را به عنوان پاسخ پردازش می کند.
        /// </summary>
        /// <param name="RawData">پاسخ پردازشگر پرداخت</param>
        public void Parse(byte[] RawData)
        {

            if (RawData.Length < 2)
            {
                throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
            }

            int index = 2;//نادیده گرفتن طول داده دریافت شده
            // The declared length counts from after the two-byte prefix, so the entries end at
            // len + 2. The offsets below are checked only against RawData.Length.
            int len = RawData[0] * 256 + RawData[1];
            while (index < len + 2)
            {
                // Needs the tag and length bytes, then the full value, inside the buffer.
                if (index + 2 > RawData.Length || index + 2 + RawData[index + 1] > RawData.Length)
                {
                    throw new Exception("Bad message. This RawData is not true Selvotia PC-POS pakage");
                }

                byte[] bVal = new byte[RawData[index + 1]];
                Array.Copy(RawData, index + 2, bVal, 0, RawData[index + 1]);
                Data.Add(new BeanSimpleTLV(RawData[index], RawData[index + 1], bVal));
                // Move past the tag byte, the length byte and the value.
                index += RawData[index + 1] + 2;
            }
        }


        /// <summary>
        /// این متد تمام تگهای مشخص شده در Tag را از پاسخ بازیابی ایجاد شده می نماید.
        /// </summary>
        /// <param name="tag">تگ موردنظر</param>
        /// <returns>لیست تگها</returns>
        public List<BeanSimpleTLV> GetTLVs(byte tag)
        {
            List<BeanSimpleTLV> Results = new List<BeanSimpleTLV>();
            foreach (BeanSimpleTLV Item in Data)
            {
                if (Item.T == tag)
                {
                    Results.Add(Item);
                }
            }

            return Results;
        }
    }
}
