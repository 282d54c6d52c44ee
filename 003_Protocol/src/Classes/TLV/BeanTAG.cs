using Protocol.Interfaces;
using Protocol.Utility.TLV;
using System;

namespace Protocol.Classes.TLV
{
    /// <summary>
    /// Represents the TLV tag
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BeanTAG : ISerializable
    {
        /// <summary>
        /// The deafult tag size
        /// </summary>
        public static int DefaultSize = 2;

        /// <summary>
        /// Gets the tag's value
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Gets the tag's data lenght
        /// </summary>
        public int DataLen
        {
            get
            {
                // Throws if the tag was built with a null array.
                return Data.Length;
            }
        }

        /// <summary>
        /// Initializes new instance of the <c cref="BeanTAG"/> class
        /// </summary>
        /// <param name="T">The tag's value</param>
        public BeanTAG(byte[] T)
        {
            // The array is stored without copying, so later changes by the caller alter this tag.
            Data = T;
        }

        /// <summary>
        /// Serializes tag
        /// </summary>
        /// <returns>Tag's data</returns>
        public byte[] Serialize()
        {
            // Returns the stored array itself; changing it changes the tag.
            return Data;
        }


        /// <summary>
        /// Null checks below cast to object so they don't call this operator again and recurse
        /// endlessly.
        /// </summary>
        public static bool operator == (BeanTAG tag1, BeanTAG tag2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(tag1, tag2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ( ((object)tag1 == null) || ((object)tag2 == null) )
            {
                return false;
            }

            // Tags compare by their encoded forms, so two separate instances can be equal.
            return TagUtility.Encode(tag1).Equals(TagUtility.Encode(tag2));
        }

        public static bool operator != (BeanTAG tag1, BeanTAG tag2)
        {
            return !(tag1 == tag2);
        }

        public override bool Equals(object obj)
        {
            if (obj is BeanTAG)
            {
                // Delegates to == so Equals and the operator always agree.
                return (this == (BeanTAG)obj);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Equal tags have equal encoded forms, so they hash alike.
            return TagUtility.Encode(this).GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
