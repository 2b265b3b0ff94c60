/*
 * Marks a problem as fatal by attaching the causing exception, while the plugin id and message
 * come from the base problem.
 */
using System;
using UniversalDataRouter.Plugin.Interface.Interfaces;

namespace UniversalDataRouter.Plugin.Interface.Entities.Problems
{
    public class PluginFatalProblem : PluginProblem
    {
        public PluginFatalProblem(IPlugin plugin, string message, Exception exception) : base(plugin, message)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
