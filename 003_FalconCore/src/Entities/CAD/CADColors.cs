using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// The 256 AutoCAD colour indexes (0 to 255). 0 (by block) and 7 (white on a dark drawing) are
    /// drawn black; 10 to 249 run through 24 hues in steps of 15 degrees, each with five
    /// brightness levels in a full and a pale shade; 250 to 255 are greys.
    /// </summary>
    public class CADColors
    {
        private static readonly Lazy<CADColors> _instance = new Lazy<CADColors>(() => new CADColors());

        public static CADColors Instance
        {
            get { return _instance.Value; }
        }

        private readonly List<CADColor> _colors = new List<CADColor>();

        private CADColors()
        {
            _colors.Add(new CADColor("0", Color.Black));
            _colors.Add(new CADColor("1", Color.FromArgb(255, 0, 0)));
            _colors.Add(new CADColor("2", Color.FromArgb(255, 255, 0)));
            _colors.Add(new CADColor("3", Color.FromArgb(0, 255, 0)));
            _colors.Add(new CADColor("4", Color.FromArgb(0, 255, 255)));
            _colors.Add(new CADColor("5", Color.FromArgb(0, 0, 255)));
            _colors.Add(new CADColor("6", Color.FromArgb(255, 0, 255)));
            _colors.Add(new CADColor("7", Color.Black));
            _colors.Add(new CADColor("8", Color.FromArgb(128, 128, 128)));
            _colors.Add(new CADColor("9", Color.FromArgb(192, 192, 192)));

            int[] levels = { 255, 165, 127, 76, 38 };
            for (int code = 10; code <= 249; code++)
            {
                double hue = (code / 10 - 1) * 15.0;
                int value = levels[(code % 10) / 2];
                double saturation = code % 2 == 0 ? 1.0 : 0.5;
                _colors.Add(new CADColor(code.ToString(), FromHsv(hue, saturation, value)));
            }

            int[] greys = { 51, 91, 132, 173, 214, 255 };
            for (int i = 0; i < greys.Length; i++)
                _colors.Add(new CADColor((250 + i).ToString(), Color.FromArgb(greys[i], greys[i], greys[i])));
        }

        private static Color FromHsv(double hue, double saturation, int value)
        {
            int min = (int)(value * (1 - saturation));
            int sector = (int)(hue / 60) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);
            int rising = min + (int)((value - min) * f);
            int falling = min + (int)((value - min) * (1 - f));
            switch (sector)
            {
                case 0: return Color.FromArgb(value, rising, min);
                case 1: return Color.FromArgb(falling, value, min);
                case 2: return Color.FromArgb(min, value, rising);
                case 3: return Color.FromArgb(min, falling, value);
                case 4: return Color.FromArgb(rising, min, value);
                default: return Color.FromArgb(value, min, falling);
            }
        }

        public List<CADColor> Colors
        {
            get { return _colors; }
        }

        public bool CodeExists(string code)
        {
            return _colors.Any(x => x.DxfNumber == code);
        }

        /// <summary>
        /// Throws when no colour has the code, so check CodeExists first.
        /// </summary>
        public CADColor FindByCode(string code)
        {
            return _colors.First(x => x.DxfNumber == code);
        }

        /// <summary>
        /// The code of the colour nearest to the given one (an exact match when there is one).
        /// </summary>
        public string FindByColor(Color color)
        {
            return _colors
                .OrderBy(x => Math.Pow(x.DisplayColor.R - color.R, 2) + Math.Pow(x.DisplayColor.G - color.G, 2) + Math.Pow(x.DisplayColor.B - color.B, 2))
                .First()
                .DxfNumber;
        }
    }
}
