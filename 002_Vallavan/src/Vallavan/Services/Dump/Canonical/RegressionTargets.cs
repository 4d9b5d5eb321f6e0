/*
 * Turns regression-targets JSON text into a normalized document of object selectors, flow targets
 * and shortest-path targets, and defines those record types with value equality. parse
 * deserializes with jsonOptions and maps a JSON null to the shared empty document. Anything else
 * goes through normalize, and only after that does parse reject schema versions above 1. normalize
 * fills in missing lists with empty arrays and lifts non-positive versions to 1. It also passes
 * each object, each flow and each shortest-path endpoint selector through normalizeSelector or
 * normalizeFlow into fresh arrays, leaving the input document's arrays untouched. The record types
 * equate and order strings ordinally and fold field hashes together with a fixed shift-and-add
 * mix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Vallavan.Services.Dump.Canonical
{
    /// <summary>
    /// Read side of the regression targets file: objects, flows and
    /// shortest paths. Missing lists fall back to empty arrays and a
    /// missing or non-positive schema version is read as version 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class RegressionTargets
    {
        /// <summary>
        /// The highest schema version parse accepts; parse compares against the literal 1, which
        /// has the same value. Being a const, its value is copied into any caller at build time, so
        /// callers built against an old value keep that value until rebuilt.
        /// </summary>
        [Literal]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int CurrentSchemaVersion = 1;

        /// <summary>
        /// parse deserializes with these options. The getter forwards to RegressionJsonSettings on
        /// every read instead of holding its own copy, so whatever that property returns is what
        /// parse uses.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static JsonSerializerOptions jsonOptions
        {
            get
            {
                return RegressionJsonSettings.CompactJsonOptions;
            }
        }

        /// <summary>
        /// Forwards to RegressionJsonSettings.DefaultJsonOptions on each read; parse in this file
        /// reads with jsonOptions, not with these.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static JsonSerializerOptions SecondaryJsonOptions
        {
            get
            {
                return RegressionJsonSettings.DefaultJsonOptions;
            }
        }

        /// <summary>
        /// Forwards to RegressionJsonSettings.IndentedJsonOptions on each read; the name and the
        /// target property are the only hint of how these options format output.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static JsonSerializerOptions jsonOptionsIndented
        {
            get
            {
                return RegressionJsonSettings.IndentedJsonOptions;
            }
        }

        /// <summary>
        /// Forwards to RegressionJsonSettings.AlternateJsonOptions on each read, with nothing
        /// cached here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static JsonSerializerOptions TertiaryJsonOptions
        {
            get
            {
                return RegressionJsonSettings.AlternateJsonOptions;
            }
        }

        /// <summary>
        /// What parse returns when the JSON text is the literal null. That value is handed back
        /// as-is: it is neither normalized nor version-checked on that path.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static RegressionTargets.RegressionTargetsDocument emptyDocument
        {
            get
            {
                return RegressionJsonSettings.EmptyRegressionTargets;
            }
        }

        /// <summary>
        /// Builds a new document from a deserialized one without mutating it. System.Text.Json
        /// leaves absent properties at their defaults, such as 0 for schemaVersion and null for
        /// each array, so this is where those gaps are filled. Each list is handled the same way:
        /// null or empty gives the shared empty array, otherwise a new array of equal length
        /// receives each element's normalized form, in its original order.
        /// </summary>
        internal static RegressionTargets.RegressionTargetsDocument normalize(RegressionTargets.RegressionTargetsDocument doc)
        {
            int schemaVersion;
            // Zero and negatives both mean the version was missing or unusable. For example, -3
            // and 0 both become 1, while 2 stays 2 and is then rejected by parse.
            if (doc.schemaVersion <= 0)
            {
                schemaVersion = 1;
            }
            else
            {
                schemaVersion = doc.schemaVersion;
            }

            RegressionTargets.ObjectSelector[] objects;
            // A JSON document without an objects property, or with objects set to null, arrives
            // here as null.
            if (doc.objects == null)
            {
                objects = Array.Empty<RegressionTargets.ObjectSelector>();
            }
            else
            {
                RegressionTargets.ObjectSelector[] sourceObjects = doc.objects;
                // Array.Empty returns one shared zero-length instance, so every normalized
                // document with no objects holds the same array reference. The loop below does not
                // run for it, since its length is 0.
                if (sourceObjects.Length == 0)
                {
                    objects = Array.Empty<RegressionTargets.ObjectSelector>();
                }
                else
                {
                    // A fresh array rather than the source array, so the caller's deserialized
                    // document is never written to.
                    objects = new RegressionTargets.ObjectSelector[sourceObjects.Length];
                }
                // The bound is the new array's length, which equals the source length in the
                // non-empty case and 0 in the empty case, so sourceObjects is never indexed out of
                // range.
                for (int index = 0; index < objects.Length; index = index + 1)
                {
                    // Each selector is replaced by normalizeSelector's result at the same index,
                    // so the element count and order match the input.
                    objects[index] = normalizeSelector(sourceObjects[index]);
                }
            }

            RegressionTargets.FlowTarget[] flows;
            // Same null-or-empty handling as for objects, applied to the flows list.
            if (doc.flows == null)
            {
                flows = Array.Empty<RegressionTargets.FlowTarget>();
            }
            else
            {
                RegressionTargets.FlowTarget[] sourceFlows = doc.flows;
                if (sourceFlows.Length == 0)
                {
                    flows = Array.Empty<RegressionTargets.FlowTarget>();
                }
                else
                {
                    flows = new RegressionTargets.FlowTarget[sourceFlows.Length];
                }
                for (int index = 0; index < flows.Length; index = index + 1)
                {
                    // Flows go through normalizeFlow as whole elements, unlike shortest paths
                    // below, whose parts are rebuilt here.
                    flows[index] = normalizeFlow(sourceFlows[index]);
                }
            }

            RegressionTargets.ShortestPathTarget[] shortestPaths;
            // Same null-or-empty handling as the other two lists, applied to shortestPaths.
            if (doc.shortestPaths == null)
            {
                shortestPaths = Array.Empty<RegressionTargets.ShortestPathTarget>();
            }
            else
            {
                RegressionTargets.ShortestPathTarget[] sourcePaths = doc.shortestPaths;
                if (sourcePaths.Length == 0)
                {
                    shortestPaths = Array.Empty<RegressionTargets.ShortestPathTarget>();
                }
                else
                {
                    shortestPaths = new RegressionTargets.ShortestPathTarget[sourcePaths.Length];
                }
                for (int index = 0; index < shortestPaths.Length; index = index + 1)
                {
                    // The path and both of its endpoints are dereferenced directly, so a null
                    // entry in the JSON array, or a path missing from or to, throws
                    // NullReferenceException here.
                    RegressionTargets.ShortestPathTarget path = sourcePaths[index];
                    RegressionTargets.FlowEndpoint from = path.fromEndpoint;
                    // Only the endpoint's selector is normalized; procedural is copied as-is into
                    // a new FlowEndpoint, so the source endpoint object is not modified.
                    RegressionTargets.FlowEndpoint normalizedFrom = new RegressionTargets.FlowEndpoint(normalizeSelector(from.objectSelector), from.procedural);
                    RegressionTargets.FlowEndpoint to = path.toEndpoint;
                    RegressionTargets.FlowEndpoint normalizedTo = new RegressionTargets.FlowEndpoint(normalizeSelector(to.objectSelector), to.procedural);
                    // A new ShortestPathTarget keeps from and to in their original roles, which
                    // matters because ordering and equality compare from before to.
                    shortestPaths[index] = new RegressionTargets.ShortestPathTarget(normalizedFrom, normalizedTo);
                }
            }

            // The returned document owns three arrays built here or shared empty arrays, and
            // carries the version after the non-positive fallback.
            return new RegressionTargets.RegressionTargetsDocument(schemaVersion, objects, flows, shortestPaths);
        }

        /// <summary>
        /// Deserializes and normalizes a targets document. A null
        /// document yields the empty document; a schema version newer
        /// than CurrentSchemaVersion throws InvalidDataException.
        /// </summary>
        /// <param name="json">The document text.</param>
        public static RegressionTargets.RegressionTargetsDocument parse(string json)
        {
            // JsonSerializer.Deserialize throws ArgumentNullException for a null string and
            // JsonException for malformed text, so those failures reach the caller unchanged.
            // Properties absent from the text take default values, which normalize then repairs.
            RegressionTargets.RegressionTargetsDocument passed = JsonSerializer.Deserialize<RegressionTargets.RegressionTargetsDocument>(json, jsonOptions);
            // A reference check, so it holds only when the JSON text itself is the literal null.
            if (object.ReferenceEquals(passed, null))
            {
                // Returns early, so the empty document skips both normalize and the version check
                // below.
                return emptyDocument;
            }
            // normalize runs before the version test. As a result, a file declaring schemaVersion
            // 0 is read as version 1 and accepted instead of being rejected.
            RegressionTargets.RegressionTargetsDocument regression = normalize(passed);
            // True only for versions above the supported one. After normalize the version is at
            // least 1, so the only accepted value is exactly 1.
            bool schemaVersion = regression.schemaVersion > 1;
            RegressionTargets.RegressionTargetsDocument regression1 = regression;
            if (schemaVersion)
            {
                // Builds a curried formatter from an F# printf format with two %d holes. Applying
                // it to two ints yields the finished message string.
                Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>> format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>>, Microsoft.FSharp.Core.Unit, string, string, Tuple<int, int>>("regression-targets schemaVersion %d is newer than supported (%d)"));
                // The version is applied to the first %d and 1 to the second. For a file declaring
                // version 3 the message reads regression-targets schemaVersion 3 is newer than
                // supported (1). The exception type is InvalidDataException from System.IO.
                throw new InvalidDataException(Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<string>(new RegressionTargets.CurriedIntClosure(format), regression.schemaVersion, 1));
            }
            // Same reference as regression, returned only when the version passed the check.
            return regression1;
        }

        /// <summary>
        /// Identifies one object by module, kind and name. Ordering goes by moduleId, then
        /// objectKind, then objectName, each compared ordinally. Equality is ordinal and
        /// case-sensitive on all three strings.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ObjectSelector : IEquatable<RegressionTargets.ObjectSelector>, IStructuralEquatable, IComparable<RegressionTargets.ObjectSelector>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing field for ModuleId. It is the first key in ordering and the last value
            /// folded into the hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectKind;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectName;

            /// <summary>
            /// JSON uses the lower-camel property names given by these attributes, and
            /// JsonPropertyOrder fixes their written order as moduleId, objectKind, objectName.
            /// </summary>
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ModuleId
            {
                [DebuggerNonUserCode]
                get
                {
                    return moduleId;
                }
            }

            [JsonPropertyName("objectKind")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ObjectKind
            {
                [DebuggerNonUserCode]
                get
                {
                    return objectKind;
                }
            }

            [JsonPropertyName("objectName")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ObjectName
            {
                [DebuggerNonUserCode]
                get
                {
                    return objectName;
                }
            }

            /// <summary>
            /// The getters have no setters, so System.Text.Json fills this record through this
            /// public constructor by matching each parameter name to a property name, ignoring
            /// case. Renaming a parameter would stop that property from binding. DynamicDependency
            /// keeps the type's fields and properties when the app is trimmed, since serialization
            /// reaches them by reflection.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RegressionTargets.ObjectSelector))]
            public ObjectSelector(string moduleId, string objectKind, string objectName)
            {
                this.moduleId = moduleId;
                this.objectKind = objectKind;
                this.objectName = objectName;
            }

            /// <summary>
            /// Renders the record with F#'s %+A structured printing; the text is for display and
            /// logs, not for parsing back.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.ObjectSelector, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.ObjectSelector, string>, Microsoft.FSharp.Core.Unit, string, string, RegressionTargets.ObjectSelector>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Lexicographic ordinal ordering: a later field is compared only when all earlier ones
            /// tie. string.CompareOrdinal ranks null before any string.
            /// </summary>
            public int CompareTo(RegressionTargets.ObjectSelector obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // For example, (a, x, z) against (b, a, a) returns a negative value from
                        // moduleId alone, without looking at kind or name.
                        int num = string.CompareOrdinal(moduleId, obj.moduleId);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        int num1 = string.CompareOrdinal(objectKind, obj.objectKind);
                        if (num1 < 0)
                        {
                            return num1;
                        }
                        if (num1 > 0)
                        {
                            return num1;
                        }
                        // Once module and kind tie, the name alone decides, and equal names give
                        // 0.
                        return string.CompareOrdinal(objectName, obj.objectName);
                    }
                    else
                    {
                        // Any selector sorts after a null one.
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// The explicit cast throws InvalidCastException for an argument of another type, while
            /// a null argument passes through and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((RegressionTargets.ObjectSelector)obj);
            }

            /// <summary>
            /// Same ordinal ordering as the typed overload. The comp argument is not consulted, so
            /// callers passing F#'s generic comparer get the same result as with any other
            /// comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                RegressionTargets.ObjectSelector other = (RegressionTargets.ObjectSelector)obj;
                if (this != null)
                {
                    if ((RegressionTargets.ObjectSelector)obj != null)
                    {
                        int num = string.CompareOrdinal(moduleId, other.moduleId);
                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num1 = string.CompareOrdinal(objectKind, other.objectKind);
                            if (num1 < 0)
                            {
                                return num1;
                            }
                            else if (num1 > 0)
                            {
                                return num1;
                            }
                            else
                            {
                                return string.CompareOrdinal(objectName, other.objectName);
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((RegressionTargets.ObjectSelector)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Folds the three string hashes in reverse field order: objectName first, then
            /// objectKind, then moduleId. A null string counts as 0. string.GetHashCode varies
            /// between processes on modern .NET, so these hashes are only comparable within one
            /// run. The comp argument is not used.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // A fixed constant added at every fold step, so that even all-null fields give
                    // a non-zero hash.
                    int num1 = -1640531527;
                    string text = objectName;
                    int textHash;
                    if (text == null)
                    {
                        textHash = 0;
                    }
                    else
                    {
                        textHash = text.GetHashCode();
                    }
                    // Each step sets num to the constant plus the field hash plus num shifted left
                    // by 6 and right by 2. Starting from num = 0, a null objectName leaves exactly
                    // -1640531527 after this line.
                    num = num1 + (textHash + ((num << 6) + (num >> 2)));
                    int num2 = -1640531527;
                    text = objectKind;
                    int textHash1;
                    if (text == null)
                    {
                        textHash1 = 0;
                    }
                    else
                    {
                        textHash1 = text.GetHashCode();
                    }
                    // objectKind folds into the running value, so swapping the kind and the name
                    // usually changes the result.
                    num = num2 + (textHash1 + ((num << 6) + (num >> 2)));
                    int num3 = -1640531527;
                    text = moduleId;
                    int textHash2;
                    if (text == null)
                    {
                        textHash2 = 0;
                    }
                    else
                    {
                        textHash2 = text.GetHashCode();
                    }
                    // moduleId is folded last. In an unchecked context any overflow in these
                    // additions wraps around rather than throwing.
                    num = num3 + (textHash2 + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Routes through the IStructuralEquatable overload with F#'s generic equality
            /// comparer, so both hash entry points give the same number.
            /// </summary>
            public override int GetHashCode()
            {
                return ((IStructuralEquatable)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Ordinal string equality on all three fields, stopping at the first mismatch. A null
            /// obj gives false. The comp argument is not consulted.
            /// </summary>
            public bool Equals(RegressionTargets.ObjectSelector obj, IEqualityComparer comp)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    // A null moduleId matches only another null moduleId, because static
                    // string.Equals treats two nulls as equal.
                    if (flag1 && string.Equals(moduleId, obj.moduleId))
                    {
                        flag = string.Equals(objectKind, obj.objectKind);
                        return flag && string.Equals(objectName, obj.objectName);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Any object that is not an ObjectSelector, including null, is simply unequal rather
            /// than an error.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RegressionTargets.ObjectSelector self = this;
                RegressionTargets.ObjectSelector other = obj as RegressionTargets.ObjectSelector;
                if (other != null)
                {
                    return self.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same field-by-field test as the comparer overload, so both equality paths agree with
            /// each other and with the hash.
            /// </summary>
            public bool Equals(RegressionTargets.ObjectSelector obj)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1 && string.Equals(moduleId, obj.moduleId))
                    {
                        flag = string.Equals(objectKind, obj.objectKind);
                        return flag && string.Equals(objectName, obj.objectName);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// A type mismatch or null yields false before any field is read.
            /// </summary>
            public override bool Equals(object obj)
            {
                RegressionTargets.ObjectSelector other = obj as RegressionTargets.ObjectSelector;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// One flow query: a start object, an optional procedural value, a direction string and an
        /// optional depth limit. It supports equality and hashing but defines no ordering.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FlowTarget : IEquatable<RegressionTargets.FlowTarget>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.ObjectSelector objectSelector;

            /// <summary>
            /// Kept as given; null is allowed and is left out when serialized.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string procedural;

            /// <summary>
            /// Stored as free text; nothing in this type checks it against a set of allowed values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string direction;

            /// <summary>
            /// A null value means no limit was written; it is omitted from JSON output and counts
            /// as equal to another null in equality checks.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int? maxDepth;

            [JsonPropertyName("object")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public RegressionTargets.ObjectSelector Object
            {
                [DebuggerNonUserCode]
                get
                {
                    return objectSelector;
                }
            }

            /// <summary>
            /// WhenWritingNull drops the property from output entirely instead of writing null;
            /// reading a file without it leaves the value null.
            /// </summary>
            [JsonPropertyName("procedural")]
            [JsonPropertyOrder(1)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Procedural
            {
                [DebuggerNonUserCode]
                get
                {
                    return procedural;
                }
            }

            [JsonPropertyName("direction")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Direction
            {
                [DebuggerNonUserCode]
                get
                {
                    return direction;
                }
            }

            [JsonPropertyName("maxDepth")]
            [JsonPropertyOrder(3)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int? MaxDepth
            {
                [DebuggerNonUserCode]
                get
                {
                    return maxDepth;
                }
            }

            /// <summary>
            /// Parameter names object, procedural, direction and maxDepth line up with the JSON
            /// properties, which is how System.Text.Json binds them. Trimming keeps the fields and
            /// properties alive through DynamicDependency.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RegressionTargets.FlowTarget))]
            public FlowTarget(RegressionTargets.ObjectSelector @object, string procedural, string direction, int? maxDepth)
            {
                this.objectSelector = @object;
                this.procedural = procedural;
                this.direction = direction;
                this.maxDepth = maxDepth;
            }

            /// <summary>
            /// Display text through F#'s %+A printing, covering the nested selector as well.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.FlowTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.FlowTarget, string>, Microsoft.FSharp.Core.Unit, string, string, RegressionTargets.FlowTarget>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds fields in reverse order: maxDepth, direction, procedural, then the selector's
            /// own hash. Null strings count as 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // The nullable depth is hashed through FSharp.Core with comp, so a null depth
                    // and a present one hash differently.
                    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, maxDepth) + ((num << 6) + (num >> 2)));
                    int num1 = -1640531527;
                    string text = direction;
                    int textHash;
                    if (text == null)
                    {
                        textHash = 0;
                    }
                    else
                    {
                        textHash = text.GetHashCode();
                    }
                    num = num1 + (textHash + ((num << 6) + (num >> 2)));
                    int num2 = -1640531527;
                    text = procedural;
                    int textHash1;
                    if (text == null)
                    {
                        textHash1 = 0;
                    }
                    else
                    {
                        textHash1 = text.GetHashCode();
                    }
                    num = num2 + (textHash1 + ((num << 6) + (num >> 2)));
                    // The selector's hash is read with an instance call, so this throws
                    // NullReferenceException when objectSelector is null.
                    num = -1640531527 + (objectSelector.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public override int GetHashCode()
            {
                return ((IStructuralEquatable)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the selector first, then procedural and direction ordinally, and finally
            /// maxDepth through FSharp.Core generic equality with comp. A null obj gives false.
            /// </summary>
            public bool Equals(RegressionTargets.FlowTarget obj, IEqualityComparer comp)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1)
                    {
                        RegressionTargets.ObjectSelector selector = this.objectSelector;
                        RegressionTargets.ObjectSelector otherSelector = obj.objectSelector;
                        // The call runs on this instance's selector, so it must be non-null. A
                        // null selector on obj makes the call return false.
                        flag = selector.Equals(otherSelector, comp);
                        if (flag && string.Equals(procedural, obj.procedural))
                        {
                            bool flag2 = string.Equals(direction, obj.direction);
                            // Depths match when both are absent or both hold the same integer.
                            return flag2 && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, maxDepth, obj.maxDepth);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Non-FlowTarget arguments, null included, are unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RegressionTargets.FlowTarget other = obj as RegressionTargets.FlowTarget;
                if (other != null)
                {
                    return this.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same order of checks as the comparer overload. It ends with FSharp.Core's ER
            /// equality on the nullable depth, which for integers gives the same answer.
            /// </summary>
            public bool Equals(RegressionTargets.FlowTarget obj)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1)
                    {
                        // Uses ObjectSelector's typed Equals, so the three strings are compared
                        // ordinally.
                        flag = objectSelector.Equals(obj.objectSelector);
                        if (flag && string.Equals(procedural, obj.procedural))
                        {
                            bool flag2 = string.Equals(direction, obj.direction);
                            return flag2 && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(maxDepth, obj.maxDepth);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Type check first, so a null argument or a foreign type yields false without a cast
            /// exception.
            /// </summary>
            public override bool Equals(object obj)
            {
                RegressionTargets.FlowTarget other = obj as RegressionTargets.FlowTarget;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A pair of endpoints naming the start and end of a shortest-path query. Ordering goes by
        /// from, then to. Equality and hashing are built from the two endpoints.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ShortestPathTarget : IEquatable<RegressionTargets.ShortestPathTarget>, IStructuralEquatable, IComparable<RegressionTargets.ShortestPathTarget>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.FlowEndpoint fromEndpoint;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.FlowEndpoint toEndpoint;

            /// <summary>
            /// The JSON names from and to match the constructor parameters, which is how the values
            /// bind on read.
            /// </summary>
            [JsonPropertyName("from")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public RegressionTargets.FlowEndpoint From
            {
                [DebuggerNonUserCode]
                get
                {
                    return fromEndpoint;
                }
            }

            [JsonPropertyName("to")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public RegressionTargets.FlowEndpoint To
            {
                [DebuggerNonUserCode]
                get
                {
                    return toEndpoint;
                }
            }

            /// <summary>
            /// Both endpoints are stored as passed; normalize in this file always builds fresh
            /// endpoints before calling this.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RegressionTargets.ShortestPathTarget))]
            public ShortestPathTarget(RegressionTargets.FlowEndpoint from, RegressionTargets.FlowEndpoint to)
            {
                this.fromEndpoint = from;
                this.toEndpoint = to;
            }

            /// <summary>
            /// Display text via F#'s %+A printing, nesting both endpoints and their selectors.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.ShortestPathTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.ShortestPathTarget, string>, Microsoft.FSharp.Core.Unit, string, string, RegressionTargets.ShortestPathTarget>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by the from endpoint and compares to only on a tie. For example, paths with
            /// equal from endpoints are ordered by their to endpoints' selectors, then procedural.
            /// </summary>
            public int CompareTo(RegressionTargets.ShortestPathTarget obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        // The generic comparer is handed down, but FlowEndpoint and ObjectSelector
                        // compare strings ordinally regardless of it.
                        IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        RegressionTargets.FlowEndpoint endpoint = this.fromEndpoint;
                        RegressionTargets.FlowEndpoint otherEndpoint = obj.fromEndpoint;
                        num = endpoint.CompareTo(otherEndpoint, genericComparer);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        endpoint = this.toEndpoint;
                        otherEndpoint = obj.toEndpoint;
                        // The result of comparing the to endpoints is returned as-is, so 0 here
                        // means both endpoints tie completely.
                        return endpoint.CompareTo(otherEndpoint, genericComparer);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((RegressionTargets.ShortestPathTarget)obj);
            }

            /// <summary>
            /// The cast throws for a non-ShortestPathTarget argument. A null argument ranks below
            /// any path, giving 1.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                RegressionTargets.ShortestPathTarget other = (RegressionTargets.ShortestPathTarget)obj;
                if (this != null)
                {
                    if ((RegressionTargets.ShortestPathTarget)obj != null)
                    {
                        // Calls the comparer overload on this path's from endpoint, so a null
                        // endpoint throws NullReferenceException.
                        int num = fromEndpoint.CompareTo(other.fromEndpoint, comp);
                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return toEndpoint.CompareTo(other.toEndpoint, comp);
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((RegressionTargets.ShortestPathTarget)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Folds the to endpoint's hash first and the from endpoint's hash second, so reversing
            /// a path usually gives a different hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (toEndpoint.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (fromEndpoint.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public override int GetHashCode()
            {
                return ((IStructuralEquatable)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Both endpoints must match under comp, with from checked before to. A null obj
            /// returns false.
            /// </summary>
            public bool Equals(RegressionTargets.ShortestPathTarget obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1)
                    {
                        RegressionTargets.FlowEndpoint endpoint = this.fromEndpoint;
                        RegressionTargets.FlowEndpoint otherEndpoint = obj.fromEndpoint;
                        if (endpoint.Equals(otherEndpoint, comp))
                        {
                            endpoint = this.toEndpoint;
                            otherEndpoint = obj.toEndpoint;
                            return endpoint.Equals(otherEndpoint, comp);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Any argument that is not a ShortestPathTarget is treated as unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RegressionTargets.ShortestPathTarget self = this;
                RegressionTargets.ShortestPathTarget other = obj as RegressionTargets.ShortestPathTarget;
                if (other != null)
                {
                    return self.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Uses FlowEndpoint's typed Equals for both ends, which agrees with the comparer
            /// overload.
            /// </summary>
            public bool Equals(RegressionTargets.ShortestPathTarget obj)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1)
                    {
                        flag = fromEndpoint.Equals(obj.fromEndpoint);
                        return flag && toEndpoint.Equals(obj.toEndpoint);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// A type mismatch or null gives false before any endpoint is read.
            /// </summary>
            public override bool Equals(object obj)
            {
                RegressionTargets.ShortestPathTarget other = obj as RegressionTargets.ShortestPathTarget;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// One end of a shortest path: an object selector plus an optional procedural value.
        /// Ordering goes by selector, then procedural ordinally.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class FlowEndpoint : IEquatable<RegressionTargets.FlowEndpoint>, IStructuralEquatable, IComparable<RegressionTargets.FlowEndpoint>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.ObjectSelector objectSelector;

            /// <summary>
            /// It may be null and is left out of JSON output when null. In ordering, a null sorts
            /// before any string.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string procedural;

            [JsonPropertyName("object")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public RegressionTargets.ObjectSelector Object
            {
                [DebuggerNonUserCode]
                get
                {
                    return objectSelector;
                }
            }

            [JsonPropertyName("procedural")]
            [JsonPropertyOrder(1)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Procedural
            {
                [DebuggerNonUserCode]
                get
                {
                    return procedural;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RegressionTargets.FlowEndpoint))]
            public FlowEndpoint(RegressionTargets.ObjectSelector @object, string procedural)
            {
                this.objectSelector = @object;
                this.procedural = procedural;
            }

            /// <summary>
            /// Display text via F#'s %+A printing, including the nested selector.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.FlowEndpoint, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.FlowEndpoint, string>, Microsoft.FSharp.Core.Unit, string, string, RegressionTargets.FlowEndpoint>("%+A")).Invoke(this);
            }

            /// <summary>
            /// The selector ordering decides first. procedural is compared only when the selectors
            /// tie.
            /// </summary>
            public int CompareTo(RegressionTargets.FlowEndpoint obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        RegressionTargets.ObjectSelector selector = this.objectSelector;
                        RegressionTargets.ObjectSelector otherSelector = obj.objectSelector;
                        // Goes through the comparer overload, which casts the other selector. A
                        // null other selector makes this return 1, while a null selector on this
                        // instance throws.
                        num = selector.CompareTo(otherSelector, genericComparer);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        // For example, equal selectors with procedural null against a returns a
                        // negative value, since CompareOrdinal ranks null first.
                        return string.CompareOrdinal(procedural, obj.procedural);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// The explicit cast throws InvalidCastException for the wrong type, and a null
            /// argument returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((RegressionTargets.FlowEndpoint)obj);
            }

            /// <summary>
            /// Same ordering as the typed overload; comp is forwarded to the selector, which
            /// ignores it.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                RegressionTargets.FlowEndpoint other = (RegressionTargets.FlowEndpoint)obj;
                if (this != null)
                {
                    if ((RegressionTargets.FlowEndpoint)obj != null)
                    {
                        int num = objectSelector.CompareTo(other.objectSelector, comp);
                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return string.CompareOrdinal(procedural, other.procedural);
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((RegressionTargets.FlowEndpoint)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Folds procedural first, then the selector's hash. A null procedural contributes 0,
            /// and a null selector throws.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    int num1 = -1640531527;
                    string text = procedural;
                    int textHash;
                    if (text == null)
                    {
                        textHash = 0;
                    }
                    else
                    {
                        textHash = text.GetHashCode();
                    }
                    num = num1 + (textHash + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (objectSelector.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Routes through the comparer overload with F#'s generic equality comparer, keeping
            /// both hash paths identical.
            /// </summary>
            public override int GetHashCode()
            {
                return ((IStructuralEquatable)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The selectors must match under comp, then the procedural values must match
            /// ordinally, where two nulls count as equal.
            /// </summary>
            public bool Equals(RegressionTargets.FlowEndpoint obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    bool flag = obj != null;
                    if (flag)
                    {
                        RegressionTargets.ObjectSelector selector = this.objectSelector;
                        RegressionTargets.ObjectSelector otherSelector = obj.objectSelector;
                        if (selector.Equals(otherSelector, comp))
                        {
                            return string.Equals(procedural, obj.procedural);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Arguments of other types, and null, compare unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RegressionTargets.FlowEndpoint self = this;
                RegressionTargets.FlowEndpoint other = obj as RegressionTargets.FlowEndpoint;
                if (other != null)
                {
                    return self.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same rule as the comparer overload, using the selector's typed Equals.
            /// </summary>
            public bool Equals(RegressionTargets.FlowEndpoint obj)
            {
                if (this != null)
                {
                    bool flag = obj != null;
                    if (flag)
                    {
                        if (objectSelector.Equals(obj.objectSelector))
                        {
                            return string.Equals(procedural, obj.procedural);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Type-checks before delegating, so a foreign type or null yields false.
            /// </summary>
            public override bool Equals(object obj)
            {
                RegressionTargets.FlowEndpoint other = obj as RegressionTargets.FlowEndpoint;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The whole targets file: a version number and three lists. After normalize, every list is
        /// non-null. It supports structural equality and hashing but no ordering.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class RegressionTargetsDocument : IEquatable<RegressionTargets.RegressionTargetsDocument>, IStructuralEquatable
        {
            /// <summary>
            /// After normalize this is at least 1. A raw deserialized value can be 0 when the
            /// property was absent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int schemaVersion;

            /// <summary>
            /// Null right after deserialization when the property is missing, and never null after
            /// normalize.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.ObjectSelector[] objects;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.FlowTarget[] flows;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal RegressionTargets.ShortestPathTarget[] shortestPaths;

            /// <summary>
            /// JsonPropertyOrder writes schemaVersion first, followed by objects, flows and
            /// shortestPaths.
            /// </summary>
            [JsonPropertyName("schemaVersion")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int SchemaVersion
            {
                [DebuggerNonUserCode]
                get
                {
                    return schemaVersion;
                }
            }

            [JsonPropertyName("objects")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public RegressionTargets.ObjectSelector[] Objects
            {
                [DebuggerNonUserCode]
                get
                {
                    return objects;
                }
            }

            [JsonPropertyName("flows")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public RegressionTargets.FlowTarget[] Flows
            {
                [DebuggerNonUserCode]
                get
                {
                    return flows;
                }
            }

            [JsonPropertyName("shortestPaths")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public RegressionTargets.ShortestPathTarget[] ShortestPaths
            {
                [DebuggerNonUserCode]
                get
                {
                    return shortestPaths;
                }
            }

            /// <summary>
            /// System.Text.Json binds the four JSON properties through these parameter names. The
            /// arrays are stored by reference, not copied.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RegressionTargets.RegressionTargetsDocument))]
            public RegressionTargetsDocument(int schemaVersion, RegressionTargets.ObjectSelector[] objects, RegressionTargets.FlowTarget[] flows, RegressionTargets.ShortestPathTarget[] shortestPaths)
            {
                this.schemaVersion = schemaVersion;
                this.objects = objects;
                this.flows = flows;
                this.shortestPaths = shortestPaths;
            }

            /// <summary>
            /// Display text via F#'s %+A printing. Large documents give long strings, because every
            /// list element is printed.
            /// </summary>
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.RegressionTargetsDocument, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RegressionTargets.RegressionTargetsDocument, string>, Microsoft.FSharp.Core.Unit, string, string, RegressionTargets.RegressionTargetsDocument>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Hashes the arrays structurally through FSharp.Core, element by element, so equal
            /// contents in distinct arrays hash alike. The folding runs in reverse field order,
            /// with schemaVersion last.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<RegressionTargets.ShortestPathTarget[]>(comp, shortestPaths) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<RegressionTargets.FlowTarget[]>(comp, flows) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<RegressionTargets.ObjectSelector[]>(comp, objects) + ((num << 6) + (num >> 2)));
                    // schemaVersion is folded in as its own integer value, with no separate hash
                    // call.
                    num = -1640531527 + (schemaVersion + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public override int GetHashCode()
            {
                return ((IStructuralEquatable)this).GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the version first, because an int compare is cheap, then the three arrays in
            /// field order. Each array comparison uses FSharp.Core structural equality, which
            /// matches elements pairwise through their own Equals.
            /// </summary>
            public bool Equals(RegressionTargets.RegressionTargetsDocument obj, IEqualityComparer comp)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    // A null obj or a different version ends the check with false before any array
                    // is read.
                    if (flag1 && schemaVersion == obj.schemaVersion)
                    {
                        // Two arrays are equal when they have the same length and pairwise equal
                        // elements, so a document compared with a separately built copy of itself
                        // is equal.
                        bool flag2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<RegressionTargets.ObjectSelector[]>(comp, objects, obj.objects);
                        if (flag2)
                        {
                            flag = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<RegressionTargets.FlowTarget[]>(comp, flows, obj.flows);
                            return flag && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<RegressionTargets.ShortestPathTarget[]>(comp, shortestPaths, obj.shortestPaths);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Foreign types and null compare unequal rather than throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RegressionTargets.RegressionTargetsDocument other = obj as RegressionTargets.RegressionTargetsDocument;
                if (other != null)
                {
                    return this.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same order of checks as the comparer overload, but the arrays are compared with
            /// FSharp.Core's ER equality instead of a supplied comparer.
            /// </summary>
            public bool Equals(RegressionTargets.RegressionTargetsDocument obj)
            {
                bool flag;
                if (this != null)
                {
                    bool flag1 = obj != null;
                    if (flag1 && schemaVersion == obj.schemaVersion)
                    {
                        flag = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<RegressionTargets.ObjectSelector[]>(objects, obj.objects);
                        if (flag)
                        {
                            bool flag2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<RegressionTargets.FlowTarget[]>(flows, obj.flows);
                            return flag2 && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<RegressionTargets.ShortestPathTarget[]>(shortestPaths, obj.shortestPaths);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Delegates to the typed overload after a type check, so a foreign type or null gives
            /// false.
            /// </summary>
            public override bool Equals(object obj)
            {
                RegressionTargets.RegressionTargetsDocument other = obj as RegressionTargets.RegressionTargetsDocument;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Wraps a one-int function and forwards each call unchanged. It serves as the second stage
        /// of the curried message formatter used by parse.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringClosure : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> innerFunction;

            [DebuggerNonUserCode]
            internal IntToStringClosure(FSharpFunc<int, string> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            /// <summary>
            /// Passes arg20 straight to the wrapped function and returns its string.
            /// </summary>
            public override string Invoke(int arg20)
            {
                return innerFunction.Invoke(arg20);
            }
        }

        /// <summary>
        /// Adapts the two-int formatter used by parse. Applying the first int returns a function
        /// that still awaits the second.
        /// </summary>
        [Serializable]
        internal sealed class CurriedIntClosure : FSharpFunc<int, FSharpFunc<int, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> innerFunction;

            [DebuggerNonUserCode]
            internal CurriedIntClosure(FSharpFunc<int, FSharpFunc<int, string>> innerFunction)
            {
                this.innerFunction = innerFunction;
            }

            /// <summary>
            /// Feeds arg10 into the wrapped formatter, which fills the first %d. The resulting
            /// partial function is then wrapped so that the next Invoke fills the second.
            /// </summary>
            public override FSharpFunc<int, string> Invoke(int arg10)
            {
                // For parse with version 3, arg10 is 3, and the returned closure yields the full
                // message once it receives 1.
                FSharpFunc<int, string> applied = innerFunction.Invoke(arg10);
                return new RegressionTargets.IntToStringClosure(applied);
            }
        }
    }
}
