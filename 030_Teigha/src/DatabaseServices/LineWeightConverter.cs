using System;
using System.ComponentModel;
using System.Globalization;

namespace Teigha.DatabaseServices
{
    /// <summary>
    /// Type converter of LineWeight. A weight is shown in millimetres ("0.25 mm" for LineWeight025);
    /// the negative sentinels ByLayer, ByBlock and ByLineWeightDefault keep their names. Text is read
    /// back from either form.
    /// </summary>
    public class LineWeightConverter : EnumConverter
    {
        public LineWeightConverter()
            : base(typeof(LineWeight))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is LineWeight weight && (int)weight >= 0)
            {
                return ((int)weight / 100.0).ToString("0.00", culture ?? CultureInfo.CurrentCulture) + " mm";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                string number = text.Trim();
                if (number.EndsWith("mm", StringComparison.OrdinalIgnoreCase))
                {
                    number = number.Substring(0, number.Length - 2).TrimEnd();
                }

                if (double.TryParse(number, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out double millimetres))
                {
                    int hundredths = (int)Math.Round(millimetres * 100.0);
                    if (hundredths < 0 || !Enum.IsDefined(typeof(LineWeight), hundredths))
                    {
                        throw new FormatException("'" + text + "' is not a standard line weight.");
                    }

                    return (LineWeight)hundredths;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
