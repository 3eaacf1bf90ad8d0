/* Stand-in for the RAS dial-up calls of the Windows CE coredll.dll. This machine has no dial-up
 * modem: no entries and no connections are listed. */
#include "zt_stub.h"

int32_t RasEnumEntries(const uint16_t *reserved, const uint16_t *phoneBook, void *entries, int32_t *size, int32_t *count)
{
    *size = 0;
    *count = 0;
    return 0;
}

int32_t RasEnumConnections(void *connections, int32_t *size, int32_t *count)
{
    *size = 0;
    *count = 0;
    return 0;
}
