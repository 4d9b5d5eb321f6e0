using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry
{
    public static partial class ProcessEnding
    {
        /// <summary>
        /// The records of a Windows event log that match the XPath query, each kept when the filter
        /// gives Some. Where there is no event log (other systems) or it cannot be read, the list is empty.
        /// </summary>
        internal static FSharpList<T> query<T>(string logName, string xpath, FSharpFunc<EventRecord, FSharpOption<T>> filter)
        {
            var found = new List<T>();
            if (!OperatingSystem.IsWindows()) return FSharpList<T>.Empty;
            try
            {
                using var reader = new EventLogReader(new EventLogQuery(logName, PathType.LogName, xpath));
                for (EventRecord record = reader.ReadEvent(); record != null; record = reader.ReadEvent())
                {
                    using (record)
                    {
                        FSharpOption<T> kept = filter.Invoke(record);
                        if (kept != null) found.Add(kept.Value);
                    }
                }
            }
            catch (Exception ex) when (ex is EventLogException || ex is UnauthorizedAccessException || ex is PlatformNotSupportedException)
            {
            }
            return ListModule.OfSeq(found);
        }

        /// <summary>The value of a record's property by position, or null when the record has fewer.</summary>
        internal static object property(EventRecord record, int index)
        {
            IList<EventProperty> properties = record.Properties;
            return properties != null && index < properties.Count ? properties[index].Value : null;
        }

        internal static string text(object value) => value == null ? "" : value.ToString();

        /// <summary>
        /// The exception type a .NET Runtime error names after "Exception Info: ", e.g.
        /// "System.InvalidOperationException"; the rest of the message (which may hold paths and
        /// user data) is not kept.
        /// </summary>
        internal static string runtimeCause(string message)
        {
            const string marker = "Exception Info: ";
            int at = message.IndexOf(marker, StringComparison.Ordinal);
            if (at < 0) return "";
            string rest = message.Substring(at + marker.Length);
            int end = rest.IndexOfAny(new[] { ':', '\r', '\n', ' ' });
            return (end < 0 ? rest : rest.Substring(0, end)).Trim();
        }
    }
}
