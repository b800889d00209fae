/* Stand-in for Windows' user32.dll under Mono: no Win32 windows exist here, so calls on a window handle fail as Windows does for an invalid one. */
#include <errno.h>

typedef int BOOL;
#define ERROR_INVALID_WINDOW_HANDLE 1400

void *RegisterDeviceNotificationW(void *recipient, void *filter, int flags)
{
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

BOOL UnregisterDeviceNotification(void *handle)
{
    errno = 6; /* ERROR_INVALID_HANDLE */
    return 0;
}

BOOL MoveWindow(void *window, int x, int y, int width, int height, BOOL repaint)
{
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

BOOL SetForegroundWindow(void *window)
{
    return 0;
}
