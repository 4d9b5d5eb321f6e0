/*
 * Finds secrets in workspace recording JSON, masks them in place and reports what was masked. The
 * deny-lists, the parse and write options and the exception set are read from RedactionDefaults on
 * each access rather than stored here. CollectJsonEvents walks a node tree, and MaskObjectProperty
 * and MaskArrayElement replace string scalars in their parent container whenever MaskString
 * changes them. Every walker appends to one caller-owned List<RedactionEvent>, which a caller can
 * wrap per file in a FileRedactionResult and render with formatReport. Both record types compare
 * and hash on all of their fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Collections;
using Microsoft.Security.Utilities;
using PackageCacheAsync;

namespace Vallavan.Workspace.Recorder
{
    /// Pre-write JSON redactor for workspace recording files.
    ///
    /// Recursively walks a `System.Text.Json.Nodes` DOM and masks every
    /// string value in which the secret masker detects a known secret
    /// pattern. Each distinct detection yields one redaction event that
    /// records the path, the rule and the length of the original value.
    public static partial class WorkspaceRecorderRedaction
    {
        /// The literal redaction placeholder.
        public const string RedactedValue = "<redacted>";

        /// Suffix deny-list.
        internal static string[] suffixDenyList => RedactionDefaults.SecretKeyNames;

        /// The path-component deny-list.
        internal static string[] dropPathSuffixes => RedactionDefaults.CSpellWordSettingKeys;

        /// Explicit paths whose values must be redacted regardless of suffix.
        internal static string[] explicitDenyPathSuffixes => RedactionDefaults.BackendApiKeySettings;

        /// <summary>
        /// Setting keys held as an immutable F# set, so membership is decided by value rather than
        /// by reference.
        /// </summary>
        internal static FSharpSet<string> suffixExceptions => RedactionDefaults.ExcludedSettingKeys;

        /// <summary>
        /// True when text ends with at least one needle; an empty needle sequence yields false.
        /// EndsWith(string) here uses the current culture's comparison, e.g. "auth.token" with
        /// needles ["token"] is true.
        /// </summary>
        internal static bool endsWithAny(string text, IEnumerable<string> needles)
        {
            return needles.Any(needle => text.EndsWith(needle));
        }

        /// <summary>
        /// Expects an already lowercased key, because the comparison is case-sensitive. The loop
        /// stops at the first deny-list entry that matches, e.g. "proxy.password" stops as soon as
        /// an entry like "password" is reached.
        /// </summary>
        internal static bool nameMatchesSuffix(string lowerKey)
        {
            int i = 0;
            bool found = false;
            while (!found && i < suffixDenyList.Length)
            {
                found = lowerKey.EndsWith(suffixDenyList[i]);
                i = i + 1;
            }
            return found;
        }

        /// <summary>
        /// Length recorded for a redacted value: 0 for null, the element count for arrays and
        /// objects, and otherwise the length of the serialized JSON text. A string "abc" therefore
        /// gives 5, because the quotes are counted.
        /// </summary>
        internal static int valueLength(JsonNode node)
        {
            if (node == null)
            {
                return 0;
            }
            switch (node)
            {
                case JsonArray a:
                    return a.Count;
                case JsonObject o:
                    return o.Count;
                default:
                    try
                    {
                        // Any serialization failure is reported as length 0 rather than thrown, so
                        // one odd value cannot abort the report.
                        return node.ToJsonString(null).Length;
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
            }
        }

        /// Lazily built secret masker over the well-known secret-store detections.
        internal static Lazy<SecretMasker> secretMasker { get; } =
            new Lazy<SecretMasker>(() =>
            {
                // Lazy<T> defaults to thread-safe one-time creation, so every caller shares a
                // single masker built from these detections.
                var detections = WellKnownRegexPatterns.SecretStoreClassificationDetections;
                return new SecretMasker(detections, false, null, null, null);
            });

        /// JSON document parser options.
        internal static JsonDocumentOptions parseDocOptions => RedactionDefaults.SharedJsonParseOptions;

        /// JSON writer options.
        internal static JsonWriterOptions writerOptions => RedactionDefaults.SharedJsonWriteOptions;

        /// Format a per-file summary into a human-readable string.
        public static string formatReport(string recordingPath, IEnumerable<FileRedactionResult> results)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Vallavan Prism for AL - Workspace recording redaction report")
              .AppendLine(new string('=', 60));
            sb.AppendLine($"Recording  : {recordingPath}");
            // Local time in ISO 8601 round-trip form, including the offset.
            sb.AppendLine($"Generated  : {DateTimeOffset.Now.ToString("o")}");
            sb.AppendLine();
            // Materialized once so that the count and the event sum do not enumerate the input
            // twice.
            var resultArr = results.ToList();
            // Counts every result passed in, including results whose event list is empty.
            int n = resultArr.Count;
            int totalEvents = resultArr.Sum(r => r.Events.Length);
            sb.AppendLine($"Files redacted : {n}");
            sb.AppendLine($"Total events   : {totalEvents}");
            sb.AppendLine();
            // The no-events text appears only when no results were given at all. A list of results
            // that each hold zero events prints only their file headers.
            if (n == 0)
            {
                sb.AppendLine("No redaction events. The captured settings did not match any")
                  .AppendLine("known sensitive property name, drop-list path, or value-shape")
                  .AppendLine("rule. The recording is safe to share with respect to the")
                  .AppendLine("redaction layer (other content of the .wrec is unaffected).");
            }
            else
            {
                foreach (var entry in resultArr)
                {
                    sb.AppendLine($"[{entry.FileName}]");
                    foreach (var evt in entry.Events)
                    {
                        // A dropped event is marked so a reader can tell removal from masking.
                        string dropMark = evt.Dropped ? " (dropped)" : "";
                        sb.AppendLine($"  - {evt.Path} : rule={evt.Rule} lengthBefore={evt.LengthBefore}{dropMark}");
                    }
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        // ------------------------------------------------------------------
        // DOM walker
        // ------------------------------------------------------------------

        internal static void CollectJsonEvents(List<RedactionEvent> events, string path, JsonNode node)
        {
            // JSON null and missing nodes add no events.
            if (node == null)
            {
                return;
            }
            // Objects go to CollectJsonObjectEvents. Scalars reached directly here are ignored, so
            // only values under an object key can add events.
            if (node is JsonObject obj)
            {
                CollectJsonObjectEvents(events, path, obj);
            }
            else if (node is JsonArray arr)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    // Element paths append an index to the parent path, e.g. "settings" then
                    // "settings[2]".
                    string child = $"{path}[{i}]";
                    CollectJsonEvents(events, child, arr[i]);
                }
            }
        }

        /// Masks the secrets that the masker detects in a string value and
        /// records one event per distinct detection. Returns the original
        /// instance when nothing was detected, so callers can skip the rewrite.
        internal static string MaskString(SecretMasker masker, List<RedactionEvent> events, string path, string original)
        {
            // Null and empty strings are returned unchanged without calling the masker.
            if (string.IsNullOrEmpty(original))
            {
                return original;
            }
            var detections = new List<Detection>();
            // The masker reports each detection through the callback while producing the masked
            // text.
            string masked = masker.MaskSecrets(original, detections.Add);
            // If the value carries no known secret pattern, return it unchanged.
            if (detections.Count == 0)
            {
                // Returning the same instance is what lets callers use ReferenceEquals to decide
                // whether to replace the node.
                return original;
            }
            // Emit one RedactionEvent per distinct detection ID.
            var seenIds = new HashSet<string>(StringComparer.Ordinal);
            foreach (var d in detections)
            {
                // Detections without an ID are grouped under "unknown".
                string id = d.Id == null ? "unknown" : d.Id;
                // Repeated detections with the same ID produce one event, e.g. two hits with ID X
                // and one with Y give two events. The length recorded is the whole original
                // string's length, not the length of the matched secret.
                if (seenIds.Add(id))
                {
                    events.Add(new RedactionEvent(path, $"valueShape:{id}", original.Length, false));
                }
            }
            return masked;
        }

        /// Masks the value of one object property; nested objects and arrays
        /// are walked further.
        internal static void MaskObjectProperty(SecretMasker masker, List<RedactionEvent> events, string path, JsonObject parent, string key)
        {
            // The indexer yields null both for a missing key and for a JSON null, and either case
            // leaves the property untouched.
            JsonNode value = parent[key];
            if (value == null)
            {
                return;
            }
            if (value is JsonObject || value is JsonArray)
            {
                // Nested containers are passed on with the property's own path, so their events
                // are reported under it.
                walkForSuffixObj(masker, events, path, value);
            }
            else if (value is JsonValue scalar)
            {
                // Only string scalars are inspected. Numbers and booleans fail TryGetValue<string>
                // and are left as they are.
                if (scalar.TryGetValue<string>(out string s) && s != null)
                {
                    string rewritten = MaskString(masker, events, path, s);
                    // The node is rebuilt only when MaskString returned a different instance, so
                    // unmasked values keep their original node.
                    if (!ReferenceEquals(rewritten, s))
                    {
                        parent[key] = JsonValue.Create(rewritten);
                    }
                }
            }
        }

        /// <summary>
        /// Array counterpart of MaskObjectProperty: same rules, but the element path includes the
        /// index and the element is replaced in the array.
        /// </summary>
        internal static void MaskArrayElement(SecretMasker masker, List<RedactionEvent> events, string path, JsonArray arr, int i)
        {
            JsonNode value = arr[i];
            // The index path is built before the null check so that nested walks and events both
            // get the element path.
            string p = $"{path}[{i}]";
            if (value == null)
            {
                return;
            }
            if (value is JsonObject || value is JsonArray)
            {
                walkForSuffixObj(masker, events, p, value);
            }
            else if (value is JsonValue scalar)
            {
                if (scalar.TryGetValue<string>(out string s) && s != null)
                {
                    string rewritten = MaskString(masker, events, p, s);
                    if (!ReferenceEquals(rewritten, s))
                    {
                        arr[i] = JsonValue.Create(rewritten);
                    }
                }
            }
        }

        /// One redaction event — (path, rule, lengthBefore, dropped).
        [Serializable]
        public sealed class RedactionEvent : IEquatable<RedactionEvent>, IComparable<RedactionEvent>, IComparable
        {
            internal string path;
            internal string rule;
            internal int lengthBefore;
            internal bool dropped;

            public RedactionEvent(string path, string rule, int lengthBefore, bool dropped)
            {
                this.path = path;
                this.rule = rule;
                this.lengthBefore = lengthBefore;
                this.dropped = dropped;
            }

            public string Path => path;

            public string Rule => rule;

            public int LengthBefore => lengthBefore;

            public bool Dropped => dropped;

            /// <summary>
            /// Orders events by ordinal path, then ordinal rule, then lengthBefore, then dropped
            /// with false first. A null argument sorts before this instance.
            /// </summary>
            public int CompareTo(RedactionEvent obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = string.CompareOrdinal(path, obj.path);
                if (result != 0)
                {
                    return result;
                }
                result = string.CompareOrdinal(rule, obj.rule);
                if (result != 0)
                {
                    return result;
                }
                result = lengthBefore.CompareTo(obj.lengthBefore);
                if (result != 0)
                {
                    return result;
                }
                return (dropped ? 1 : 0) - (obj.dropped ? 1 : 0);
            }

            public int CompareTo(object obj)
            {
                // Throws InvalidCastException for an argument that is not a RedactionEvent.
                return CompareTo((RedactionEvent)obj);
            }

            public bool Equals(RedactionEvent obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // Ordinal string equality on the same four fields that CompareTo uses, so equal
                // events compare as 0.
                return string.Equals(path, obj.path)
                    && string.Equals(rule, obj.rule)
                    && lengthBefore == obj.lengthBefore
                    && dropped == obj.dropped;
            }

            public override bool Equals(object obj)
            {
                return obj is RedactionEvent other && Equals(other);
            }

            public override int GetHashCode()
            {
                // Hashes exactly the fields Equals checks, which keeps hashing consistent with
                // equality.
                return HashCode.Combine(path, rule, lengthBefore, dropped);
            }
        }

        /// <summary>
        /// Events collected for one recorded file. An empty list means the file needed no changes.
        /// </summary>
        [Serializable]
        public sealed class FileRedactionResult : IEquatable<FileRedactionResult>, IComparable<FileRedactionResult>, IComparable
        {
            internal string fileName;
            internal FSharpList<RedactionEvent> events;

            public FileRedactionResult(string fileName, FSharpList<RedactionEvent> events)
            {
                this.fileName = fileName;
                this.events = events;
            }

            public string FileName => fileName;

            public FSharpList<RedactionEvent> Events => events;

            public bool HasChanges => !events.IsEmpty;

            public int CompareTo(FileRedactionResult obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = string.CompareOrdinal(fileName, obj.fileName);
                if (result != 0)
                {
                    return result;
                }
                // F# generic comparison orders the lists element by element using RedactionEvent's
                // ordering, and a shorter list that is a prefix of a longer one sorts first.
                return events.CompareTo((object)obj.events, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((FileRedactionResult)obj);
            }

            public bool Equals(FileRedactionResult obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // object.Equals defers to the F# list's structural equality, which compares events
                // pairwise with RedactionEvent.Equals.
                return string.Equals(fileName, obj.fileName) && Equals(events, obj.events);
            }

            public override bool Equals(object obj)
            {
                return obj is FileRedactionResult other && Equals(other);
            }

            public override int GetHashCode()
            {
                // The list is hashed with F#'s structural comparer so that results with equal
                // events get the same hash.
                return HashCode.Combine(
                    fileName,
                    events.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer));
            }
        }
    }
}
