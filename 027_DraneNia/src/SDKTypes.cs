using System;
using System.Runtime.InteropServices;

namespace DraneNia
{
	/// <summary>
	/// Device families. The value is handed to the driver as an Int32 and picks the decoder in
	/// telmevexController.handleData.
	/// </summary>
	public enum eDeviceType
	{
		Error = 0,
		Dongle = 1,
		TelmeVex_P1 = 2,
		T7E_TS = 3,
		T9W_B_KZ = 4,
	}

	/// <summary>
	/// Command id in byte 0 of every ROBOT_REPORT.
	/// </summary>
	public enum ROBOT_NEBULA_TYPE : byte
	{
		ROBOT_GATEWAY_STATUS = 0x01,
		ROBOT_NODE_STATUS = 0x02,
		ROBOT_ONLINE_STATUS = 0x03,
		ROBOT_EXIT_VOTE = 0x04,
		ROBOT_MASS_DATA = 0x05,
		ROBOT_GATEWAY_ERROR = 0x06,
		ROBOT_SET_DEVICE_NUM = 0x07,
		ROBOT_FIRMWARE_DATA = 0x08,
		ROBOT_RAW_RESULT = 0x09,
		ROBOT_GATEWAY_REBOOT = 0x0A,
		ROBOT_GATEWAY_VERSION = 0x0B,
		ROBOT_DEVICE_CHANGE = 0x0C,
		ROBOT_NODE_MODE = 0x0D,
		ROBOT_KEY_PRESS = 0x0E,
		ROBOT_SHOW_PAGE = 0x0F,
		ROBOT_ORIGINAL_PACKET = 0x10,
		ROBOT_OPTIMIZE_PACKET = 0x11,
		ROBOT_EXIT_VOTE_MULIT = 0x12,
		ROBOT_VOTE_ANSWER = 0x13,
		ROBOT_SYNC_TRANS_BEGIN = 0x14,
		ROBOT_SYNC_TRANS_END = 0x15,
		ROBOT_SYNC_PACKET = 0x16,
		ROBOT_MASS_MAC = 0x17,
		ROBOT_SEARCH_MODE = 0x18,
		ROBOT_SWITCH_MODE = 0x19,
		ROBOT_PAGE_SENSOR = 0x1A,
		ROBOT_DONGLE_STATUS = 0x1B,
		ROBOT_DONGLE_VERSION = 0x1C,
		ROBOT_DONGLE_SCAN_RES = 0x1D,
		ROBOT_SLAVE_STATUS = 0x1E,
		ROBOT_SLAVE_VERSION = 0x1F,
		ROBOT_SLAVE_ERROR = 0x20,
		ROBOT_ENTER_ADJUST_MODE = 0x21,
		ROBOT_MODULE_ADJUST_RESULT = 0x22,
		ROBOT_SET_RTC = 0x23,
		ROBOT_ENTER_SYNC = 0x24,
		ROBOT_EXIT_SYNC = 0x25,
		ROBOT_GET_SYNC_HEAD = 0x26,
		ROBOT_SET_NAME = 0x27,
		ROBOT_MODULE_VERSION = 0x28,
	}

	/// <summary>
	/// payload[1] of a ROBOT_DONGLE_STATUS report.
	/// </summary>
	public enum eDongleStatusCmdType : byte
	{
		NOTIFY = 0x00,
		NOTIFY_REBOOT = 0x01,
	}

	/// <summary>
	/// Dongle state; any other value is the device's byte passed through.
	/// </summary>
	public enum eDongleStatus
	{
		BLE_DFU_START = 0x80,
	}

	// The enums below carry the device's byte (or the caller's value) through as it is; the
	// wrapper names none of their values.
	public enum GATEWAY_STATUS { }

	public enum NODE_STATUS { }

	public enum NEBULA_ERROR { }

	public enum eKeyPress { }

	public enum eSlaveError { }

	public enum eAdujstResult { }

	public enum eDeviceMode { }

	public enum ePenType { }

	public enum ePaperType { }

	public enum cmdId { }

	/// <summary>
	/// One report as the driver hands it over: exactly 62 bytes (1 + 1 + 60), as recv_data copies.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct ROBOT_REPORT
	{
		public byte cmd_id;
		public byte reserved;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
		public byte[] payload;
	}

	/// <summary>
	/// Raw pen point, 7 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct PEN_INFO
	{
		public byte nStatus;
		public Int16 nX;
		public Int16 nY;
		public Int16 nPress;
	}

	/// <summary>
	/// Optimized pen point with its stroke width, 9 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct PEN_INFOF
	{
		public byte nStatus;
		public UInt16 nX;
		public UInt16 nY;
		public float fPenWidth;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct node_status
	{
		public byte device_status;
		public byte note_num;
	}

	/// <summary>
	/// Gateway version record, 13 bytes (4 + 3 + 6).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct ST_DEVICE_INFO
	{
		public st_version version;
		public byte custom_num;
		public byte class_num;
		public byte device_num;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] mac;
	}

	/// <summary>
	/// answer holds one bit for each option chosen.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct multi_vote_result
	{
		public byte device_index;
		public byte answer;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct note_header_info
	{
		public byte note_number;
		public rtc_info note_time;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct ST_KZ_NOTE_HEADER_INFO
	{
		public UInt16 note_number;
		public UInt16 page_number;
		public rtc_info note_time;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct ST_PAGE_SENSOR
	{
		public byte status;
		public UInt16 page_number;
	}

	/// <summary>
	/// USB identity of one attached device; szDevName is ASCII, padded with NULs.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct USB_INFO
	{
		public UInt16 nVendorNum;
		public UInt16 nProductNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szDevName;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct DEVICE_INFO
	{
		public eDeviceType type;
	}
}
