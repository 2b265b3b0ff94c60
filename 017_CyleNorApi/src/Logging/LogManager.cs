using System;
using System.Collections.Generic;
using System.Reflection;

namespace CyleNor.Api.Logging
{
    /// <summary>
    /// Provides loggers. Logger are being referenced by logger name, as used by log4net.
    /// </summary>
    internal class LogManager
    {
        /// <summary>
        /// Contains all loggers that can be referenced by name.
        /// </summary>
        private static readonly Dictionary<string, ILog> _logRepository = new Dictionary<string, ILog>();

        /// <summary>
        /// Gets a logger object.
        /// </summary>
        /// <param name="name">logger name to be used.</param>
        /// <returns>logger object</returns>
        /// <remarks>if log4net is not in the Manifest, we must fall back to the dummy logger that does not log anything.</remarks>
        public static ILog GetLogger(string name)
        {
            // The cache is locked, so two threads asking for a new name at the same time get the
            // same logger.
            ILog logger;
            lock (_logRepository)
            {
                if (_logRepository.TryGetValue(name, out logger))
                {
                    return logger;
                }

                logger = CreateLogger(name);
                _logRepository.Add(name, logger);

                return logger;
            }
        }

        /// <summary>
        /// Get a logger object.
        /// </summary>
        /// <param name="type">Type; used as the logger name.</param>
        /// <returns>logger object</returns>
        public static ILog GetLogger(Type type)
        {
            return GetLogger(type.FullName);
        }

        private static ILog CreateLogger(string name)
        {
            Assembly log4Net;
            // The choice is made once per name and then cached, so a logger created as a dummy
            // stays a dummy.
            return TryGetAssembly("log4net", out log4Net) ? CreateLog4NetLogger(log4Net, name) : new DummyLogger();
        }

        private static bool TryGetAssembly(string assemblyName, out Assembly assembly)
        {
            // Only assemblies referenced by this assembly are searched, not everything loaded in
            // the process.
            var allAssemblyNames = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            foreach (var assemblyName2 in allAssemblyNames)
            {
                if (assemblyName2.Name == assemblyName)
                {
                    // Assembly.Load throws if the referenced assembly cannot be found at run time,
                    // so that failure surfaces from GetLogger.
                    assembly = Assembly.Load(assemblyName2);
                    return true;
                }
            }

            assembly = null;
            return false;
        }

        /// <summary>
        /// Create an instance of the log4net logger wrapper from the "Logging" namespace.
        /// </summary>
        /// <returns>CyleNor.Api.Logging.Log4NetLogger - instance</returns>
        private static ILog CreateLog4NetLogger(Assembly log4NetAssembly, string loggerName)
        {
            // Reflection keeps this code free of a compile-time call into log4net.LogManager. The
            // GetLogger(string) overload is the one invoked.
            var logManager = log4NetAssembly.GetType("log4net.LogManager");
            var getLoggerMethod = logManager.GetMethod("GetLogger",
            new Type[] { typeof(string) });

            Object log4NetLogger = getLoggerMethod.Invoke(null, new object[] { loggerName });

            var log4NetWrapper = Assembly.GetExecutingAssembly().GetType(typeof(Log4NetLogger).FullName);
            // The wrapper is built through its log4net.ILog constructor.
            ILog logger = (ILog)Activator.CreateInstance(log4NetWrapper, new[] { log4NetLogger });
            return logger;
        }
    }
}
