namespace UniversalDataRouter.Plugin.Interface.Interfaces
{
    /// <summary>
    /// A plugin of the data router; problems report it by its Name.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }
    }
}
