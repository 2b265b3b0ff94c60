/*
 * Maps a fillet type to a new chamfer, radius or sharp fillet strategy. Any other enum value, such
 * as an undefined cast value, throws an exception naming it.
 */
using System;

namespace Falcon.Core.Geometry
{
    internal static class FilletStrategyFactory
    {
        public static AbstractFilletStrategy CreateStrategy(FilletType filletType)
        {
            switch (filletType)
            {
                case (FilletType.Chamfer):
                    return new ChamferFilletStrategy();
                case (FilletType.Radius):
                    return new RadiusFilletStrategy();
                case (FilletType.Sharp):
                    return new SharpFilletStrategy();
            }
            throw new Exception(string.Format("Unknown Fillet Type - {0}", filletType));
        }
    }
}
