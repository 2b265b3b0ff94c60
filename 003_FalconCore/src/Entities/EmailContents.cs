/*
 * Holds an email's subject, body and attachment strings; the constructor creates an empty
 * attachment list so items can be added at once.
 */
using System.Collections.Generic;

namespace Falcon.Core.Entities
{
    public class EmailContents
    {
        public EmailContents()
        {
            Attachments = new List<string>();
        }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> Attachments { get; set; } 
    }
}
