/* Stand-in for the user-interface calls of the Windows CE coredll.dll: MessageBeep, the
 * software input panel (SipGetInfo, SipSetInfo, SipShowIM, SipGetCurrentIM, SipSetCurrentIM) and
 * SendMessage. Beeps and panel changes are recorded in ui.log; the panel's state is kept so that
 * it reads back what was set. SendMessage is recorded and returns 0; a press (WM_LBUTTONDOWN) is
 * passed on as an X button press to the window of the handle, which under Mono's Windows Forms is
 * the control's own X window. The button's release then follows it there, as on the device; a
 * button already released is passed on as a release too. */
#include "zt_stub.h"
#include <string.h>
#include <X11/Xlib.h>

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
    static Display *display;
    zt_record("ui", "SendMessage hwnd=%p msg=0x%x wparam=%d lparam=%d", hwnd, msg, wparam, lparam);
    if (msg == 0x201 && (display || (display = XOpenDisplay(NULL))))
    {
        XEvent press;
        memset(&press, 0, sizeof press);
        press.xbutton.type = ButtonPress;
        press.xbutton.window = (Window)hwnd;
        press.xbutton.root = DefaultRootWindow(display);
        press.xbutton.x = (int16_t)(lparam & 0xffff);
        press.xbutton.y = (int16_t)(lparam >> 16);
        press.xbutton.button = Button1;
        press.xbutton.same_screen = True;
        XSendEvent(display, (Window)hwnd, True, ButtonPressMask, &press);
        Window root, child;
        int root_x, root_y, x, y;
        unsigned int buttons;
        if (XQueryPointer(display, press.xbutton.root, &root, &child, &root_x, &root_y, &x, &y, &buttons)
            && !(buttons & Button1Mask))
        {
            press.xbutton.type = ButtonRelease;
            XSendEvent(display, (Window)hwnd, True, ButtonReleaseMask, &press);
        }
        XFlush(display);
    }
    return 0;
}
