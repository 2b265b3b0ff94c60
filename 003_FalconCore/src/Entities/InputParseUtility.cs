/*
 * Parses a user-typed length in inches into a double, accepting plain decimals and
 * whole-plus-fraction forms such as 2 1/2 or 2-1/2. Plain numbers go through double.TryParse
 * first. Anything else is trimmed, has spaces around slashes removed, is checked against the
 * fraction pattern and is split into a whole part and a fraction part. Parse errors are caught, so
 * callers get false with a value of 0 rather than an exception.
 */
using System;
using System.Linq;

using System.Text.RegularExpressions;
using Falcon.Core.Diagnostics;

namespace Falcon.Core.Entities
{
    public static class InputParseUtility
    {
        //Inches specific inputs
        private static string INCH_FRACTION_REGEX = @"(\d+(?! */))? *-? *(?:(\d+) */ *(\d+))?.*$";

        private static IDiagnosticsLogger _logger = new DiagnosticsLogger();

        public static bool TryParse(string input, out double value)
        {
            try
            {
                if (string.IsNullOrEmpty(input))
                {
                    value = 0;
                    return false;
                }

                //SIMPLE TEST 1000, 1000.000, SHOULD BE EASY TO PARSE WITHOUT REGEX
                if (double.TryParse(input, out value))
                {
                    //Decimal
                    return true;
                }

                //1 1/2 2 1/2 1-1/2 2-1/2 2 -1/2 2- 1/2
                //cleanup
                input = input.Trim();
                // Each Replace pass removes one space from every run of spaces before a slash, and
                // the later six passes do the same after it, so up to six spaces on each side
                // collapse: 1  /  2 becomes 1/2.
                input = input.Replace(" /", "/");
                input = input.Replace(" /", "/");
                input = input.Replace(" /", "/");
                input = input.Replace(" /", "/");
                input = input.Replace(" /", "/");
                input = input.Replace(" /", "/");
                input = input.Replace("/ ", "/");
                input = input.Replace("/ ", "/");
                input = input.Replace("/ ", "/");
                input = input.Replace("/ ", "/");
                input = input.Replace("/ ", "/");
                input = input.Replace("/ ", "/");

                //Test for inch fractions             
                Regex regex = new Regex(INCH_FRACTION_REGEX);
                if (regex.IsMatch(input))
                {
                    string[] parts = input.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // A hyphen takes precedence over spaces as the separator: 2 -1/2 splits into 2
                    // with a trailing space and 1/2, and double.Parse accepts the trailing
                    // whitespace.
                    if (input.Contains("-"))
                    {
                        parts = input.Split('-');
                    }        

                    // A lone token counts as a fraction if it contains a slash and as whole inches
                    // otherwise; with two or more tokens only the first two are used. For 3/4 the
                    // result is 0 + 0.75.
                    string fractionPart = "0/1";
                    if (parts.Length >= 2)
                    {
                        fractionPart = parts[1];
                    }
                    else if (parts.Length == 1)
                    {
                        if (parts[0].Contains("/"))
                        {
                            fractionPart = parts[0];
                        }
                    }

                    string inches = "0";
                    if (parts.Length >= 2)
                    {
                        inches = parts[0];
                    }
                    else if (parts.Length == 1)
                    {
                        if (!parts[0].Contains("/"))
                        {
                            inches = parts[0];
                        }
                    }

                    // A non-numeric part makes double.Parse throw, and the catch turns that into
                    // false.
                    value = double.Parse(inches);
                    var fraction = fractionPart.Split('/');
                    if (fraction.Length == 2)
                    {
                        var numerator = double.Parse(fraction[0]);
                        var denominator = double.Parse(fraction[1]);
                        value += (numerator / denominator);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                value = 0;
                return false;
            }
        }

        public static bool TryParse(string text)
        {
            double value;
            return TryParse(text, out value);
        }
    }
}
