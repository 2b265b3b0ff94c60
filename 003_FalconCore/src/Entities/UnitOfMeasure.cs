/*
 * Defines the base for measurement units, where each subclass converts between a user value and a
 * common value, formats distances and supplies a label. The nested Common class holds one shared
 * instance per built-in unit plus a mutable AdditionalUnits list. GetKnownUnits caches the
 * built-ins in a static list, GetAvailableUnits merges that cache with AdditionalUnits on every
 * call, and GetUnit searches the merged list by Id. Parsing is virtual, and the default reads a
 * plain number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Attributes;

namespace Falcon.Core.Entities
{
    public abstract class UnitOfMeasure
    {
        /// <summary>
        /// Lock object taken while the KnownUnits cache is being built.
        /// </summary>
        private static object KnownUnitsLock = new object();
        private static List<UnitOfMeasure> KnownUnits;

        public string Id { get; set; }
        public string Name { get; set; }

        public abstract string GetLinearMesurement(double inchesDistance);
        public abstract string GetUnitLabel();
        public abstract double GetCommanValue(double value);
        public abstract double GetUserValue(double commonValue);

        protected UnitOfMeasure(string id, string name)
        {
            Id = id;
            Name = name;
        }

        private static List<UnitOfMeasure> GetKnownUnits()
        {
            // Once the list exists it is returned without taking the lock.
            if (KnownUnits != null)
            {
                return KnownUnits;
            }

            lock (KnownUnitsLock)
            {
                // The order of these additions fixes the order of the first part of
                // GetAvailableUnits' result.
                KnownUnits = new List<UnitOfMeasure>();
                KnownUnits.Add(Common.Meters);
                KnownUnits.Add(Common.Centimeters);
                KnownUnits.Add(Common.Milimeters);
                KnownUnits.Add(Common.Inches8s);
                KnownUnits.Add(Common.Inches16s);
                KnownUnits.Add(Common.Inches32s);
                KnownUnits.Add(Common.Inches64s);
                KnownUnits.Add(Common.InchesDecimal);
                KnownUnits.Add(Common.FeetInches8s);
                KnownUnits.Add(Common.FeetInches16s);
                KnownUnits.Add(Common.FeetInches32s);
                KnownUnits.Add(Common.FeetInches64s);
                KnownUnits.Add(Common.FeetInchesDecimal);

                return KnownUnits;
            }
        }

        public static List<UnitOfMeasure> GetAvailableUnits()
        {
            // Each call builds a new list, so callers can change it without touching the cache,
            // and units added to AdditionalUnits later still appear.
            var units = new List<UnitOfMeasure>();

            units.AddRange(GetKnownUnits());
            units.AddRange(Common.AdditionalUnits);

            return units;
        }

        public static UnitOfMeasure GetUnit(string id)
        {
            // Known units come before additional ones, so on a shared Id the built-in unit is
            // returned. An unmatched id yields null, and the comparison is case-sensitive, so
            // "metric-meters" finds nothing.
            return GetAvailableUnits().FirstOrDefault(x => x.Id == id);
        }

        public virtual LinearMeasurementValue ParseLinearMeasurement(string enteredText)
        {
            var retVal = new LinearMeasurementValue();

            double number;
            if (InputParseUtility.TryParse(enteredText, out number))
            {
                retVal.Value = number;
                retVal.IsValid = true;
            }
            else
            {
                // Failed input still returns an object holding 0, so callers must check IsValid to
                // tell it apart from an entered zero.
                retVal.Value = 0;
                retVal.IsValid = false;
            }

            return retVal;
        }

        public static class Common
        {
            public static UnitOfMeasure Meters = new MetricUnitOfMeasure("METRIC-METERS", "Meters", MetricUnitOfMeasure.MetricUnit.Meter);
            public static UnitOfMeasure Centimeters = new MetricUnitOfMeasure("METRIC-CENTIMETERS", "Centimeters", MetricUnitOfMeasure.MetricUnit.Centimeter);
            public static UnitOfMeasure Milimeters = new MetricUnitOfMeasure("METRIC-MILIMETERS", "Milimeters", MetricUnitOfMeasure.MetricUnit.Milimeter);
            public static UnitOfMeasure Inches8s = new InchesFraction("INCHES-EIGTHS", "Inches Eigths", 8);
            public static UnitOfMeasure Inches16s = new InchesFraction("INCHES-SIXTEENS", "Inches Sixteens", 16);
            public static UnitOfMeasure Inches32s = new InchesFraction("INCHES-THIRTYSECONDS", "Inches Thirty Seconds", 32);
            public static UnitOfMeasure Inches64s = new InchesFraction("INCHES-SIXTYFOURTHS", "Inches Sixty Fourths", 64);
            public static UnitOfMeasure InchesDecimal = new InchesDecimal("INCHES-DECIMAL", "Inches Decimal");
            public static UnitOfMeasure FeetInches8s = new FeetInchesFraction("FEET-INCHES-EIGTHS", "Feet Inches Eigths", 8);
            public static UnitOfMeasure FeetInches16s = new FeetInchesFraction("FEET-INCHES-SIXTEENS", "Feet Inches Sixteens", 16);
            public static UnitOfMeasure FeetInches32s = new FeetInchesFraction("FEET-INCHES-THIRTYSECONDS", "Feet Inches Thirty Seconds", 32);
            public static UnitOfMeasure FeetInches64s = new FeetInchesFraction("FEET-INCHES-SIXTYFOURTHS", "Feet Inches Sixty Fourths", 64);
            public static UnitOfMeasure FeetInchesDecimal = new FeetInchesDecimal("FEET-INCHES-DECIMAL", "Feet Inches Decimal");
            
            /// <summary>
            /// Entries added here are picked up by later GetAvailableUnits and GetUnit calls.
            /// </summary>
            public static List<UnitOfMeasure> AdditionalUnits = new List<UnitOfMeasure>(); 

            public static bool IsMetric(string unitOfMeausreId)
            {
                // Only the three metric Ids return true, and any other string, including null,
                // gives false.
                if (unitOfMeausreId == Meters.Id || unitOfMeausreId == Centimeters.Id || unitOfMeausreId == Milimeters.Id)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
