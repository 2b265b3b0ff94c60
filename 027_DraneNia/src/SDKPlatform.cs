using System.Runtime.InteropServices;

namespace DraneNia
{
	/// <summary>
	/// Pack=1 removes padding, so this record is exactly 4 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)] //added to help with the marshaling
	public struct storage_info
	{
		public ushort total;
		public ushort free;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct rtc_info
	{
		public byte note_time_year;
		public byte note_time_month;
		public byte note_time_day;
		public byte note_time_hour;
		public byte note_time_min;
	}

	/// <summary>
	/// Pack=1 keeps adc_value at byte offset 2 with no padding, 4 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct st_test_firmware_info
	{
		public byte num;
		public byte channel_gain;
		public ushort adc_value;
	}


	[StructLayout(LayoutKind.Sequential, Pack = 1)] //added to help with the marshaling
	public struct st_version
	{
		public byte version;
		public byte version2;
		public byte version3;
		public byte version4;
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)] //added to help with the marshaling
	public struct st_ble_device
	{
		public byte num;
		public byte rssi;
		public byte match;
		/// <summary>
		/// addr and device_name must hold exactly 6 and 18 bytes when marshaled to native code; the
		/// record is 28 bytes in all (3 + 6 + 18 + 1).
		/// </summary>
		[ MarshalAs(UnmanagedType.ByValArray,SizeConst=6)]
		public byte[] addr;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
		public byte[] device_name;
		public byte device_type;
	}

}
