// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are recorded and printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static List<KeyValuePair<string, IDictionary<string, object>>> Recorded = new List<KeyValuePair<string, IDictionary<string, object>>>();

		static Analytics() { Host.Resetting += () => Recorded.Clear(); }

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var values = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
			Recorded.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, values));
			Host.Print("Analytics: " + customEventName + " {" + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)) + "}");
			// Always Ok here; the real Analytics can return other results, such as when it is
			// disabled.
			return AnalyticsResult.Ok;
		}
	}
}
