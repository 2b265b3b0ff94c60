/*
 * Result holder with a single public flag that says whether access was granted.
 */
namespace Falcon.Core.Entities
{
    public class AccessKeyResult
    {
        public bool HasAccess;
    }
}
