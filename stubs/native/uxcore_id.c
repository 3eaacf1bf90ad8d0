/* Stand-in for the identity calls of the terminal's UxCore.dll: GetMACAddress and
 * WinCeBspVersion. The MAC address is the environment setting ZT_MAC (six hex bytes such as
 * 02:00:00:12:34:56), else that of this machine's first network interface that is not loopback;
 * the BSP version is ZT_BSP_VERSION, else "Linux <kernel release> <date>". */
#include "zt_stub.h"
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

static int read_mac(unsigned char mac[6])
{
    const char *env = getenv("ZT_MAC");
    char text[64] = "";
    if (env && *env)
        snprintf(text, sizeof text, "%s", env);
    else {
        DIR *d = opendir("/sys/class/net");
        struct dirent *e;
        while (d && (e = readdir(d)) && !text[0]) {
            if (e->d_name[0] == '.' || !strcmp(e->d_name, "lo"))
                continue;
            char path[300];
            snprintf(path, sizeof path, "/sys/class/net/%s/address", e->d_name);
            FILE *f = fopen(path, "r");
            if (f) {
                if (!fgets(text, sizeof text, f) || !strncmp(text, "00:00:00:00:00:00", 17))
                    text[0] = 0;
                fclose(f);
            }
        }
        if (d)
            closedir(d);
    }
    return sscanf(text, "%hhx:%hhx:%hhx:%hhx:%hhx:%hhx", &mac[0], &mac[1], &mac[2], &mac[3], &mac[4], &mac[5]) == 6;
}

/* The MAC bytes come back in the order the program reads them: the little-endian bytes of
 * macHigh followed by those of macLow. */
int GetMACAddress(int32_t *macHigh, int32_t *macLow)
{
    unsigned char bytes[8] = { 0 };
    int ok = read_mac(bytes);
    memcpy(macHigh, bytes, 4);
    memcpy(macLow, bytes + 4, 4);
    return ok;
}

void WinCeBspVersion(char *buffer, int32_t size, int32_t *actual)
{
    const char *env = getenv("ZT_BSP_VERSION");
    struct utsname u;
    char text[128];
    if (env && *env)
        snprintf(text, sizeof text, "%s", env);
    else {
        uname(&u);
        snprintf(text, sizeof text, "Linux %s %s", u.release, __DATE__);
    }
    snprintf(buffer, size, "%s", text);
    *actual = (int32_t)strlen(buffer);
}
