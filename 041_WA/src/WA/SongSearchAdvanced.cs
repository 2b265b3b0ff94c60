/*
 * Dialog that lets the user pick a song by typing text that is matched against its title and first
 * line. The constructor loads every song whose Lyrics2 is not null, sorted by title, into a
 * DataView and binds it to a grid that shows only Title and FirstLine. Each change to the search
 * box rebuilds the view's RowFilter. The Select and Cancel buttons close the dialog with OK or
 * Cancel, and the caller then reads SelectedRow.
 */
namespace WA
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Text;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using System.Data;

	public class SongSearchAdvanced : DevExpress.XtraEditors.XtraForm
	{
		private readonly DataView dv;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraEditors.TextEdit teSearchText;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
    private System.ComponentModel.IContainer components;
    private DevExpress.Utils.SharedImageCollection sharedImageCollection1;

	
		public SongSearchAdvanced()
		{
			InitializeComponent();
      DataSet ds = ALROREN.Shared.DatabaseUtils.OpenQuery("select * from WA5Songs where Lyrics2 is not null order by Title");
			this.dv = new DataView(ds.Tables[0]);

			// only have fields listed as columns that we really want exposed
			this.gridView.OptionsBehavior.AutoPopulateColumns = false;
      // AutoPopulateColumns is turned off before DataSource is set, so only these two columns
      // appear even though the query returns every song column.
      this.gridView.Columns.AddField("Title").Visible = true;
      DevExpress.XtraGrid.Columns.GridColumn firstLineHeader = this.gridView.Columns.AddField(
        "FirstLine");
			firstLineHeader.Caption = "First Line";
			firstLineHeader.Visible = true;
			this.gridView.BestFitColumns();

			this.gridControl.DataSource = this.dv;
			this.ActiveControl = this.teSearchText;
		}

		public DataRow SelectedRow
		{
			// Returns the row at the grid's focused row handle, so it follows the current filter
			// and sort order.
			get { return this.gridView.GetDataRow(this.gridView.FocusedRowHandle); }
		}

		// search title and first line with the same text
		private void teSearchTextEditValueChanged(object sender, EventArgs e)
		{
			// An empty box clears the filter. Otherwise the text becomes a contains match on both
			// columns; for example, "grace" gives (Title LIKE '*grace*') OR (FirstLine LIKE
			// '*grace*').
			this.dv.RowFilter = ((string)this.teSearchText.EditValue == string.Empty) ? "" :
				string.Format("(Title LIKE '*{0}*') OR (FirstLine LIKE '*{0}*')", 
				EscapeLikeValue((string)this.teSearchText.EditValue));
		}

		/// <summary>
		/// Wraps [, ], * and % in brackets so that DataColumn LIKE matches them as literal
		/// characters, and doubles single quotes so the text stays inside the quoted literal. For
		/// example, "50% off's" becomes "50[%] off''s". A null value gives an empty string.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '[':
					case ']':
					case '*':
					case '%':
						sb.Append('[').Append(c).Append(']');
						break;
					case '\'':
						sb.Append("''");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SongSearchAdvanced));
      this.gridControl = new DevExpress.XtraGrid.GridControl();
      this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.teSearchText = new DevExpress.XtraEditors.TextEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
      this.sharedImageCollection1 = new DevExpress.Utils.SharedImageCollection(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.teSearchText.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).BeginInit();
      this.SuspendLayout();
      // 
      // gridControl
      // 
      this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gridControl.Location = new System.Drawing.Point(12, 57);
      this.gridControl.MainView = this.gridView;
      this.gridControl.Name = "gridControl";
      this.gridControl.Size = new System.Drawing.Size(618, 230);
      this.gridControl.TabIndex = 0;
      this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
      // 
      // gridView
      // 
      this.gridView.GridControl = this.gridControl;
      this.gridView.Name = "gridView";
      this.gridView.OptionsBehavior.Editable = false;
      this.gridView.OptionsCustomization.AllowFilter = false;
      this.gridView.OptionsCustomization.AllowGroup = false;
      this.gridView.OptionsView.ShowGroupPanel = false;
      // 
      // teSearchText
      // 
      this.teSearchText.Location = new System.Drawing.Point(12, 31);
      this.teSearchText.Name = "teSearchText";
      this.teSearchText.Size = new System.Drawing.Size(400, 20);
      this.teSearchText.TabIndex = 1;
      this.teSearchText.EditValueChanged += new System.EventHandler(this.teSearchTextEditValueChanged);
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(12, 12);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(191, 13);
      this.labelControl1.TabIndex = 2;
      this.labelControl1.Text = "Enter text to search Title and First Line:";
      // 
      // simpleButton1
      // 
      this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.simpleButton1.Location = new System.Drawing.Point(474, 302);
      this.simpleButton1.Name = "simpleButton1";
      this.simpleButton1.Size = new System.Drawing.Size(75, 23);
      this.simpleButton1.TabIndex = 3;
      this.simpleButton1.Text = "Select";
      // 
      // simpleButton2
      // 
      this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.simpleButton2.Location = new System.Drawing.Point(555, 302);
      this.simpleButton2.Name = "simpleButton2";
      this.simpleButton2.Size = new System.Drawing.Size(75, 23);
      this.simpleButton2.TabIndex = 4;
      this.simpleButton2.Text = "Cancel";
      // 
      // sharedImageCollection1
      // 
      this.sharedImageCollection1.ImageSource.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("sharedImageCollection1.ImageSource.ImageStream")));
      this.sharedImageCollection1.ParentControl = this;
      // 
      // SongSearchAdvanced
      // 
      this.AcceptButton = this.simpleButton1;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.simpleButton2;
      this.ClientSize = new System.Drawing.Size(642, 337);
      this.Controls.Add(this.simpleButton2);
      this.Controls.Add(this.simpleButton1);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.teSearchText);
      this.Controls.Add(this.gridControl);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SongSearchAdvanced";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Song Search";
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.teSearchText.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
