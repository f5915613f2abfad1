/*
 * Stand-in for a UART's modem-control lines (DTR, RTS, CTS, DSR, CD), for tests and tries only.
 * A pseudo-terminal has no modem lines, so it answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with
 * ENOTTY and Mono's SerialPort.Open fails on it. Preloaded (LD_PRELOAD) into the program, this
 * library keeps the lines of each such descriptor itself and answers those four requests as a
 * UART would; every other call, and every descriptor that has real lines, goes to the real ioctl.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FD 1024

/* The lines of each descriptor; a fresh port has DTR and RTS raised, the far end ready. */
static int lines[MAX_FD];
static char touched[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    int rc = real_ioctl(fd, request, arg);
    if (rc == 0 || errno != ENOTTY || fd < 0 || fd >= MAX_FD)
        return rc;
    if (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)
        return rc;

    if (!touched[fd]) {
        lines[fd] = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        touched[fd] = 1;
    }
    int *bits = arg;
    if (request == TIOCMGET)
        *bits = lines[fd];
    else if (request == TIOCMSET)
        lines[fd] = *bits;
    else if (request == TIOCMBIS)
        lines[fd] |= *bits;
    else
        lines[fd] &= ~*bits;
    errno = 0;
    return 0;
}
