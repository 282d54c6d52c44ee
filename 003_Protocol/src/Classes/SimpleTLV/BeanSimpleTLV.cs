using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Protocol.Interfaces;

namespace Protocol.Classes.SimpleTLV
{
    /// <summary>
    /// این کلاس مقدار کلامی یک تگ را به به همراه طول مقدار و خود تگ در پروتکل تلفنی توصیف می کند.
    /// </summary>    
    [ComVisible(false)]
    public class BeanSimpleTLV : ISerializable, IBean
    {
        /// <summary>
        /// ویژگی مشخص کننده تگ
        /// </summary>
        public byte T { get; private set; }

        /// <summary>
        /// ویژگی مشخص کننده طول تگ
        /// </summary>
        public byte L { get; private set; }

        /// <summary>
        /// ویژگی مشخص کننده مقدار عبارت کلامی
        /// </summary>
        public byte[] V { get; private set; }


        /// <summary>
        /// سازنده با استفاده از پارامتر ها را با استفاده از پارامتر مشخص شده مقداردهی اولیه می کند
        /// </summary>
        /// <param name="T">عبارت تگ.</param>
        /// <param name="L">عبارت طول.</param>
        /// <param name="V">عبارت مقدار.</param>
        public BeanSimpleTLV(byte T, byte L, byte[] V)
        {
            this.T = T;
            this.L = L;
            this.V = V;
        }


        /// <summary>
        /// این متد داده های عبارت کلامی تگ مقدار طول در پروتکل تلفن را باز سازی می کند.
        /// </summary>
        /// <returns>داده های بازسازی شده به فرم بایت</returns>
        public byte[] Serialize()
        {
            List<byte> Holder = new List<byte>();
            // Layout: one tag byte, one length byte, then the value. L is written as given, even
            // if it does not match V.Length.
            Holder.Add(T);
            Holder.Add(L);
            Holder.AddRange(V);
            return Holder.ToArray();
        }

        /// <summary>
        /// این متد متن حاکی از عبارت کلامی مقدار تگ را استخراج می نماید.
        /// </summary>
        /// <returns>متن کلامی مقدار تگ</returns>
        public string GetString()
        {
            // Decodes with code page 1256. SimpleTLVManager.ADD(byte, string) encodes with ASCII,
            // so non-ASCII text does not round-trip.
            return Encoding.GetEncoding(1256).GetString(V);
        }
    }
}
