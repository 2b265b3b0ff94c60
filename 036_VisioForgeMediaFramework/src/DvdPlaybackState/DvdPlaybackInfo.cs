/*
 * Holds DVD playback state: title and menu attributes, title number and parental level as public
 * fields, plus a timecode kept private behind GetTimecode and SetTimecode, which store it
 * unchanged.
 */
using System.Runtime.CompilerServices;
using DirectShowLib.Dvd;

namespace DvdPlaybackState
{
	internal class DvdPlaybackInfo
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ulong GetTimecode()
		{
			return this.timecode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTimecode(ulong value)
		{
			this.timecode = value;
		}

		public DvdTitleAttributes TitleAttributes;

		public DvdMenuAttributes MenuAttributes;

		public int TitleNumber;

		public DvdParentalLevel ParentalLevel;

		private ulong timecode;
	}
}
