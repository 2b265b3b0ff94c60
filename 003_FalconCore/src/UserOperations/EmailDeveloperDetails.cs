/*
 * Holds the issue-report form. The name and email address are saved in settings, the notes are
 * not, and the button runs the send action the owning operation attaches. CreateEmailBody joins
 * these fields into plain text.
 */
using System;
using System.Text;

using Falcon.Core.Attributes;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class EmailDeveloperDetails : UserOperationDetails
    {        
        public EmailDeveloperDetails()
        {
            DisplaySideBar = true;
            Instructions = string.Empty;
            AllowMultiSelect = false;
        }
        
        [Value(Label = "Your Name:")]
        [SaveInSettings]
        public string Name { get; set; }

        [Value(Label = "Your Email Address:")]
        [SaveInSettings]
        public string EmailAddress { get; set; }

        [MultiLineValue(Label = "Notes:")]
        public string Notes { get; set; }

        [Button(Label = "Report Issue")]
        public Action<object> SendEmail { get; set; }

        /// <summary>
        /// Produces four lines; for example, Name "abc" gives "From : abc" as the first line, a
        /// null name or address leaves only the label, and null Notes ends the body with an empty
        /// line.
        /// </summary>
        public string CreateEmailBody()
        {
            var body = new StringBuilder();
            body.AppendLine(string.Format("From : {0}", Name));
            body.AppendLine(string.Format("From Email : {0}", EmailAddress));
            body.AppendLine("Notes :");
            body.AppendLine(Notes);
            return body.ToString();
        }

    }   
}
