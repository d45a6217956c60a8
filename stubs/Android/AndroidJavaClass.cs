// Stand-in for the engine's AndroidJavaClass: a Java class on the Android device. There is no Java
// side here, so each static call is logged with its arguments.
using System;
using System.Globalization;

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
            string[] parts = Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture));
            Debug.Log("AndroidJavaClass " + mClassName + "." + methodName + "(" + string.Join(", ", parts) + ")");
        }

        /// <summary>Logs the call like CallStatic; with no Java side to answer it returns default(T).</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }

        /// <summary>There is no Java object to release.</summary>
        public void Dispose()
        {
        }
    }
}
