/*
 * Four coordinate kinds numbered 0 to 3, with CoordinateTypeUnknown as 0 and the default.
 */
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  #region OdDbGeoData coordinate types

  public enum TypeOfCoordinates
  {
    CoordinateTypeUnknown = 0,
    CoordinateTypeLocal   = 1,
    CoordinateTypeGrid    = 2,
    CoordinateTypeGeographic = 3,
  };

  #endregion
}
