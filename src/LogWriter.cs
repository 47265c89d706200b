/*
 * Routes log messages through a delegate that the constructor binds to the private Write method,
 * so callers only use WriteLog. Write runs under a static lock shared by every LogWriter instance,
 * so calls from different threads run one at a time. Any exception inside Write is caught and
 * reported through Debug.LogError instead of reaching the caller.
 */
using System;
using UnityEngine;

public class LogWriter
{
    private Action<string, E_LogLevel, bool> _logWriter;

    /// <summary>
    /// Static, so one lock covers every LogWriter instance, not just this one.
    /// </summary>
    private static readonly object _locker = new object();

    public LogWriter()
    {
        try
        {
            _logWriter = Write;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void Release()
    {
    }

    public void WriteLog(string msg, E_LogLevel level, bool writeEditorLog)
    {
        _logWriter(msg, level, writeEditorLog);
    }

    private void Write(string msg, E_LogLevel level, bool writeEditorLog)
    {
        lock (_locker)
        {
            try
            {
                if (writeEditorLog)
                {
                    switch (level)
                    {
                        case E_LogLevel.DEBUG:
                            break;
                        case E_LogLevel.INFO:
                            break;
                        case E_LogLevel.WARNING:
                            break;
                        case E_LogLevel.ERROR:
                        case E_LogLevel.EXCEPTION:
                        case E_LogLevel.CRITICAL:
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }
}
