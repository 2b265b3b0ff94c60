/*
 * Lets the user edit each list in Global.SelectionLists, chosen with a radio group, in a list box
 * with add, delete and reorder buttons. The list box holds a working copy. Whenever the selection
 * changes, and again when the form closes, its items are written back into the list last shown,
 * tracked by lastItem, before the next list is loaded. Closing then saves all lists through
 * Global.WriteSettings.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace ALROREN.Shared
{
   public class SelectionListsForm : DevExpress.XtraEditors.XtraForm
   {
      #region Private Members
      private System.ComponentModel.IContainer components = null;
      private DevExpress.XtraEditors.SimpleButton btnHelp;
      private DevExpress.XtraEditors.SimpleButton btnClose;
      private DevExpress.XtraEditors.RadioGroup radioGroup;
      private DevExpress.XtraEditors.ListBoxControl listBox;
      private DevExpress.XtraEditors.SimpleButton btnAdd;
      private DevExpress.XtraEditors.SimpleButton btnDelete;
      private DevExpress.XtraEditors.SimpleButton btnUp;
      private DevExpress.XtraEditors.SimpleButton btnDown;
      #endregion

      /// <summary>
      /// Index of the list whose items are in listBox, or -1 before any list is loaded, when there
      /// is nothing to write back.
      /// </summary>
      private int lastItem = -1;

      #region Constructors
      public SelectionListsForm()
      {
         InitializeComponent();
         //
         radioGroup.Properties.Items.Clear();

         // The designer's captions are replaced by one item per selection list, in the same order,
         // so a radio index is also an index into Global.SelectionLists.
         foreach (SelectionList list in Global.SelectionLists)
         {
            radioGroup.Properties.Items.Add(new RadioGroupItem(null, list.Description));
         }
         //
         radioGroup.SelectedIndex = 0;
      }
      #endregion

      #region Event Handlers
      private void SelectionListsFormFormClosing(object sender, FormClosingEventArgs e)
      {
         // Calling the handler with the index unchanged writes the list box back into the current
         // list; reloading that same list afterwards changes nothing.
         radioGroupPropertiesSelectedIndexChanged(null, null);

         Global.WriteSettings(null);
      }

      private void radioGroupPropertiesSelectedIndexChanged(object sender, EventArgs e)
      {
         if (lastItem != -1)
         {
            // The stored list is cleared and refilled in list box order, so additions, deletions
            // and moves since the last switch are kept. For example, switching from list 2 to list
            // 5 saves the box into list 2, loads list 5 and sets lastItem to 5.
            System.Collections.Generic.List<string> aList = Global.SelectionLists[lastItem].List;
            aList.Clear();

            foreach (string theString in listBox.Items)
            {
               aList.Add(theString);
            }
         }
         //
         listBox.Items.Clear();

         System.Collections.Generic.List<string> theList = Global.SelectionLists[radioGroup.SelectedIndex].List;
         listBox.Items.AddRange(theList.ToArray());

         lastItem = radioGroup.SelectedIndex;
      }

      private void btnAddClick(object sender, EventArgs e)
      {
         string ans = InputBoxForm.InputBox("Enter New Item", "New item");

         // A cancelled or empty entry is not added; new items go at the end and are saved only on
         // the next switch or on close.
         if (!string.IsNullOrEmpty(ans))
         {
            listBox.Items.Add(ans);
         }
      }

      private void btnDeleteClick(object sender, EventArgs e)
      {
         if ((listBox.Items.Count > 0) && (listBox.SelectedIndex >= 0))
         {
            listBox.Items.RemoveAt(listBox.SelectedIndex);
         }
      }

      private void btnUpClick(object sender, EventArgs e)
      {
         // Swaps the selected item with the one above and keeps it selected; with item 2 selected,
         // items 1 and 2 change places and the selection moves to 1.
         if ((listBox.Items.Count > 1) && (listBox.SelectedIndex > 0))
         {
            string current = (string)listBox.Items[listBox.SelectedIndex];
            string previous = (string)listBox.Items[listBox.SelectedIndex - 1];
            //
            listBox.Items[listBox.SelectedIndex] = previous;
            listBox.Items[listBox.SelectedIndex - 1] = current;
            //
            listBox.SelectedIndex = listBox.SelectedIndex - 1;
         }
      }

      private void btnDownClick(object sender, EventArgs e)
      {
         // The last item cannot move down. With nothing selected the index is -1, so nothing
         // is moved then.
         if ((listBox.Items.Count > 1) && (listBox.SelectedIndex >= 0) && (listBox.SelectedIndex < (listBox.Items.Count - 1)))
         {
            string current = (string)listBox.Items[listBox.SelectedIndex];
            string next = (string)listBox.Items[listBox.SelectedIndex + 1];
            //
            listBox.Items[listBox.SelectedIndex] = next;
            listBox.Items[listBox.SelectedIndex + 1] = current;
            //
            listBox.SelectedIndex = listBox.SelectedIndex + 1;
         }
      }

      private void btnCloseClick(object sender, EventArgs e)
      {
         // Closing raises FormClosing, which writes back the shown list and saves all lists.
         Close();
      }

      private void btnHelpClick(object sender, EventArgs e)
      {
         Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "340");
      }
      #endregion

      #region Designer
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
         btnHelp = new DevExpress.XtraEditors.SimpleButton();
         btnClose = new DevExpress.XtraEditors.SimpleButton();
         radioGroup = new DevExpress.XtraEditors.RadioGroup();
         listBox = new DevExpress.XtraEditors.ListBoxControl();
         btnAdd = new DevExpress.XtraEditors.SimpleButton();
         btnDelete = new DevExpress.XtraEditors.SimpleButton();
         btnUp = new DevExpress.XtraEditors.SimpleButton();
         btnDown = new DevExpress.XtraEditors.SimpleButton();
         ((System.ComponentModel.ISupportInitialize)(radioGroup.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(listBox)).BeginInit();
         SuspendLayout();
         //
         // btnHelp
         //
         btnHelp.Location = new System.Drawing.Point(481, 401);
         btnHelp.Name = "btnHelp";
         btnHelp.Size = new System.Drawing.Size(75, 23);
         btnHelp.TabIndex = 7;
         btnHelp.Text = "Help";
         btnHelp.Click += new EventHandler(btnHelpClick);
         //
         // btnClose
         //
         btnClose.DialogResult = DialogResult.OK;
         btnClose.Location = new System.Drawing.Point(400, 401);
         btnClose.Name = "btnClose";
         btnClose.Size = new System.Drawing.Size(75, 23);
         btnClose.TabIndex = 6;
         btnClose.Text = "Close";
         btnClose.Click += new EventHandler(btnCloseClick);
         //
         // radioGroup
         //
         radioGroup.Location = new System.Drawing.Point(12, 12);
         radioGroup.Name = "radioGroup";
         radioGroup.Properties.Items.AddRange(new RadioGroupItem[] {
            new RadioGroupItem(null, "Song Theme"),
            new RadioGroupItem(null, "Song Time Signature"),
            new RadioGroupItem(null, "Set Description"),
            new RadioGroupItem(null, "Set Free Text"),
            new RadioGroupItem(null, "Member City"),
            new RadioGroupItem(null, "Member State/Province"),
            new RadioGroupItem(null, "Member Postal Code"),
            new RadioGroupItem(null, "Member Role"),
            new RadioGroupItem(null, "Member Church")});
         radioGroup.Properties.SelectedIndexChanged += new EventHandler(radioGroupPropertiesSelectedIndexChanged);
         radioGroup.Size = new System.Drawing.Size(255, 330);
         radioGroup.TabIndex = 0;
         //
         // listBox
         //
         listBox.Location = new System.Drawing.Point(282, 12);
         listBox.Name = "listBox";
         listBox.Size = new System.Drawing.Size(282, 308);
         listBox.TabIndex = 1;
         //
         // btnAdd
         //
         btnAdd.Location = new System.Drawing.Point(282, 329);
         btnAdd.Name = "btnAdd";
         btnAdd.Size = new System.Drawing.Size(70, 23);
         btnAdd.TabIndex = 2;
         btnAdd.Text = "&Add";
         btnAdd.Click += new EventHandler(btnAddClick);
         //
         // btnDelete
         //
         btnDelete.Location = new System.Drawing.Point(354, 329);
         btnDelete.Name = "btnDelete";
         btnDelete.Size = new System.Drawing.Size(70, 23);
         btnDelete.TabIndex = 3;
         btnDelete.Text = "&Delete";
         btnDelete.Click += new EventHandler(btnDeleteClick);
         //
         // btnUp
         //
         btnUp.Location = new System.Drawing.Point(426, 329);
         btnUp.Name = "btnUp";
         btnUp.Size = new System.Drawing.Size(70, 23);
         btnUp.TabIndex = 4;
         btnUp.Text = "Up";
         btnUp.Click += new EventHandler(btnUpClick);
         //
         // btnDown
         //
         btnDown.Location = new System.Drawing.Point(496, 329);
         btnDown.Name = "btnDown";
         btnDown.Size = new System.Drawing.Size(72, 23);
         btnDown.TabIndex = 5;
         btnDown.Text = "Down";
         btnDown.Click += new EventHandler(btnDownClick);
         //
         // SelectionListsForm
         //
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new System.Drawing.Size(576, 436);
         Controls.Add(btnDown);
         Controls.Add(btnUp);
         Controls.Add(btnDelete);
         Controls.Add(btnAdd);
         Controls.Add(listBox);
         Controls.Add(radioGroup);
         Controls.Add(btnHelp);
         Controls.Add(btnClose);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "SelectionListsForm";
         StartPosition = FormStartPosition.CenterScreen;
         Text = "Selection Lists";
         FormClosing += new FormClosingEventHandler(SelectionListsFormFormClosing);
         ((System.ComponentModel.ISupportInitialize)(radioGroup.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(listBox)).EndInit();
         ResumeLayout(false);
      }
      #endregion

   }
}
