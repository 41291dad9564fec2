using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Fakes
{
    /// <summary>
    /// Makes an object of an interface whose members answer as set up by name ("get_Name" for a
    /// property); every other member returns the default value of its type.
    /// </summary>
    internal sealed class Fake : RealProxy
    {
        private readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();

        private Fake(Type type)
            : base(type)
        {
        }

        public static T Of<T>(params (string Member, Func<object[], object> Answer)[] answers)
        {
            var fake = new Fake(typeof(T));
            foreach (var (member, answer) in answers)
            {
                fake.answers[member] = answer;
            }

            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (this.answers.TryGetValue(call.MethodName, out var answer))
            {
                result = answer(call.Args);
            }
            else
            {
                Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }

            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
