// Stand-in for Firebase Analytics: each logged event is one line on standard error, "Analytics: Name key=value ...".
using System;
using System.Globalization;
using System.Text;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static string EventLogin { get { return "login"; } }
		public static string EventTutorialComplete { get { return "tutorial_complete"; } }
		public static string ParameterItemId { get { return "item_id"; } }
		public static string ParameterItemName { get { return "item_name"; } }
		public static string ParameterValue { get { return "value"; } }

		public static void LogEvent(string name)
		{
			LogEvent(name, new Parameter[0]);
		}

		/// <summary>
		/// The real SDK passes events on to Firebase Analytics; here nothing leaves the process.
		/// </summary>
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			var line = new StringBuilder("Analytics: ").Append(name);
			foreach (var p in parameters)
				line.Append(' ').Append(p.Name).Append('=').Append(Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			Console.Error.WriteLine(line.ToString());
		}
	}

	public class Parameter
	{
		internal readonly string Name;
		internal readonly object Value;

		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
	}
}
