/* Stand-in for the badge reader and relay calls of the terminal's UxCore.dll: OpenReader,
 * OpenReaderEx, GetReaderData, CloseReader, Decode, ReadValnotiaData, RefreshCore and ActRele.
 * Badge reads are those a tester queues in badges.txt of the stand-in folder, one a line:
 * "<reader id> <direction> <data as the reader sends it>"; GetReaderData returns at once, handing
 * out (and removing) the first line of an opened reader, or reporting no badge (-1) when there is
 * none. Decode (both badge types) takes the read as the hex of the badge's characters, which must
 * lie in 0x30..0x3F, and gives those characters; anything else is refused. ReadValnotiaData looks
 * the tag's uid up in valnotia.txt: "<uid> <plant> <system> <ticket> <name>". ActRele records each
 * relay pulse in relays.log, in the driver's 125 ms ticks (255: kept closed); the other calls are
 * recorded in readers.log. */
#include "zt_stub.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_READERS 16
static int opened[MAX_READERS];
static pthread_mutex_t queue_lock = PTHREAD_MUTEX_INITIALIZER;

static int open_reader(int id, const char *how)
{
    zt_record("readers", "%s reader %d", how, id);
    if (id <= 0 || id >= MAX_READERS)
        return -1;
    opened[id] = 1;
    return 0;
}

int OpenReader(int32_t readerId, int32_t readerTech)
{
    char how[64];
    snprintf(how, sizeof how, "OpenReader tech=%d", readerTech);
    return open_reader(readerId, how);
}

int OpenReaderEx(int32_t readerId, int32_t readerTech, int32_t protocol, int32_t comPort, int32_t baudrate,
                 int32_t parity, int32_t terminator, int32_t fixedLen, int32_t timeout, int32_t restoreConfig, int32_t useReaderQueue)
{
    char how[160];
    snprintf(how, sizeof how, "OpenReaderEx tech=%d protocol=%d com=%d baud=%d parity=%d terminator=%d fixedLen=%d timeout=%d queue=%d",
             readerTech, protocol, comPort, baudrate, parity, terminator, fixedLen, timeout, useReaderQueue);
    return open_reader(readerId, how);
}

int CloseReader(int32_t readerId, int32_t forceAll)
{
    zt_record("readers", "CloseReader reader %d forceAll=%d", readerId, forceAll);
    if (readerId == 0 && forceAll)
        memset(opened, 0, sizeof opened);
    else if (readerId > 0 && readerId < MAX_READERS)
        opened[readerId] = 0;
    else
        return 0;
    return 1;
}

/* Takes the first queued line of an opened reader out of badges.txt; lines that do not start
 * with a reader and a direction are dropped. */
int GetReaderData(int32_t timeout, char *data, int32_t size, int32_t *direction, int32_t *readerId, int32_t readerTech)
{
    int found = -1;
    pthread_mutex_lock(&queue_lock);
    char path[768], temp[800];
    snprintf(path, sizeof path, "%s", zt_stub_path("badges.txt"));
    snprintf(temp, sizeof temp, "%s.tmp", path);
    FILE *in = fopen(path, "r");
    FILE *out = in ? fopen(temp, "w") : NULL;
    char line[512];
    while (out && fgets(line, sizeof line, in)) {
        int id = 0, dir, n = -1;
        line[strcspn(line, "\r\n")] = 0;
        int valid = sscanf(line, "%d %d %n", &id, &dir, &n) >= 2 && n > 0 && id > 0 && id < MAX_READERS;
        if (found == 0 || (valid && !opened[id])) {
            fprintf(out, "%s\n", line);
            continue;
        }
        if (!valid) {
            zt_record("readers", "GetReaderData dropped queued line \"%s\"", line);
            continue;
        }
        snprintf(data, size, "%s", line + n);
        *direction = dir;
        *readerId = id;
        found = 0;
        zt_record("readers", "GetReaderData reader %d direction %d data \"%s\"", id, dir, data);
    }
    if (out) {
        fclose(out);
        rename(temp, path);
    }
    if (in)
        fclose(in);
    pthread_mutex_unlock(&queue_lock);
    return found;
}

static int hex_digit(char c)
{
    return c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'F' ? c - 'A' + 10 : c >= 'a' && c <= 'f' ? c - 'a' + 10 : -1;
}

int Decode(char *out, int32_t size, const char *in, int32_t type)
{
    size_t len = strlen(in), i;
    int result = (type == 5 || type == 6) && len % 2 == 0 && len / 2 < (size_t)size ? 0 : 1;
    for (i = 0; !result && i < len; i += 2) {
        int hi = hex_digit(in[i]), lo = hex_digit(in[i + 1]);
        if (hi != 3 || lo < 0)
            result = 1;
        else
            out[i / 2] = (char)(hi * 16 + lo);
    }
    if (!result)
        out[len / 2] = 0;
    zt_record("readers", "Decode type %d \"%s\" -> %s", type, in, result ? "refused" : out);
    return result;
}

int ReadValnotiaData(int32_t readerId, const uint16_t *uid, char *plant, int32_t plantLength, char *systemId,
                     int32_t systemLength, char *ticket, int32_t ticketLength, char *name, int32_t nameLength)
{
    char key[64], line[512], id[64], p[128], s[128], t[128];
    int n = 0, found = 0;
    zt_from_utf16(uid, key, sizeof key);
    FILE *f = fopen(zt_stub_path("valnotia.txt"), "r");
    while (f && !found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%63s %127s %127s %127s %n", id, p, s, t, &n) >= 4 && n > 0 && !strcmp(id, key)) {
            snprintf(plant, plantLength, "%s", p);
            snprintf(systemId, systemLength, "%s", s);
            snprintf(ticket, ticketLength, "%s", t);
            snprintf(name, nameLength, "%s", line + n);
            found = 1;
        }
    }
    if (f)
        fclose(f);
    zt_record("readers", "ReadValnotiaData reader %d uid %s: %s", readerId, key, found ? "found" : "not found");
    return found;
}

void RefreshCore(void)
{
    zt_record("readers", "RefreshCore");
}

int ActRele(int32_t ticks1, int32_t ticks2, int32_t ticks3)
{
    int32_t ticks[3] = { ticks1, ticks2, ticks3 };
    for (int i = 0; i < 3; i++) {
        if (ticks[i] == 255)
            zt_record("relays", "relay %d closed", i + 1);
        else if (ticks[i] > 0)
            zt_record("relays", "relay %d pulse %d ticks (%d ms)", i + 1, ticks[i], ticks[i] * 125);
    }
    return 1;
}
