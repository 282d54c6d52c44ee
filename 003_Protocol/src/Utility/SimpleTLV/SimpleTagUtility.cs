using Protocol.Classes.SimpleTLV;
using System;
using System.Runtime.InteropServices;

namespace Protocol.Utility.SimpleTLV
{
    /// <summary>
    /// کلاس ابزاری که به عنوان یک همه چیزدان، لیست تگهای تعریف شده برای پروتکل سادۀ تلفنی را در خود نگهداری می کند.
    /// </summary>
    [ComVisible(false)]
    public class SimpleTagUtility
    {
        public static Byte MTI { get; private set; }

        public static Byte MerchantCode { get; private set; }

        public static Byte TerminalCode { get; private set; }

        public static Byte TraceNo { get; private set; }

        public static Byte RRN { get; private set; }

        public static Byte Amount { get; private set; }

        public static Byte AmountAfterDiscount { get; private set; }

        public static Byte CommodityCode { get; private set; }

        public static Byte CommodityCount { get; private set; }
        
        public static Byte CommodityId { get; private set; }

        public static Byte ResponseCode { get; private set; }

        public static Byte DoTrxByFixAmount { get; private set; }

        public static Byte TrxType { get; private set; }

        public static Byte Sheba { get; private set; }

        public static Byte BillId { get; private set; }

        public static Byte PayId { get; private set; }

        public static Byte InvoiceNumber { get; private set; }


        /// <summary>
        /// این متدتمام تگهایی که مقدار آنها در این پروتکل مشخص شده را تعیین می نماید.
        /// </summary>
        public static void Initialize()
        {
           
            // Single-byte tag codes numbered 1 to 17 in order. BeanSimpleTLV.Serialize writes them
            // as the first byte of each entry.
            MTI = 1;

            MerchantCode = 2;

            TerminalCode = 3;

            TraceNo = 4;

            RRN = 5;

            Amount = 6;

            AmountAfterDiscount = 7;

            CommodityCode = 8;

            CommodityCount = 9;

            CommodityId = 10;

            ResponseCode = 11;

            DoTrxByFixAmount = 12;

            TrxType = 13;

            Sheba = 14;

            BillId = 15;

            PayId = 16;

            InvoiceNumber = 17;
        }
    }
}
