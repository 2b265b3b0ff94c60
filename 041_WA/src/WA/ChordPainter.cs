/*
 * Draws and edits a chord diagram held in a 6 by 6 character grid, stored in data rows as 36 text
 * columns. The grid is static, so every ChordPainter, including the lazily created Instance,
 * shares one. FromDataSet fills it from a row, mouse clicks cycle its cells, ToDataSet writes it
 * back and PaintBitmap draws it. GetChordForm renders other rows into cached bitmaps, saving and
 * restoring the shared grid around each load so the cells being edited on screen survive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WA
{
    public class ChordPainter : UserControl
    {
        private const int NrFrets = 6;
        private const int NrStrings = 6;

        /// <summary>
        /// Rendered bitmaps keyed by the row's UID text. Entries are only added, so a later call
        /// for the same UID returns the first bitmap whatever rectangle it is given.
        /// </summary>
        private readonly Dictionary<string, Bitmap> cache = new Dictionary<string, Bitmap>();

        private static ChordPainter instance;

        private IContainer components;

        public ChordPainter()
        {
            InitializeComponent();

            BoxSize = 40;
            LeftMargin = 20;
            TopMargin = 40;

            // ChordForm is static, so only the first instance allocates it and later instances
            // reuse the same grid.
            if (ChordForm == null)
            {
                ChordForm = new char[NrFrets, NrStrings];
            }
        }

        public static ChordPainter Instance
        {
            get
            {
                return instance ?? (instance = new ChordPainter());
            }
        }

        /// <summary>
        /// Side length in pixels of one grid box; the margins below offset the grid inside the
        /// control.
        /// </summary>
        public int BoxSize { private get; set; }

        public int LeftMargin { private get; set; }

        public int TopMargin { private get; set; }

        /// <summary>
        /// The first index is the F number of a column and is painted as the row. The second index
        /// is the S number minus one and is painted as the column, mirrored. '\0' marks an empty
        /// cell.
        /// </summary>
        public static char[,] ChordForm { get; private set; }

        public void FromDataSet(DataRow row)
        {
            for (int f = 0; f < 6; f++)
            {
                for (int s = 0; s < 6; s++)
                {
                    // Clearing first means a null or empty column leaves the cell empty.
                    ChordForm[f, s] = '\0';
                    // Column names run from F0S1 to F5S6; for example f = 2, s = 0 gives "F2S1".
                    string col = "F" + f + "S" + (s + 1);
                    if (row[col] != DBNull.Value)
                    {
                        string val = (string)row[col];
                        if (!string.IsNullOrEmpty(val))
                        {
                            // Only the first character is kept.
                            ChordForm[f, s] = val[0];
                        }
                    }
                }
            }
        }

        public void ToDataSet(DataRow row)
        {
            for (int f = 0; f < 6; f++)
            {
                for (int s = 0; s < 6; s++)
                {
                    string col = "F" + f + "S" + (s + 1);
                    // Any character other than '\0' and 'o' is saved as "X".
                    switch (ChordForm[f, s])
                    {
                        case '\0':
                            row[col] = string.Empty;
                            break;
                        case 'o':
                            row[col] = "o";
                            break;
                        default:
                            row[col] = "X";
                            break;
                    }
                }
            }
        }

        private void PaintBitmap(Graphics g)
        {
            int left = LeftMargin;
            int top = TopMargin;

            double size = BoxSize;

            // With BoxSize 40, half is 20, quart is 10 and size2 below is round(13.33) = 13, so
            // marks are 26 pixels across.
            int half = (int)Math.Truncate(size / 2);
            int quart = (int)Math.Truncate(size / 4);

            var p = new Pen(Color.Black, 1);

            g.Clear(Color.White);

            // Six horizontal and six vertical lines make a 5 by 5 box grid; the top line is then
            // redrawn 3 pixels wide.
            for (int x = 0; x < 6; x++)
            {
                g.DrawLine(p, left, top + x * BoxSize, left + 5 * BoxSize, top + x * BoxSize);
            }

            for (int y = 0; y < 6; y++)
            {
                g.DrawLine(p, left + y * BoxSize, top, left + y * BoxSize, top + 5 * BoxSize);
            }

            p.Width = 3;
            g.DrawLine(p, left, top, left + 5 * BoxSize, top);
            p.Width = 1;

            Brush fill = new SolidBrush(Color.Black);

            int size2 = (int)Math.Round(size / 3 * 2 / 2);

            for (int fret = 1; fret <= 6; fret++)
            {
                for (int str = 0; str < 6; str++)
                {
                    // The second index maps to x = left + (5 - index) * BoxSize, so index 0 falls
                    // on the rightmost vertical line and index 5 on the leftmost.
                    if (ChordForm[str, fret - 1] != '\0')
                    {
                        // XX: frets count down to zero, paint as 6 to 1.
                        int x = left + Math.Abs(fret - 6) * BoxSize;
                        // Row 0 is drawn above the top line at y = top - half: 'o' as an open
                        // circle, anything else as a cross.
                        if (str == 0)
                        {
                            int y = top - half;
                            if (ChordForm[0, fret - 1] == 'o')
                            {
                                g.DrawEllipse(p, x - size2, y - size2, size2 * 2, size2 * 2);
                            }
                            else
                            {
                                g.DrawLine(p, x - quart, y - quart, x + quart, y + quart);
                                g.DrawLine(p, x - quart, y + quart, x + quart, y - quart);
                            }
                        }
                        else
                        {
                            // Other rows get a filled dot centred between horizontal lines str - 1
                            // and str; for example, str 1 is drawn at top + 20 with BoxSize 40.
                            int y = top + str * BoxSize - half;
                            g.FillEllipse(fill, x - size2, y - size2, size2 * 2, size2 * 2);
                        }
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // paint left, top, bottom and right margins
            this.Width = LeftMargin * 2 + 5 * BoxSize;
            // With the default sizes this gives 240 by 260, the size the manager form lays out.
            this.Height = TopMargin + LeftMargin + 5 * BoxSize;

            PaintBitmap(e.Graphics);
        }

        public Bitmap GetChordForm(DataRow row, Rectangle r)
        {
            if (!cache.ContainsKey(Convert.ToString(row["UID"])))
            {
                // Loads the row into the shared grid for painting, then puts back whatever is
                // being edited on screen.
                var saved = (char[,])ChordForm.Clone();
                FromDataSet(row);

                var bitmap = new Bitmap(r.Width, r.Height);
                PaintBitmap(Graphics.FromImage(bitmap));
                // Copying back into the same array keeps ChordForm pointing at the array every
                // painter shares.
                Array.Copy(saved, ChordForm, saved.Length);

                cache.Add(Convert.ToString(row["UID"]), bitmap);
            }

            return cache[Convert.ToString(row["UID"])];
        }

        public Bitmap GetChordForm(DataTable table, string id, Rectangle r)
        {
            // Rows.Find looks the id up by the table's primary key.
            DataRow row = table.Rows.Find(id);
            return GetChordForm(row, r);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Visible)
            {
                double size = BoxSize;
                int half = (int)Math.Truncate(size / 2);

                // Inverts the painting: x = left + 5 * BoxSize rounds to index 0 and x = left to
                // index 5. Math.Round rounds midpoints to even.
                int fret = 5 - (int)Math.Round((e.X - LeftMargin) / size);
                // Adding half aligns rows so that y = top - half, where row 0 marks sit, gives 0.
                // The centre of the first box row gives 1; for example, y = top + 30 gives
                // round(1.25) = 1.
                int str = (int)Math.Round((e.Y - TopMargin + half) / size);

                // Clicks outside the grid yield indexes outside 0 to 5 and are ignored.
                if (str >= 0 && str < ChordForm.GetLength(0) && fret >= 0 && fret < ChordForm.GetLength(1))
                {
                    // Row 0 cycles from empty to 'o' to 'X' and back to empty; other rows toggle
                    // between empty and 'X'.
                    switch (ChordForm[str, fret])
                    {
                        case '\0':
                            if (str == 0) // open
                            {
                                ChordForm[str, fret] = 'o';
                            }
                            else // finger
                            {
                                ChordForm[str, fret] = 'X';
                            }
                            break;
                        case 'o':
                            ChordForm[str, fret] = 'X';
                            break;
                        default:
                            ChordForm[str, fret] = '\0';
                            break;
                    }
                }
            }
            // Raised after the toggle, so MouseDown handlers see the updated grid.
            base.OnMouseDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ChordPainter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ChordPainter";
            this.ResumeLayout(false);
        }
    }
}
