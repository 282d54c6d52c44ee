using System.Runtime.InteropServices;
using Protocol.Interfaces;
using Protocol.Utility.TLV;

namespace Protocol.Classes.TLV
{
    /// <summary>
    /// این کلاس طول مقدار یک تگ تعریف شده در کلاس تگ ها را در پروتکل تلفنی توصیف می کند
    /// </summary>
    [ComVisible(false)]
    public class BeanLEN : ISerializable
    {

        /// <summary>
        /// مجموعه بایتهای تشکیل دهنده عبارت طول.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// طول بایتهای تشکیل دهنده عبارت طول.
        /// </summary>
        public int DataLen { get { return Data.Length; } }

        /// <summary>
        /// سازنده با استفاده از پارامتر داده ها را با استفاده از پارامتر مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="L">مجموعه بات های ورودی در پروتکل طول.</param>
        public BeanLEN(byte[] L)
        {
            Data = L;
        }

        /// <summary>
        /// سازنده با استفاده از پارامتر طول را مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="L">عدد طول.</param>
        public BeanLEN(byte L)
        {
            Data = new byte[1];
            Data[0] = L;
        }

        /// <summary>
        /// سازنده با استفاده از پارامتر طول را مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="L">عدد طول.</param>
        public BeanLEN(short L)
        {
            Data = new byte[2];
            // Little-endian: 300 gives { 0x2C, 0x01 }. Negative values and values above 32767
            // cannot be passed in as a short.
            Data[0] = (byte)(L - (L / 256) * 256);
            Data[1] = (byte)(L / 256);
        }

        /// <summary>
        /// این متد داده های موجود در این عبارت طول پروتکل را باز سازی می کند.
        /// </summary>
        /// <returns>داده های بازسازی شده به فرم بایت</returns>
        public byte[] Serialize()
        {
            return Data;
        }

        /// <summary>
        /// این متد مقدار عبارت طول را بصورت عدو صحیح باز می گرداند.
        /// </summary>
        /// <returns>عدو صحیح</returns>
        public int GetDataValue()
        {
            int Result = 0;
            for (int i = 0; i < DataLen; i++)
            {
                // Reads the bytes low byte first, as the short constructor writes them: { 0x2C,
                // 0x01 } reads back as 300. A single byte reads the same either way.
                Result = Result * 256 + Data[DataLen - 1 - i];
            }
            return Result;
        }
    }
}
