using System;
using System.Text;
using Protocol.Interfaces;
using Protocol.Utility.JSON;

namespace Protocol.Classes.JSON
{
    /// <summary>
    /// این کلاس مقدار کلامی یک تگ را به همراه خود و مقدار طول آن در پروتکل جی سان توصیف می کند.
    /// </summary>
    public class BeanJSON : ISerializable, IBean
    {
        /// <summary>
        /// ویژگی مشخص کننده تگ عبارت جی سان.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// ویژگی مشخص کننده مقدار عبارت جی سان.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// سازنده خالی و بدون پارامتر را مقداردهی می نماید.
        /// </summary>
        public BeanJSON()
        {

        }

        /// <summary>
        /// این سازنده متن عبارت حاوی اطلاعات کلید و مقدار پیغام جی سان را به عنوان پارامتر دریافت و تگ و مقدار آن را باز می گرداند.
        /// </summary>
        /// <param name="strKeyVal">متن کلید و مقدار در پروتکل پیغام جی سان</param>
        public BeanJSON(string strKeyVal)
        {
            // Every quote is removed, including any inside the value.
            strKeyVal = strKeyVal.Replace(JSONUtility.StatementHolder, "");
            string[] Parts = strKeyVal.Split(JSONUtility.AssignChars);
            // A ':' in the key or value produces more than two parts and throws; so does text with
            // no ':'.
            if (Parts.Length != 2)
            {
                throw new Exception("Bad Message. This KeyValue is not true Selvotia PC-POS JSON KeyValue: " + strKeyVal);
            }
            Key = Parts[0];
            Value = Parts[1];
        }

        /// <summary>
        /// این متد با استفاده از داده های خود عبارت جی سان کلید و مقدار را باز می گرداند.
        /// </summary>
        /// <returns>آبجکت جی سان قابل پردازش توسط دستگاه</returns>
        public byte[] Serialize()
        {
            return Encoding.ASCII.GetBytes(JSONUtility.GetJSONKeyValStr(Key, Value));
        }
    }
}
