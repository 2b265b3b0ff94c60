/*
 * Stands in for user32's MonitorFromPoint, which 033's ScreenExtensions.GetDpi calls (DllImport "User32.dll"):
 * the one monitor here is the X server's default screen (Xvfb has one), handle 1; it is the nearest and the
 * primary monitor for any point, and a point off the screen gives no monitor when the flags ask for none
 * (MONITOR_DEFAULTTONULL). No X display: no monitor.
 * And for RegisterDeviceNotification/UnregisterDeviceNotification, which 036's DeviceNotifier calls for USB
 * devices coming and going: the registration is kept (handle 1), and as no devices come or go here no
 * notice is ever sent.
 *
 * Build (Linux, found by Mono beside VisioForge.Controls.UI.dll): gcc -shared -fPIC -O2 -o libUser32.so User32.c -lX11
 */
#include <stdint.h>
#include <X11/Xlib.h>

typedef struct { int32_t x, y; } POINT;

void *MonitorFromPoint(POINT pt, uint32_t flags)
{
    Display *display = XOpenDisplay(NULL);
    int on;
    if (!display)
        return 0;
    on = pt.x >= 0 && pt.y >= 0 && pt.x < DisplayWidth(display, DefaultScreen(display)) && pt.y < DisplayHeight(display, DefaultScreen(display));
    XCloseDisplay(display);
    return on || flags != 0 /* MONITOR_DEFAULTTONULL */ ? (void *)1 : 0;
}

void *RegisterDeviceNotification(void *recipient, void *notificationFilter, uint32_t flags)
{
    return recipient ? (void *)1 : 0;
}

int32_t UnregisterDeviceNotification(void *handle)
{
    return handle != 0;
}
