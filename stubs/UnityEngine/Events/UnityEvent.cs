// Stand-in for Unity's UnityEngine.Events (UnityEventBase, UnityEvent)
// (the engine is not available here). Invoke really calls the persistent listeners (those an
// editor-made prefab wires, added by the prefab loader through AddPersistentListener; called by
// reflection, a method with no parameter, or with the one constant argument the editor set;
// skipped when the target is destroyed).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    internal class PersistentCall
    {
        public UnityEngine.Object target;
        public string methodName;
        public bool hasArgument;
        public object argument;
    }

    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>For the prefab loader: wires target.methodName as an editor-made listener.</summary>
        public void AddPersistentListener(UnityEngine.Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        /// <summary>For the prefab loader: wires target.methodName(argument), the argument a constant set in the editor.</summary>
        internal void AddPersistentListener(UnityEngine.Object target, string methodName, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, hasArgument = true, argument = argument });
        }

        internal void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null || string.IsNullOrEmpty(call.methodName)) continue;
                object[] callArgs = call.hasArgument ? new object[] { call.argument } : args;
                MethodInfo m = FindMethod(call.target.GetType(), call.methodName, callArgs);
                if (m == null) continue;
                try
                {
                    m.Invoke(call.target, m.GetParameters().Length == 0 ? null : callArgs);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo noArg = null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && noArg == null) noArg = m;
                    else if (ps.Length == 1 && args.Length == 1 &&
                             (args[0] == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(args[0])))
                        return m;
                }
            }
            return noArg;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke()
        {
            InvokePersistent(new object[0]);
        }
    }
}
