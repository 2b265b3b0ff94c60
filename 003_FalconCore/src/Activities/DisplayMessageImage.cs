/*
 * The image shown beside a user message: information or error.
 */
namespace Falcon.Core.Activities
{
    public enum DisplayMessageImage
    {
        Information,
        Error
    }
}
