// Stand-in for the Unity player on an Android device: the few UnityEngine members the scripts call.
// Its Java bridge finds a Java class as the C# class of the same full name in the loaded assemblies
// and calls its methods by reflection; off Android, where there is no Java VM, every Java call fails.
// Debug writes to the console. Not used in a Unity game, where the engine supplies these.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// This is settable here, unlike Unity, where Application.platform is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Writes a plain console line, unlike Unity, which logs an error with a stack trace.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public class AndroidJavaObject : IDisposable
    {
        private object _object;

        public AndroidJavaObject(string className, params object[] args)
        {
            _object = Activator.CreateInstance(JavaBridge.FindClass(className), JavaBridge.Unwrap(args));
        }

        private AndroidJavaObject(object javaObject)
        {
            _object = javaObject;
        }

        public void Call(string methodName, params object[] args)
        {
            JavaBridge.Invoke(_object.GetType(), _object, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(JavaBridge.Invoke(_object.GetType(), _object, methodName, args));
        }

        public void Dispose()
        {
            _object = null;
        }

        internal static object Unwrap(object arg)
        {
            return arg is AndroidJavaObject javaObject ? javaObject._object : arg;
        }

        internal static T Result<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return result == null ? default : (T)(object)new AndroidJavaObject(result);
            return (T)result;
        }
    }

    public class AndroidJavaClass
    {
        private readonly Type _class;

        public AndroidJavaClass(string className)
        {
            _class = JavaBridge.FindClass(className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            JavaBridge.Invoke(_class, null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return AndroidJavaObject.Result<T>(JavaBridge.Invoke(_class, null, methodName, args));
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        /// <summary>
        /// How the Java side calls an interface method: runs this proxy's C# method of that name.
        /// </summary>
        public void Invoke(string methodName, object[] args)
        {
            JavaBridge.Invoke(GetType(), this, methodName, args);
        }
    }

    internal static class JavaBridge
    {
        public static Type FindClass(string className)
        {
            RequireAndroid();
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public static object[] Unwrap(object[] args)
        {
            return args.Select(AndroidJavaObject.Unwrap).ToArray();
        }

        public static object Invoke(Type type, object target, string methodName, object[] args)
        {
            RequireAndroid();
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            return method.Invoke(target, Unwrap(args));
        }

        private static void RequireAndroid()
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new Exception("JNI: no Java VM off Android");
        }
    }
}

namespace java.util
{
    using System.Collections.Generic;

    public class HashMap : Dictionary<object, object>
    {
        /// <summary>
        /// A null key throws here, unlike Java's HashMap, which accepts one.
        /// </summary>
        public object put(object key, object value)
        {
            TryGetValue(key, out var previous);
            this[key] = value;
            return previous;
        }
    }
}
