/* Stand-in for the modem lines (DTR, RTS, CTS, DSR, CD) of a real serial port, for the
 * pseudo-terminal of serial_printer. Mono's SerialPort sets DTR and RTS on every Open, and
 * Linux answers those ioctls on a pty with ENOTTY, which Mono (6.8) takes as a failure; loaded
 * with LD_PRELOAD=libztseriallines.so, this library answers them for a pty instead: the lines the
 * program sets are kept, and the printer's lines (CTS, DSR, CD) read as ready. Every other call
 * goes to the C library unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines = TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY && isatty(fd)) {
        switch (request) {
        case TIOCMGET: *arg = lines; return 0;
        case TIOCMSET: lines = *arg; return 0;
        case TIOCMBIS: lines |= *arg; return 0;
        case TIOCMBIC: lines &= ~*arg; return 0;
        }
        errno = ENOTTY;
    }
    return result;
}
