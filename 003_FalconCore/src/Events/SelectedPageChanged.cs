/*
 * Domain event holding old and new page id strings, both null until assigned.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class SelectedPageChanged : IDomainEvent
    {
        public SelectedPageChanged()
        {
        }

        public string OldPageId { get; set; }

        public string NewPageId { get; set; }
    }
}
