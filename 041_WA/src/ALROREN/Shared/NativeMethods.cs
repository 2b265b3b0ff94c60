using System;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ALROREN.Shared
{
	/// <summary>Calls into the OS: key state, beeps, window placement (user32 on Windows).</summary>
	internal static class NativeMethods
	{
		public enum MessageBeepType : uint
		{
			Default = 0xFFFFFFFF,
			Ok = 0x00000000,
			Error = 0x00000010,
			Question = 0x00000020,
			Warning = 0x00000030,
			Information = 0x00000040
		}

		public static bool ShiftPressed
		{
			get { return (Control.ModifierKeys & Keys.Shift) == Keys.Shift; }
		}

		public static bool ControlPressed
		{
			get { return (Control.ModifierKeys & Keys.Control) == Keys.Control; }
		}

		public static void MessageBeep(MessageBeepType type)
		{
			SystemSounds.Beep.Play();
		}

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
	}
}
