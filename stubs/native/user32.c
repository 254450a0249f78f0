/*
 * Stands in for the Windows user32.dll functions that MJPEG imports (BorderPainter's GetDCEx and
 * ReleaseDC, Extern.SetForegroundWindow). There is no window-system device context or foreground
 * window here: GetDCEx answers none, so BorderPainter leaves the message to the normal paint.
 */
#include <stddef.h>

void *GetDCEx(void *hWnd, void *hrgnClip, unsigned int flags)
{
    return NULL;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    return 0;
}

int SetForegroundWindow(void *hWnd)
{
    return 0;
}
