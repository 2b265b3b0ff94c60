/*
 * Contract for loading default layers on demand, implemented by LoadDefaultLayers.
 */
namespace Falcon.Core.Actions
{
    public interface ILoadDefaultLayers
    {
        void LoadLayers();
    }
}
