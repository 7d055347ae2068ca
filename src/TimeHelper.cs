/*
 * Tracks server time by storing a server Unix timestamp in seconds together with the local
 * realtime clock at the moment it arrived, then adds the elapsed local seconds to answer later
 * queries without asking the server again. Conversions between Unix stamps and DateTime all go
 * through a 1970 epoch expressed in local time, so the DateTime values returned are local.
 * Formatting helpers render durations as mm:ss or hh:mm:ss, and render absolute times as a time, a
 * weekday plus time, or a date depending on how far ahead they lie. Now reads the Windows local
 * clock and falls back to DateTime.Now when that call fails.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public static class TimeHelper
{
    /***********Unix时间戳和DateTime互换************/
    private static int m_ServerTimeStamp;   //服务器时间戳
    /// <summary>
    /// Whole seconds of Time.realtimeSinceStartup at the last server sync. That clock keeps
    /// counting while the game is paused or time-scaled, so the offset follows wall time.
    /// </summary>
    private static int m_GameTimeStamp;     //游戏时间戳

    /// <summary>
    /// Server opening time in seconds, converted from the millisecond value passed to
    /// SetServerStartTime.
    /// </summary>
    private static int m_ServerStartStamp; //服务器开服时间

    public const long millisecondsOfOneDay = 1000 * 60 * 60 * 24;
    public const long secondsOfOneDay = 60 * 60 * 24;
    
    public const long millisecondsOfOneWeek = 1000 * 60 * 60 * 24 * 7;
    public const long secondsOfOneWeek = 60 * 60 * 24 * 7;
    
    public const long secondsOfOneHour = 60 * 60;
    public const long secondsOfOneMinute = 60;

    public const long second2Ticks = 1000000000;
    public const float ticks2Second = 0.000000001f;

    /// <summary>
    /// DateTime(1970,1,1) has unspecified kind, which ToLocalTime treats as UTC, so this holds the
    /// Unix epoch shown in local time. Adding a stamp to it yields a local DateTime.
    /// </summary>
    public static DateTime DateTime1970 = new DateTime(1970, 1, 1).ToLocalTime();

    #region 获取windows时间，替代DateTime.Now，为了不被游戏时间影响

    /// <summary>
    /// Sequential layout mirrors the Win32 SYSTEMTIME structure field for field, so the native
    /// calls below can fill it through the out parameter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public short wYear;
        public short wMonth;
        public short wDayOfWeek;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        public short wMilliseconds;
    }

    /// <summary>
    /// kernel32 exists only on Windows; on other platforms these calls throw, and Now catches that.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
    internal static extern void GetSystemTime(out SYSTEMTIME st);

    [DllImport("kernel32.dll", EntryPoint = "GetLocalTime", SetLastError = true)]
    internal static extern void GetLocalTime(out SYSTEMTIME st);

    #endregion
    
    /// <summary>
    /// Call this whenever a server timestamp in seconds arrives. The fractional part of the
    /// realtime clock is dropped, so later results can be up to one second off.
    /// </summary>
    public static void SetCurrentServerTime(int _serverTimeStamp)
    {
        m_ServerTimeStamp = _serverTimeStamp;
        m_GameTimeStamp = (int)Time.realtimeSinceStartup;
    }

    public static void SetServerStartTime(long timeStamp)
    {
        // Integer division truncates, e.g. 1,600,000,123,456 ms becomes 1,600,000,123 s.
        m_ServerStartStamp = (int)(timeStamp / 1000);
    }

    public static int GetSevertStartTime()
    {
        return m_ServerStartStamp;
    }
    
    /// <summary>
    /// Example: the server sent 1,700,000,000 when realtime was 12.7, so 12 was stored. At realtime
    /// 20.3 the elapsed part is 20 - 12 = 8 and the result is 1,700,000,008. Before any sync both
    /// fields are 0, and this returns whole seconds since startup.
    /// </summary>
    public static int GetCurrentServerTime()
    {
        var _gameTime = (int)(Time.realtimeSinceStartup) - m_GameTimeStamp;
        return m_ServerTimeStamp + _gameTime;
    }

    public static DateTime GetCurrentServerDateTime()
    {
        return ConvertIntDateTime_Seconds(GetCurrentServerTime());
    }

    /// <summary>
    /// 将毫秒转化成 "00:00"字符类型（一般用在计时上面）
    /// </summary>
    /// <param name="_ms"></param>
    /// <returns></returns>
    public static string FormatTimeMsToStr(long _ms)
    {
        int minute = 0;
        // The cast applies to _ms before dividing. 125,000 ms gives 125 s, which is 2 minutes 5
        // seconds, so the result is "02:05". Minutes are not capped, so one hour two minutes
        // prints as "62:05".
        int second = (int) _ms / 1000;

        if (second >= 60)
        {
            minute = second / 60;
            second = second % 60;
        }

        return string.Format("{0:D2}:{1:D2}", minute, second);
    }

    /// <summary>
    /// Same split as FormatTimeMsToStr, but the input is already in seconds.
    /// </summary>
    public static string FormatTimeSToStr(int second)
    {
        int minute = 0;

        if (second >= 60)
        {
            minute = second / 60;
            second = second % 60;
        }

        return string.Format("{0:D2}:{1:D2}", minute, second);
    }

    /// <summary>
    /// Example: 3725 s gives hour 1, minutes 3725 % 3600 / 60 = 2 and seconds 5, so the result is
    /// "01:02:05".
    /// </summary>
    public static string FormatTimeSec2Srt(int _sec)
    {
        var hour = _sec / 3600;
        var mm = _sec % 3600 / 60;
        var ss = _sec % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, mm, ss);
    }

    /// <summary>
    /// 格式化RTime时间到  时：分||周几：时：分||年月日
    /// </summary>
    /// <param name="_dateTime"></param>
    /// <returns></returns>
    public static string FormatTime2HourMinute(DateTime _dateTime)
    {
        return string.Format("{0:D2}:{1:D2}", _dateTime.Hour, _dateTime.Minute);
    }

    public static string FormatTime2WeekHourMinute(DateTime _dateTime)
    {
        // DayOfWeek prints the enum name, e.g. "Monday 09:30", not a localised day name.
        return string.Format("{0} {1:D2}:{2:D2}", _dateTime.DayOfWeek, _dateTime.Hour, _dateTime.Minute);
    }

    public static string FormatTime2YearMonthDay(DateTime _dateTime)
    {
        return string.Format("{0}-{1:D2}-{2:D2}", _dateTime.Year, _dateTime.Month, _dateTime.Day);
    }

    /// <summary>
    /// 根据一个时间戳计算举例今天
    /// </summary>
    /// <param name="_stamp">一个时间戳（单位：毫秒）</param>
    /// <returns></returns>
    public static string GetTimeInfoByStamp(long _stamp)
    {
        //获取服务器当前时间戳（单位：秒）
        var _currentStamp = GetCurrentServerTime();

        //计算两者差值的秒速
        var _different = _stamp / 1000 - _currentStamp;

        //把参入时间戳转化成当地时间
        var _callDateTime = ConvertIntDateTime_Milliseconds(_stamp);

        // A stamp in the past gives a negative difference and so always takes the hour-minute
        // branch. A stamp 30 hours ahead falls into the weekday branch, and one 8 days ahead into
        // the date branch.
        if (_different < secondsOfOneDay)
        {
            return FormatTime2HourMinute(_callDateTime);
        }
        else if (_different < secondsOfOneWeek)
        {
            return FormatTime2WeekHourMinute(_callDateTime);
        }
        else
        {
            return FormatTime2YearMonthDay(_callDateTime);
        }
    }

    /// <summary>
    /// Same branch selection as GetTimeInfoByStamp, but result is already in seconds, so nothing is
    /// divided by 1000.
    /// </summary>
    public static string GetTimeInfoByStampBySec(long result)
    {
        var currentStamp = TimeHelper.GetCurrentServerTime();
        var different = result - currentStamp;
        var callDateTime = ConvertIntDateTime_Seconds(result);
        if (different < secondsOfOneDay)
        {
            return FormatTime2HourMinute(callDateTime);
        }
        else if (different < secondsOfOneWeek)
        {
            return FormatTime2WeekHourMinute(callDateTime);
        }
        else
        {
            return FormatTime2YearMonthDay(callDateTime);
        }
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp()
    {
        return GetTimeStamp(DateTime.Now.ToLocalTime());
    }

    public static long GetTimeStamp(DateTime dateTime)
    {
        // Both sides are local times, so this gives a millisecond stamp that
        // ConvertIntDateTime_Milliseconds turns back into the same DateTime.
        return (long) (dateTime.ToLocalTime() - DateTime1970).TotalMilliseconds;
    }

    /// <summary>
    /// 把一个时间戳转换成DateTime（毫秒）
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static DateTime ConvertIntDateTime_Milliseconds(double d)
    {
        var dateTime = DateTime1970.AddMilliseconds(d);
        return dateTime;
    }

    /// <summary>
    /// 把一个时间戳换成DateTime（秒）
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static DateTime ConvertIntDateTime_Seconds(double d)
    {
        var dateTime = DateTime1970.AddSeconds(d);
        return dateTime;
    }

    /// <summary>
    /// Ticks转换为DateTime
    /// </summary>
    /// <param name="ticks"></param>
    /// <returns></returns>
    public static DateTime ConvertDateTime_Ticks(long ticks)
    {
        // new DateTime(long) reads .NET ticks of 100 nanoseconds counted from year 1, not Unix
        // time.
        var dateTime = new DateTime(ticks);
        return dateTime;
    }
    /***********End Unix时间戳和DateTime互换************/

    public static DateTime Now()
    {
        try
        {
            TimeHelper.SYSTEMTIME st = new TimeHelper.SYSTEMTIME();
            TimeHelper.GetLocalTime(out st);
            // Milliseconds from SYSTEMTIME are dropped and the result has unspecified kind. Any
            // exception, such as the native call being unavailable, falls back to DateTime.Now.
            return new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond);
        }
        catch
        {
            return DateTime.Now;
        }
    }
}
