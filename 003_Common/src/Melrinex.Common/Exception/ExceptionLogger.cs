/*
 * Writes warning, error or success-audit entries to the Windows event log. Before each write it
 * registers the source under the log named by appName if that source does not exist yet.
 * Registering a source needs administrative rights.
 */
using System;
using System.Diagnostics;
namespace Melrinex.Common.Exception
{
    public class ExceptionLogger
    {
        /// <summary>
        /// All three methods share this check-then-create step and differ only in the entry type.
        /// </summary>
        public static void LogWarning(String source, String appName, String eventMsg)
        {
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, appName);

            EventLog.WriteEntry(source, eventMsg, EventLogEntryType.Warning);
        }

        public static void LogError(String source, String appName, String eventMsg)
        {
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, appName);

            EventLog.WriteEntry(source, eventMsg, EventLogEntryType.Error);
        }

        public static void LogSuccess(String source, String appName, String eventMsg)
        {
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, appName);

            EventLog.WriteEntry(source, eventMsg, EventLogEntryType.SuccessAudit);
        }
    }
}
