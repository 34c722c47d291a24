/* 受信器(MD8)の代用品（スタンドイン）用の LD_PRELOAD シム: Mono の SerialPort が擬似端末(pty)を開けるようにする。
   pty が ENOTTY で拒むモデム線の ioctl (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) を成功として答え、
   TIOCMGET には DSR/CTS/CD/DTR/RTS が立っていると返す。それ以外の ioctl はそのまま通す。
   ビルド: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl (start.sh が行う) */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...) = 0;
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && errno == ENOTTY &&
        (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET && arg)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD | TIOCM_DTR | TIOCM_RTS;
        errno = 0;
        return 0;
    }
    return r;
}
