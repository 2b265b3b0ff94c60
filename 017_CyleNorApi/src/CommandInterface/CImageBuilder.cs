/*
 * Turns an image snapshot response into a SnapshotImage. The crosshair coordinates and a Base64
 * JPEG string arrive as separate identifier:value pairs through Consolidate, and GetResult
 * combines them.
 */
using System;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.CommandInterface
{
    internal class CImageBuilder : IResultBuilder
    {
        private Point _Crosshair;
        private byte[] _JpgData;

        public CImageBuilder()
        {
            // (-1, -1) stays in place when the response has no crosshair identifiers.
            _Crosshair = new Point(-1, -1);
        }

        public object GetResult()
        {
            byte[] jpgData = _JpgData;
            _JpgData = null;

            return new SnapshotImage(jpgData, _Crosshair);
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.XCh:
                    _Crosshair.X = p_Token.GetIntValue();
                    break;
                case EDataIdentifier.YCh:
                    _Crosshair.Y = p_Token.GetIntValue();
                    break;
                case EDataIdentifier.ImgLow:
                case EDataIdentifier.ImgNorm:
                case EDataIdentifier.ImgHigh:
                case EDataIdentifier.ImgMega:
                    // All four resolution identifiers decode the same way, and if several appear
                    // the last one wins; a malformed Base64 string throws FormatException.
                    _JpgData = Convert.FromBase64String(p_Token.GetStringValue());
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }
    }
}
