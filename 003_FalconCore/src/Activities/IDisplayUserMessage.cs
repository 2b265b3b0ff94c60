/*
 * Contract for showing user messages: a custom message with an image, a standard Windows Forms box
 * returning the user's choice, and closing the form.
 */
using System.Windows.Forms;

namespace Falcon.Core.Activities
{
    public interface IDisplayUserMessage
    {
        void DisplayMessage(string message, DisplayMessageImage image, bool displayClose = true);
        DialogResult DisplayStandardMessage(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon);
        void CloseForm();
    }
}
