/*
 * Builds and sends a Wake-on-LAN magic packet for a MAC address given as text. sendMagicPacket
 * first validates the string with isMAC, then converts it to bytes with StringToByteArray. It lays
 * out a header of six 0xFF bytes followed by sixteen copies of the address and sends the result as
 * one UDP datagram. Invalid input or a failed send returns false instead of throwing.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;

namespace NetworkHandler
{
    public static class WOL
    {
        public static bool isMAC(string mac)
        {
            // Expects the whole string to be six colon-separated hex pairs.
            string MACPattern = @"^(([a-f]|[0-9]|[A-F]){2}\:){5}([a-f]|[0-9]|[A-F]){2}$";

            return Regex.IsMatch(mac, MACPattern);
        }
        public static bool sendMagicPacket(string MACAddress)
        {
            if (isMAC(MACAddress))
            {
                byte[] WOLHeader = new byte[6] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

                byte[] MAC = StringToByteArray(MACAddress);

                // The packet holds 17 blocks of 6 bytes, 102 bytes in all. Block 0 is the header,
                // and blocks 1 to 16 hold the MAC at offsets 6, 12, up to 96.
                byte[] WOLPacket = new byte[17 * 6];
                WOLHeader.CopyTo(WOLPacket, 0);

                for (int i = 1; i <= 16; i++)
                {
                    MAC.CopyTo(WOLPacket, i * 6);
                }

                using UdpClient UDPClient = new UdpClient();
                try
                {
                    // Sent on port 40000 to the WOLAddress setting, by default the limited broadcast address.
                    UDPClient.Connect(IPAddress.Parse(new ConfigHandler.Config().GetValue("WOLAddress", IPAddress.Broadcast.ToString())), 40000);
                    UDPClient.Send(WOLPacket, WOLPacket.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else { return false; }
        }
        private static byte[] StringToByteArray(string MACAddress)
        {
            string[] macAddress = MACAddress.Split(new char[] { ':' });
            byte[] MAC = new byte[6];
            // isMAC has checked that there are exactly six parts.
            for (int i = 0; i < macAddress.Length; i++)
            {
                // Each pair parses as hex regardless of case, e.g. "1a" and "1A" both give 26.
                MAC[i] = byte.Parse(macAddress[i], System.Globalization.NumberStyles.HexNumber);
            }
            return MAC;
        }
    }
}
