/*
 * Checks the three wire formats by building a request in one manager, serializing it and parsing
 * the bytes into a fresh manager, then comparing the values read back. The cases cover long TLV
 * values, an empty SimpleTLV value at the end of a frame, the single-byte JSON ACK and NAK, and a
 * command frame. The theory starts a POS server for each protocol on its own port, checks two
 * purchase replies, then stops the server and expects the same purchase to throw.
 */
using System;
using System.Text;
using Protocol.Classes;
using Protocol.Classes.JSON;
using Protocol.Classes.SimpleTLV;
using Protocol.Classes.TLV;
using Protocol.Enums;
using Protocol.Utility.JSON;
using Protocol.Utility.SimpleTLV;
using Protocol.Utility.TLV;
using TaltaDex;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void TLVAdditionalDataRoundTrips()
        {
            var request = (TLVManager)Manager.GetManager(Protocols.TLV);
            // Values of 300 and 150 characters are both checked after parsing, so lengths above
            // and below 255 both have to survive the round trip.
            request.ADDAdditionalData(new string('x', 300));
            request.ADD(TagUtility.Amount, "12000");
            request.ADD(new BeanTAG(TagUtility.FullName), new BeanVALUE(new string('y', 150)));

            var reply = (TLVManager)Manager.GetManager(Protocols.TLV);
            // The reply is a separate manager, so everything asserted below comes only from the
            // serialized bytes.
            reply.Parse(request.Serialize());

            Assert.Equal(300, reply.GetTLVs(TagUtility.AdditionalData)[0].GetString().Length);
            Assert.Equal("12000", reply.GetTLVs(TagUtility.Amount)[0].GetString());
            Assert.Equal(150, reply.GetTLVs(TagUtility.FullName)[0].GetString().Length);
        }

        [Fact]
        public void SimpleTLVKeepsTrailingEmptyValue()
        {
            var request = (SimpleTLVManager)Manager.GetManager(Protocols.SimpleTLV);
            request.ADD(SimpleTagUtility.Amount, "12000");
            // The empty value is last in the frame, so the count of 2 below fails if the parser
            // drops a trailing empty field.
            request.ADD(SimpleTagUtility.ResponseCode, "");

            var reply = (SimpleTLVManager)Manager.GetManager(Protocols.SimpleTLV);
            reply.Parse(request.Serialize());

            Assert.Equal(2, reply.BeanCount);
            Assert.Equal("", reply.GetTLVs(SimpleTagUtility.ResponseCode)[0].GetString());
        }

        [Fact]
        public void JSONAckAndNakAreSingleBytesThatParseReads()
        {
            var reply = new JSONManager();
            reply.Parse(new JSONManager().Serialize(JSONUtility.NAK));
            // Parsing a NAK records it as a bean under KeyUtility.NAK whose value is the string
            // "True".
            Assert.Equal("True", reply.GetBean(KeyUtility.NAK).Value);
            Assert.Equal(new[] { JSONUtility.ACK }, new JSONManager().Serialize(JSONUtility.ACK));
        }

        [Fact]
        public void SetCommandFrameCarriesHeaderCommandAndFooter()
        {
            var request = (TLVManager)Manager.GetManager(Protocols.TLV);
            request.ADD(TagUtility.Amount, "12000");
            // Once a command is set, Serialize yields only the command between the markers, and
            // the Amount added before does not appear in the bytes.
            request.SetCommand("CAL1");

            Assert.Equal("@@@CAL1@@@", Encoding.ASCII.GetString(request.Serialize()));
        }

        [Theory]
        [InlineData(Protocols.TLV)]
        [InlineData(Protocols.JSON)]
        [InlineData(Protocols.SimpleTLV)]
        public void POSPurchaseReturnsTerminalResponseCode(Protocols protocol)
        {
            // Adding the enum value gives each protocol case its own port, so the cases of the
            // theory do not share one listener.
            int port = 10001 + (int)protocol;
            var pos = Stubs.Pos.Start(port, protocol);
            try
            {
                Assert.Equal("00", POSInterface.purchase("127.0.0.1", port, protocol, 12000));
                // An amount of 0 must come back as "13", while 12000 above must come back as "00".
                Assert.Equal("13", POSInterface.purchase("127.0.0.1", port, protocol, 0));
            }
            finally
            {
                pos.Stop();
            }
            // This runs after the server is stopped, so nothing listens on the port; Assert.Throws
            // passes only for exactly Exception, not for a subclass.
            Assert.Throws<Exception>(() => POSInterface.purchase("127.0.0.1", port, protocol, 12000));
        }
    }
}
