using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Protocol.Utility.JSON
{
    /// <summary>
    /// این کلاس ابزاری، متدها و پارامترهای کاربردی و تعریف شده در پروتکل جی سان را در خود نگهداری می کند.
    /// </summary>
    [ComVisible(false)]
    public class JSONUtility
    {
        /// <summary>
        /// کلید تعریف شده در پروتکل جی سان برای مطرح کردن یک متن هدر که نمایانگر خود پروتکل باشد.
        /// </summary>
        public static string STX { get; private set; }

        /// <summary>
        /// کلید تعریف شده در پروتکل جی سان برای نمایش طول پیغام دریافت شده.
        /// </summary>
        public static string MessageLen { get; private set; }

        /// <summary>
        /// مقدار خط تعریف شده به عنوان شروع پیغام در پروتکل جی سان.
        /// </summary>
        public static string STX_DefaultValue { get; private set; }

        /// <summary>
        ///  کلید تعریف شده در پروتکل جی سان برای مطرح کردن یک متن به عنوان پایان پیغام دریافت شده.
        /// </summary>
        public static string ETX { get; private set; }

        /// <summary>
        /// مقدار خط تعریف شده به عنوان پایان پیغام در پروتکل جی سان.
        /// </summary>
        public static string ETX_DefaultValue { get; private set; }

        /// <summary>
        /// کلید تعریف شده در پروتکل جی سان برای مطرح کردن یک متن که نمایانگر کد برابری باشد.
        /// </summary>
        public static string LRC { get; private set; }

        /// <summary>
        /// کلید تعریف شده در پروتکل جی سان برای نشان دادن آغاز متن عبارت جی سان.
        /// </summary>
        public static string StartStr { get; private set; }

        /// <summary>
        /// کلید تعریف شده در پروتکل جی سان برای نشان دادن پایان متن عبارت جی سان.
        /// </summary>
        public static string EndStr { get; private set; }

        /// <summary>
        ///کاراکتر تعریف شده در پروتکل جی سان برای جدا کردن متن عبارتهای کلید و مقدار در عبارت جی سان.
        /// </summary>
        public static char DefaultSpliter { get; private set; }

        /// <summary>
        /// Split sets built from the default characters, ready for string.Split overloads that take
        /// a char array.
        /// </summary>
        public static char[] Spliters { get; private set; }

        /// <summary>
        ///کاراکتر تعریف شده در پروتکل جی سان برای معرفی متن کلید و مقدار در عبارت جی سان.
        /// </summary>
        public static char DefaultAssignChar { get; private set; }

        public static char[] AssignChars { get; private set; }

        /// <summary>
        /// کاراکتر معرفی کننده متن در پروتکل جی سان.
        /// </summary>
        public static string StatementHolder { get; private set; }

        /// <summary>
        /// طول پیغام جی سان که لازمه محاسبه کد برابری LRC بعد آن می باشد.
        /// </summary>
        public static int LRCStatementLen { get; private set; }

        public static byte STX_DefaultValue_Byte { get; private set; }
        public static byte ETX_DefaultValue_Byte { get; private set; }

        public static byte ACK { get; private set; }
        public static byte NAK { get; private set; }
        public static byte EOT { get; private set; }

        public static void Initialize()
        {
            STX = "STX";
            MessageLen = "Message Len";
            LRC = "LRC";
            ETX = "ETX";
            StartStr = "{";
            EndStr = "}";
            DefaultSpliter = ',';
            Spliters = new char[] { DefaultSpliter };
            DefaultAssignChar = ':';
            AssignChars = new char[] { DefaultAssignChar };
            StatementHolder = "\"";
            // Byte count that CalculateLRC strips from the end of a message when containLRC is
            // true.
            LRCStatementLen = 10;
            STX_DefaultValue = "02";
            ETX_DefaultValue = "03";
            STX_DefaultValue_Byte = 0x02;
            ETX_DefaultValue_Byte = 0x03;
            ACK = 0x06;
            NAK = 0x15;
            EOT = 0x04;
        }

        /// <summary>
        /// ناحیه هدر عبارت جی سان را با استفاده از پارامتر میسازد.
        /// </summary>
        /// <param name="stx">متن هدر برای اضافه شدن به ناحیه هدر پیغام جی سان.</param>
        /// <returns>متن کامل ناحیه هدر پیغام جی سان</returns> 
        public static string GetJSONKeyValSTX(string stx)
        {
            return GetJSONKeyValStr(STX, stx);
        }

        /// <summary>
        /// ناحیه طول پیغام را به عبار پیش فرض جی سان تبدیل می کند.
        /// </summary>
        /// <returns>عبارت جی سان از ناحیه طول پیغام پیش فرض</returns> 
        public static string GetJSONKeyValDefaultMessageLen()
        {
            // The "####" placeholder keeps the header a fixed width so SetMessageLen can later
            // swap in the real four-digit length.
            return GetJSONKeyValStr(MessageLen, "####");
        }

        /// <summary>
        /// ناحیه طول پیغام را با طول محاسبه شده پیغام به عبارت جی سان تبدیل می کند.
        /// </summary>
        /// <param name="value">متن پیغام برای محاسبه طول.</param>
        /// <returns>عبارت جی سان از ناحیه طول پیغام</returns> 
        public static string GetJSONKeyValMessageLen(string value)
        {
            // Pads to four digits: a 30-character message gives 42, written as "0042". A length
            // over 9999 would produce five digits.
            return GetJSONKeyValStr(MessageLen,GetMessageLen(value).ToString().PadLeft(4,'0'));
        }

        /// <summary>
        /// ناحیه پایانی عبارت جی سان را با استفاده از پارامتر میسازد.
        /// </summary>
        /// <param name="etx">متن پایانی برای اضافه شدن به ناحیه پایانی پیغام جی سان.</param>
        /// <returns>متن کامل ناحیه پایانی پیغام جی سان</returns> 
        public static string GetJSONKeyValETX(string etx)
        {
            return GetJSONKeyValStr(ETX, etx);
        }

        /// <summary>
        /// ناحیه پایانی عبارت جی سان را بر اساس متن پیش فرض آن می سازد.
        /// </summary>
        /// <returns>ناحیه پایانی عبارت جی سان</returns>
        public static string GetJSONKeyValDefaultETX()
        {
            return GetJSONKeyValStr(ETX, ETX_DefaultValue);
        }

        /// <summary>
        /// ناحیه آغازین عبارت جی سان را بر اساس متن پیش فرض آن می سازد.
        /// </summary>
        /// <returns>ناحیه آغازین عبارت جی سان</returns>
        public static string GetJSONKeyValDefaultSTX()
        {
            return GetJSONKeyValStr(STX, STX_DefaultValue);
        }

        /// <summary>
        /// این متد با استفاده از پارامترهای ورودی یک عبارت جی سان را می سازد.
        /// </summary>
        /// <param name="key">متن کلید برای قرار گرفتن در ناحیه اول.</param>
        /// <param name="value">متن مقدار برای قرار گرفتن در ناحیه کلید.</param>
        /// <returns>عبارت کامل کلید مقدار جی سان</returns> 
        public static string GetJSONKeyValStr(string key, string value)
        {
            return string.Format("\"{0}\"{1}\"{2}\"", key, DefaultAssignChar, value);
        }

        /// <summary>
        /// این متد جایگزین ناحیه طول پیغام متن پیشفرض جی سان می شود و طول واقعی پیغام را در آن قرار می دهد.
        /// </summary>
        /// <param name="msg">متن پیغام جی سان که نیاز به جایگزین طول پیش فرض دارد.</param>
        /// <returns>همان متن پیغام با مقدار واقعی طول</returns>
        public static string SetMessageLen(string msg)
        {
            // Expects the key text "Message Len" (11 characters) to start at offset 12. Returns an
            // empty string if it is not there, and throws if msg is shorter than 23 characters.
            if (msg.Substring(12, 11) != MessageLen)
            {
                return string.Empty;
            }
            else
            {
                // Replaces every occurrence of the placeholder pair. The length is computed from
                // msg while it still contains "####".
                return msg.Replace(GetJSONKeyValDefaultMessageLen(), GetJSONKeyValMessageLen(msg));
            }
        }

        /// <summary>
        /// این متد با استفاده از پارامتر ورودی مقدار کد برابری را محاسبه نموده و آنرا برمی گرداند.
        /// </summary>
        /// <param name="bytes">مجموعه ای از بایت ها که می خواهیم برای آنها کد برابری استخراج کنیم.</param>
        /// <returns>حاصل XOR بایتها</returns> 
        public static byte CalculateLRC(byte[] bytes)
        {
            // XOR of all bytes; an empty array gives 0. For example, 0x02 ^ 0x03 = 0x01.
            byte Output = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                Output ^= bytes[i];
            }
            return Output;
        }

        /// <summary>
        /// این متد با استفاده از پارامتر ورودی تعداد بایت متن پیام حرکت جی سان ورودی را پیدا می کند.
        /// </summary>
        /// <param name="str">متن برای محاسبه طول</param>
        /// <returns>طول متن</returns> 
        public static int GetMessageLen(string str)
        {
            // Adds a fixed 12 to the string length, so "abc" reports 15.
            return str.Length + 12;
        }

        /// <summary>
        /// این متد با استفاده از پارامتر، کد برابری را به صورت عبارت جی سان می سازد.
        /// </summary>
        /// <param name="value">کد برابری پیغام</param>
        /// <returns>عبارت جی سان کد برابری</returns>
        public static string GetJSONKeyValLRC(string value)
        {
            // The LRC byte is embedded as a single character, which may be unprintable.
            char LRCValue = (char)CalculateLRC(value, false);
            return GetJSONKeyValStr(LRC, LRCValue.ToString());
        }

        /// <summary>
        /// این متد با استفاده از پارامتر ورودی مقدار کد برابری را محاسبه نموده و آنرا برمی گرداند.
        /// </summary>
        /// <param name="jsonMessage">متن پیغام برای تعیین کد برابرسازی</param>
        /// <param name="containLRC">ورودی حاوی کد برابرسازی برای محاسبه است یا نه</param>
        /// <returns>حاصل XOR بایتها</returns>
        public static byte CalculateLRC(string jsonMessage, bool containLRC)
        {
            // Throws if containLRC is true and the message is shorter than LRCStatementLen.
            return CalculateLRC(Encoding.ASCII.GetBytes(containLRC ? jsonMessage.Substring(0, jsonMessage.Length - LRCStatementLen) : jsonMessage));
        }

        /// <summary>
        /// این متد لیستی شامل لیست کلیدهای تعریف شده برای هدر پیغام جی سان را باز می گرداند.
        /// </summary>
        /// <returns>عبارت های جی سان هدر</returns>
        public static List<string> GetHeaderJSONKeys()
        {
            List<string> Results = new List<string>();
            Results.Add(STX);
            Results.Add(MessageLen);
            Results.Add(LRC);
            Results.Add(ETX);

            return Results;
        }
    }
}
