/*
 * Stands in for Iphlpapi.dll's SendARP, which MacResolver imports: instead of sending a request it
 * looks the address up in the system's ARP table (/proc/net/arp). The six bytes of the hardware
 * address are stored in order at pMacAddr; an address with no complete entry answers
 * ERROR_BAD_NET_NAME, as Windows does for a host that does not reply.
 */
#include <stdio.h>
#include <string.h>
#include <arpa/inet.h>

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67
#define ATF_COM 0x02

int SendARP(unsigned int DestIP, unsigned int SrcIP, void *pMacAddr, unsigned int *PhyAddrLen)
{
    char line[256], ip[64], hw[64];
    unsigned int type, flags, b[6];
    unsigned char mac[6];
    int i, result = ERROR_BAD_NET_NAME;
    FILE *f = fopen("/proc/net/arp", "r");

    if (f == NULL)
        return result;
    /* The first line is the column header; each entry reads "IP type flags HW mask device". */
    while (fgets(line, sizeof line, f) != NULL)
    {
        if (sscanf(line, "%63s %x %x %63s", ip, &type, &flags, hw) == 4 && (flags & ATF_COM)
            && inet_addr(ip) == DestIP
            && sscanf(hw, "%x:%x:%x:%x:%x:%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) == 6)
        {
            for (i = 0; i < 6; i++)
                mac[i] = (unsigned char)b[i];
            memcpy(pMacAddr, mac, 6);
            *PhyAddrLen = 6;
            result = NO_ERROR;
            break;
        }
    }
    fclose(f);
    return result;
}
