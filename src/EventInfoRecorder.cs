using System;

public static class EventInfoRecorder
{
    public static DateTime enterLevelTime;
}
