/*
 * Transposes the chord lines of song lyrics from one key to another, with a small dialog to choose
 * the target key. TransposeSongDialog shows the form with the current key filled in; on OK it
 * passes the chosen key to TransposeSong. TransposeSong rewrites only the lines that IsChordLine
 * accepts and copies lyric lines unchanged. Each note becomes a position 0 to 11 counted from A,
 * which is shifted by the distance between the keys and written back with flat or sharp spelling.
 * The new chord is fitted to the old chord's column.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ALROREN.Shared;

namespace WA
{
    public class TransposeForm : XtraForm
    {
        #region Variables
        /// <summary>
        /// Both tables are indexed by semitones above A, so a flat spelling and its sharp
        /// equivalent share a position, for example Bb and A# both at 1.
        /// </summary>
        private static readonly string[] chordFlatNotes = { "A", "Bb", "B", "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab" };
        private static readonly string[] chordSharpNotes = { "A", "A#", "B", "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#" };
        /// <summary>
        /// Target keys that use flat spellings; every other target key, including any minor key
        /// written with a trailing m, uses sharps.
        /// </summary>
        private static readonly string[] chordFlatKeys = { "F", "Bb", "Eb", "Ab", "Db", "Gb", "Cb" };
        /// <summary>
        /// H is accepted as a note letter for the UseHChord naming, in which H is B natural and B
        /// is B flat.
        /// </summary>
        private static readonly char[] chordFirstChars = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H' };
        private static readonly char[] chordFlatSharpChars = { 'b', '#' };
        /// <summary>
        /// A line counts as chords only if every character is in this set, so any other
        /// letter marks it as lyrics.
        /// </summary>
        private static readonly char[] chordChars = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'b', '#', 'm', '7', 's', 'u', ' ' };
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblCurrentKey;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private ComboBoxEdit cbKey;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private SimpleButton btnHelp;
        #endregion

        /// <summary>
        /// Private, so the form is only created by TransposeSongDialog.
        /// </summary>
        private TransposeForm()
        {
            InitializeComponent();
            DevExHelper.CheckDialogFormProperties(this);

            WAGlobal.FillComboWithKeys(cbKey.Properties.Items);
        }

        #region Local Events

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, 370.ToString());
        }

        #endregion

        #region Local Routines

        /// <summary>
        /// Strips a trailing m for minor keys and treats Cb as B (position 2). Returns -1 for an
        /// unknown name. Example: "F#m" becomes "F#", found at 9 in the sharp table.
        /// </summary>
        private static int PosOfNote(string n)
        {
            if (n == "Cb")
                return 2;

            if (n.EndsWith("m"))
                n = n.Remove(n.Length - 1, 1);

            for (int x = 0; x < 12; x++)
            {
                if (n == chordFlatNotes[x])
                    return x;
                if (n == chordSharpNotes[x])
                    return x;
            }
            return -1;
        }

        private static bool IsChordLine(string s)
        {
            // rubbish in - rubbish out!
            if (String.IsNullOrEmpty(s)) return false;

            // A leading dot marks a line as chords whatever else it holds.
            if (s[0] == '.') return true;
            foreach (char c in s)
            {
                if (Array.IndexOf(chordChars, c) < 0) return false;
            }
            return true;
        }
        #endregion

        #region Public Routines
        public static bool TransposeSong(string fromKey, string fromLyrics, string toKey, out string toLyrics)
        {
            #region Check if minor/major will conflict
            // Minor is judged only by a trailing m on the key names.
            bool fromMinor = fromKey.EndsWith("m");
            bool toMinor = toKey.EndsWith("m");

            if (fromMinor != toMinor)
            {
                CAMessageBox.DisplayMessage("You cannot transpose from a major key to a minor key or visa-versa");
                toLyrics = fromLyrics;
                return false;
            }
            #endregion
            #region Get start nrs

            bool flat = false;
            foreach (string k in chordFlatKeys)
            {
                if (toKey == k)
                    flat = true;
            }
            int toNrStart = PosOfNote(toKey);
            int fromNrStart = PosOfNote(fromKey);
            // Example: from G (10) to A (0) gives -10, so a D chord (5) becomes -5, wraps to 7 and
            // is written as E.
            int transposeNr = toNrStart - fromNrStart;
            #endregion
            if (transposeNr == 0)
            {
                CAMessageBox.DisplayMessage("No transposition required!");
                toLyrics = fromLyrics;
                return false;
            }

            #region Process line for line

            // Only CRLF breaks split lines. Each line is added back with AppendLine, so the result
            // also ends with a line break.
            string[] lines = fromLyrics.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();

            bool anyChanges = false;

            foreach (string line in lines)
            {
                if (!IsChordLine(line))
                    // no transposing needed
                    sb.AppendLine(line);
                else
                {
                    // find the chords in there
                    string[] chords = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string newLine = line;
                    int index = 0;
                    foreach (string chord in chords)
                    {
                        // The search starts after the previous chord, so a repeated chord such as
                        // "G  G" finds 0 and then 3 rather than the same spot.
                        index = line.IndexOf(chord, index, StringComparison.Ordinal);
                        string toChord = "";
                        int pos = 0;
                        // Walks the chord one character at a time. A note letter plus an optional
                        // b or # is transposed, and everything else, such as m, 7 or sus, is
                        // copied as it is. Example with +2 and sharps: "F#m7" gives "G#m7".
                        while (pos <= chord.Length - 1)
                        {
                            int inc;
                            if (Array.IndexOf(chordFirstChars, chord[pos]) >= 0)
                            {
                                string f;
                                if (pos < chord.Length - 1 && Array.IndexOf(chordFlatSharpChars, chord[pos + 1]) >= 0)
                                    f = chord.Substring(pos, 2);
                                else
                                    f = chord.Substring(pos, 1);
                                inc = f.Length;

                                // In H naming, B and H are turned into standard names before
                                // lookup and turned back after, so the tables only ever see
                                // standard names.
                                if (SongDataSettings.UseHChord)
                                {
                                    if (f == "B")
                                        f = "Bb";
                                    else if (f == "H")
                                        f = "B";
                                }

                                // With valid positions the sum lies between -11 and 22, so a
                                // single add or subtract of 12 brings it into 0 to 11.
                                int p = PosOfNote(f) + transposeNr;
                                if (p > 11)
                                    p = p - 12;
                                else if (p < 0)
                                    p = p + 12;

                                string t = flat ? chordFlatNotes[p] : chordSharpNotes[p];

                                if (SongDataSettings.UseHChord)
                                {
                                    if (t == "B")
                                        t = "H";
                                    else if (t == "Bb")
                                        t = "B";
                                }
                                toChord += t;
                                pos += inc;
                            }
                            else
                            {
                                toChord += chord[pos];
                                pos++;
                            }

                        }

                        LogHelper.LogVerbose($"Replacing {chord} with {toChord} and pos {index}");

                        // we have to align everything to the same start positions
                        if (toChord.Length > chord.Length)
                        {
                            // lyrics must be cut
                            if (index + toChord.Length >= newLine.Length)
                                // new string goes till end greater or equal to total length
                                newLine = newLine.Substring(0, index);         // cut and don't replace, go chord by chord
                            else
                                newLine = newLine.Remove(index, toChord.Length);
                        }
                        else
                        {
                            // A shorter chord is padded with spaces to the old width, for example
                            // "C#" to "D ", so later columns stay where they were.
                            toChord = toChord.PadRight(chord.Length, ' ');
                            newLine = newLine.Remove(index, chord.Length);
                        }
                        newLine = newLine.Insert(index, toChord);
                        // Advanced by the original chord length, because the search runs over the
                        // unchanged original line.
                        index = index + chord.Length;
                    }

                    LogHelper.LogVerbose($"OLD={line}");
                    LogHelper.LogVerbose($"NEW={newLine}");

                    // If no chord line changed, the method returns false and the dialog keeps the
                    // original key and lyrics.
                    if (newLine != line)
                        anyChanges = true;

                    sb.AppendLine(newLine);
                }
            }
            #endregion

            toLyrics = sb.ToString();
            return anyChanges;
        }

        public static bool TransposeSongDialog(string fromKey, string fromLyrics, out string toKey, out string toLyrics)
        {
            TransposeForm form = new TransposeForm();
            // The label's design text holds a {0} placeholder that is replaced with the current
            // key.
            form.lblCurrentKey.Text = string.Format(form.lblCurrentKey.Text, fromKey);
            form.cbKey.Text = fromKey;
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (TransposeSong(fromKey, fromLyrics, form.cbKey.Text, out toLyrics))
                {
                    toKey = form.cbKey.Text;
                    return true;
                }
            }
            // Reached on Cancel, or when TransposeSong reports a major/minor mismatch, the same
            // key, or no change; the caller then gets its inputs back unchanged.
            toKey = fromKey;
            toLyrics = fromLyrics;
            return false;
        }
        #endregion


        #region Windows Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCurrentKey = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.cbKey = new ComboBoxEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnHelp = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbKey.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurrentKey
            // 
            this.lblCurrentKey.Location = new System.Drawing.Point(174, 12);
            this.lblCurrentKey.Name = "lblCurrentKey";
            this.lblCurrentKey.Size = new System.Drawing.Size(183, 13);
            this.lblCurrentKey.TabIndex = 0;
            this.lblCurrentKey.Text = "This song is currently in the key of {0}";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labelControl2.Location = new System.Drawing.Point(79, 31);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(372, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Make sure the chords entered for this song are in this key before proceeding.";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(163, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(98, 13);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Transpose chords to";
            // 
            // cbKey
            // 
            this.cbKey.Location = new System.Drawing.Point(267, 64);
            this.cbKey.Name = "cbKey";
            this.cbKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbKey.Size = new System.Drawing.Size(100, 20);
            this.cbKey.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(147, 111);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 111);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(309, 111);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // TransposeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 146);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbKey);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.lblCurrentKey);
            this.Name = "TransposeForm";
            this.Text = "Transpose";
            ((System.ComponentModel.ISupportInitialize)(this.cbKey.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
