namespace VisioForge.Shared
{
    using System.Reflection;

    using NLog;
    using NLog.Targets;

    /// <summary>
    /// An NLog target that hands each rendered message to a named method of an object (the engines route their log
    /// to their own error and debug handlers with it).
    /// </summary>
    [Target("NonStaticMethodCall")]
    public sealed class NLogNonStaticMethodTarget : TargetWithLayout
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

        /// <summary>The name of a method of <see cref="ClassInstance"/> that takes the message as its one string.</summary>
        public string MethodName { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            MethodInfo method = this.ClassInstance?.GetType().GetMethod(
                this.MethodName ?? string.Empty,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new[] { typeof(string) },
                null);
            method?.Invoke(this.ClassInstance, new object[] { this.Layout.Render(logEvent) });
        }
    }
}
