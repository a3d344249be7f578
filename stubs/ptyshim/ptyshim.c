/*
 * Stand-in for a serial line's modem-control lines (a test and development aid, not product code).
 *
 * Mono's SerialPort sets DTR/RTS when it opens a port; on a pseudo-terminal (the stand-in tag's
 * line) those ioctls fail with ENOTTY and Open throws. Preloaded (LD_PRELOAD) into the process
 * that opens the port, this lets TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC succeed when the real call
 * fails (TIOCMGET then reports no lines set). Every other ioctl goes through unchanged.
 *
 * Build: gcc -shared -fPIC -o libptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET ||
                         request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
