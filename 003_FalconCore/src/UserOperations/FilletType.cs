namespace Falcon.Core.UserOperations
{
    /// <summary>
    /// Types for processing fillet
    /// </summary>
    public enum FilletType
    {
        /// <summary>
        /// Sharp leaves the corner unchanged; Chamfer and Radius replace it with a cut or arc.
        /// </summary>
        Sharp,
        Chamfer,
        Radius
    } 
}
