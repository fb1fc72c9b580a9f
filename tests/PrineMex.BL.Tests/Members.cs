using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ralvorix.Scanning;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// An implementation of IScanConfig (or the given type) whose members answer the given values by their accessor's
    /// name, the others the current time or their type's default.
    /// </summary>
    internal sealed class Members : RealProxy
    {
        private readonly Dictionary<string, object> _members;

        public Members(Dictionary<string, object> members, Type type = null) : base(type ?? typeof(IScanConfig))
        {
            _members = members;
        }

        /// <summary>An implementation of T whose members do nothing.</summary>
        public static T Stub<T>() where T : class
        {
            return (T)new Members(new Dictionary<string, object>(), typeof(T)).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object result = _members.TryGetValue(call.MethodName, out var member) ? member
                : type == typeof(DateTime) ? DateTime.UtcNow : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
