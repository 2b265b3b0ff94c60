/*
 * Lets callers put overlay layers on top of the playing video. Each layer in FOSDLayers is a
 * VFOSDLayer with its own bitmap, and the draw methods paint images or text into that bitmap
 * through the layer's Graphics. OSD_Layers_Apply places one layer's bitmap on a host-sized canvas,
 * copies it into a Direct3D system-memory surface, and hands that surface to the VMR-9 or EVR
 * mixer as an alpha bitmap. OSD_Init must succeed first, because Apply creates surfaces with the
 * device it builds. Clear and Delete switch the mixer's alpha bitmap off, and the remaining
 * properties just store playback and audio settings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.DirectX;
using MediaFoundation.EVR;
using MediaFoundation.Misc;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using NLog;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Builds the Direct3D 9 object and a windowed HAL device tied to the host window handle;
        /// in this file the device serves only to create per-layer offscreen surfaces. A null
        /// Direct3D object or any exception returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Init()
        {
            try
            {
                this.FDirect3D9 =
                    (IDirect3D9)Direct3D.Direct3DCreate9(32);
                // CreateDevice hands back the device as a plain object, and the "as" cast below
                // leaves FDirect3DDevice null if it is not an IDirect3DDevice9.
                object num;
                if (this.FDirect3D9 == null)
                {
                    return false;
                }
                // The back buffer format is copied from adapter 0's current display mode, so the
                // windowed device matches the desktop format.
                this.FDirect3DDisplayMode = new D3DDISPLAYMODE();
                this.FDirect3D9.GetAdapterDisplayMode(0, out this.FDirect3DDisplayMode);
                this.FDirect3DPresentParameters = new D3DPRESENT_PARAMETERS
                {
                    Windowed = true,
                    SwapEffect = D3DSWAPEFFECT.DISCARD,
                    BackBufferFormat = this.FDirect3DDisplayMode.Format,
                    hDeviceWindow = this.FHost.Handle
                };
                this.FDirect3D9.CreateDevice(0, D3DDEVTYPE.HAL, System.IntPtr.Zero,
                    CreateFlags.SOFTWARE_VERTEXPROCESSING, ref this.FDirect3DPresentParameters,
                    out num);
                this.FDirect3DDevice = num as IDirect3DDevice9;

                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Pushes a single layer to the active renderer's mixer, and the mixer shows only the
        /// bitmap passed by the latest call. An id outside FOSDLayers, or a missing device when the
        /// surface must be created, throws and is reported as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Apply(int id)
        {
            try
            {
                VFOSDLayer layer = this.FOSDLayers[id];
                object obj2;

                // The surface is created once per layer at the host's size at that moment, then
                // reused on every later Apply for the same layer.
                if (layer.Surface == null)
                {
                    this.FDirect3DDevice.CreateOffscreenPlainSurface((uint)this.FHost.Width, (uint)this.FHost.Height,
                        D3DFORMAT.A8R8G8B8, D3DPOOL.SYSTEMMEM, out obj2, null);
                    layer.Surface = obj2 as IDirect3DSurface9;
                }

                // Integer halving then doubling rounds each dimension down to an even number, e.g.
                // a 641-pixel-wide host gives 640 and 640 stays 640.
                var newWidth = (FHost.Width / 2) * 2;
                var newHeight = (FHost.Height / 2) * 2;
                Bitmap bitmap = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
                Graphics gr = Graphics.FromImage(bitmap);
                // The layer bitmap is scaled into its Left/Top/Width/Height rectangle on an
                // otherwise transparent canvas, so the layer's position is baked into the pixels
                // sent to the mixer.
                gr.DrawImage(layer.Bitmap, layer.Left, layer.Top, layer.Width, layer.Height);
                Direct3D.FillD3DSurfaceFromBitmap((IDirect3DSurface9)layer.Surface, ref bitmap);

                VMR9AlphaBitmap dwBitmap = new VMR9AlphaBitmap();
                // Only the VMR9 and EVR renderers get a mixer call; for any other renderer the
                // canvas is built but nothing is shown, and the method still returns true.
                if (this.Video_Renderer == VFVideoRenderer.VMR9)
                {
                    dwBitmap.dwFlags = VMR9AlphaBitmapFlags.EntireDDS;
                    dwBitmap.hdc = IntPtr.Zero;
                    dwBitmap.pDDS = (IDirect3DSurface9)layer.Surface;
                    dwBitmap.clrSrcKey = Color.White.ToArgb();
                    // Transparency 0..255 becomes a 0..1 alpha, e.g. 128 gives about 0.502 and 255
                    // gives 1.0, so larger values are more opaque.
                    dwBitmap.fAlpha = layer.Transparency / 255f;
                    // The empty source rectangle goes with the EntireDDS flag, and the normalized
                    // destination 0..1 on both axes stretches the surface over the whole video
                    // area.
                    dwBitmap.rSrc = new DsRect(new Rectangle(0, 0, 0, 0));
                    dwBitmap.rDest.left = 0f;
                    dwBitmap.rDest.top = 0f;
                    dwBitmap.rDest.right = 1f;
                    dwBitmap.rDest.bottom = 1f;

                    IVMRMixerBitmap9 ivmrMixerBitmap;

                    ivmrMixerBitmap = dsMainScreen.dsPlayerVMRMixerBitmap9;
                    if (ivmrMixerBitmap == null)
                    {
                        Logger.Error(Resources.Resources.OSD__IVMRMixerBitmap9_is_null);
                    }
                    else
                    {
                        // A nonzero HRESULT is only logged; the method still returns true.
                        int result = ivmrMixerBitmap.SetAlphaBitmap(ref dwBitmap);

                        if (result != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_OSD_alpha_bitmap__VMR_9);
                        }
                    }
                }
                else if (this.Video_Renderer == VFVideoRenderer.EVR)
                {
                    // Mirrors the VMR-9 parameters for EVR. The Alpha flag makes fAlpha take
                    // effect, and the full normalized rectangle again covers the whole frame.
                    MFVideoAlphaBitmap alpha = new MFVideoAlphaBitmap();
                    alpha.GetBitmapFromDC = false;
                    alpha.surface = layer.Surface;
                    alpha.paras = new MFVideoAlphaBitmapParams();
                    alpha.paras.clrSrcKey = Color.White.ToArgb();
                    alpha.paras.fAlpha = layer.Transparency / 255f;
                    alpha.paras.rcSrc = new Rectangle(0, 0, 0, 0);
                    alpha.paras.dwFilterMode = 1;
                    alpha.paras.nrcDest = new MFVideoNormalizedRect(0, 0, 1, 1);
                    alpha.paras.dwFlags = MFVideoAlphaBitmapFlags.EntireDDS | MFVideoAlphaBitmapFlags.Alpha;

                    // Unlike the VMR-9 branch, there is no explicit null check here, so a missing
                    // mixer interface throws and the catch returns false.
                    int hres = this.dsMainScreen.dsMFMixerBitmap.SetAlphaBitmap(alpha);
                    if (hres != 0)
                    {
                        Logger.Error(Resources.Resources.Unable_to_set_OSD_alpha_bitmap__EVR);
                    }
                }

                gr.Dispose();
                bitmap.Dispose();
            }
            catch
            {
                return false;
            }


            return true;
        }


        /// <summary>
        /// Hides the overlay in the mixer while holding a lock on FOSDLayers. The layers themselves
        /// stay in the list, so a later Apply can show one again. Any exception is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OSD_Layers_Clear()
        {

            lock (this.FOSDLayers)
            {
                try
                {

                    if (this.Video_Renderer == VFVideoRenderer.VMR9)
                    {
                        VMR9AlphaBitmap alpha = new VMR9AlphaBitmap();
                        // The Disable flag tells VMR-9 to stop blending. The other fields are
                        // filled with neutral values (no surface, full-frame rectangle, alpha 1)
                        // so the structure is complete.
                        alpha.dwFlags = VMR9AlphaBitmapFlags.Disable;
                        alpha.hdc = IntPtr.Zero;
                        alpha.pDDS = null;
                        alpha.clrSrcKey = Color.FromArgb(0, 255, 255, 255).ToArgb();
                        alpha.rSrc = new Rectangle(0, 0, 0, 0);
                        alpha.rDest.left = 0f;
                        alpha.rDest.top = 0f;
                        alpha.rDest.right = 1f;
                        alpha.rDest.bottom = 1f;
                        alpha.fAlpha = 1.0f;

                        VMR9AlphaBitmap dwBitmap = alpha;

                        IVMRMixerBitmap9 ivmrMixerBitmap = dsMainScreen.dsPlayerVMRMixerBitmap9;
                        if (ivmrMixerBitmap == null)
                        {
                            Logger.Error(Resources.Resources.OSD__IVMRMixerBitmap9_is_null);
                            // Returning inside the lock block still releases the lock when the
                            // block exits.
                            return;
                        }
                        
                        int ret = ivmrMixerBitmap.SetAlphaBitmap(ref dwBitmap);
                        if (ret != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_OSD_alpha_bitmap__VMR_9);
                        }
                    }
                    else if (this.Video_Renderer == VFVideoRenderer.EVR)
                    {
                        int hres = this.dsMainScreen.dsMFMixerBitmap.ClearAlphaBitmap();
                        if (hres != 0)
                        {
                            Logger.Error(Resources.Resources.Unable_to_set_OSD_alpha_bitmap__EVR);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Appends a new layer whose id is its index in FOSDLayers. Because Delete uses RemoveAt,
        /// the ids of all later layers shift down by one after a deletion. Left/Top/Width/Height
        /// are where Apply will later place the layer's bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Create(int left, int top, int width, int height)
        {
            try
            {
                VFOSDLayer osdLayer = new VFOSDLayer(width, height);

                osdLayer.Left = left;
                osdLayer.Top = top;
                osdLayer.Width = width;
                osdLayer.Height = height;
                
                FOSDLayers.Add(osdLayer);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the layer at id and then turns off the mixer's alpha bitmap whether or not other
        /// layers remain, so a surviving layer is only seen again after another Apply. A bad id
        /// makes RemoveAt throw and returns false. Mixer errors are swallowed by the inner try and
        /// still return true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Delete(int id)
        {
            VMR9AlphaBitmap bitmap;

            try
            {
                this.FOSDLayers.RemoveAt(id);

                try
                {
                    if (this.Video_Renderer == VFVideoRenderer.VMR9)
                    {
                        bitmap = new VMR9AlphaBitmap();
                        bitmap.dwFlags = VMR9AlphaBitmapFlags.Disable;
                        bitmap.hdc = IntPtr.Zero;
                        bitmap.pDDS = null;
                        bitmap.clrSrcKey = Color.White.ToArgb();
                        bitmap.rSrc = new Rectangle(0, 0, 0, 0);
                        bitmap.rDest.left = 0f;
                        bitmap.rDest.top = 0f;
                        bitmap.rDest.right = 1f;
                        bitmap.rDest.bottom = 1f;
                        bitmap.fAlpha = 1f;

                        IVMRMixerBitmap9 ivmrMixerBitmap = dsMainScreen.dsPlayerVMRMixerBitmap9;
                        if (ivmrMixerBitmap == null)
                        {
                            Logger.Error(Resources.Resources.OSD__IVMRMixerBitmap9_is_null);
                        }
                        else
                        {
                            int ret = ivmrMixerBitmap.SetAlphaBitmap(ref bitmap);
                            if (ret != 0)
                            {
                                Logger.Error(Resources.Resources.Unable_to_set_OSD_alpha_bitmap__VMR_9);
                            }
                        }
                    }
                    else if (this.Video_Renderer == VFVideoRenderer.EVR)
                    {
                        // The EVR result is not checked here, unlike in OSD_Layers_Clear.
                        dsMainScreen.dsMFMixerBitmap.ClearAlphaBitmap();
                    }
                }
                catch { }
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Passes zeros for the source rectangle and the destination size, which the main routine
        /// treats as "whole image at its natural size" placed at left/top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Draw_ImageFromFile(int id, string filename, int left, int top, bool useColorKey, System.Drawing.Color colorKey)
        {
            return OSD_Layers_Draw_ImageFromFileMain(id, filename, 0, 0, 0, 0, left, top, 0, 0, useColorKey, colorKey);
        }

        /// <summary>
        /// The source rectangle applies only when srcWidth is nonzero, and the destination size
        /// applies only when destWidth is nonzero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Draw_ImageFromFileEx(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, System.Drawing.Color colorKey)
        {
            return OSD_Layers_Draw_ImageFromFileMain(id, filename, srcLeft, srcTop, srcWidth, srcHeight, destLeft, destTop, destWidth, destHeight, useColorKey, colorKey);
        }

        /// <summary>
        /// Paints an image file into the layer's bitmap. It appears on screen only after
        /// OSD_Layers_Apply. A missing file or a bad id throws and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OSD_Layers_Draw_ImageFromFileMain(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, System.Drawing.Color colorKey)
        {
            Rectangle rect = new Rectangle();

            try
            {
                VFOSDLayer layer = FOSDLayers[id];
                Bitmap bitmap = new Bitmap(filename);
                ImageAttributes imageAttr = null;
                // Only destWidth decides the size, so destHeight is ignored when destWidth is 0.
                // For example, a 200x100 file with destLeft 10, destTop 20 and destWidth 0 gives
                // the rectangle (10,20,200,100).
                if (destWidth == 0)
                {
                    rect.X = destLeft;
                    rect.Y = destTop;
                    rect.Width = bitmap.Width;
                    rect.Height = bitmap.Height;
                }
                else
                {
                    rect.X = destLeft;
                    rect.Y = destTop;
                    rect.Width = destWidth;
                    rect.Height = destHeight;
                }

                if (useColorKey)
                {
                    imageAttr = new ImageAttributes();
                    // Giving the same color as both the low and high key makes exactly that color
                    // fully transparent when drawn.
                    imageAttr.SetColorKey(colorKey, colorKey, ColorAdjustType.Bitmap);
                }
                // Only srcWidth is tested, so a nonzero srcWidth with srcHeight 0 takes this
                // branch with a zero-height source.
                if (srcWidth != 0)
                {
                    layer.Graphics.DrawImage(bitmap, rect, srcLeft, srcTop, srcWidth, srcHeight, GraphicsUnit.Pixel, imageAttr);
                }
                else
                {
                    layer.Graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imageAttr);
                }
                bitmap.Dispose();

                if (imageAttr != null)
                {
                    imageAttr.Dispose();
                }

            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes text into the layer's bitmap at left/top in layer coordinates with a temporary
        /// brush. As with images, nothing changes on screen until OSD_Layers_Apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Draw_Text(int id, int left, int top, string text, System.Drawing.Font font, System.Drawing.Color color)
        {
            PointF destPoint;
            SolidBrush brush;
            try
            {
                var layer = FOSDLayers[id];

                brush = new SolidBrush(color);
                destPoint = new PointF(left, top);

                layer.Graphics.DrawString(text, font, brush, destPoint);

                brush.Dispose();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the layer's own Bitmap instance, since the cast is a reference cast, so drawing
        /// on it changes the layer directly. A bad id leaves bitmap null and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_GetBitmap(int id, out System.Drawing.Bitmap bitmap)
        {
            bitmap = null;

            try
            {
                VFOSDLayer osdlayer = FOSDLayers[id];

                bitmap = (Bitmap)osdlayer.Bitmap;
            }
            catch
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Stores the alpha that Apply turns into value/255, with 255 fully opaque and 0 invisible.
        /// The new value takes effect at the next OSD_Layers_Apply for this layer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_SetTransparency(int id, byte value)
        {
            try
            {
                VFOSDLayer osdlayer = FOSDLayers[id];
                if (value < 0)
                    osdlayer.Transparency = 0;
                else if (value > 255)
                    osdlayer.Transparency = 255;
                else
                    osdlayer.Transparency = value;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loop playback
        /// </summary>
        public bool Loop
        {
            // The setter only stores the flag in FLoop.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FLoop; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FLoop = value; }
        }

        /// <summary>
        /// Screen aspect ratio information
        /// </summary>
        public bool Screen_Aspect_Ratio_Override
        {
            // Screen_Aspect_Ratio_X and Screen_Aspect_Ratio_Y are stored separately and not
            // checked against each other here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FScreenAspectRatioOverride; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FScreenAspectRatioOverride = value; }
        }
        /// <summary>
        /// Screen aspect ratio information x
        /// </summary>
        public int Screen_Aspect_Ratio_X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FScreenAspectRatioX; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FScreenAspectRatioX = value; }
        }
        /// <summary>
        /// Screen aspect ratio information y
        /// </summary>
        public int Screen_Aspect_Ratio_Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FScreenAspectRatioY; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FScreenAspectRatioY = value; }
        }
        
        /// <summary>
        /// Stores the device name as given, with no validation in this accessor.
        /// </summary>
        public string Audio_Output_Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FAudioOutputDevice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FAudioOutputDevice = value; }
        }

        /// <summary>
        /// Activate (and deactive) audio stream
        /// </summary>
        public bool Audio_Play
        {
            // Like the other accessors in this file, this one only reads or writes its backing
            // field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return FAudioPlay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { FAudioPlay = value; }
        }
    }
}
