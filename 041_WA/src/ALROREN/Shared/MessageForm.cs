using System.Drawing;
using System.Windows.Forms;

namespace ALROREN.Shared
{
	/// <summary>A small borderless window that shows what a long job is doing until CloseMessage.</summary>
	public class MessageForm : Form
	{
		private static MessageForm instance;
		private readonly Label label;

		private MessageForm()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Size = new Size(360, 90);
			TopMost = true;
			label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			Controls.Add(label);
		}

		public static void ShowMessage(string message)
		{
			if (instance == null || instance.IsDisposed)
				instance = new MessageForm();
			instance.label.Text = message;
			instance.Show();
			instance.Refresh();
			Application.DoEvents();
		}

		public static void CloseMessage()
		{
			if (instance != null && !instance.IsDisposed)
				instance.Close();
			instance = null;
		}
	}
}
