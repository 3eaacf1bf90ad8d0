/* Stand-in for the adapter calls of the Windows CE Iphlpapi.dll (GetAdapterIndex,
 * IpRenewAddress). An adapter is this machine's network interface of that name; the terminal's
 * own adapter (EMAC1, or any name this machine lacks) is its first interface that is up, is not
 * loopback and has an IPv4 address.
 * A renewal is recorded in iphlpapi.log, never made: this machine's network is left alone.
 * Mono hands the names over as UTF-8. */
#include "zt_stub.h"
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>
#include <string.h>

#define ERROR_INVALID_PARAMETER 87
#define ERROR_DEV_NOT_EXIST 55

typedef struct { int32_t index; char name[128]; } IP_ADAPTER_INDEX_MAP;

int32_t GetAdapterIndex(const char *name, int32_t *index)
{
    unsigned found = if_nametoindex(name);
    struct ifaddrs *all = NULL, *i;
    if (!found && getifaddrs(&all) == 0)
        for (i = all; !found && i; i = i->ifa_next)
            if (i->ifa_addr && i->ifa_addr->sa_family == AF_INET && (i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
                found = if_nametoindex(i->ifa_name);
    if (all)
        freeifaddrs(all);
    *index = (int32_t)found;
    return found ? 0 : ERROR_DEV_NOT_EXIST;
}

int32_t IpRenewAddress(const IP_ADAPTER_INDEX_MAP *adapter)
{
    char name[IF_NAMESIZE] = "";
    if (!if_indextoname((unsigned)adapter->index, name)) {
        zt_record("iphlpapi", "IpRenewAddress %.*s index %d: no such adapter", 128, adapter->name, adapter->index);
        return ERROR_INVALID_PARAMETER;
    }
    zt_record("iphlpapi", "IpRenewAddress %.*s (%s, index %d): renewal asked", 128, adapter->name, name, adapter->index);
    return 0;
}
