/*
 * Maps a Protocols value to a newly built manager for that wire format, so callers can parse and
 * serialize through IManager without naming the concrete class, and each call returns a separate
 * instance.
 */
using System;
using Protocol.Classes.TLV;
using Protocol.Interfaces;
using Protocol.Enums;
using Protocol.Classes.JSON;
using Protocol.Classes.SimpleTLV;

namespace Protocol.Classes
{
    /// <summary>
    /// این کلاس وظیفه ساختن و باز گرداندن مدیران پروتکل ها را دارد.
    /// </summary>
    public class Manager
    {
        public static IManager GetManager(Protocols protocol)
        {
            switch (protocol)
            {
                case Protocols.TLV:
                    return new TLVManager();

                case Protocols.JSON:
                    return new JSONManager();  
                    
                case Protocols.SimpleTLV:
                    return new SimpleTLVManager();

                // Any value outside the three handled members, such as a cast integer, throws here
                // rather than returning null.
                default:
                    throw new Exception("Can not detect protocol");
            }
        }
    }
}
