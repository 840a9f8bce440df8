/* Stand-in for Windows' iphlpapi.dll, which Linux lacks: only SendARP, as Info.GetMACAdress
 * calls it. It reads the kernel's neighbour table (/proc/net/arp) and sends no packet. */
#include <stdio.h>
#include <string.h>
#include <arpa/inet.h>

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67
#define ATF_COM 0x2

/* DestIP is the IPv4 address in network byte order. */
int SendARP(int DestIP, int SrcIP, unsigned char *pMacAddr, int *PhyAddrLen)
{
    FILE *arp = fopen("/proc/net/arp", "r");
    char line[256], ip[64];
    unsigned int flags;
    unsigned char mac[6];
    int result = ERROR_BAD_NET_NAME;

    if (arp == NULL)
        return result;
    fgets(line, sizeof line, arp); /* column headings */
    while (result != NO_ERROR && fgets(line, sizeof line, arp) != NULL)
    {
        if (sscanf(line, "%63s %*s %x %hhx:%hhx:%hhx:%hhx:%hhx:%hhx", ip, &flags,
                   &mac[0], &mac[1], &mac[2], &mac[3], &mac[4], &mac[5]) == 8
            && (flags & ATF_COM) && inet_addr(ip) == (in_addr_t)DestIP)
        {
            memcpy(pMacAddr, mac, 6);
            *PhyAddrLen = 6;
            result = NO_ERROR;
        }
    }
    fclose(arp);
    return result;
}
