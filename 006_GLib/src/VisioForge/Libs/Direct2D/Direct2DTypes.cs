// Direct2D / Direct3D 11 value types the interface declarations name, taken from SharpDX 4.0.1
// (same layouts as the Windows headers' types).
global using HRESULT = SharpDX.Result;
global using D2D_SIZE_U = SharpDX.Size2;
global using D2D_SIZE_F = SharpDX.Size2F;
global using D2D_RECT_F = SharpDX.Mathematics.Interop.RawRectangleF;
global using _D3DCOLORVALUE = SharpDX.Mathematics.Interop.RawColor4;
global using D2D1_ROUNDED_RECT = SharpDX.Direct2D1.RoundedRectangle;
global using D2D1_PIXEL_FORMAT = SharpDX.Direct2D1.PixelFormat;
global using D2D1_BITMAP_PROPERTIES = SharpDX.Direct2D1.BitmapProperties;
global using D2D1_RENDER_TARGET_PROPERTIES = SharpDX.Direct2D1.RenderTargetProperties;
global using D2D1_BITMAP_INTERPOLATION_MODE = SharpDX.Direct2D1.BitmapInterpolationMode;
global using D3D11_TEXTURE2D_DESC = SharpDX.Direct3D11.Texture2DDescription;
global using DXGI_FORMAT = SharpDX.DXGI.Format;
global using D3D_FEATURE_LEVEL = SharpDX.Direct3D.FeatureLevel;

namespace VisioForge.Libs.Direct2D;

using System.Runtime.InteropServices;

/// <summary>
/// Direct2D factory; only passed through <see cref="ID2D1Resource.GetFactory"/>.
/// </summary>
[ComImport, Guid("06152247-6f50-465a-9245-118bfd3b6007"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Factory
{
}

/// <summary>
/// Direct2D bitmap; only passed to and from <see cref="ID2D1RenderTarget"/>.
/// </summary>
[ComImport, Guid("a2296057-ea42-4099-983b-539fb6505426"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Bitmap : ID2D1Resource
{
}
