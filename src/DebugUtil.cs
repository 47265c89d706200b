/*
 * Static logging facade. Debug hands the message to one shared LogWriter at DEBUG level and, when
 * the flag asks for the editor log, also prints it on Unity's console (LogWriter's own Write does
 * not print anything).
 */
using UnityEngine;

public static class DebugUtil
{
    private static LogWriter logWriter = new LogWriter();

    public static void Debug(string message, bool writeEditorLog)
    {
        logWriter.WriteLog(message, E_LogLevel.DEBUG, writeEditorLog);
        if (writeEditorLog)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}
