// Stand-in for Unity (UnityEngine): GUI.TextField, SystemInfo, Profiler, Analytics and the AOT attribute namespace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>No GUI is drawn here: the text comes back unchanged.</summary>
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class SystemInfo
	{
		/// <summary>MB of memory available to the process.</summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public static class Profiler
	{
		/// <summary>Bytes of managed heap in use.</summary>
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		/// <summary>No analytics service here: the event is logged as "Analytics: name k=v ...".</summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string values = eventData == null ? string.Empty : string.Concat(eventData.Select(p => " " + p.Key + "=" + p.Value));
			Debug.Log("Analytics: " + customEventName + values);
			return AnalyticsResult.Ok;
		}
	}
}

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
