/* Stand-in for the Windows user32.dll: SendMessage with WM_CLOSE closes a folder window of the
 * shell stand-in (SHDocVw), that is, removes the file named by the window's handle from the
 * folder "ShellWindows" under the temp directory. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

#define WM_CLOSE 0x10

intptr_t SendMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    char path[4096];
    const char *tmp = getenv("TMPDIR");
    if (msg != WM_CLOSE)
        return 0;
    snprintf(path, sizeof path, "%s/ShellWindows/%ld", tmp && *tmp ? tmp : "/tmp", (long)hwnd);
    unlink(path);
    return 0;
}
