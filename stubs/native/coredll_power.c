/* Stand-in for the power and sound calls of the Windows CE coredll.dll: SetSystemPowerState,
 * GetSystemPowerState and waveOutSetVolume. This machine's power and sound are left alone: each
 * power state and volume the program sets is recorded in power.log and kept, and the power state
 * is answered from what was set ("on" at first). */
#include "zt_stub.h"
#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

#define POWER_STATE_ON 0x00010000
static const struct { const char *name; uint32_t flags; } states[] = {
    { "on", POWER_STATE_ON }, { "off", 0x00020000 }, { "idle", 0x00100000 }, { "suspend", 0x00200000 },
    { "unattended", 0x00400000 }, { "useridle", 0x01000000 }, { "backlighton", 0x02000000 },
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char state[64] = "on";
static uint32_t state_flags = POWER_STATE_ON;

/* A state is named, or else given by its flags. */
uint32_t SetSystemPowerState(const char *name, uint32_t flags, uint32_t options)
{
    pthread_mutex_lock(&lock);
    for (size_t i = 0; i < sizeof states / sizeof states[0]; i++)
        if (name && *name ? !strcasecmp(name, states[i].name) : flags == states[i].flags)
            name = states[i].name, flags = flags ? flags : states[i].flags;
    snprintf(state, sizeof state, "%s", name ? name : "");
    state_flags = flags;
    pthread_mutex_unlock(&lock);
    zt_record("power", "SetSystemPowerState %s flags=0x%08x options=0x%x", name ? name : "", flags, options);
    return 0;
}

uint32_t GetSystemPowerState(char *name, uint32_t length, uint32_t *flags)
{
    pthread_mutex_lock(&lock);
    if (name && length)
        snprintf(name, length, "%s", state);
    *flags = state_flags;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* The low word is the left channel's volume, the high word the right one's. */
uint32_t waveOutSetVolume(void *device, uint32_t volume)
{
    zt_record("power", "waveOutSetVolume left=%u right=%u", volume & 0xFFFF, volume >> 16);
    return 0;
}
