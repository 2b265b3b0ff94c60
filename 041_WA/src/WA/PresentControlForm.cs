/*
 * Acts as the operator's control panel for a running presentation, mirroring the SetItems
 * singleton. Initialize builds a tree with one top-level node per set item and one child per
 * roadmap entry, then subscribes to the singleton's item and slide events. Clicks in the tree,
 * thumbnail list and toolbar write ItemIndex and SlideIndex or call SetItems navigation. The
 * resulting events switch the preview between lyrics plus picture and PowerPoint thumbnails, and
 * focus the matching node. Two suppress flags stop the form's own programmatic selections from
 * being written back to SetItems. Other keys go to SetManagerForm.PresentForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace WA
{
	public partial class PresentControlForm : XtraForm
	{
		#region Fields

		/// <summary>
		/// Set while the form itself loads nodes or moves the focus, so treeListFocusedNodeChanged
		/// returns without changing the presentation.
		/// </summary>
		private bool suppressNodeChange;
		/// <summary>
		/// Renders the preview image at the pictureEdit size fixed in the constructor.
		/// </summary>
		private readonly PresentScreen presentScreen;
		/// <summary>
		/// Set while ShowHidePowerPoint or UpdateOnSlideChange changes the list selection, so
		/// listBoxControlSelectedIndexChanged does not echo it back.
		/// </summary>
		private bool suppressListBoxChangeEvent;
		/// <summary>
		/// Starts true, matching image index 13 given to bbAudioEnabled in the designer.
		/// </summary>
		private bool audioEnabled = true;

		#endregion Fields

		#region FormOverrides

		/// <summary>
		/// Removes the handlers added in Initialize, so the singleton stops calling into this form
		/// after it closes.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			SetItems.Instance.OnItemChanged -= SetItemsOnItemChanged;
			SetItems.Instance.OnSlideChanged -= SetItemsOnSlideChanged;
			base.OnClosing(e);
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			ActiveControl = treeList;
		}

		#endregion FormOverrides

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion IDisposable

		#region TreeView Methods


		/// <summary>
		/// Child order follows the roadmap, and each segment whose key matches a roadmap entry adds
		/// a child. A roadmap of V1, C, V2, C gives four children, with C appearing twice. This
		/// keeps child positions equal to SlideIndex, which UpdateOnSlideChange and
		/// treeListFocusedNodeChanged rely on.
		/// </summary>
		private void AddOneItemToTreeList(SetItem item)
		{
			var node = treeList.AppendNode(new[] { item.Title }, null);
			node.StateImageIndex = (int)item.ItemType;
			foreach (var roadmapEntry in item.Roadmap)
			{
				foreach (var segment in item.Segments)
				{
					if (segment.Key == roadmapEntry)
					{
						string itemTitle;
						if (item.IsPowerPoint)
						{
							// The slide is looked up by the segment's position in Segments, not by
							// its key. An empty title falls back to "Slide <key>".
							var itemIndex = item.Segments.IndexOf(segment);
							var slideTitle = item.Presentation.GetSlideTitle(itemIndex);

							itemTitle = segment.Key + " - " + (string.IsNullOrEmpty(slideTitle) ? "Slide " + segment.Key : slideTitle ?? "");
						}
						else if (item.IsVideo)
							itemTitle = "Display Video (click Play to start)";
						else if (item.IsPhoto)
							itemTitle = "Display Photo";
						else
						{
							// An item with no lyrics, or a segment whose begin line is after its
							// end line, is labelled with its key only.
							if (item.Lyrics.Count == 0 || segment.BeginLine > segment.EndLine)
								itemTitle = segment.Key + " - ";
							else
							{
								// Uses the segment's first lyric line and drops a leading
								// three-character bold or italic tag, so "<b>Amazing grace"
								// becomes "V1 - Amazing grace".
								itemTitle = item.Lyrics[segment.BeginLine];
								if (itemTitle.StartsWith("<b>") || itemTitle.StartsWith("<i>"))
									itemTitle = itemTitle.Substring(3);
								itemTitle = segment.Key + " - " + itemTitle;
							}
						}
						treeList.AppendNode(new[] { itemTitle }, node);
					}
				}
			}
		}

		#endregion TreeView Methods

		#region Methods

		/// <summary>
		/// Returns at once once nodes exist, so repeated calls neither reload the tree nor
		/// subscribe twice. Songs added later are appended by bbAddSongItemClick instead.
		/// </summary>
		public void Initialize()
		{
			if (treeList.Nodes.Count > 0)
				return;

			suppressNodeChange = true;
			treeList.ClearNodes();
			treeList.BeginUnboundLoad();
			foreach (var item in SetItems.Instance.Items)
			{
				AddOneItemToTreeList(item);
			}
			treeList.EndUnboundLoad();
			suppressNodeChange = false;

			SetItems.Instance.OnItemChanged += SetItemsOnItemChanged;
			SetItems.Instance.OnSlideChanged += SetItemsOnSlideChanged;
		}

		/// <summary>
		/// Each navigation button is disabled at its boundary of the set.
		/// </summary>
		private void UpdateButtons()
		{
			bbPrevItem.Enabled = !SetItems.Instance.IsFirstItem();
			bbPrevSlide.Enabled = !SetItems.Instance.IsVeryFirstSlide();
			bbNextItem.Enabled = !SetItems.Instance.IsLastItem();
			bbNextSlide.Enabled = !SetItems.Instance.IsVeryLastSlide();
		}

		/// <summary>
		/// Tag holds the item whose slides are listed. If that is not the current item, the item is
		/// switched first, so that the slide index then applies to the right item.
		/// </summary>
		void listBoxControlSelectedIndexChanged(object sender, EventArgs e)
		{
			if (suppressListBoxChangeEvent)
				return;
			int slideIndex = listBoxControl.SelectedIndex;
			int shownItemIndex = (int)listBoxControl.Tag;
			if (shownItemIndex != SetItems.Instance.ItemIndex)
			{
				SetItems.Instance.WaitForSlideChange = true;
				SetItems.Instance.ItemIndex = shownItemIndex;
			}
			SetItems.Instance.SlideIndex = slideIndex;
		}

		/// <summary>
		/// Owner-draws each empty list entry as a centred slide thumbnail on a blue (selected) or
		/// white background. With a 1024x768 slide the ratio is 0.75. If ItemHeight is 233, the
		/// height is 223 and the width is round(223/0.75) = 297. In a 300-wide row the horizontal
		/// offset is (300-297)/2 = 1. Wider images are limited to the row width instead.
		/// </summary>
		void listBoxControlDrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			Brush backgroundBrush = (e.Index == listBoxControl.SelectedIndex) ?
				new SolidBrush(Color.Blue) : new SolidBrush(Color.White);

			e.Graphics.FillRectangle(backgroundBrush, e.Bounds);

			Presentation presentation = SetItems.Instance.Items[(int)listBoxControl.Tag].Presentation;
			Image slideImage = presentation.GetSlideImage(e.Index);
			if (slideImage != null)
			{
				float heightToWidth = (float)slideImage.Height / slideImage.Width;	// e.g. height of a 4:3 image is 3/4 of width, so 0.75
				// assume box is taller than it is wider
				int imageThumbnailHeight = listBoxControl.ItemHeight - 10;			// -10 for margins
				int imageThumbnailWidth = (int)Math.Round(imageThumbnailHeight / heightToWidth);
				if(imageThumbnailWidth > e.Bounds.Width)			// but sometimes the screen is wider than it is tall
				{
					imageThumbnailWidth = e.Bounds.Width - 10;		// -10 for margins
					imageThumbnailHeight = (int)Math.Round((imageThumbnailWidth * heightToWidth));
				}
				// Since width is less than item width, adjust to center image horizontally
				int horizontalOffset = (e.Bounds.Width - imageThumbnailWidth) / 2;
				// center the image vertically
				int verticalOffset = (e.Bounds.Height - imageThumbnailHeight) / 2;

				var dest = new Rectangle(e.Bounds.Left + horizontalOffset, e.Bounds.Top + verticalOffset,
					imageThumbnailWidth, imageThumbnailHeight);
				e.Graphics.DrawImage(slideImage, dest);

			}
			// Stops the default drawing of the empty item text.
			e.Handled = true;
		}

		/// <summary>
		/// Visibility is only swapped when the other mode is showing. For PowerPoint the list is
		/// rebuilt with one blank entry per segment, and the first entry is selected with events
		/// suppressed, so that previewing does not move the presentation.
		/// </summary>
		private void ShowHidePowerPoint(int newIndex)
		{
			SetItem item = SetItems.Instance.Items[newIndex];
			if (item.IsPowerPoint)
			{
				if (pictureEdit.Visible) //If the picture is visible, show the power point instead....
				{
					listBoxControl.Visible = true;
					pictureEdit.Visible = false;
					memoEdit.Visible = false;
					lblCurrentSong.Text = "PowerPoint Presentation";
				}
				suppressListBoxChangeEvent = true;
				listBoxControl.BeginUpdate();
				listBoxControl.Items.Clear();
				listBoxControl.Tag = newIndex; // Use the tag to hold the current item that is displayed in the listbox.
				for (int i = 0; i < item.Segments.Count; i++)
				{
					listBoxControl.Items.Add("");
				}
				listBoxControl.EndUpdate();
				listBoxControl.SelectedIndex = 0; //Set the point at the beginning
				suppressListBoxChangeEvent = false;
			}
			else
			{
				if (listBoxControl.Visible) //If the power point is visible, hide it and show the picture and lyrics...
				{
					pictureEdit.Visible = true;
					memoEdit.Visible = true;

					listBoxControl.Visible = false;
					lblCurrentSong.Text = "Current Song";
				}
				//Now, lets put the text into the control...
				var sb = new System.Text.StringBuilder();
				// Copies each AllLyrics entry except the last into the memo, one per line.
				for (int i = 0; i < item.AllLyrics.Count - 1; i++)
				{
					sb.AppendLine(item.AllLyrics[i]);
				}
				memoEdit.Text = sb.ToString();
			}
		}

		/// <summary>
		/// Focuses child SlideIndex of top-level node ItemIndex with node events suppressed. The
		/// asserts log when the indices fall outside the singleton's or the tree's range. The
		/// preview is then refreshed: for songs the screen is rendered into pictureEdit, and for
		/// PowerPoint newIndex is selected in the thumbnail list.
		/// </summary>
		private void UpdateOnSlideChange(int newIndex)
		{
			suppressNodeChange = true;
			LogHelper.Assert(SetItems.Instance.ItemIndex >= 0, "PresentControlForm.UpdateOnSlideChange: ItemIndex < 0");
			LogHelper.Assert(SetItems.Instance.ItemIndex < SetItems.ItemCount, "PresentControlForm.UpdateOnSlideChange: ItemIndex >= item count");
			LogHelper.Assert(SetItems.Instance.SlideIndex >= 0, "PresentControlForm.UpdateOnSlideChange: SlideIndex < 0");
			LogHelper.Assert(SetItems.Instance.SlideIndex < SetItems.Instance.CurrentItem.Roadmap.Count, "PresentControlForm.UpdateOnSlideChange: SlideIndex >= roadmap count");
			LogHelper.Assert(SetItems.Instance.ItemIndex < treeList.Nodes.Count, "PresentControlForm.UpdateOnSlideChange: ItemIndex >= node count");
			TreeListNode item = treeList.Nodes[SetItems.Instance.ItemIndex];
			LogHelper.Assert(SetItems.Instance.SlideIndex < item.Nodes.Count, "PresentControlForm.UpdateOnSlideChange: SlideIndex >= node count");
			treeList.FocusedNode = item.Nodes[SetItems.Instance.SlideIndex];
			suppressNodeChange = false;

			if (!SetItems.Instance.CurrentItem.IsPowerPoint)
			{
				pictureEdit.Image = (Image)presentScreen.GetImage();
				pictureEdit.Update();
			}
			else
			{
				suppressListBoxChangeEvent = true;
				listBoxControl.SelectedIndex = newIndex;
				suppressListBoxChangeEvent = false;
			}
		}

		/// <summary>
		/// Used to marshal UpdateOnSlideChange onto the form's thread.
		/// </summary>
		private delegate void UpdateDelegate(int newIndex);

		#endregion Methods

		#region Event Handlers

		private void SetItemsOnSlideChanged(object sender, int newIndex)
		{
			LogHelper.LogVerbose(	string.Format("PresentControlForm.OnSlideChanged newIndex={0}", newIndex));
			// The event can arrive from another thread. Invoke runs the update synchronously on
			// the UI thread.
			if (InvokeRequired)
				Invoke(new UpdateDelegate(UpdateOnSlideChange), new object[] { newIndex });
			else
				UpdateOnSlideChange(newIndex);
		}

		private void SetItemsOnItemChanged(object sender, int newIndex)
		{
			LogHelper.LogVerbose(string.Format("PresentControlForm.OnItemChanged newIndex={0}", newIndex));
			ShowHidePowerPoint(newIndex);
			// The play, pause, stop and audio buttons are enabled only for items with a video
			// background.
			var isVideo = SetItems.Instance.Items[newIndex].VideoBackground;
			bbVideoPause.Enabled = isVideo;
			bbVideoPlay.Enabled = isVideo;
			bbVideoStop.Enabled = isVideo;
			bbAudioEnabled.Enabled = isVideo;

		}

		private void treeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if (suppressNodeChange)
				return;
			LogHelper.LogVerbose(	string.Format("treeListFocusedNodeChanged: e.Node.Level={0}", e.Node.Level));
			// A top-level node only changes the preview. A child node moves the presentation to
			// its parent's position in the tree and to its own position among its siblings.
			if (e.Node.Level == 0)
				ShowHidePowerPoint(treeList.Nodes.IndexOf(e.Node));
			else
			{
				SetItems.Instance.WaitForSlideChange = true;
				SetItems.Instance.ItemIndex = treeList.Nodes.IndexOf(e.Node.ParentNode);
				SetItems.Instance.SlideIndex = e.Node.ParentNode.Nodes.IndexOf(e.Node);
			}
		}

		private void treeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Leaves the tree's default cell drawing in place.
			e.Handled = false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Escape (character 27) closes the panel. Every other character is passed on, so the
			// presentation can be driven from here.
			if (e.KeyChar == 27)
			{
				Close();
				e.Handled = true;
			}
			else
			{
				SetManagerForm.PresentForm.HandleKeyPress(e);
			}
			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// F16 closes the panel, Ctrl+F opens the add-song search, and other keys are forwarded
			// to the presentation form.
			if (e.KeyCode == Keys.F16)
			{
				Close();
				e.Handled = true;
			}
			else if (e.Control && e.KeyCode == Keys.F)
				bbAddSongItemClick(null, null);
			else
			{
				SetManagerForm.PresentForm.HandleKeyDown(e);
			}
			base.OnKeyDown(e);
		}

		#endregion Event Handlers

		#region ButtonHandlers

		private void bbPrevItemItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetItems.Instance.GotoPrevItem();
		}

		private void bbPrevSlideItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetItems.Instance.GotoPrevSlide();
		}

		private void bbNextSlideItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetItems.Instance.GotoNextSlide();
		}

		private void bbNextItemItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetItems.Instance.GotoNextItem();
		}

		private void bbCollapseTreeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			treeList.CollapseAll();
		}

		private void bbExpandTreeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			treeList.ExpandAll();
		}

		private void bbToggleLyricsItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetItems.Instance.ToggleBlankScreen();
		}

		private void bbAddSongItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			var songSearchForm = new SongSearchAdvanced();
			if (songSearchForm.ShowDialog() == DialogResult.OK)
			{
				SetItems.Instance.AddSetItem(songSearchForm.SelectedRow);
				// Treats the last entry in Items as the newly added song and appends only that
				// node.
				AddOneItemToTreeList(SetItems.Instance.Items[SetItems.Instance.Items.Count - 1]);
			}
		}

		private void bbVideoPlayItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetManagerForm.PresentForm.VideoPlay();
		}

		private void bbVideoPauseItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetManagerForm.PresentForm.VideoPause();
		}

		private void bbVideoStopItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SetManagerForm.PresentForm.VideoStop();
		}

		// ReSharper disable once UnusedMember.Local - method is used
		private void bbAudioEnabledItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			audioEnabled = !audioEnabled;
			// Image 13 shows audio on and image 1 shows it off. The new state is pushed to the
			// presentation form.
			bbAudioEnabled.ImageIndex = audioEnabled ? 13 : 1;
			SetManagerForm.PresentForm.AudioEnabled = audioEnabled;
		}

		#endregion ButtonHandlers

		#region Help Buttons

		private void btnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		private void btnHelpClick(object sender, EventArgs e)
		{
			// Opens topic 250 of the WA.chm help file.
			Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "250"); // The first string is the HLP or CHM file.
		}

		#endregion Help Buttons

		public PresentControlForm()
		{
			InitializeComponent();
			StartPosition = FormStartPosition.Manual;
			Rectangle primaryScreenSize = Screen.PrimaryScreen.Bounds;

			// When the form is taller than the primary screen, it shrinks by the overflow plus 20
			// px. For a 600 px screen and a 660 px form that is 80 px. The form, tree, list and
			// memo lose that height, and the picture moves up by the same amount.
			if (primaryScreenSize.Height < Height)
			{
				// Adjust size of form to fit, reducing the size of the controls except the toolbar
				int newHeight = Height - primaryScreenSize.Height + 20;
				Height -= newHeight;
				treeList.Height -= newHeight;
				listBoxControl.Height -= newHeight;
				pictureEdit.Top -= newHeight;
				memoEdit.Height -= newHeight;
			}

			Left = (primaryScreenSize.Width / 2) - (Width / 2);

			Top = (primaryScreenSize.Height / 2) - (Height / 2);

			// Both previews take the aspect ratio of the presentation monitor. A 1920x1080 monitor
			// gives 0.5625, which makes the 300-wide picture 169 high and the 310-wide list items
			// 174 high.
			Rectangle bounds = Screen.AllScreens[PresentSettings.MonitorNr].Bounds;
			float heightToWidth = (float)bounds.Height / bounds.Width;

			// Size of the Thumbnail pictures show in the present control
			pictureEdit.Height = (int)Math.Round((pictureEdit.Width * heightToWidth));

			// Created after pictureEdit is resized, so rendered images match the preview box.
			presentScreen = new PresentScreen(pictureEdit.Width, pictureEdit.Height){ SuppressFontStyle = true };// Don't show any styles in the control

			pictureEdit.BorderStyle = BorderStyle.FixedSingle;

			// Set list box control item size to match ratio of the presentation size to match
			// the presentation aspect
			listBoxControl.ItemHeight = (int)Math.Round((listBoxControl.Width * heightToWidth));
		}
	}
}
