/*
 * Stands in for RobotUsbWrapper.dll, the native smart-pen USB/BLE driver that DraneNia's
 * telmevexController calls. There is no pen here: a test "plugs" devices with RobotStub_Plug and
 * hands the driver raw 62-byte reports with RobotStub_Feed, which go to the callback registered by
 * ConnectInitialize just as the driver's reader thread would deliver them.
 *
 * Build (Linux, loaded by Mono for DllImport "RobotUsbWrapper.dll"):
 *   gcc -shared -fPIC -O2 -o libRobotUsbWrapper.so RobotUsbWrapper.c
 */
#include <stdint.h>
#include <string.h>

#define REPORT_SIZE 62
#define MAX_DEVICES 8
#define NAME_SIZE 64

typedef void (*DataCallBack)(const uint8_t *report, int32_t len, void *context);

#pragma pack(push, 1)
typedef struct
{
    uint16_t vendor;
    uint16_t product;
    char name[NAME_SIZE];
} USB_INFO;

typedef struct
{
    int32_t type;
} DEVICE_INFO;
#pragma pack(pop)

static DataCallBack g_callback;
static void *g_context;
static int32_t g_deviceType;
static int g_connected;
static int g_optimize;
static USB_INFO g_usb[MAX_DEVICES];
static int32_t g_types[MAX_DEVICES];
static int g_deviceCount;

void ConnectInitialize(int32_t deviceType, DataCallBack callback, void *context)
{
    g_deviceType = deviceType;
    g_callback = callback;
    g_context = context;
}

/* Opens the first plugged device; 0 on success, -1 when nothing is plugged in. */
int32_t ConnectOpen(void)
{
    if (g_deviceCount == 0)
        return -1;
    g_connected = 1;
    return 0;
}

void ConnectDispose(void)
{
    g_connected = 0;
    g_callback = 0;
    g_context = 0;
}

uint8_t IsConnected(void)
{
    return g_connected ? 1 : 0;
}

int32_t GetDeviceCount(void)
{
    return g_deviceCount;
}

uint8_t GetDeviceInfo(int32_t i, USB_INFO *info)
{
    if (i < 0 || i >= g_deviceCount)
        return 0;
    *info = g_usb[i];
    return 1;
}

uint8_t GetDeviceInfo2(int32_t i, DEVICE_INFO *info)
{
    if (i < 0 || i >= g_deviceCount)
        return 0;
    info->type = g_types[i];
    return 1;
}

void SetOptimizeStatus(uint8_t optimize)
{
    g_optimize = optimize;
}

/* Stand-in only: attaches a device; returns its index, or -1 when the list is full. */
int32_t RobotStub_Plug(uint16_t vendor, uint16_t product, const char *name, int32_t type)
{
    if (g_deviceCount >= MAX_DEVICES)
        return -1;
    USB_INFO *usb = &g_usb[g_deviceCount];
    memset(usb, 0, sizeof(*usb));
    usb->vendor = vendor;
    usb->product = product;
    strncpy(usb->name, name, NAME_SIZE - 1);
    g_types[g_deviceCount] = type;
    return g_deviceCount++;
}

/* Stand-in only: detaches every device. */
void RobotStub_UnplugAll(void)
{
    g_deviceCount = 0;
    g_connected = 0;
}

/*
 * Stand-in only: the device sends one report. Shorter input is padded with zeros to the driver's
 * 62-byte report; longer input is cut. Delivered only while a connection is open and a callback
 * is registered; returns 1 when delivered.
 */
int32_t RobotStub_Feed(const uint8_t *data, int32_t len)
{
    uint8_t report[REPORT_SIZE];
    if (!g_connected || g_callback == 0)
        return 0;
    memset(report, 0, sizeof(report));
    if (len > REPORT_SIZE)
        len = REPORT_SIZE;
    if (len > 0)
        memcpy(report, data, (size_t)len);
    g_callback(report, len, g_context);
    return 1;
}
