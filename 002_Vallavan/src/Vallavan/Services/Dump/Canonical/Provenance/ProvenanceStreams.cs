/*
 * Writes the provenance part of a canonical dump. dumpAll takes a ProvenanceInputs bundle, sorts
 * its file and setting arrays by ordinal keys, and passes each list to writeStream as a named
 * stream under the dump root. The environment record is serialized straight to
 * provenance/environment.json instead. The record classes carry the rows: attributes fix their
 * JSON names and property order, and each class has ordinal, field-by-field equality, hashing and,
 * except the result type, ordering. Static helpers after the types hold the longer comparison and
 * hash chains the records call, and small closure classes supply the sort comparers and the
 * curried schema-version formatter. dumpAll writes inputs, tooling, workspace, settings, then
 * environment, and returns the four stream names with their row counts and writeStream's results.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using static Vallavan.Services.Dump.Canonical.Producer;

namespace Vallavan.Services.Dump.Canonical.Provenance{
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ProvenanceStreams
{
/// <summary>
/// One row of the provenance/inputs stream, describing an input file by relPath, kind, sizeBytes,
/// fileSha256, logicalSha256 and logicalSource. There are no setters, and the fields are assigned
/// only in the constructor. Equality, ordering and hashing all cover all six fields, with relPath
/// deciding the order first.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class InputRecord : IEquatable<InputRecord>, IStructuralEquatable, IComparable<InputRecord>, IComparable, IStructuralComparable
{
/// <summary>
/// Backing fields are hidden from the debugger so only the properties appear. They are internal
/// because the static helpers in ProvenanceStreams and the sort comparers read them directly.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string relPath;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string kind;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal long sizeBytes;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string fileSha256;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string logicalSha256;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string logicalSource;

/// <summary>
/// JsonPropertyName and JsonPropertyOrder fix each property's serialized name and position for
/// System.Text.Json: relPath comes out first and logicalSource last, whatever order the
/// declarations are in.
/// </summary>
[JsonPropertyName("relPath")]
[JsonPropertyOrder(0)]
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string RelPath
{
[DebuggerNonUserCode]
    get{
return relPath;
}
}

[JsonPropertyName("kind")]
[JsonPropertyOrder(1)]
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string Kind
{
[DebuggerNonUserCode]
    get{
return kind;
}
}

/// <summary>
/// Held as a long, so sizes beyond the int range fit. Ordering compares it as a number and hashing
/// folds its two 32-bit halves together.
/// </summary>
[JsonPropertyName("sizeBytes")]
[JsonPropertyOrder(2)]
[CompilationMapping(SourceConstructFlags.Field, 2)]
public long SizeBytes
{
[DebuggerNonUserCode]
    get{
return sizeBytes;
}
}

[JsonPropertyName("fileSha256")]
[JsonPropertyOrder(3)]
[CompilationMapping(SourceConstructFlags.Field, 3)]
public string FileSha256
{
[DebuggerNonUserCode]
    get{
return fileSha256;
}
}

[JsonPropertyName("logicalSha256")]
[JsonPropertyOrder(4)]
[CompilationMapping(SourceConstructFlags.Field, 4)]
public string LogicalSha256
{
[DebuggerNonUserCode]
    get{
return logicalSha256;
}
}

[JsonPropertyName("logicalSource")]
[JsonPropertyOrder(5)]
[CompilationMapping(SourceConstructFlags.Field, 5)]
public string LogicalSource
{
[DebuggerNonUserCode]
    get{
return logicalSource;
}
}

            /// <summary>
            /// DynamicDependency keeps every field and property of the type when the app is
            /// trimmed, which reflection-based serialization needs. The constructor stores the
            /// arguments as given, with no null or range checks.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(InputRecord))]
            public InputRecord(string relPath, string kind, long sizeBytes, string fileSha256, string logicalSha256, string logicalSource)
            {
            this.relPath = relPath;
            this.kind = kind;
            this.sizeBytes = sizeBytes;
            this.fileSha256 = fileSha256;
            this.logicalSha256 = logicalSha256;
            this.logicalSource = logicalSource;
            }
            
            /// <summary>
            /// Uses FSharp.Core's %+A structured printer, which prints the record with each field
            /// name and value.
            /// </summary>
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InputRecord, string>>(new PrintfFormat<FSharpFunc<InputRecord, string>, Unit, string, string, InputRecord>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders by relPath first, then passes ties to CompareInputRecordsFull for kind,
            /// sizeBytes and the three remaining strings. A null argument sorts before any record,
            /// so the result is 1. Non-zero results come straight from CompareOrdinal and are not
            /// clamped to -1 or 1. The result is 0 only when all six fields are ordinal-equal,
            /// which keeps ordering consistent with Equals.
            /// </summary>
            public int CompareTo(InputRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            int num;
            // CompareOrdinal compares UTF-16 code units without culture rules, so the order is the
            // same on every machine. A null string sorts before any non-null one, and two nulls
            // compare equal.
            num = string.CompareOrdinal(relPath, obj.relPath);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            return ProvenanceStreams.CompareInputRecordsFull(this, obj, null);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Casts directly, so a non-InputRecord argument throws InvalidCastException. A null
            /// argument passes the cast and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
            return this.CompareTo((InputRecord)obj);
            }
            
            /// <summary>
            /// The comparer is not consulted, and CompareInputRecordFields repeats the same field
            /// order, so this gives the same result as the typed overload. FSharp.Core generic
            /// comparison reaches this overload when ProvenanceInputs compares its files arrays
            /// element by element.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            InputRecord inputRecord = (InputRecord)obj;
            if (this != null) {
            if (inputRecord != null) {
            int num = string.CompareOrdinal(relPath, inputRecord.relPath);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            return ProvenanceStreams.CompareInputRecordFields(this, inputRecord, null);
            }
            return 1;
            }
            if (inputRecord != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Delegates to HashInputRecord and ignores comp, so every comparer yields the same
            /// number for a given record.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            return ProvenanceStreams.HashInputRecord(this, null);
            }
            return 0;
            }
            
            /// <summary>
            /// Routes the parameterless hash through the structural overload with FSharp.Core's
            /// generic equality comparer, so both overloads agree.
            /// </summary>
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Checks the fields in declaration order and stops at the first mismatch. The static
            /// string.Equals is ordinal and treats two nulls as equal and null against non-null as
            /// different. comp plays no part.
            /// </summary>
            public bool Equals(InputRecord obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(relPath, obj.relPath)) {
            if (string.Equals(kind, obj.kind)) {
            if (sizeBytes == obj.sizeBytes) {
            if (string.Equals(fileSha256, obj.fileSha256)) {
            if (string.Equals(logicalSha256, obj.logicalSha256)) {
            return string.Equals(logicalSource, obj.logicalSource);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            /// <summary>
            /// Returns false for null or for any object that is not an InputRecord, rather than
            /// throwing as the CompareTo(object) overloads do.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
            InputRecord inputRecord = this;
            InputRecord inputRecord2 = obj as InputRecord;
            if (inputRecord2 != null) {
            return inputRecord.Equals(inputRecord2, comp);
            }
            return false;
            }
            
            /// <summary>
            /// The IEquatable overload, which EqualityComparer&lt;InputRecord&gt;.Default uses and
            /// so Dictionary, HashSet and LINQ Distinct use too. It applies the same six checks as
            /// the structural overload.
            /// </summary>
            public bool Equals(InputRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(relPath, obj.relPath)) {
            if (string.Equals(kind, obj.kind)) {
            if (sizeBytes == obj.sizeBytes) {
            if (string.Equals(fileSha256, obj.fileSha256)) {
            if (string.Equals(logicalSha256, obj.logicalSha256)) {
            return string.Equals(logicalSource, obj.logicalSource);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            InputRecord inputRecord = obj as InputRecord;
            if (inputRecord != null) {
            return this.Equals(inputRecord);
            }
            return false;
            }
}
/// <summary>
/// The single row of the provenance/tooling stream: prismVersion, prismCommit, the dump scope text
/// and the schemaVersions string that dumpAll formats. Equality, ordering and hashing use all four
/// strings ordinally in declaration order.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ToolingRecord : IEquatable<ToolingRecord>, IStructuralEquatable, IComparable<ToolingRecord>, IComparable, IStructuralComparable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string prismVersion;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string prismCommit;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string dumpScope;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string schemaVersions;

/// <summary>
/// Serialized first under the name prismVersion. The JsonPropertyOrder values 0 to 3 on this record
/// set the written order.
/// </summary>
[JsonPropertyName("prismVersion")]
[JsonPropertyOrder(0)]
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string PrismVersion
{
[DebuggerNonUserCode]
    get{
return prismVersion;
}
}

[JsonPropertyName("prismCommit")]
[JsonPropertyOrder(1)]
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string PrismCommit
{
[DebuggerNonUserCode]
    get{
return prismCommit;
}
}

[JsonPropertyName("dumpScope")]
[JsonPropertyOrder(2)]
[CompilationMapping(SourceConstructFlags.Field, 2)]
public string DumpScope
{
[DebuggerNonUserCode]
    get{
return dumpScope;
}
}

[JsonPropertyName("schemaVersions")]
[JsonPropertyOrder(3)]
[CompilationMapping(SourceConstructFlags.Field, 3)]
public string SchemaVersions
{
[DebuggerNonUserCode]
    get{
return schemaVersions;
}
}

            /// <summary>
            /// Keeps the members alive under trimming for reflection-based serialization. The
            /// constructor stores the four strings unchecked, and nulls are allowed.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolingRecord))]
            public ToolingRecord(string prismVersion, string prismCommit, string dumpScope, string schemaVersions)
            {
            this.prismVersion = prismVersion;
            this.prismCommit = prismCommit;
            this.dumpScope = dumpScope;
            this.schemaVersions = schemaVersions;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolingRecord, string>>(new PrintfFormat<FSharpFunc<ToolingRecord, string>, Unit, string, string, ToolingRecord>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Compares the four strings lexicographically in declaration order and returns the
            /// first non-zero CompareOrdinal result. Versions are compared as text, so "10" sorts
            /// before "9" because '1' is below '9'.
            /// </summary>
            public int CompareTo(ToolingRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            int num;
            num = string.CompareOrdinal(prismVersion, obj.prismVersion);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(prismCommit, obj.prismCommit);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            int num3 = string.CompareOrdinal(dumpScope, obj.dumpScope);
            if (num3 < 0) {
            return num3;
            }
            if (num3 > 0) {
            return num3;
            }
            return string.CompareOrdinal(schemaVersions, obj.schemaVersions);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            public int CompareTo(object obj)
            {
            return this.CompareTo((ToolingRecord)obj);
            }
            
            /// <summary>
            /// Same order as the typed overload, and comp is unused. The cast throws
            /// InvalidCastException for a wrong-typed argument.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            ToolingRecord toolingRecord = (ToolingRecord)obj;
            if (this != null) {
            if (toolingRecord != null) {
            int num = string.CompareOrdinal(prismVersion, toolingRecord.prismVersion);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(prismCommit, toolingRecord.prismCommit);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            int num3 = string.CompareOrdinal(dumpScope, toolingRecord.dumpScope);
            if (num3 < 0) {
            return num3;
            }
            if (num3 > 0) {
            return num3;
            }
            return string.CompareOrdinal(schemaVersions, toolingRecord.schemaVersions);
            }
            return 1;
            }
            if (toolingRecord != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Mixes the field hashes in reverse declaration order, starting from num = 0. Each
            /// step sets num = C + h + (num &lt;&lt; 6) + (num &gt;&gt; 2), where C is -1640531527
            /// and h is the string's hash, or 0 for null. With all fields null, the first step
            /// gives exactly C, and each later step adds C to the shifted value. Overflow wraps
            /// silently in unchecked int arithmetic.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            int num = 0;
            int num2 = -1640531527;
            // On .NET, string.GetHashCode is randomized per process, so this hash changes between
            // runs and means something only within one process.
            string text = schemaVersions;
            int num3;
            if (text == null) {
            num3 = 0;
            } else {
            num3 = text.GetHashCode();
            }
            // num >> 2 is an arithmetic shift on int, so a negative num keeps its sign bit while
            // the shifted copies are added back in.
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = dumpScope;
            int num5;
            if (text == null) {
            num5 = 0;
            } else {
            num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = prismCommit;
            int num7;
            if (text == null) {
            num7 = 0;
            } else {
            num7 = text.GetHashCode();
            }
            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            int num8 = -1640531527;
            text = prismVersion;
            int num9;
            if (text == null) {
            num9 = 0;
            } else {
            num9 = text.GetHashCode();
            }
            num = num8 + (num9 + ((num << 6) + (num >> 2)));
            return num;
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Compares the four strings ordinally and stops at the first difference. comp is not
            /// consulted.
            /// </summary>
            public bool Equals(ToolingRecord obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(prismVersion, obj.prismVersion)) {
            if (string.Equals(prismCommit, obj.prismCommit)) {
            if (string.Equals(dumpScope, obj.dumpScope)) {
            return string.Equals(schemaVersions, obj.schemaVersions);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            /// <summary>
            /// A non-ToolingRecord or null argument gives false; otherwise this defers to the typed
            /// structural overload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
            ToolingRecord toolingRecord = this;
            ToolingRecord toolingRecord2 = obj as ToolingRecord;
            if (toolingRecord2 != null) {
            return toolingRecord.Equals(toolingRecord2, comp);
            }
            return false;
            }
            
            /// <summary>
            /// Backs EqualityComparer&lt;ToolingRecord&gt;.Default and matches the structural
            /// overload check for check.
            /// </summary>
            public bool Equals(ToolingRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(prismVersion, obj.prismVersion)) {
            if (string.Equals(prismCommit, obj.prismCommit)) {
            if (string.Equals(dumpScope, obj.dumpScope)) {
            return string.Equals(schemaVersions, obj.schemaVersions);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            ToolingRecord toolingRecord = obj as ToolingRecord;
            if (toolingRecord != null) {
            return this.Equals(toolingRecord);
            }
            return false;
            }
}
/// <summary>
/// Runtime and OS strings that dumpAll writes as a one-line JSON object to
/// provenance/environment.json, not through writeStream. Ordering is by runtime, then os.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class EnvironmentRecord : IEquatable<EnvironmentRecord>, IStructuralEquatable, IComparable<EnvironmentRecord>, IComparable, IStructuralComparable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string runtime;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string os;

/// <summary>
/// Written first as runtime, ahead of os, as fixed by JsonPropertyOrder.
/// </summary>
[JsonPropertyName("runtime")]
[JsonPropertyOrder(0)]
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string Runtime
{
[DebuggerNonUserCode]
    get{
return runtime;
}
}

[JsonPropertyName("os")]
[JsonPropertyOrder(1)]
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string Os
{
[DebuggerNonUserCode]
    get{
return os;
}
}

            /// <summary>
            /// Trimming support as on the other records. Both arguments are stored as given, and
            /// nulls serialize as JSON null.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EnvironmentRecord))]
            public EnvironmentRecord(string runtime, string os)
            {
            this.runtime = runtime;
            this.os = os;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EnvironmentRecord, string>>(new PrintfFormat<FSharpFunc<EnvironmentRecord, string>, Unit, string, string, EnvironmentRecord>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders by runtime, then os, both with CompareOrdinal, and returns 1 when the
            /// argument is null.
            /// </summary>
            public int CompareTo(EnvironmentRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            int num;
            num = string.CompareOrdinal(runtime, obj.runtime);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            return string.CompareOrdinal(os, obj.os);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            public int CompareTo(object obj)
            {
            return this.CompareTo((EnvironmentRecord)obj);
            }
            
            /// <summary>
            /// Casts, then compares exactly as the typed overload does. The comparer argument is
            /// ignored.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            EnvironmentRecord environmentRecord = (EnvironmentRecord)obj;
            if (this != null) {
            if (environmentRecord != null) {
            int num = string.CompareOrdinal(runtime, environmentRecord.runtime);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            return string.CompareOrdinal(os, environmentRecord.os);
            }
            return 1;
            }
            if (environmentRecord != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Hashes os first, then runtime. As a worked case with both null: the first step gives
            /// num = -1640531527, and the second gives num = -1640531527 + 0 + (num &lt;&lt; 6) +
            /// (num &gt;&gt; 2), wrapping in int arithmetic.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            int num = 0;
            int num2 = -1640531527;
            string text = os;
            int num3;
            if (text == null) {
            num3 = 0;
            } else {
            num3 = text.GetHashCode();
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = runtime;
            int num5;
            if (text == null) {
            num5 = 0;
            } else {
            num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            return num;
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Two records are equal only when runtime and os are both ordinal-equal, with null
            /// matching only null.
            /// </summary>
            public bool Equals(EnvironmentRecord obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(runtime, obj.runtime)) {
            return string.Equals(os, obj.os);
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
            EnvironmentRecord environmentRecord = this;
            EnvironmentRecord environmentRecord2 = obj as EnvironmentRecord;
            if (environmentRecord2 != null) {
            return environmentRecord.Equals(environmentRecord2, comp);
            }
            return false;
            }
            
            public bool Equals(EnvironmentRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(runtime, obj.runtime)) {
            return string.Equals(os, obj.os);
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            EnvironmentRecord environmentRecord = obj as EnvironmentRecord;
            if (environmentRecord != null) {
            return this.Equals(environmentRecord);
            }
            return false;
            }
}
/// <summary>
/// The single row of the provenance/workspace stream: the source reference kind, rootRelHash, which
/// dumpAll derives from the workspace root basename, and the module and compilation-unit counts
/// copied from the inputs.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecord : IEquatable<WorkspaceRecord>, IStructuralEquatable, IComparable<WorkspaceRecord>, IComparable, IStructuralComparable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string sourceRefKind;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string rootRelHash;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int moduleCount;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int compilationUnitCount;

[JsonPropertyName("sourceRefKind")]
[JsonPropertyOrder(0)]
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string SourceRefKind
{
[DebuggerNonUserCode]
    get{
return sourceRefKind;
}
}

/// <summary>
/// Holds whatever dumpAll computed. This is the empty string when the basename was null or empty.
/// </summary>
[JsonPropertyName("rootRelHash")]
[JsonPropertyOrder(1)]
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string RootRelHash
{
[DebuggerNonUserCode]
    get{
return rootRelHash;
}
}

/// <summary>
/// Plain ints, copied without checks, so negative values pass through unchanged.
/// </summary>
[JsonPropertyName("moduleCount")]
[JsonPropertyOrder(2)]
[CompilationMapping(SourceConstructFlags.Field, 2)]
public int ModuleCount
{
[DebuggerNonUserCode]
    get{
return moduleCount;
}
}

[JsonPropertyName("compilationUnitCount")]
[JsonPropertyOrder(3)]
[CompilationMapping(SourceConstructFlags.Field, 3)]
public int CompilationUnitCount
{
[DebuggerNonUserCode]
    get{
return compilationUnitCount;
}
}

            /// <summary>
            /// Stores the two strings and two counts unchanged, keeping all members alive under
            /// trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceRecord))]
            public WorkspaceRecord(string sourceRefKind, string rootRelHash, int moduleCount, int compilationUnitCount)
            {
            this.sourceRefKind = sourceRefKind;
            this.rootRelHash = rootRelHash;
            this.moduleCount = moduleCount;
            this.compilationUnitCount = compilationUnitCount;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceRecord, string>>(new PrintfFormat<FSharpFunc<WorkspaceRecord, string>, Unit, string, string, WorkspaceRecord>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Compares sourceRefKind and rootRelHash ordinally, then moduleCount and
            /// compilationUnitCount numerically, and returns at the first difference.
            /// </summary>
            public int CompareTo(WorkspaceRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            int num;
            num = string.CompareOrdinal(sourceRefKind, obj.sourceRefKind);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(rootRelHash, obj.rootRelHash);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            int num3;
            int num4 = moduleCount;
            int num5 = obj.moduleCount;
            // Computes a three-way sign without subtraction. For 3 against 7 it gives 0 - 1 = -1,
            // for 7 against 3 it gives 1 - 0 = 1, and equal values give 0. Unlike moduleCount -
            // obj.moduleCount, it cannot overflow, for example for int.MinValue against 1.
            num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
            if (num3 < 0) {
            return num3;
            }
            if (num3 > 0) {
            return num3;
            }
            num4 = compilationUnitCount;
            num5 = obj.compilationUnitCount;
            return ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            public int CompareTo(object obj)
            {
            return this.CompareTo((WorkspaceRecord)obj);
            }
            
            /// <summary>
            /// Same order as the typed overload, and comp is unused. A wrong-typed argument fails
            /// at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            WorkspaceRecord workspaceRecord = (WorkspaceRecord)obj;
            if (this != null) {
            if (workspaceRecord != null) {
            int num = string.CompareOrdinal(sourceRefKind, workspaceRecord.sourceRefKind);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(rootRelHash, workspaceRecord.rootRelHash);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            int num3;
            int num4 = moduleCount;
            int num5 = workspaceRecord.moduleCount;
            num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
            if (num3 < 0) {
            return num3;
            }
            if (num3 > 0) {
            return num3;
            }
            num4 = compilationUnitCount;
            num5 = workspaceRecord.compilationUnitCount;
            return ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
            }
            return 1;
            }
            if (workspaceRecord != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// The counts are added directly as their own hash: compilationUnitCount enters first,
            /// then moduleCount, then rootRelHash and sourceRefKind, each null string counting as
            /// 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            int num = 0;
            num = -1640531527 + (compilationUnitCount + ((num << 6) + (num >> 2)));
            num = -1640531527 + (moduleCount + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string text = rootRelHash;
            int num3;
            if (text == null) {
            num3 = 0;
            } else {
            num3 = text.GetHashCode();
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = sourceRefKind;
            int num5;
            if (text == null) {
            num5 = 0;
            } else {
            num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            return num;
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Compares the two strings ordinally and the two counts with ==. comp has no effect.
            /// </summary>
            public bool Equals(WorkspaceRecord obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(sourceRefKind, obj.sourceRefKind)) {
            if (string.Equals(rootRelHash, obj.rootRelHash)) {
            if (moduleCount == obj.moduleCount) {
            return compilationUnitCount == obj.compilationUnitCount;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
            WorkspaceRecord workspaceRecord = this;
            WorkspaceRecord workspaceRecord2 = obj as WorkspaceRecord;
            if (workspaceRecord2 != null) {
            return workspaceRecord.Equals(workspaceRecord2, comp);
            }
            return false;
            }
            
            public bool Equals(WorkspaceRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(sourceRefKind, obj.sourceRefKind)) {
            if (string.Equals(rootRelHash, obj.rootRelHash)) {
            if (moduleCount == obj.moduleCount) {
            return compilationUnitCount == obj.compilationUnitCount;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            WorkspaceRecord workspaceRecord = obj as WorkspaceRecord;
            if (workspaceRecord != null) {
            return this.Equals(workspaceRecord);
            }
            return false;
            }
}
/// <summary>
/// One row of provenance/alSettings: the relative path of the source file, the setting name and its
/// value. dumpAll keys each row by path and name, but ordering, equality and hashing here also
/// include value.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlSettingRecord : IEquatable<AlSettingRecord>, IStructuralEquatable, IComparable<AlSettingRecord>, IComparable, IStructuralComparable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string sourceRelPath;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string settingName;
/// <summary>
/// The @ prefix lets the field be spelled value. JsonPropertyName below writes it as "value".
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string @value;

[JsonPropertyName("sourceRelPath")]
[JsonPropertyOrder(0)]
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string SourceRelPath
{
[DebuggerNonUserCode]
    get{
return sourceRelPath;
}
}

[JsonPropertyName("settingName")]
[JsonPropertyOrder(1)]
[CompilationMapping(SourceConstructFlags.Field, 1)]
public string SettingName
{
[DebuggerNonUserCode]
    get{
return settingName;
}
}

[JsonPropertyName("value")]
[JsonPropertyOrder(2)]
[CompilationMapping(SourceConstructFlags.Field, 2)]
public string Value
{
[DebuggerNonUserCode]
    get{
return @value;
}
}

            /// <summary>
            /// Stores the three strings as given, so null is allowed for any of them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AlSettingRecord))]
            public AlSettingRecord(string sourceRelPath, string settingName, string value)
            {
            this.sourceRelPath = sourceRelPath;
            this.settingName = settingName;
            this.@value = value;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AlSettingRecord, string>>(new PrintfFormat<FSharpFunc<AlSettingRecord, string>, Unit, string, string, AlSettingRecord>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Compares sourceRelPath, then settingName, then value, all ordinally. This goes one
            /// field further than AlSettingComparer, which dumpAll uses for sorting and which stops
            /// at settingName.
            /// </summary>
            public int CompareTo(AlSettingRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            int num;
            num = string.CompareOrdinal(sourceRelPath, obj.sourceRelPath);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(settingName, obj.settingName);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            return string.CompareOrdinal(@value, obj.@value);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            public int CompareTo(object obj)
            {
            return this.CompareTo((AlSettingRecord)obj);
            }
            
            /// <summary>
            /// Follows the same path, name, value order, with comp unused and the cast throwing for
            /// the wrong type.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            AlSettingRecord alSettingRecord = (AlSettingRecord)obj;
            if (this != null) {
            if (alSettingRecord != null) {
            int num = string.CompareOrdinal(sourceRelPath, alSettingRecord.sourceRelPath);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = string.CompareOrdinal(settingName, alSettingRecord.settingName);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            return string.CompareOrdinal(@value, alSettingRecord.@value);
            }
            return 1;
            }
            if (alSettingRecord != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Mixes value, then settingName, then sourceRelPath, with nulls counting as 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            int num = 0;
            int num2 = -1640531527;
            string text = @value;
            int num3;
            if (text == null) {
            num3 = 0;
            } else {
            num3 = text.GetHashCode();
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = settingName;
            int num5;
            if (text == null) {
            num5 = 0;
            } else {
            num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = sourceRelPath;
            int num7;
            if (text == null) {
            num7 = 0;
            } else {
            num7 = text.GetHashCode();
            }
            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            return num;
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Equal only when all three strings match ordinally.
            /// </summary>
            public bool Equals(AlSettingRecord obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(sourceRelPath, obj.sourceRelPath)) {
            if (string.Equals(settingName, obj.settingName)) {
            return string.Equals(@value, obj.@value);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
            AlSettingRecord alSettingRecord = this;
            AlSettingRecord alSettingRecord2 = obj as AlSettingRecord;
            if (alSettingRecord2 != null) {
            return alSettingRecord.Equals(alSettingRecord2, comp);
            }
            return false;
            }
            
            public bool Equals(AlSettingRecord obj)
            {
            if (this != null) {
            if (obj != null) {
            if (string.Equals(sourceRelPath, obj.sourceRelPath)) {
            if (string.Equals(settingName, obj.settingName)) {
            return string.Equals(@value, obj.@value);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            AlSettingRecord alSettingRecord = obj as AlSettingRecord;
            if (alSettingRecord != null) {
            return this.Equals(alSettingRecord);
            }
            return false;
            }
}
/// <summary>
/// Everything dumpAll reads, in one object: the input file and setting arrays plus scalar tooling,
/// workspace and environment values. It has no JSON attributes, and dumpAll builds the per-stream
/// records from it. The constructor keeps the array references, so changes the caller makes to
/// those arrays later show up in what dumpAll writes and in Equals and GetHashCode.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProvenanceInputs : IEquatable<ProvenanceInputs>, IStructuralEquatable, IComparable<ProvenanceInputs>, IComparable, IStructuralComparable
{
/// <summary>
/// Must be non-null with no null elements by the time dumpAll runs. The sort throws on a null
/// array, and the path comparer reads relPath from every element.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal InputRecord[] files;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal AlSettingRecord[] alSettings;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string prismVersion;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string prismCommit;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string dumpScopeText;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string workspaceSourceRefKind;
/// <summary>
/// The raw basename. dumpAll never writes it; it writes only Hashing.sha256HexBytes of its UTF-8
/// bytes, or an empty string when the basename is null or empty.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string workspaceRootBasename;
/// <summary>
/// Copied unchanged into WorkspaceRecord together with compilationUnitCount.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int moduleCount;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal int compilationUnitCount;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string runtime;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal string os;

[CompilationMapping(SourceConstructFlags.Field, 0)]
public InputRecord[] Files
{
[DebuggerNonUserCode]
    get{
return files;
}
}

[CompilationMapping(SourceConstructFlags.Field, 1)]
public AlSettingRecord[] AlSettings
{
[DebuggerNonUserCode]
    get{
return alSettings;
}
}

[CompilationMapping(SourceConstructFlags.Field, 2)]
public string PrismVersion
{
[DebuggerNonUserCode]
    get{
return prismVersion;
}
}

[CompilationMapping(SourceConstructFlags.Field, 3)]
public string PrismCommit
{
[DebuggerNonUserCode]
    get{
return prismCommit;
}
}

[CompilationMapping(SourceConstructFlags.Field, 4)]
public string DumpScopeText
{
[DebuggerNonUserCode]
    get{
return dumpScopeText;
}
}

[CompilationMapping(SourceConstructFlags.Field, 5)]
public string WorkspaceSourceRefKind
{
[DebuggerNonUserCode]
    get{
return workspaceSourceRefKind;
}
}

[CompilationMapping(SourceConstructFlags.Field, 6)]
public string WorkspaceRootBasename
{
[DebuggerNonUserCode]
    get{
return workspaceRootBasename;
}
}

[CompilationMapping(SourceConstructFlags.Field, 7)]
public int ModuleCount
{
[DebuggerNonUserCode]
    get{
return moduleCount;
}
}

[CompilationMapping(SourceConstructFlags.Field, 8)]
public int CompilationUnitCount
{
[DebuggerNonUserCode]
    get{
return compilationUnitCount;
}
}

[CompilationMapping(SourceConstructFlags.Field, 9)]
public string Runtime
{
[DebuggerNonUserCode]
    get{
return runtime;
}
}

[CompilationMapping(SourceConstructFlags.Field, 10)]
public string Os
{
[DebuggerNonUserCode]
    get{
return os;
}
}

            /// <summary>
            /// Stores all eleven arguments unchecked; the arrays are neither copied nor validated.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProvenanceInputs))]
            public ProvenanceInputs(InputRecord[] files, AlSettingRecord[] alSettings, string prismVersion, string prismCommit, string dumpScopeText, string workspaceSourceRefKind, string workspaceRootBasename, int moduleCount, int compilationUnitCount, string runtime, string os)
            {
            this.files = files;
            this.alSettings = alSettings;
            this.prismVersion = prismVersion;
            this.prismCommit = prismCommit;
            this.dumpScopeText = dumpScopeText;
            this.workspaceSourceRefKind = workspaceSourceRefKind;
            this.workspaceRootBasename = workspaceRootBasename;
            this.moduleCount = moduleCount;
            this.compilationUnitCount = compilationUnitCount;
            this.runtime = runtime;
            this.os = os;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProvenanceInputs, string>>(new PrintfFormat<FSharpFunc<ProvenanceInputs, string>, Unit, string, string, ProvenanceInputs>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Compares files, then alSettings, with FSharp.Core generic comparison, which reaches
            /// the element records' own comparison methods. The scalars then go to
            /// CompareProvenanceInputsFull. The overall order is files, alSettings, prismVersion,
            /// prismCommit, dumpScopeText, workspaceSourceRefKind, workspaceRootBasename,
            /// moduleCount, compilationUnitCount, runtime and os.
            /// </summary>
            public int CompareTo(ProvenanceInputs obj)
            {
            if (this != null) {
            if (obj != null) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<InputRecord[]>(LanguagePrimitives.GenericComparer, files, obj.files);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<AlSettingRecord[]>(LanguagePrimitives.GenericComparer, alSettings, obj.alSettings);
            if (num2 < 0) {
            return num2;
            }
            if (num2 > 0) {
            return num2;
            }
            return ProvenanceStreams.CompareProvenanceInputsFull(this, obj, null);
            }
            return 1;
            }
            if (obj != null) {
            return -1;
            }
            return 0;
            }
            
            public int CompareTo(object obj)
            {
            return this.CompareTo((ProvenanceInputs)obj);
            }
            
            /// <summary>
            /// Passes comp into the array comparisons. When alSettings compares equal or greater,
            /// the result goes to CompareProvenanceInputsAfterCount, which returns a positive value
            /// at once and otherwise continues with the scalars. The field order therefore matches
            /// the typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
            ProvenanceInputs provenanceInputs = (ProvenanceInputs)obj;
            if (this != null) {
            if (provenanceInputs != null) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<InputRecord[]>(comp, files, provenanceInputs.files);
            if (num < 0) {
            return num;
            }
            if (num > 0) {
            return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<AlSettingRecord[]>(comp, alSettings, provenanceInputs.alSettings);
            if (num2 < 0) {
            return num2;
            }
            return ProvenanceStreams.CompareProvenanceInputsAfterCount(this, provenanceInputs, num2, null);
            }
            return 1;
            }
            if (provenanceInputs != null) {
            return -1;
            }
            return 0;
            }
            
            /// <summary>
            /// Passes comp on, so array elements are hashed through the same comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            return ProvenanceStreams.HashProvenanceInputs(comp, this, null);
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Checks files and alSettings element by element with the supplied comparer, then
            /// hands the nine scalars to EqualProvenanceInputsScalars.
            /// </summary>
            public bool Equals(ProvenanceInputs obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<InputRecord[]>(comp, files, obj.files)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<AlSettingRecord[]>(comp, alSettings, obj.alSettings)) {
            return ProvenanceStreams.EqualProvenanceInputsScalars(this, obj, null);
            }
            return false;
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
            ProvenanceInputs provenanceInputs = this;
            ProvenanceInputs provenanceInputs2 = obj as ProvenanceInputs;
            if (provenanceInputs2 != null) {
            return provenanceInputs.Equals(provenanceInputs2, comp);
            }
            return false;
            }
            
            /// <summary>
            /// Checks files with FSharp.Core's element-wise array equality.
            /// EqualProvenanceInputsFull then checks alSettings the same way and compares the
            /// scalars.
            /// </summary>
            public bool Equals(ProvenanceInputs obj)
            {
            if (this != null) {
            if (obj != null) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<InputRecord[]>(files, obj.files)) {
            return ProvenanceStreams.EqualProvenanceInputsFull(this, obj, null);
            }
            return false;
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            ProvenanceInputs provenanceInputs = obj as ProvenanceInputs;
            if (provenanceInputs != null) {
            return this.Equals(provenanceInputs);
            }
            return false;
            }
}
/// <summary>
/// Returned by dumpAll. It maps each stream written through writeStream to its row count and to the
/// string writeStream returned. It supports equality and hashing only, not ordering.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProvenanceDumpResult : IEquatable<ProvenanceDumpResult>, IStructuralEquatable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal IReadOnlyDictionary<string, ValueTuple<int, string>> streams;

/// <summary>
/// Keys are stream names such as "provenance/inputs". The tuple's int is the row count and its
/// string is the value writeStream returned.
/// </summary>
[CompilationMapping(SourceConstructFlags.Field, 0)]
public IReadOnlyDictionary<string, ValueTuple<int, string>> Streams
{
[DebuggerNonUserCode]
    get{
return streams;
}
}

            /// <summary>
            /// Stores the dictionary reference as given, without copying it.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProvenanceDumpResult))]
            public ProvenanceDumpResult(IReadOnlyDictionary<string, ValueTuple<int, string>> streams)
            {
            this.streams = streams;
            }
            
            public override string ToString()
            {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProvenanceDumpResult, string>>(new PrintfFormat<FSharpFunc<ProvenanceDumpResult, string>, Unit, string, string, ProvenanceDumpResult>("%+A")).Invoke(this);
            }
            
            public int GetHashCode(IEqualityComparer comp)
            {
            if (this != null) {
            int num = 0;
            // FSharp.Core generic hashing falls back to the object's own GetHashCode for types
            // that are not structurally hashable. The Dictionary that dumpAll builds does not
            // override it, so the hash follows object identity, not content.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, streams) + ((num << 6) + (num >> 2)));
            return num;
            }
            return 0;
            }
            
            public sealed override int GetHashCode()
            {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            public bool Equals(ProvenanceDumpResult obj, IEqualityComparer comp)
            {
            if (this != null) {
            if (obj != null) {
            // For the same reason, this comes down to the dictionary's own Equals, which for a
            // Dictionary is reference identity. Two results with identical entries in separate
            // dictionaries compare unequal.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, streams, obj.streams);
            }
            return false;
            }
            return !(obj != null);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
            ProvenanceDumpResult provenanceDumpResult = obj as ProvenanceDumpResult;
            if (provenanceDumpResult != null) {
            return this.Equals(provenanceDumpResult, comp);
            }
            return false;
            }
            
            public bool Equals(ProvenanceDumpResult obj)
            {
            if (this != null) {
            if (obj != null) {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(streams, obj.streams);
            }
            return false;
            }
            return !(obj != null);
            }
            
            public sealed override bool Equals(object obj)
            {
            ProvenanceDumpResult provenanceDumpResult = obj as ProvenanceDumpResult;
            if (provenanceDumpResult != null) {
            return this.Equals(provenanceDumpResult);
            }
            return false;
            }
}
/// <summary>
/// Two-argument comparison that dumpAll passes to ArrayModule.SortWith. It orders input records by
/// relPath alone, ordinally. Because it derives from OptimizedClosures.FSharpFunc, both arguments
/// can be applied in one call. It holds no state, so one shared Instance is enough.
/// </summary>
[Serializable]
internal sealed class InputRecordPathComparer : OptimizedClosures.FSharpFunc<InputRecord, InputRecord, int>
{
internal static readonly InputRecordPathComparer Instance = new InputRecordPathComparer();
[DebuggerNonUserCode]
internal InputRecordPathComparer()
{
}

public override int Invoke(InputRecord a, InputRecord b)
    {
    // Reads relPath from both arguments without a null check, so a null element in the array
    // throws NullReferenceException during the sort.
    return string.CompareOrdinal(a.relPath, b.relPath);
    }
}
/// <summary>
/// Wraps a function from int to string and forwards Invoke to it unchanged. IntToIntStringClosure
/// returns one of these as the second stage of the curried formatter.
/// </summary>
[Serializable]
internal sealed class IntToStringClosure : FSharpFunc<int, string>
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<int, string> Inner;
[DebuggerNonUserCode]
internal IntToStringClosure(FSharpFunc<int, string> inner)
{
      this.Inner = inner;
}

public override string Invoke(int arg20)
        {
        return this.Inner.Invoke(arg20);
        }
}
/// <summary>
/// Curried adapter over the two-int formatter. Invoke applies the first int and wraps the resulting
/// function. FSharpFunc.InvokeFast therefore calls Invoke with the first argument, then invokes the
/// returned closure with the second.
/// </summary>
[Serializable]
internal sealed class IntToIntStringClosure : FSharpFunc<int, FSharpFunc<int, string>>
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<int, FSharpFunc<int, string>> Inner;
[DebuggerNonUserCode]
internal IntToIntStringClosure(FSharpFunc<int, FSharpFunc<int, string>> inner)
{
      this.Inner = inner;
}

public override FSharpFunc<int, string> Invoke(int arg10)
    {
    FSharpFunc<int, string> arg20 = this.Inner.Invoke(arg10);
    return new IntToStringClosure(arg20);
    }
}
/// <summary>
/// Sort order for settings: sourceRelPath, then settingName, both ordinal. value is not compared,
/// so two rows with the same path and name tie, and the sort alone decides their relative order.
/// </summary>
[Serializable]
internal sealed class AlSettingComparer : OptimizedClosures.FSharpFunc<AlSettingRecord, AlSettingRecord, int>
{
internal static readonly AlSettingComparer Instance = new AlSettingComparer();
[DebuggerNonUserCode]
internal AlSettingComparer()
{
}

public override int Invoke(AlSettingRecord x, AlSettingRecord y)
        {
        // A non-zero path result decides immediately. The name is compared only when the paths are
        // ordinal-equal.
        int num = string.CompareOrdinal(x.sourceRelPath, y.sourceRelPath);
        if (num != 0) {
        return num;
        }
        return string.CompareOrdinal(x.settingName, y.settingName);
        }
}
        /// <summary>
        /// The public literal 1. Because it is a const, callers copy its value when they compile,
        /// so they need rebuilding to see a different value.
        /// </summary>
        [LiteralAttribute]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const int ProvenanceSchema = 1;
        
        /// <summary>
        /// Writes the provenance outputs for one dump under ctx.dumpRoot. The steps run in a fixed
        /// order: inputs, tooling, workspace, alSettings, then environment.json. An exception at
        /// any step stops the rest and leaves earlier outputs on disk. inputs.files and
        /// inputs.alSettings must be non-null with no null elements. SortWith returns sorted
        /// copies, so the caller's arrays keep their order.
        /// </summary>
        [CompilationArgumentCounts(new [] { 1, 1 })]
        public static ProvenanceDumpResult dumpAll(WorkspaceContext ctx, ProvenanceInputs inputs)
        {
        Tuple<InputRecord, string[]>[] inputRows = null;
        // Sorting by relPath ordinally gives the same row order for the same set of paths on any
        // machine or culture.
        InputRecord[] sortedFiles = ArrayModule.SortWith<InputRecord>(InputRecordPathComparer.Instance, inputs.files);
        if (sortedFiles == null) {
        throw new ArgumentNullException("array");
        }
        Tuple<InputRecord, string[]>[] result;
        int num = sortedFiles.Length;
        Tuple<InputRecord, string[]>[] array;
        // An empty file list uses the shared empty array. The loop then runs zero times and
        // writeStream receives no rows.
        if (num == 0) {
        array = Array.Empty<Tuple<InputRecord, string[]>>();
        } else {
        array = new Tuple<InputRecord, string[]>[num];
        }
        result = array;
        num = 0;
        InputRecord inputRecord;
        for (; num < result.Length; num = num + 1) {
        Tuple<InputRecord, string[]>[] array2 = result;
        int num2 = num;
        inputRecord = sortedFiles[num];
        // Each row pairs the record with its key values. Here the key is a one-element array
        // holding relPath, matching the single key column name passed to writeStream.
        array2[num2] = new Tuple<InputRecord, string[]>(inputRecord, new string[] { inputRecord.relPath });
        }
        inputRows = result;
        // writeStream receives the dump root, the relative stream name, the key column names and
        // the rows. The string it returns is kept and later stored in the result beside the row
        // count.
        string text = ProvenanceStreams.writeStream<InputRecord>(ctx.dumpRoot, "provenance/inputs", new string[] { "relPath" }, inputRows);
        string prismVersion = inputs.prismVersion;
        string prismCommit = inputs.prismCommit;
        string dumpScopeText = inputs.dumpScopeText;
        ToolingRecord toolingRecord;
        // Builds a curried formatter for "manifest=%d;provenance=%d". Applied to 1 and 1 below, it
        // yields "manifest=1;provenance=1", which becomes the tooling record's schemaVersions.
        FSharpFunc<int, FSharpFunc<int, string>> formatSchemaVersions = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, string>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, string>>, Unit, string, string, Tuple<int, int>>("manifest=%d;provenance=%d"));
        toolingRecord = new ToolingRecord(prismVersion, prismCommit, dumpScopeText, FSharpFunc<int, int>.InvokeFast<string>(new IntToIntStringClosure(formatSchemaVersions), 1, 1));
        // The tooling stream has exactly one row, passed as a one-element F# list, with no key
        // column names and an empty key array.
        string text2 = ProvenanceStreams.writeStream<ToolingRecord>(ctx.dumpRoot, "provenance/tooling", Array.Empty<string>(), FSharpList<Tuple<ToolingRecord, string[]>>.Cons(new Tuple<ToolingRecord, string[]>(toolingRecord, Array.Empty<string>()), FSharpList<Tuple<ToolingRecord, string[]>>.Empty));
        WorkspaceRecord workspaceRecord;
        string text3;
        // rootRelHash is the empty string for a null or empty basename. Otherwise it is
        // Hashing.sha256HexBytes over the basename's UTF-8 bytes, so the basename text itself
        // never reaches this record. The counts and the source-ref kind are copied as given.
        workspaceRecord = new WorkspaceRecord(inputs.workspaceSourceRefKind, string.IsNullOrEmpty(inputs.workspaceRootBasename) ? "" : Hashing.sha256HexBytes(new ReadOnlySpan<byte>(Encoding.UTF8.GetBytes(inputs.workspaceRootBasename))), inputs.moduleCount, inputs.compilationUnitCount);
        text3 = ProvenanceStreams.writeStream<WorkspaceRecord>(ctx.dumpRoot, "provenance/workspace", Array.Empty<string>(), FSharpList<Tuple<WorkspaceRecord, string[]>>.Cons(new Tuple<WorkspaceRecord, string[]>(workspaceRecord, Array.Empty<string>()), FSharpList<Tuple<WorkspaceRecord, string[]>>.Empty));
        Tuple<AlSettingRecord, string[]>[] settingRows = null;
        // Settings are sorted by path, then name; rows with the same path and name keep an order
        // the sort decides.
        AlSettingRecord[] sortedSettings = ArrayModule.SortWith<AlSettingRecord>(AlSettingComparer.Instance, inputs.alSettings);
        if (sortedSettings == null) {
        throw new ArgumentNullException("array");
        }
        // num is reused here as the settings length and then as the loop index. The empty case
        // again uses the shared empty array.
        num = sortedSettings.Length;
        Tuple<AlSettingRecord, string[]>[] array3;
        if (num == 0) {
        array3 = Array.Empty<Tuple<AlSettingRecord, string[]>>();
        } else {
        array3 = new Tuple<AlSettingRecord, string[]>[num];
        }
        Tuple<AlSettingRecord, string[]>[] result2 = array3;
        num = 0;
        AlSettingRecord alSettingRecord;
        for (; num < result2.Length; num = num + 1) {
        Tuple<AlSettingRecord, string[]>[] array4 = result2;
        int num2 = num;
        alSettingRecord = sortedSettings[num];
        // Each key array holds sourceRelPath and settingName, in the same order as the two key
        // column names passed to writeStream.
        array4[num2] = new Tuple<AlSettingRecord, string[]>(alSettingRecord, new string[] { alSettingRecord.sourceRelPath, alSettingRecord.settingName });
        }
        settingRows = result2;
        string text5 = ProvenanceStreams.writeStream<AlSettingRecord>(ctx.dumpRoot, "provenance/alSettings", new string[] { "sourceRelPath", "settingName" }, settingRows);
        // The environment record bypasses writeStream and is written as a single JSON file.
        // ensureParentDirectory is called on the path first, because File.WriteAllText fails when
        // the directory is missing.
        string text4 = Path.Combine(ctx.dumpRoot, "provenance/environment.json");
        OutputLayout.ensureParentDirectory(text4);
        EnvironmentRecord value = new EnvironmentRecord(inputs.runtime, inputs.os);
        JsonSerializerOptions options;
        string json;
        JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
        // Produces compact one-line JSON. Properties come out as runtime, then os, under their
        // JsonPropertyName names, using the default System.Text.Json encoder's escaping.
        jsonSerializerOptions.WriteIndented = false;
        options = jsonSerializerOptions;
        json = JsonSerializer.Serialize<EnvironmentRecord>(value, options);
        // Appends one newline and overwrites any existing file. File.WriteAllText writes UTF-8
        // without a byte-order mark.
        File.WriteAllText(text4, string.Concat(json, "\n"));
        // Uses ordinal keys, with one entry per writeStream call; environment.json gets no entry.
        // The inputs and alSettings counts are the lengths of the original arrays, which equal
        // those of the sorted copies. Tooling and workspace are counted as 1 each.
        Dictionary<string, ValueTuple<int, string>> dictionary = new Dictionary<string, ValueTuple<int, string>>(StringComparer.Ordinal);
        dictionary.Add("provenance/inputs", new ValueTuple<int, string>(inputs.files.Length, text));
        dictionary.Add("provenance/tooling", new ValueTuple<int, string>(1, text2));
        dictionary.Add("provenance/workspace", new ValueTuple<int, string>(1, text3));
        dictionary.Add("provenance/alSettings", new ValueTuple<int, string>(inputs.alSettings.Length, text5));
        return new ProvenanceDumpResult(dictionary);
        }
        /// <summary>
        /// Tie-break after relPath: kind, then sizeBytes as a number, then fileSha256,
        /// logicalSha256 and logicalSource ordinally. Comparing sizes numerically puts 900 before
        /// 1000, although the text "900" would sort after "1000". The Unit parameter carries
        /// nothing, and callers pass null.
        /// </summary>
        internal static int CompareInputRecordsFull(InputRecord _this, InputRecord obj, Unit unitVar)
        {
        int num;
        num = string.CompareOrdinal(_this.kind, obj.kind);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        int num2;
        long num3 = _this.sizeBytes;
        long num4 = obj.sizeBytes;
        // Gives the sign of the long comparison without subtraction, so values at the ends of the
        // long range cannot overflow the result.
        num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num2 < 0) {
        return num2;
        }
        if (num2 > 0) {
        return num2;
        }
        int num5 = string.CompareOrdinal(_this.fileSha256, obj.fileSha256);
        if (num5 < 0) {
        return num5;
        }
        if (num5 > 0) {
        return num5;
        }
        int num6 = string.CompareOrdinal(_this.logicalSha256, obj.logicalSha256);
        if (num6 < 0) {
        return num6;
        }
        if (num6 > 0) {
        return num6;
        }
        return string.CompareOrdinal(_this.logicalSource, obj.logicalSource);
        }
        /// <summary>
        /// Same body and field order as CompareInputRecordsFull, used by the IStructuralComparable
        /// overload. The two must change together, or the two CompareTo overloads would disagree.
        /// </summary>
        internal static int CompareInputRecordFields(InputRecord _this, InputRecord objTemp, Unit unitVar)
        {
        int num = string.CompareOrdinal(_this.kind, objTemp.kind);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        int num2;
        long num3 = _this.sizeBytes;
        long num4 = objTemp.sizeBytes;
        num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num2 < 0) {
        return num2;
        }
        if (num2 > 0) {
        return num2;
        }
        int num5 = string.CompareOrdinal(_this.fileSha256, objTemp.fileSha256);
        if (num5 < 0) {
        return num5;
        }
        if (num5 > 0) {
        return num5;
        }
        int num6 = string.CompareOrdinal(_this.logicalSha256, objTemp.logicalSha256);
        if (num6 < 0) {
        return num6;
        }
        if (num6 > 0) {
        return num6;
        }
        return string.CompareOrdinal(_this.logicalSource, objTemp.logicalSource);
        }
        /// <summary>
        /// Mixes the six fields from logicalSource back to relPath with the same step as the record
        /// hashes, with nulls counting as 0. sizeBytes is folded to 32 bits by XOR of its low and
        /// high halves: for 4294967301, which is 2^32 + 5, the low half is 5 and the high half is
        /// 1, giving 4.
        /// </summary>
        internal static int HashInputRecord(InputRecord _this, Unit unitVar)
        {
        int num = 0;
        num = -1640531527 + (((object)_this.logicalSource != null) ? ((object)_this.logicalSource).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.logicalSha256 != null) ? ((object)_this.logicalSha256).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.fileSha256 != null) ? ((object)_this.fileSha256).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((int)_this.sizeBytes ^ (int)(_this.sizeBytes >> 32)) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (((object)_this.kind != null) ? ((object)_this.kind).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.relPath != null) ? ((object)_this.relPath).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        return num;
        }
        /// <summary>
        /// Called with the workspaceRootBasename result, which the caller has already shown is zero
        /// or positive. A positive value is returned as is. At zero it compares moduleCount and
        /// compilationUnitCount numerically, then runtime and os ordinally.
        /// </summary>
        internal static int CompareProvenanceInputsTail(ProvenanceInputs _this, ProvenanceInputs obj, int previous, Unit unitVar)
        {
        if (previous > 0) {
        return previous;
        }
        int num;
        int num2 = _this.moduleCount;
        int num3 = obj.moduleCount;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        num3 = _this.compilationUnitCount;
        num2 = obj.compilationUnitCount;
        int num4 = ((num3 > num2) ? 1 : 0) - ((num3 < num2) ? 1 : 0);
        if (num4 < 0) {
        return num4;
        }
        if (num4 > 0) {
        return num4;
        }
        num3 = string.CompareOrdinal(_this.runtime, obj.runtime);
        if (num3 < 0) {
        return num3;
        }
        if (num3 > 0) {
        return num3;
        }
        return string.CompareOrdinal(_this.os, obj.os);
        }
        /// <summary>
        /// Scalar part of the typed ProvenanceInputs comparison. It compares prismVersion,
        /// prismCommit, dumpScopeText, workspaceSourceRefKind and workspaceRootBasename ordinally
        /// and returns at the first negative result. From workspaceRootBasename on,
        /// CompareProvenanceInputsTail finishes the job.
        /// </summary>
        internal static int CompareProvenanceInputsFull(ProvenanceInputs _this, ProvenanceInputs obj, Unit unitVar)
        {
        int num;
        num = string.CompareOrdinal(_this.prismVersion, obj.prismVersion);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        int num2 = string.CompareOrdinal(_this.prismCommit, obj.prismCommit);
        if (num2 < 0) {
        return num2;
        }
        if (num2 > 0) {
        return num2;
        }
        int num3 = string.CompareOrdinal(_this.dumpScopeText, obj.dumpScopeText);
        if (num3 < 0) {
        return num3;
        }
        if (num3 > 0) {
        return num3;
        }
        int num4 = string.CompareOrdinal(_this.workspaceSourceRefKind, obj.workspaceSourceRefKind);
        if (num4 < 0) {
        return num4;
        }
        if (num4 > 0) {
        return num4;
        }
        int num5 = string.CompareOrdinal(_this.workspaceRootBasename, obj.workspaceRootBasename);
        if (num5 < 0) {
        return num5;
        }
        return ProvenanceStreams.CompareProvenanceInputsTail(_this, obj, num5, null);
        }
        /// <summary>
        /// Compares from workspaceRootBasename onward for the structural overload: the basename
        /// ordinally, the two counts numerically, then runtime and os. This is the same order as
        /// CompareProvenanceInputsTail, so both comparison paths agree.
        /// </summary>
        internal static int CompareProvenanceInputsSuffix(ProvenanceInputs _this, ProvenanceInputs objTemp, Unit unitVar)
        {
        int num = string.CompareOrdinal(_this.workspaceRootBasename, objTemp.workspaceRootBasename);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        int num2;
        int num3 = _this.moduleCount;
        int num4 = objTemp.moduleCount;
        num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num2 < 0) {
        return num2;
        }
        if (num2 > 0) {
        return num2;
        }
        num4 = _this.compilationUnitCount;
        num3 = objTemp.compilationUnitCount;
        int num5 = ((num4 > num3) ? 1 : 0) - ((num4 < num3) ? 1 : 0);
        if (num5 < 0) {
        return num5;
        }
        if (num5 > 0) {
        return num5;
        }
        num4 = string.CompareOrdinal(_this.runtime, objTemp.runtime);
        if (num4 < 0) {
        return num4;
        }
        if (num4 > 0) {
        return num4;
        }
        return string.CompareOrdinal(_this.os, objTemp.os);
        }
        /// <summary>
        /// Receives the alSettings comparison result, which the caller has shown is not negative. A
        /// positive value decides. At zero it compares prismVersion through workspaceSourceRefKind,
        /// then defers to CompareProvenanceInputsSuffix.
        /// </summary>
        internal static int CompareProvenanceInputsAfterCount(ProvenanceInputs _this, ProvenanceInputs objTemp, int previous, Unit unitVar)
        {
        if (previous > 0) {
        return previous;
        }
        int num = string.CompareOrdinal(_this.prismVersion, objTemp.prismVersion);
        if (num < 0) {
        return num;
        }
        if (num > 0) {
        return num;
        }
        int num2 = string.CompareOrdinal(_this.prismCommit, objTemp.prismCommit);
        if (num2 < 0) {
        return num2;
        }
        if (num2 > 0) {
        return num2;
        }
        int num3 = string.CompareOrdinal(_this.dumpScopeText, objTemp.dumpScopeText);
        if (num3 < 0) {
        return num3;
        }
        if (num3 > 0) {
        return num3;
        }
        int num4 = string.CompareOrdinal(_this.workspaceSourceRefKind, objTemp.workspaceSourceRefKind);
        if (num4 < 0) {
        return num4;
        }
        if (num4 > 0) {
        return num4;
        }
        return ProvenanceStreams.CompareProvenanceInputsSuffix(_this, objTemp, null);
        }
        /// <summary>
        /// Mixes the scalars from os back to prismVersion, then alSettings, and files last. The
        /// given comparer is used for both arrays, so element hashes come from the records' own
        /// structural GetHashCode. Null strings count as 0 and the counts enter as their raw
        /// values.
        /// </summary>
        internal static int HashProvenanceInputs(IEqualityComparer comp, ProvenanceInputs _this, Unit unitVar)
        {
        int num = 0;
        num = -1640531527 + (((object)_this.os != null) ? ((object)_this.os).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.runtime != null) ? ((object)_this.runtime).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (_this.compilationUnitCount + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_this.moduleCount + ((num << 6) + (num >> 2)));
        num = -1640531527 + (((object)_this.workspaceRootBasename != null) ? ((object)_this.workspaceRootBasename).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.workspaceSourceRefKind != null) ? ((object)_this.workspaceSourceRefKind).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.dumpScopeText != null) ? ((object)_this.dumpScopeText).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.prismCommit != null) ? ((object)_this.prismCommit).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (((object)_this.prismVersion != null) ? ((object)_this.prismVersion).GetHashCode() : 0) + ((num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<AlSettingRecord[]>(comp, _this.alSettings) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<InputRecord[]>(comp, _this.files) + ((num << 6) + (num >> 2)));
        return num;
        }
        /// <summary>
        /// Used by the structural Equals once both arrays match. It checks the nine scalars in
        /// declaration order, strings ordinally and counts with ==.
        /// </summary>
        internal static bool EqualProvenanceInputsScalars(ProvenanceInputs _this, ProvenanceInputs obj, Unit unitVar)
        {
        if (string.Equals(_this.prismVersion, obj.prismVersion)) {
        if (string.Equals(_this.prismCommit, obj.prismCommit)) {
        if (string.Equals(_this.dumpScopeText, obj.dumpScopeText)) {
        if (string.Equals(_this.workspaceSourceRefKind, obj.workspaceSourceRefKind)) {
        if (string.Equals(_this.workspaceRootBasename, obj.workspaceRootBasename)) {
        if (_this.moduleCount == obj.moduleCount) {
        if (_this.compilationUnitCount == obj.compilationUnitCount) {
        if (string.Equals(_this.runtime, obj.runtime)) {
        return string.Equals(_this.os, obj.os);
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        /// <summary>
        /// Used by the typed Equals after files has matched. It compares alSettings element by
        /// element with FSharp.Core equality, then the same nine scalars as
        /// EqualProvenanceInputsScalars. The two must stay in step, or the typed and structural
        /// Equals overloads will give different answers.
        /// </summary>
        internal static bool EqualProvenanceInputsFull(ProvenanceInputs _this, ProvenanceInputs obj, Unit unitVar)
        {
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<AlSettingRecord[]>(_this.alSettings, obj.alSettings)) {
        if (string.Equals(_this.prismVersion, obj.prismVersion)) {
        if (string.Equals(_this.prismCommit, obj.prismCommit)) {
        if (string.Equals(_this.dumpScopeText, obj.dumpScopeText)) {
        if (string.Equals(_this.workspaceSourceRefKind, obj.workspaceSourceRefKind)) {
        if (string.Equals(_this.workspaceRootBasename, obj.workspaceRootBasename)) {
        if (_this.moduleCount == obj.moduleCount) {
        if (_this.compilationUnitCount == obj.compilationUnitCount) {
        if (string.Equals(_this.runtime, obj.runtime)) {
        return string.Equals(_this.os, obj.os);
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
        return false;
        }
}
}
