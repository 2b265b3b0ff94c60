/*
 * Hosted view for emailing a job: file list, job name, To, CC and BCC addresses, subject and body,
 * all read-write.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public interface IEmailFullJobView : IHostedView
    {
        List<ViewFile> Files { get; set; }
        string JobName { get; set; }
        string ToAddress { get; set; }
        string CCAddress { get; set; }
        string BCCAddress { get; set; }

        string Subject { get; set; }

        string Body { get; set; }
    }
}
