// Stand-in for Unity (UnityEngine): Debug's log, printed to the console and raised as Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message, string.Empty, LogType.Log);
		}

		public static void LogError(object message)
		{
			Write(message, new System.Diagnostics.StackTrace(1, false).ToString(), LogType.Error);
		}

		static void Write(object message, string stackTrace, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(type == LogType.Error ? "Error: " + text : text);
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
