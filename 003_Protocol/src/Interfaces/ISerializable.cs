/*
 * Hidden from COM; requires a method that produces the outgoing byte frame.
 */
using System.Runtime.InteropServices;

namespace Protocol.Interfaces
{
    [ComVisible(false)]
    interface ISerializable
    {
        byte[] Serialize();
    }
}
