/*
 * Process-wide engine singleton over the static IoC container. The first Instance access creates
 * the engine and initializes it under a lock. ResolveView also registers each resolved presenter
 * with DomainEvents so that it receives raised events.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Activities;
using Falcon.Core.Interfaces;
using Falcon.Core.IOC;
using System;
using Falcon.Core.Presenters;

namespace Falcon.Core.Engine
{
    public class CoreEngine : ICoreEngine
    {
        #region Singleton Implementation

        private static ICoreEngine _instance;
        private static 	object InstanceLock = new object();

        public static ICoreEngine Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (InstanceLock)
                    {
                        if (_instance == null)
                        {
                            var instance = new CoreEngine();
                            // Assigned before Initialize runs, so an Instance call made during
                            // Initialize returns this object instead of building a second engine.
                            _instance = instance;
                            instance.Initialize();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion


        public void Initialize()
        {
            IoC.Initialize();
        }

        public T Resolve<T>()
        {
            var result = IoC.Resolve<T>();
            return result;
        }

        public object Resolve(Type type)
        {
            var result = IoC.Resolve(type);
            return result;
        }

        public IPresenter<T> ResolveView<T>()
        {
            var result = IoC.Resolve<IPresenter<T>>();

            // Each call adds the presenter again, so resolving the same presenter twice registers
            // it twice until UnregisterPresenter removes it.
            DomainEvents.RegisterPresenter(result);

            return result;
        }

        public T[] ResolveAll<T>()
        {
            var all = IoC.ResolveAll<T>();

            return all;
        }

        public IActivity[] ResolveAllActivities()
        {
            var result = ResolveAll<IActivity>();

            return result;
        }
    }
}
