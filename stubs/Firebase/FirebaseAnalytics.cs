// Stand-in for Firebase Analytics: LogEvent writes the event and its parameters to the log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Debug.Log("[Firebase] " + name + " {" + string.Join(", ", parameters.Select(p => p.ToString())) + "}");
		}
	}
}
