using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;

namespace Falcon.Core.Tests
{
    /// <summary>Builds an interface fake whose calls go to the given handlers by method name; others return defaults.</summary>
    internal static class Fake
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static T Of<T>(Dictionary<string, Func<object[], object>> handlers) where T : class
            => Generator.CreateInterfaceProxyWithoutTarget<T>(new Handler(handlers));

        private class Handler : IInterceptor
        {
            private readonly Dictionary<string, Func<object[], object>> _handlers;
            public Handler(Dictionary<string, Func<object[], object>> handlers) { _handlers = handlers; }

            public void Intercept(IInvocation invocation)
            {
                if (_handlers.TryGetValue(invocation.Method.Name, out var handler))
                    invocation.ReturnValue = handler(invocation.Arguments);
                else if (invocation.Method.ReturnType.IsValueType && invocation.Method.ReturnType != typeof(void))
                    invocation.ReturnValue = Activator.CreateInstance(invocation.Method.ReturnType);
            }
        }
    }
}
