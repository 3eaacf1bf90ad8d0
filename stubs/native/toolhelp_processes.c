/* Stand-in for the process snapshot calls of the Windows CE toolhelp.dll
 * (CreateToolhelp32Snapshot, Process32First, Process32Next, CloseToolhelp32Snapshot), reading this
 * machine's process list from /proc. A process is named, as on Windows CE, by its program file:
 * the file name of its command, or for a program that mono runs, that program's .exe. Processes
 * that have ended but are not yet reaped (zombies) are left out. */
#include "zt_stub.h"
#include <ctype.h>
#include <dirent.h>
#include <strings.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint32_t size, usage, processId, defaultHeapId, moduleId, threads, parentProcessId;
    int32_t priClassBase;
    uint32_t flags;
    uint16_t exeFile[260];
} PROCESSENTRY32;

typedef struct { uint32_t pid, ppid, threads; char name[260]; } process_t;
typedef struct { int count, next; process_t list[]; } snapshot_t;

/* Reads process PID; 0 when it is gone or a zombie. */
static int read_process(const char *pid, process_t *p)
{
    char path[64], buf[4096], state;
    FILE *f;
    size_t n = 0;
    snprintf(path, sizeof path, "/proc/%s/stat", pid);
    if (!(f = fopen(path, "r")))
        return 0;
    n = fread(buf, 1, sizeof buf - 1, f);
    fclose(f);
    buf[n] = 0;
    char *end = strrchr(buf, ')');
    if (!end || sscanf(end + 2, "%c %u %*d %*d %*d %*d %*u %*u %*u %*u %*u %*u %*u %*d %*d %*d %*d %u",
                       &state, &p->ppid, &p->threads) != 3 || state == 'Z')
        return 0;
    p->pid = (uint32_t)atoi(pid);
    /* the command and its arguments, NUL-separated */
    snprintf(path, sizeof path, "/proc/%s/cmdline", pid);
    n = 0;
    if ((f = fopen(path, "r"))) {
        n = fread(buf, 1, sizeof buf - 1, f);
        fclose(f);
    }
    buf[n] = 0;
    p->name[0] = 0;
    for (char *arg = buf; arg < buf + n; arg += strlen(arg) + 1) {
        const char *base = strrchr(arg, '/') ? strrchr(arg, '/') + 1 : arg;
        size_t len = strlen(base);
        if (arg == buf)
            snprintf(p->name, sizeof p->name, "%s", base);
        else if (!strncmp(p->name, "mono", 4) && len > 4 && !strcasecmp(base + len - 4, ".exe")) {
            snprintf(p->name, sizeof p->name, "%s", base);
            break;
        }
    }
    if (!p->name[0]) {
        /* kernel threads have no command: their short name */
        snprintf(path, sizeof path, "/proc/%s/comm", pid);
        if ((f = fopen(path, "r"))) {
            if (fgets(p->name, sizeof p->name, f))
                p->name[strcspn(p->name, "\n")] = 0;
            fclose(f);
        }
    }
    return 1;
}

void *CreateToolhelp32Snapshot(int32_t flags, int32_t processId)
{
    int size = 256;
    snapshot_t *s = calloc(1, sizeof *s + size * sizeof(process_t));
    DIR *d = opendir("/proc");
    struct dirent *e;
    while (s && d && (e = readdir(d))) {
        if (!isdigit((unsigned char)e->d_name[0]))
            continue;
        if (s->count == size) {
            size *= 2;
            s = realloc(s, sizeof *s + size * sizeof(process_t));
        }
        if (s && read_process(e->d_name, &s->list[s->count]))
            s->count++;
    }
    if (d)
        closedir(d);
    zt_record("toolhelp", "CreateToolhelp32Snapshot: %d processes", s ? s->count : 0);
    return s;
}

static int32_t give(snapshot_t *s, PROCESSENTRY32 *entry)
{
    if (!s || entry->size < sizeof(PROCESSENTRY32) || s->next >= s->count)
        return 0;
    process_t *p = &s->list[s->next++];
    memset((char *)entry + 4, 0, sizeof(PROCESSENTRY32) - 4);
    entry->processId = p->pid;
    entry->threads = p->threads;
    entry->parentProcessId = p->ppid;
    zt_to_utf16(p->name, entry->exeFile, 260);
    return 1;
}

int32_t Process32First(snapshot_t *s, PROCESSENTRY32 *entry)
{
    if (s)
        s->next = 0;
    return give(s, entry);
}

int32_t Process32Next(snapshot_t *s, PROCESSENTRY32 *entry) { return give(s, entry); }

int32_t CloseToolhelp32Snapshot(snapshot_t *s)
{
    free(s);
    return 1;
}
