using System.Net;
using System.Net.Sockets;
using System.Text;
using NetworkHandler;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        [Fact]
        public void HeartBeat_Send_ReachesListener_OrFailsForUnknownHost()
        {
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 4010)))
            {
                listener.Client.ReceiveTimeout = 5000;
                Assert.True(HeartBeat.Send("localhost", "beat"));
                IPEndPoint from = null;
                Assert.Equal("beat", Encoding.ASCII.GetString(listener.Receive(ref from)));
            }
            Assert.False(HeartBeat.Send("nohost.invalid", "beat"));
        }

        [Fact]
        public void HostnameToIPAddress_Resolves_OrGivesNone()
        {
            Assert.Equal(IPAddress.Loopback, Info.HostnameToIPAddress("localhost"));
            Assert.Equal(IPAddress.None, Info.HostnameToIPAddress("nohost.invalid"));
        }

        [Fact]
        public void IsComputerAvaible_PingsLoopback_NotUnknownHost()
        {
            Assert.True(Info.isComputerAvaible("127.0.0.1"));
            Assert.False(Info.isComputerAvaible("nohost.invalid"));
        }

        [Fact]
        public void IsNetworkAvaible_IsTrueHere()
        {
            Assert.True(Info.isNetworkAvaible());
        }

        [Fact]
        public void IsMAC_AcceptsSixHexPairs_Only()
        {
            Assert.True(WOL.isMAC("00:1A:2b:3c:4d:5e"));
            Assert.False(WOL.isMAC(""));
            Assert.False(WOL.isMAC("zz:1a"));
        }
    }
}
