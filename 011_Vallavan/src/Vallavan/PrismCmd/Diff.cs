/*
 * Compares two canonical dump directories, a before side and an after side, and turns the result
 * into an exit code. runAsync checks that both roots exist and hold a manifest.json, can run an
 * integrity check on either side, builds a ComparisonReport and renders it as text or JSON to
 * stdout or to a file. It returns 0 when the report is equal, or when every difference is covered
 * by an --ignore-field glob, and -1 otherwise. The glob path goes through IsIgnoredOnly, which
 * compiles the globs and walks streams, provenance and manifest with the All* helpers.
 * DiffCommandHandler reads the parsed values through the Argument and Option properties below and
 * passes them to runAsync.
 */
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Services.Dump.Canonical.Diff;
using static Microsoft.FSharp.Core.PrintfModule;
using static Vallavan.Services.Dump.Canonical.Diff.FieldDiff;
using static Vallavan.Services.Dump.Canonical.Diff.ManifestDiff;
using static Vallavan.Services.Dump.Canonical.Diff.ProvenanceDiff;
using static Vallavan.Services.Dump.Canonical.Diff.StreamDiff;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// The F# module compiles to a static class, so every member is static and no instance state
    /// exists apart from the CommandDefinitions.CommandOptions members that the properties forward
    /// to.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess()]
    public static class Diff
    {
        /// <summary>
        /// Resolves dir to an absolute path and accepts it only if it is an existing directory that
        /// contains manifest.json. It throws ArgumentException with label as the parameter name,
        /// and runAsync reports that as "Diff failed". The absolute path is returned so later
        /// messages and the report show the resolved location.
        /// </summary>
        internal static string requireDumpRoot(string label, string dir)
        {
            string absolute = Path.GetFullPath(dir);
            if (!(Directory.Exists(absolute)))
                throw new ArgumentException(PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s directory not found: %s")).Invoke(label).Invoke(absolute), label);

            // The directory check comes first, so a missing directory is reported as such and not
            // as a missing manifest.
            string manifest = Path.Combine(absolute, "manifest.json");
            if (!(File.Exists(manifest)))
                throw new ArgumentException(PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s is not a canonical dump root (missing %s): %s")).Invoke(label).Invoke("manifest.json").Invoke(absolute), label);

            return absolute;
        }

        /// <summary>
        /// Maps the --detail text to a DetailLevel after trimming and lower-casing it, so " FULL "
        /// gives Full. A null or blank value falls through to Changes, which makes Changes the
        /// default. Any other value throws ArgumentException naming "detail".
        /// </summary>
        internal static DiffReport.DetailLevel parseDetail(string? text)
        {
            // Null is turned into the empty string before Trim, so a missing option cannot throw
            // NullReferenceException here.
            string arg00 = text == null ? "" : text;
            string normalized = arg00.Trim().ToLowerInvariant();
            if (string.Equals(normalized, "summary"))
            {
                return DiffReport.DetailLevel.Summary;
            }
            else
            {
                if (string.Equals(normalized, "full"))
                {
                    return DiffReport.DetailLevel.Full;
                }
                else
                {
                    switch (normalized)
                    {
                        case null:
                        case "":
                        case "changes":
                        {
                            return DiffReport.DetailLevel.Changes;
                        }
                        default:
                        {
                            string message = PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Unknown --detail value '%s'. Expected one of: summary, changes, full.")).Invoke(normalized);
                            throw new ArgumentException(message, "detail");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps --format the same way: "json" gives Json, while blank or "text" gives Text.
        /// Anything else, such as "xml", throws ArgumentException naming "format".
        /// </summary>
        internal static DiffReport.OutputFormat parseFormat(string? text)
        {
            string arg00 = text == null ? "" : text;
            string normalized = arg00.Trim().ToLowerInvariant();
            if (string.Equals(normalized, "json"))
            {
                return DiffReport.OutputFormat.Json;
            }
            else
            {
                switch (normalized)
                {
                    case null:
                    case "":
                    case "text":
                    {
                        return DiffReport.OutputFormat.Text;
                    }
                    default:
                    {
                        string message = PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Unknown --format value '%s'. Expected one of: text, json.")).Invoke(normalized);
                        throw new ArgumentException(message, "format");
                    }
                }
            }
        }

        /// <summary>
        /// Maps --verify to a VerifySides case after trimming and lower-casing. Blank or "none"
        /// skips verification, and "before", "after" or "both" pick the sides. Any other word
        /// throws ArgumentException naming "verify".
        /// </summary>
        internal static VerifySides parseVerify(string? text)
        {
            string arg00 = text == null ? "" : text;
            string normalized = arg00.Trim().ToLowerInvariant();
            switch (normalized)
            {
                case null:
                case "":
                case "none":
                {
                    return VerifySides.None;
                }
                default:
                {
                    if (string.Equals(normalized, "before"))
                    {
                        return VerifySides.Before;
                    }
                    else
                    {
                        if (string.Equals(normalized, "after"))
                        {
                            return VerifySides.After;
                        }
                        else
                        {
                            if (string.Equals(normalized, "both"))
                            {
                                return VerifySides.Both;
                            }
                            else
                            {
                                string message = PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Unknown --verify value '%s'. Expected one of: none, before, after, both.")).Invoke(normalized);
                                throw new ArgumentException(message, "verify");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the canonical integrity check on one dump root and returns Ok when every check
        /// passed. Otherwise it returns Error with a header naming the side and root, followed by
        /// the rendered verify report. The caller collects these results and prints only the first
        /// error.
        /// </summary>
        internal static FSharpResult<Unit, string> verifySide(string label, string root)
        {
            global::Vallavan.Services.Dump.Canonical.Verify.VerifyResult result = global::Vallavan.Services.Dump.Canonical.Verify.verify(root);
            if (result.AllOk)
            {
                return FSharpResult<Unit, string>.NewOk(null);
            }
            else
            {
                // The verify report is rendered as text even when --format json was requested,
                // because this message goes to stderr and not into the diff output.
                string rendered = VerifyReport.renderText(new VerifyReport.RenderOptions(false), result);
                return FSharpResult<Unit, string>.NewError(PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s-side integrity check failed for %s\n%s")).Invoke(label).Invoke(root).Invoke(rendered));
            }
        }

        /// <summary>
        /// The set of characters that globToRegex escapes with a backslash. It is read from
        /// CommandDefinitions.CommandOptions on each access.
        /// </summary>
        internal static SearchValues<char> RegexSpecialChars => CommandDefinitions.CommandOptions.SearchCharacters;

        /// <summary>
        /// Turns an --ignore-field glob into a regex anchored at both ends, so the whole qualified
        /// "stream:field" string must match and not just a substring. '*' becomes ".*" and '?'
        /// becomes '.', and these two are handled before the escape check, so they are never
        /// escaped. If a, b and c are not in the escape set, "a*b?c" becomes ^a.*b.c$. The regex
        /// uses default options, so matching is case-sensitive.
        /// </summary>
        internal static Regex globToRegex(string glob)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder builder = sb.Append('^');
            for (int i = 0; i <= ((glob.Length - 1)); i++)
            {
                char ch = glob[i];
                switch (ch)
                {
                    case '*':
                    {
                        builder = sb.Append(".*");
                        break;
                    }
                    default:
                    {
                        switch (ch)
                        {
                            case '?':
                            {
                                builder = sb.Append('.');
                                break;
                            }
                            default:
                            {
                                // A character in RegexSpecialChars is escaped so it matches
                                // literally; any other character is copied unchanged.
                                if (RegexSpecialChars.Contains(ch))
                                {
                                    builder = sb.Append('\\').Append(ch);
                                }
                                else
                                {
                                    builder = sb.Append(ch);
                                }

                                break;
                            }
                        }

                        break;
                    }
                }
            }

            builder = sb.Append('$');
            return new Regex(sb.ToString());
        }

        /// <summary>
        /// True when at least one pattern matches "stream:field". For example, stream "items/a" and
        /// field "meta.ts" are tested as "items/a:meta.ts", which the glob "*:meta.ts" matches. An
        /// empty pattern array gives false, and a null array throws ArgumentNullException.
        /// </summary>
        internal static bool qualifiedMatches(Regex[] patterns, string stream, string field)
        {
            string qualified = stream + ":" + field;
            if (patterns == null)
                throw new ArgumentNullException("array");
            bool found = false;
            int i = 0;
            // The loop stops at the first match, so later patterns are not evaluated once one has
            // matched.
            while (true)
            {
                if (found || !((i < patterns.Length)))
                    break;
                found = patterns[i].IsMatch(qualified);
                i = i + 1;
            }

            return found;
        }

        /// <summary>
        /// Drops a trailing ".ndjson" (7 characters) from a stream's relative path, so
        /// "items/a.ndjson" becomes "items/a". That stripped name is the stream part that
        /// --ignore-field globs are written against. Any other path is returned unchanged.
        /// </summary>
        internal static string stripNdjson(string relativePath)
        {
            if (relativePath.EndsWith(".ndjson"))
            {
                return relativePath.Substring(0, (relativePath.Length - 7));
            }
            else
            {
                return relativePath;
            }
        }

        /// <summary>
        /// True when the manifest diff contains a section change that --ignore-field must never
        /// excuse. Any section change that is not SectionChanged counts at once. A SectionChanged
        /// counts only if one of its stream changes has Tag 0 or 1. The scan stops at the first
        /// such entry, and an empty SectionChanges array gives false.
        /// </summary>
        internal static bool hasPresenceChange(ManifestDiffResult manifest)
        {
            if (manifest.SectionChanges == null)
                throw new ArgumentNullException("array");
            bool found = false;
            int i = 0;
            while (true)
            {
                if (found || !((i < manifest.SectionChanges.Length)))
                    break;
                SectionChange sectionChange = manifest.SectionChanges[i];
                bool match;
                if (sectionChange is SectionChange.SectionChanged c)
                {
                    if (c.streamChanges == null)
                        throw new ArgumentNullException("array");
                    bool foundSc = false;
                    int j = 0;
                    while (true)
                    {
                        if (foundSc || !((j < c.streamChanges.Length)))
                            break;
                        StreamChange streamChange = c.streamChanges[j];
                        // Only stream changes tagged 0 or 1 mark the section. Every other tag
                        // leaves foundSc false, so the inner loop goes on to the next stream
                        // change.
                        switch (streamChange.Tag)
                        {
                            case 0:
                            case 1:
                            {
                                foundSc = true;
                                break;
                            }
                            default:
                            {
                                foundSc = false;
                                break;
                            }
                        }

                        j = j + 1;
                    }

                    match = foundSc;
                }
                else
                {
                    match = true;
                }

                found = match;
                i = i + 1;
            }

            return found;
        }

        /// <summary>
        /// Decides the exit-code equality. A report that is already AllEqual wins, and otherwise
        /// the differences must all be matched by ignoredFields. This keeps the glob compilation
        /// and report walk off the common equal path.
        /// </summary>
        internal static bool effectiveAllEqual(string[] ignoredFields, DiffReport.ComparisonReport report)
        {
            if (report.AllEqual)
            {
                return true;
            }

            return IsIgnoredOnly(ignoredFields, report);
        }

        /// <summary>
        /// Runs the whole diff and returns the process exit code. All work is inside the local run
        /// function, whose catch turns any exception into a "Diff failed: &lt;message&gt;" line on
        /// stderr and -1. That includes a missing root, a bad option value and a failure while
        /// building, rendering or writing the report.
        /// </summary>
        internal static Task<int> runAsync(string beforeDir, string afterDir, string outputFile, string detail, string format, string verify, string[] includes, string[] excludes, string[] ignoredFields)
        {
            int run()
            {
                try
                {
                    string before = requireDumpRoot("before", beforeDir);
                    string after = requireDumpRoot("after", afterDir);
                    // --verify is parsed before --detail and --format. A bad --detail or --format
                    // value is therefore reported only after any requested verification has
                    // passed.
                    VerifySides sides = parseVerify(verify);
                    bool verifyBefore = sides.Equals(VerifySides.Before) || sides.Equals(VerifySides.Both);
                    bool verifyAfter = sides.Equals(VerifySides.After) || sides.Equals(VerifySides.Both);

                    // Both requested checks run before any error is inspected, in
                    // before-then-after order. FirstVerifyError then reports only the first
                    // failure, so with --verify both and both sides broken, only the before-side
                    // message is printed.
                    List<FSharpResult<Unit, string>> checks = new List<FSharpResult<Unit, string>>();
                    if (verifyBefore)
                        checks.Add(verifySide("before", before));
                    if (verifyAfter)
                        checks.Add(verifySide("after", after));

                    FSharpOption<string> error = FirstVerifyError(ListModule.OfSeq(checks));
                    if (error != null)
                    {
                        Console.Error.WriteLine(error.Value);
                        return -1;
                    }

                    // Null include and exclude arrays are replaced with empty arrays, so the
                    // render options always receive arrays. The verify flags go into the options
                    // along with them.
                    DiffReport.DetailLevel detailLevel = parseDetail(detail);
                    string[] includePatterns = includes == null ? Array.Empty<string>() : includes;
                    string[] excludePatterns = excludes == null ? Array.Empty<string>() : excludes;
                    DiffReport.RenderOptions options = new DiffReport.RenderOptions(detailLevel, includePatterns, excludePatterns, parseFormat(format), verifyBefore, verifyAfter);
                    DiffReport.ComparisonReport report = DiffReport.build(before, after);
                    string rendered = DiffReport.renderWith(options, report);

                    // A null, empty or whitespace-only output path means the report goes to
                    // stdout. Otherwise it goes to the file, written as UTF-8 without a byte-order
                    // mark, and the absolute path is confirmed on stdout.
                    if (string.IsNullOrWhiteSpace(outputFile))
                    {
                        Console.Out.Write(rendered);
                    }
                    else
                    {
                        File.WriteAllText(Path.GetFullPath(outputFile), rendered, new UTF8Encoding(false));
                        Console.Out.WriteLine("Diff report written to: " + Path.GetFullPath(outputFile));
                    }

                    // The report is written in full before the exit code is decided, so an ignored
                    // difference still appears in the output. The stderr note appears only when
                    // real differences exist but every one of them was matched by --ignore-field.
                    bool allEqual = effectiveAllEqual(ignoredFields, report);
                    if (!report.AllEqual && allEqual)
                    {
                        Console.Error.WriteLine("Note: differences ignored for exit code by --ignore-field: " + string.Join(", ", ignoredFields));
                    }

                    // -1 is used both for differences and for failures, so callers cannot tell the
                    // two apart from the exit code alone.
                    return allEqual ? 0 : -1;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Diff failed: " + ex.Message);
                    return -1;
                }
            }

            // With no synchronization context and the default task scheduler, run is executed
            // inline and wrapped in a completed task, which avoids a thread-pool hop. Any
            // exception that escapes run becomes a faulted task rather than a synchronous throw.
            if (SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
            {
                try
                {
                    return Task.FromResult(run());
                }
                catch (Exception ex)
                {
                    return Task.FromException<int>(ex);
                }
            }

            // In any other context the work is moved to the thread pool, so the blocking file and
            // verify work does not run on the captured context.
            return Task.Run(() => run());
        }

        /// <summary>
        /// Each of these properties reads, and where a setter exists also writes, a static member
        /// of CommandDefinitions.CommandOptions. DiffCommandHandler reads its parsed values through
        /// the before and after directory arguments and the output, detail, format, includes,
        /// excludes, ignore-field and verify options listed here. Those members must therefore be
        /// the same instances that are registered on the command.
        /// </summary>
        public static Command command => CommandDefinitions.CommandOptions.ScanCommand;

        internal static Command DiffSubcommand => CommandDefinitions.CommandOptions.ScanAllCommand;

        /// <summary>
        /// Writable. Assigning it replaces the shared CommandOptions member for every other reader
        /// of that member.
        /// </summary>
        internal static Command RootCommand
        {
            get { return CommandDefinitions.CommandOptions.ScanExtraCommand; }
            set { CommandDefinitions.CommandOptions.ScanExtraCommand = value; }
        }

        internal static Argument<string> BeforeDirArgument => CommandDefinitions.CommandOptions.ScanPathArgument;

        internal static Argument<string> ExtraArgument => CommandDefinitions.CommandOptions.ScanFilterArgument;

        internal static Argument<string> AfterDirArgument => CommandDefinitions.CommandOptions.ScanRootArgument;

        internal static Argument<string> TrailingArgument => CommandDefinitions.CommandOptions.ScanExtraArgument;

        internal static Option<string> OutputFileOption => CommandDefinitions.CommandOptions.ScanDepthOption;

        internal static Option<string> DetailOption => CommandDefinitions.CommandOptions.ScanIncludeOption;

        internal static Option<string> ReservedStringOption => CommandDefinitions.CommandOptions.ScanExcludeOption;

        /// <summary>
        /// As with the other settable properties here, the setter stores straight into the shared
        /// CommandDefinitions.CommandOptions member.
        /// </summary>
        internal static Option<string> StringOptionSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanTagOption; }
            set { CommandDefinitions.CommandOptions.ScanTagOption = value; }
        }

        internal static Option<string> FormatOption => CommandDefinitions.CommandOptions.ScanNameOption;

        internal static Option<string> SpareStringOption => CommandDefinitions.CommandOptions.ScanTypeOption;

        internal static Option<string> SpareStringOptionSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanModeOption; }
            set { CommandDefinitions.CommandOptions.ScanModeOption = value; }
        }

        internal static Option<string[]> IncludesOption => CommandDefinitions.CommandOptions.ScanPatternsOption;

        internal static Option<string[]> SpareArrayOption => CommandDefinitions.CommandOptions.ScanIgnoreOption;

        internal static Option<string[]> ArrayOptionSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanGroupsOption; }
            set { CommandDefinitions.CommandOptions.ScanGroupsOption = value; }
        }

        internal static Option<string[]> ExcludesOption => CommandDefinitions.CommandOptions.ScanSourcesOption;

        internal static Option<string[]> SpareArrayOptionTwo => CommandDefinitions.CommandOptions.ScanTargetsOption;

        internal static Option<string[]> SpareArrayOptionSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanLabelsOption; }
            set { CommandDefinitions.CommandOptions.ScanLabelsOption = value; }
        }

        /// <summary>
        /// Holds the glob patterns passed to effectiveAllEqual. Each is matched against
        /// "stream:field", or against "provenance/tooling:field" and "provenance/workspace:field"
        /// for provenance deltas.
        /// </summary>
        internal static Option<string[]> IgnoreFieldOption => CommandDefinitions.CommandOptions.ScanFilesOption;

        internal static Option<string[]> SpareArrayOptionThree => CommandDefinitions.CommandOptions.ScanExcludedFilesOption;

        internal static Option<string[]> SpareArrayOptionThreeSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanExtraOption; }
            set { CommandDefinitions.CommandOptions.ScanExtraOption = value; }
        }

        internal static Option<string> VerifyOption => CommandDefinitions.CommandOptions.ScanLimitOption;

        internal static Option<string> SpareStringOptionTwo => CommandDefinitions.CommandOptions.ScanOutputOption;

        internal static Option<string> SpareStringOptionTwoSlot
        {
            get { return CommandDefinitions.CommandOptions.ScanFormatOption; }
            set { CommandDefinitions.CommandOptions.ScanFormatOption = value; }
        }

        /// <summary>
        /// True when every record change from index i up to len is RecordChanged. Any other
        /// RecordChange case makes the stream not ignorable, and an empty range gives true.
        /// </summary>
        internal static bool AllRecordsChanged(RecordChange[] changes, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                if (!(changes[i] is RecordChange.RecordChanged))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True when the path of every field change from index i to len matches an ignore pattern
        /// qualified by stream. Once a path fails, the rest are not tested.
        /// </summary>
        internal static bool AllFieldsMatch(Regex[] regexes, string stream, FieldChange[] fieldChanges, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                if (!qualifiedMatches(regexes, stream, fieldChanges[i].Path))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Applies AllFieldsMatch to the FieldChange array in each tuple. Item1 is not consulted,
        /// so only the field paths decide. A null inner array throws ArgumentNullException.
        /// </summary>
        internal static bool AllFieldTuplesMatch(Regex[] regexes, string stream, Tuple<string[], FieldChange[]>[] entries, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                FieldChange[] fieldChanges = entries[i].Item2;
                if (fieldChanges == null)
                    throw new ArgumentNullException("array");
                if (!AllFieldsMatch(regexes, stream, fieldChanges, fieldChanges.Length, 0))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A changed stream is ignorable only if all of its record changes are RecordChanged and
        /// all of its field-change paths match the globs. The loop returns false at the first
        /// stream that fails, and no changed streams gives true.
        /// </summary>
        internal static bool AllStreamChangesIgnored(Regex[] regexes, DiffReport.StreamReport[] reports, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                DiffReport.StreamReport streamReport = reports[i];
                // The stream name used for matching has the .ndjson suffix removed. With
                // "items/a.ndjson" and field "id", the tested string is "items/a:id".
                string stream = stripNdjson(streamReport.RelativePath);

                RecordChange[] recordChanges = streamReport.RecordChanges;
                if (recordChanges == null)
                    throw new ArgumentNullException("array");
                bool recordsChanged = AllRecordsChanged(recordChanges, recordChanges.Length, 0);

                Tuple<string[], FieldChange[]>[] fieldChanges = streamReport.FieldChanges;
                if (fieldChanges == null)
                    throw new ArgumentNullException("array");
                bool fieldsIgnored = AllFieldTuplesMatch(regexes, stream, fieldChanges, fieldChanges.Length, 0);

                if (!(recordsChanged && fieldsIgnored))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Tooling deltas are matched under the fixed stream name "provenance/tooling". A glob such
        /// as "provenance/tooling:*" therefore excuses every tooling field.
        /// </summary>
        internal static bool AllToolingDeltasIgnored(Regex[] regexes, ScalarDelta[] deltas, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                if (!qualifiedMatches(regexes, "provenance/tooling", deltas[i].Field))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The same rule as for tooling, under the fixed stream name "provenance/workspace".
        /// </summary>
        internal static bool AllWorkspaceDeltasIgnored(Regex[] regexes, ScalarDelta[] deltas, int len, int i)
        {
            for (; i < len; i = i + 1)
            {
                if (!qualifiedMatches(regexes, "provenance/workspace", deltas[i].Field))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the report's differences are all excusable by the ignoredFields globs.
        /// This needs no schema version mismatch, no section presence change, every changed stream
        /// ignorable, and provenance ignorable. A null or empty glob list gives false, so without
        /// --ignore-field any difference fails the exit code.
        /// </summary>
        internal static bool IsIgnoredOnly(string[] ignoredFields, DiffReport.ComparisonReport report)
        {
            if (ignoredFields == null || ignoredFields.Length == 0)
            {
                return false;
            }

            // The globs are compiled once per call and shared by every stream and provenance check
            // below.
            Regex[] regexes = new Regex[ignoredFields.Length];
            for (int i = 0; i < regexes.Length; i = i + 1)
            {
                regexes[i] = globToRegex(ignoredFields[i]);
            }

            DiffReport.StreamReport[] changedStreams = report.ChangedStreams;
            if (changedStreams == null)
                throw new ArgumentNullException("array");
            bool streamsIgnored = AllStreamChangesIgnored(regexes, changedStreams, changedStreams.Length, 0);

            bool provenanceIgnored;
            ProvenanceComparison pc = report.Provenance;
            // Provenance tags 1 and 2 are never excusable. Tag 3, Both, is excusable only when it
            // has no input deltas, no AL setting deltas, and only tooling and workspace deltas
            // that match the globs. Any other tag counts as ignorable.
            switch (pc.Tag)
            {
                case 1:
                case 2:
                {
                    provenanceIgnored = false;
                    break;
                }
                case 3:
                {
                    ProvenanceComparison.Both b = (ProvenanceComparison.Both)pc;
                    ScalarDelta[] workspaceDeltas = b.workspaceDeltas;
                    ScalarDelta[] toolingDeltas = b.toolingDeltas;
                    InputDelta[] inputDeltas = b.inputDeltas;
                    AlSettingDelta[] alSettingDeltas = b.alSettingDeltas;
                    provenanceIgnored = false;
                    // Input and AL setting deltas cannot be matched by any glob, so a single one
                    // keeps provenanceIgnored false. Workspace deltas are examined only after all
                    // tooling deltas have matched.
                    if ((inputDeltas.Length == 0) && (alSettingDeltas.Length == 0))
                    {
                        if (toolingDeltas == null)
                            throw new ArgumentNullException("array");
                        if (AllToolingDeltasIgnored(regexes, toolingDeltas, toolingDeltas.Length, 0))
                        {
                            if (workspaceDeltas == null)
                                throw new ArgumentNullException("array");
                            provenanceIgnored = AllWorkspaceDeltasIgnored(regexes, workspaceDeltas, workspaceDeltas.Length, 0);
                        }
                    }

                    break;
                }
                default:
                {
                    provenanceIgnored = true;
                    break;
                }
            }

            // The manifest conditions are checked last but must all hold. Even when streams and
            // provenance are fully ignorable, a schema version mismatch or a presence change makes
            // the result false.
            if ((report.Manifest.SchemaVersionMismatch == null) && ((!(hasPresenceChange(report.Manifest))) && streamsIgnored))
            {
                return provenanceIgnored;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Walks the F# list and returns the first Error message as Some. It returns None, which is
        /// null here, when every entry is Ok or the list is empty. An empty F# list is the node
        /// whose TailOrNull is null.
        /// </summary>
        internal static FSharpOption<string> FirstVerifyError(FSharpList<FSharpResult<Unit, string>> list)
        {
            while (true)
            {
                if (list.TailOrNull == null)
                {
                    return null;
                }
                else
                {
                    FSharpList<FSharpResult<Unit, string>> matchValue = list;
                    FSharpList<FSharpResult<Unit, string>> tail = matchValue.TailOrNull;
                    FSharpResult<Unit, string> head = matchValue.HeadOrDefault;
                    FSharpOption<string> error;
                    // Tag 0 is the Ok case of FSharpResult, so it is skipped and the loop
                    // continues with the tail.
                    if (head.Tag == 0)
                    {
                        error = null;
                    }
                    else
                    {
                        error = FSharpOption<string>.Some(head.ErrorValue);
                    }

                    if (error == null)
                    {
                        list = tail;
                        continue;
                    }
                    else
                    {
                        return error;
                    }
                }
            }
        }

        /// <summary>
        /// A four-case union of which dump sides to verify, with one shared instance per case.
        /// Equality, hashing and ordering all use the tag alone, so None &lt; Before &lt; After
        /// &lt; Both. runAsync compares values with Equals, so the comparison never depends on
        /// reference identity.
        /// </summary>
        [Serializable]
        internal sealed class VerifySides : IEquatable<VerifySides>, IStructuralEquatable, IComparable<VerifySides>, IComparable, IStructuralComparable
        {
            internal readonly int _tag;
            internal static readonly VerifySides _unique_None = new VerifySides(0);
            internal static readonly VerifySides _unique_Before = new VerifySides(1);
            internal static readonly VerifySides _unique_After = new VerifySides(2);
            internal static readonly VerifySides _unique_Both = new VerifySides(3);

            internal VerifySides(int _tag)
            {
                this._tag = _tag;
            }

            internal static VerifySides None
            {
                get
                {
                    return _unique_None;
                }
            }

            internal bool IsNone
            {
                get
                {
                    return this.Tag == 0;
                }
            }

            internal static VerifySides Before
            {
                get
                {
                    return _unique_Before;
                }
            }

            internal bool IsBefore
            {
                get
                {
                    return this.Tag == 1;
                }
            }

            internal static VerifySides After
            {
                get
                {
                    return _unique_After;
                }
            }

            internal bool IsAfter
            {
                get
                {
                    return this.Tag == 2;
                }
            }

            internal static VerifySides Both
            {
                get
                {
                    return _unique_Both;
                }
            }

            internal bool IsBoth
            {
                get
                {
                    return this.Tag == 3;
                }
            }

            internal int Tag
            {
                get
                {
                    return this._tag;
                }
            }

            public override string ToString()
            {
                switch (this._tag)
                {
                    case 0:
                        return "None";
                    case 1:
                        return "Before";
                    case 2:
                        return "After";
                    default:
                        return "Both";
                }
            }

            /// <summary>
            /// A null argument sorts before every case by returning 1. Otherwise the result is the
            /// difference of tags: Before compared with Both gives 1 - 3 = -2.
            /// </summary>
            public int CompareTo(VerifySides obj)
            {
                if (obj == null)
                    return 1;
                return this._tag == obj._tag ? 0 : this._tag - obj._tag;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object that is not a VerifySides, while
            /// null is cast to null and compares as greater.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((VerifySides)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                return this.CompareTo((VerifySides)obj);
            }

            /// <summary>
            /// The hash is the tag itself, so equal cases share a hash whichever comparer is
            /// passed.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this._tag;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            internal bool Equals(VerifySides obj, IEqualityComparer comp)
            {
                return obj != null && this._tag == obj._tag;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                VerifySides vs = obj as VerifySides;
                if (vs != null)
                {
                    return this.Equals(vs, comp);
                }

                return false;
            }

            public bool Equals(VerifySides obj)
            {
                return obj != null && this._tag == obj._tag;
            }

            public sealed override bool Equals(object obj)
            {
                VerifySides vs = obj as VerifySides;
                if (vs == null)
                {
                    return false;
                }
                else
                {
                    return this.Equals(vs);
                }
            }
        }

        /// <summary>
        /// Returns "changes" whatever argument result it is given, which is the value parseDetail
        /// already treats as its default.
        /// </summary>
        internal static class ChangesDetailLabel
        {
            internal static string Invoke(ArgumentResult _arg1)
            {
                return "changes";
            }
        }

        /// <summary>
        /// Returns "text" for any input, matching parseFormat's default.
        /// </summary>
        internal static class TextFormatLabel
        {
            internal static string Invoke(ArgumentResult _arg2)
            {
                return "text";
            }
        }

        /// <summary>
        /// Returns "none" for any input, matching parseVerify's default.
        /// </summary>
        internal static class NoneVerifyLabel
        {
            internal static string Invoke(ArgumentResult _arg3)
            {
                return "none";
            }
        }

        /// <summary>
        /// Bridges the parsed command line to runAsync. Each value is read through the same
        /// Argument and Option instances exposed above, so a property that points at a different
        /// member yields that member's value.
        /// </summary>
        internal static class DiffCommandHandler
        {
            /// <summary>
            /// The values are passed straight through, and blank or missing ones are resolved
            /// inside runAsync by the parse functions and the null-array checks.
            /// </summary>
            internal static Task<int> Invoke(ParseResult parseResult, CancellationToken _cancellationToken)
            {
                string before = parseResult.GetValue<string>(BeforeDirArgument);
                string after = parseResult.GetValue<string>(AfterDirArgument);
                string output = parseResult.GetValue<string>(OutputFileOption);
                string detail = parseResult.GetValue<string>(DetailOption);
                string format = parseResult.GetValue<string>(FormatOption);
                string[] includes = parseResult.GetValue<string[]>(IncludesOption);
                string[] excludes = parseResult.GetValue<string[]>(ExcludesOption);
                string[] ignored = parseResult.GetValue<string[]>(IgnoreFieldOption);
                return runAsync(before, after, output, detail, format, parseResult.GetValue<string>(VerifyOption), includes, excludes, ignored);
            }
        }
    }
}
