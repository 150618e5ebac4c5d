/* Part of the stand-in printer's set-up, not of RalveNex: an LD_PRELOAD library that lets Mono's
   SerialPort open the pseudo-terminal on which stubs/hka-printer plays the printer. A pty has no
   modem lines and takes no parity: a failing TIOCMGET answers CTS, DSR and CD; a failing TIOCMSET,
   TIOCMBIS or TIOCMBIC succeeds; a tcsetattr refused with EINVAL with PARENB set is tried without it.
   Build: gcc -shared -fPIC -o libptyfix.so ptyfix.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && request == TIOCMGET) {
        *(int *)arg = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    if (rc == -1 && (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
        return 0;
    return rc;
}

int tcsetattr(int fd, int actions, const struct termios *settings)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int rc = real_tcsetattr(fd, actions, settings);
    if (rc == -1 && errno == EINVAL && (settings->c_cflag & PARENB)) {
        struct termios without_parity = *settings;
        without_parity.c_cflag &= ~PARENB;
        rc = real_tcsetattr(fd, actions, &without_parity);
    }
    return rc;
}
