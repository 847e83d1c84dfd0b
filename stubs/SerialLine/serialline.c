/* Stands in for the modem-control lines (DTR, RTS, CTS, DSR, CD, RI) of a serial port, on a
 * pseudo-terminal, which has none. A serial device stand-in is the far end of a pty pair (the
 * near end is named as the device's port); Mono's SerialPort reads and sets DTR and RTS with
 * TIOCMGET/TIOCMSET on opening a port, and the kernel answers ENOTTY for a pty, so the port
 * never opens. Preloaded into the program (LD_PRELOAD), this answers those requests for a
 * terminal whose driver refuses them, keeping each terminal's lines as they were last set;
 * every other request, and every port with real lines, goes to the C library as before.
 * Build: gcc -shared -fPIC -o libserialline.so serialline.c -ldl */

#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

#define MAX_FDS 4096

static int lines[MAX_FDS];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;
    int *bits;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY || fd < 0 || fd >= MAX_FDS || !isatty(fd))
        return result;

    bits = (int *)arg;
    switch (request) {
    case TIOCMGET:
        *bits = lines[fd];
        return 0;
    case TIOCMSET:
        lines[fd] = *bits;
        return 0;
    case TIOCMBIS:
        lines[fd] |= *bits;
        return 0;
    case TIOCMBIC:
        lines[fd] &= ~*bits;
        return 0;
    default:
        errno = ENOTTY;
        return -1;
    }
}
