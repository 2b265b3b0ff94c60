using CyleNor.Api.HardwareInterface;
using SensorDirection = CyleNor.Api.GeoMath.SensorDirection;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// works for r3000 and TS30. Will not for older instruments.
    /// </summary>
 public class LiveImagePixelConverter
 {
  private readonly Size _imageSize;
  /// <summary>
  /// default value
  /// </summary>
  private const double _F0 = 1800;

  /// <summary>
  /// crosshair position on image.
  /// </summary>
  private Point _crosshairPosition;

  /// <summary>
  /// value of x coordinate of orientation. 
  /// </summary>
  /// <remarks>
  /// Scaling factor for Mirror orientation.
  /// -1 if image is mirrored
  /// 1 if image is not mirroed
  /// -1 equals 360 rotation.
  /// </remarks>
  private int _orientationX;
  /// <summary>
  /// value of y coordinate of orientation. 
  /// </summary>
  /// <remarks>
  /// Scaling factor for Flip orientation.
  /// -1 if image is flipped
  /// 1 if image is not flipped
  /// </remarks>
  private int _orientationY;

  /// <summary>
  /// normed optical axis (direction vector)
  /// </summary>
  private Vector _snsOpticalAxis;

  /// <summary>
  /// Focal length horizontal.
  /// </summary>
  private double _Fh;
  /// <summary>
  /// focal length vertical.
  /// </summary>
  private double _Fv;
  /// <summary>
  /// used to determine actual direction of optics
  /// </summary>
  private Vector _H;

  /// <summary>
  /// used to determine actual direction of optics
  /// </summary>
  private Vector _V;

  /// <summary>
  /// ctor
  /// </summary>
  /// <param name="imageSize"></param>
  public LiveImagePixelConverter(Size imageSize)
  {
   _imageSize = imageSize;
  }

  /// <summary>
  /// updates the converter with the latest meta values.
  /// </summary>
  /// <param name="sensorDirection">the direction of sns</param>
  /// <param name="imageOrientation">image orientation</param>
  /// <param name="zoomFactor">indicates the zoom value to be used for converting the pixels</param>
  /// <param name="crosshair">center of crosshair</param>
  public void UpdateValues(SensorDirection sensorDirection, VerticalAxisFace imageOrientation, ImageZoom zoomFactor, Point crosshair)
  {
   // Zoom multiplies the focal length: Wide 1, Normal 2, Tele 4, Super 8. An unlisted value gives
   // 0, so both focal lengths become 0.
   int zoom;
   switch (zoomFactor)
   {
    case ImageZoom.Wide:
     zoom = 1;
     break;
    case ImageZoom.Normal:
     zoom = 2;
     break;
    case ImageZoom.Tele:
     zoom = 4;
     break;
    case ImageZoom.Super:
     zoom = 8;
     break;
    default:
     zoom = 0;
     break;
   }

   //Note that if the image is resized from its natural size of 640 by 480
   //d = F0 must be multiplied with a factor equal to realImageSize/640

   var factor = _imageSize.Width / (double)640;
   _Fh = _F0 * zoom * factor;
   _Fv = _F0 * zoom * factor;

   _crosshairPosition = crosshair;

   // NiV goes into the Hz-named terms and NiHz into the V-named terms. The axis, H and V vectors
   // below are built from that pairing, so the two angles must not be swapped back without
   // changing those formulas.
   var sinHz = System.Math.Sin(sensorDirection.NiV);
   var cosHz = System.Math.Cos(sensorDirection.NiV);

   var sinV = System.Math.Sin(sensorDirection.NiHz);
   var cosV = System.Math.Cos(sensorDirection.NiHz);

   // The optical axis, H and V are unit vectors and are orthogonal to each other. ToImagePoint and
   // ToPolarCoordinates project onto them and rebuild from them.
   _snsOpticalAxis = new Vector(sinHz * sinV, sinHz * cosV, cosHz);
   _H = new Vector(cosV, -sinV, 0);
   _V = new Vector(-cosHz * sinV, -cosHz * cosV, sinHz);

   // Face Two leaves X unmirrored and flips Y. Every other face mirrors X and leaves Y unflipped.
   if (imageOrientation == VerticalAxisFace.Two)
   {
    _orientationX = 1;
    _orientationY = -1;
   }
   else
   {
    _orientationX = -1;
    _orientationY = 1;
   }
  }


  /// <summary>
  /// Converts the coordinate system in the image
  /// to Cartesian coordinates in the image with an origin in
  /// the center of the image.
  /// </summary>
  /// <param name="sensorPoint">A <see cref="SensorPoint"/> that includes valid Hz and V angles.</param>
  /// <returns>A <see cref="Point"/> with tuble coordinates that can be shown in the image</returns>
  public Point ToImagePoint(SensorPoint sensorPoint)
  {
   // A NaN angle gives Point.Empty, which is the origin (0,0). Callers cannot tell this apart from
   // a real point at the origin.
   if (double.IsNaN(sensorPoint.NiHz) || double.IsNaN(sensorPoint.NiV))
   {
    return Point.Empty;
   }

   var dirVector = DirectionVector(sensorPoint.NiHz, sensorPoint.NiV);
   // Only directions with a positive component along the optical axis, meaning in front of the
   // camera, are projected. Points behind the camera also return Point.Empty.
   if (Vector.ScalarProduct(_snsOpticalAxis, dirVector) > 0)
   {
    // The pixel offset from the crosshair is focal length times the component along H or V. For
    // example, a component of 0.01 with Fh 1800 gives 18 pixels.
    var x = _crosshairPosition.X + _orientationX * (_Fh * Vector.ScalarProduct(_H, dirVector));
    var y = _crosshairPosition.Y + _orientationY * (_Fv * Vector.ScalarProduct(_V, dirVector));
    return new Point(x, y);
   }
   return Point.Empty;
  }



  /// <summary>
  /// Converts the Cartesian image coordinates to 
  /// the values of the polar coordinate system, using projection coordinates.
  /// </summary>
  /// <param name="imagePoint">A <see cref="Point"/> in the coordinate system of the image.</param>
  /// <returns>A <see cref="SensorDirection"/> that has calculated Hz and Vertical angles in the mount coordinate system.</returns>
  public SensorDirection ToPolarCoordinates(Point imagePoint)
  {
   // Multiplying by the orientation again undoes the mirror or flip, because each factor is +1 or
   // -1.
   var Xi = _orientationX * (imagePoint.X - _crosshairPosition.X);
   var Yi = _orientationY * (imagePoint.Y - _crosshairPosition.Y);

   var sinSigma = Xi / _Fh;
   var sinTau = Yi / _Fv;

   // The weight on the optical axis is sqrt(1 - s² - t²). When the point lies so far out that s² +
   // t² > 1, the square root gives NaN and so do both angles.
   var direction = sinSigma * _H + sinTau * _V + System.Math.Sqrt(1 - sinSigma * sinSigma - sinTau * sinTau) * _snsOpticalAxis;

   // V is measured from the third axis (the zenith) and Hz from the second axis toward the first.
   // This matches DirectionVector.
   var v = System.Math.Atan2(System.Math.Sqrt(direction.V1 * direction.V1 + direction.V2 * direction.V2), direction.V3);
   var hz = System.Math.Atan2(direction.V1, direction.V2);

   // The result carries the angles in the NiHz and NiV slots. Hz and V are left as NaN, and the
   // compensator state is 5.
   return new SensorDirection(double.NaN, double.NaN, hz, v, 5);
  }

  /// <summary>
  /// This builds a unit vector with V measured from the zenith. For example, V = π/2 and Hz = 0
  /// give (0, 1, 0).
  /// </summary>
  private Vector DirectionVector(double p_Hz, double p_V)
  {
   var sinV = System.Math.Sin(p_V);
   var cosV = System.Math.Cos(p_V);

   var sinHz = System.Math.Sin(p_Hz);
   var cosHz = System.Math.Cos(p_Hz);

   var directionVector = new Vector(sinV * sinHz, sinV * cosHz, cosV);
   return directionVector;
  }
 }

 /// <summary>
 /// similar to Netframework's Point
 /// </summary>
 /// <remarks>Rather than using the native point, this structure has been created to avoid certain gcmov calls
 /// which will slightly worsen the performance. We don't need any operation on this, but need not carry any possible memory footprints
 /// non in the System.Drawing namespace. </remarks>
 public struct Point
 {
  /// <summary>
  /// A point with no field value. This field is constant.
  /// </summary>
  private static readonly Point _Empty = new Point();
  private double _X;
  private double _Y;

  public Point(double p_X, double p_Y)
  {
   _X = p_X;
   _Y = p_Y;
  }

  /// <summary>
  /// Gets or sets the x-coordinate of this <see cref="Point"/>.
  /// </summary>
  public double X { get { return _X; } set { _X = value; } }

  /// <summary>
  /// Gets or sets the y-coordinate of this <see cref="Point"/>.
  /// </summary>
  public double Y { get { return _Y; } set { _Y = value; } }

  /// <summary>
  /// A point with no field value. 
  /// </summary>
  public static Point Empty
  {
   // Empty is the default struct, so its X and Y are both 0.
   get { return _Empty; }
  }
 }
}
