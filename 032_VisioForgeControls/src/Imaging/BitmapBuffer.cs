/*
 * Holds an image file path with a start and end position and, when asked, loads that file into
 * unmanaged COM task memory as 24-bit RGB pixels of a given size. LoadImageBuffer frees any
 * earlier buffer before it allocates a new one. The caller owns that memory until ReleaseBuffer
 * frees it. The start and end positions are only stored here.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.Shared.MFP;
namespace Imaging
{
	internal class BitmapBuffer
	{
		private long _startPosition;
		private long _endPosition;
		private string _filePath;
		/// <summary>
		/// Block allocated with AllocCoTaskMem, or IntPtr.Zero when nothing is loaded, which is the
		/// value GetHasBuffer tests.
		/// </summary>
		private IntPtr _buffer;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetStartPosition()
		{
			return _startPosition;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStartPosition(long value)
		{
			_startPosition = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetEndPosition()
		{
			return _endPosition;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEndPosition(long value)
		{
			_endPosition = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFilePath()
		{
			return _filePath;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFilePath(string value)
		{
			_filePath = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntPtr GetBuffer()
		{
			return _buffer;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBuffer(IntPtr value)
		{
			_buffer = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetHasBuffer()
		{
			if (GetBuffer() != IntPtr.Zero)
			{
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BitmapBuffer(string filePath, long startPosition, long endPosition)
		{
			SetFilePath(filePath);
			SetStartPosition(startPosition);
			SetEndPosition(endPosition);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool LoadImageBuffer(int width, int height)
		{
			// A missing file returns false and leaves any existing buffer in place.
			if (!File.Exists(GetFilePath()))
			{
				return false;
			}
			ReleaseBuffer();
			// Three bytes per pixel, so 640 by 480 allocates 921,600 bytes.
			SetBuffer(Marshal.AllocCoTaskMem(width * height * 3));
			Bitmap bitmap = new Bitmap(GetFilePath());
			ImageHelper.BitmapToIntPtr(bitmap, GetBuffer(), width, height, PixelFormat.Format24bppRgb);
			bitmap.Dispose();
			return GetBuffer() != IntPtr.Zero;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseBuffer()
		{
			if (GetBuffer() != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(GetBuffer());
				// Setting the pointer back to zero keeps a later call, including the one inside
				// LoadImageBuffer, from freeing the same block twice.
				SetBuffer(IntPtr.Zero);
			}
		}
	}
}
