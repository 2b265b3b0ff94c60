using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ALROREN.Shared
{
	/// <summary>The recipients of an e-mail, one address a line (the e-mail form joins them with ';').</summary>
	public class RecipientsForm : XtraForm
	{
		private readonly MemoEdit meRecipients = new MemoEdit { Dock = DockStyle.Fill };

		public RecipientsForm()
		{
			Text = "Recipients";
			ClientSize = new Size(360, 260);
			StartPosition = FormStartPosition.CenterParent;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(meRecipients);
			Controls.Add(buttons);
			CancelButton = cancel;
		}

		public string Recipients
		{
			get
			{
				var list = new List<string>();
				foreach (string s in meRecipients.Text.Split(';', '\r', '\n'))
					if (s.Trim().Length > 0)
						list.Add(s.Trim());
				return string.Join(";", list);
			}
			set { meRecipients.Text = (value ?? "").Replace(";", Environment.NewLine); }
		}
	}

	/// <summary>The files attached to an e-mail: add and remove.</summary>
	public class AttachmentForm : XtraForm
	{
		private readonly ListBoxControl lbFiles = new ListBoxControl { Dock = DockStyle.Fill };

		public AttachmentForm()
		{
			Text = "Attachments";
			ClientSize = new Size(420, 260);
			StartPosition = FormStartPosition.CenterParent;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			var close = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK };
			var remove = new SimpleButton { Text = "Remove" };
			var add = new SimpleButton { Text = "Add..." };
			buttons.Controls.Add(close);
			buttons.Controls.Add(remove);
			buttons.Controls.Add(add);
			Controls.Add(lbFiles);
			Controls.Add(buttons);
			add.Click += (s, e) =>
			{
				using (var dialog = new OpenFileDialog { Multiselect = true })
					if (dialog.ShowDialog() == DialogResult.OK)
						foreach (string file in dialog.FileNames)
							if (!AttachmentList.Contains(file))
							{
								AttachmentList.Add(file);
								lbFiles.Items.Add(file);
							}
			};
			remove.Click += (s, e) =>
			{
				if (lbFiles.SelectedIndex < 0)
					return;
				AttachmentList.Remove((string)lbFiles.SelectedItem);
				lbFiles.Items.RemoveAt(lbFiles.SelectedIndex);
			};
			Shown += (s, e) =>
			{
				lbFiles.Items.Clear();
				foreach (string file in AttachmentList)
					lbFiles.Items.Add(file);
			};
		}

		public readonly List<string> AttachmentList = new List<string>();
	}
}
