// Stand-in for the engine's AndroidJavaClass: a Java class on the Android device. There is no Java
// side here, so each static call is logged with its arguments.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string mClassName;

        public AndroidJavaClass(string className)
        {
            mClassName = className;
        }

        /// <summary>Logs "AndroidJavaClass class.method(args)".</summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + mClassName + "." + methodName + "(" + Join(args) + ")");
        }

        /// <summary>Logs the call like CallStatic; with no Java side to answer it returns default(T).</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }

        public void Dispose()
        {
        }

        static string Join(object[] args)
        {
            if (args == null)
                return string.Empty;
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
                parts[i] = args[i] == null ? "null" : Convert.ToString(args[i], System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(", ", parts);
        }
    }
}
