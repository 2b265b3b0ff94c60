/*
 * Queues issue messages with a list of files and sends the queued issues later.
 */
using System.Collections.Generic;

namespace Falcon.Core.Interfaces
{
    public interface IHandleQuededIssueReports
    {
        void QueueIssue(string message, List<string> files);
        void SendQueudedIssues();
    }
}
