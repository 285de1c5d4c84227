/* Stand-in for the kernel32 console calls that wordpass imports, built as libkernel32.so for
   Mono. The input handle is standard input, and the console input mode maps onto its termios
   flags; the mode bits without a terminal counterpart (insert, quick edit, extended) are ignored. */
#include <termios.h>

#define ENABLE_PROCESSED_INPUT 0x1
#define ENABLE_LINE_INPUT 0x2
#define ENABLE_ECHO_INPUT 0x4

int GetStdHandle(int nStdHandle) {
    /* -10, -11 and -12 are standard input, output and error. */
    return nStdHandle <= -10 && nStdHandle >= -12 ? -10 - nStdHandle : -1;
}

int GetConsoleMode(int hConsoleHandle, int *lpMode) {
    struct termios t;
    if (tcgetattr(hConsoleHandle, &t) != 0) {
        return 0;
    }
    *lpMode = (t.c_lflag & ISIG ? ENABLE_PROCESSED_INPUT : 0)
        | (t.c_lflag & ICANON ? ENABLE_LINE_INPUT : 0)
        | (t.c_lflag & ECHO ? ENABLE_ECHO_INPUT : 0);
    return 1;
}

int SetConsoleMode(int hConsoleHandle, int dwMode) {
    struct termios t;
    if (tcgetattr(hConsoleHandle, &t) != 0) {
        return 0;
    }
    t.c_lflag &= ~(ISIG | ICANON | ECHO);
    t.c_lflag |= (dwMode & ENABLE_PROCESSED_INPUT ? ISIG : 0)
        | (dwMode & ENABLE_LINE_INPUT ? ICANON : 0)
        | (dwMode & ENABLE_ECHO_INPUT ? ECHO : 0);
    return tcsetattr(hConsoleHandle, TCSANOW, &t) == 0;
}
