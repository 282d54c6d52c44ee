using System.Text;
using Protocol.Classes;
using Protocol.Classes.SimpleTLV;
using Protocol.Classes.TLV;
using Protocol.Enums;
using Protocol.Utility.SimpleTLV;
using Protocol.Utility.TLV;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void TLVFrameRoundTrips()
        {
            var request = (TLVManager)Manager.GetManager(Protocols.TLV);
            request.ADD(TagUtility.Amount, "12000");
            request.ADD(TagUtility.InvoiceNumber, "77");

            var reply = (TLVManager)Manager.GetManager(Protocols.TLV);
            reply.Parse(request.Serialize());

            Assert.Equal(2, reply.BeanCount);
            Assert.Equal("12000", reply.GetTLVs(TagUtility.Amount)[0].GetString());
            Assert.Equal("77", reply.GetTLVs(TagUtility.InvoiceNumber)[0].GetString());
        }

        [Fact]
        public void SimpleTLVFrameRoundTrips()
        {
            var request = (SimpleTLVManager)Manager.GetManager(Protocols.SimpleTLV);
            request.ADD(SimpleTagUtility.MTI, "1");
            request.ADD(SimpleTagUtility.Amount, "12000");

            var reply = (SimpleTLVManager)Manager.GetManager(Protocols.SimpleTLV);
            reply.Parse(request.Serialize());

            Assert.Equal("1", reply.GetTLVs(SimpleTagUtility.MTI)[0].GetString());
            Assert.Equal("12000", reply.GetTLVs(SimpleTagUtility.Amount)[0].GetString());
        }
    }
}
