namespace VisioForge.Shared
{
    using System.Reflection;

    using NLog;
    using NLog.Targets;

    /// <summary>
    /// An NLog target that hands each log event to a named method of an object (the engines route their log to their
    /// own error and debug handlers with it): the method gets the target's rendered parameters (the player and the
    /// editor add ${level} and ${message}, for their Error(level, message)).
    /// </summary>
    [Target("NonStaticMethodCall")]
    public sealed class NLogNonStaticMethodTarget : MethodCallTargetBase
    {
        public NLogNonStaticMethodTarget()
        {
        }

        public NLogNonStaticMethodTarget(object classInstance)
        {
            this.ClassInstance = classInstance;
        }

        /// <summary>The object whose method is called.</summary>
        public object ClassInstance { get; set; }

        /// <summary>The name of a method of <see cref="ClassInstance"/> that takes the rendered parameters as strings.</summary>
        public string MethodName { get; set; }

        protected override void DoInvoke(object[] parameters)
        {
            var types = new System.Type[parameters.Length];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = typeof(string);
            }

            MethodInfo method = this.ClassInstance?.GetType().GetMethod(
                this.MethodName ?? string.Empty,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                types,
                null);
            method?.Invoke(this.ClassInstance, parameters);
        }
    }
}
