using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;
using DraneNia;
using Xunit;

// The controller is a singleton over static queues, so every test lives in this one class and
// runs in turn. Reports go in through the native stand-in (stubs/RobotUsbWrapper), which hands
// them to the controller's driver callback; the controller's worker thread decodes them.
public class TelmevexControllerTests : IDisposable
{
    [DllImport("RobotUsbWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int RobotStub_Plug(ushort vendor, ushort product, string name, int type);

    [DllImport("RobotUsbWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void RobotStub_UnplugAll();

    [DllImport("RobotUsbWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int RobotStub_Feed(byte[] data, int len);

    [DllImport("RobotUsbWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int RobotStub_LastCommand();

    readonly telmevexController pen = telmevexController.GetInstance();
    readonly BlockingCollection<string> seen = new BlockingCollection<string>();

    public TelmevexControllerTests()
    {
        RobotStub_UnplugAll();
        RobotStub_Plug(0x1234, 0x5678, "PenA", (int)eDeviceType.Dongle);
        pen.endSyncNoteDataEvt += () => seen.Add("end");
    }

    public void Dispose()
    {
        pen._ConnectDispose();
    }

    void Open(eDeviceType type)
    {
        pen._ConnectInitialize(type, IntPtr.Zero);
        Assert.Equal(0, pen._ConnectOpen());
        Assert.True(pen._IsConnected());
    }

    void Feed(ROBOT_NEBULA_TYPE cmd, byte reserved, params byte[] payload)
    {
        byte[] report = new byte[2 + payload.Length];
        report[0] = (byte)cmd;
        report[1] = reserved;
        payload.CopyTo(report, 2);
        Assert.Equal(1, RobotStub_Feed(report, report.Length));
    }

    // Sends a report that every decoder turns into "end", so a test can see that nothing came
    // before it.
    void FeedMarker() => Feed(ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_END, 0);

    string Next() => seen.TryTake(out string s, 5000) ? s : "timeout";

    [Fact]
    public void GatewayReportsDecodeIntoEvents()
    {
        pen.gatewatVersionEvt += (v, c, k, d, mac) => seen.Add($"version {v} {c} {k} {d} {mac}");
        pen.showPageEvt += (i, page, note) => seen.Add($"page {i} {page} {note}");
        pen.setDeviceNetNumEvt += (ok, c, k, d) => seen.Add($"net {ok} {c} {k} {d}");
        telmevexController.returnPointData points = (i, s, x, y, p) => seen.Add($"point {i} {s} {x} {y} {p}");
        pen.initDeletgate(ref points);
        Open(eDeviceType.Error);

        Feed(ROBOT_NEBULA_TYPE.ROBOT_GATEWAY_VERSION, 0, 1, 2, 3, 4, 5, 6, 7, 0x0A, 0xFF, 0, 1, 2, 3);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_SHOW_PAGE, 3, 9, 0x34, 0x12);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_MASS_DATA, 2, 0x11, 0x10, 0x00, 0xFF, 0xFF, 0x2C, 0x01);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_SET_DEVICE_NUM, 0, 0, 4, 5, 6);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_SET_DEVICE_NUM, 0, 1, 4, 5, 6);

        Assert.Equal("version 4.3.2.1 5 6 7 0aff00010203", Next());
        Assert.Equal("page 3 9 4660", Next());
        Assert.Equal("point 2 17 16 -1 300", Next());
        Assert.Equal("net True 4 5 6", Next());
        Assert.Equal("net False 0 0 0", Next());
    }

    [Fact]
    public void OnlineStatusRaisesOnlyForChangedSlots()
    {
        pen.onlineStatusEvt += (i, on) => seen.Add($"{i} {on}");
        Open(eDeviceType.Error);

        Feed(ROBOT_NEBULA_TYPE.ROBOT_ONLINE_STATUS, 0, 1, 0, 2);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_ONLINE_STATUS, 0, 1, 1, 0);
        FeedMarker();

        Assert.Equal("0 True", Next());
        Assert.Equal("2 True", Next());
        Assert.Equal("1 True", Next());
        Assert.Equal("2 False", Next());
        Assert.Equal("end", Next());
    }

    [Fact]
    public void NoteSyncUsesKzHeaderOnlyForKzPen()
    {
        pen.startSyncNoteDataEvt += (byte n, ref note_header_info h) =>
            seen.Add($"begin {n} {h.note_number} {h.note_time.note_time_year}");
        pen.startSyncNoteData_kzEvt += (byte n, ref ST_KZ_NOTE_HEADER_INFO h) =>
            seen.Add($"kz {n} {h.note_number} {h.page_number} {h.note_time.note_time_year}");
        pen.syncNoteDataEvt += (s, x, y, p) => seen.Add($"sync {s} {x} {y} {p}");
        Open(eDeviceType.T9W_B_KZ);

        Feed(ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_BEGIN, 2, 0x02, 0x01, 0x07, 0x00, 24, 5, 6, 7, 8);
        Assert.Equal("kz 2 258 7 24", Next());

        pen.Device_Type = eDeviceType.Error;
        Feed(ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_BEGIN, 1, 3, 24, 5, 6, 7, 8);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_SYNC_PACKET, 0, 0x11, 0x0A, 0, 0x0B, 0, 0x0C, 0);
        FeedMarker();
        Assert.Equal("begin 1 3 24", Next());
        Assert.Equal("sync 17 10 11 12", Next());
        Assert.Equal("end", Next());
    }

    [Fact]
    public void P1PointsFollowOptimizeSetting()
    {
        pen.deviceChangeEvt += (on, pid) => seen.Add($"change {on} {pid:X4}");
        pen.returnP1PointDataEvt += (s, x, y, p) => seen.Add($"p1 {s} {x} {y} {p}");
        pen.returnP1OptimizePointDataEvt += (s, x, y, w) => seen.Add($"p1opt {s} {x} {y} {w}");
        pen.returnOptimizePointDataEvt += (s, x, y, w) => seen.Add($"opt {s} {x} {y} {w}");
        Open(eDeviceType.TelmeVex_P1);
        byte[] width = BitConverter.GetBytes(1.5f);

        Feed(ROBOT_NEBULA_TYPE.ROBOT_DEVICE_CHANGE, 0, 0x34, 0x12);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_DEVICE_CHANGE, 1, 0x34, 0x12);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET, 0, 0x11, 0x10, 0x00, 0x20, 0x00, 0x30, 0x00);
        Assert.Equal("change True 1234", Next());
        Assert.Equal("change False 1234", Next());
        Assert.Equal("p1 17 16 32 48", Next());

        pen.setTrailsIsOptimize(true);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET, 0, 0x11, 0x10, 0x00, 0x20, 0x00, width[0], width[1], width[2], width[3]);
        Assert.Equal("p1opt 17 16 32 1.5", Next());

        // A T7E_TS pen decodes the same way but raises the generic event.
        pen.Device_Type = eDeviceType.T7E_TS;
        Feed(ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET, 0, 0x11, 0x10, 0x00, 0x20, 0x00, width[0], width[1], width[2], width[3]);
        Assert.Equal("opt 17 16 32 1.5", Next());
    }

    [Fact]
    public void DongleReportsDecodeIntoEvents()
    {
        pen.dongleStatusEvt += s => seen.Add($"status {(int)s}");
        pen.dongleScanResultEvt += d =>
            seen.Add($"scan {d.num} {d.rssi} {Encoding.ASCII.GetString(d.device_name).TrimEnd('\0')} {d.device_type}");
        pen.dongleDataPacketEvt += p => seen.Add($"packet {p.nStatus} {p.nX} {p.nY} {p.nPress}");
        Open(eDeviceType.Dongle);

        Feed(ROBOT_NEBULA_TYPE.ROBOT_DONGLE_STATUS, 0, 5, (byte)eDongleStatusCmdType.NOTIFY);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_DONGLE_STATUS, 0, 5, (byte)eDongleStatusCmdType.NOTIFY_REBOOT);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_DONGLE_STATUS, 0, 5, 7);
        byte[] scan = new byte[28];
        scan[0] = 1; scan[1] = 200; scan[2] = 0;
        Encoding.ASCII.GetBytes("Pen-7").CopyTo(scan, 9);
        scan[27] = 3;
        Feed(ROBOT_NEBULA_TYPE.ROBOT_DONGLE_SCAN_RES, 0, scan);
        Feed(ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET, 0, 0x11, 0x10, 0x00, 0x20, 0x00, 0x30, 0x00);
        FeedMarker();

        Assert.Equal("status 5", Next());
        Assert.Equal($"status {(int)eDongleStatus.BLE_DFU_START}", Next());
        Assert.Equal("scan 1 200 Pen-7 3", Next());
        Assert.Equal("packet 17 16 32 48", Next());
        Assert.Equal("end", Next());
    }

    [Fact]
    public void AvailableDeviceReadsDriverList()
    {
        ushort pid = 0, vid = 0;
        string name = "none";
        eDeviceType type = eDeviceType.Error;

        Assert.Equal(1, pen._GetDeviceCount());
        Assert.True(pen._GetAvailableDevice(0, ref pid, ref vid, ref name, ref type));
        Assert.Equal("PenA 1234 5678 Dongle", $"{name} {vid:X4} {pid:X4} {type}");

        Assert.False(pen._GetAvailableDevice(1, ref pid, ref vid, ref name, ref type));
        Assert.Equal("PenA", name);
    }

    [Fact]
    public void PenCommandsReachTheDriverAndComeBack()
    {
        pen.setDeviceNetNumEvt += (ok, c, k, d) => seen.Add($"net {ok} {c} {k} {d}");
        pen.returnOptimizePointDataEvt += (s, x, y, w) => seen.Add($"opt {s} {x} {y} {w}");
        telmevexController.returnPointData points = (i, s, x, y, p) => seen.Add($"point {i} {s} {x} {y} {p}");
        pen.initDeletgate(ref points);
        Open(eDeviceType.Error);

        pen._Send((cmdId)0x24);
        Assert.Equal(0x24, RobotStub_LastCommand());
        pen.setCanvasSize(1366, 768);
        Assert.Equal("1366x768", $"{pen.getWidth()}x{pen.getHeight()}");
        pen.connectSlaveDevice(0);
        Assert.Equal(eDeviceType.Dongle, pen.getDeviceType2(true));

        pen._SetConfig(4, 5, 6);
        pen.setTrailsIsOptimize(false);
        var point = new PEN_INFO { nStatus = 0x11, nX = 300, nY = 400, nPress = 500 };
        pen._in(ref point);
        pen.setPenWidthF(2.5f);
        pen.setTrailsIsOptimize(true);
        pen._in(ref point);
        Assert.Equal("net True 4 5 6", Next());
        Assert.Equal("point 0 17 300 400 500", Next());
        Assert.Equal("opt 17 300 400 2.5", Next());

        int[] n = new int[1];
        Assert.Equal(new[] { 1f, 2f, 3f }, pen.toPath(new[] { 1f, 2f, 3f }, 3, n));
    }
}
