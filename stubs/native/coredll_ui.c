/* Stand-in for the user-interface calls of the Windows CE coredll.dll: MessageBeep, the
 * software input panel (SipGetInfo, SipSetInfo, SipShowIM, SipGetCurrentIM, SipSetCurrentIM) and
 * SendMessage. Beeps and panel changes are recorded in ui.log; the panel's state is kept so that
 * it reads back what was set. SendMessage reaches no window here: it is recorded and returns 0. */
#include "zt_stub.h"
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cbSize, fdwFlags; RECT rcSipRect; int32_t dwImDataSize, pvImData; RECT rcVisibleDesktop; } SIPINFO;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

static SIPINFO sip = { sizeof(SIPINFO), 0, { 0, 0, 0, 0 }, 0, 0, { 0, 0, 0, 0 } };
static GUID current_im;

int MessageBeep(uint16_t sound) { zt_record("ui", "MessageBeep 0x%04x", sound); return 1; }

int SipGetInfo(SIPINFO *info) { int size = info->cbSize; *info = sip; info->cbSize = size; return 1; }

int SipSetInfo(const SIPINFO *info)
{
    sip.fdwFlags = info->fdwFlags;
    zt_record("ui", "SipSetInfo flags=0x%x", info->fdwFlags);
    return 1;
}

int SipShowIM(int32_t flag)
{
    sip.fdwFlags = flag;
    zt_record("ui", "SipShowIM %d", flag);
    return 1;
}

int SipGetCurrentIM(GUID *id) { *id = current_im; return 1; }

int SipSetCurrentIM(const GUID *id)
{
    current_im = *id;
    zt_record("ui", "SipSetCurrentIM %08x-%04x-%04x", id->d1, id->d2, id->d3);
    return 1;
}

int32_t SendMessage(void *hwnd, int32_t msg, int32_t wparam, int32_t lparam)
{
    zt_record("ui", "SendMessage hwnd=%p msg=0x%x wparam=%d lparam=%d", hwnd, msg, wparam, lparam);
    return 0;
}
