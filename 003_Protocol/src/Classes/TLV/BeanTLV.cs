using Protocol.Interfaces;
using Protocol.Utility.TLV;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Protocol.Classes.TLV
{
    /// <summary>
    /// این کلاس مقدار کلامی یک تگ را به همراه طول مقدار و خود تگ در پروتکل تلفنی توصیف می کند
    /// </summary>    
    [ComVisible(false)]
    public class BeanTLV : ISerializable, IBean
    {
        /// <summary>
        /// ویژگی مشخص کننده تگ
        /// </summary>
        public BeanTAG T { get; private set; }

        /// <summary>
        /// ویژگی مشخص کننده طول تگ
        /// </summary>
        public BeanLEN L { get; private set; }

        /// <summary>
        /// ویژگی مشخص کننده مقدار عبارت کلامی
        /// </summary>
        public BeanVALUE V { get; private set; }

        /// <summary>
        /// ویژگی مشخص کننده طول عبارت تگ طول مقدار کامل شده.
        /// </summary>
        public int DataLen { get { return T.Data.Length + L.Data.Length + V.Data.Length; } }

        /// <summary>
        /// سازنده با استفاده از پارامتر ها را با استفاده از پارامتر مشخص مقداردهی اولیه می کند.
        /// </summary>
        /// <param name="T">عبارت تگ.</param>
        /// <param name="L">عبارت طول.</param>
        /// <param name="V">عبارت مقدار.</param>
        public BeanTLV(BeanTAG T, BeanLEN L, BeanVALUE V)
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

            // Compares with the != operator, not by content. The outcome depends on how BeanTAG
            // defines equality. The intent is to send only the raw value for the command tag,
            // whose length L is null (see SetCommand).
            if (T != new BeanTAG(TagUtility.Command))
            {
                Holder.AddRange(T.Serialize());
                Holder.AddRange(L.Serialize());                
            }
            
            Holder.AddRange(V.Serialize());
            return Holder.ToArray();
        }

        /// <summary>
        /// این متد متن حاکی از عبارت کلامی مقدار تگ را استخراج می نماید.
        /// </summary>
        /// <returns>متن کلامی مقدار تگ</returns>
        public string GetString()
        {            
            return V.Get1256();
        }
    }
}
