using System.Windows.Forms;

namespace ALROREN.Shared
{
	/// <summary>The program's message boxes, all titled with the program name.</summary>
	public static class CAMessageBox
	{
		private const string Caption = "Worship Assistant";

		public static void DisplayError(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void DisplayWarning(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void DisplayMessage(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static bool DisplayConfirm(string message)
		{
			return MessageBox.Show(message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
