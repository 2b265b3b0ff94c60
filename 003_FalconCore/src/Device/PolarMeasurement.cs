using System;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;

namespace Falcon.Core.Device
{
    /// <summary>
    /// Turns a polar reading of a laser (horizontal angle, zenith angle, slope distance in metres)
    /// into a point in the common unit (inches) and hands it to the job: first as
    /// PreMeasurementRecieved, so repositioning can move it, then as MeasurementRecieved, after a
    /// history point is taken (BeforeActionProcessed).
    /// </summary>
    public static class PolarMeasurement
    {
        public const double InchesPerMeter = 1 / 0.0254;

        /// <summary>
        /// The horizontal angle runs clockwise from the Y axis; the zenith angle is 0 straight up.
        /// </summary>
        public static CADPoint ToPoint(double horizontalRadians, double zenithRadians, double distanceMeters)
        {
            var distance = distanceMeters * InchesPerMeter;
            var horizontal = distance * Math.Sin(zenithRadians);
            return new CADPoint(horizontal * Math.Sin(horizontalRadians),
                                horizontal * Math.Cos(horizontalRadians),
                                distance * Math.Cos(zenithRadians));
        }

        public static void Raise(CADPoint point)
        {
            var pre = new PreMeasurementRecieved(point);
            DomainEvents.Raise(pre);
            DomainEvents.Raise(new BeforeActionProcessed());
            DomainEvents.Raise(new MeasurementRecieved(pre.Point));
        }
    }
}
