/*
 * Static network helpers, each catching its own errors and returning a neutral value instead: an
 * empty string, IPAddress.None or false. Hostnames resolve to their first DNS address, and MAC
 * addresses come from an ARP request through the Windows IP helper library. Reachability is
 * checked either with a ping to one host or with the OS flag for any available network.
 */
using System;
using System.Runtime.InteropServices;
using NetworkHandler;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net;

namespace NetworkHandler
{
    public static class Info
    {
        [DllImport("iphlpapi.dll", EntryPoint = "SendARP", ExactSpelling = true)]
        private static extern int SendARP(int DestIP, int SrcIP, [Out] byte[] pMacAddr, ref int PhyAddrLen);

        public static string GetMACAdress(IPAddress ip)
        {
            try
            {
                // The cast of ip.Address works only for IPv4, since the Address property throws
                // for an IPv6 address, and the catch turns that into an empty string.
                byte[] macAddr = new byte[6];
                int macAddrLen = macAddr.Length;
                // A failed lookup (non-zero result code) returns an empty string, as errors do.
                if (SendARP((int)ip.Address, 0, macAddr, ref macAddrLen) != 0)
                    return string.Empty;
                // The six bytes become colon-separated hex pairs, e.g. 00-1A-2B-3C-4D-5E turns
                // into 00:1A:2B:3C:4D:5E, the form that WOL.isMAC accepts.
                return BitConverter.ToString(macAddr, 0, 6).Replace("-", ":");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        public static IPAddress HostnameToIPAddress(string hostname)
        {
            try
            {
                return Dns.GetHostEntry(hostname).AddressList[0];
            }
            catch (Exception)
            {
                return IPAddress.None;
            }
        }
        public static bool isComputerAvaible(string hostName)
        {
            try
            {
                using Ping ping = new Ping();


                // Waits at most 100 ms for a reply, so a timeout gives false; a name that cannot
                // be resolved throws, which also ends as false.
                PingReply reply = ping.Send(hostName, 100);
                return reply.Status == IPStatus.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool isNetworkAvaible()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

    }
}
