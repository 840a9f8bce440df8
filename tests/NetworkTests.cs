/*
 * Exercises the NetworkHandler helpers against the local machine. Heartbeats and magic packets are
 * caught by a UDP listener on loopback. Resolution and ping use localhost and a name under the
 * reserved .invalid domain. The MAC lookup uses a veth pair made with the ip tool. Steps that
 * change interfaces or /etc/hosts need root and undo their change in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ConfigHandler;
using NetworkHandler;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        [Fact]
        public void HeartBeat_Send_ReachesListener_OrFailsForUnknownHost()
        {
            // The listener is on port 4010, so Send must target that port.
            byte[] got = Receive(IPAddress.Loopback, 4010, () => HeartBeat.Send("localhost", "beat"));
            Assert.Equal("beat", Encoding.ASCII.GetString(got));
            // Names under .invalid never resolve, so Send must give false rather than throw.
            Assert.False(HeartBeat.Send("nohost.invalid", "beat"));
        }

        // Listens on address:port, asserts that send() reports success and gives what arrived.
        internal static byte[] Receive(IPAddress address, int port, Func<bool> send)
        {
            // The socket is bound before send() runs, so the datagram cannot arrive before anyone
            // listens.
            using (UdpClient listener = new UdpClient(new IPEndPoint(address, port)))
            {
                // After 5000 ms a missing datagram makes Receive throw, failing the test instead
                // of hanging it.
                listener.Client.ReceiveTimeout = 5000;
                Assert.True(send());
                IPEndPoint from = null;
                return listener.Receive(ref from);
            }
        }

        [Fact]
        public void HostnameToIPAddress_Resolves_OrGivesNone()
        {
            Assert.Equal(IPAddress.Loopback, Info.HostnameToIPAddress("localhost"));
            // An unresolvable name gives IPAddress.None rather than an exception.
            Assert.Equal(IPAddress.None, Info.HostnameToIPAddress("nohost.invalid"));
        }

        [Fact]
        public void IsComputerAvaible_PingsLoopback_NotUnknownHost()
        {
            Assert.True(Info.isComputerAvaible("127.0.0.1"));
            Assert.False(Info.isComputerAvaible("nohost.invalid"));
        }

        [Fact]
        public void GetMACAdress_ReadsNeighbourTable()
        {
            Ip("link add arptest0 type veth peer name arptest1");
            try
            {
                Ip("addr add 198.51.100.1/24 dev arptest0");
                Ip("link set arptest0 up");
                Ip("link set arptest1 up");
                // A permanent entry does not age out. It is given in lower case while the lookup
                // is expected in upper case, colon-separated.
                Ip("neigh replace 198.51.100.2 lladdr 02:ab:cd:00:00:42 dev arptest0 nud permanent");
                Assert.Equal("02:AB:CD:00:00:42", Info.GetMACAdress(IPAddress.Parse("198.51.100.2")));
                // .3 has no neighbour entry, so the lookup gives an empty string.
                Assert.Equal(string.Empty, Info.GetMACAdress(IPAddress.Parse("198.51.100.3")));
            }
            finally
            {
                // Deleting one veth end removes its peer too, along with the address and neighbour
                // entry.
                Ip("link del arptest0");
            }
        }

        private static void Ip(string args)
        {
            using (Process ip = Process.Start("ip", args))
            {
                ip.WaitForExit();
                // A nonzero exit, for example without rights to change links, fails the test.
                Assert.Equal(0, ip.ExitCode);
            }
        }

        [Fact]
        public void IsNetworkAvaible_IsTrueHere()
        {
            Assert.True(Info.isNetworkAvaible());
        }

        [Fact]
        public void IsMAC_AcceptsSixHexPairs_Only()
        {
            // Hex in either case is accepted, but the whole string must be exactly six pairs:
            // empty, non-hex, seven pairs and leading text all fail.
            Assert.True(WOL.isMAC("00:1A:2b:3c:4d:5e"));
            Assert.False(WOL.isMAC(""));
            Assert.False(WOL.isMAC("zz:1a"));
            Assert.False(WOL.isMAC("aa:bb:cc:dd:ee:ff:00"));
            Assert.False(WOL.isMAC("x aa:bb:cc:dd:ee:ff"));
        }
    }

    [Collection("config file")]
    public class WOLTests
    {
        [Fact]
        public void SendMagicPacket_SendsToWOLAddress_RefusesBadMAC()
        {
            // sendMagicPacket aims at the stored WOLAddress, pointed here at loopback with the
            // listener on port 40000.
            new Config().SetValue("WOLAddress", "127.0.0.1");
            byte[] got = NetworkTests.Receive(IPAddress.Loopback, 40000, () => WOL.sendMagicPacket("01:23:45:67:89:AB"));
            byte[] mac = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB };
            byte[] expected = new byte[102];
            // Six 0xFF bytes, then the MAC sixteen times: i=6 gives mac[0]=0x01, i=101 gives
            // mac[5]=0xAB.
            for (int i = 0; i < expected.Length; i++)
                expected[i] = i < 6 ? (byte)0xFF : mac[i % 6];
            Assert.Equal(expected, got);
            Assert.False(WOL.sendMagicPacket("aa:bb:cc:dd:ee:ff:00"));
            Assert.False(WOL.sendMagicPacket(""));
        }
    }

    [Collection("config file")]
    public class HostsFileTests
    {
        [Fact]
        public void HeartBeat_Send_ReachesNameWhoseFirstAddressIsIPv6()
        {
            string hosts = File.ReadAllText("/etc/hosts");
            // The leading newline keeps the entry on its own line if the file lacks a trailing
            // newline.
            File.AppendAllText("/etc/hosts", "\n::1 v6only.test\n");
            try
            {
                // The name has only ::1, so Send must use an IPv6 socket to reach the IPv6
                // loopback listener.
                byte[] got = NetworkTests.Receive(IPAddress.IPv6Loopback, 4010, () => HeartBeat.Send("v6only.test", "beat"));
                Assert.Equal("beat", Encoding.ASCII.GetString(got));
            }
            finally
            {
                File.WriteAllText("/etc/hosts", hosts);
            }
        }
    }
}
