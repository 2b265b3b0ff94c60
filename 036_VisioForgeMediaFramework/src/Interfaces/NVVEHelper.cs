using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Interfaces
{
	/// <summary>
	///     nVidia NVENC codec helper methods.
	/// </summary>
	public static class NVVEHelper
	{
		/// <summary>
		/// Size is in bytes. The block is not zeroed, and a failed allocation throws
		/// OutOfMemoryException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static nint AllocateBuffer(int size)
		{
			return Marshal.AllocCoTaskMem(size);
		}

		/// <summary>
		/// Source must be an int[], or the cast throws InvalidCastException. Length counts
		/// elements, not bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyIntArray(object source, int startIndex, nint destination, int length)
		{
			Marshal.Copy((int[])source, startIndex, destination, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyFloatArray(object source, int startIndex, nint destination, int length)
		{
			Marshal.Copy((float[])source, startIndex, destination, length);
		}

		/// <summary>
		///     Alloc memory and put int value in the memory.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>Pointer to the allocated memory.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static nint GetIntPtr(int value)
		{
			// One int fills the four bytes. The caller owns the block and frees it with
			// Marshal.FreeCoTaskMem.
			nint result = NVVEHelper.AllocateBuffer(4);
			NVVEHelper.CopyIntArray(new int[]
			{
				value
			}, 0, result, 1);
			return result;
		}

		/// <summary>
		///     Alloc memory and put int value in the memory.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>Pointer to the allocated memory.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static nint GetIntPtr(uint value)
		{
			// Unchecked, the cast keeps the 32-bit pattern, so 4294967295 is stored as the bytes
			// of -1.
			nint num = Marshal.AllocCoTaskMem(4);
			Marshal.Copy(new int[]
			{
				(int)value
			}, 0, num, 1);
			return num;
		}

		/// <summary>
		///     Alloc memory and put float value in the memory.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>Pointer to the allocated memory.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static nint GetIntPtr(float value)
		{
			nint result = NVVEHelper.AllocateBuffer(4);
			NVVEHelper.CopyFloatArray(new float[]
			{
				value
			}, 0, result, 1);
			return result;
		}

		/// <summary>
		///     Get profile and level.
		/// </summary>
		/// <param name="profile">Profile.</param>
		/// <param name="level">Profile level.</param>
		/// <returns>Pointer to four bytes holding the profile and the level.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static nint GetProfileAndLevel(VFCUDAH264ProfileIDC profile, VFCUDAH264LevelIDC level)
		{
			// Byte 0 holds the profile and byte 1 the level; bytes 2 and 3 stay 0.
			byte[] array = new byte[4];

			// A profile not listed here leaves byte 0 at 0.
			switch (profile)
			{
				case VFCUDAH264ProfileIDC.H264ProfileIdc_Baseline:
					array[0] = 66;
					break;
				// Auto gets the same value as Main.
				case VFCUDAH264ProfileIDC.H264ProfileIdc_Auto:
				case VFCUDAH264ProfileIDC.H264ProfileIdc_Main:
					array[0] = 77;
					break;
				case VFCUDAH264ProfileIDC.H264ProfileIdc_High:
					array[0] = 100;
					break;
			}

			switch (level)
			{
				case VFCUDAH264LevelIDC.H264LevelIdc_Auto:
					array[1] = 255;
					break;
				case VFCUDAH264LevelIDC.H264LevelIdc_1_0:
				case VFCUDAH264LevelIDC.H264LevelIdc_1_1:
				case VFCUDAH264LevelIDC.H264LevelIdc_1_2:
				case VFCUDAH264LevelIDC.H264LevelIdc_1_3:
				case VFCUDAH264LevelIDC.H264LevelIdc_2_0:
				case VFCUDAH264LevelIDC.H264LevelIdc_2_1:
				case VFCUDAH264LevelIDC.H264LevelIdc_2_2:
				case VFCUDAH264LevelIDC.H264LevelIdc_3_0:
				case VFCUDAH264LevelIDC.H264LevelIdc_3_1:
				case VFCUDAH264LevelIDC.H264LevelIdc_3_2:
				case VFCUDAH264LevelIDC.H264LevelIdc_4_0:
				case VFCUDAH264LevelIDC.H264LevelIdc_4_1:
				case VFCUDAH264LevelIDC.H264LevelIdc_4_2:
				case VFCUDAH264LevelIDC.H264LevelIdc_5_0:
				case VFCUDAH264LevelIDC.H264LevelIdc_5_1:
					// The enum value itself is written, narrowed to one byte. A level not listed
					// leaves byte 1 at 0.
					array[1] = (byte)level;
					break;
			}

			array[2] = 0;
			array[3] = 0;

			nint result = Marshal.AllocCoTaskMem(4);
			Marshal.Copy(array, 0, result, 4);
			return result;
		}
	}
}
