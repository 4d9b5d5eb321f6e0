/*
 * Turns the code graph's index dictionaries into flat, serializable rows for the codeGraph/
 * streams. Each stream is handed to writeStream, and the record count and content hash it returns
 * are passed back. Each dump method walks one dictionary on ctx.graphIndex, and for nested indexes
 * each inner dictionary too. It turns the keys into strings: object ids through objectKey with
 * ctx.symbolContext, module GUIDs through Identity.composeModuleKey, type ids through ToString. It
 * then derives a node key from those strings with Identity.composeNodeKey and pairs each record
 * with a sort-key string array whose entries match the key-column names passed to writeStream. The
 * record classes are immutable, compare field by field with ordinal string comparison, and hash
 * through the shared HashStep and HashOf helpers; the error streams also flatten each exception
 * message to one bounded line.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Syntax;
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using static Vallavan.Services.Dump.Canonical.Producer;
using static Vallavan.Services.Dump.Canonical.CodeGraph.Producer;

namespace Vallavan.Services.Dump.Canonical.CodeGraph;

/// <summary>
/// Producer for <c>codeGraph/</c> streams — Tier 1: pure index projections (TL-013a).
///
/// Each stream serializes a <c>CodeGraphIndex</c> field (or sub-field) as a canonical
/// JSONL stream.  Keys and nodeKeys are serialized from pre-computed values; no symbol
/// context is needed beyond objectKeys.
///
/// Streams (9):
///   • moduleIndex           FrozenDict&lt;Guid, int&gt;           → { moduleKey, nodeKey }
///   • objectIndex           FrozenDict&lt;int, int&gt;            → { objectKey, nodeKey }
///   • typeIndex             FrozenDict&lt;TypeId, int&gt;         → { typeName, nodeKey }
///   • dispatchIndex         DispatchIndex fields (nested)        → { objectKey, category, subCategory, nodeKey }
///   • builtInFunctionIndex  FrozenDict&lt;TypeId, FrozenDict&lt;string,int&gt;&gt; → { typeName, name, nodeKey }
///   • declarationIndices    FrozenDict&lt;int, FrozenDict&lt;int,int&gt;&gt; → { objectKey, localKey, nodeKey }
///   • dotNetIndex           FrozenDict&lt;int, FrozenDict&lt;string,int&gt;&gt; → { objectKey, name, nodeKey }
///   • syntaxTranslationErrors,
///     nameResolutionTranslationErrors  FrozenDict&lt;int, Exception&gt; → { objectKey, exceptionType, message }
///
/// Sorting: all on canonical string keys.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class IndexStreams
{
    // ── \u001F-delimited composite key ─────────────────────────────────────

    /// <summary>Unit Separator U+001F.</summary>
    internal const string UnitSeparator = "\x1F";

    // ── Serialization ready records ─────────────────────────────────────────

    /// <summary>{ moduleKey, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleIndexRecord : IEquatable<ModuleIndexRecord>, IStructuralEquatable, IComparable<ModuleIndexRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Serialized first under "moduleKey" because of JsonPropertyOrder 0; it holds the module
        /// key hex produced in dumpModuleIndex and is also the first field CompareTo looks at.
        /// </summary>
        [JsonPropertyName("moduleKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ModuleKey { get; }

        /// <summary>
        /// In records built by dumpModuleIndex this is moduleNodeKey(ModuleKey); JsonPropertyOrder
        /// 1 writes it after moduleKey.
        /// </summary>
        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string NodeKey { get; }

        /// <summary>
        /// DynamicDependency tells the trimmer that this constructor needs every public and
        /// non-public field and property of the record, so reflection-based JSON serialization
        /// still finds them after trimming. The constructor stores its arguments as given, with no
        /// null or format checks.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleIndexRecord))]
        public ModuleIndexRecord(string moduleKey, string nodeKey)
        {
            ModuleKey = moduleKey;
            NodeKey = nodeKey;
        }

        /// <summary>
        /// Debug text comes from F# "%+A" structured formatting of this instance; it is not the
        /// JSONL form, which is driven by the JsonPropertyName and JsonPropertyOrder attributes.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ModuleIndexRecord, string>, Unit, string, string, ModuleIndexRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by ModuleKey, then NodeKey, both with string.CompareOrdinal, so order follows
        /// UTF-16 code units and ignores culture; e.g. "B" sorts before "a" because 0x42 &lt; 0x61.
        /// A null argument sorts before this record, since the method returns 1.
        /// </summary>
        public int CompareTo(ModuleIndexRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ModuleKey, obj.ModuleKey);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        /// <summary>
        /// A null argument passes the cast and reaches the null branch; an object of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ModuleIndexRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((ModuleIndexRecord)obj);

        /// <summary>
        /// Folds the fields from last to first, starting at 0. HashStep(acc, h) adds a fixed
        /// constant to h plus (acc &lt;&lt; 6) + (acc &gt;&gt; 2), wrapping on int overflow in an
        /// unchecked context. The first step gives HashStep(0, h) = h - 1640531527, and that result
        /// becomes acc for the ModuleKey step. Records equal by Equals hash alike, since both use
        /// the same two strings.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(ModuleKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(ModuleIndexRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is ModuleIndexRecord other && Equals(other, comp);

        /// <summary>
        /// string.Equals is ordinal and case-sensitive and treats two nulls as equal, so it agrees
        /// with CompareTo returning 0 for the same field values.
        /// </summary>
        public bool Equals(ModuleIndexRecord obj) =>
            obj != null && string.Equals(ModuleKey, obj.ModuleKey) && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is ModuleIndexRecord other && Equals(other);
    }

    /// <summary>{ objectKey, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObjectIndexRecord : IEquatable<ObjectIndexRecord>, IStructuralEquatable, IComparable<ObjectIndexRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Mirrors ModuleIndexRecord, with the object key hex from objectKey in place of the module
        /// key; it is written first as "objectKey".
        /// </summary>
        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectKey { get; }

        /// <summary>
        /// In dumpObjectIndex this is objectNodeKey(ObjectKey), written second.
        /// </summary>
        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexRecord))]
        public ObjectIndexRecord(string objectKey, string nodeKey)
        {
            ObjectKey = objectKey;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectIndexRecord, string>, Unit, string, string, ObjectIndexRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Sort order is ObjectKey, then NodeKey, both ordinal; NodeKey only decides when two
        /// records share an object key.
        /// </summary>
        public int CompareTo(ObjectIndexRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ObjectKey, obj.ObjectKey);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((ObjectIndexRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((ObjectIndexRecord)obj);

        /// <summary>
        /// Same fold as the other records, NodeKey before ObjectKey. Because HashStep shifts the
        /// running value, the order of steps affects the result.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(ObjectKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(ObjectIndexRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is ObjectIndexRecord other && Equals(other, comp);

        public bool Equals(ObjectIndexRecord obj) =>
            obj != null && string.Equals(ObjectKey, obj.ObjectKey) && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is ObjectIndexRecord other && Equals(other);
    }

    /// <summary>{ typeName, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TypeIndexRecord : IEquatable<TypeIndexRecord>, IStructuralEquatable, IComparable<TypeIndexRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// TypeName is the TypeId's ToString text from dumpTypeIndex, used unchanged as field, sort
        /// key and node-key input.
        /// </summary>
        [JsonPropertyName("typeName")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string TypeName { get; }

        /// <summary>
        /// Written second; in dumpTypeIndex it is typeNodeKey(TypeName).
        /// </summary>
        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeIndexRecord))]
        public TypeIndexRecord(string typeName, string nodeKey)
        {
            TypeName = typeName;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TypeIndexRecord, string>, Unit, string, string, TypeIndexRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Ordinal order on TypeName, then NodeKey; a null other record sorts first.
        /// </summary>
        public int CompareTo(TypeIndexRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(TypeName, obj.TypeName);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((TypeIndexRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((TypeIndexRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(TypeName));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(TypeIndexRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is TypeIndexRecord other && Equals(other, comp);

        public bool Equals(TypeIndexRecord obj) =>
            obj != null && string.Equals(TypeName, obj.TypeName) && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is TypeIndexRecord other && Equals(other);
    }

    /// <summary>{ objectKey, category, subCategory, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DispatchIndexRecord : IEquatable<DispatchIndexRecord>, IStructuralEquatable, IComparable<DispatchIndexRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The four fields are written in the order objectKey, category, subCategory, nodeKey; the
        /// first three are exactly the sort-key array built in AddDispatchRecord.
        /// </summary>
        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectKey { get; }

        [JsonPropertyName("category")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Category { get; }

        /// <summary>
        /// SubCategory is empty for rows from the dispatch ObjectIndex and names a handler table
        /// such as "Run" or "InsertRecord" for the per-category rows.
        /// </summary>
        [JsonPropertyName("subCategory")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string SubCategory { get; }

        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DispatchIndexRecord))]
        public DispatchIndexRecord(string objectKey, string category, string subCategory, string nodeKey)
        {
            ObjectKey = objectKey;
            Category = category;
            SubCategory = subCategory;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DispatchIndexRecord, string>, Unit, string, string, DispatchIndexRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Compares four levels in JSON field order. For example, ("k","Page","Run") against
        /// ("k","Page","ClosePage") ties on the first two, and ordinal 'R' &gt; 'C' puts ClosePage
        /// first.
        /// </summary>
        public int CompareTo(DispatchIndexRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ObjectKey, obj.ObjectKey);
            if (c != 0) return c;
            c = string.CompareOrdinal(Category, obj.Category);
            if (c != 0) return c;
            c = string.CompareOrdinal(SubCategory, obj.SubCategory);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((DispatchIndexRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((DispatchIndexRecord)obj);

        /// <summary>
        /// Hashes all four strings, last field first, so records that differ only in subCategory
        /// usually land in different buckets.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(SubCategory));
            h = HashStep(h, HashOf(Category));
            h = HashStep(h, HashOf(ObjectKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(DispatchIndexRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is DispatchIndexRecord other && Equals(other, comp);

        /// <summary>
        /// Equal only when all four strings match ordinally; nulls in the same field count as
        /// equal.
        /// </summary>
        public bool Equals(DispatchIndexRecord obj) =>
            obj != null
            && string.Equals(ObjectKey, obj.ObjectKey)
            && string.Equals(Category, obj.Category)
            && string.Equals(SubCategory, obj.SubCategory)
            && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is DispatchIndexRecord other && Equals(other);
    }

    /// <summary>{ typeName, name, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BuiltInFunctionRecord : IEquatable<BuiltInFunctionRecord>, IStructuralEquatable, IComparable<BuiltInFunctionRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// TypeName is the outer TypeId's string form; each function under that type repeats it in
        /// its own record.
        /// </summary>
        [JsonPropertyName("typeName")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string TypeName { get; }

        [JsonPropertyName("name")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name { get; }

        /// <summary>
        /// Written third; dumpBuiltInFunctionIndex sets it to builtInFunctionNodeKey(TypeName,
        /// Name).
        /// </summary>
        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BuiltInFunctionRecord))]
        public BuiltInFunctionRecord(string typeName, string name, string nodeKey)
        {
            TypeName = typeName;
            Name = name;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BuiltInFunctionRecord, string>, Unit, string, string, BuiltInFunctionRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Ordinal order on type name, then function name, then node key, matching the two-column
        /// sort key plus NodeKey.
        /// </summary>
        public int CompareTo(BuiltInFunctionRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(TypeName, obj.TypeName);
            if (c != 0) return c;
            c = string.CompareOrdinal(Name, obj.Name);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((BuiltInFunctionRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((BuiltInFunctionRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(Name));
            h = HashStep(h, HashOf(TypeName));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(BuiltInFunctionRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is BuiltInFunctionRecord other && Equals(other, comp);

        public bool Equals(BuiltInFunctionRecord obj) =>
            obj != null
            && string.Equals(TypeName, obj.TypeName)
            && string.Equals(Name, obj.Name)
            && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is BuiltInFunctionRecord other && Equals(other);
    }

    /// <summary>{ objectKey, localKey, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DeclarationRecord : IEquatable<DeclarationRecord>, IStructuralEquatable, IComparable<DeclarationRecord>, IComparable, IStructuralComparable
    {
        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectKey { get; }

        /// <summary>
        /// LocalKey stays an int, so it is written as a JSON number; only the sort key built in
        /// dumpDeclarationIndices uses a zero-padded string form.
        /// </summary>
        [JsonPropertyName("localKey")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int LocalKey { get; }

        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DeclarationRecord))]
        public DeclarationRecord(string objectKey, int localKey, string nodeKey)
        {
            ObjectKey = objectKey;
            LocalKey = localKey;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DeclarationRecord, string>, Unit, string, string, DeclarationRecord>("%+A")).Invoke(this);

        public int CompareTo(DeclarationRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ObjectKey, obj.ObjectKey);
            if (c != 0) return c;
            // Yields -1, 0 or 1 from two comparisons instead of subtracting. Subtracting would
            // overflow for int.MinValue against 1 and flip the sign. Example: 3 against 5 gives 0
            // - 1 = -1.
            c = (LocalKey > obj.LocalKey ? 1 : 0) - (LocalKey < obj.LocalKey ? 1 : 0);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((DeclarationRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((DeclarationRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            // The int is fed to HashStep directly as its own hash, so LocalKey 0 contributes the
            // same value a null string would.
            h = HashStep(h, LocalKey);
            h = HashStep(h, HashOf(ObjectKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(DeclarationRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is DeclarationRecord other && Equals(other, comp);

        public bool Equals(DeclarationRecord obj) =>
            obj != null
            && string.Equals(ObjectKey, obj.ObjectKey)
            && LocalKey == obj.LocalKey
            && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is DeclarationRecord other && Equals(other);
    }

    /// <summary>{ objectKey, name, nodeKey }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DotNetIndexRecord : IEquatable<DotNetIndexRecord>, IStructuralEquatable, IComparable<DotNetIndexRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Object key hex from objectKey, shared by every name listed under one object in
        /// dumpDotNetIndex.
        /// </summary>
        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectKey { get; }

        [JsonPropertyName("name")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name { get; }

        [JsonPropertyName("nodeKey")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string NodeKey { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DotNetIndexRecord))]
        public DotNetIndexRecord(string objectKey, string name, string nodeKey)
        {
            ObjectKey = objectKey;
            Name = name;
            NodeKey = nodeKey;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DotNetIndexRecord, string>, Unit, string, string, DotNetIndexRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Ordinal order on ObjectKey, then Name, then NodeKey.
        /// </summary>
        public int CompareTo(DotNetIndexRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ObjectKey, obj.ObjectKey);
            if (c != 0) return c;
            c = string.CompareOrdinal(Name, obj.Name);
            if (c != 0) return c;
            return string.CompareOrdinal(NodeKey, obj.NodeKey);
        }

        public int CompareTo(object obj) => CompareTo((DotNetIndexRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((DotNetIndexRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(NodeKey));
            h = HashStep(h, HashOf(Name));
            h = HashStep(h, HashOf(ObjectKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(DotNetIndexRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is DotNetIndexRecord other && Equals(other, comp);

        public bool Equals(DotNetIndexRecord obj) =>
            obj != null
            && string.Equals(ObjectKey, obj.ObjectKey)
            && string.Equals(Name, obj.Name)
            && string.Equals(NodeKey, obj.NodeKey);

        public override bool Equals(object obj) => obj is DotNetIndexRecord other && Equals(other);
    }

    /// <summary>{ objectKey, exceptionType, message }</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TranslationErrorRecord : IEquatable<TranslationErrorRecord>, IStructuralEquatable, IComparable<TranslationErrorRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// ObjectKey names the object whose translation failed; the other two fields describe the
        /// exception and carry no node key.
        /// </summary>
        [JsonPropertyName("objectKey")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectKey { get; }

        [JsonPropertyName("exceptionType")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ExceptionType { get; }

        /// <summary>
        /// Message is always the output of sanitizeMessage in this file, so it is a single line of
        /// at most 512 characters and never null.
        /// </summary>
        [JsonPropertyName("message")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Message { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationErrorRecord))]
        public TranslationErrorRecord(string objectKey, string exceptionType, string message)
        {
            ObjectKey = objectKey;
            ExceptionType = exceptionType;
            Message = message;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TranslationErrorRecord, string>, Unit, string, string, TranslationErrorRecord>("%+A")).Invoke(this);

        /// <summary>
        /// Ordered by ObjectKey, then ExceptionType, then Message; the stream's sort key in
        /// dumpTranslationErrors uses ObjectKey alone.
        /// </summary>
        public int CompareTo(TranslationErrorRecord obj)
        {
            if (obj == null) return 1;
            var c = string.CompareOrdinal(ObjectKey, obj.ObjectKey);
            if (c != 0) return c;
            c = string.CompareOrdinal(ExceptionType, obj.ExceptionType);
            if (c != 0) return c;
            return string.CompareOrdinal(Message, obj.Message);
        }

        public int CompareTo(object obj) => CompareTo((TranslationErrorRecord)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((TranslationErrorRecord)obj);

        public int GetHashCode(IEqualityComparer comp)
        {
            var h = 0;
            h = HashStep(h, HashOf(Message));
            h = HashStep(h, HashOf(ExceptionType));
            h = HashStep(h, HashOf(ObjectKey));
            return h;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(TranslationErrorRecord obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is TranslationErrorRecord other && Equals(other, comp);

        public bool Equals(TranslationErrorRecord obj) =>
            obj != null
            && string.Equals(ObjectKey, obj.ObjectKey)
            && string.Equals(ExceptionType, obj.ExceptionType)
            && string.Equals(Message, obj.Message);

        public override bool Equals(object obj) => obj is TranslationErrorRecord other && Equals(other);
    }

    /// <summary>
    /// Record counts and content hashes of the <c>codeGraph/</c> index streams.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CodeGraphIndexDumpResult : IEquatable<CodeGraphIndexDumpResult>, IStructuralEquatable
    {
        /// <summary>
        /// Maps a stream name to its (recordCount, contentHash) pair. The constructor keeps the
        /// dictionary reference it is given, and the class defines equality and hashing but no
        /// ordering.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IReadOnlyDictionary<string, (int recordCount, string contentHash)> Streams { get; }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphIndexDumpResult))]
        public CodeGraphIndexDumpResult(IReadOnlyDictionary<string, (int recordCount, string contentHash)> streams)
        {
            Streams = streams;
        }

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CodeGraphIndexDumpResult, string>, Unit, string, string, CodeGraphIndexDumpResult>("%+A")).Invoke(this);

        /// <summary>
        /// A null Streams hashes as HashStep(0, 0). Otherwise the dictionary's hash comes from the
        /// comparer passed in, which GetHashCode() supplies as the F# generic equality comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) =>
            HashStep(0, Streams == null ? 0 : comp.GetHashCode(Streams));

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Two results with null Streams are equal, and one null against one non-null is not;
        /// otherwise the comparer decides on the two dictionaries.
        /// </summary>
        public bool Equals(CodeGraphIndexDumpResult obj, IEqualityComparer comp) =>
            obj != null && (Streams == null ? obj.Streams == null : obj.Streams != null && comp.Equals(Streams, obj.Streams));

        public bool Equals(object obj, IEqualityComparer comp) => obj is CodeGraphIndexDumpResult other && Equals(other, comp);

        /// <summary>
        /// Static object.Equals returns true for the same reference or two nulls and otherwise
        /// defers to the dictionary's own Equals.
        /// </summary>
        public bool Equals(CodeGraphIndexDumpResult obj) => obj != null && Equals(Streams, obj.Streams);

        public override bool Equals(object obj) => obj is CodeGraphIndexDumpResult other && Equals(other);
    }

    // ── Internal helpers ─────────────────────────────────────────────────────

    internal static int HashStep(int acc, int hash) => -1640531527 + (hash + ((acc << 6) + (acc >> 2)));

    /// <summary>
    /// Null maps to 0 so null fields hash without throwing; non-null strings use
    /// string.GetHashCode, which agrees with the ordinal string.Equals used by the records.
    /// </summary>
    internal static int HashOf(string value) => value == null ? 0 : value.GetHashCode();

    /// <summary>
    /// Module node keys pass an empty first argument and the module key hex as the third, under
    /// kind "module"; reading .item.item yields the string this method returns.
    /// </summary>
    internal static string moduleNodeKey(string moduleKeyHex)
    {
        var nk = Identity.composeNodeKey("", "module", moduleKeyHex);
        return nk.item.item;
    }

    /// <summary>
    /// Object node keys put the object key hex first and leave the third argument empty, the
    /// reverse of moduleNodeKey, under kind "object".
    /// </summary>
    internal static string objectNodeKey(string objectKeyHex)
    {
        var nk = Identity.composeNodeKey(objectKeyHex, "object", "");
        return nk.item.item;
    }

    /// <summary>
    /// Type node keys carry no object scope; the type's string form is the only distinguishing
    /// input, under kind "type".
    /// </summary>
    internal static string typeNodeKey(string typeName)
    {
        var nk = Identity.composeNodeKey("", "type", typeName);
        return nk.item.item;
    }

    [CompilationArgumentCounts([1, 1, 1])]
    internal static string dispatchNodeKey(string objectKeyHex, string category, string subCategory)
    {
        var composite = category + UnitSeparator + subCategory;
        var nk = Identity.composeNodeKey(objectKeyHex, "dispatch", composite);
        return nk.item.item;
    }

    [CompilationArgumentCounts([1, 1])]
    internal static string builtInFunctionNodeKey(string typeName, string name)
    {
        // Same U+001F join for type and function name under kind "builtin", with no object scope,
        // so a function name shared by two types still gives two distinct composites.
        var composite = typeName + UnitSeparator + name;
        var nk = Identity.composeNodeKey("", "builtin", composite);
        return nk.item.item;
    }

    [CompilationArgumentCounts([1, 1])]
    internal static string declarationNodeKey(string objectKeyHex, int localKey)
    {
        // localKey.ToString() is unpadded here, so 7 gives "7", unlike the "D8" sort key built in
        // dumpDeclarationIndices, where 7 gives "00000007".
        var nk = Identity.composeNodeKey(objectKeyHex, "declaration", localKey.ToString());
        return nk.item.item;
    }

    [CompilationArgumentCounts([1, 1])]
    internal static string dotNetNodeKey(string objectKeyHex, string name)
    {
        // Scoped to the object hex, with the member name as the third argument under kind
        // "dotnet", so equal names in different objects give different node keys.
        var nk = Identity.composeNodeKey(objectKeyHex, "dotnet", name);
        return nk.item.item;
    }

    /// <summary>
    /// Makes a one-line message of at most 512 characters. For example, "Bad\r\n\tvalue\0  x"
    /// becomes "Bad   value  x" after the replacements and NUL removal, then "Bad value x" after
    /// collapsing. NUL is removed before collapsing, so "a \0 b" still ends as "a b". ex itself
    /// must not be null, since its Message is read first.
    /// </summary>
    internal static string sanitizeMessage(Exception ex)
    {
        var msg = ex.Message;
        // A null Message becomes the empty string instead of an error, so every path returns a
        // non-null string.
        if (msg == null) return "";

        // Single line: replace all whitespace (\n, \r, \t) with spaces
        msg = msg.Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' ');

        // Filter NUL byte (U+0000)
        msg = msg.Replace("\0", "");

        // Collapse runs of 2+ spaces into a single space
        while (msg.Contains("  ")) msg = msg.Replace("  ", " ");

        // Trim
        msg = msg.Trim();

        // Cap at 512 chars
        if (msg.Length > 512) return msg.Substring(0, 512);
        // Strings of 512 UTF-16 chars or fewer are returned whole; the cap counts length after
        // trimming.
        return msg;
    }

    // ── Stream dumpers ───────────────────────────────────────────────────────

    internal static (int recordCount, string contentHash) dumpModuleIndex(CodeGraphContext ctx)
    {
        // Select is lazy: the lambda runs only when writeStream enumerates the records, and runs
        // again on any further enumeration.
        var records =
            ctx.graphIndex.ModuleIndex
               .Select(kvp =>
               {
                   // The Guid's default ToString form (lowercase hex with hyphens) goes through
                   // Normalization.canonicalModuleGuid before composeModuleKey. The resulting hex
                   // serves as field, node-key input and sole sort key.
                   var mk = Identity.composeModuleKey(Normalization.canonicalModuleGuid(kvp.Key.ToString()));
                   var moduleKeyHex = mk.item.item; // KeyHex → string
                   var nodeKey = moduleNodeKey(moduleKeyHex);
                   var record = new ModuleIndexRecord(moduleKeyHex, nodeKey);
                   // The one-element array is the sort key lining up with the single key name
                   // "moduleKey" passed to writeStream.
                   return Tuple.Create(record, new[] { moduleKeyHex });
               });

        // writeStream receives the stream path, the key-column names and the record/sort-key
        // pairs; its (recordCount, contentHash) tuple is returned unchanged.
        return writeStream(ctx, "codeGraph/moduleIndex", ["moduleKey"], records);
    }

    internal static (int recordCount, string contentHash) dumpObjectIndex(CodeGraphContext ctx)
    {
        var records =
            ctx.graphIndex.ObjectIndex
               .Select(kvp =>
               {
                   // The written key comes from objectKey over the symbol context rather than the
                   // integer dictionary key, so the stream carries hex strings, not in-process
                   // ids.
                   var objHex = objectKey(ctx.symbolContext, kvp.Key).item.item;
                   var nodeKey = objectNodeKey(objHex);
                   var record = new ObjectIndexRecord(objHex, nodeKey);
                   return Tuple.Create(record, new[] { objHex });
               });

        return writeStream(ctx, "codeGraph/objectIndex", ["objectKey"], records);
    }

    internal static (int recordCount, string contentHash) dumpTypeIndex(CodeGraphContext ctx)
    {
        var records =
            ctx.graphIndex.TypeIndex
               .Select(kvp =>
               {
                   // TypeId's ToString output is used as is; two TypeIds with the same text would
                   // produce identical rows and sort keys.
                   var typeName = kvp.Key.ToString();
                   var nodeKey = typeNodeKey(typeName);
                   var record = new TypeIndexRecord(typeName, nodeKey);
                   return Tuple.Create(record, new[] { typeName });
               });

        return writeStream(ctx, "codeGraph/typeIndex", ["typeName"], records);
    }

    internal static (int recordCount, string contentHash) dumpDispatchIndex(CodeGraphContext ctx)
    {
        // Dispatch rows come from many dictionaries, so they are collected eagerly into one list
        // instead of a lazy Select.
        var records = new List<Tuple<DispatchIndexRecord, string[]>>();
        var di = ctx.graphIndex.DispatchIndex;

        // objectIndex (sub = "")
        foreach (var kvp in di.ObjectIndex)
        {
            // Entries of the dispatch ObjectIndex get category "ObjectIndex" and an empty
            // subCategory, so their composite node-key text is "ObjectIndex" followed by U+001F.
            AddDispatchRecord(ctx, records, "ObjectIndex", "", kvp.Key, kvp.Value);
        }

        // table
        AddDispatchRecords(ctx, records, "Table", "Init", di.Table.Init);
        AddDispatchRecords(ctx, records, "Table", "Read", di.Table.Read);
        AddDispatchRecords(ctx, records, "Table", "Rename", di.Table.Rename);

        // page
        AddDispatchRecords(ctx, records, "Page", "Run", di.Page.Run);
        // Each call tags every entry of one handler table with a fixed category and subCategory.
        // These strings are written verbatim to the stream and into node keys, so renaming one
        // changes both outputs.
        AddDispatchRecords(ctx, records, "Page", "ClosePage", di.Page.ClosePage);
        AddDispatchRecords(ctx, records, "Page", "InsertRecord", di.Page.InsertRecord);
        AddDispatchRecords(ctx, records, "Page", "ModifyRecord", di.Page.ModifyRecord);
        AddDispatchRecords(ctx, records, "Page", "DeleteRecord", di.Page.DeleteRecord);
        AddDispatchRecords(ctx, records, "Page", "NewRecord", di.Page.NewRecord);
        AddDispatchRecords(ctx, records, "Page", "AfterGetRecord", di.Page.AfterGetRecord);

        // report
        AddDispatchRecords(ctx, records, "Report", "Run", di.Report.Run);
        AddDispatchRecords(ctx, records, "Report", "RequestPage", di.Report.RequestPage);
        AddDispatchRecords(ctx, records, "Report", "Execute", di.Report.Execute);

        // xmlport
        AddDispatchRecords(ctx, records, "XmlPort", "Run", di.XmlPort.Run);
        AddDispatchRecords(ctx, records, "XmlPort", "RequestPage", di.XmlPort.RequestPage);
        AddDispatchRecords(ctx, records, "XmlPort", "Import", di.XmlPort.Import);
        AddDispatchRecords(ctx, records, "XmlPort", "Export", di.XmlPort.Export);

        // query
        AddDispatchRecords(ctx, records, "Query", "Run", di.Query.Run);
        AddDispatchRecords(ctx, records, "Query", "Open", di.Query.Open);
        AddDispatchRecords(ctx, records, "Query", "Execute", di.Query.Execute);
        AddDispatchRecords(ctx, records, "Query", "ReadColumns", di.Query.ReadColumns);

        // codeunit
        AddDispatchRecords(ctx, records, "Codeunit", "Run", di.Codeunit.Run);

        // The three key columns match the three-element arrays from AddDispatchRecord; NodeKey is
        // not part of the sort key.
        return writeStream(ctx, "codeGraph/dispatchIndex", ["objectKey", "category", "subCategory"], records);
    }

    internal static (int recordCount, string contentHash) dumpBuiltInFunctionIndex(CodeGraphContext ctx)
    {
        // BuiltInFunctionIndex = FrozenDict<TypeId, FrozenDict<string, nodeId>>
        var records = new List<Tuple<BuiltInFunctionRecord, string[]>>();
        // Outer keys are TypeIds and inner keys are function names. One record is emitted per
        // inner entry, so a type with an empty inner dictionary yields no rows.
        var outer = ctx.graphIndex.BuiltInFunctionIndex;
        foreach (var typeKVP in outer)
        {
            var typeName = typeKVP.Key.ToString();
            var innerDict = typeKVP.Value;
            foreach (var funcKVP in innerDict)
            {
                var name = funcKVP.Key;
                var nodeKey = builtInFunctionNodeKey(typeName, name);
                var record = new BuiltInFunctionRecord(typeName, name, nodeKey);
                // The sort key is (typeName, name), matching the two key columns given to
                // writeStream.
                records.Add(Tuple.Create(record, new[] { typeName, name }));
            }
        }

        return writeStream(ctx, "codeGraph/builtInFunctionIndex", ["typeName", "name"], records);
    }

    internal static (int recordCount, string contentHash) dumpDeclarationIndices(CodeGraphContext ctx)
    {
        var records = new List<Tuple<DeclarationRecord, string[]>>();
        var outer = ctx.graphIndex.DeclarationIndices;
        foreach (var objKVP in outer)
        {
            // objectKey runs once per object, and its hex is reused for every local declaration
            // under it.
            var objHex = objectKey(ctx.symbolContext, objKVP.Key).item.item;
            var innerDict = objKVP.Value;
            foreach (var localKVP in innerDict)
            {
                var localKey = localKVP.Key;
                var nodeKey = declarationNodeKey(objHex, localKey);
                var record = new DeclarationRecord(objHex, localKey, nodeKey);
                // localKey is padded with "D8" so string order follows numeric order for 0 to
                // 99999999: "00000007" sorts before "00000012", while plain "7" would sort after
                // "12".
                records.Add(Tuple.Create(record, new[] { objHex, localKey.ToString("D8") }));
            }
        }

        return writeStream(ctx, "codeGraph/declarationIndices", ["objectKey", "localKey"], records);
    }

    internal static (int recordCount, string contentHash) dumpDotNetIndex(CodeGraphContext ctx)
    {
        var records = new List<Tuple<DotNetIndexRecord, string[]>>();
        var outer = ctx.graphIndex.DotNetIndex;
        foreach (var objKVP in outer)
        {
            // objectKey is called once per outer entry, and its hex is shared by every name in
            // that object's inner dictionary.
            var objHex = objectKey(ctx.symbolContext, objKVP.Key).item.item;
            var innerDict = objKVP.Value;
            foreach (var nameKVP in innerDict)
            {
                var name = nameKVP.Key;
                var nodeKey = dotNetNodeKey(objHex, name);
                var record = new DotNetIndexRecord(objHex, name, nodeKey);
                // The sort key (objHex, name) compares names ordinally as strings, matching the
                // "name" key column.
                records.Add(Tuple.Create(record, new[] { objHex, name }));
            }
        }

        return writeStream(ctx, "codeGraph/dotNetIndex", ["objectKey", "name"], records);
    }

    [CompilationArgumentCounts([1, 1, 1])]
    internal static (int recordCount, string contentHash) dumpTranslationErrors(
        CodeGraphContext ctx,
        string streamPath,
        FrozenDictionary<int, Exception> source)
    {
        // Lazy like the other single-level dumps; the exception is read only when writeStream
        // enumerates.
        var records =
            source
               .Select(kvp =>
               {
                   var objHex = objectKey(ctx.symbolContext, kvp.Key).item.item;
                   // Type.Name is the simple name without namespace or declaring type, e.g.
                   // "InvalidOperationException"; generic types keep their backtick arity suffix.
                   var exceptionType = kvp.Value.GetType().Name; // runtime type name
                   var message = sanitizeMessage(kvp.Value);
                   var record = new TranslationErrorRecord(objHex, exceptionType, message);
                   // Only objHex is the sort key, so ExceptionType and Message, which the record's
                   // CompareTo does look at, are not part of it.
                   return Tuple.Create(record, new[] { objHex });
               });

        return writeStream(ctx, streamPath, ["objectKey"], records);
    }

    internal static (int recordCount, string contentHash) dumpSyntaxTranslationErrors(CodeGraphContext ctx)
    {
        // Both error streams share dumpTranslationErrors and differ only in stream path and source
        // dictionary.
        return dumpTranslationErrors(ctx, "codeGraph/syntaxTranslationErrors", ctx.graphIndex.SyntaxTranslationErrors);
    }

    internal static (int recordCount, string contentHash) dumpNameResolutionTranslationErrors(CodeGraphContext ctx)
    {
        return dumpTranslationErrors(ctx, "codeGraph/nameResolutionTranslationErrors", ctx.graphIndex.NameResolutionTranslationErrors);
    }

    // helper: fold one (category, subCategory, symbolKey, nodeId) into records list
    internal static void AddDispatchRecord(CodeGraphContext ctx, List<Tuple<DispatchIndexRecord, string[]>> records,
        string cat, string sub, int sym, int _nid)
    {
        // Resolves the symbol key to its object hex and composes the dispatch node key from hex,
        // category and subCategory. It then appends the record with sort key (objHex, cat, sub).
        string objHex;
        var ok = objectKey(ctx.symbolContext, sym);
        objHex = ok.item.item;
        var nodeKey = dispatchNodeKey(objHex, cat, sub);
        var record = new DispatchIndexRecord(objHex, cat, sub, nodeKey);
        records.Add(Tuple.Create(record, new[] { objHex, cat, sub }));
    }

    // helper: fold all entries in FrozenDictionary into records list
    internal static void AddDispatchRecords(
        CodeGraphContext ctx,
        List<Tuple<DispatchIndexRecord, string[]>> records,
        string cat, string sub,
        FrozenDictionary<int, int> m)
    {
        // An empty dictionary adds nothing; entries are appended in the dictionary's enumeration
        // order, and the shared list is mutated in place.
        foreach (var kvp in m)
        {
            AddDispatchRecord(ctx, records, cat, sub, kvp.Key, kvp.Value);
        }
    }
}
