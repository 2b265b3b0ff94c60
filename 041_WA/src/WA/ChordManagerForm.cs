/*
 * Presents the WA5Chords table for editing: two text boxes bound to the chord name and starting
 * fret, plus a ChordPainter for the finger grid. The base form drives the cycle. InitializeData
 * configures the table. HandlePositionChange loads the current row's grid cells into the painter.
 * BeforePost writes the painter's grid back into the row so it is saved with the record.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Binding = System.Windows.Forms.Binding;

namespace WA
{
    public class ChordManagerForm : BaseManagerForm
    {
        private IContainer components;
        private DevExpress.XtraEditors.TextEdit teChordName;
        private DevExpress.XtraEditors.TextEdit teStartingFret;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private ChordPainter chordPainter;

        public ChordManagerForm()
        {
            InitializeComponent();
            selectCommand = "select * from WA5Chords order by Chord";
            primaryKey = "UID";
            findColumn = "Chord";
            tableName = "WA5Chords";
            HelpID = 260;
            FirstActiveControl = teChordName;
        }

        protected override void EnableControls(bool enable)
        {
            base.EnableControls(enable);
            chordPainter.Enabled = enable;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            foreach (DataColumn col in dataTable.Columns)
            {
                // Every column is marked hidden before the two calls below adjust Chord and Fret.
                col.ExtendedProperties["Hidden"] = true;
            }
            ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "Chord", "Chord Name", false);
            ALROREN.Shared.DatabaseUtils.UpdateColumn(dataTable, "Fret", "Starting Fret", false);

            dataTable.TableNewRow += delegate(object sender, DataTableNewRowEventArgs args)
                {
                    // Each new row gets a fresh Guid as its UID key.
                    args.Row[primaryKey] = Guid.NewGuid();
                    // default new row to fret 1
                    args.Row["Fret"] = "1";
                };
        }

        protected override void CreateBindings()
        {
            teChordName.DataBindings.Add(new Binding("Text", bindingSource, "Chord", true));
            teStartingFret.DataBindings.Add(new Binding("Text", bindingSource, "Fret", true));
        }

        protected override void HandlePositionChange()
        {
            // Loading replaces all 36 cells, so no marks carry over from the previous row. Refresh
            // then repaints the control at once.
            chordPainter.FromDataSet(currentRow.Row);
            chordPainter.Refresh();
        }

        protected override void BeforePost()
        {
            // Runs before saving so the grid edits made with the mouse reach the row's F and S
            // columns.
            chordPainter.ToDataSet(currentRow.Row);
        }

        private void chordPainterMouseDown(object sender, MouseEventArgs e)
        {
            // The painter's OnMouseDown toggles the cell before it raises this event, so the grid
            // already holds the change here. This handler only reports the modification and
            // repaints.
            EditValueModified();
            chordPainter.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Besides layout, this subscribes chordPainterMouseDown to the painter's MouseDown event.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChordManagerForm));
            this.teChordName = new DevExpress.XtraEditors.TextEdit();
            this.teStartingFret = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.chordPainter = new WA.ChordPainter();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teChordName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStartingFret.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // teChordName
            // 
            this.teChordName.Location = new System.Drawing.Point(81, 80);
            this.teChordName.Name = "teChordName";
            this.teChordName.Size = new System.Drawing.Size(100, 20);
            this.teChordName.TabIndex = 2;
            // 
            // teStartingFret
            // 
            this.teStartingFret.Location = new System.Drawing.Point(81, 106);
            this.teStartingFret.Name = "teStartingFret";
            this.teStartingFret.Size = new System.Drawing.Size(100, 20);
            this.teStartingFret.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 83);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(59, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Chord Name";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 109);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(61, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Starting Fret";
            // 
            // chordPainter
            // 
            this.chordPainter.Location = new System.Drawing.Point(205, 41);
            this.chordPainter.Name = "chordPainter";
            this.chordPainter.Size = new System.Drawing.Size(240, 260);
            this.chordPainter.TabIndex = 6;
            this.chordPainter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chordPainterMouseDown);
            // 
            // ChordManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 484);
            this.Controls.Add(this.chordPainter);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.teChordName);
            this.Controls.Add(this.teStartingFret);
            this.Controls.Add(this.labelControl1);
            this.MinimumSize = new System.Drawing.Size(16, 350);
            this.Name = "ChordManagerForm";
            this.Text = "Chord Manager";
            this.Controls.SetChildIndex(this.labelControl1, 0);
            this.Controls.SetChildIndex(this.teStartingFret, 0);
            this.Controls.SetChildIndex(this.teChordName, 0);
            this.Controls.SetChildIndex(this.labelControl2, 0);
            this.Controls.SetChildIndex(this.chordPainter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teChordName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStartingFret.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
