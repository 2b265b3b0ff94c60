/*
 * View holding the job name to save under, readable and writable.
 */
namespace Falcon.Core.Interfaces
{
    public interface ISaveJobView
    {
        string JobName { get; set; }
    }
}
