/*
 * Manages on-screen-display layers for the capture preview. Each layer is an off-screen image with
 * a position, size and transparency, kept in osdLayers and addressed by its index. Create appends
 * a layer, the draw methods paint an image file or text onto the layer's Graphics, and GetBitmap
 * returns a copy of what was drawn. Clear and Delete change the list and then reset the renderer's
 * overlay bitmap, through IVMRMixerBitmap9 for VMR9 or dsMFMixerBitmap for EVR. The bool-returning
 * methods report failure by returning false rather than throwing.
 */
namespace VisioForge.Controls.VideoCapture
{
    #region Using Directives

    using DirectShowLib;

    using NLog;

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using System.Drawing.Imaging;

    #endregion

    public sealed partial class VideoCaptureSlave
    {
        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_Clear/*'  />
        public void OSD_Layers_Clear()
        {
            int hr;

            // The list is emptied before the renderer is touched, so the layers are gone even when
            // the renderer calls below fail or return early.
            this.osdLayers.Clear();

            try
            {
                // Only the VMR9 and EVR renderers have an overlay to reset; with any other
                // renderer only the list is cleared.
                if (this.Video_Renderer == VFVideoRendererInternal.VMR9)
                {
                    VMR9AlphaBitmap bmp = new VMR9AlphaBitmap();
                    // The Disable flag makes SetAlphaBitmap switch the mixer bitmap off. The other
                    // fields get neutral values, and rDest spans the full frame in 0..1 normalized
                    // coordinates.
                    bmp.dwFlags = VMR9AlphaBitmapFlags.Disable;
                    bmp.hdc = IntPtr.Zero;
                    bmp.pDDS = null;
                    bmp.clrSrcKey = Color.White.ToArgb();
                    bmp.fAlpha = 1.0f;
                    bmp.rSrc = new Rectangle(0, 0, 0, 0);
                    bmp.rDest.left = 0.0f;
                    bmp.rDest.top = 0f;
                    bmp.rDest.right = 1.0f;
                    bmp.rDest.bottom = 1.0f;
                    VMR9AlphaBitmap tmpBmp = bmp;
                    // The as-cast gives null when the renderer filter lacks the mixer-bitmap
                    // interface; that case is logged and ends the method.
                    IVMRMixerBitmap9 mixerBmp = this.dsMainScreen.dsVideoRenderer as IVMRMixerBitmap9;

                    if (mixerBmp == null)
                    {
                        Logger.Error(ResourceStrings.Messages.MixerBitmapNotAvailable());
                        return;
                    }

                    // A nonzero HRESULT is only logged, and the method still returns normally.
                    hr = mixerBmp.SetAlphaBitmap(ref tmpBmp);
                    if (hr != 0)
                    {
                        Logger.Error(ResourceStrings.Messages.SetAlphaBitmapFailed());
                    }
                }
                else if (this.Video_Renderer == VFVideoRendererInternal.EVR)
                {
                    // EVR uses a separate mixer-bitmap object that clears its overlay in one call.
                    hr = this.dsMainScreen.dsMFMixerBitmap.ClearAlphaBitmap();
                    if (hr != 0)
                    {
                        Logger.Error(ClearAlphaBitmapFailedMessage());
                    }
                }
            }
            catch
            {
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_Create/*'  />
        public bool OSD_Layers_Create(int left, int top, int width, int height)
        {
            try
            {
                // The constructor takes the size for the drawing surface, and the position and
                // size are then stored on the layer too. The new layer's id is its index in
                // osdLayers, so the first layer created is 0.
                VFOSDLayer osd = new VFOSDLayer(width, height);
                osd.Height = height;
                osd.Left = left;
                osd.Top = top;
                osd.Width = width;

                this.osdLayers.Add(osd);

                return true;
            }
            catch
            {
                // Any exception from the layer constructor happens before Add, so the list is
                // unchanged when false is returned.
                return false;
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_Delete/*'  />
        public bool OSD_Layers_Delete(int id)
        {
            try
            {
                // Removing by index shifts each later layer down by one, so ids held for those
                // layers change after a delete.
                this.osdLayers.RemoveAt(id);

                // force redraw of overlays
                try
                {
                    // Renderer errors in this block are caught on their own. Once the layer is
                    // removed, the method returns true even if the overlay reset fails.
                    if (this.Video_Renderer == VFVideoRendererInternal.VMR9)
                    {
                        VMR9AlphaBitmap bmp = new VMR9AlphaBitmap();
                        bmp.dwFlags = VMR9AlphaBitmapFlags.Disable;
                        bmp.hdc = IntPtr.Zero;
                        bmp.pDDS = null;
                        bmp.clrSrcKey = Color.White.ToArgb();
                        bmp.fAlpha = 1.0f;
                        bmp.rSrc = new Rectangle(0, 0, 0, 0);
                        bmp.rDest.left = 0.0f;
                        bmp.rDest.top = 0f;
                        bmp.rDest.right = 1.0f;
                        bmp.rDest.bottom = 1.0f;
                        VMR9AlphaBitmap tmpBmp = bmp;
                        IVMRMixerBitmap9 mixerBmp = this.dsMainScreen.dsVideoRenderer as IVMRMixerBitmap9;

                        if (mixerBmp != null)
                        {
                            var hr = mixerBmp.SetAlphaBitmap(ref tmpBmp);
                            if (hr != 0)
                            {
                                Logger.Error(ResourceStrings.Messages.SetAlphaBitmapFailed());
                            }
                        }
                        else
                        {
                            Logger.Error(MixerBitmapNotFoundMessage());
                        }
                    }
                    else if (this.Video_Renderer == VFVideoRendererInternal.EVR)
                    {
                        this.dsMainScreen.dsMFMixerBitmap.ClearAlphaBitmap();
                    }
                }
                catch
                {
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/M:OSD_Layers_Draw_ImageFromFile_1/*'  />
        public bool OSD_Layers_Draw_ImageFromFile(int id, string filename, int left, int top, bool useColorKey, Color colorKey)
        {
            // Zero source and destination sizes select the whole image, drawn at its own size at
            // left, top.
            return OSD_Layers_Draw_ImageFromFile_Internal(id, filename, 0, 0, 0, 0, left, top, 0, 0, useColorKey, colorKey);
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/M:OSD_Layers_Draw_ImageFromFile_2/*'  />
        public bool OSD_Layers_Draw_ImageFromFileEx(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, Color colorKey)
        {
            return OSD_Layers_Draw_ImageFromFile_Internal(id, filename, srcLeft, srcTop, srcWidth, srcHeight, destLeft, destTop, destWidth, destHeight, useColorKey, colorKey);
        }

        private bool OSD_Layers_Draw_ImageFromFile_Internal(int id, string filename, int srcLeft, int srcTop, int srcWidth, int srcHeight, int destLeft, int destTop, int destWidth, int destHeight, bool useColorKey, Color colorKey)
        {
            Rectangle destRect = new Rectangle();

            try
            {
                // The file is loaded outside the inner try, so a missing or unreadable file falls
                // to the outer catch and returns false.
                Bitmap bitmap = new Bitmap(filename);
                ImageAttributes imageAttr = new ImageAttributes();

                try
                {
                    VFOSDLayer osd = this.osdLayers[id];

                    if (useColorKey == true)
                    {
                        // Equal low and high keys make exactly that one colour transparent when
                        // the bitmap is drawn.
                        imageAttr.SetColorKey(colorKey, colorKey, ColorAdjustType.Bitmap);
                    }
                    else
                    {
                        // A null ImageAttributes makes DrawImage draw the pixels unchanged. It
                        // also tells the cleanup below that there is nothing left to dispose.
                        imageAttr.Dispose();
                        imageAttr = null;
                    }

                    // A destination width of zero means drawing at the image's own size. A 200x50
                    // file with destLeft 10 and destTop 20 gives the rectangle (10, 20, 200, 50).
                    // Only destWidth is tested, not destHeight.
                    if (destWidth == 0)
                    {
                        destRect.X = destLeft;
                        destRect.Width = bitmap.Width;
                        destRect.Y = destTop;
                        destRect.Height = bitmap.Height;
                    }
                    else
                    {
                        destRect.X = destLeft;
                        destRect.Y = destTop;
                        destRect.Width = destWidth;
                        destRect.Height = destHeight;
                    }

                    // A zero srcWidth likewise takes the whole bitmap as the source. Otherwise the
                    // given source rectangle is scaled into destRect.
                    if (srcWidth == 0)
                    {
                        osd.Graphics.DrawImage(bitmap, destRect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imageAttr);
                    }
                    else
                    {
                        osd.Graphics.DrawImage(bitmap, destRect, srcLeft, srcTop, srcWidth, srcHeight, GraphicsUnit.Pixel, imageAttr);
                    }
                }
                catch
                {
                }

                // Cleanup runs after the inner catch, so the bitmap and attributes are released
                // whether or not drawing succeeded.
                bitmap.Dispose();

                if (imageAttr != null)
                {
                    imageAttr.Dispose();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_Draw_Text/*'  />
        public bool OSD_Layers_Draw_Text(int id, int left, int top, string text, Font font, Color color)
        {
            PointF point;
            SolidBrush brush;

            try
            {
                VFOSDLayer osd = this.osdLayers[id];
                point = new PointF(left, top);

                brush = new SolidBrush(color);
                // Text is drawn onto the layer's own surface at (left, top); nothing is sent to
                // the renderer here.
                osd.Graphics.DrawString(text, font, brush, point);
                brush.Dispose();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_GetBitmap/*'  />        
        public bool OSD_Layers_GetBitmap(int id, out Bitmap bitmap)
        {
            // bitmap is set to null first so it has a defined value when the method returns false.
            bitmap = null;

            try
            {
                VFOSDLayer osd = this.osdLayers[id];
                // Clone gives the caller a separate bitmap, so later drawing on the layer does not
                // change it. The caller owns the copy and disposes it.
                bitmap = (Bitmap)osd.Image.Clone();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <include file='VideoCaptureSlave.xml' path='VideoCaptureSlave/OSD_Layers_SetTransparency/*'  />
        public bool OSD_Layers_SetTransparency(int id, byte value)
        {
            try
            {
                // The layer is fetched first, so an out-of-range id goes to the catch before
                // anything is changed.
                VFOSDLayer osd = this.osdLayers[id];

                if (value > 255)
                {
                    value = 255;
                }

                // The byte value is stored on the layer as given, over the 0 to 255 range a byte
                // allows.
                osd.Transparency = value;

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
