/* Stand-in for Windows' user32.dll: MessageBoxW writes "CAPTION: TEXT" to stderr and returns IDOK. */
#include <stdio.h>
#include <uchar.h>

static void put(const char16_t *s)
{
    for (; *s; s++) fputc(*s < 0x80 ? *s : '?', stderr);
}

int MessageBoxW(void *owner, const char16_t *text, const char16_t *caption, unsigned type)
{
    put(caption);
    fputs(": ", stderr);
    put(text);
    fputc('\n', stderr);
    return 1;
}
