/* Stand-in for the modem lines (DTR, RTS ...) of a serial line that runs over a pseudo-terminal pair.
   Mono's SerialPort sets DTR when it opens a port; a pseudo-terminal has no modem lines and refuses
   that ioctl. Preloaded (LD_PRELOAD), this answers the modem-line ioctls of a pseudo-terminal as a
   line with all signals low; every other call goes to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...) {
    static int (*next)(int, unsigned long, void *);
    va_list args;
    void *argument;
    int result;
    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, void *)) dlsym(RTLD_NEXT, "ioctl");
    result = next(fd, request, argument);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *) argument = 0;
        return 0;
    }
    return result;
}
