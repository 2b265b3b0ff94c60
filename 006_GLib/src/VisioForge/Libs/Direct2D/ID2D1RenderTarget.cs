namespace VisioForge.Libs.Direct2D;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport, Guid("2cd90694-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1RenderTarget : ID2D1Resource
{
    /// <summary>Retrieves the factory associated with the render target.</summary>
    /// <returns>This method does not return a value.</returns>
    [PreserveSig]
    new void GetFactory(out ID2D1Factory factory);

    /// <summary>Creates a bitmap from a pointer to source data in memory.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateBitmap(D2D_SIZE_U size, nint srcData, uint pitch, ref D2D1_BITMAP_PROPERTIES bitmapProperties, out ID2D1Bitmap bitmap);

    /// <summary>Creates a bitmap from an IWICBitmapSource. The created bitmap will not be a WIC bitmap render target.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>
    /// If this method succeeds, it returns <c>S_OK</c>. Otherwise, it returns an <c>HRESULT</c> error code. It will return
    /// WINCODEC_ERR_UNSUPPORTEDPIXELFORMAT if the pixel format is not supported.
    /// </para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateBitmapFromWicBitmap(object wicBitmapSource, nint bitmapProperties, out ID2D1Bitmap bitmap);

    /// <summary>Creates a bitmap whose data is shared with another resource.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateSharedBitmap([MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] object data, nint bitmapProperties, out ID2D1Bitmap bitmap);

    /// <summary>
    /// <para>
    /// Creates a bitmap brush with the specified bitmap and brush properties. The bitmap can be used as a fill or stroke of a geometry by using
    /// <c>ID2D1RenderTarget::FillGeometry</c> or <c>ID2D1RenderTarget::DrawGeometry</c>.
    /// </para>
    /// </summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateBitmapBrush(ID2D1Bitmap bitmap, nint bitmapBrushProperties, nint brushProperties, out object bitmapBrush);

    /// <summary>Creates an <c>ID2D1SolidColorBrush</c> with the specified color and brush properties.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateSolidColorBrush(ref _D3DCOLORVALUE color, nint brushProperties, out object solidColorBrush);

    /// <summary>
    /// <para>
    /// Creates an <c>ID2D1GradientStopCollection</c> from an array of gradient stops whose colors are in the specified interpolation color space. The
    /// colors in the resulting gradient stop collection have then been converted into straight alpha colors.
    /// </para>
    /// </summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateGradientStopCollection([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] gradientStops, int gradientStopsCount, object colorInterpolationGamma, object extendMode, out object gradientStopCollection);

    /// <summary>
    /// <para>Creates an <c>ID2D1LinearGradientBrush</c> with the specified color stops and brush properties.</para>
    /// </summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateLinearGradientBrush(ref object linearGradientBrushProperties, nint brushProperties, object gradientStopCollection, out object linearGradientBrush);

    /// <summary>Creates an <c>ID2D1RadialGradientBrush</c> with the specified color stops, center, radii, and brush properties.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateRadialGradientBrush(ref object radialGradientBrushProperties, nint brushProperties, object gradientStopCollection, out object radialGradientBrush);

    /// <summary>Creates a bitmap render target whose bitmap is compatible with the current render target. The new render target may use hardware acceleration
    /// if the original render target is hardware-accelerated.</summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an <c>HRESULT</c> error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateCompatibleRenderTarget(nint desiredSize, nint desiredPixelSize, nint desiredFormat, object options, out object bitmapRenderTarget);

    /// <summary>
    /// <para>Creates an <c>ID2D1Layer</c> object that can be used on this render target.</para>
    /// </summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>
    /// If this method succeeds, it returns S_OK. Otherwise, it returns an <c>HRESULT</c> error code. On debug builds, the debug layer will raise an error if
    /// the specified size is specified in pixels, but the render target is a vector based target.
    /// </para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateLayer(nint size, out object layer);

    /// <summary>
    /// <para>Creates an <c>ID2D1Mesh</c> object that can be filled.</para>
    /// </summary>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an <c>HRESULT</c> error code.</para>
    /// </returns>
    [PreserveSig]
    HRESULT CreateMesh(out object mesh);

    /// <summary>Draws a line between the specified points using the current stroke style.</summary>
    [PreserveSig]
    void DrawLine(object point0, object point1, object brush, float strokeWidth, object strokeStyle);

    /// <summary>
    /// <para>Draws the outline of a rectangle that has the specified dimensions and stroke style.</para>
    /// </summary>
    [PreserveSig]
    void DrawRectangle(ref D2D_RECT_F rect, object brush, float strokeWidth, object strokeStyle);

    /// <summary>Paints the interior of the specified rectangle.</summary>
    [PreserveSig]
    void FillRectangle(ref D2D_RECT_F rect, object brush);

    /// <summary>Draws the outline of the specified rounded rectangle.</summary>
    [PreserveSig]
    void DrawRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, object brush, float strokeWidth, object strokeStyle);

    /// <summary>Paints the interior of a specified rounded rectangle.</summary>
    [PreserveSig]
    void FillRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, object brush);

    /// <summary>Draws the outline of the specified ellipse using the specified stroke style.</summary>
    [PreserveSig]
    void DrawEllipse(ref object ellipse, object brush, float strokeWidth, object strokeStyle);

    /// <summary>Paints the interior of the specified ellipse.</summary>
    [PreserveSig]
    void FillEllipse(ref object ellipse, object brush);

    /// <summary>Draws the outline of the specified geometry using the specified stroke style.</summary>
    [PreserveSig]
    void DrawGeometry(object geometry, object brush, float strokeWidth, object strokeStyle);

    /// <summary>Paints the interior of the specified geometry.</summary>
    [PreserveSig]
    void FillGeometry(object geometry, object brush, object opacityBrush);

    /// <summary>
    /// <para>Paints the interior of the specified filled mesh.</para>
    /// </summary>
    [PreserveSig]
    void FillMesh(object mesh, object brush);

    /// <summary>Paints the interior of the specified geometry with a bitmap brush and an opacity mask.</summary>
    [PreserveSig]
    void FillOpacityMask(ID2D1Bitmap opacityMask, object brush, object content, nint destinationRectangle, nint sourceRectangle);

    /// <summary>
    /// <para>Draws a bitmap to the render target.</para>
    /// </summary>
    [PreserveSig]
    void DrawBitmap(ID2D1Bitmap bitmap, nint destinationRectangle, float opacity, D2D1_BITMAP_INTERPOLATION_MODE interpolationMode, nint sourceRectangle);

    /// <summary>
    /// <para>Draws the text within the region by using the specified options to snap the text vertically and format the text such as trimming.</para>
    /// </summary>
    [PreserveSig]
    void DrawTextW([MarshalAs(UnmanagedType.LPWStr)] string @string, uint stringLength, object textFormat, ref D2D_RECT_F layoutRect, object defaultFillBrush, object options, object measuringMode);

    /// <summary>Draws a text layout object.</summary>
    [PreserveSig]
    void DrawTextLayout(object origin, object textLayout, object defaultFillBrush, object options);

    /// <summary>Draws the specified glyphs.</summary>
    [PreserveSig]
    void DrawGlyphRun(object baselineOrigin, ref object glyphRun, object foregroundBrush, object measuringMode);

    /// <summary>Sets the transformation that is applied to every drawing operation.</summary>
    [PreserveSig]
    void SetTransform(ref object transform);

    /// <summary>Retrieves the current transformation matrix of the render target.</summary>
    [PreserveSig]
    void GetTransform(out object transform);

    /// <summary>
    /// <para>Sets the antialiasing mode of the render target for Direct2D geometric operations, such as line and ellipse drawing.</para>
    /// </summary>
    [PreserveSig]
    void SetAntialiasMode(object antialiasMode);

    /// <summary>
    /// <para>Retrieves the antialiasing mode used for Direct2D geometric operations such as line drawing and ellipse filling.</para>
    /// </summary>
    [PreserveSig]
    object GetAntialiasMode();

    /// <summary>
    /// <para>Sets the antialiasing mode of the render target for text and glyph operations, including for <c>ID2D1RenderTarget::DrawText</c> and
    /// <c>ID2D1RenderTarget::DrawGlyphRun</c>.</para>
    /// </summary>
    [PreserveSig]
    void SetTextAntialiasMode(object textAntialiasMode);

    /// <summary>
    /// <para>Retrieves the antialiasing mode for text and glyph rendering.</para>
    /// </summary>
    [PreserveSig]
    object GetTextAntialiasMode();

    /// <summary>
    /// <para>Sets the text-rendering options for Microsoft® Direct2D™ text-rendering operations, including <c>ID2D1RenderTarget::DrawText</c> and
    /// <c>ID2D1RenderTarget::DrawGlyphRun</c>.</para>
    /// </summary>
    [PreserveSig]
    void SetTextRenderingParams(object textRenderingParams);

    /// <summary>
    /// <para>Retrieves the text-rendering options for Direct2D text-rendering operations, including
    /// <c>ID2D1RenderTarget::DrawText</c> and <c>ID2D1RenderTarget::DrawGlyphRun</c>.</para>
    /// </summary>
    [PreserveSig]
    void GetTextRenderingParams(out object textRenderingParams);

    /// <summary>
    /// <para>Sets the first and second tags that are associated with subsequently drawn content, through the end of the current drawing batch or until the tags are reset.</para>
    /// </summary>
    [PreserveSig]
    void SetTags(ulong tag1, ulong tag2);

    /// <summary>Retrieves the first and second tags associated with the render target.</summary>
    [PreserveSig]
    void GetTags(nint tag1, nint tag2);

    /// <summary>
    /// <para>Causes all subsequent drawing operations to be clipped by the specified layer until <c>ID2D1RenderTarget::PopLayer</c> is called.</para>
    /// </summary>
    [PreserveSig]
    void PushLayer(ref object layerParameters, object layer);

    /// <summary>
    /// <para>Stops redirecting drawing operations to the layer that is specified in the <c>ID2D1RenderTarget::PushLayer</c> method, and discards the
    /// specified layer when all drawing operations to the layer are complete.</para>
    /// </summary>
    [PreserveSig]
    void PopLayer();

    /// <summary>
    /// <para>Issues the rendering of any batched drawing operations and optionally retrieves the tags associated with the most recent drawing operations.</para>
    /// </summary>
    /// <param name="tag1">
    /// <para>Type: <c>D2D1_TAG*</c></para>
    /// <para>The first tag associated with the render target. Specify <c>NULL</c> if you do not need this value. (upon return, contains the tag)</para>
    /// </param>
    /// <param name="tag2">
    /// <para>Type: <c>D2D1_TAG*</c></para>
    /// <para>The second tag associated with the render target. Specify <c>NULL</c> if you do not need this value. (upon return, contains the tag)</para>
    /// </param>
    /// <returns>
    /// <para>Type: <c>HRESULT</c></para>
    /// <para>If this method succeeds, it returns S_OK. Otherwise, it returns an <c>HRESULT</c> error code.</para>
    /// </returns>
    /// <remarks>
    /// Typical applications do not need to call this method, because it is implicitly invoked in cases including but not limited to when the maximum command
    /// buffer has been reached, when the command buffer is filled, when <c>ID2D1RenderTarget::EndDraw</c> calls it internally, and so on to achieve
    /// optimized performance for command rendering.
    /// </remarks>
    [PreserveSig]
    HRESULT Flush(nint tag1, nint tag2);

    /// <summary>Copies the state of the render target and saves it to an <c>ID2D1DrawingStateBlock</c> interface.</summary>
    [PreserveSig]
    void SaveDrawingState(object drawingStateBlock);

    /// <summary>Sets the render target's current state to the state stored in an <c>ID2D1DrawingStateBlock</c> object.</summary>
    [PreserveSig]
    void RestoreDrawingState(object drawingStateBlock);

    /// <summary>Establishes a clipping rectangle and sets the antialiasing mode. All drawing operations are clipped to the boundaries of the clipping rectangle.</summary>
    [PreserveSig]
    void PushAxisAlignedClip(ref D2D_RECT_F clipRect, object antialiasMode);

    /// <summary>Removes the last axis-aligned clip from the render target.</summary>
    [PreserveSig]
    void PopAxisAlignedClip();

    /// <summary>Clears the drawing area to the specified color.</summary>
    [PreserveSig]
    void Clear(nint clearColor);

    /// <summary>Initiates drawing on this render target.</summary>
    [PreserveSig]
    void BeginDraw();

    /// <summary>Indicates the end of a series of drawing operations and optionally retrieves the tags at the time an error occurred.</summary>
    [PreserveSig]
    HRESULT EndDraw(nint tag1, nint tag2);

    /// <summary>Retrieves the pixel format and alpha mode of the render target.</summary>
    [PreserveSig]
    void GetPixelFormat(out D2D1_PIXEL_FORMAT size);

    /// <summary>Sets the DPI values to be used by the device-dependent resource.</summary>
    [PreserveSig]
    void SetDpi(float dpiX, float dpiY);

    /// <summary>Retrieves the current DPI values of the device-dependent resource.</summary>
    [PreserveSig]
    void GetDpi(out float dpiX, out float dpiY);

    /// <summary>Retrieves the size of the render target in device-independent pixels (DIPs).</summary>
    [PreserveSig]
    void GetSize(out D2D_SIZE_F size);

    /// <summary>
    /// <para>Retrieves the size of the render target in pixels.</para>
    /// </summary>
    [PreserveSig]
    void GetPixelSize(out D2D_SIZE_U size);

    /// <summary>Returns the maximum size, in pixels (not DIPs), that all compatible render targets support.</summary>
    [PreserveSig]
    uint GetMaximumBitmapSize();

    /// <summary>Returns a value that indicates whether the render target supports the specified properties.</summary>
    [PreserveSig]
    bool IsSupported(ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
}
