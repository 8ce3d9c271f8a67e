// Stand-in for Unity's bridge to Android. There is no device here: each call is logged, a runnable
// among its args runs at once as the UI thread would run it, and the answer is the one a test set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        // Answers by method or field name; only tests fill it. An Exception is thrown, as a
        // failing Java call would be.
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName, null);
        }

        public override string ToString()
        {
            return className;
        }

        private T Answer<T>(string name, object[] args)
        {
            // A returned Java object is named by the call that returned it.
            string call = className + "." + name + (args == null ? "" : "(" + string.Join(", ", args) + ")");
            Debug.Log("[Android] " + call);
            foreach (AndroidJavaRunnable runnable in (args ?? new object[0]).OfType<AndroidJavaRunnable>())
            {
                runnable();
            }
            if (Answers.TryGetValue(name, out object answer))
            {
                if (answer is Exception e)
                {
                    throw e;
                }
                return (T)answer;
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(call);
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
