// Stand-in for Unity's engine (UnityEngine.Events): UnityEvent with runtime listeners and persistent calls set from asset JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // One persistent call: a method by name on a target (a component, or the GameObject), with an optional fixed argument.
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string method;
        public bool hasArg;
        public int intArg;
        public float floatArg;
        public string stringArg;
        public bool boolArg;
        public Object objectArg;

        internal MethodInfo Method()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return target.GetType().GetMethods(flags).Where(m => m.Name == method && m.GetParameters().Length <= 1)
                .OrderBy(m => m.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
        }

        internal object FixedArg(Type type)
        {
            if (type == typeof(int)) return intArg;
            if (type == typeof(float)) return floatArg;
            if (type == typeof(string)) return stringArg;
            if (type == typeof(bool)) return boolArg;
            if (type.IsEnum) return Enum.ToObject(type, intArg);
            return objectArg;
        }

        internal void Invoke(object[] dynamicArgs)
        {
            if (target == null) return;
            var m = Method();
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new[] { hasArg ? FixedArg(pt) : (dynamicArgs.Length == 1 ? dynamicArgs[0] : null) };
            }
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(params object[] args)
        {
            foreach (var call in m_PersistentCalls.ToArray()) call.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        /// <summary>
        /// Unity's UnityEvent also has RemoveListener and RemoveAllListeners; in this stub, a
        /// listener once added stays for the life of the event.
        /// </summary>
        public void AddListener(UnityAction call) => m_Listeners.Add(call);

        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in m_Listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent&lt;T0&gt; also takes runtime listeners through AddListener; this stub
        /// has none, so only the persistent calls run.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
        }
    }
}
