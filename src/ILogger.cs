using UnityEngine;

public interface ILogger
{
    void Log(string message, string stackTrace, LogType type);
}
