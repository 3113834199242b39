/*
 * Stand-in for the Unity engine (not the real engine): the Android bridge. A Java class name
 * resolves to the stand-in class of the same full name in stubs/Android, and a member is called by
 * name and argument count; an unknown class or method throws, as it would on a device.
 */
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args) : this(className)
		{
			instance = Activator.CreateInstance(type, args);
		}

		protected AndroidJavaObject(string className, bool isClass) : this(className) { }

		AndroidJavaObject(string className)
		{
			type = typeof(AndroidJavaObject).Assembly.GetType(className)
				?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }

		public void Call(string methodName, params object[] args) { Invoke(methodName, BindingFlags.Instance, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, BindingFlags.Instance, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, BindingFlags.Static, args); }

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = type.GetField(fieldName, Any | BindingFlags.Static);
			PropertyInfo p = type.GetProperty(fieldName, Any | BindingFlags.Static);
			if (f == null && p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
			return Wrap<T>(f != null ? f.GetValue(null) : p.GetValue(null));
		}

		object Invoke(string methodName, BindingFlags kind, object[] args)
		{
			MethodInfo m = type.GetMethods(Any | kind).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName + " with " + args.Length + " arguments");
			try {
				return m.Invoke(m.IsStatic ? null : instance, args);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null) return (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
