/*
 * Shows one text field in a modal memo dialog for viewing or editing: a song's lyrics loaded from
 * the database, or the display text or comments of a row the caller supplies. Each static entry
 * point builds the form, fills the memo and writes the text back only when OK is pressed. Lyrics
 * are saved and journalled at once; the other two only change the row, and saving is left to the
 * caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using ALROREN.Shared;
using DevExpress.XtraEditors;


namespace WA
  {
  public class LyricsForm : DevExpress.XtraEditors.XtraForm
    {
    private System.ComponentModel.IContainer components;
    private PanelControl panelControl1;
    private SimpleButton btnCancel;
    private SimpleButton btnOK;
    private MemoEdit memoEdit;

    /// <summary>
    /// When not editable, the memo is read-only and OK is disabled, so the dialog can only end as
    /// Cancel and nothing is written back.
    /// </summary>
    private LyricsForm(bool editable)
      {
      InitializeComponent();
      
      memoEdit.Font = WAGlobal.Instance.LyricsFont.Font;

      if (!editable)
        {
        memoEdit.Properties.ReadOnly = true;
        btnOK.Enabled = false;
        }
      }

    //--------------------------------------------------------------------------
    public static void EditPresentationLyrics(string songName, string songID, bool editable)
      {
      Guid parsedID;
      // A song ID that does not parse as a GUID returns silently without opening the dialog.
      if (!Guid.TryParse(songID, out parsedID))
        return;

      DataSet dataSet = new DataSet();
      // The adapter is built on the same query so that the Update below can write the edited row
      // back.
      DbDataAdapter dataAdapter = DatabaseUtils.CreateDetailDataAdapter(dataSet, "select * from WA5Songs where SongID='" + songID + "'");
      DatabaseUtils.FillDataSet(dataAdapter, dataSet, "select * from WA5Songs where SongID='" + songID + "'");

      // Expects the query to return at least one row; an empty result throws here.
      DataRow row = dataSet.Tables[0].Rows[0];

      // The form is editable when the change button is hidden or the caller passes true.
      LyricsForm form = new LyricsForm(!Global.ShowChangeButton | editable);
      form.Text = songName;
      form.memoEdit.Text = (string)row["Lyrics2"];

      if (form.ShowDialog() == DialogResult.OK)
        {
        // Unchanged text skips both the database update and the journal entry.
        if (!form.memoEdit.Text.Equals((string)row["Lyrics2"]))
          {
          row["Lyrics2"] = form.memoEdit.Text;
          dataAdapter.Update(dataSet.Tables[0]);
          DatabaseUtils.PostJournalChanges("WA5Songs", System.Guid.Parse(songID), JournalAction.Modified);
          }
        }
      }

    //--------------------------------------------------------------------------
    public static void EditDisplayText(DataRow row, bool editable)
      {
      LyricsForm form = new LyricsForm(!Global.ShowChangeButton | editable);

      // A null title is replaced with an empty string even if the dialog is later cancelled.
      if (row["TheText"] == System.DBNull.Value)
        row["TheText"] = string.Empty;

      if ((string)row["TheText"] == string.Empty)
        form.Text = "<No Title>";
      else
        form.Text = (string)row["TheText"];

      if (row["TxtDisplay"] != System.DBNull.Value)
        form.memoEdit.Text = (string)row["TxtDisplay"];

      // On OK the row is overwritten even when the text is unchanged.
      if (form.ShowDialog() == DialogResult.OK)
        row["TxtDisplay"] = form.memoEdit.Text;
      }

    //--------------------------------------------------------------------------
    public static void EditComments(DataRow row, bool editable)
      {
      LyricsForm form = new LyricsForm(!Global.ShowChangeButton | editable);

      if (row["TheText"] == System.DBNull.Value)
        row["TheText"] = string.Empty;

      if ((string)row["TheText"] == string.Empty)
        form.Text = "<No Title>";
      else
        form.Text = (string)row["TheText"];

      if (row["Comments"] != System.DBNull.Value)
        form.memoEdit.Text = (string)row["Comments"];

      if (form.ShowDialog() == DialogResult.OK)
        row["Comments"] = form.memoEdit.Text;
      }

    //--------------------------------------------------------------------------
    protected override void Dispose(bool disposing)
      {
      // The component container is disposed only on an explicit Dispose, not from the finalizer.
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
      }

    //--------------------------------------------------------------------------
    private void InitializeComponent()
      {
      panelControl1 = new PanelControl();
      btnCancel = new SimpleButton();
      btnOK = new SimpleButton();
      memoEdit = new MemoEdit();
      ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
      panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)memoEdit.Properties).BeginInit();
      SuspendLayout();

      // panelControl1
      panelControl1.Controls.Add(btnCancel);
      panelControl1.Controls.Add(btnOK);
      panelControl1.Dock = DockStyle.Bottom;
      panelControl1.Location = new System.Drawing.Point(0, 326);
      panelControl1.Name = "panelControl1";
      panelControl1.Size = new System.Drawing.Size(552, 53);
      panelControl1.TabIndex = 0;

      // btnCancel
      btnCancel.Anchor = AnchorStyles.Right;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new System.Drawing.Point(279, 18);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new System.Drawing.Size(75, 23);
      btnCancel.TabIndex = 1;
      btnCancel.Text = "Cancel";

      // btnOK
      btnOK.Anchor = AnchorStyles.Right;
      btnOK.DialogResult = DialogResult.OK;
      btnOK.Location = new System.Drawing.Point(198, 18);
      btnOK.Name = "btnOK";
      btnOK.Size = new System.Drawing.Size(75, 23);
      btnOK.TabIndex = 0;
      btnOK.Text = "OK";

      // memoEdit
      memoEdit.Dock = DockStyle.Fill;
      memoEdit.Location = new System.Drawing.Point(0, 0);
      memoEdit.Name = "memoEdit";
      memoEdit.Size = new System.Drawing.Size(552, 326);
      memoEdit.TabIndex = 1;

      // LyricsForm
      AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(552, 379);
      Controls.Add(memoEdit);
      Controls.Add(panelControl1);
      Name = "LyricsForm";
      Text = "View/Edit Presentation Lyrics";
      ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
      panelControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)memoEdit.Properties).EndInit();
      ResumeLayout(false);
      }
    }

  }
