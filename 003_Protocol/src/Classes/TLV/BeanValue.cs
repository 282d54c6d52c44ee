using System.Text;
using System.Runtime.InteropServices;
using Protocol.Interfaces;

namespace Protocol.Classes.TLV
{
    /// <summary>
    /// این کلاس مقدار یک تگ تعریف شده در کلاس تگ ها را در پروتکل تلفنی توصیف می کند
    /// </summary>
    [ComVisible(false)]
    public class BeanVALUE : ISerializable
    {
        /// <summary>
        /// مجموعه بایتهای تشکیل دهنده عبارت مقدار.
        /// </summary>
        public byte[] Data { get; private set; }


        /// <summary>
        /// طول بایتهای تشکیل دهنده عبارت مقدار.
        /// </summary>
        public int DataLen { get { return Data.Length; } }


        /// <summary>
        /// سازنده با استفاده از پارامتر داده ها را با استفاده از پارامتر مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="Val">مجموعه بات های ورودی در پروتکل مقدار.</param>
        public BeanVALUE(byte[] Val)
        {
            Data = Val;
        }

        /// <summary>
        /// سازنده با استفاده از پارامتر داده ها را با استفاده از پارامتر مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="Val">متن مقدار برای پیام ارسالی به چاپگر.</param>
        public BeanVALUE(string Val)
        {
            // Text is encoded with Windows code page 1256, so the byte count can differ from the
            // string length. On .NET Core this code page needs an encoding provider registered
            // first.
            Data = Encoding.GetEncoding(1256).GetBytes(Val);
        }


        /// <summary>
        /// این متد داده های موجود در این عبارت مقدار پروتکل را باز سازی می کند.
        /// </summary>
        /// <returns>داده های بازسازی شده به فرم بایت</returns>
        public byte[] Serialize()
        {
            return Data;
        }

        /// <summary>
        /// این متد داده های این عبارت مقدار را با استفاده از کدپیج 1256 به متن تبدیل می نماید.
        /// </summary>
        /// <returns>متن حاکی از مقدار ورودی</returns>
        public string Get1256()
        {
           // Decodes with the same code page used when encoding.
           return Encoding.GetEncoding(1256).GetString(Data);
        }

    }
}
