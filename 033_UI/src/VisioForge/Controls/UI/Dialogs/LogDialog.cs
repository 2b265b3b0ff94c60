using System;
using System.Windows.Forms;

using VisioForge.Types;

namespace VisioForge.Controls.UI.Dialogs
{
    /// <summary>
    /// Window that lists the errors an SDK control reports, one line each, while no error handler is attached.
    /// </summary>
    public class LogDialog : Form
    {
        private readonly TextBox logText;

        public LogDialog()
        {
            this.Text = "Log";
            this.Width = 600;
            this.Height = 300;
            this.logText = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
            };
            this.Controls.Add(this.logText);
        }

        /// <summary>
        /// Adds the error's level and message as a line; callable from any thread.
        /// </summary>
        public void AddToLog(ErrorsEventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<ErrorsEventArgs>(this.AddToLog), args);
                return;
            }

            this.logText.AppendText(args.Level + ": " + args.Message + Environment.NewLine);
        }

        /// <summary>
        /// Empties the list (a new start); callable from any thread.
        /// </summary>
        public void ClearLog()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.ClearLog));
                return;
            }

            this.logText.Clear();
        }
    }
}
