using System.Collections.Generic;
using System.Runtime.InteropServices;
using Protocol.Classes.TLV;

namespace Protocol.Utility.TLV
{
    /// <summary>
    /// کلاس ابزاری که به عنوان یک همه چیزدان، لیست تگهای تعریف شده برای پروتکل تلفنی را در خود نگهداری می کند.
    /// </summary>
    [ComVisible(false)]
    public class TagUtility
    {
        private static Dictionary<string, int> TagLens_;

        /// <summary>
        /// تگ درخواست مشتری را توصیف می کند. مثل پرداخت، خرید، اصلاح پرداخت و ...
        /// </summary>
        public static byte[] Command { get; private set; }

        /// <summary>
        /// تگ شماره فاکتور را توصیف می کند
        /// </summary>
        public static byte[] InvoiceNumber { get; private set; }

        /// <summary>
        /// تگ مبلغ عملیات را توصیف می کند
        /// </summary>  
        public static byte[] Amount { get; private set; }

        /// <summary>
        /// تگ کد پایانه فروش را توصیف می کند
        /// </summary>   
        public static byte[] TerminalCode { get; private set; }

        /// <summary>
        /// تگ حساب مشتری را توصیف می کند
        /// </summary>  
        public static byte[] CustomerAccount { get; private set; }

        /// <summary>
        ///  تگ سریال عملیات را توصیف می کند
        /// </summary>  
        public static byte[] TransactionSerial { get; private set; }

        /// <summary>
        ///  تگ سری عملیات را توصیف می کند
        /// </summary>  
        public static byte[] BatchNumber { get; private set; }

        /// <summary>
        /// تگ کد پاسخ عملیات را توصیف می کند
        /// </summary>  
        public static byte[] ResponseCode { get; private set; }

        /// <summary>
        /// تگ شماره کارت عملیات را توصیف می کند
        /// </summary>  
        public static byte[] PAN { get; private set; }

        /// <summary>
        /// تگ نام و نام خانوادگی مشتری را توصیف می کند
        /// </summary>  
        public static byte[] FullName { get; private set; }

        /// <summary>
        /// تگ مشخص کننده عملیاتی که در حال انجام است را توصیف می کند
        /// </summary>  
        public static byte[] TransactionType { get; private set; }

        /// <summary>
        /// تگ داده های اضافی را توصیف می کند. این فیلد می تواند حاوی داده های دلخواه باشد.
        /// </summary> 
        public static byte[] AdditionalData { get; private set; }

        /// <summary>
        /// تگ مبلغ قبل از تخفبف را توصیف می کند
        /// </summary>  
        public static byte[] OriginalAmount { get; private set; }

        /// <summary>
        /// تگ تاریخ و زمان برگشت کارتخوان را توصیف می کند. (فرمت تاریخ MMDD و فرمت زمان، ساعت دقیقه ثانیه)
        /// </summary>  
        public static byte[] TransactionDateTime { get; private set; }

        /// <summary>
        /// تگ زمان منتظر ماندن برای کشیدن کارت کاربر در کارتخوان برحسب ثانیه
        /// </summary>  
        public static byte[] CardSwipTimeOut { get; private set; }

        /// <summary>
        /// تگمشخص کنده صفحه کد مورد استفاده در اطلاعات ورودی
        /// </summary>  
        public static byte[] DataCodePage { get; private set; }


        /// <summary>
        /// تگ مشخص کنده انواع چاپ برای دستگاه های مختلف
        /// </summary>  
        public static byte[] PrintType { get; private set; }    

        /// <summary>
        /// این متدتمام تگهایی که مقدار آنها در این پروتکل مشخص شده را تعیین می نماید.
        /// </summary>
        public static void Initialize()
        {
            // Recreated on every call, so repeated Initialize calls (one per TLVManager) never hit
            // duplicate-key errors from Add.
            TagLens_ = new Dictionary<string, int>();

            // Tags are stored low byte first; Encode reverses them, so { 0x01, 0xCF } is looked up
            // as "CF01" in TagLens_.
            Command = new byte[] { 0x00, 0x00 };
            InvoiceNumber = new byte[] { 0x01, 0xCF };
            Amount = new byte[] { 0x02, 0xCF };
            TerminalCode = new byte[] { 0x03, 0xCF };
            CustomerAccount = new byte[] { 0x04, 0xCF };
            TransactionSerial = new byte[] { 0x05, 0xCF };
            BatchNumber = new byte[] { 0x06, 0xCF };
            ResponseCode = new byte[] { 0x07, 0xCF };
            PAN = new byte[] { 0x08, 0xCF };
            FullName = new byte[] { 0x09, 0xCF };
            TransactionType = new byte[] { 0x0A, 0xCF };
            AdditionalData = new byte[] { 0x0B, 0xCF };
            OriginalAmount = new byte[] { 0x0C, 0xCF };
            TransactionDateTime = new byte[] { 0x0D, 0xCF };
            CardSwipTimeOut = new byte[] { 0x0F, 0xCF };
            DataCodePage = new byte[] { 0x10, 0xCF };
            PrintType = new byte[] { 0x11, 0xCF };

            // Maps the reversed hex tag to the number of bytes its length field takes on the wire.
            // Parse throws for any tag not listed here.
            TagLens_.Add("0000", 0);
            TagLens_.Add("CF01", 1);
            TagLens_.Add("CF02", 1);
            TagLens_.Add("CF03", 1);
            TagLens_.Add("CF04", 1);
            TagLens_.Add("CF05", 1);
            TagLens_.Add("CF06", 1);
            TagLens_.Add("CF07", 1);
            TagLens_.Add("CF08", 1);
            TagLens_.Add("CF09", 1);
            TagLens_.Add("CF0A", 1);
            // Additional data is the only tag with a two-byte length, matching ADDAdditionalData
            // and the short BeanLEN constructor.
            TagLens_.Add("CF0B", 2);
            TagLens_.Add("CF0C", 1);
            TagLens_.Add("CF0D", 1);
            TagLens_.Add("CF0F", 1);
            TagLens_.Add("CF10", 1);
            TagLens_.Add("CF11", 1);


        }

        /// <summary>
        /// این متد یک تگ تعریف شده در کلاس تگ ها را به کد معادل هگز آن تبدیل می نماید.
        /// </summary>
        /// <param name="Tag">تگی که باید به هگز معادل آن تبدیل شود</param>
        /// <returns>کد هگز قابل ارسال به چاپگر</returns>
        public static string Encode(BeanTAG Tag)
        {
            string Result = "";
            // Walks the bytes from last to first, so the result reads high byte first: { 0x0B,
            // 0xCF } gives "CF0B".
            for (int i = Tag.Data.Length; i > 0; i--)
            {
                Result += string.Format("{0:X2}", Tag.Data[i - 1]);
            }
            return Result;
        }


        public static int GetTagLenSize(BeanTAG Tag)
        {
            // Throws KeyNotFoundException for an unlisted tag; Parse turns that into its own
            // message error.
            return TagLens_[Encode(Tag)];
        }
    }
}
