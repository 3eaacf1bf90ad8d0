/* Stand-in for the RAS dial-up calls of the Windows CE coredll.dll (RasEnumEntries,
 * RasGetEntryDialParams, RasSetEntryDialParams, RasDial, RasEnumConnections, RasGetConnectStatus,
 * RasHangUp), acting on a dial-up modem held in this stand-in.
 * - The dial-up entries are the lines of ras-entries.txt in the stand-in folder:
 *   name,phone number,user,password,domain (all but the name may be left out).
 * - A dial goes through the RAS dial steps to Connected, ZT_RAS_STEP_MS (default 100) ms a step.
 *   With a notifier window each step is posted to it as WM_RASDIALEVENT (wParam the step, lParam
 *   the result) through the window procedure that the MessageWindow stand-in registers with
 *   MessageWindowRegister; without one RasDial returns once connected. The modem holds one link.
 * - An entry without a phone number gets no carrier: its dial fails at the ConnectDevice step
 *   (posted with the result NoConnection) and the link stays Disconnected until hung up.
 * - A tester drops the live link by creating the file ras-drop in the stand-in folder: at the
 *   next RAS call the link turns Disconnected (a dial under way posts that and ends).
 *   RasHangUp takes a live link down 200 ms later, a dropped one at once.
 * What is dialled, reached, dropped and hung up is recorded in ras.log. The results are the
 * values of the program's RasResult. */
#include "zt_stub.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

/* RasResult, in the program's order */
enum { RAS_SUCCESS, RAS_INVALID_STATE, RAS_CANNOT_OPEN_PROFILE, RAS_CANNOT_WRITE_PROFILE,
       RAS_NO_CONNECTION = 7, RAS_DISCONNECTED = 12 };
#define ERROR_BUFFER_TOO_SMALL 603
#define WM_RASDIALEVENT 0xCCCD
#define RASCS_CONNECT_DEVICE 2
#define RASCS_CONNECTED 8192
#define RASCS_DISCONNECTED 8193
#define HANGUP_MS 200
#define MAX_ENTRIES 32

/* The Windows CE structures, at the offsets the program reads and writes */
typedef struct { int32_t size; uint16_t name[21]; } RASENTRYNAME;
typedef struct { int32_t size; int32_t handle; uint16_t name[21]; } RASCONN;
typedef struct { int32_t size, state, error; uint16_t deviceType[17], deviceName[129]; } RASCONNSTATUS;
typedef struct {
    int32_t size; uint16_t entry[21], phone[129], callback[50], user[257], password[257], domain[16];
} RASDIALPARAMS;
_Static_assert(sizeof(RASENTRYNAME) == 48 && sizeof(RASCONN) == 52 && sizeof(RASCONNSTATUS) == 304, "RAS layout");
_Static_assert(sizeof(RASDIALPARAMS) == 1464 && offsetof(RASDIALPARAMS, user) == 404 && offsetof(RASDIALPARAMS, password) == 918, "RAS layout");

typedef struct { char name[21], phone[129], user[257], password[257], domain[16]; } entry_t;
typedef void (*window_proc_t)(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam);

static const int32_t steps[] = { 0, 1, 2, 3, 4, 5, 14, RASCS_CONNECTED };
#define NSTEPS (sizeof steps / sizeof steps[0])

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static window_proc_t window_proc;
/* The modem's one link; handle 0 when there is none */
static struct { int32_t handle, state, error, hung_up, no_carrier; char entry[21]; void *hwnd; long long down_at; } line;
static int32_t last_handle = 0x100;
/* Dial parameters the program stored with RasSetEntryDialParams */
static entry_t stored[MAX_ENTRIES];

static long long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000LL + t.tv_nsec / 1000000;
}

static void field(char **p, char *dst, size_t size)
{
    size_t n = strcspn(*p, ",\r\n");
    snprintf(dst, size, "%.*s", (int)n, *p);
    *p += n + ((*p)[n] == ',');
}

/* Reads the entries file into LIST; returns how many. */
static int read_entries(entry_t *list)
{
    char line[1024];
    int n = 0;
    FILE *f = fopen(zt_stub_path("ras-entries.txt"), "r");
    while (f && n < MAX_ENTRIES && fgets(line, sizeof line, f)) {
        char *p = line;
        memset(&list[n], 0, sizeof list[n]);
        field(&p, list[n].name, sizeof list[n].name);
        if (!list[n].name[0] || list[n].name[0] == '#')
            continue;
        field(&p, list[n].phone, sizeof list[n].phone);
        field(&p, list[n].user, sizeof list[n].user);
        field(&p, list[n].password, sizeof list[n].password);
        field(&p, list[n].domain, sizeof list[n].domain);
        n++;
    }
    if (f)
        fclose(f);
    return n;
}

/* The entry named NAME with the dial parameters stored for it; 0 when there is none. */
static int find_entry(const char *name, entry_t *e)
{
    entry_t list[MAX_ENTRIES];
    int n = read_entries(list);
    for (int i = 0; i < n; i++)
        if (!strcmp(list[i].name, name)) {
            *e = list[i];
            for (int j = 0; j < MAX_ENTRIES; j++)
                if (!strcmp(stored[j].name, name)) {
                    strcpy(e->user, stored[j].user);
                    strcpy(e->password, stored[j].password);
                    strcpy(e->domain, stored[j].domain);
                }
            return 1;
        }
    return 0;
}

/* Under the lock: takes a hung-up link down once its time is up and drops the link when the
 * tester asked for it. */
static void update_link(void)
{
    if (line.handle && line.hung_up && now_ms() >= line.down_at) {
        zt_record("ras", "link %d (%s) down", line.handle, line.entry);
        line.handle = 0;
    }
    if (access(zt_stub_path("ras-drop"), F_OK) == 0 && line.handle && !line.hung_up
        && line.state != RASCS_DISCONNECTED) {
        unlink(zt_stub_path("ras-drop"));
        line.state = RASCS_DISCONNECTED;
        line.error = RAS_DISCONNECTED;
        zt_record("ras", "link %d (%s) dropped", line.handle, line.entry);
    }
}

static void post(void *hwnd, int32_t state, int32_t error)
{
    if (hwnd && window_proc)
        window_proc(hwnd, WM_RASDIALEVENT, state, error);
}

/* Takes link HANDLE through the dial steps, posting each to HWND; returns the link's result. */
static int32_t run_link(int32_t handle, void *hwnd)
{
    const char *ms = getenv("ZT_RAS_STEP_MS");
    int step_ms = ms && *ms ? atoi(ms) : 100;
    for (size_t i = 0; i < NSTEPS; i++) {
        int32_t state = -1, error = RAS_DISCONNECTED;
        if (i)
            usleep(step_ms * 1000);
        pthread_mutex_lock(&lock);
        update_link();
        if (line.handle == handle && !line.hung_up) {
            if (line.state == RASCS_DISCONNECTED)
                state = line.state, error = line.error;
            else if (steps[i] == RASCS_CONNECT_DEVICE && line.no_carrier) {
                state = steps[i], error = RAS_NO_CONNECTION;
                line.state = RASCS_DISCONNECTED, line.error = error;
                zt_record("ras", "link %d (%s) no carrier", handle, line.entry);
            } else {
                state = line.state = steps[i];
                error = RAS_SUCCESS;
                if (state == RASCS_CONNECTED)
                    zt_record("ras", "link %d (%s) connected", handle, line.entry);
            }
        }
        pthread_mutex_unlock(&lock);
        if (state >= 0)
            post(hwnd, state, error);
        if (error != RAS_SUCCESS)
            return error;
    }
    return RAS_SUCCESS;
}

static void *dial_thread(void *handle)
{
    void *hwnd;
    pthread_mutex_lock(&lock);
    hwnd = line.hwnd;
    pthread_mutex_unlock(&lock);
    run_link((int32_t)(intptr_t)handle, hwnd);
    return NULL;
}

/* Called by the MessageWindow stand-in with the procedure that hands a message to its window. */
void MessageWindowRegister(window_proc_t proc)
{
    window_proc = proc;
}

int32_t RasEnumEntries(const char *reserved, const char *phoneBook, RASENTRYNAME *entries, int32_t *size, int32_t *count)
{
    entry_t list[MAX_ENTRIES];
    int n = read_entries(list);
    int32_t need = n * (int32_t)sizeof(RASENTRYNAME);
    *count = n;
    if (!entries || *size < need) {
        *size = need;
        return n ? ERROR_BUFFER_TOO_SMALL : RAS_SUCCESS;
    }
    for (int i = 0; i < n; i++) {
        entries[i].size = sizeof(RASENTRYNAME);
        zt_to_utf16(list[i].name, entries[i].name, 21);
    }
    *size = need;
    return RAS_SUCCESS;
}

int32_t RasGetEntryDialParams(const char *phoneBook, RASDIALPARAMS *params, int32_t *hasPassword)
{
    char name[21];
    entry_t e;
    zt_from_utf16(params->entry, name, sizeof name);
    if (!find_entry(name, &e))
        return RAS_CANNOT_OPEN_PROFILE;
    zt_to_utf16(e.phone, params->phone, 129);
    zt_to_utf16(e.user, params->user, 257);
    zt_to_utf16(e.password, params->password, 257);
    zt_to_utf16(e.domain, params->domain, 16);
    *hasPassword = e.password[0] != 0;
    return RAS_SUCCESS;
}

int32_t RasSetEntryDialParams(const char *phoneBook, const RASDIALPARAMS *params, int32_t removePassword)
{
    entry_t e;
    int free_slot = -1, slot = -1;
    zt_from_utf16(params->entry, e.name, sizeof e.name);
    if (!find_entry(e.name, &e))
        return RAS_CANNOT_WRITE_PROFILE;
    for (int i = MAX_ENTRIES - 1; i >= 0; i--) {
        if (!strcmp(stored[i].name, e.name))
            slot = i;
        if (!stored[i].name[0])
            free_slot = i;
    }
    if (slot < 0 && (slot = free_slot) < 0)
        return RAS_CANNOT_WRITE_PROFILE;
    stored[slot] = e;
    zt_from_utf16(params->user, stored[slot].user, sizeof e.user);
    zt_from_utf16(params->domain, stored[slot].domain, sizeof e.domain);
    if (removePassword)
        stored[slot].password[0] = 0;
    else
        zt_from_utf16(params->password, stored[slot].password, sizeof e.password);
    zt_record("ras", "RasSetEntryDialParams %s user=%s domain=%s", e.name, stored[slot].user, stored[slot].domain);
    return RAS_SUCCESS;
}

int32_t RasDial(void *extensions, const char *phoneBook, const RASDIALPARAMS *params, uint32_t notifierType,
                void *notifier, intptr_t *connection)
{
    entry_t e;
    pthread_t thread;
    int32_t handle;
    zt_from_utf16(params->entry, e.name, sizeof e.name);
    if (!find_entry(e.name, &e)) {
        zt_record("ras", "RasDial %s: no such entry", e.name);
        return RAS_CANNOT_OPEN_PROFILE;
    }
    pthread_mutex_lock(&lock);
    update_link();
    if (line.handle) {
        pthread_mutex_unlock(&lock);
        zt_record("ras", "RasDial %s: the modem holds link %d", e.name, line.handle);
        return RAS_INVALID_STATE;
    }
    unlink(zt_stub_path("ras-drop"));
    memset(&line, 0, sizeof line);
    handle = line.handle = ++last_handle;
    line.hwnd = notifier;
    line.no_carrier = !e.phone[0];
    strcpy(line.entry, e.name);
    pthread_mutex_unlock(&lock);
    *connection = handle;
    zt_record("ras", "RasDial %s phone=%s user=%s: link %d, %s", e.name, e.phone, e.user, handle,
              notifier ? "notifying its window" : "waiting");
    if (!notifier)
        return run_link(handle, NULL);
    pthread_create(&thread, NULL, dial_thread, (void *)(intptr_t)handle);
    pthread_detach(thread);
    return RAS_SUCCESS;
}

int32_t RasEnumConnections(RASCONN *connections, int32_t *size, int32_t *count)
{
    pthread_mutex_lock(&lock);
    update_link();
    int32_t need = line.handle ? (int32_t)sizeof(RASCONN) : 0;
    *count = line.handle != 0;
    if (*size >= need && need) {
        connections->size = sizeof(RASCONN);
        connections->handle = line.handle;
        zt_to_utf16(line.entry, connections->name, 21);
    }
    pthread_mutex_unlock(&lock);
    int32_t given = *size;
    *size = need;
    return given < need ? ERROR_BUFFER_TOO_SMALL : RAS_SUCCESS;
}

int32_t RasGetConnectStatus(intptr_t handle, RASCONNSTATUS *status)
{
    int32_t result = RAS_NO_CONNECTION;
    pthread_mutex_lock(&lock);
    update_link();
    if (handle && line.handle == handle) {
        status->state = line.state;
        status->error = line.error;
        zt_to_utf16("modem", status->deviceType, 17);
        zt_to_utf16("ZTApps stand-in modem", status->deviceName, 129);
        result = RAS_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int32_t RasHangUp(intptr_t handle)
{
    int32_t result = RAS_NO_CONNECTION;
    pthread_mutex_lock(&lock);
    update_link();
    if (handle && line.handle == handle) {
        /* a dropped link has no line left to take down */
        if (!line.hung_up)
            line.down_at = now_ms() + (line.state == RASCS_DISCONNECTED ? 0 : HANGUP_MS);
        line.hung_up = 1;
        result = RAS_SUCCESS;
    }
    pthread_mutex_unlock(&lock);
    zt_record("ras", "RasHangUp %ld: %s", (long)handle, result ? "no such link" : "hanging up");
    return result;
}
