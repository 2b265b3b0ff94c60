using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Windsor;
using Falcon.Core.Diagnostics;

namespace Falcon.Core.IOC
{
    /// <summary>
    /// Static service locator over one Windsor container; Initialize must run before any Resolve,
    /// since _container is null until then.
    /// </summary>
    public static class IoC
    {
        private static readonly IDiagnosticsLogger Logger = new DiagnosticsLogger();
        private static IWindsorContainer _container;

        public static void Initialize()
        {
            // Each call replaces the container, so earlier registrations are dropped.
            _container = new WindsorContainer();

            //Start installing dependencies.  This call to the container is needed because the container is a singleton so we need give our installers a way to register components with that instance of the container
            var containerRegistry = new ContainerHostRegistry(_container);
            // Only assemblies already loaded into the AppDomain are scanned; installers in
            // assemblies loaded later never run.
            var allAssemblies = AppDomain.CurrentDomain.GetAssemblies();

                foreach (var assembly in allAssemblies)
                {
                    IEnumerable<Type> installTypes = null;
                    // A failure stops the remaining installers of that assembly only; it is logged
                    // and the loop moves on to the next assembly.
                    try
                    {
                        // Matches any type whose interfaces include IContainerHostInstaller; each
                        // one needs a public parameterless constructor for CreateInstance.
                        installTypes = assembly.GetTypes().ToList().Where(x => x.GetInterfaces().Any(y => y == typeof(IContainerHostInstaller)));
                        foreach (var type in installTypes)
                        {
                            var instance = (IContainerHostInstaller)assembly.CreateInstance(type.FullName);
                            instance.Install(containerRegistry);
                        }
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        Logger.WriteException(ex);
                        // The outer exception says little; LoaderExceptions holds the cause for
                        // each type that failed to load.
                        foreach (var exSub in ex.LoaderExceptions)
                        {
                            Logger.WriteException(exSub);
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                    }
                }
        }

        /// <summary>
        /// Resolves the specified type.
        /// </summary>
        /// <param name="type">The type we're resolving to.</param>
        public static object Resolve(Type type)
        {
            try
            {
                return _container.Resolve(type);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <typeparam name="T">The type we're resolving to.</typeparam>
        public static T Resolve<T>()
        {
            try
            {
                return _container.Resolve<T>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resolves all.
        /// </summary>
        /// <typeparam name="T">Type we're resolving to.</typeparam>
        public static T[] ResolveAll<T>()
        {
            try
            {
                return _container.ResolveAll<T>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
