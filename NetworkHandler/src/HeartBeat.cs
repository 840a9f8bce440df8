/*
 * Sends a text message as one UDP datagram to port 4010 of a named host, using the first address
 * DNS returns for it. Any failure in lookup or sending gives false rather than an exception.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace NetworkHandler
{
    public static class HeartBeat
    {
        public static bool Send(string hostName, string msg)
        {
            byte[] buffer;
            try
            {
                // Dual-mode where the OS has IPv6, so the first resolved address may be IPv4 or IPv6.
                using Socket socket = new Socket(SocketType.Dgram, ProtocolType.Udp);

                IPAddress ipAddress;
                ipAddress = Dns.GetHostEntry(hostName).AddressList[0];

                IPEndPoint remoteEP = new IPEndPoint(ipAddress, 4010);


                // Characters outside ASCII are sent as '?'.
                buffer = Encoding.ASCII.GetBytes(msg);

                socket.SendTo(buffer, 0, buffer.Length, SocketFlags.None, remoteEP);
                return true;

            }

            catch (Exception)
            {
                return false;
            }


        }
    }
}
