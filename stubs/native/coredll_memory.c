/* Stand-in for the memory calls of the Windows CE coredll.dll (GlobalMemoryStatus,
 * GetSystemMemoryDivision), answered from this machine's /proc/meminfo. As on Windows, a size
 * past 4 GB reads 0xFFFFFFFF; there is no object store, so all pages are program memory. */
#include "zt_stub.h"
#include <stdio.h>
#include <string.h>
#include <unistd.h>

typedef struct {
    uint32_t length, memoryLoad, totalPhys, availPhys, totalPageFile, availPageFile, totalVirtual, availVirtual;
} MEMORYSTATUS;

/* Bytes of the /proc/meminfo line KEY (given there in kB) */
static uint64_t meminfo(const char *key)
{
    char line[128];
    unsigned long long kb = 0;
    FILE *f = fopen("/proc/meminfo", "r");
    while (f && fgets(line, sizeof line, f))
        if (!strncmp(line, key, strlen(key)) && line[strlen(key)] == ':')
            sscanf(line + strlen(key) + 1, "%llu", &kb);
    if (f)
        fclose(f);
    return kb * 1024;
}

static uint32_t size32(uint64_t bytes)
{
    return bytes > 0xFFFFFFFFu ? 0xFFFFFFFFu : (uint32_t)bytes;
}

void GlobalMemoryStatus(MEMORYSTATUS *status)
{
    uint64_t total = meminfo("MemTotal"), avail = meminfo("MemAvailable");
    status->length = sizeof(MEMORYSTATUS);
    status->memoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
    status->totalPhys = size32(total);
    status->availPhys = size32(avail);
    status->totalPageFile = size32(meminfo("SwapTotal"));
    status->availPageFile = size32(meminfo("SwapFree"));
    status->totalVirtual = status->availVirtual = 0;
}

int32_t GetSystemMemoryDivision(uint32_t *storePages, uint32_t *ramPages, uint32_t *pageSize)
{
    long page = sysconf(_SC_PAGESIZE);
    *storePages = 0;
    *ramPages = (uint32_t)(meminfo("MemTotal") / page);
    *pageSize = (uint32_t)page;
    return 1;
}
