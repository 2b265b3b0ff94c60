/*
 * Base problem report that pairs a message with the id of the reporting plugin.
 */
using UniversalDataRouter.Plugin.Interface.Interfaces;

namespace UniversalDataRouter.Plugin.Interface.Entities.Problems
{
    public class PluginProblem : IPluginProblem
    {
        public PluginProblem(IPlugin plugin, string message)
        {
            // The id is the plugin's Name, or an empty string when the plugin is null.
            PluginUniqueId = plugin != null ? plugin.Name : string.Empty;
            Message = message;
        }

        public string Message { get; }
        public string PluginUniqueId { get; }
    }
}
