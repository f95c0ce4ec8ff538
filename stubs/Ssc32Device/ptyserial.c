/* Part of the SSC-32 board stand-in: a pseudo-terminal has no modem lines, so the modem-line ioctls that Mono's
 * SerialPort.Open makes (DTR/RTS) fail on it. Preloaded (LD_PRELOAD) into the node, this lets them succeed on a
 * pseudo-terminal, as they do on the board's serial port; every other call goes to the C library unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, argument);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && ptsname(fd) == NULL && isatty(fd))
    {
        if (request == TIOCMGET)
        {
            *(int *)argument = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR;
            return 0;
        }
        if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
            return 0;
    }
    return result;
}
