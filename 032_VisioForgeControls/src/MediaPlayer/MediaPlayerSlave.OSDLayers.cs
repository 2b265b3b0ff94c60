/*
 * Manages on-screen display layers laid over playing video, and also checks whether a file will
 * play through a decrypting DirectShow filter. Each layer sits in _osdLayerList, and its list
 * index is its id. The text and image methods draw into a layer's Graphics. OSD_Layers_Apply then
 * copies the layer into a Direct3D offscreen surface and hands it to the mixer of the EVR or VMR-9
 * renderer as an alpha bitmap. OSD_Init must run first, because Apply creates each layer's surface
 * from the device it makes. Clear and Delete turn the mixer overlay off.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.DirectX;
using MediaFoundation.EVR;
using MediaFoundation.Misc;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Types;
using MediaFoundation;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Checks the current video or audio file for encryption
		/// </summary>
		/// <param name="filename">Source video or audio file name</param>
		/// <param name="password">Password</param>
		/// <returns>Returns true if the media file is encrypted and false otherwise</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsFileCrypted(string filename, string password)
		{
			// Every COM object here is local to the call and is released before it returns.
			IFilterGraph2 FilterGraph = null; ICaptureGraphBuilder2 CaptureGraphBuilder2 = null;
			IBaseFilter bf_file_source = null;
			IBaseFilter vw_decrypter = null;
			IVFCryptoConfig vw_decrypter_config = null;

			FilterGraph = (IFilterGraph2)new DirectShowLib.FilterGraph();
			CaptureGraphBuilder2 = (ICaptureGraphBuilder2)new DirectShowLib.CaptureGraphBuilder2();
			// Attaching the builder to the graph makes RenderStream below add and connect its
			// filters inside this same graph.
			CaptureGraphBuilder2.SetFiltergraph(FilterGraph);
			FilterGraph.AddSourceFilter(filename, "SRC", out bf_file_source);
			vw_decrypter = FilterGraphTools.AddFilterFromClsid(FilterGraph, new Guid("D2C761F0-9988-4F79-9B0E-FB2B79C65851"), "Decryptor");

			// The as-cast yields null when the decryptor lacks IVFCryptoConfig, and then the
			// password step is skipped.
			vw_decrypter_config = vw_decrypter as IVFCryptoConfig;
			if (vw_decrypter_config != null)
			{
				// The password goes into COM memory as UTF-16, so its length is given in bytes.
				// For example, "abc" is passed as 6. The buffer is freed straight after
				// put_Password.
				IntPtr pass_ptr = Marshal.StringToCoTaskMemUni(password);
				vw_decrypter_config.put_Password(pass_ptr, password.Length * 2);
				Marshal.FreeCoTaskMem(pass_ptr);
			}

			// Connects the source filter's output through to the decryptor as the sink filter.
			int  hr = CaptureGraphBuilder2.RenderStream(null, null, bf_file_source, null, vw_decrypter);

			if (bf_file_source != null)
			{
				Marshal.ReleaseComObject(bf_file_source);
			}
			Marshal.ReleaseComObject(vw_decrypter);
			Marshal.ReleaseComObject(FilterGraph);
			Marshal.ReleaseComObject(CaptureGraphBuilder2);
			// True only when hr is exactly 0. Any other code, including a positive success code,
			// gives false.
			return hr == 0;
		}
		
		/// <summary>
		/// Destroy OSD devices
		/// </summary>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Destroy()
		{
			try
			{
				// _direct3D is released before the device. If a release throws, false is returned
				// and the fields not yet cleared keep their values. After success both are null,
				// so a later OSD_Init builds them again.
				if (_direct3D != null)
				{
					Marshal.ReleaseComObject(_direct3D);
					_direct3D = null;
				}

				if (_direct3DDevice != null)
				{
					Marshal.ReleaseComObject(_direct3DDevice);
					_direct3DDevice = null;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Initialize OSD connection on Direct3D
		/// </summary>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Init()
		{
			bool res = false;
			try
			{
				// Both objects are rebuilt when either is missing. Once both exist, the call
				// returns true without touching them.
				if (_direct3D == null || _direct3DDevice == null) // not initied
				{
					_direct3D = Direct3D.Direct3DCreate9(32);

					if (_direct3D == null)
					{
						res = false;
					}
					else
					{
						object temp;

						// The back buffer takes the current format of adapter 0's display mode.
						_direct3D.GetAdapterDisplayMode(0, out _displayMode);

						// The device is windowed and bound to the host control's window handle, so
						// _hostControl must already exist here.
						_presentParameters = new D3DPRESENT_PARAMETERS()
						{
							Windowed = true,
							SwapEffect = D3DSWAPEFFECT.Discard,
							BackBufferFormat = _displayMode.Format,
							hDeviceWindow = _hostControl.Handle
						};

						_direct3D.CreateDevice(0, D3DDEVTYPE.Hal, IntPtr.Zero, CreateFlags.SoftwareVertexProcessing, ref _presentParameters, out temp);
						// The device comes back as an object. The as-cast gives null if that
						// object is not an IDirect3DDevice9.
						_direct3DDevice = temp as IDirect3DDevice9;

						res = true;
					}
				}
				else
				{
					res = true;
				}
			}
			catch
			{
				res = false;
			}
			return res;
		}

		/// <summary>
		/// Apply OSD layers
		/// </summary>
		/// <param name="id">OSD layer identifier</param>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Apply(int id)
		{
			bool res = true;
			try
			{
				if (_hostControl == null)
				{
					return false;
				}

				// Rounds each size down to an even number and resizes the control to match. For
				// example, 641x481 becomes 640x480. The surface and the bitmap then share the
				// control's size.
				int width = (_hostControl.Width / 2) * 2;
				int height = (_hostControl.Height / 2) * 2;

				_hostControl.Width = width;
				_hostControl.Height = height;

				// An id outside the list throws, and the outer catch returns false.
				VFOSDLayer layer = _osdLayerList[id];

				// The surface is made once per layer, at the control's size on the first apply,
				// and reused after that. Later size changes do not rebuild it.
				if (layer.Surface == null)
				{
					object temp;

					_direct3DDevice.CreateOffscreenPlainSurface((uint)_hostControl.Width, (uint)_hostControl.Height, D3DFORMAT.A8R8G8B8, D3DPOOL.SystemMem, out temp, null);
					layer.Surface = temp as IDirect3DSurface9;
				}

				// A new full-size bitmap is made on each call. The layer bitmap is drawn into it
				// at Left/Top and scaled to Width/Height.
				Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
				Graphics g = Graphics.FromImage(bmp);

				g.DrawImage(layer.Bitmap, layer.Left, layer.Top, layer.Width, layer.Height);

				Direct3D.FillD3DSurfaceFromBitmap((IDirect3DSurface9)layer.Surface, ref bmp);

				// For EVR, fAlpha maps Transparency from 0..255 onto 0..1. For example, 128 gives
				// about 0.502 and 255 gives 1.0. The flags name EntireDDS and Alpha only.
				if (Video_Renderer == VFVideoRendererInternal.EVR)
				{
					MFVideoAlphaBitmap bitmap = new MFVideoAlphaBitmap();
					bitmap.GetBitmapFromDC = false;

					bitmap.surface = layer.Surface;
					bitmap.paras = new MFVideoAlphaBitmapParams();
					bitmap.paras.clrSrcKey = Color.White.ToArgb();
					bitmap.paras.fAlpha = (float)layer.Transparency / 255;
					// With EntireDDS the whole surface is the source. The normalized destination
					// 0..1 stretches it over the full video frame.
					bitmap.paras.rcSrc = (MFRect)new System.Drawing.Rectangle(0, 0, 0, 0);
					bitmap.paras.dwFilterMode = 1;
					bitmap.paras.nrcDest = new MFVideoNormalizedRect(0, 0, 1.0f, 1.0f);

					bitmap.paras.dwFlags = MFVideoAlphaBitmapFlags.EntireDDS | MFVideoAlphaBitmapFlags.Alpha;

					// Mixer failures are only logged, and res stays true.
					int hr = ((IMFVideoMixerBitmap)_mainscreen.dsMFMixerBitmap).SetAlphaBitmap(bitmap);

					if (hr != 0)
					{
						ClassLogger.Error(DsError.GetErrorText(hr));
					}
				}
				else if (Video_Renderer == VFVideoRendererInternal.VMR9)
				{
					// The VMR-9 path sets the same alpha and full-frame destination, using a
					// GreenYellow source key.
					Color colorey = Color.GreenYellow;
					VMR9AlphaBitmap lpBmpParms = new VMR9AlphaBitmap();
					
					lpBmpParms.dwFlags = VMR9AlphaBitmapFlags.EntireDDS;
					lpBmpParms.hdc = IntPtr.Zero;
					lpBmpParms.pDDS = (IDirect3DSurface9)layer.Surface;
					lpBmpParms.clrSrcKey =  colorey.ToArgb();
					lpBmpParms.fAlpha = (float)layer.Transparency / 255;
					lpBmpParms.rSrc = (DsRect)new System.Drawing.Rectangle(0, 0, 0, 0);
					lpBmpParms.rDest.left = 0;
					lpBmpParms.rDest.top = 0;
					lpBmpParms.rDest.right = 1.0f;
					lpBmpParms.rDest.bottom = 1.0f;

					// If the renderer lacks the VMR-9 mixer bitmap interface, this is logged and
					// nothing is set.
					IVMRMixerBitmap9 vmrMixerBitmap9 = _mainscreen.dsVideoRenderer as IVMRMixerBitmap9;
					if (vmrMixerBitmap9 == null)
					{
						ClassLogger.Error("VMR-9 mixer bitmap interface is not available");
					}
					else
					{
						int hr = vmrMixerBitmap9.SetAlphaBitmap(ref lpBmpParms);

						if (hr != 0)
						{
							ClassLogger.Error(DsError.GetErrorText(hr));
						}
					}
				}

				g.Dispose();
				bmp.Dispose();
			}
			catch
			{
				res = false;
			}
			return res;
		}

		/// <summary>
		/// Clear OSD layers
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void OSD_Layers_Clear()
		{
			// The list is emptied first, outside the try block, so every layer id is gone even if
			// the mixer calls fail.
			_osdLayerList.Clear();

			try
			{
				if (Video_Renderer == VFVideoRendererInternal.VMR9)
				{
					int hr;
					VMR9AlphaBitmap vmr9AlphaBitmap;
					IVMRMixerBitmap9 vmrMixerBitmap9;

					vmr9AlphaBitmap = new VMR9AlphaBitmap();
					// The Disable flag turns off the mixer's overlay. The other fields hold
					// neutral values.
					vmr9AlphaBitmap.dwFlags = VMR9AlphaBitmapFlags.Disable;
					vmr9AlphaBitmap.hdc = IntPtr.Zero;
					vmr9AlphaBitmap.pDDS = null;
					vmr9AlphaBitmap.clrSrcKey = Color.White.ToArgb();
					vmr9AlphaBitmap.fAlpha = 1.0f;
					vmr9AlphaBitmap.rSrc = (DsRect)new System.Drawing.Rectangle(0, 0, 0, 0);
					vmr9AlphaBitmap.rDest.left = 0;
					vmr9AlphaBitmap.rDest.top = 0;
					vmr9AlphaBitmap.rDest.right = 1.0f;
					vmr9AlphaBitmap.rDest.bottom = 1.0f;

					vmrMixerBitmap9 = _mainscreen.dsVideoRenderer as IVMRMixerBitmap9;

					if (vmrMixerBitmap9 == null)
					{
						ClassLogger.Error(Strings.NotSuppVMR9);
					}
					else
					{
						hr = vmrMixerBitmap9.SetAlphaBitmap(ref vmr9AlphaBitmap);

						if (hr != 0)
						{
							ClassLogger.Error(DsError.GetErrorText(hr));
						}
					}
				}
				else
				if (Video_Renderer == VFVideoRendererInternal.EVR)
				{
					// For EVR the overlay is cleared directly, and a nonzero result is only
					// logged.
					if (_mainscreen.dsMFMixerBitmap.ClearAlphaBitmap() != 0)
					{
						ClassLogger.Error("Clear alpha bitmap - failed");
					}
				}
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Appends a layer at the given position and size. Its id is the list count before the add;
		/// with two layers present, the new one gets id 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Create(int left, int top, int width, int height)
		{
			try
			{
				VFOSDLayer layer = new VFOSDLayer(width, height);

				layer.Left = left;
				layer.Top = top;
				layer.Width = width;
				layer.Height = height;

				_osdLayerList.Add(layer);
			}
			catch
			{
				return false;
			}
			return true;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Delete(int id)
		{
			try
			{
				// Removing an entry moves every later layer down one id. With three layers,
				// deleting 0 turns ids 1 and 2 into 0 and 1. An id outside the list makes the
				// outer catch return false.
				_osdLayerList.RemoveAt(id);
				int hr;
				var bitmap = new VMR9AlphaBitmap();
				try
				{
					// The whole mixer overlay is switched off, whichever layer was deleted. The
					// layers that remain show again only after another OSD_Layers_Apply.
					if (Video_Renderer == VFVideoRendererInternal.VMR9)
					{
						bitmap = new VMR9AlphaBitmap();
						bitmap.dwFlags = VMR9AlphaBitmapFlags.Disable;
						bitmap.hdc = IntPtr.Zero;
						bitmap.pDDS = null;
						bitmap.clrSrcKey = Color.White.ToArgb();
						bitmap.fAlpha = 1.0f;
						bitmap.rSrc = (DsRect)new System.Drawing.Rectangle(0, 0, 0, 0);
						bitmap.rDest.left = 0;
						bitmap.rDest.top = 0;
						bitmap.rDest.right = 1.0f;
						bitmap.rDest.bottom = 1.0f;

						IVMRMixerBitmap9 vmrMixerBitmap9 = _mainscreen.dsVideoRenderer as IVMRMixerBitmap9;
						if (vmrMixerBitmap9 != null)
						{
							hr = vmrMixerBitmap9.SetAlphaBitmap(ref bitmap);

							if (hr != 0)
							{
								ClassLogger.Error(DsError.GetErrorText(hr));
							}
						}
						else
						{
							ClassLogger.Error(Strings.NotSuppVMR9);
						}
					}
					else
					if (Video_Renderer == VFVideoRendererInternal.EVR)
					{
						// The EVR result is ignored. Any error in this block is swallowed, and the
						// method still returns true.
						_mainscreen.dsMFMixerBitmap.ClearAlphaBitmap();
					}
				}
				catch
				{
					// ignore
				}
			}
			catch
			{ 
				return false;
			}
			return true;
		}

		/// <summary>
		/// Draw image from file to OSD layer
		/// </summary>
		/// <param name="id">OSD layer identifier</param>
		/// <param name="filename">File name or URL</param>
		/// <param name="left">Left</param>
		/// <param name="top">Top</param>
		/// <param name="useColorKey">Use color key</param>
		/// <param name="colorKey">Color key color</param>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Draw_ImageFromFile(int id, string filename, int left, int top, bool useColorKey, Color colorKey)
		{
			// Zero sizes ask for the whole image at its own size, placed at left/top.
			return DrawImageFromFile(id, filename, 0, 0, 0, 0, left, top, 0, 0, useColorKey, colorKey);
		}

		/// <summary>
		/// Draw image from file to OSD layer
		/// </summary>
		/// <param name="id">OSD layer identifier</param>
		/// <param name="filename">File name or URL</param>
		/// <param name="srcLeft">Source left</param>
		/// <param name="srcTop">Source top</param>
		/// <param name="srcWidth">Source width (0 - auto)</param>
		/// <param name="srcHeight">Source height (0 - auto)</param>
		/// <param name="destLeft">Destination left</param>
		/// <param name="destTop">Destination top</param>
		/// <param name="destWidth">Destination width (0 - auto)</param>
		/// <param name="destHeight">Destination height (0 - auto)</param>
		/// <param name="useColorKey">Use color key</param>
		/// <param name="colorKey">Color key color</param>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Draw_ImageFromFileEx(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, Color colorKey)
		{
			return DrawImageFromFile(id, filename, srcLeft, srcTop, srcWidth, srcHeight, destLeft, destTop, destWidth, destHeight, useColorKey, colorKey);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool DrawImageFromFile(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, Color colorKey)
		{
			try
			{
				// Only draws through the layer's Graphics. Nothing is sent to the renderer until
				// OSD_Layers_Apply. A bad id or unreadable file returns false.
				VFOSDLayer layer = _osdLayerList[id];

				Bitmap LogoBitmap = new Bitmap(filename);
				System.Drawing.Rectangle destRect = new System.Drawing.Rectangle();
                destRect.X = destLeft;
				destRect.Y = destTop;

				// Only destWidth picks the branch. A destWidth of 0 uses the image's own size and
				// ignores destHeight. A destWidth of 100 with destHeight 0 gives a rectangle 0
				// high.
				if (destWidth == 0)
				{
					destRect.Width = LogoBitmap.Width;
					destRect.Height = LogoBitmap.Height;
				}
				else
				{
					destRect.Width = destWidth;
					destRect.Height = destHeight;
				}

				ImageAttributes LogoImgAtbts = null;
				if (useColorKey)
				{
					LogoImgAtbts = new ImageAttributes();
					// Low and high keys are the same, so only pixels of exactly colorKey become
					// transparent.
					LogoImgAtbts.SetColorKey(colorKey, colorKey, ColorAdjustType.Bitmap);
				}
				else
				{
					LogoImgAtbts = null;
				}

				// Only srcWidth picks the branch. When it is 0, the whole image is the source and
				// srcLeft, srcTop and srcHeight are ignored.
				if (srcWidth == 0)
				{
					layer.Graphics.DrawImage(LogoBitmap, destRect, 0, 0, LogoBitmap.Width, LogoBitmap.Height, GraphicsUnit.Pixel, LogoImgAtbts);
				}
				else
				{
					layer.Graphics.DrawImage(LogoBitmap, destRect, srcLeft, srcTop, srcWidth, srcHeight, GraphicsUnit.Pixel, LogoImgAtbts);
				}
				
				LogoBitmap.Dispose();
				if (LogoImgAtbts != null)
				{
					LogoImgAtbts.Dispose();
				}
			}
			catch
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Draw text to OSD layer
		/// </summary>
		/// <param name="id">OSD layer identifier</param>
		/// <param name="left">Left</param>
		/// <param name="top">Top</param>
		/// <param name="text">Text</param>
		/// <param name="font">Font</param>
		/// <param name="color">Font color</param>
		/// <returns>True if success</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool OSD_Layers_Draw_Text(int id, int left, int top, string text, Font font, Color color)
		{
			try
			{
				VFOSDLayer layer = _osdLayerList[id];

				// Coordinates are in the layer's own pixels. The brush is made and disposed per
				// call, while the font stays the caller's to dispose.
				PointF pnt = new PointF(left, top);
				SolidBrush brush = new SolidBrush(color);
				layer.Graphics.DrawString(text, font, brush, pnt);
				brush.Dispose();
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
