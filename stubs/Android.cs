// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no device: an
// object records what is set on it, a static field reads as its own name, and startActivity prints
// the intent that it was handed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "setAction") values["action"] = args[0];
            else if (methodName == "setType") values["type"] = args[0];
            else if (methodName == "putExtra") values[(string)args[0]] = args[1];
            else if (methodName == "startActivity")
                Console.WriteLine("intent started: " + string.Join("; ", ((AndroidJavaObject)args[0]).values.Select(v => v.Key + "=" + v.Value)));
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(className + "." + fieldName));

        /// <summary>Such as Uri.parse: an object that reads as the string it was made from.</summary>
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(args[0].ToString());
    }
}
