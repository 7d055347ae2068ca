/*
 * Sends messages to Unity's console when useLog is true, or otherwise to an optional ILogger, and
 * drops them when no logger is set. Every method carries Conditional("DEBUGLOG"), so a call is
 * removed, along with the evaluation of its arguments, from any calling code that does not define
 * that symbol.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class Logs
{
	/// <summary>
	/// When true, output goes to Debug.Log, LogWarning or LogError and logger is ignored; when
	/// false, output goes only through logger.
	/// </summary>
	public static bool useLog = true;

	/// <summary>
	/// Holds the stack trace of the latest exception passed to any LogException overload. It is
	/// overwritten on each call, and it is set even when nothing gets printed.
	/// </summary>
	public static string threadStack = string.Empty;

	/// <summary>
	/// Null by default, so with useLog false every message is discarded until a logger is assigned.
	/// </summary>
	public static ILogger logger = null;

	[Conditional("DEBUGLOG")]
	public static void Log(string str)
	{
		if (useLog)
		{
			Debug.Log(str);
		}
		else
		{
			if (logger == null)
			{
				return;
			}
			// Plain messages pass an empty stack trace; warnings, errors and exceptions attach
			// one.
			logger.Log(str, string.Empty, LogType.Log);
		}
	}

	[Conditional("DEBUGLOG")]
	public static void Log(object message)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void Log(string str, object arg0)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void Log(string str, object arg0, object arg1)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void Log(string str, object arg0, object arg1, object arg2)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void Log(string str, params object[] param)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(string str)
	{
		if (useLog)
		{
			Debug.LogWarning(str);
			return;
		}
		if (logger == null)
		{
			return;
		}
		// Captures the stack at this call, so the trace points at the place the warning was
		// raised.
		string stackTrace = StackTraceUtility.ExtractStackTrace();
		logger.Log(str, stackTrace, LogType.Warning);
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(string str, object arg0)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(string str, object arg0, object arg1)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(string str, object arg0, object arg1, object arg2)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogWarning(string str, params object[] param)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(string str)
	{
		if (useLog)
		{
			Debug.LogError(str);
			return;
		}
		if (logger == null)
		{
			return;
		}
		string stackTrace = StackTraceUtility.ExtractStackTrace();
		logger.Log(str, stackTrace, LogType.Error);
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(object message)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(string str, object arg0)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(string str, object arg0, object arg1)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(string str, object arg0, object arg1, object arg2)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogError(string str, params object[] param)
	{
	}

	[Conditional("DEBUGLOG")]
	public static void LogException(Exception e)
	{
		// Stored before the useLog check, so threadStack updates on both paths.
		threadStack = e.StackTrace;
		if (useLog)
		{
			Debug.LogError(e.Message);
			return;
		}
		if (logger == null)
		{
			return;
		}
		logger.Log(e.Message, threadStack, LogType.Exception);
	}

	[Conditional("DEBUGLOG")]
	public static void LogException(string str, Exception e)
	{
		threadStack = e.StackTrace;
		// The exception message is appended with no separator, e.g. "Load failed:" followed by
		// "File missing" gives "Load failed:File missing".
		str += e.Message;
		if (useLog)
		{
			Debug.LogError(str);
			return;
		}
		if (logger == null)
		{
			return;
		}
		logger.Log(str, threadStack, LogType.Exception);
	}

	[Conditional("DEBUGLOG")]
	public static void LogException(Exception e, UnityEngine.Object o)
	{
		threadStack = e.StackTrace;
		// The logger path gets this combined string. The console path instead hands the exception
		// and o to Debug.LogException, which ties the entry to o.
		string str = string.Format("{0} {1}", o.ToString(), e.Message);
		if (useLog)
		{
			Debug.LogException(e, o);
			return;
		}
		if (logger == null)
		{
			return;
		}
		logger.Log(str, threadStack, LogType.Exception);
	}
}
