/*
 * Pseudo-terminal shim for running NorvoLix against the device stand-in (stubs/device.sh).
 *
 * Why it exists: with Handshake.None, Mono's SerialPort.Open() sets RTS through the modem-control
 * ioctls TIOCMGET/TIOCMSET, and a pseudo-terminal refuses them ("Inappropriate ioctl for device"),
 * so the program cannot open the socat line. Loaded with LD_PRELOAD into the mono process, this
 * object lets exactly TIOCMGET (reporting no lines), TIOCMSET, TIOCMBIS and TIOCMBIC succeed on a
 * descriptor that refuses them with ENOTTY; every other call, and every descriptor that accepts
 * them (a real serial port), goes to the C library's ioctl unchanged.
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
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
