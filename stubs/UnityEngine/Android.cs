// Stand-in for the engine's bridge to the phone's OS (AndroidJavaClass, AndroidJavaObject). The
// phone is a device that is not here: each call is printed as one line ("android: ...") and
// answers with an object that names what it stands for; a static string field answers its name.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string name;

		public AndroidJavaObject(string className, params object[] args)
		{
			name = className;
			Engine.Output("android: new " + className + "(" + Join(args) + ")");
		}

		protected AndroidJavaObject() { }

		public void Call(string methodName, params object[] args) { Engine.Output("android: " + name + "." + methodName + "(" + Join(args) + ")"); }

		public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, name + "." + methodName + "(" + Join(args) + ")");

		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, name + "." + methodName + "(" + Join(args) + ")");

		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, name + "." + fieldName);

		public override string ToString() => name;

		static T Answer<T>(string member, string call)
		{
			Engine.Output("android: " + call);
			if (typeof(T) == typeof(string)) return (T)(object)member;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject { name = call };
			return default;
		}

		static string Join(object[] args) => string.Join(", ", args.Select(a => a?.ToString() ?? "null"));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { name = className; }
	}
}
