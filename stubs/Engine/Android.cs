// Stand-in for UnityEngine's Android bridge (AndroidJavaClass / AndroidJavaObject), a device that is not here:
// the objects keep the calls made on them, so a run can read which Java method was asked for with which arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made on any bridge object this run: (class, method, arguments).</summary>
        public static readonly List<(string ClassName, string Method, object[] Args)> Calls = new List<(string, string, object[])>();
        readonly Dictionary<string, AndroidJavaObject> _statics = new Dictionary<string, AndroidJavaObject>();
        public string ClassName { get; }

        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        public void Call(string methodName, params object[] args) => Calls.Add((ClassName, methodName, args));
        public T Call<T>(string methodName, params object[] args) { Calls.Add((ClassName, methodName, args)); return default(T); }
        public void CallStatic(string methodName, params object[] args) => Calls.Add((ClassName, methodName, args));
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                if (!_statics.TryGetValue(fieldName, out var o)) _statics[fieldName] = o = new AndroidJavaObject(ClassName + "." + fieldName);
                return (T)(object)o;
            }
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
