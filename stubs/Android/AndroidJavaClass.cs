// Stand-in for Unity's Java bridge: a Java class by name, for its static methods and fields.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
