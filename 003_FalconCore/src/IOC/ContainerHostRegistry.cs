using System.Reflection;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Interfaces;

namespace Falcon.Core.IOC
{
    /// <summary>
    /// Thin wrapper that lets installers register components through this interface against the one
    /// Windsor container passed in.
    /// </summary>
    public class ContainerHostRegistry : IContainerHostRegistry
    {
        private readonly IWindsorContainer _container;

        public ContainerHostRegistry(IWindsorContainer container)
        {
            _container = container;
        }

        public void Register<T, TR>() where T : class where TR : T
        {
            // Defaults to transient, so every resolve builds a new instance.
            Register<T, TR>(DependencyLifecycle.Transient);
        }

        public void Register<T, TR>(DependencyLifecycle lifecycle) where T : class where TR : T
        {
            switch (lifecycle)
            {
                case DependencyLifecycle.Singleton:
                    _container.Register(Component.For<T>().ImplementedBy<TR>().LifestyleSingleton());
                    break;
                // Every lifecycle other than Singleton is registered as transient.
                default:
                    _container.Register(Component.For<T>().ImplementedBy<TR>().LifestyleTransient());
                    break;
            }
        }


        /// <summary>
        /// Registers any classes that inerhit from the IActivity class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public void RegisterActivities(Assembly assembly)
        {
            // Registers every class in the assembly implementing IActivity under its base service,
            // transient, so each resolve gets a new activity.
            _container.Register(
                Classes.FromAssembly(assembly)
                    .BasedOn<IActivity>()
                    .WithServiceBase()
                    .LifestyleTransient()
            );
        }


        /// <summary>
        /// Registers any classes that inerhit from the IContainSettingItems class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public void RegisterContainSettings(Assembly assembly)
        {
            _container.Register(
                Classes.FromAssembly(assembly)
                    .BasedOn<IContainSettingItems>()
                    .WithServiceBase()
                    .LifestyleTransient()
            );
        }

        /// <summary>
        /// Registers any classes that inerhit from the IContainJobDetails class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public void RegisterContainJobDetails(Assembly assembly)
        {
            // Same scan as the other Register methods, but for IContainJobDetails implementations.
            var registration = Classes.FromAssembly(assembly)
                .BasedOn<IContainJobDetails>()
                .WithServiceBase()
                .LifestyleTransient();
            _container.Register(registration);
        }

        /// <summary>
        /// Registers a handler under a name built from the service and implementation types.
        /// </summary>
        public void RegisterHandler<T, TR>() where T : class where TR : T
        {
            // The name joins the full type names as "T-TR", so several handlers for one service
            // can coexist; the same pair twice gives a duplicate name, which Windsor rejects. No
            // lifestyle is set, so Windsor's default singleton applies.
            _container.Register(Component.For<T>().ImplementedBy<TR>().Named(typeof(T) + "-" + typeof(TR)));
        }
    }
}
