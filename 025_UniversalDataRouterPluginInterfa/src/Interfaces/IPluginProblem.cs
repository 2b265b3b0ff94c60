namespace UniversalDataRouter.Plugin.Interface.Interfaces
{
    /// <summary>
    /// A problem reported by a plugin.
    /// </summary>
    public interface IPluginProblem
    {
        string Message { get; }
        string PluginUniqueId { get; }
    }
}
