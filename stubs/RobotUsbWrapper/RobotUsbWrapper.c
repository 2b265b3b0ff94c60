/*
 * Stands in for RobotUsbWrapper.dll, the native smart-pen USB/BLE driver that DraneNia's
 * telmevexController calls. There is no pen here: a test "plugs" devices with RobotStub_Plug and
 * hands the driver raw 62-byte reports with RobotStub_Feed, which go to the callback registered by
 * ConnectInitialize just as the driver's reader thread would deliver them. Every other driver call
 * keeps what it is sent; where the controller reads a value back (canvas size, device type, the
 * device numbers, pen points) the stand-in reports what it kept. There is no handwriting
 * recognition engine: recognising a note reports failure through the result callback.
 *
 * Build (Linux, loaded by Mono for DllImport "RobotUsbWrapper.dll"):
 *   gcc -shared -fPIC -O2 -o libRobotUsbWrapper.so RobotUsbWrapper.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define REPORT_SIZE 62
#define MAX_DEVICES 8
#define NAME_SIZE 64
#define TEXT_SIZE 256

typedef void (*DataCallBack)(const uint8_t *report, int32_t len, void *context);
typedef void (*ResultCallBack)(int32_t code, const char *text, void *context);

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

typedef struct
{
    uint8_t status;
    int16_t x;
    int16_t y;
    int16_t press;
} PEN_INFO;

typedef struct
{
    uint8_t status;
    uint16_t x;
    uint16_t y;
    float width;
} PEN_INFOF;
#pragma pack(pop)

/* Report ids the controller decodes (ROBOT_NEBULA_TYPE). */
enum { ROBOT_SET_DEVICE_NUM = 0x07, ROBOT_ORIGINAL_PACKET = 0x10, ROBOT_OPTIMIZE_PACKET = 0x11 };

/* Texts the driver is sent, kept as given. */
enum { T_BIND, T_SLAVE_NAME, T_SSID, T_CLASS_PWD, T_STUDENT_ID, T_MQTT_IP, T_PWD, T_SECRET, T_KEY,
       T_FB_MESSAGE, T_USER_ID, T_USER_SECRET, T_NOTE, TEXT_COUNT };

static DataCallBack g_callback;
static void *g_context;
static int32_t g_deviceType;
static int g_connected;
static int g_optimize;
static USB_INFO g_usb[MAX_DEVICES];
static int32_t g_types[MAX_DEVICES];
static int g_deviceCount;
static int32_t g_lastCommand = -1, g_slave = -1;
static int32_t g_canvasWidth, g_canvasHeight, g_offsetX, g_offsetY, g_horizontal, g_angle, g_voteMulti;
static int32_t g_page, g_deviceMode, g_userSource, g_syncTimeout, g_recogMax, g_recogOpen, g_cache;
static int32_t g_noteLanguage, g_noteDirect;
static int32_t g_config[3];
static uint8_t g_press, g_autoAppend;
static float g_penWidth, g_pointDelay, g_pointDamping, g_baseWidth, g_endWidth, g_widthDecrease;
static char g_text[TEXT_COUNT][TEXT_SIZE];
static ResultCallBack g_resultCallback;
static void *g_resultContext;

static void Keep(int which, const char *text, int32_t len)
{
    size_t n = text ? strlen(text) : 0;
    if (len >= 0 && (size_t)len < n)
        n = (size_t)len;
    if (n >= TEXT_SIZE)
        n = TEXT_SIZE - 1;
    memcpy(g_text[which], text ? text : "", n);
    g_text[which][n] = 0;
}

/* The device answers with one report, as it does over the wire. */
static void Report(uint8_t cmd, const void *payload, size_t len)
{
    uint8_t report[REPORT_SIZE];
    if (!g_connected || g_callback == 0)
        return;
    memset(report, 0, sizeof(report));
    report[0] = cmd;
    memcpy(report + 2, payload, len);
    g_callback(report, REPORT_SIZE, g_context);
}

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

void Send(int32_t cmd) { g_lastCommand = cmd; }

/* The device takes its company, class and device numbers and confirms them. */
void SetConfig(int32_t custom, int32_t klass, int32_t device)
{
    uint8_t answer[4] = { 0, (uint8_t)custom, (uint8_t)klass, (uint8_t)device };
    g_config[0] = custom;
    g_config[1] = klass;
    g_config[2] = device;
    Report(ROBOT_SET_DEVICE_NUM, answer, sizeof(answer));
}

void ConnectSlave(int32_t id) { g_slave = id; }
void Bind(const char *mac) { Keep(T_BIND, mac, -1); }
void SetSlaveName(const char *name) { Keep(T_SLAVE_NAME, name, -1); }
void SetCanvasSize(int32_t width, int32_t height) { g_canvasWidth = width; g_canvasHeight = height; }
void SetDeviceType(int32_t type) { g_deviceType = type; }
void SetOffset(int32_t x, int32_t y) { g_offsetX = x; g_offsetY = y; }
void SetIsHorizontal(int32_t horizontal) { g_horizontal = horizontal; }
int32_t Width(void) { return g_canvasWidth; }
int32_t Height(void) { return g_canvasHeight; }
void Rotate(int32_t angle) { g_angle = angle; }
void VoteMulit(int32_t multi) { g_voteMulti = multi; }
void SetPenWidth(float width) { g_penWidth = width; }
void SetPressStatus(uint8_t press) { g_press = press; }
void SetPage(int32_t page) { g_page = page; }
void SetPointDelay(float delay) { g_pointDelay = delay; }
void SetPointDamping(float damping) { g_pointDamping = damping; }
void SetBaseWidth(float width) { g_baseWidth = width; }
void SetEndWidth(float width) { g_endWidth = width; }
void SetWidthDecrease(float decrease) { g_widthDecrease = decrease; }

/* A point put in comes back as the pen's point: with the pen width when optimizing, raw otherwise. */
void In(const PEN_INFO *pen)
{
    if (g_optimize)
    {
        PEN_INFOF point = { pen->status, (uint16_t)pen->x, (uint16_t)pen->y, g_penWidth };
        Report(ROBOT_OPTIMIZE_PACKET, &point, sizeof(point));
    }
    else
        Report(ROBOT_ORIGINAL_PACKET, pen, sizeof(*pen));
}

/* The path through the given points, unsmoothed; the caller frees it with FreeMemory. */
float *ToPath(const float *points, int32_t len, int32_t *outLen)
{
    float *path = malloc(sizeof(float) * (size_t)(len > 0 ? len : 1));
    if (len > 0)
        memcpy(path, points, sizeof(float) * (size_t)len);
    *outLen = len > 0 ? len : 0;
    return path;
}

float *ToTrailsPath(const float *points, int32_t len, int32_t *outLen) { return ToPath(points, len, outLen); }
void FreeMemory(void *memory) { free(memory); }
void SetClassSSID(const char *ssid, int32_t len) { Keep(T_SSID, ssid, len); }
void SetClassPwd(const char *pwd, int32_t len) { Keep(T_CLASS_PWD, pwd, len); }
void SetStudentID(const char *id, int32_t len) { Keep(T_STUDENT_ID, id, len); }
void SetMqttIp(const char *ip, int32_t len) { Keep(T_MQTT_IP, ip, len); }
void SetPwd(const char *pwd) { Keep(T_PWD, pwd, -1); }
void SetSecret(const char *secret) { Keep(T_SECRET, secret, -1); }
void SetKey(const char *key) { Keep(T_KEY, key, -1); }
void SetDeviceMode(int32_t mode) { g_deviceMode = mode; }
void SetFBDeviceMessgae(const char *msg) { Keep(T_FB_MESSAGE, msg, -1); }

/* The type of the connected slave (ConnectSlave's index in the device list), else the one set. */
int32_t GetDeviceType(int32_t slave)
{
    if (slave && g_slave >= 0 && g_slave < g_deviceCount)
        return g_types[g_slave];
    return g_deviceType;
}

int32_t GetDeviceType2(int32_t slave) { return GetDeviceType(slave); }

void setOnResultCallback(ResultCallBack callback, void *context)
{
    g_resultCallback = callback;
    g_resultContext = context;
}

void setUserInfo(const char *userId, const char *secret, int32_t source)
{
    Keep(T_USER_ID, userId, -1);
    Keep(T_USER_SECRET, secret, -1);
    g_userSource = source;
}

void setSyncTimeout(int32_t ms) { g_syncTimeout = ms; }

int32_t openRecog(int32_t maxSize, uint8_t autoAppend)
{
    g_recogMax = maxSize;
    g_autoAppend = autoAppend;
    g_recogOpen = 1;
    return 0;
}

void setCacheStatus(int32_t cache) { g_cache = cache; }

/* 0 on success, -1 when recognition is not open. */
int32_t createRecogNote(const char *noteKey, int32_t language, int32_t direct)
{
    if (!g_recogOpen)
        return -1;
    Keep(T_NOTE, noteKey, -1);
    g_noteLanguage = language;
    g_noteDirect = direct;
    return 0;
}

/* 0 when the key names the note created, else -1. */
int32_t appendNote2(const char *noteKey, int32_t draw)
{
    return g_recogOpen && noteKey && strcmp(noteKey, g_text[T_NOTE]) == 0 ? 0 : -1;
}

/* No recognition engine here: the result callback hears that, and -1 comes back. */
int32_t recogNote(const char *userId, const char *noteKey)
{
    if (g_resultCallback)
        g_resultCallback(-1, "no handwriting recognition engine", g_resultContext);
    return -1;
}

void closeRecog(void)
{
    g_recogOpen = 0;
    g_text[T_NOTE][0] = 0;
}

/* Stand-in only: the last command Send was given, -1 before any. */
int32_t RobotStub_LastCommand(void)
{
    return g_lastCommand;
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
