/*
 * Takes a host from the first argument or the stored "Host" setting (default "localhost"),
 * resolves it, and prints what the network helpers report about it. The MAC comes from the second
 * argument or the neighbour table. The printed results are address, reachability, MAC validity,
 * and whether a magic packet and a heartbeat were sent.
 */
using System;
using System.Net;
using ConfigHandler;
using NetworkHandler;

namespace Example
{
    public static class Program
    {
        // Arguments: HOST [MAC]. HOST is kept in the settings; with none, the stored one is used.
        public static void Main(string[] args)
        {
            Config config = new Config();
            if (args.Length > 0)
                config.SetValue("Host", args[0]);
            string host = config.GetValue("Host", "localhost");

            IPAddress address = Info.HostnameToIPAddress(host);
            // A host with no neighbour entry gives an empty MAC, which then prints as not a MAC
            // and as no packet sent.
            string mac = args.Length > 1 ? args[1] : Info.GetMACAdress(address);
            Console.WriteLine("Network up: " + Info.isNetworkAvaible());
            Console.WriteLine("Address of " + host + ": " + address);
            Console.WriteLine("Reachable: " + Info.isComputerAvaible(host));
            Console.WriteLine("MAC: " + mac);
            Console.WriteLine("Is a MAC: " + WOL.isMAC(mac));
            Console.WriteLine("Magic packet sent: " + WOL.sendMagicPacket(mac));
            Console.WriteLine("Heartbeat sent: " + HeartBeat.Send(host, "heartbeat"));
        }
    }
}
