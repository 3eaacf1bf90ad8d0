/* Stand-in for the time calls of the Windows CE coredll.dll (SetSystemTime, SetLocalTime,
 * SetTimeZoneInformation, GetTimeZoneInformation). A time or time zone the program sets is
 * recorded in time.log and kept for later reads; this machine's clock and zone never change. */
#include "zt_stub.h"
#include <string.h>
#include <time.h>

typedef struct { uint16_t year, month, dayOfWeek, day, hour, minute, second, ms; } SYSTEMTIME;
typedef struct {
    int32_t bias; uint16_t standardName[32]; SYSTEMTIME standardDate; int32_t standardBias;
    uint16_t daylightName[32]; SYSTEMTIME daylightDate; int32_t daylightBias;
} TIME_ZONE_INFORMATION;

static TIME_ZONE_INFORMATION zone;
static int zone_set;

static void record_time(const char *call, const SYSTEMTIME *t)
{
    zt_record("time", "%s %04u-%02u-%02u %02u:%02u:%02u.%03u", call, t->year, t->month, t->day,
              t->hour, t->minute, t->second, t->ms);
}

int SetSystemTime(const SYSTEMTIME *t) { record_time("SetSystemTime", t); return 1; }
int SetLocalTime(const SYSTEMTIME *t) { record_time("SetLocalTime", t); return 1; }

int SetTimeZoneInformation(const TIME_ZONE_INFORMATION *z)
{
    char name[33];
    zone = *z;
    zone_set = 1;
    zt_from_utf16(z->standardName, name, sizeof name);
    zt_record("time", "SetTimeZoneInformation bias=%d standard=%s daylightBias=%d", z->bias, name, z->daylightBias);
    return 1;
}

/* Until the program sets a zone, this machine's offset and zone name are reported. */
int GetTimeZoneInformation(TIME_ZONE_INFORMATION *z)
{
    if (!zone_set) {
        time_t now = time(NULL);
        struct tm local;
        localtime_r(&now, &local);
        memset(&zone, 0, sizeof zone);
        zone.bias = (int32_t)(-local.tm_gmtoff / 60);
        zt_to_utf16(local.tm_zone ? local.tm_zone : "UTC", zone.standardName, 32);
    }
    *z = zone;
    return 0; /* TIME_ZONE_ID_UNKNOWN */
}
