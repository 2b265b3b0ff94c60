/*
 * Contract for auto-saving, driven by separate Start and Exit calls.
 */
namespace Falcon.Core.Actions
{
    public interface IAutoSaveManager
    {
        void Start();

        void Exit();
    }
}
