namespace VisioForge.MediaFramework
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A window message the event worker passes on (the editor forwards it to the video window).
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(Message message)
        {
            Message = message;
        }

        public Message Message { get; }
    }
}
