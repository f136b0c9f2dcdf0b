/* Stand-in shim for the tests and tries, not part of the tool: Mono's SerialPort.Open sets DTR and
 * RTS with TIOCMGET and TIOCMSET, which a pseudo-terminal refuses with ENOTTY. Loaded with
 * LD_PRELOAD, this answers those two calls, where they fail so, as a line whose modem signals are
 * all low; every other call goes to the real ioctl untouched.
 * Build: gcc -shared -fPIC -o stubs/ptyline.so stubs/ptyline.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
