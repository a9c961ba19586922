// Stand-in for Unity's Android bridge. A Java class is played by the C# stand-in class of this
// assembly whose full name is the Java class's; a Java class with none constructs and takes no calls.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        readonly Type javaClass;
        readonly object javaObject;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            if (javaClass != null)
            {
                javaObject = Activator.CreateInstance(javaClass, args);
            }
        }

        /// <summary>The class alone, as AndroidJavaClass stands for it.</summary>
        protected AndroidJavaObject(string className)
        {
            javaClass = typeof(AndroidJavaObject).Assembly.GetType(className);
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (javaClass == null)
            {
                return default;
            }
            return (ReturnType)javaClass.InvokeMember(methodName, Members | BindingFlags.InvokeMethod, null, javaObject, args);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return (FieldType)javaClass.GetField(fieldName).GetValue(javaObject);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)javaClass.InvokeMember(fieldName, Members | BindingFlags.GetField | BindingFlags.GetProperty, null, null, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The C# side of a Java interface; the Java side calls its methods by name.</summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public void Invoke(string methodName, object[] args)
        {
            GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, this, args);
        }
    }
}
