namespace CyleNor.Api.GeoMath
{
 /// <summary>
 /// modelled after <see cref="System.Drawing.Size"/>. Can be used to avoid Alienbrain memory footprints
 /// caused by the System.Drawing namespace.
 /// </summary>
 public struct Size
 {
  /// <summary>
  /// The fields have public setters, so a Size may be changed after it is built.
  /// </summary>
  private int _Width;
  private int _Height;

  public Size(int p_Width, int p_Height)
  {
   _Width = p_Width;
   _Height = p_Height;
  }

  /// <summary>
  /// Width of the image dimensions
  /// </summary>
  public int Width
  {
   get { return _Width; }
   set { _Width = value; }
  }

  /// <summary>
  /// Height of the image dimensions
  /// </summary>
  public int Height
  {
   get { return _Height; }
   set { _Height = value; }
  }
 }
}
