/*
 * Describes the two ends of an outgoing email: EmailToDetails collects To, CC and BCC address
 * lists, and EmailFromDetails carries the sender identity, login and SMTP connection settings.
 * Each class has a Developer property that builds a fresh preset instance on every read, so
 * changes to one copy never reach the next.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    public class EmailToDetails
    {
        public EmailToDetails()
        {
            ToAddresses = new List<string>();
            CCAddresses = new List<string>();
            BCCAddresses = new List<string>();
        }

        public List<string> ToAddresses { get; set; }
        public List<string> CCAddresses { get; set; }
        public List<string> BCCAddresses { get; set; }

        /// <summary>
        /// Returns a new instance with six To recipients and empty CC and BCC lists.
        /// </summary>
        public static EmailToDetails Developer
        {
            get
            {
                var details = new EmailToDetails();
                details.ToAddresses.Add("developer@mail.example");
                details.ToAddresses.Add("staff1@company.example");
                details.ToAddresses.Add("staff2@company.example");
                details.ToAddresses.Add("staff3@company.example");
                details.ToAddresses.Add("staff4@company.example");
                details.ToAddresses.Add("staff5@company.example");
                
                return details;
            }
        }
    }

    [JsonObject]
    public class EmailFromDetails
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }

        public string SMTPServer { get; set; }
        public int Port { get; set; }
        public bool Secure { get; set; }

        /// <summary>
        /// JsonIgnore keeps this value out of Json.NET output, and internal limits access to this
        /// assembly.
        /// </summary>
        [JsonIgnore]
        internal string RealPassword { get; set; }

        /// <summary>
        /// Returns a new instance on every read. Port 587 is used together with Secure set to true.
        /// The server is the IssueReportServer application setting (host[:port]), by default this
        /// machine.
        /// </summary>
        public static EmailFromDetails Developer
        {
            get
            {
               // Splitting on ':' turns "mailhost:2525" into server "mailhost" and port 2525; a
               // non-numeric port makes int.Parse throw FormatException, and parts after a second
               // colon are ignored.
               var server = (System.Configuration.ConfigurationManager.AppSettings["IssueReportServer"] ?? "127.0.0.1").Split(':');
               var details = new EmailFromDetails { UserName = "developer@mail.example", Password = "<PASSWORD>", RealPassword="<PASSWORD>", DisplayName = "Example Developer", EmailAddress = "developer@mail.example", SMTPServer = server[0], Port = server.Length > 1 ? int.Parse(server[1]) : 587, Secure = true };
              return details;
            }
        }

  
    }
}
