/*
 * Domain event carrying an integer Page value in a public field.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class PageDeleted:IDomainEvent
    {
        public int Page;

        public PageDeleted(int page)
        {
            Page = page;
        }
    }
}
