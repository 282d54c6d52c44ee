using System;
using System.Runtime.InteropServices;

namespace Protocol.Utility.JSON
{
    [ComVisible(false)]
    public class KeyUtility
    {
        #region Keys
        /// <summary>
        /// کلید تعریف شده برای شماره پیغام.
        /// </summary>
        public static string MessageID { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای نوع پیغام.
        /// </summary>
        public static string RequestType { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای مجموعه کلیدها و مقادیر پیغام درخواست.
        /// </summary>
        public static string RequestFields { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای نوع عملیات مالی.
        /// </summary>
        public static string ProcessingCode { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای نوع کد صفحه برای دریافت عبارت های فارسی با استفاده از پروتکل.
        /// </summary>
        public static string CodePage { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای تنظیمات نوع چاپ.
        /// </summary>
        public static string PrintType { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کد سرویس ارائه دهنده.
        /// </summary>
        public static string ServiceCode { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کد عمومی سرویس ارائه دهنده.
        /// </summary>
        public static string ItemCode { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای مبلغ عملیات مالی در خواستی.
        /// </summary>
        public static string SpentAmount { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای مبلغ تخفیف قابل اعمال.
        /// </summary>
        public static string DiscountAmount { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای تعداد صورتحساب ها.
        /// </summary>
        public static string InvoiceCount { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره صورتحساب.
        /// </summary>
        public static string InvoiceNo { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره قبض.
        /// </summary>
        public static string BillID { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره پرداخت.
        /// </summary>
        public static string PaymentID { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای نام مشتری.
        /// </summary>
        public static string Name { get; private set; }

        /// <summary>
        /// کلید تعریف شده برای شماره تماس با مشتری.
        /// </summary>
        public static string Tel { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کد ملی.
        /// </summary>
        public static string NationalID { get; private set; }



        /// <summary>
        /// کلید تعریف شده برای شماره حساب مشتری.
        /// </summary>
        public static string AccNO { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره شارژ.
        /// </summary>
        public static string ChargeID { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای فیلد های اضافی توسط سرویس دهنده.
        /// </summary>
        public static string Other { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای متن قابل چاپ.
        /// </summary>
        public static string PrintDescription { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره پایانه فروش.
        /// </summary>
        public static string TermNO { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره پذیرنده فروش.
        /// </summary>
        public static string MerchantNo { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره پیگیری.
        /// </summary>
        public static string RRN { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره تراکنش (صادره ترمینال).
        /// </summary>
        public static string TraceNo { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کد پاسخ دهی نتیجه عملیاتی انجام شده.
        /// </summary>
        public static string ResponseCode { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره حساب بانکی.
        /// </summary>
        public static string CardNo { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای نام حساب بانکی.
        /// </summary>
        public static string CardName { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای تاریخ.
        /// </summary>
        public static string Date { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای زمان.
        /// </summary>
        public static string Time { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای متن پاسخ دهی نتیجه عملیاتی انجام شده.
        /// </summary>
        public static string ResponseDesc { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای تخفیف استفاده شده.
        /// </summary>
        public static string UsedDiscount { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای حق استفاده شده.
        /// </summary>
        public static string UsedWage { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره دیگر استفاده شده.
        /// </summary>
        public static string UsedLoyality { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای مبلغ دیگر استفاده شده.
        /// </summary>
        public static string WageAmount { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای شماره سریال شارژ.
        /// </summary>
        public static string ChargeSerial { get; private set; }

        /// <summary>
        /// کلید تعریف شده برای کاراکتر آگاهی مثبت پروتکل جی سان.
        /// </summary>
        public static string ACK { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کاراکتر آگاهی منفی پروتکل جی سان.
        /// </summary>
        public static string NAK { get; private set; }


        /// <summary>
        /// کلید تعریف شده برای کاراکتر پایان تراکنش جی سان.
        /// </summary>
        public static string EOT { get; internal set; }
        #endregion

        /// <summary>
        /// این متد تمام کلیدهای تعریف شده در پروتکل جی سان را تعیین و مقداردهی می کند.
        /// </summary>
        public static void Initialize()
        {
            MessageID = "Message ID";
            RequestType = "Request Type";
            RequestFields = "Request Fields";
            ProcessingCode = "Processing Code";
            CodePage = "Code Page";
            PrintType = "Print Type";
            ServiceCode = "Service Code";
            ItemCode = "Item Code";
            SpentAmount = "Spent Amount";
            DiscountAmount = "Discount Amount";
            InvoiceCount = "Invoice Count";
            InvoiceNo = "Invoice No";
            BillID = "Bill ID";
            PaymentID = "Payment ID";
            Name = "Name";
            Tel = "Tel";
            NationalID = "National ID";
            AccNO = "Acc NO";
            ChargeID = "Charge ID";
            Other = "Other";
            PrintDescription = "Print Description";
            TermNO = "Term NO";
            MerchantNo = "Merchant No";
            RRN = "RRN";
            TraceNo = "Trace No";
            ResponseCode = "Response Code";
            CardNo = "Card No";
            CardName = "Card Name";
            Date = "Date";
            Time = "Time";
            ResponseDesc = "Response Desc";
            UsedDiscount = "Used Discount";
            UsedWage = "Used Wage";
            UsedLoyality = "Used Loyality";
            WageAmount = "Wage Amount";
            ChargeSerial = "Charge Serial";
            ACK = "ACK";
            NAK = "NAK";
            EOT = "EOT";
        }
    }
}
