using System.Text;
using System.Runtime.InteropServices;

namespace Protocol.Utility.TLV
{
    /// <summary>
    ///  کلاس ابزاری خدمات که برای استفاده در پروتکل تلفن ی استفاده می شود.
    /// </summary>
    [ComVisible(false)]
    public class TLVUtility
    {
        /// <summary>
        /// آدرس داده هدر برای ارسال
        /// </summary>
        public static byte[] DataHeader_Send { get; private set; }

        /// <summary>
        ///    آدرس داده فوتر برای ارسال.
        /// </summary>
        public static byte[] DataFooter_Send { get; private set; }

        /// <summary>
        ///  آدرس داده هدر برای دریافت
        /// </summary>
        public static byte[] DataHeader_Receive { get; private set; }

        /// <summary>
        ///  آدرس داده فوتر برای دریافت
        /// </summary>
        public static byte[] DataFooter_Receive { get; private set; }


        /// <summary>
        /// این متد مقادیر اولیه برای کلاسهای ابزاری پروتکل را فراهم می آورد.
        /// </summary>
        public static void Initialize()
        {
            // Send and receive frames share the same three-byte ASCII marker; Parse compares the
            // receive header and footer against incoming data as ASCII text.
            DataHeader_Send = Encoding.ASCII.GetBytes("@@@");
            DataFooter_Send = Encoding.ASCII.GetBytes("@@@");
            DataHeader_Receive = Encoding.ASCII.GetBytes("@@@");
            DataFooter_Receive = Encoding.ASCII.GetBytes("@@@");
        }

    }
}
