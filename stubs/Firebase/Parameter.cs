// Stand-in for Firebase Analytics: one named event parameter.
using System.Globalization;

namespace Firebase.Analytics
{
	public class Parameter
	{
		readonly string text;

		public Parameter(string name, string value)
		{
			text = name + "=" + value;
		}

		public Parameter(string name, double value)
		{
			text = name + "=" + value.ToString(CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return text;
		}
	}
}
