/*
 * Contract for protocol managers: report the protocol, count entries, parse incoming bytes.
 */
using Protocol.Enums;

namespace Protocol.Interfaces
{
    public interface IManager
    {
        Protocols Protocol { get; }

        int BeanCount { get; }

        void Parse(byte[] responseData);
    }
}
