/*
 * Works out how a previous server process of this executable ended, from the leftover record it
 * left behind. tell queries the event logs only when the leftover is tracked but carries no ending
 * mark. It first searches the Application log for fault, hang and runtime fail-fast records tied
 * to that process's executable name and id. It checks the System log for unclean-shutdown records
 * only when the leftover was saved before the current boot. classify turns either the mark or this
 * evidence into at most one TelemetryEvent. EventRecordFilter and AcceptAllEvents are the
 * per-record functions handed to query, and the Find and Contains helpers scan the resulting
 * lists.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Vallavan.Services.FeatureTelemetry
{
    /// <summary>
    /// Determining how a previous server process ended which didn't get to record
    /// its own ending: crash, hang, or an unexpected shutdown of the machine.
    /// 
    /// Done from data that outlives the ending itself: the Windows event log (fault
    /// and hang records) and the kernel's boot time.
    /// 
    /// Fault records are never attributed to a start by timing alone. A record belongs
    /// to a process only when it names that process's own executable and id.
    /// </summary>
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    public static partial class ProcessEnding
    {
        /// <summary>
        /// Builds an event with a fresh Ulid as its id and the kind's Name. Both optional fields in
        /// the middle are left empty, and the optional arguments are passed through as given.
        /// </summary>
        internal static TelemetryEvent @event(TelemetryEventKind kind, Microsoft.FSharp.Core.FSharpValueOption<object> arguments)
        {
                return new Vallavan.Services.FeatureTelemetry.TelemetryEvent(System.Ulid.NewUlid(), kind.Name, Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Services.FeatureTelemetry.TelemetryObject>.ValueNone, arguments);
        }

        /// <summary>
        /// Crash telemetry is shaped to be free of personal data. Neither the module path
        /// (it contains the Windows account name) nor the exception message (it repeats
        /// one, e.g. "Access is denied. C:\Users\..."). What must live in both is what the
        /// exception *is*, to tell one bug from another: a .NET type name is a fixed
        /// vocabulary, and a hardware break's cause code names a class of break.
        /// </summary>
        internal static System.Text.RegularExpressions.Regex typeName
        {
            // Returns the instance held in RuntimePatterns, so every read yields the same compiled
            // Regex rather than building a new one.
            get
            {
                return global::Telemetry.RuntimePatterns.ExceptionInfoPattern;
            }
        }

        /// <summary>
        /// Builds an XPath predicate on TimeCreated with both bounds inclusive. Each bound is
        /// converted to UTC and written in the round-trip "o" format under the invariant culture,
        /// so the comparison does not depend on the local offset or culture.
        /// </summary>
        internal static string between(System.DateTimeOffset from, System.DateTimeOffset until)
        {
            object fromUtc = from.UtcDateTime;
            string start = ("TimeCreated[@SystemTime>='" + string.Format((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, "{0:o}", fromUtc)) + "' and @SystemTime<='";
            object untilUtc = until.UtcDateTime;
            string end = (string.Format((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, "{0:o}", untilUtc) + "']");
            return start + end;
        }

        /// <summary>
        /// Normalizes a process id taken from an event property. An int is kept as is, and a uint
        /// is cast to int. A string is trimmed and parsed as hex after a case-insensitive 0x
        /// prefix, or as a decimal integer otherwise. Any other type, or an unparsable string,
        /// gives ValueNone.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpValueOption<int> processIdOf(object value)
        {
            if (value is int)
            {
                return Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome((int)value);
            }
            else
            {
                if (value is uint)
                {
                    uint item = (uint)value;
                    return Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome((int)item);
                }
                else
                {
                    if (value is string)
                    {
                        string text = (string)value;
                        string trimmed = text.Trim();
                        // For example, "0x1A2C" loses its prefix and parses as hex 1A2C = 6700,
                        // while " 1234 " is trimmed and parses as decimal 1234.
                        bool hex = trimmed.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase);
                        string digits;
                        if (hex)
                        {
                            digits = trimmed.Substring(2);
                        }
                        else
                        {
                            digits = trimmed;
                        }
                        System.Globalization.NumberStyles styles;
                        if (hex)
                        {
                            styles = System.Globalization.NumberStyles.HexNumber;
                        }
                        else
                        {
                            styles = System.Globalization.NumberStyles.Integer;
                        }
                        int parsed;
                        if (int.TryParse(digits, styles, (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, out parsed))
                        {
                            return Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(parsed);
                        }
                        return Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                    }
                    else
                    {
                        return Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                    }
                }
            }
        }

        /// <summary>
        /// Evidence of a previous server's ending, gathered from the event log: crashes,
        /// hangs, and CLR fail-fasts. Within the given interval, and restricted to this
        /// executable and process id: every instance of this application writes to the
        /// same Application log under the same provider names.
        /// </summary>
        public static FSharpList<LoggedEnding> logged(string executable, int processId, System.DateTimeOffset started, System.DateTimeOffset until)
        {
                // The XPath selects three provider and EventID pairs inside the time window. The
                // XPath can only narrow by provider, id and time, so EventRecordFilter does the
                // per-record matching on executable and process id.
                return query<LoggedEnding>("Application", string.Concat(new string[] { "*[System[((Provider[@Name='Application Error'] and EventID=1000)", " or (Provider[@Name='Application Hang'] and EventID=1002)", " or (Provider[@Name='.NET Runtime'] and EventID=1026))", " and ", between(started, until), "]]" }), new EventRecordFilter(executable, processId));
        }

        /// <summary>
        /// The previous machine session ended without a clean shutdown: Windows logged
        /// an unexpected power loss (kernel, 41) or an unclean shutdown (EventLog, 6008)
        /// between a minute before and a quarter of an hour after booting.
        /// </summary>
        public static bool shutDownUnexpectedly(System.DateTimeOffset boot)
        {
            // With boot at 09:00 the window runs from 08:59 to 09:15. It covers records logged
            // shortly before the recorded boot instant and those written during startup.
            string filter = string.Concat(new string[] { "*[System[((Provider[@Name='Microsoft-Windows-Kernel-Power'] and EventID=41)", " or (Provider[@Name='EventLog'] and EventID=6008))", " and ", between(boot.AddMinutes(((double)(-1))), boot.AddMinutes(((double)15))), "]]" });
            // A non-null TailOrNull means the result list is non-empty. AcceptAllEvents maps every
            // record to Some, so the answer rests on the XPath filter alone.
            return query<Microsoft.FSharp.Core.Unit>("System", filter, AcceptAllEvents.Instance).TailOrNull != null;
        }

        /// <summary>
        /// When the kernel booted, counted back from its own tick clock. The boot
        /// boundary is what keeps a leftover recorded in the previous machine session
        /// from being mistaken for one of this session's own starts.
        /// </summary>
        public static System.DateTimeOffset boot()
        {
            // Now minus the milliseconds since the system started. The result carries the local
            // offset, but between converts it to UTC before use.
            return System.DateTimeOffset.Now.AddMilliseconds(((double)(-System.Environment.TickCount64)));
        }

        /// <summary>
        /// How a previous server of this executable ended: classifies the recorder's
        /// hand-over if it holds an ending mark; falls back to the event log otherwise.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent> tell(TelemetryLeftover leftover)
        {
            // A present ending mark (ValueSome has tag 1) is classified directly without touching
            // the event log. An untracked leftover also skips the log, because classify returns
            // ValueNone for it anyway.
            if (leftover.trackedFlag && leftover.endingMark.Tag != 1)
            {
                // Computed the same way as boot(). It is compared with savedAt and also bounds the
                // shutdown query.
                System.DateTimeOffset boot = System.DateTimeOffset.Now.AddMilliseconds(((double)(-System.Environment.TickCount64)));
                // A null ProcessPath becomes "", whose file name is "". MatchesProcess then
                // accepts only records whose application name compares equal to "" under the
                // ordinal, case-insensitive test.
                string executable = System.IO.Path.GetFileName(System.Environment.ProcessPath ?? "");
                // The search window runs from the previous process's start up to now. This catches
                // fault records written at any point after it started.
                Microsoft.FSharp.Collections.FSharpList<LoggedEnding> ending = logged(executable, leftover.osProcessIdValue, leftover.startedAt, System.DateTimeOffset.Now);
                bool unexpectedShutdown;
                // The unclean-shutdown check runs only when the leftover was saved before the
                // current boot. Only then did the previous process's machine session end before
                // this one began.
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<System.DateTimeOffset>(leftover.savedAt, boot))
                {
                    unexpectedShutdown = shutDownUnexpectedly(boot);
                }
                else
                {
                    unexpectedShutdown = false;
                }
                return classify(leftover, unexpectedShutdown, ending);
            }
            else
            {
                return classify(leftover, false, Microsoft.FSharp.Collections.FSharpList<LoggedEnding>.Empty);
            }
        }

        /// <summary>
        /// Decision order for a tracked leftover: a recorded ending mark wins. Otherwise a crash or
        /// runtime-crash record gives EndedHardCrash. Failing that, a hang gives EndedHang, then an
        /// unexpected shutdown gives EndedUnexpectedShutdown, and anything else falls to
        /// EndedEndTask. An untracked leftover yields ValueNone.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent> classify(TelemetryLeftover leftover, bool unexpectedShutdown, Microsoft.FSharp.Collections.FSharpList<LoggedEnding> logged)
        {
            if (leftover.trackedFlag)
            {
                Microsoft.FSharp.Core.FSharpValueOption<ProcessEndMark> mark = leftover.endingMark;
                if (mark.Tag == 1)
                {
                    // Tag 1 maps to EndedSessionEnd and tag 2 to EndedCrash. Any other mark tag
                    // produces no event at all, not a log-based guess.
                    switch (mark.Item.Tag)
                    {
                        case 1:
                            {
                                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedSessionEnd, Microsoft.FSharp.Core.FSharpValueOption<object>.ValueNone));
                            }
                        case 2:
                            {
                                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedCrash, Microsoft.FSharp.Core.FSharpValueOption<object>.ValueNone));
                            }
                        default:
                            {
                                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.ValueNone;
                            }
                    }
                }
                else
                {
                    // Each search takes the first match of its own kind anywhere in the list, so
                    // one Crash and one RuntimeCrash record can both contribute.
                    Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, string>> crash = FindCrashModule(logged);
                    Microsoft.FSharp.Core.FSharpOption<string> cause = FindRuntimeCause(logged);
                    // For example, a list [Hang; Crash(code, "a.dll")] gives EndedHardCrash even
                    // though the hang record comes first, because crash evidence is checked before
                    // hangs.
                    if (crash is not null || cause is not null)
                    {
                        Microsoft.FSharp.Core.FSharpOption<string> exceptionCode;
                        if (crash is not null)
                        {
                            exceptionCode = Microsoft.FSharp.Core.FSharpOption<string>.Some(crash.Value.Item1);
                        }
                        else
                        {
                            exceptionCode = null;
                        }
                        Microsoft.FSharp.Core.FSharpOption<string> faultingModule;
                        if (crash is not null)
                        {
                            faultingModule = Microsoft.FSharp.Core.FSharpOption<string>.Some(crash.Value.Item2);
                        }
                        else
                        {
                            faultingModule = null;
                        }
                        // Any of the three fields may be None: a lone runtime crash has no code or
                        // module, and a lone application crash has no cause.
                        object details = new global::HardCrashDetails<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>(cause, exceptionCode, faultingModule);
                        return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedHardCrash, Microsoft.FSharp.Core.FSharpValueOption<object>.NewValueSome(details)));
                    }
                    else
                    {
                        LoggedEnding hang = LoggedEnding.Hang;
                        // LoggedEnding.Hang is compared by value against every element, so any
                        // Hang record in the list, wherever it sits, counts.
                        if (ContainsEnding<LoggedEnding>(hang, hang, logged))
                        {
                            return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedHang, Microsoft.FSharp.Core.FSharpValueOption<object>.ValueNone));
                        }
                        else
                        {
                            if (unexpectedShutdown)
                            {
                                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedUnexpectedShutdown, Microsoft.FSharp.Core.FSharpValueOption<object>.ValueNone));
                            }
                            else
                            {
                                // With no log evidence and no unclean shutdown, the ending
                                // defaults to EndedEndTask.
                                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.NewValueSome(@event(TelemetryEventKind.EndedEndTask, Microsoft.FSharp.Core.FSharpValueOption<object>.ValueNone));
                            }
                        }
                    }
                }
            }
            else
            {
                return Microsoft.FSharp.Core.FSharpValueOption<TelemetryEvent>.ValueNone;
            }
        }

        /// <summary>
        /// Returns the first Crash in the list as a tuple with exceptionCode first and
        /// faultingModule second, the reverse of the field read order. An empty list, or one with
        /// no Crash, returns null, which is F# None.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, string>> FindCrashModule(Microsoft.FSharp.Collections.FSharpList<LoggedEnding> list)
        {
            Microsoft.FSharp.Collections.FSharpList<LoggedEnding> remaining = list;
            while (true)
            {
                if (remaining.TailOrNull is not null)
                {
                    Microsoft.FSharp.Collections.FSharpList<LoggedEnding> rest = remaining.TailOrNull;
                    LoggedEnding head = remaining.HeadOrDefault;
                    Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, string>> found;
                    if (head is LoggedEnding.Crash)
                    {
                        LoggedEnding.Crash crash = (LoggedEnding.Crash)head;
                        string faultingModule = crash._faultingModule;
                        string exceptionCode = crash._exceptionCode;
                        found = Microsoft.FSharp.Core.FSharpOption<System.Tuple<string, string>>.Some(new System.Tuple<string, string>(exceptionCode, faultingModule));
                    }
                    else
                    {
                        found = null;
                    }
                    if (found != null)
                    {
                        return found;
                    }
                    else
                    {
                        remaining = rest;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the cause carried by the first RuntimeCrash in the list, or null (None) when
        /// there is none.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<string> FindRuntimeCause(Microsoft.FSharp.Collections.FSharpList<LoggedEnding> list)
        {
            Microsoft.FSharp.Collections.FSharpList<LoggedEnding> remaining = list;
            while (true)
            {
                if (remaining.TailOrNull is not null)
                {
                    Microsoft.FSharp.Collections.FSharpList<LoggedEnding> rest = remaining.TailOrNull;
                    LoggedEnding head = remaining.HeadOrDefault;
                    Microsoft.FSharp.Core.FSharpOption<string> found;
                    if (head is LoggedEnding.RuntimeCrash)
                    {
                        LoggedEnding.RuntimeCrash runtimeCrash = (LoggedEnding.RuntimeCrash)head;
                        found = Microsoft.FSharp.Core.FSharpOption<string>.Some(runtimeCrash._cause);
                    }
                    else
                    {
                        found = null;
                    }
                    if (found != null)
                    {
                        return found;
                    }
                    else
                    {
                        remaining = rest;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Scans for an element structurally equal to value and stops at the first hit. An empty
        /// list returns false.
        /// </summary>
        internal static bool ContainsEnding<T>(LoggedEnding value, T witness, Microsoft.FSharp.Collections.FSharpList<LoggedEnding> list)
        {
            while (true)
            {
                if (list.TailOrNull is not null)
                {
                    Microsoft.FSharp.Collections.FSharpList<LoggedEnding> rest = list.TailOrNull;
                    LoggedEnding head = list.HeadOrDefault;
                    if (value.Equals(head, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                    {
                        return true;
                    }
                    else
                    {
                        list = rest;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The executable names must match ordinally, ignoring case, and the id must be exactly
        /// ValueSome(processId). An id that processIdOf could not parse, ValueNone, never matches.
        /// </summary>
        internal static bool MatchesProcess(string executable, int processId, string app, Microsoft.FSharp.Core.FSharpValueOption<int> id)
        {
            if (string.Equals(app, executable, System.StringComparison.OrdinalIgnoreCase))
            {
                Microsoft.FSharp.Core.FSharpValueOption<int> expected = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(processId);
                return id.Equals(expected, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Per-record function for the Application log query. It maps a record to a LoggedEnding
        /// only when it belongs to the given executable and process id, and returns null (None)
        /// otherwise.
        /// </summary>
        [System.Serializable]
        internal sealed class EventRecordFilter : FSharpFunc<System.Diagnostics.Eventing.Reader.EventRecord,FSharpOption<LoggedEnding>>
        {
            public string executable;
            public int processId;

            [System.Diagnostics.DebuggerNonUserCode]
            internal EventRecordFilter(string executable, int processId)
            {
                this.executable = executable;
                this.processId = processId;
            }

            public override FSharpOption<LoggedEnding> Invoke(System.Diagnostics.Eventing.Reader.EventRecord record)
            {
                string provider = record.ProviderName;
                int id = record.Id;
                // Provider names are compared ordinally and case-sensitively. A matching provider
                // with an unexpected EventID falls through to the final null.
                if (string.Equals(provider, "Application Error"))
                {
                    // For event 1000, property 0 holds the application name and property 8 the
                    // process id. Both must match before the exception code (property 6) and
                    // module (property 3) are read.
                    if (id == 1000 && ProcessEnding.MatchesProcess(executable, processId, ProcessEnding.text(ProcessEnding.property(record, 0)), ProcessEnding.processIdOf(ProcessEnding.property(record, 8))))
                    {
                        string exceptionCode = ProcessEnding.text(ProcessEnding.property(record, 6));
                        // Only the file name of the module path is kept. This drops the directory,
                        // which the typeName summary notes can contain the account name.
                        string faultingModule = System.IO.Path.GetFileName(ProcessEnding.text(ProcessEnding.property(record, 3)));
                        return Microsoft.FSharp.Core.FSharpOption<LoggedEnding>.Some(LoggedEnding.NewCrash(exceptionCode, faultingModule));
                    }
                }
                else if (string.Equals(provider, "Application Hang"))
                {
                    // For event 1002, the process id comes from property 2 rather than property 8.
                    if (id == 1002 && ProcessEnding.MatchesProcess(executable, processId, ProcessEnding.text(ProcessEnding.property(record, 0)), ProcessEnding.processIdOf(ProcessEnding.property(record, 2))))
                    {
                        return Microsoft.FSharp.Core.FSharpOption<LoggedEnding>.Some(LoggedEnding.Hang);
                    }
                }
                else if (string.Equals(provider, ".NET Runtime"))
                {
                    // The runtime event is matched on the record's own ProcessId header value, not
                    // a payload property. Its message text must also name the executable after
                    // "Application: ", ignoring case.
                    if (id == 1026)
                    {
                        int? recordProcessId = record.ProcessId;
                        Microsoft.FSharp.Core.FSharpOption<int> recordProcess;
                        if (recordProcessId.HasValue)
                        {
                            recordProcess = Microsoft.FSharp.Core.FSharpOption<int>.Some(recordProcessId.GetValueOrDefault());
                        }
                        else
                        {
                            recordProcess = null;
                        }
                        // A record with no ProcessId becomes None, which never equals
                        // Some(processId), so it is dropped.
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(recordProcess, Microsoft.FSharp.Core.FSharpOption<int>.Some(processId)))
                        {
                            string message = ProcessEnding.text(ProcessEnding.property(record, 0));
                            if (message.Contains("Application: " + executable, System.StringComparison.OrdinalIgnoreCase))
                            {
                                return Microsoft.FSharp.Core.FSharpOption<LoggedEnding>.Some(LoggedEnding.NewRuntimeCrash(ProcessEnding.runtimeCause(message)));
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Per-record function for the System log query that maps every record to Some unit. Only
        /// the count of records matters to shutDownUnexpectedly, not their content.
        /// </summary>
        [System.Serializable]
        internal sealed class AcceptAllEvents : FSharpFunc<System.Diagnostics.Eventing.Reader.EventRecord,FSharpOption<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AcceptAllEvents()
            {
            }

            public override FSharpOption<Microsoft.FSharp.Core.Unit> Invoke(System.Diagnostics.Eventing.Reader.EventRecord record)
            {
                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.Unit>.Some((Microsoft.FSharp.Core.Unit)null);
            }

            /// <summary>
            /// Shared single instance, since the function holds no state.
            /// </summary>
            internal static readonly AcceptAllEvents Instance = new AcceptAllEvents();
        }
    }
}
