// Stand-in for Unity's Java bridge: a Java object or class, reaching the C# class of the same full name in this assembly (stubs/Android).
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly Type type;

		public AndroidJavaObject(string className)
		{
			type = typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new ArgumentException("No Java class " + className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		object Invoke(string name, object[] args)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != name || ps.Length != args.Length)
				{
					continue;
				}
				bool fits = true;
				for (int i = 0; i < ps.Length; i++)
				{
					fits &= args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				}
				if (fits)
				{
					return m.Invoke(null, args);
				}
			}
			throw new MissingMethodException(type.FullName, name);
		}
	}
}
