/*
 * Stands in for shcore's GetDpiForMonitor, which 033's ScreenExtensions.GetDpi calls (DllImport "Shcore.dll"),
 * for the one monitor of stubs/User32 (handle 1, the X server's default screen). X has no display scaling, so the
 * effective DPI is Windows' 100 % (96); the angular and raw DPI are the screen's own, from its size in pixels
 * and millimetres. Returns S_OK, or E_INVALIDARG for another handle or type. The result is pointer-sized, as the code
 * declares it.
 *
 * Build (Linux, found by Mono beside VisioForge.Controls.UI.dll): gcc -shared -fPIC -O2 -o libShcore.so Shcore.c -lX11
 */
#include <stdint.h>
#include <X11/Xlib.h>

#define E_INVALIDARG ((intptr_t)(int32_t)0x80070057)

intptr_t GetDpiForMonitor(void *monitor, int32_t dpiType, uint32_t *dpiX, uint32_t *dpiY)
{
    Display *display;
    int screen;
    if (monitor != (void *)1 || dpiType < 0 || dpiType > 2 || !(display = XOpenDisplay(NULL)))
        return E_INVALIDARG;
    screen = DefaultScreen(display);
    *dpiX = *dpiY = 96; /* MDT_EFFECTIVE_DPI */
    if (dpiType != 0) {
        *dpiX = (uint32_t)(DisplayWidth(display, screen) * 25.4 / DisplayWidthMM(display, screen) + 0.5);
        *dpiY = (uint32_t)(DisplayHeight(display, screen) * 25.4 / DisplayHeightMM(display, screen) + 0.5);
    }
    XCloseDisplay(display);
    return 0;
}
