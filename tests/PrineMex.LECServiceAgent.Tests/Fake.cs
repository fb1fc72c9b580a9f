using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace PrineMex.LECServiceAgent.Tests
{
    /// <summary>
    /// An implementation of the interface T for the tests: properties keep what is set, a method
    /// answers with its handler (set with On) or with the default of its return type, and every
    /// call is recorded.
    /// </summary>
    internal sealed class Fake<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> _handlers = new Dictionary<string, Func<object[], object>>();
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Fake() : base(typeof(T))
        {
            Object = (T)GetTransparentProxy();
        }

        public T Object { get; }

        public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

        public Fake<T> On(string method, Func<object[], object> handler)
        {
            _handlers[method] = handler;
            return this;
        }

        public int Count(string method) => Calls.Count(c => c.Method == method);

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (System.Reflection.MethodInfo)call.MethodBase;
            object[] args = call.Args;
            Calls.Add((method.Name, args));

            object result;
            if (_handlers.TryGetValue(method.Name, out var handler))
            {
                result = handler(args);
            }
            else if (method.Name.StartsWith("set_", StringComparison.Ordinal))
            {
                _properties[method.Name.Substring(4)] = args[0];
                result = null;
            }
            else if (method.Name.StartsWith("get_", StringComparison.Ordinal) && _properties.TryGetValue(method.Name.Substring(4), out var value))
            {
                result = value;
            }
            else
            {
                result = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }

            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
