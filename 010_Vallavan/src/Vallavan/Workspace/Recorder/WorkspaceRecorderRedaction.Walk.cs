using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Security.Utilities;
using PackageCacheAsync;

namespace Vallavan.Workspace.Recorder
{
    public static partial class WorkspaceRecorderRedaction
    {
        /// <summary>
        /// Setting names that end like a secret's name but hold a choice, not a secret (lowercase).
        /// </summary>
        public static readonly string[] ExceptionList =
        [
            "askforpassword",
            "savepassword",
            "promptforpassword",
        ];

        /// <summary>How settings JSON is read: comments skipped, trailing commas allowed.</summary>
        internal static JsonDocumentOptions ActiveDocumentOptions => RedactionDefaults.JsonParseOptions;

        /// <summary>How redacted settings JSON is written: indented.</summary>
        internal static JsonWriterOptions ActiveWriterOptions => RedactionDefaults.JsonWriteOptions;

        /// <summary>Builds the secret masker with the well-known secret store patterns.</summary>
        [Serializable]
        internal sealed class SecretMaskerFactory : FSharpFunc<Unit, SecretMasker>
        {
            internal static readonly SecretMaskerFactory Instance = new SecretMaskerFactory();

            public override SecretMasker Invoke(Unit unitVar) =>
                new SecretMasker(WellKnownRegexPatterns.SecretStoreClassificationDetections, false, null, null, null);
        }

        /// <summary>
        /// Redacts a settings document: drops the word-list paths, replaces explicitly denied
        /// paths and every value whose name ends like a secret's name, and masks secret-shaped
        /// strings anywhere else. Returns the rewritten document and what was redacted; a document
        /// that does not parse, or needs nothing redacted, comes back unchanged with no events.
        /// </summary>
        public static Tuple<byte[], FSharpList<RedactionEvent>> redactJsonBytes(byte[] bytes)
        {
            JsonNode root;
            try
            {
                root = JsonNode.Parse(bytes, null, parseDocOptions);
            }
            catch (JsonException)
            {
                return Tuple.Create(bytes, FSharpList<RedactionEvent>.Empty);
            }
            List<RedactionEvent> events = new List<RedactionEvent>();
            walkForSuffixObj(secretMasker.Value, events, "", root);
            if (events.Count == 0)
            {
                return Tuple.Create(bytes, FSharpList<RedactionEvent>.Empty);
            }
            using var buffer = new System.IO.MemoryStream();
            using (var writer = new Utf8JsonWriter(buffer, writerOptions))
            {
                root.WriteTo(writer);
            }
            return Tuple.Create(buffer.ToArray(), ListModule.OfSeq(events));
        }

        internal static string ChildPath(string path, string key) => path.Length == 0 ? key : path + "." + key;

        /// <summary>
        /// Walks an object or array and redacts it in place (see redactJsonBytes).
        /// </summary>
        internal static void walkForSuffixObj(SecretMasker masker, List<RedactionEvent> events, string path, JsonNode node)
        {
            if (node is JsonObject obj)
            {
                foreach (string key in obj.Select(kv => kv.Key).ToList())
                {
                    string childPath = ChildPath(path, key);
                    string lowerPath = childPath.ToLowerInvariant();
                    string lowerKey = key.ToLowerInvariant();
                    JsonNode value = obj[key];
                    if (endsWithAny(lowerPath, dropPathSuffixes))
                    {
                        events.Add(new RedactionEvent(childPath, "dropPath", valueLength(value), true));
                        obj.Remove(key);
                    }
                    else if (endsWithAny(lowerPath, explicitDenyPathSuffixes))
                    {
                        events.Add(new RedactionEvent(childPath, "explicitDenyPath", valueLength(value), false));
                        obj[key] = JsonValue.Create(RedactedValue);
                    }
                    else if (value is JsonValue && !endsWithAny(lowerKey, suffixExceptions) && nameMatchesSuffix(lowerKey))
                    {
                        events.Add(new RedactionEvent(childPath, "nameSuffix", valueLength(value), false));
                        obj[key] = JsonValue.Create(RedactedValue);
                    }
                    else
                    {
                        MaskObjectProperty(masker, events, childPath, obj, key);
                    }
                }
            }
            else if (node is JsonArray arr)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    MaskArrayElement(masker, events, path, arr, i);
                }
            }
        }

        /// <summary>
        /// Lists, without changing anything, the properties of an object that the name rules
        /// would redact or drop, descending into its children.
        /// </summary>
        internal static void CollectJsonObjectEvents(List<RedactionEvent> events, string path, JsonObject obj)
        {
            foreach (KeyValuePair<string, JsonNode> property in obj)
            {
                string childPath = ChildPath(path, property.Key);
                string lowerPath = childPath.ToLowerInvariant();
                string lowerKey = property.Key.ToLowerInvariant();
                if (endsWithAny(lowerPath, dropPathSuffixes))
                {
                    events.Add(new RedactionEvent(childPath, "dropPath", valueLength(property.Value), true));
                }
                else if (endsWithAny(lowerPath, explicitDenyPathSuffixes))
                {
                    events.Add(new RedactionEvent(childPath, "explicitDenyPath", valueLength(property.Value), false));
                }
                else if (property.Value is JsonValue && !endsWithAny(lowerKey, suffixExceptions) && nameMatchesSuffix(lowerKey))
                {
                    events.Add(new RedactionEvent(childPath, "nameSuffix", valueLength(property.Value), false));
                }
                else
                {
                    CollectJsonEvents(events, childPath, property.Value);
                }
            }
        }
    }
}
