/*
 * Splits a decimal inch length into whole inches and a reduced fraction over the given
 * denominator.
 */
using System;

namespace Falcon.Core.Entities
{
    public class InchFractionCalculator
    {
        public InchFractionResult GetInchesFraction(double inchesDistance, int sourceDenominator)
        {
            int inches = (int)Math.Floor(inchesDistance);
            double restOfInches = inchesDistance - inches;
            int fraction = (int)Math.Round(restOfInches * sourceDenominator, 0);
            // A fraction that rounds up to a whole, e.g. 3.98 at 16 giving 16/16, carries into the
            // inches as 4 and 0.
            if (sourceDenominator == fraction)
            {
                fraction = 0;
                inches += 1;
            }

            int denominator = sourceDenominator;
            // Divides out common factors from the largest down, e.g. 8/16 becomes 1/2 at x = 8,
            // and 0/16 ends as 0/1.
            for (int x = sourceDenominator / 2; x > 1; x--)
            {
                if (fraction % x == 0 && denominator % x == 0)
                {
                    fraction = (int)(fraction / (x * 1.0));
                    denominator = (int)(denominator / (x * 1.0));

                }
            }
            return new InchFractionResult(inches, fraction, denominator);

        }
    }
}
