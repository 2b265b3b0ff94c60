/*
 * Static GDI+ and WinForms drawing helpers: edge shadows and borders, brush and pen factories,
 * colour averaging, pixel-level image recolouring and smoothing, opacity changes, base64 round
 * trips, resizing to fit, and rounded-rectangle paths. The methods share no state and can be
 * called in any order. Smoothen and the single-colour ImageReplaceColor both use ColorIsBlack to
 * test pixels, and Smoothen also uses AddColor to pick its fill colour. Brushes, pens, images and
 * paths that these methods return are new objects, and the caller must dispose them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Guna.UI.Lib
{
    // Provides a collection of graphics methods.
    public class GraphicsHelper
    {
        // Draws drop shadow on the specified side of the control.
        public static void DrawLineShadow(Graphics graphics, Rectangle bounds, Color _ShadowColor, int _ShadowDepth, int _ShadowSize, WinForms.VerHorAlign _ShadowAlign)
        {
            // Only an unset default Color is replaced with dark gray, so an explicit colour such
            // as black is kept. _ShadowDepth becomes the alpha of the gradient's dark end in every
            // case, so it must lie in 0–255 or Color.FromArgb throws.
            if(_ShadowColor.Equals(new Color()))
            {
                _ShadowColor = Color.DarkGray;
            }
            // Each case builds a strip _ShadowSize thick just inside one edge of bounds. It fills
            // the strip with a gradient whose shadow-coloured end lies on that edge and whose
            // white end faces inward. An alignment matching no case draws nothing.
            switch(_ShadowAlign)
            {
                case WinForms.VerHorAlign.HoriziontalTop:
                {
                    Rectangle shadow = new Rectangle();

                    // The shadow properties.
                    shadow.X = bounds.X;
                    shadow.Y = bounds.Y;
                    shadow.Width = bounds.Width;
                    shadow.Height = _ShadowSize;

                    // Vertical mode runs from the rectangle's top to its bottom, so the dark end
                    // sits on the top edge.
                    LinearGradientBrush lgb = new LinearGradientBrush(shadow, Color.FromArgb(_ShadowDepth, _ShadowColor), Color.White, LinearGradientMode.Vertical);

                    // Draw.
                    using(lgb)
                    {
                        graphics.FillRectangle(lgb, shadow);
                    }
                    break;
                }

                case WinForms.VerHorAlign.HorizontalBottom:
                {
                    Rectangle shadow = new Rectangle();

                    // The shadow properties.
                    shadow.X = bounds.X;
                    // Example: bounds Y 10, Height 100 and size 5 give Y 105, so the strip covers
                    // rows 105–109, the last five rows of bounds.
                    int d = bounds.Y + (bounds.Height - _ShadowSize);
                    shadow.Y = d;
                    shadow.Width = bounds.Width;
                    shadow.Height = _ShadowSize;

                    // The colours are swapped compared with the top case, so the dark end lands on
                    // the bottom edge.
                    LinearGradientBrush lgb = new LinearGradientBrush(shadow, Color.White, Color.FromArgb(_ShadowDepth, _ShadowColor), LinearGradientMode.Vertical);

                    // Draw.
                    using(lgb)
                    {
                        graphics.FillRectangle(lgb, shadow);
                    }
                    break;
                }

                case WinForms.VerHorAlign.VerticalLeft:
                {
                    Rectangle shadow = new Rectangle();

                    // The shadow properties.
                    shadow.X = bounds.X;
                    shadow.Y = bounds.Y;
                    shadow.Width = _ShadowSize;
                    shadow.Height = bounds.Height;

                    // Horizontal mode runs from left to right, so the dark end sits on the left
                    // edge.
                    LinearGradientBrush lgb = new LinearGradientBrush(shadow, Color.FromArgb(_ShadowDepth, _ShadowColor), Color.White, LinearGradientMode.Horizontal);

                    // Draw.
                    using(lgb)
                    {
                        graphics.FillRectangle(lgb, shadow);
                    }
                    break;
                }

                case WinForms.VerHorAlign.VerticalRight:
                {
                    Rectangle shadow = new Rectangle();

                    // The shadow properties.
                    int d = bounds.X + (bounds.Width - _ShadowSize);
                    // Example: bounds X 0, Width 50 and size 4 give X 46, so the strip covers
                    // columns 46–49. White comes first, so the dark end is on the right edge.
                    shadow.X = d;
                    shadow.Y = bounds.Y;
                    shadow.Width = _ShadowSize;
                    shadow.Height = bounds.Height;

                    LinearGradientBrush lgb = new LinearGradientBrush(shadow, Color.White, Color.FromArgb(_ShadowDepth, _ShadowColor), LinearGradientMode.Horizontal);

                    // Draw.
                    using(lgb)
                    {
                        graphics.FillRectangle(lgb, shadow);
                    }
                    break;
                }
            }
        }

        // Draws a solid colored border.
        public static void DrawBorder(Graphics graphics, Rectangle bounds, Color color, ButtonBorderStyle style)
        {
            // Draw border.
            ControlPaint.DrawBorder(graphics, bounds, color, style);
        }

        // Draws a custom colored border.
        public static void DrawBorder(Graphics graphics, Rectangle bounds, Color color, int width, DashStyle style)
        {
            Pen pen;
            int penWidth;
            // DrawRectangle centres the pen on the outline, so roughly half the stroke falls
            // outside the rectangle. Doubling the width leaves about width pixels inside bounds.
            // The checked multiply throws OverflowException for widths whose double exceeds int
            // range.
            penWidth = checked(width * 2);
            pen = new Pen(color, penWidth);

            // Set dash style.
            pen.DashStyle = style;

            graphics.DrawRectangle(pen, new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }

        // Creates a dither brush.
        public static Brush CreateDitherBrush(Color color1, Color color2)
        {
            // The 2×2 pixels form a checkerboard: (0,0) and (1,1) get color1, and the other
            // diagonal gets color2. The TextureBrush tiles that pattern wherever it fills, and the
            // caller owns the returned brush.
            using(Bitmap bm = new Bitmap(2, 2))
            {
                bm.SetPixel(0, 0, color1);
                bm.SetPixel(0, 1, color2);
                bm.SetPixel(1, 1, color1);
                bm.SetPixel(1, 0, color2);
                return new TextureBrush(bm);
            }
        }

        // Draws flat border based on set color.
        public static void DrawFlatBorderWithSize(Graphics g, Rectangle r, Color c, int size)
        {
            bool IsSystemColor = c.IsSystemColor;
            SolidBrush bBrush = null;

            // Borders thicker than one pixel always get a brand-new brush, even for a system
            // colour.
            if(size > 1)
            {
                bBrush = new SolidBrush(c);
            }
            else if(IsSystemColor)
            {
                // SystemBrushes hands out shared brush objects. The finally block therefore skips
                // disposal whenever the colour is a system colour.
                bBrush = (SolidBrush)SystemBrushes.FromSystemColor(c);
            }
            else
            {
                bBrush = new SolidBrush(c);
            }

            // Size is clamped to the smaller side of r. The left and right strips span the full
            // height, and the top and bottom strips fill only the gap between them. Example: r
            // 100×40 at the origin with size 3 paints columns 0–2 and 97–99, then a 94×3 strip at
            // row 0 and at row 37.
            try
            {
                // Handle size of border.
                size = Math.Min(size, Math.Min(r.Width, r.Height));

                // Left over.
                g.FillRectangle(bBrush, r.X, r.Y, size, r.Height);
                g.FillRectangle(bBrush, ((r.X + r.Width) - size), r.Y, size, r.Height);

                // Top over.
                g.FillRectangle(bBrush, r.X + size, r.Y, r.Width - (size * 2), size);

                // Bottom over.
                g.FillRectangle(bBrush, r.X + size, (r.Y + r.Height) - size, r.Width - (size * 2), size);
            }
            finally
            {
                // Only brushes created here are disposed; shared system brushes are left alone.
                if(!IsSystemColor && (bBrush != null))
                {
                    bBrush.Dispose();
                }
            }
        }

        //// Mixes 2 colors.
        public static Color MixedColor(Color color1, Color color2)
        {
            byte r1 = color1.R;
            byte g1 = color1.G;
            byte b1 = color1.B;
            byte a1 = color1.A;
            byte r2 = color2.R;
            byte g2 = color2.G;
            byte b2 = color2.B;
            byte a2 = color2.A;
            // Each channel is the mean of the two inputs, and Math.Round uses banker's rounding.
            // Example: 10 and 21 average 15.5, which rounds to 16, while 13 and 14 average 13.5,
            // which rounds to 14.
            int r = (int) Math.Round((r1 + r2) / 2.0);
            int g = (int) Math.Round((g1 + g2) / 2.0);
            int b = (int) Math.Round((b1 + b2) / 2.0);
            int a = (int) Math.Round((a1 + a2) / 2.0);
            // Unlike AddColor, alpha is averaged too, so mixing an opaque colour with a fully
            // transparent one gives alpha 128.
            return Color.FromArgb(a, r, g, b);
        }

        // Shadows form.
        public static void ShadowForm(Form form)
        {
            // The constructed object is not stored, so any effect comes from its constructor.
            new WinForms.ShadowForm(form);
        }

        #region Brush && Pen

        /// <summary>
        /// Every ToBrush overload resolves its arguments to one Color and ends in ToBrush(Color),
        /// which returns a new SolidBrush.
        /// </summary>
        public static Brush ToBrush(int A, int R, int G, int B)
        {
            return ToBrush(Color.FromArgb(A, R, G, B));
        }

        public static Brush ToBrush(int R, int G, int B)
        {
            return ToBrush(Color.FromArgb(R, G, B));
        }

        /// <summary>
        /// Color.FromArgb(A, C) keeps C's red, green and blue and replaces only its alpha with A.
        /// </summary>
        public static Brush ToBrush(int A, System.Drawing.Color C)
        {
            return ToBrush(Color.FromArgb(A, C));
        }

        public static Brush ToBrush(Pen Pen)
        {
            return ToBrush(Pen.Color);
        }

        public static Brush ToBrush(System.Drawing.Color Color)
        {
            return new SolidBrush(Color);
        }

        /// <summary>
        /// Every ToPen overload resolves to a Color, wraps it in a SolidBrush and ends in
        /// ToPen(SolidBrush).
        /// </summary>
        public static Pen ToPen(int A, int R, int G, int B)
        {
            return ToPen(Color.FromArgb(A, R, G, B));
        }

        public static Pen ToPen(int R, int G, int B)
        {
            return ToPen(Color.FromArgb(R, G, B));
        }

        /// <summary>
        /// As with the matching ToBrush overload, only the alpha of C is replaced.
        /// </summary>
        public static Pen ToPen(int A, Color C)
        {
            return ToPen(Color.FromArgb(A, C));
        }

        public static Pen ToPen(Color Color)
        {
            return ToPen(new SolidBrush(Color));
        }

        public static Pen ToPen(SolidBrush Brush)
        {
            // A pen made from a brush has width 1 and the brush's colour.
            return new Pen(Brush);
        }

        #endregion

        #region Image Processing

        // Replaces image's all colors with specified.
        public static Bitmap ImageReplaceColor(Image image, Color oldColor, Color newColor)
        {
            // initialize.
            Bitmap newImage = new Bitmap(image.Width, image.Height);

            // Draw the image onto the new bitmap, replacing the old color with the new one.
            Singletons.ImageRecolorHelper.ReplaceColor(Graphics.FromImage(newImage), image, new Rectangle(0, 0, newImage.Width, newImage.Height), oldColor, newColor);

            // The returned bitmap has the source's width and height; the recolouring is done by
            // ImageRecolorHelper drawing into it.
            return newImage;
        }

        // Replaces image's all colors with specified.
        public static Image ImageReplaceColor(Image image, Color newColor)
        {
            // The image is copied first, and then every pixel that is not pure black is
            // overwritten with newColor, whatever its original colour. GetPixel and SetPixel make
            // this cost one call per pixel.
            Bitmap _bmpImage = new Bitmap(image);
            int X = 0;
            int Y = 0;
            int maximumWidth = _bmpImage.Width - 1;
            int maximumHeight = _bmpImage.Height - 1;

            // Loop through Y axis.
            for(Y = 0; Y <= maximumHeight; Y++)
            {
                // Loop through X axis.
                for(X = 0; X <= maximumWidth; X++)
                {
                    // Alpha is ignored when testing, so fully transparent black pixels stay as
                    // they are, while transparent pixels of any other RGB take on newColor and its
                    // alpha.
                    if(!ColorIsBlack(_bmpImage.GetPixel(X, Y)))
                    {
                        _bmpImage.SetPixel(X, Y, newColor);
                    }
                }
            }

            return _bmpImage;
        }

        /// <summary>
        /// Returns true only when R, G and B are all zero; alpha plays no part.
        /// </summary>
        static bool ColorIsBlack(Color color)
        {
            if(color.R == 0)
            {
                if(color.G == 0)
                {
                    return color.B == 0;
                }
            }

            return false;
        }

        // Smooths an image.
        public static Image Smoothen(Image image)
        {
            // Set result.
            Bitmap _bmpImage = new Bitmap(image);

            // Pixels to change are collected first and written only after the scan. This way every
            // 2×2 window is judged on the original pixels, not on ones already filled.
            List<int[]> LST_TO_SMTH = new List<int[]>();

            // Loop through Y axis.
            for(int Y = 0; Y <= _bmpImage.Height - 1 - 1; Y++)
            {
                // Loop through X axis.
                for(int X = 0; X <= _bmpImage.Width - 1 - 1; X++)
                {
                    // Each step looks at a 2×2 window with top-left corner (X, Y); the loops stop
                    // one short of the last row and column. An image less than two pixels wide or
                    // tall is returned as an unchanged copy.
                    Color[] colour = new Color[4];

                    colour[0] = _bmpImage.GetPixel(X, Y);
                    colour[1] = _bmpImage.GetPixel(X + 1, Y);
                    colour[2] = _bmpImage.GetPixel(X, Y + 1);
                    colour[3] = _bmpImage.GetPixel(X + 1, Y + 1);

                    // If the top-right and bottom-left pixels match and are not black, a black
                    // top-left pixel marks a step-shaped corner of that diagonal, and it is queued
                    // for filling.
                    if(colour[1].Equals(colour[2]))
                    {
                        if(!ColorIsBlack(colour[1]) && ColorIsBlack(colour[0]))
                        {
                            int[] p = { X, Y };
                            LST_TO_SMTH.Add(p);
                        }
                    }

                    // If the main diagonal (top-left and bottom-right) matches and is not black, a
                    // black bottom-left pixel is queued.
                    if(colour[0].Equals(colour[3]))
                    {
                        if(!ColorIsBlack(colour[0]) && ColorIsBlack(colour[2]))
                        {
                            int[] p = { X, Y + 1 };
                            LST_TO_SMTH.Add(p);
                        }
                    }

                    // With the same non-black main diagonal, a black top-right pixel is queued.
                    if(colour[0].Equals(colour[3]))
                    {
                        if(!ColorIsBlack(colour[0]))
                        {
                            if(ColorIsBlack(colour[1]))
                            {
                                int[] p = { X + 1, Y };
                                LST_TO_SMTH.Add(p);
                            }
                        }
                    }

                    // With the same non-black anti-diagonal, a black bottom-right pixel is queued.
                    // A pixel may be queued more than once, which just rewrites it with the same
                    // colour.
                    if(colour[1].Equals(colour[2]))
                    {
                        if(!ColorIsBlack(colour[1]))
                        {
                            if(ColorIsBlack(colour[3]))
                            {
                                int[] p = new int[] { X + 1, Y + 1 };
                                LST_TO_SMTH.Add(p);
                            }
                        }
                    }
                }
            }

            for(int Y = 0; Y <= LST_TO_SMTH.Count - 1; Y++)
            {
                // AddColor averages white (255) with 211 per channel: 466 / 2 = 233, so every
                // queued pixel becomes opaque (233, 233, 233).
                _bmpImage.SetPixel(LST_TO_SMTH[Y][0], LST_TO_SMTH[Y][1], AddColor(Color.White, Color.FromArgb(211,211,211)));
            }
            return _bmpImage;
        }

        // Sets image's opacity an 'as you specified.
        public static Bitmap SetImageOpacity(Image image, float opacity)
        {
            try
            {
                // initialize.
                Bitmap _tmpImage = new Bitmap(image.Width, image.Height);

                // Set recolor
                using(Graphics gp = Graphics.FromImage(_tmpImage))
                {
                    // Do it.
                    ColorMatrix mtx = new ColorMatrix();
                    // Matrix33 scales the alpha channel and leaves the rest as identity. Example:
                    // opacity 0.5 turns a pixel with alpha 200 into alpha 100.
                    mtx.Matrix33 = opacity;

                    ImageAttributes imgA = new ImageAttributes();
                    // ColorAdjustType.Bitmap makes the matrix apply when drawing bitmaps, which is
                    // how DrawImage below uses it.
                    imgA.SetColorMatrix(mtx, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                    // Draw.
                    gp.DrawImage(image, new Rectangle(0, 0, _tmpImage.Width, _tmpImage.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgA);
                }

                // Set result.
                return _tmpImage;
            }
            catch(Exception)
            {
                // Any failure, such as an invalid image, yields null instead of an exception, so
                // callers must check the result.
                return null;
            }
        }

        #endregion

        #region image and base 64 conversions
        // Converts image to base64 string
        public static string ConvertImageToBase64(Image image, ImageFormat format)
        {
            try
            {
                using(MemoryStream ms = new MemoryStream())
                {
                    // The chosen ImageFormat decides the encoding, and so the bytes that end up in
                    // the string.
                    image.Save(ms, format);
                    string Base64String = Convert.ToBase64String(ms.ToArray());
                    ms.Dispose();
                    return Base64String;
                }
            }
            catch(Exception)
            {
                // A failing save or encode gives an empty result instead of throwing.
                return "";
            }
        }

        // Converts base64 string to an image
        public static Image ConvertBase64ToImage(string base64String)
        {
            try
            {
                // Text that is not valid base64 makes FromBase64String throw FormatException,
                // which ends in the null return below.
                byte[] imageBytes = Convert.FromBase64String(base64String);
                // The stream stays open for the lifetime of the image, as GDI+ requires.
                MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
                {
                    ms.Write(imageBytes, 0, imageBytes.Length);
                    // Passing true asks GDI+ to use any colour management data embedded in the
                    // image.
                    Image image = Image.FromStream(ms, true);
                    return image;
                }
            }
            catch(Exception)
            {
                // Invalid base64 and bytes that do not decode as an image both give null.
                return null;
            }
        }
        #endregion

        #region Graphics Private Methods

        // Resizes the image to fit the specified bounds.
        internal static Image ResizeImageToFit(Image image, Rectangle bounds)
        {
            // Get width and height of image.
            int imgWidth = image.Width;
            int imgHeight = image.Height;

            // Calculate adjustments ratio.
            float bounds_width_ratio = bounds.Width / (float)imgWidth;
            float bounds_height_ratio = bounds.Height / (float)imgHeight;
            // The smaller ratio keeps the aspect ratio and makes both sides fit. Example: a
            // 200×100 image in 50×50 bounds gives ratios 0.25 and 0.5, so 0.25 is used and the
            // result is 50×25.
            float min_ratio = bounds_height_ratio < bounds_width_ratio ? bounds_height_ratio : bounds_width_ratio;

            // Get adjusted width and height.
            int new_width = Convert.ToInt32(imgWidth * min_ratio);
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour, not truncating.
            int new_height = Convert.ToInt32(imgHeight * min_ratio);

            // Initialize & return.
            return image.GetThumbnailImage(new_width, new_height, null, IntPtr.Zero);
        }

        #endregion

        #region Graphics Public Methods

        // Returns a rectangular GraphicsPath whose corners are round.
        public static GraphicsPath RoundRect(int X, int Y, int Width, int Height, int Radius)
        {
            // The int radius widens to float when passed to RoundRectPath.
            return RoundRectPath(new Rectangle(X, Y, Width, Height), Radius);
        }

        // Returns a rectangular GraphicsPath whose corners are round.
        public static GraphicsPath RoundRect(Rectangle Rect, int Radius)
        {
            return RoundRectPath(Rect, Radius);
        }

        // Returns a rectangular GraphicsPath whose corners are round.
        private static GraphicsPath RoundRectPath(Rectangle rect, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            // The radius is used as the width and height of each corner arc's bounding box, so the
            // visible curve has half that radius. Example: radius 10 on a 100×40 rectangle draws
            // corners of radius 5. The arcs go clockwise from the top-left corner, and
            // GraphicsPath joins consecutive arcs with straight edges.
            path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
            path.AddArc((rect.X + rect.Width) - radius, rect.Y, radius, radius, 270, 90);
            path.AddArc((rect.X + rect.Width) - radius, (rect.Y + rect.Height) - radius, radius, radius, 0, 90);
            path.AddArc(rect.X, (rect.Y + rect.Height) - radius, radius, radius, 90, 90);
            // CloseFigure adds the left edge from the last arc back to the first, making the
            // outline one closed shape that can be filled.
            path.CloseFigure();
            return path;
        }

        #endregion

        #region Common Colors

        // Adds two colors.
        public static Color AddColor(Color color1, Color color2)
        {
            byte r1 = color1.R;
            int g1 = color1.G;
            int b1 = color1.B;
            int r2 = color2.R;
            int g2 = color2.G;
            int b2 = color2.B;
            // Red, green and blue are each averaged with banker's rounding; alpha is dropped, and
            // the result is fully opaque. Example: 255 and 211 give 233. An average of two bytes
            // never exceeds 255, so the checked conversions cannot overflow.
            int r = checked((int)Math.Round((r1 + r2) / 2.0));
            int g = checked((int)Math.Round((g1 + g2) / 2.0));
            int b = checked((int)Math.Round((b1 + b2) / 2.0));
            return Color.FromArgb(r, g, b);
        }
        #endregion
    }
}
