/* Stand-in for the terminal's serial receipt printer. It makes a pseudo-terminal and puts it at
 * the port name the program opens (under Mono, SerialPort("COM1") opens the file COM1 in the
 * program's working folder), and appends every byte written to it to an output file.
 *
 *   serial_printer PORT OUTPUT     e.g. serial_printer ZTApps/bin/Debug/net48/COM1 printer.out
 *
 * It keeps the pty open between prints, so the program can open and close the port each time.
 * SIGINT or SIGTERM removes PORT and ends it. The program must run with libztseriallines.so
 * preloaded (see serial_lines.c). */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>

static volatile sig_atomic_t stop;

static void on_signal(int sig)
{
    (void)sig;
    stop = 1;
}

int main(int argc, char **argv)
{
    if (argc != 3) {
        fprintf(stderr, "usage: %s PORT OUTPUT\n", argv[0]);
        return 2;
    }
    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) || unlockpt(master)) {
        perror("pty");
        return 1;
    }
    /* Held open so that the program closing the port does not end the pty. */
    int slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    struct termios raw;
    if (slave < 0 || tcgetattr(slave, &raw)) {
        perror(ptsname(master));
        return 1;
    }
    cfmakeraw(&raw);
    tcsetattr(slave, TCSANOW, &raw);
    int out = open(argv[2], O_WRONLY | O_CREAT | O_APPEND, 0644);
    if (out < 0) {
        perror(argv[2]);
        return 1;
    }
    unlink(argv[1]);
    if (symlink(ptsname(master), argv[1])) {
        perror(argv[1]);
        return 1;
    }
    struct sigaction sa = { .sa_handler = on_signal };
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGTERM, &sa, NULL);
    printf("%s -> %s, output to %s\n", argv[1], ptsname(master), argv[2]);
    fflush(stdout);

    char buf[4096];
    while (!stop) {
        ssize_t n = read(master, buf, sizeof buf);
        if (n > 0 && write(out, buf, n) != n)
            perror(argv[2]);
    }
    unlink(argv[1]);
    return 0;
}
