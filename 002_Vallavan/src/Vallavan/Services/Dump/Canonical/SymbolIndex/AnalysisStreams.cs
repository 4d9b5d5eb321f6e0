/*
 * Turns the symbol index's analysis maps and sets into flat rows, one analysis fact per row, and
 * hands each stream to writeStream under a fixed relative path with its column names. Each public
 * dumper builds a lazy sequence of pairs. Each pair holds a typed record and a string array whose
 * entries line up with the column names passed alongside. Objects are turned into object keys
 * through Producer.objectKey, and names go through Normalization before they are written. The
 * nested record classes give the rows ordinal ordering, value equality and hashing.
 * AnalysisDumpResult collects the per-stream results under string keys.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

/// Writers for the seven analysis fact streams.
public static partial class AnalysisStreams
{
    /// <summary>
    /// The text is the enum member name from Enum.ToString, so renaming a member of
    /// ObjectDependencyKind changes the written dependencyKind values. A value with no named member
    /// is written as its number.
    /// </summary>
    internal static string dependencyKindText(ObjectDependencyKind k) => k.ToString();

    /// <summary>
    /// Used by every record's GetHashCode. A null value adds 0, so from acc = 0 and a null value
    /// the result is -1640531527. Under unchecked arithmetic the sums wrap instead of throwing.
    /// string.GetHashCode is randomized per process in .NET, so these hashes differ between runs
    /// and must not be stored.
    /// </summary>
    private static int hashCombine(int acc, string value) =>
        -1640531527 + ((value == null ? 0 : value.GetHashCode()) + ((acc << 6) + (acc >> 2)));

    /// <summary>
    /// Writes one row per (name, type node) entry of the multi-map, so a name holding three nodes
    /// gives three rows that share the same canonical name.
    /// </summary>
    internal static (int, string) dumpDotNetTypesByName(Producer.WorkspaceContext ctx)
    {
        var multiMap = ctx.index.Data.DotNetTypesByName; // IReadOnlyMultiMap<string, DotNetTypeSymbolNode>
        // Generate is an iterator, so no row is built here. The loops run only while writeStream
        // enumerates rows, and any exception from normalization surfaces at that point.
        var rows = Generate();
        return writeStream(ctx, "symbolIndex/analysis/dotNetTypesByName",
            new[] { "name", "moduleKey", "identifier" }, rows);

        System.Collections.Generic.IEnumerable<System.Tuple<DotNetTypeRecord, string[]>> Generate()
        {
            foreach (var key in multiMap.Keys)
            {
                // Canonicalized once per key and shared by all nodes under it. The raw key itself
                // is never written.
                var canonicalName = Normalization.canonicalAlIdentifier(key);
                foreach (var node in multiMap.GetValues(key))
                {
                    // The node's module GUID is canonicalized before it is composed into a key, so
                    // the same module gives the same moduleKey whatever the spelling of its GUID.
                    var moduleKey = Identity.composeModuleKey(
                        Normalization.canonicalModuleGuid(node.Context.Value.QualifiedObjectRef.Module.ToString())).item.item;
                    var identifier = node.Identifier.Name;
                    // An absent alias becomes null, which the record's JSON property, comparison,
                    // equality and hash all accept.
                    var alias = node.Alias is { } a ? a.Value.Name : null;
                    // The alias goes into the typed record but not into the string row, which
                    // follows the three column names exactly.
                    yield return new System.Tuple<DotNetTypeRecord, string[]>(
                        new DotNetTypeRecord(canonicalName, moduleKey, identifier, alias),
                        new[] { canonicalName, moduleKey, identifier });
                }
            }
        }
    }

    /// <summary>
    /// Shared by the database and page field-trigger dumpers. Each dictionary entry maps an object
    /// id to a list of field dependencies, and each dependency becomes one row. An entry with an
    /// empty list writes no row, so that object does not appear in the stream.
    /// </summary>
    internal static (int, string) dumpFieldTriggerStream(
        Producer.WorkspaceContext ctx,
        string streamRelative,
        FrozenDictionary<int, Microsoft.FSharp.Collections.FSharpList<FieldDependency>> source)
    {
        var rows = Generate();
        return writeStream(ctx, streamRelative,
            new[] { "objectKey", "dependencyKind", "fieldName" }, rows);

        System.Collections.Generic.IEnumerable<System.Tuple<FieldTriggerRecord, string[]>> Generate()
        {
            foreach (var kv in source)
            {
                // Computed once per entry rather than once per dependency. This assumes
                // Producer.objectKey gives the same key for the same id within one ctx.
                var currentObjectKey = Producer.objectKey(ctx, kv.Key).item.item;
                foreach (var dep in kv.Value)
                {
                    var kind = dependencyKindText(dep.DependencyType);
                    yield return new System.Tuple<FieldTriggerRecord, string[]>(
                        new FieldTriggerRecord(currentObjectKey, kind, dep.Field),
                        new[] { currentObjectKey, kind, dep.Field });
                }
            }
        }
    }

    internal static (int, string) dumpDatabaseFieldTriggers(Producer.WorkspaceContext ctx) =>
        dumpFieldTriggerStream(ctx, "symbolIndex/analysis/databaseFieldTriggerEvents",
            ctx.index.Data.DatabaseFieldTriggerEvents);

    internal static (int, string) dumpPageFieldTriggers(Producer.WorkspaceContext ctx) =>
        dumpFieldTriggerStream(ctx, "symbolIndex/analysis/pageFieldTriggerEvents",
            ctx.index.Data.PageFieldTriggerEvents);

    /// <summary>
    /// Flattens a map from target id to a set of source ids into one row per (target, source) pair.
    /// An empty set writes nothing for that target. Both ids go through the same objectKey mapping.
    /// </summary>
    internal static (int, string) dumpObjectPairStream(
        Producer.WorkspaceContext ctx,
        string streamRelative,
        FrozenDictionary<int, FrozenSet<int>> source)
    {
        var rows = Generate();
        return writeStream(ctx, streamRelative,
            new[] { "targetObjectKey", "sourceObjectKey" }, rows);

        System.Collections.Generic.IEnumerable<System.Tuple<ObjectPairRecord, string[]>> Generate()
        {
            foreach (var kv in source)
            {
                var target = Producer.objectKey(ctx, kv.Key).item.item;
                foreach (var s in kv.Value)
                {
                    var srcKey = Producer.objectKey(ctx, s).item.item;
                    yield return new System.Tuple<ObjectPairRecord, string[]>(
                        new ObjectPairRecord(target, srcKey),
                        new[] { target, srcKey });
                }
            }
        }
    }

    /// <summary>
    /// Uses the shared pair writer, so the dictionary key lands in targetObjectKey and each set
    /// member lands in sourceObjectKey.
    /// </summary>
    internal static (int, string) dumpIncomingTwoStepUsages(Producer.WorkspaceContext ctx) =>
        dumpObjectPairStream(ctx, "symbolIndex/analysis/incomingPotentialTwoStepUsages",
            ctx.index.Data.IncomingPotentialTwoStepUsages);

    internal static (int, string) dumpLookupPageIdUsage(Producer.WorkspaceContext ctx) =>
        dumpObjectPairStream(ctx, "symbolIndex/analysis/lookupPageIdUsage",
            ctx.index.Data.LookupPageIdUsage);

    /// <summary>
    /// One row per symbol in the set, holding only its object key. Select is deferred like the
    /// Generate iterators, so keys are computed while writeStream enumerates.
    /// </summary>
    internal static (int, string) dumpObjectsUsingPageRun0(Producer.WorkspaceContext ctx)
    {
        var rows = ctx.index.Data.ObjectsUsingPageRun0.Select(sym =>
        {
            var ok = Producer.objectKey(ctx, sym).item.item;
            return new System.Tuple<ObjectKeyRecord, string[]>(new ObjectKeyRecord(ok), new[] { ok });
        });
        return writeStream(ctx, "symbolIndex/analysis/objectsUsingPageRun0",
            new[] { "objectKey" }, rows);
    }

    /// <summary>
    /// The dictionary key is an enum name and each value symbol is an object. The enum name comes
    /// first in both the columns and the record, matching EnumRefRecord's sort order.
    /// </summary>
    internal static (int, string) dumpObjectsWithEnumReferences(Producer.WorkspaceContext ctx)
    {
        var rows = Generate();
        return writeStream(ctx, "symbolIndex/analysis/objectsWithPotentialEnumReferences",
            new[] { "enumName", "objectKey" }, rows);

        System.Collections.Generic.IEnumerable<System.Tuple<EnumRefRecord, string[]>> Generate()
        {
            foreach (var kv in ctx.index.Data.ObjectsWithPotentialEnumReferences)
            {
                // Canonicalized the same way as .NET type names, so enum names in this stream
                // follow the same normalization as names in dotNetTypesByName.
                var enumName = Normalization.canonicalAlIdentifier(kv.Key);
                foreach (var sym in kv.Value)
                {
                    var ok = Producer.objectKey(ctx, sym).item.item;
                    yield return new System.Tuple<EnumRefRecord, string[]>(
                        new EnumRefRecord(enumName, ok),
                        new[] { enumName, ok });
                }
            }
        }
    }

    /// <summary>
    /// Row type for dotNetTypesByName. The four fields are set only by the constructor. JSON writes
    /// them in the order name, moduleKey, identifier, alias, and that is also the order CompareTo
    /// compares them in.
    /// </summary>
    [Serializable]
    public sealed class DotNetTypeRecord : IEquatable<DotNetTypeRecord>, IStructuralEquatable, IComparable<DotNetTypeRecord>, IComparable, IStructuralComparable
    {
        internal string name;
        internal string moduleKey;
        internal string identifier;
        internal string alias;

        [JsonPropertyName("name")]
        [JsonPropertyOrder(0)]
        public string Name => name;

        [JsonPropertyName("moduleKey")]
        [JsonPropertyOrder(1)]
        public string ModuleKey => moduleKey;

        [JsonPropertyName("identifier")]
        [JsonPropertyOrder(2)]
        public string Identifier => identifier;

        [JsonPropertyName("alias")]
        [JsonPropertyOrder(3)]
        public string Alias => alias;

        public DotNetTypeRecord(string name, string moduleKey, string identifier, string alias)
        {
            this.name = name;
            this.moduleKey = moduleKey;
            this.identifier = identifier;
            this.alias = alias;
        }

        /// <summary>
        /// Lists this object's members by name. The text is for reading, not for parsing.
        /// </summary>
        public override string ToString() =>
            $"DotNetTypeRecord {{ Name = {this.Name}, ModuleKey = {this.ModuleKey}, Identifier = {this.Identifier}, Alias = {this.Alias} }}";

        /// <summary>
        /// Compares field by field with ordinal comparison, from name through alias, stopping at
        /// the first difference. A null argument returns 1, so a null record sorts before any
        /// instance. string.CompareOrdinal also ranks a null field before any non-null string.
        /// </summary>
        public int CompareTo(DotNetTypeRecord obj)
        {
            if (obj == null)
                return 1;
            int c = string.CompareOrdinal(name, obj.name);
            if (c != 0)
                return c;
            c = string.CompareOrdinal(moduleKey, obj.moduleKey);
            if (c != 0)
                return c;
            c = string.CompareOrdinal(identifier, obj.identifier);
            if (c != 0)
                return c;
            return string.CompareOrdinal(alias, obj.alias);
        }

        /// <summary>
        /// A non-null argument of another type throws InvalidCastException at the cast. A null
        /// argument reaches the typed overload and returns 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((DotNetTypeRecord)obj);

        /// <summary>
        /// The supplied comparer is not passed on, so ordering is always the ordinal field ordering
        /// above.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((DotNetTypeRecord)obj);

        /// <summary>
        /// Folds the fields into hashCombine in reverse declaration order, starting from 0. Records
        /// whose fields are ordinally equal therefore hash equally, which keeps hashing consistent
        /// with Equals.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = hashCombine(hash, alias);
            hash = hashCombine(hash, identifier);
            hash = hashCombine(hash, moduleKey);
            hash = hashCombine(hash, name);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The comparer is ignored, so structural equality is the same ordinal, field-wise check as
        /// the typed Equals.
        /// </summary>
        public bool Equals(DotNetTypeRecord? obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is DotNetTypeRecord other && Equals(other, comp);

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, and two null fields count as equal.
        /// </summary>
        public bool Equals(DotNetTypeRecord? obj) =>
            obj != null
            && string.Equals(name, obj.name)
            && string.Equals(moduleKey, obj.moduleKey)
            && string.Equals(identifier, obj.identifier)
            && string.Equals(alias, obj.alias);

        public override bool Equals(object? obj) => obj is DotNetTypeRecord other && Equals(other);
    }

    /// <summary>
    /// Row type for both field-trigger streams, sorted and compared by objectKey, then
    /// dependencyKind, then fieldName. It follows the same null, casting and hashing rules as
    /// DotNetTypeRecord.
    /// </summary>
    [Serializable]
    public sealed class FieldTriggerRecord : IEquatable<FieldTriggerRecord>, IStructuralEquatable, IComparable<FieldTriggerRecord>, IComparable, IStructuralComparable
    {
        internal string objectKey;
        internal string dependencyKind;
        internal string fieldName;

        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        public string ObjectKey => objectKey;

        [JsonPropertyName("dependencyKind")]
        [JsonPropertyOrder(1)]
        public string DependencyKind => dependencyKind;

        [JsonPropertyName("fieldName")]
        [JsonPropertyOrder(2)]
        public string FieldName => fieldName;

        public FieldTriggerRecord(string objectKey, string dependencyKind, string fieldName)
        {
            this.objectKey = objectKey;
            this.dependencyKind = dependencyKind;
            this.fieldName = fieldName;
        }

        public override string ToString() =>
            $"FieldTriggerRecord {{ ObjectKey = {this.ObjectKey}, DependencyKind = {this.DependencyKind}, FieldName = {this.FieldName} }}";

        public int CompareTo(FieldTriggerRecord obj)
        {
            if (obj == null)
                return 1;
            int c = string.CompareOrdinal(objectKey, obj.objectKey);
            if (c != 0)
                return c;
            c = string.CompareOrdinal(dependencyKind, obj.dependencyKind);
            if (c != 0)
                return c;
            return string.CompareOrdinal(fieldName, obj.fieldName);
        }

        public int CompareTo(object obj) => CompareTo((FieldTriggerRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((FieldTriggerRecord)obj);

        /// <summary>
        /// Folds from fieldName back to objectKey. Because each step shifts the accumulator,
        /// swapping two field values usually changes the hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = hashCombine(hash, fieldName);
            hash = hashCombine(hash, dependencyKind);
            hash = hashCombine(hash, objectKey);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(FieldTriggerRecord? obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is FieldTriggerRecord other && Equals(other, comp);

        public bool Equals(FieldTriggerRecord? obj) =>
            obj != null
            && string.Equals(objectKey, obj.objectKey)
            && string.Equals(dependencyKind, obj.dependencyKind)
            && string.Equals(fieldName, obj.fieldName);

        public override bool Equals(object? obj) => obj is FieldTriggerRecord other && Equals(other);
    }

    /// <summary>
    /// Row type for both object-pair streams. Records order first by target key and then by source
    /// key, so all pairs of one target sort together.
    /// </summary>
    [Serializable]
    public sealed class ObjectPairRecord : IEquatable<ObjectPairRecord>, IStructuralEquatable, IComparable<ObjectPairRecord>, IComparable, IStructuralComparable
    {
        internal string targetObjectKey;
        internal string sourceObjectKey;

        [JsonPropertyName("targetObjectKey")]
        [JsonPropertyOrder(0)]
        public string TargetObjectKey => targetObjectKey;

        [JsonPropertyName("sourceObjectKey")]
        [JsonPropertyOrder(1)]
        public string SourceObjectKey => sourceObjectKey;

        public ObjectPairRecord(string targetObjectKey, string sourceObjectKey)
        {
            this.targetObjectKey = targetObjectKey;
            this.sourceObjectKey = sourceObjectKey;
        }

        public override string ToString() =>
            $"ObjectPairRecord {{ TargetObjectKey = {this.TargetObjectKey}, SourceObjectKey = {this.SourceObjectKey} }}";

        public int CompareTo(ObjectPairRecord obj)
        {
            if (obj == null)
                return 1;
            int c = string.CompareOrdinal(targetObjectKey, obj.targetObjectKey);
            if (c != 0)
                return c;
            return string.CompareOrdinal(sourceObjectKey, obj.sourceObjectKey);
        }

        public int CompareTo(object obj) => CompareTo((ObjectPairRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((ObjectPairRecord)obj);

        /// <summary>
        /// With both keys null this gives -1640531527 after the first step, then -1640531527 +
        /// ((-1640531527 &lt;&lt; 6) + (-1640531527 &gt;&gt; 2)) after the second, wrapping in 32
        /// bits.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = hashCombine(hash, sourceObjectKey);
            hash = hashCombine(hash, targetObjectKey);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(ObjectPairRecord? obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is ObjectPairRecord other && Equals(other, comp);

        public bool Equals(ObjectPairRecord? obj) =>
            obj != null
            && string.Equals(targetObjectKey, obj.targetObjectKey)
            && string.Equals(sourceObjectKey, obj.sourceObjectKey);

        public override bool Equals(object? obj) => obj is ObjectPairRecord other && Equals(other);
    }

    /// <summary>
    /// Single-column row for objectsUsingPageRun0. Comparison, equality and hashing all rest on the
    /// one objectKey string.
    /// </summary>
    [Serializable]
    public sealed class ObjectKeyRecord : IEquatable<ObjectKeyRecord>, IStructuralEquatable, IComparable<ObjectKeyRecord>, IComparable, IStructuralComparable
    {
        internal string objectKey;

        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        public string ObjectKey => objectKey;

        public ObjectKeyRecord(string objectKey)
        {
            this.objectKey = objectKey;
        }

        public override string ToString() =>
            $"ObjectKeyRecord {{ ObjectKey = {this.ObjectKey} }}";

        public int CompareTo(ObjectKeyRecord obj)
        {
            if (obj == null)
                return 1;
            return string.CompareOrdinal(objectKey, obj.objectKey);
        }

        public int CompareTo(object obj) => CompareTo((ObjectKeyRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((ObjectKeyRecord)obj);

        /// <summary>
        /// For a null objectKey this returns -1640531527, the value hashCombine gives for a null
        /// string on a zero accumulator.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = hashCombine(hash, objectKey);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(ObjectKeyRecord? obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is ObjectKeyRecord other && Equals(other, comp);

        public bool Equals(ObjectKeyRecord? obj) =>
            obj != null && string.Equals(objectKey, obj.objectKey);

        public override bool Equals(object? obj) => obj is ObjectKeyRecord other && Equals(other);
    }

    /// <summary>
    /// Row type for objectsWithPotentialEnumReferences, ordered by enum name and then by object
    /// key.
    /// </summary>
    [Serializable]
    public sealed class EnumRefRecord : IEquatable<EnumRefRecord>, IStructuralEquatable, IComparable<EnumRefRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Serialized as enumName through the EnumName property. The constructor's enumName
        /// parameter writes into this field.
        /// </summary>
        internal string enumName2;
        internal string objectKey;

        [JsonPropertyName("enumName")]
        [JsonPropertyOrder(0)]
        public string EnumName => enumName2;

        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(1)]
        public string ObjectKey => objectKey;

        public EnumRefRecord(string enumName, string objectKey)
        {
            enumName2 = enumName;
            this.objectKey = objectKey;
        }

        public override string ToString() =>
            $"EnumRefRecord {{ EnumName = {this.EnumName}, ObjectKey = {this.ObjectKey} }}";

        public int CompareTo(EnumRefRecord obj)
        {
            if (obj == null)
                return 1;
            // Rows with the same enum name stay grouped, and within a group they follow ordinal
            // object-key order.
            int c = string.CompareOrdinal(enumName2, obj.enumName2);
            if (c != 0)
                return c;
            return string.CompareOrdinal(objectKey, obj.objectKey);
        }

        public int CompareTo(object obj) => CompareTo((EnumRefRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((EnumRefRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = hashCombine(hash, objectKey);
            hash = hashCombine(hash, enumName2);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(EnumRefRecord? obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is EnumRefRecord other && Equals(other, comp);

        public bool Equals(EnumRefRecord? obj) =>
            obj != null
            && string.Equals(enumName2, obj.enumName2)
            && string.Equals(objectKey, obj.objectKey);

        public override bool Equals(object? obj) => obj is EnumRefRecord other && Equals(other);
    }

    /// <summary>
    /// Holds the per-stream results returned by the dumpers, keyed by string. It defines equality
    /// and hashing but no ordering.
    /// </summary>
    [Serializable]
    public sealed class AnalysisDumpResult : IEquatable<AnalysisDumpResult>, IStructuralEquatable
    {
        /// <summary>
        /// Kept as given to the constructor, so later changes to the passed dictionary show through
        /// Streams.
        /// </summary>
        internal IReadOnlyDictionary<string, (int, string)> streams;

        public IReadOnlyDictionary<string, (int, string)> Streams => streams;

        public AnalysisDumpResult(IReadOnlyDictionary<string, (int, string)> streams)
        {
            this.streams = streams;
        }

        public override string ToString() =>
            $"AnalysisDumpResult {{ Streams = {this.Streams} }}";

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Applies the hashCombine formula once to a zero accumulator. Here the dictionary's
            // hash comes from the supplied comparer instead of string.GetHashCode.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, streams) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Unlike the row records, this overload passes the supplied comparer on to the dictionary
        /// comparison.
        /// </summary>
        public bool Equals(AnalysisDumpResult? obj, IEqualityComparer comp) =>
            obj != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, streams, obj.streams);

        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is AnalysisDumpResult other && Equals(other, comp);

        /// <summary>
        /// The typed and object Equals overloads compare the dictionaries without a caller-supplied
        /// comparer. Only the comparer overload above passes one on.
        /// </summary>
        public bool Equals(AnalysisDumpResult? obj) =>
            obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(streams, obj.streams);

        public override bool Equals(object? obj) => obj is AnalysisDumpResult other && Equals(other);
    }
}
