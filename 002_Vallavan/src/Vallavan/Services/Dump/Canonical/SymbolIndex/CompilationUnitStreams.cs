/*
 * Turns the workspace index in a Producer.WorkspaceContext into eight dump streams about
 * compilation units. These are unit summaries by file path and by object, unit-to-module links,
 * file records by path and by object, and per-file rows for AL objects, compiler directives and
 * skipped code. Each dump method builds a sequence of (record, key values) pairs and gives it to
 * writeStream under a fixed stream name and key-name list. Paths are virtualized, made
 * workspace-relative and canonicalized before being composed into hex keys, and file-path-keyed
 * streams drop entries whose canonical path is empty. The nested record classes carry the JSON
 * names and column order, plus field-by-field equality, hashing and, for most of them, ordinal
 * ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Collections.Frozen;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex
{
    public static partial class CompilationUnitStreams
    {
        /// <summary>
        /// Maps a compilation unit type to the text written in the type column of CuFileRecord and
        /// CuFileByObjectRecord. The cases are tested in order, and anything that is neither
        /// AlSource nor SymbolReference comes out as "SymbolReferenceObject". A new case added to
        /// the type therefore needs its own branch here, or it is reported under that last name.
        /// </summary>
        internal static string cuTypeText(Vallavan.Workspace.CompilationUnitType t)
        {
            if (t.IsAlSource)
            {
                return "Al";
            }
            else
            {
                if (t.IsSymbolReference)
                {
                    return "SymbolReference";
                }
                else
                {
                    return "SymbolReferenceObject";
                }
            }
        }
        /// <summary>
        /// Derives the hex namespace key stored in CompilationUnitInfoRecord.namespaceKey. A
        /// missing namespace counts as the global namespace, so every unit without one shares a
        /// single key instead of getting a null key. The name is canonicalized by
        /// Producer.canonicalNamespace and composed into a NamespaceKey, which is then unwrapped to
        /// its plain string.
        /// </summary>
        internal static string namespaceKeyOf(FSharpOption<Vallavan.Syntax.NamespaceName> ns)
        {
            Vallavan.Syntax.NamespaceName resolved;
            // An F# None option is null at runtime, so this null test is how an absent namespace
            // is detected. Reading .Value on None would throw, which is why the Global fallback is
            // chosen in the else branch.
            if (ns != null)
            {
                resolved = ns.Value;
            }
            else
            {
                resolved = Vallavan.Syntax.NamespaceName.Global;
            }
            Vallavan.Syntax.NamespaceName nsName = resolved;
            Identity.NamespaceKey namespaceKeyResultString = Identity.composeNamespaceKey(Producer.canonicalNamespace(nsName));
            // NamespaceKey wraps a KeyHex, and KeyHex wraps the string, so two .item reads reach
            // the text the JSON record carries. The same two-step unwrap appears wherever a file,
            // module or object key is built in this class.
            Identity.KeyHex plainResultNamespaceKey = namespaceKeyResultString.item;
            return plainResultNamespaceKey.item;
        }
        /// <summary>
        /// One row of the compilationUnitsByFilePath stream. It holds the file, module and
        /// namespace keys of a compilation unit and the sizes of its AL object, using, compiler
        /// directive and skipped-code lists. The fields are written only by the constructor, so an
        /// instance never changes after it is built. JsonPropertyName and JsonPropertyOrder fix the
        /// camelCase names and column order of the output, so renaming or reordering them changes
        /// the dump format.
        /// </summary>
        [Serializable]
        public sealed class CompilationUnitInfoRecord : IEquatable<CompilationUnitStreams.CompilationUnitInfoRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CompilationUnitInfoRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Hex key composed from the canonical workspace-relative path. It is the first field
            /// compared by CompareTo, and CompilationUnitInfoProjection also places it alone in the
            /// key array that goes with the row.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            /// <summary>
            /// Hex key composed from the canonical text of the unit's ModuleId. It is the second
            /// sort field, after filePathKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;

            /// <summary>
            /// Result of namespaceKeyOf. It is never null for rows built by the projection, because
            /// a missing namespace maps to the global namespace key.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string namespaceKey;

            /// <summary>
            /// The counts are list lengths read when the row is projected. For any given file,
            /// alObjectCount, compilerDirectivesCount and skippedCodeCount equal the number of rows
            /// that dumpCuAlObjects, dumpCuCompilerDirectives and dumpCuSkippedCode emit for that
            /// file. Those dumps walk the same lists of the same CompilationUnitsByFilePath entries
            /// and skip the same empty paths.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int alObjectCount;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int usingsCount;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int compilerDirectivesCount;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int skippedCodeCount;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ModuleKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.moduleKey;
                }
            }

            [JsonPropertyName("namespaceKey")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string NamespaceKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.namespaceKey;
                }
            }

            [JsonPropertyName("alObjectCount")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int AlObjectCount
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.alObjectCount;
                }
            }

            [JsonPropertyName("usingsCount")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int UsingsCount
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.usingsCount;
                }
            }

            [JsonPropertyName("compilerDirectivesCount")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int CompilerDirectivesCount
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.compilerDirectivesCount;
                }
            }

            [JsonPropertyName("skippedCodeCount")]
            [JsonPropertyOrder(6)]
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int SkippedCodeCount
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.skippedCodeCount;
                }
            }

            /// <summary>
            /// Null keys are stored as given. Ordinal comparison then sorts them before any
            /// non-null key, and the hash counts them as 0. DynamicDependency keeps every field and
            /// property of the type when the assembly is trimmed, which reflection-based JSON
            /// serialization relies on.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CompilationUnitInfoRecord))]
            public CompilationUnitInfoRecord(string filePathKey, string moduleKey, string namespaceKey, int alObjectCount, int usingsCount, int compilerDirectivesCount, int skippedCodeCount)
            {
                this.filePathKey = filePathKey;
                this.moduleKey = moduleKey;
                this.namespaceKey = namespaceKey;
                this.alObjectCount = alObjectCount;
                this.usingsCount = usingsCount;
                this.compilerDirectivesCount = compilerDirectivesCount;
                this.skippedCodeCount = skippedCodeCount;
            }

            public override string ToString()
            {
                return $"CompilationUnitInfoRecord {{ FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey}, NamespaceKey = {this.NamespaceKey}, AlObjectCount = {this.AlObjectCount}, UsingsCount = {this.UsingsCount}, CompilerDirectivesCount = {this.CompilerDirectivesCount}, SkippedCodeCount = {this.SkippedCodeCount} }}";
            }

            /// <summary>
            /// Orders records by filePathKey, then moduleKey, then namespaceKey with ordinal string
            /// comparison, so the result never depends on the current culture. When all three keys
            /// match, the decision goes to compareUnitInfoTail. A null argument sorts before any
            /// record, so this gives 1. The value returned is the raw CompareOrdinal result, which
            /// can be any negative or positive number, so callers must only test its sign.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CompilationUnitInfoRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    // CompareOrdinal orders char by char on code units, and a null string is less
                    // than any non-null one. Example: "0a" against "0b" gives a negative value
                    // right here, and moduleKey is never looked at.
                    num = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                            int num1 = string.CompareOrdinal(this.moduleKey, obj.moduleKey);
                            if (num1 < 0)
                            {
                                return num1;
                            }
                            else
                            {
                                if (num1 > 0)
                                {
                                    return num1;
                                }
                                else
                                {
                                    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                    int num2 = string.CompareOrdinal(this.namespaceKey, obj.namespaceKey);
                                    if (num2 < 0)
                                    {
                                        return num2;
                                    }
                                    else
                                    {
                                        if (num2 > 0)
                                        {
                                            return num2;
                                        }
                                        else
                                        {
                                            return CompilationUnitStreams.compareUnitInfoTail(this, obj, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Non-generic entry point used by APIs that sort plain objects. The cast throws
            /// InvalidCastException when obj is another type. A null obj casts to null, and the
            /// typed overload then returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CompilationUnitInfoRecord)obj);
            }

            /// <summary>
            /// Structural comparison entry point. The three leading keys are compared exactly as in
            /// the typed overload, with the same ordinal rules and early returns, and ties go to
            /// compareUnitInfoTailWith rather than compareUnitInfoTail.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CompilationUnitInfoRecord compilationUnitInfoRecord = (CompilationUnitStreams.CompilationUnitInfoRecord)obj;
                if (this == null)
                {
                    if (compilationUnitInfoRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitInfoRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.filePathKey, compilationUnitInfoRecord.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num1 = string.CompareOrdinal(this.moduleKey, compilationUnitInfoRecord.moduleKey);
                            if (num1 < 0)
                            {
                                return num1;
                            }
                            else
                            {
                                if (num1 > 0)
                                {
                                    return num1;
                                }
                                else
                                {
                                    int num2 = string.CompareOrdinal(this.namespaceKey, compilationUnitInfoRecord.namespaceKey);
                                    if (num2 < 0)
                                    {
                                        return num2;
                                    }
                                    else
                                    {
                                        if (num2 > 0)
                                        {
                                            return num2;
                                        }
                                        else
                                        {
                                            return CompilationUnitStreams.compareUnitInfoTailWith(this, compilationUnitInfoRecord, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Delegates to ComputeInfoRecordHash, which mixes all seven fields. The result is the
            /// same value that the parameterless GetHashCode returns for the record.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return CompilationUnitStreams.ComputeInfoRecordHash(this, null);
            }

            /// <summary>
            /// Equal records hash alike because the hash reads exactly the fields that Equals
            /// compares. The string parts come from string.GetHashCode, which .NET randomizes per
            /// process, so these hashes must not be stored or compared across runs.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Field-by-field equality over all seven fields. The string fields use string.Equals,
            /// which is ordinal and case-sensitive and treats two nulls as equal. The count fields
            /// are plain int comparisons, and the first mismatch makes the whole expression false.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitInfoRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.namespaceKey, obj.namespaceKey) && this.alObjectCount == obj.alObjectCount && this.usingsCount == obj.usingsCount && this.compilerDirectivesCount == obj.compilerDirectivesCount)
                    {
                        return this.skippedCodeCount == obj.skippedCodeCount;
                    }

                    return false;
                }
            }

            /// <summary>
            /// An argument that is null or of another type fails the as cast and gives false before
            /// any field is read.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CompilationUnitInfoRecord compilationUnitInfoRecord = this;
                CompilationUnitStreams.CompilationUnitInfoRecord compilationUnitInfoRecord1 = obj as CompilationUnitStreams.CompilationUnitInfoRecord;
                if (compilationUnitInfoRecord1 != null)
                {
                    return compilationUnitInfoRecord.Equals(compilationUnitInfoRecord1, comp);
                }

                return false;
            }
            /// <summary>
            /// The IEquatable form that hash-based collections call. It performs the same
            /// seven-field test as the structural overload. Adding a field means changing this
            /// test, the structural Equals, ComputeInfoRecordHash and the comparison in step, or
            /// equal records could hash or sort differently.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitInfoRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.namespaceKey, obj.namespaceKey) && this.alObjectCount == obj.alObjectCount && this.usingsCount == obj.usingsCount && this.compilerDirectivesCount == obj.compilerDirectivesCount)
                    {
                        return this.skippedCodeCount == obj.skippedCodeCount;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Uses an as cast, so a CompilationUnitInfoRecord never equals an object of another
            /// record type, even one with the same key strings.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CompilationUnitInfoRecord compilationUnitInfoRecord = obj as CompilationUnitStreams.CompilationUnitInfoRecord;
                if (compilationUnitInfoRecord != null)
                {
                    return this.Equals(compilationUnitInfoRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitsByObject stream. It links an object key to the file and
        /// module keys of the compilation unit that contains the object. Ordering runs over
        /// objectKey, filePathKey and moduleKey, which are all of its fields, so CompareTo returns
        /// zero exactly when Equals returns true.
        /// </summary>
        [Serializable]
        public sealed class CompilationUnitByObjectRecord : IEquatable<CompilationUnitStreams.CompilationUnitByObjectRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CompilationUnitByObjectRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Hex key from Producer.objectKey for the int key of the index entry. It leads the
            /// sort order and is the only value in the row's key array.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectKey;

            /// <summary>
            /// Built from the unit's Filestamp path, not from a dictionary key, because this stream
            /// is keyed by object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;

            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ModuleKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.moduleKey;
                }
            }

            /// <summary>
            /// All three values are stored as given. ObjectRecordProjection passes each one already
            /// unwrapped from its KeyHex.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CompilationUnitByObjectRecord))]
            public CompilationUnitByObjectRecord(string objectKey, string filePathKey, string moduleKey)
            {
                this.objectKey = objectKey;
                this.filePathKey = filePathKey;
                this.moduleKey = moduleKey;
            }
            public override string ToString()
            {
                return $"CompilationUnitByObjectRecord {{ ObjectKey = {this.ObjectKey}, FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey} }}";
            }
            /// <summary>
            /// Lexicographic over the three keys with ordinal comparison. For example, two rows for
            /// the same object but different files are ordered by filePathKey, and moduleKey only
            /// breaks a tie when both object and file match. Only the sign of the result is
            /// meaningful, because CompareOrdinal returns a raw difference.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CompilationUnitByObjectRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    // A null objectKey sorts before every non-null key, so rows with missing
                    // object keys would lead the order.
                    num = string.CompareOrdinal(this.objectKey, obj.objectKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                            int num1 = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                            if (num1 < 0)
                            {
                                return num1;
                            }
                            else
                            {
                                if (num1 > 0)
                                {
                                    return num1;
                                }
                                else
                                {
                                    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                    return string.CompareOrdinal(this.moduleKey, obj.moduleKey);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Throws InvalidCastException on a wrong type. A null obj reaches the typed overload
            /// as null and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CompilationUnitByObjectRecord)obj);
            }

            /// <summary>
            /// Structural form. It uses the same three-key ordinal order and the same null rule as
            /// the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CompilationUnitByObjectRecord compilationUnitByObjectRecord = (CompilationUnitStreams.CompilationUnitByObjectRecord)obj;
                if (this == null)
                {
                    if (compilationUnitByObjectRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitByObjectRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.objectKey, compilationUnitByObjectRecord.objectKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num1 = string.CompareOrdinal(this.filePathKey, compilationUnitByObjectRecord.filePathKey);
                            if (num1 < 0)
                            {
                                return num1;
                            }
                            else
                            {
                                if (num1 > 0)
                                {
                                    return num1;
                                }
                                else
                                {
                                    return string.CompareOrdinal(this.moduleKey, compilationUnitByObjectRecord.moduleKey);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Mixes the field hashes in reverse declaration order: moduleKey, then filePathKey,
            /// then objectKey. Each step sets num to a fixed constant plus the field hash plus num
            /// shifted left by 6 and right by 2. With num starting at 0, the first step leaves the
            /// constant plus the moduleKey hash, and that value is then shifted into the next step.
            /// A null key adds 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int num = 0;
                int num1 = -1640531527;
                string s = this.moduleKey;
                int num2 = (s != null ? s.GetHashCode() : 0);
                // The right shift on int is arithmetic, so a negative running value keeps its sign
                // bit when shifted into the next step.
                num = num1 + (num2 + ((num << 6) + (num >> 2)));
                int num3 = -1640531527;
                string s1 = this.filePathKey;
                int num4 = (s1 != null ? s1.GetHashCode() : 0);
                num = num3 + (num4 + ((num << 6) + (num >> 2)));
                int num5 = -1640531527;
                string s2 = this.objectKey;
                int num6 = (s2 != null ? s2.GetHashCode() : 0);
                num = num5 + (num6 + ((num << 6) + (num >> 2)));
                return num;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equality over the three keys with ordinal string.Equals. It matches the hash, which
            /// reads the same three fields, so equal rows always hash alike.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitByObjectRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.objectKey, obj.objectKey) && string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return string.Equals(this.moduleKey, obj.moduleKey);
                    }

                    return false;
                }
            }

            /// <summary>
            /// Wrong types and null give false through the as cast. Otherwise it defers to the
            /// typed structural Equals.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CompilationUnitByObjectRecord compilationUnitByObjectRecord = this;
                CompilationUnitStreams.CompilationUnitByObjectRecord compilationUnitByObjectRecord1 = obj as CompilationUnitStreams.CompilationUnitByObjectRecord;
                if (compilationUnitByObjectRecord1 != null)
                {
                    return compilationUnitByObjectRecord.Equals(compilationUnitByObjectRecord1, comp);
                }

                return false;
            }

            /// <summary>
            /// Same three-field test as the structural overload. This is the form that IEquatable
            /// users call.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitByObjectRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.objectKey, obj.objectKey) && string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return string.Equals(this.moduleKey, obj.moduleKey);
                    }

                    return false;
                }
            }

            /// <summary>
            /// Falls back to false for any object that is not a CompilationUnitByObjectRecord.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CompilationUnitByObjectRecord compilationUnitByObjectRecord = obj as CompilationUnitStreams.CompilationUnitByObjectRecord;
                if (compilationUnitByObjectRecord != null)
                {
                    return this.Equals(compilationUnitByObjectRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitModuleRelationship stream, pairing a file key with a
        /// module key. Ordering and equality both cover exactly the two fields, so CompareTo is
        /// zero only when Equals is true.
        /// </summary>
        [Serializable]
        public sealed class CuModuleRelationshipRecord : IEquatable<CompilationUnitStreams.CuModuleRelationshipRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CuModuleRelationshipRecord>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ModuleKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.moduleKey;
                }
            }

            /// <summary>
            /// Here moduleKey is built from the Guid stored in the relationship map, not from the
            /// ModuleId of a CompilationUnitInfo.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuModuleRelationshipRecord))]
            public CuModuleRelationshipRecord(string filePathKey, string moduleKey)
            {
                this.filePathKey = filePathKey;
                this.moduleKey = moduleKey;
            }
            public override string ToString()
            {
                return $"CuModuleRelationshipRecord {{ FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey} }}";
            }

            /// <summary>
            /// Orders by filePathKey with ordinal comparison, and by moduleKey when the file keys
            /// match. A null argument gives 1.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CuModuleRelationshipRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                            return string.CompareOrdinal(this.moduleKey, obj.moduleKey);
                        }
                    }
                }
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CuModuleRelationshipRecord)obj);
            }

            /// <summary>
            /// Structural variant with the same two-key ordinal order. The cast throws when obj is
            /// not this record type.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CuModuleRelationshipRecord compilationUnitModuleRelationshipRecord = (CompilationUnitStreams.CuModuleRelationshipRecord)obj;
                if (this == null)
                {
                    if (compilationUnitModuleRelationshipRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitModuleRelationshipRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.filePathKey, compilationUnitModuleRelationshipRecord.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return string.CompareOrdinal(this.moduleKey, compilationUnitModuleRelationshipRecord.moduleKey);
                        }
                    }
                }
            }

            /// <summary>
            /// Two-step version of the shared mixing scheme, moduleKey first and filePathKey
            /// second. Example: if both keys are null, the first step gives num equal to the
            /// constant C, and the second gives C + ((C &lt;&lt; 6) + (C &gt;&gt; 2)).
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int num = 0;
                int num1 = -1640531527;
                string s = this.moduleKey;
                int num2 = (s != null ? s.GetHashCode() : 0);
                num = num1 + (num2 + ((num << 6) + (num >> 2)));
                int num3 = -1640531527;
                string s1 = this.filePathKey;
                int num4 = (s1 != null ? s1.GetHashCode() : 0);
                num = num3 + (num4 + ((num << 6) + (num >> 2)));
                return num;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Ordinal equality on both keys. filePathKey is tested first, and moduleKey is only
            /// read when the file keys match.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuModuleRelationshipRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return string.Equals(this.moduleKey, obj.moduleKey);
                    }

                    return false;
                }
            }
            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuModuleRelationshipRecord compilationUnitModuleRelationshipRecord = this;
                CompilationUnitStreams.CuModuleRelationshipRecord compilationUnitModuleRelationshipRecord1 = obj as CompilationUnitStreams.CuModuleRelationshipRecord;
                if (compilationUnitModuleRelationshipRecord1 != null)
                {
                    return compilationUnitModuleRelationshipRecord.Equals(compilationUnitModuleRelationshipRecord1, comp);
                }

                return false;
            }

            /// <summary>
            /// IEquatable form with the same two-key test as the structural overload.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuModuleRelationshipRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return string.Equals(this.moduleKey, obj.moduleKey);
                    }

                    return false;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuModuleRelationshipRecord compilationUnitModuleRelationshipRecord = obj as CompilationUnitStreams.CuModuleRelationshipRecord;
                if (compilationUnitModuleRelationshipRecord != null)
                {
                    return this.Equals(compilationUnitModuleRelationshipRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitFilesByFilePath stream describing a source file. It holds
        /// the file and module keys, the type text from cuTypeText, whether the parse failed and
        /// the exception type name if so, and the length from the file's Filestamp. All six fields
        /// take part in ordering, equality and hashing, so CompareTo is zero exactly when Equals is
        /// true.
        /// </summary>
        [Serializable]
        public sealed class CuFileRecord : IEquatable<CompilationUnitStreams.CuFileRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CuFileRecord>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;

            /// <summary>
            /// Always one of the three strings from cuTypeText when built by FileRecordProjection.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string type;

            /// <summary>
            /// True when the file's CompilationUnit result is an Error. parseErrorInfo sets this
            /// flag and parseErrorType together.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool hasParseError;

            /// <summary>
            /// Short runtime type name of the parse exception. It is null exactly when
            /// hasParseError is false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string parseErrorType;

            /// <summary>
            /// Copied from Filestamp.Length. Because it is a long, the hash folds its high and low
            /// 32-bit halves into one int before mixing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal long length;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ModuleKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.moduleKey;
                }
            }

            [JsonPropertyName("type")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Type
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.type;
                }
            }

            [JsonPropertyName("hasParseError")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public bool HasParseError
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.hasParseError;
                }
            }

            [JsonPropertyName("parseErrorType")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public string ParseErrorType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.parseErrorType;
                }
            }

            [JsonPropertyName("length")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public long Length
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.length;
                }
            }

            /// <summary>
            /// Stores the six values as given. FileRecordProjection takes hasParseError and
            /// parseErrorType from one parseErrorInfo call, so the two always agree for rows it
            /// builds.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuFileRecord))]
            public CuFileRecord(string filePathKey, string moduleKey, string type, bool hasParseError, string parseErrorType, long length)
            {
                this.filePathKey = filePathKey;
                this.moduleKey = moduleKey;
                this.type = type;
                this.hasParseError = hasParseError;
                this.parseErrorType = parseErrorType;
                this.length = length;
            }
            public override string ToString()
            {
                return $"CuFileRecord {{ FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey}, Type = {this.Type}, HasParseError = {this.HasParseError}, ParseErrorType = {this.ParseErrorType}, Length = {this.Length} }}";
            }

            /// <summary>
            /// Orders by filePathKey first. On a tie, CompareFileRecords walks moduleKey, type,
            /// hasParseError, parseErrorType and length. A null argument gives 1.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CuFileRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            // Only reached when filePathKey is equal on both sides, so the helper
                            // does not compare it again.
                            return CompilationUnitStreams.CompareFileRecords(this, obj, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Throws on a foreign type. A null obj yields 1 through the typed overload.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CuFileRecord)obj);
            }

            /// <summary>
            /// Structural variant. Ties on filePathKey go to CompareFileRecordsDirect, which
            /// compares the same fields in the same order as CompareFileRecords.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CuFileRecord compilationUnitFileRecord = (CompilationUnitStreams.CuFileRecord)obj;
                if (this == null)
                {
                    if (compilationUnitFileRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitFileRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.filePathKey, compilationUnitFileRecord.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return CompilationUnitStreams.CompareFileRecordsDirect(this, compilationUnitFileRecord, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Delegates to ComputeFileRecordHash, which covers all six fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return CompilationUnitStreams.ComputeFileRecordHash(this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// A row with a parse error and a clean row never compare equal, even with identical
            /// keys, because both hasParseError and parseErrorType are checked. parseErrorType uses
            /// string.Equals, so null matches null. length is tested last.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuFileRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.type, obj.type) && this.hasParseError == obj.hasParseError && string.Equals(this.parseErrorType, obj.parseErrorType))
                    {
                        return this.length == obj.length;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Null or foreign-typed arguments give false through the as cast.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuFileRecord compilationUnitFileRecord = this;
                CompilationUnitStreams.CuFileRecord compilationUnitFileRecord1 = obj as CompilationUnitStreams.CuFileRecord;
                if (compilationUnitFileRecord1 != null)
                {
                    return compilationUnitFileRecord.Equals(compilationUnitFileRecord1, comp);
                }

                return false;
            }

            public bool Equals(CompilationUnitStreams.CuFileRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.type, obj.type) && this.hasParseError == obj.hasParseError && string.Equals(this.parseErrorType, obj.parseErrorType))
                    {
                        return this.length == obj.length;
                    }

                    return false;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuFileRecord compilationUnitFileRecord = obj as CompilationUnitStreams.CuFileRecord;
                if (compilationUnitFileRecord != null)
                {
                    return this.Equals(compilationUnitFileRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitFilesByObject stream. It holds the file record fields
        /// keyed by object instead of by path. It keeps the hasParseError flag but not the
        /// exception type name, so two rows that differ only in which exception broke the parse are
        /// equal here.
        /// </summary>
        [Serializable]
        public sealed class CuFileByObjectRecord : IEquatable<CompilationUnitStreams.CuFileByObjectRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CuFileByObjectRecord>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string type;

            /// <summary>
            /// Taken from the first element of parseErrorInfo. The exception name from that call is
            /// dropped because this record has no column for it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool hasParseError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal long length;

            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("moduleKey")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ModuleKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.moduleKey;
                }
            }

            [JsonPropertyName("type")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Type
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.type;
                }
            }

            [JsonPropertyName("hasParseError")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool HasParseError
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.hasParseError;
                }
            }

            [JsonPropertyName("length")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public long Length
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.length;
                }
            }

            /// <summary>
            /// Stores the six values as given. FileByObjectRecordProjection builds the keys, the
            /// type text and the flag before calling it.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuFileByObjectRecord))]
            public CuFileByObjectRecord(string objectKey, string filePathKey, string moduleKey, string type, bool hasParseError, long length)
            {
                this.objectKey = objectKey;
                this.filePathKey = filePathKey;
                this.moduleKey = moduleKey;
                this.type = type;
                this.hasParseError = hasParseError;
                this.length = length;
            }
            public override string ToString()
            {
                return $"CuFileByObjectRecord {{ ObjectKey = {this.ObjectKey}, FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey}, Type = {this.Type}, HasParseError = {this.HasParseError}, Length = {this.Length} }}";
            }

            /// <summary>
            /// Orders by objectKey first, then through CompareFileByObjectRecords over filePathKey,
            /// moduleKey, type, hasParseError and length. That covers every field, so zero means
            /// the records are equal.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CuFileByObjectRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(this.objectKey, obj.objectKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return CompilationUnitStreams.CompareFileByObjectRecords(this, obj, null);
                        }
                    }
                }
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CuFileByObjectRecord)obj);
            }

            /// <summary>
            /// Structural variant. Ties on objectKey are settled by
            /// CompareFileByObjectRecordsDirect in the same field order as the typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CuFileByObjectRecord compilationUnitFileByObjectRecord = (CompilationUnitStreams.CuFileByObjectRecord)obj;
                if (this == null)
                {
                    if (compilationUnitFileByObjectRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitFileByObjectRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.objectKey, compilationUnitFileByObjectRecord.objectKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return CompilationUnitStreams.CompareFileByObjectRecordsDirect(this, compilationUnitFileByObjectRecord, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Delegates to ComputeFileByObjectRecordHash, which mixes all six fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return CompilationUnitStreams.ComputeFileByObjectRecordHash(this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks objectKey, filePathKey, moduleKey and type with ordinal string.Equals, then
            /// the flag, and compares length last.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuFileByObjectRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.objectKey, obj.objectKey) && string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.type, obj.type) && this.hasParseError == obj.hasParseError)
                    {
                        return this.length == obj.length;
                    }

                    return false;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuFileByObjectRecord compilationUnitFileByObjectRecord = this;
                CompilationUnitStreams.CuFileByObjectRecord compilationUnitFileByObjectRecord1 = obj as CompilationUnitStreams.CuFileByObjectRecord;
                if (compilationUnitFileByObjectRecord1 != null)
                {
                    return compilationUnitFileByObjectRecord.Equals(compilationUnitFileByObjectRecord1, comp);
                }

                return false;
            }

            public bool Equals(CompilationUnitStreams.CuFileByObjectRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.objectKey, obj.objectKey) && string.Equals(this.filePathKey, obj.filePathKey) && string.Equals(this.moduleKey, obj.moduleKey) && string.Equals(this.type, obj.type) && this.hasParseError == obj.hasParseError)
                    {
                        return this.length == obj.length;
                    }

                    return false;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuFileByObjectRecord compilationUnitFileByObjectRecord = obj as CompilationUnitStreams.CuFileByObjectRecord;
                if (compilationUnitFileByObjectRecord != null)
                {
                    return this.Equals(compilationUnitFileByObjectRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitAlObjects stream for an AL object declared in a file. It
        /// holds the file key, the object's position in that file's list, the canonical object type
        /// name, the optional name and numeric id, and the start and stop indices. Unlike the other
        /// row types it implements only equality, not IComparable, so sorting it with the default
        /// comparer would throw.
        /// </summary>
        [Serializable]
        public sealed class CuAlObjectRecord : IEquatable<CompilationUnitStreams.CuAlObjectRecord>, IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            /// <summary>
            /// Zero-based index of the object within its file's AlObjects list. It restarts at 0
            /// for each file and, together with filePathKey, forms the row's key.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int ordinal;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectType;

            /// <summary>
            /// Null when TryGetObjectName finds no object name in the reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string name;

            /// <summary>
            /// Null unless the object has an id reference whose Reference is the IdReference case.
            /// A value of 0 is kept distinct from having no id.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int? objectId;

            /// <summary>
            /// startOffset comes from StartPosition.StartIndex and stopOffset from
            /// StopPosition.StopIndex of the object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int startOffset;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int stopOffset;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("ordinal")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int Ordinal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.ordinal;
                }
            }

            [JsonPropertyName("objectType")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ObjectType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectType;
                }
            }

            [JsonPropertyName("name")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Name
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.name;
                }
            }

            [JsonPropertyName("objectId")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int? ObjectId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectId;
                }
            }

            [JsonPropertyName("startOffset")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int StartOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.startOffset;
                }
            }

            [JsonPropertyName("stopOffset")]
            [JsonPropertyOrder(6)]
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int StopOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.stopOffset;
                }
            }

            /// <summary>
            /// Stores the seven values as given. dumpCuAlObjects supplies a null name or a null
            /// objectId when the object's references do not carry them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuAlObjectRecord))]
            public CuAlObjectRecord(string filePathKey, int ordinal, string objectType, string name, int? objectId, int startOffset, int stopOffset)
            {
                this.filePathKey = filePathKey;
                this.ordinal = ordinal;
                this.objectType = objectType;
                this.name = name;
                this.objectId = objectId;
                this.startOffset = startOffset;
                this.stopOffset = stopOffset;
            }

            public override string ToString()
            {
                return $"CuAlObjectRecord {{ FilePathKey = {this.FilePathKey}, Ordinal = {this.Ordinal}, ObjectType = {this.ObjectType}, Name = {this.Name}, ObjectId = {this.ObjectId}, StartOffset = {this.StartOffset}, StopOffset = {this.StopOffset} }}";
            }

            /// <summary>
            /// Hashes through ComputeAlObjectRecordHash and passes comp along, because the nullable
            /// objectId is hashed with F# generic hashing.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return CompilationUnitStreams.ComputeAlObjectRecordHash(comp, this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Fields are checked in declaration order and the first difference returns false.
            /// objectId is compared with F# generic equality through comp, so two null ids count as
            /// equal and a null id never equals a value.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuAlObjectRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (!string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return false;
                    }

                    if (this.ordinal != obj.ordinal)
                    {
                        return false;
                    }

                    if (!string.Equals(this.objectType, obj.objectType))
                    {
                        return false;
                    }

                    if (!string.Equals(this.name, obj.name))
                    {
                        return false;
                    }

                    // The int? is compared as a whole. Having a value and the value itself must
                    // both match for the records to be equal.
                    if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp, this.objectId, obj.objectId))
                    {
                        return false;
                    }

                    if (this.startOffset != obj.startOffset)
                    {
                        return false;
                    }

                    return this.stopOffset == obj.stopOffset;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuAlObjectRecord objectRecord = this;
                CompilationUnitStreams.CuAlObjectRecord objectRecord1 = obj as CompilationUnitStreams.CuAlObjectRecord;
                if (objectRecord1 != null)
                {
                    return objectRecord.Equals(objectRecord1, comp);
                }

                return false;
            }

            /// <summary>
            /// Same seven checks in the same order as the structural overload. Only the objectId
            /// comparison differs, using the ER generic equality intrinsic.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuAlObjectRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (!string.Equals(this.filePathKey, obj.filePathKey))
                    {
                        return false;
                    }

                    if (this.ordinal != obj.ordinal)
                    {
                        return false;
                    }

                    if (!string.Equals(this.objectType, obj.objectType))
                    {
                        return false;
                    }

                    if (!string.Equals(this.name, obj.name))
                    {
                        return false;
                    }

                    // For a nullable int this still treats two empty ids as equal and an empty id
                    // as different from any number.
                    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(this.objectId, obj.objectId))
                    {
                        return false;
                    }

                    if (this.startOffset != obj.startOffset)
                    {
                        return false;
                    }

                    return this.stopOffset == obj.stopOffset;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuAlObjectRecord objectRecord = obj as CompilationUnitStreams.CuAlObjectRecord;
                if (objectRecord != null)
                {
                    return this.Equals(objectRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitCompilerDirectives stream. It holds a directive's file
        /// key, its zero-based position among that file's directives, the kind text from
        /// compilerDirectiveKindText, two flags read off the directive, and its start and end
        /// offsets.
        /// </summary>
        [Serializable]
        public sealed class CuCompilerDirectiveRecord : IEquatable<CompilationUnitStreams.CuCompilerDirectiveRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CuCompilerDirectiveRecord>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int ordinal;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string kind;

            /// <summary>
            /// Both flags are copied directly from the directive's HasPreprocessorSymbol and
            /// RelatesToConditionalCompilation properties.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool hasPreprocessorSymbol;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool relatesToConditionalCompilation;

            /// <summary>
            /// startOffset and endOffset come from the directive's CompilationUnitPosition.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int startOffset;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int endOffset;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("ordinal")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int Ordinal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.ordinal;
                }
            }

            [JsonPropertyName("kind")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Kind
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.kind;
                }
            }

            [JsonPropertyName("hasPreprocessorSymbol")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public bool HasPreprocessorSymbol
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.hasPreprocessorSymbol;
                }
            }

            [JsonPropertyName("relatesToConditionalCompilation")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool RelatesToConditionalCompilation
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.relatesToConditionalCompilation;
                }
            }

            [JsonPropertyName("startOffset")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int StartOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.startOffset;
                }
            }

            [JsonPropertyName("endOffset")]
            [JsonPropertyOrder(6)]
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int EndOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.endOffset;
                }
            }

            /// <summary>
            /// Stores the seven values as given. The ordinal is the loop counter of
            /// dumpCuCompilerDirectives for the directive's file.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuCompilerDirectiveRecord))]
            public CuCompilerDirectiveRecord(string filePathKey, int ordinal, string kind, bool hasPreprocessorSymbol, bool relatesToConditionalCompilation, int startOffset, int endOffset)
            {
                this.filePathKey = filePathKey;
                this.ordinal = ordinal;
                this.kind = kind;
                this.hasPreprocessorSymbol = hasPreprocessorSymbol;
                this.relatesToConditionalCompilation = relatesToConditionalCompilation;
                this.startOffset = startOffset;
                this.endOffset = endOffset;
            }
            public override string ToString()
            {
                return $"CuCompilerDirectiveRecord {{ FilePathKey = {this.FilePathKey}, Ordinal = {this.Ordinal}, Kind = {this.Kind}, HasPreprocessorSymbol = {this.HasPreprocessorSymbol}, RelatesToConditionalCompilation = {this.RelatesToConditionalCompilation}, StartOffset = {this.StartOffset}, EndOffset = {this.EndOffset} }}";
            }

            /// <summary>
            /// Orders by filePathKey, then ordinal, then kind. When kind is not lower, its
            /// comparison result is passed on to compareDirectiveTail rather than returned here. A
            /// null argument gives 1.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CuCompilerDirectiveRecord obj)
            {
                if (this == null)
                {
                    if (obj != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (obj == null)
                    {
                        return 1;
                    }

                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                            int num1 = this.ordinal;
                            int num2 = obj.ordinal;
                            // The two boolean tests produce -1, 0 or 1 without subtracting the
                            // ints, so extreme values cannot overflow. Example: ordinals 3 and 7
                            // give 0 - 1 = -1, and 7 and 3 give 1 - 0 = 1.
                            num = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                            if (num < 0)
                            {
                                return num;
                            }
                            else
                            {
                                if (num > 0)
                                {
                                    return num;
                                }
                                else
                                {
                                    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                    int num3 = string.CompareOrdinal(this.kind, obj.kind);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        // At this point num3 is zero or positive, so the positive
                                        // kind case is settled inside compareDirectiveTail along
                                        // with the remaining fields.
                                        return CompilationUnitStreams.compareDirectiveTail(this, obj, num3, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CuCompilerDirectiveRecord)obj);
            }

            /// <summary>
            /// Structural variant. It follows the same filePathKey, ordinal and kind steps and
            /// hands off to compareDirectiveTailWith.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CuCompilerDirectiveRecord compilationUnitCompilerDirectiveRecord = (CompilationUnitStreams.CuCompilerDirectiveRecord)obj;
                if (this == null)
                {
                    if (compilationUnitCompilerDirectiveRecord != null)
                    {
                        return -1;
                    }

                    return 0;
                }
                else
                {
                    if (compilationUnitCompilerDirectiveRecord == null)
                    {
                        return 1;
                    }

                    int num = string.CompareOrdinal(this.filePathKey, compilationUnitCompilerDirectiveRecord.filePathKey);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num1 = this.ordinal;
                            int num2 = compilationUnitCompilerDirectiveRecord.ordinal;
                            num = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                            if (num < 0)
                            {
                                return num;
                            }
                            else
                            {
                                if (num > 0)
                                {
                                    return num;
                                }
                                else
                                {
                                    int num3 = string.CompareOrdinal(this.kind, compilationUnitCompilerDirectiveRecord.kind);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        return CompilationUnitStreams.compareDirectiveTailWith(this, compilationUnitCompilerDirectiveRecord, num3, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Delegates to ComputeCompilerDirectiveRecordHash, which mixes all seven fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                return CompilationUnitStreams.ComputeCompilerDirectiveRecordHash(this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Seven-field equality. The strings use ordinal string.Equals, and ints and flags are
            /// compared with ==. endOffset is tested last.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuCompilerDirectiveRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && this.ordinal == obj.ordinal && string.Equals(this.kind, obj.kind) && this.hasPreprocessorSymbol == obj.hasPreprocessorSymbol && this.relatesToConditionalCompilation == obj.relatesToConditionalCompilation && this.startOffset == obj.startOffset)
                    {
                        return this.endOffset == obj.endOffset;
                    }

                    return false;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuCompilerDirectiveRecord compilationUnitCompilerDirectiveRecord = this;
                CompilationUnitStreams.CuCompilerDirectiveRecord compilationUnitCompilerDirectiveRecord1 = obj as CompilationUnitStreams.CuCompilerDirectiveRecord;
                if (compilationUnitCompilerDirectiveRecord1 != null)
                {
                    return compilationUnitCompilerDirectiveRecord.Equals(compilationUnitCompilerDirectiveRecord1, comp);
                }

                return false;
            }

            public bool Equals(CompilationUnitStreams.CuCompilerDirectiveRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && this.ordinal == obj.ordinal && string.Equals(this.kind, obj.kind) && this.hasPreprocessorSymbol == obj.hasPreprocessorSymbol && this.relatesToConditionalCompilation == obj.relatesToConditionalCompilation && this.startOffset == obj.startOffset)
                    {
                        return this.endOffset == obj.endOffset;
                    }

                    return false;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuCompilerDirectiveRecord compilationUnitCompilerDirectiveRecord = obj as CompilationUnitStreams.CuCompilerDirectiveRecord;
                if (compilationUnitCompilerDirectiveRecord != null)
                {
                    return this.Equals(compilationUnitCompilerDirectiveRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// One row of the compilationUnitSkippedCode stream. It holds a skipped-code region's file
        /// key, its zero-based position in the file's SkippedCode list, and its start and end
        /// offsets. Ordering uses filePathKey, ordinal, startOffset and endOffset in that order,
        /// the same four fields Equals checks.
        /// </summary>
        [Serializable]
        public sealed class CuSkippedCodeRecord : IEquatable<CompilationUnitStreams.CuSkippedCodeRecord>, IStructuralEquatable, IComparable<CompilationUnitStreams.CuSkippedCodeRecord>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePathKey;

            /// <summary>
            /// Position within one file's SkippedCode list. With filePathKey it forms the row's
            /// key, and it is written as six-digit text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int ordinal;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int startOffset;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int endOffset;

            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FilePathKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.filePathKey;
                }
            }

            [JsonPropertyName("ordinal")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int Ordinal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.ordinal;
                }
            }

            [JsonPropertyName("startOffset")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int StartOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.startOffset;
                }
            }

            [JsonPropertyName("endOffset")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int EndOffset
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.endOffset;
                }
            }

            /// <summary>
            /// Stores the four values as given. dumpCuSkippedCode takes the offsets from the
            /// region's CompilationUnitPosition.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CuSkippedCodeRecord))]
            public CuSkippedCodeRecord(string filePathKey, int ordinal, int startOffset, int endOffset)
            {
                this.filePathKey = filePathKey;
                this.ordinal = ordinal;
                this.startOffset = startOffset;
                this.endOffset = endOffset;
            }
            public override string ToString()
            {
                return $"CuSkippedCodeRecord {{ FilePathKey = {this.FilePathKey}, Ordinal = {this.Ordinal}, StartOffset = {this.StartOffset}, EndOffset = {this.EndOffset} }}";
            }
            /// <summary>
            /// Unlike the other records, the check for a null argument happens inside
            /// CompareSkippedCodeRecords, which still returns 1 in that case.
            /// </summary>
            public int CompareTo(CompilationUnitStreams.CuSkippedCodeRecord obj)
            {
                if (this != null)
                {
                    return CompilationUnitStreams.CompareSkippedCodeRecords(this, obj, null);
                }

                if (obj != null)
                {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj)
            {
                return this.CompareTo((CompilationUnitStreams.CuSkippedCodeRecord)obj);
            }

            /// <summary>
            /// Casts first, so a foreign type throws before any comparison. The cast record then
            /// goes to CompareSkippedCodeRecordsBoxed, which compares the same four fields in the
            /// same order.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                CompilationUnitStreams.CuSkippedCodeRecord compilationUnitSkippedCodeRecord = (CompilationUnitStreams.CuSkippedCodeRecord)obj;
                if (this != null)
                {
                    return CompilationUnitStreams.CompareSkippedCodeRecordsBoxed(this, obj, compilationUnitSkippedCodeRecord, null);
                }

                if (compilationUnitSkippedCodeRecord != null)
                {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Mixes endOffset, startOffset and ordinal as plain ints, then the filePathKey string.
            /// Worked start: with endOffset 10, the first step gives num equal to the constant plus
            /// 10, and that value is then shifted into the startOffset step.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int num = 0;
                num = -1640531527 + (this.endOffset + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.startOffset + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.ordinal + ((num << 6) + (num >> 2)));
                int num1 = -1640531527;
                string s = this.filePathKey;
                int num2 = (s != null ? s.GetHashCode() : 0);
                num = num1 + (num2 + ((num << 6) + (num >> 2)));
                return num;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Four-field equality. The path key uses ordinal string.Equals and the three ints use
            /// ==.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CuSkippedCodeRecord obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && this.ordinal == obj.ordinal && this.startOffset == obj.startOffset)
                    {
                        return this.endOffset == obj.endOffset;
                    }

                    return false;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CuSkippedCodeRecord compilationUnitSkippedCodeRecord = this;
                CompilationUnitStreams.CuSkippedCodeRecord compilationUnitSkippedCodeRecord1 = obj as CompilationUnitStreams.CuSkippedCodeRecord;
                if (compilationUnitSkippedCodeRecord1 != null)
                {
                    return compilationUnitSkippedCodeRecord.Equals(compilationUnitSkippedCodeRecord1, comp);
                }

                return false;
            }

            public bool Equals(CompilationUnitStreams.CuSkippedCodeRecord obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    if (string.Equals(this.filePathKey, obj.filePathKey) && this.ordinal == obj.ordinal && this.startOffset == obj.startOffset)
                    {
                        return this.endOffset == obj.endOffset;
                    }

                    return false;
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CuSkippedCodeRecord compilationUnitSkippedCodeRecord = obj as CompilationUnitStreams.CuSkippedCodeRecord;
                if (compilationUnitSkippedCodeRecord != null)
                {
                    return this.Equals(compilationUnitSkippedCodeRecord);
                }

                return false;
            }
        }
        /// <summary>
        /// Holds a read-only map from string to an (int, string) pair, the same pair type that
        /// every dump method in this class returns. Equality and hashing of the record go through
        /// F# generic equality and hashing on that map.
        /// </summary>
        [Serializable]
        public sealed class CompilationUnitsDumpResult : IEquatable<CompilationUnitStreams.CompilationUnitsDumpResult>, IStructuralEquatable
        {
            /// <summary>
            /// Set once in the constructor. The map itself is typed read-only, so this record
            /// exposes no way to change its entries.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IReadOnlyDictionary<string, ValueTuple<int, string>> streams;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public IReadOnlyDictionary<string, ValueTuple<int, string>> Streams
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.streams;
                }
            }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitStreams.CompilationUnitsDumpResult))]
            public CompilationUnitsDumpResult(IReadOnlyDictionary<string, ValueTuple<int, string>> streams)
            {
                this.streams = streams;
            }

            public override string ToString()
            {
                return $"CompilationUnitsDumpResult {{ Streams = {this.Streams} }}";
            }

            /// <summary>
            /// One mixing step starting from zero. The dictionary's hash comes from F# generic
            /// hashing with the supplied comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, this.streams) + ((num << 6) + (num >> 2)));
                return num;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the two maps through F# generic equality with comp. The plain Equals below
            /// uses the ER intrinsic instead.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitsDumpResult obj, IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, this.streams, obj.streams);
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                CompilationUnitStreams.CompilationUnitsDumpResult compilationUnitsDumpResult = obj as CompilationUnitStreams.CompilationUnitsDumpResult;
                if (compilationUnitsDumpResult != null)
                {
                    return this.Equals(compilationUnitsDumpResult, comp);
                }

                return false;
            }
            /// <summary>
            /// IEquatable form. A null argument gives false, and otherwise the two maps are
            /// compared with ER generic equality.
            /// </summary>
            public bool Equals(CompilationUnitStreams.CompilationUnitsDumpResult obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    if (obj == null)
                    {
                        return false;
                    }

                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(this.streams, obj.streams);
                }
            }

            public sealed override bool Equals(object obj)
            {
                CompilationUnitStreams.CompilationUnitsDumpResult compilationUnitsDumpResult = obj as CompilationUnitStreams.CompilationUnitsDumpResult;
                if (compilationUnitsDumpResult != null)
                {
                    return this.Equals(compilationUnitsDumpResult);
                }

                return false;
            }
        }
        /// <summary>
        /// F# function object passed to Seq.filter over CompilationUnitsByFilePath. It keeps an
        /// entry only when its path, virtualized, made relative to ctx.workspaceRoot and
        /// canonicalized, is a non-empty string. CompilationUnitInfoProjection hashes that same
        /// string, so this filter is what keeps an empty path from becoming a file key in the
        /// by-path stream.
        /// </summary>
        [Serializable]
        internal sealed class NonEmptyPathFilter : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>, bool>
        {
            /// <summary>
            /// Captured context. Seq.filter is lazy, so this field is read when writeStream
            /// enumerates the sequence, not when the filter object is built.
            /// </summary>
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal NonEmptyPathFilter(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override bool Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo> kvp)
            {
                Vallavan.FileSystem.FilePath key = kvp.Key;
                Vallavan.FileSystem.FilePath virtualize = key.Virtualize;
                return !string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, virtualize.Name)));
            }
        }
        /// <summary>
        /// Maps one CompilationUnitsByFilePath entry to a CompilationUnitInfoRecord and its key
        /// values. The path goes through the same virtualize, workspaceRelative and canonicalize
        /// chain as NonEmptyPathFilter before composeFilePathKey. The module key is composed from
        /// the canonical text of info.ModuleId.
        /// </summary>
        [Serializable]
        internal sealed class CompilationUnitInfoProjection : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>, Tuple<CompilationUnitStreams.CompilationUnitInfoRecord, string[]>>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal CompilationUnitInfoProjection(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }

            public override Tuple<CompilationUnitStreams.CompilationUnitInfoRecord, string[]> Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo> kvp)
            {
                string filePathKeyResultKeyHex;
                // This chain must match the one in NonEmptyPathFilter step for step. Otherwise a
                // path the filter passed could still hash from a different string.
                Identity.FilePathKey filePathKeyResultString = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, kvp.Key.Virtualize.Name)));
                Identity.KeyHex filePathKeyResult = filePathKeyResultString.item;
                filePathKeyResultKeyHex = filePathKeyResult.item;
                Vallavan.Workspace.CompilationUnitInfo info = kvp.Value;
                string moduleKeyResultKeyHex;
                Identity.ModuleKey moduleKeyResultString = Identity.composeModuleKey(Normalization.canonicalModuleGuid(info.ModuleId.ToString()));
                Identity.KeyHex moduleKeyResult = moduleKeyResultString.item;
                moduleKeyResultKeyHex = moduleKeyResult.item;
                // The counts are the Length of the unit's F# lists, and Length walks each list, so
                // the cost grows with the list sizes. The key array holds the file key alone,
                // matching the single key name "filePathKey" that dumpCuByFilePath passes to
                // writeStream.
                return new Tuple<CompilationUnitStreams.CompilationUnitInfoRecord, string[]>(new CompilationUnitStreams.CompilationUnitInfoRecord(filePathKeyResultKeyHex, moduleKeyResultKeyHex, CompilationUnitStreams.namespaceKeyOf(info.NamespaceName), info.AlObjects.Length, info.Usings.Length, info.CompilerDirectives.Length, info.SkippedCode.Length), new string[]
                {
          filePathKeyResultKeyHex
                });
            }
        }
        /// <summary>
        /// Maps one CompilationUnitsByObject entry, keyed by an int, to a
        /// CompilationUnitByObjectRecord. The object key comes from Producer.objectKey with ctx and
        /// that int. The file key comes from the unit's Filestamp path. dumpCuByObject applies no
        /// path filter, so every entry reaches this projection.
        /// </summary>
        [Serializable]
        internal sealed class ObjectRecordProjection : FSharpFunc<KeyValuePair<int, Vallavan.Workspace.CompilationUnitInfo>, Tuple<CompilationUnitStreams.CompilationUnitByObjectRecord, string[]>>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal ObjectRecordProjection(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }

            public override Tuple<CompilationUnitStreams.CompilationUnitByObjectRecord, string[]> Invoke(KeyValuePair<int, Vallavan.Workspace.CompilationUnitInfo> kvp)
            {
                string objectKeyResultKeyHex;
                Identity.ObjectKey objectKeyResultString = Producer.objectKey(ctx, kvp.Key);
                Identity.KeyHex objectKeyResult = objectKeyResultString.item;
                objectKeyResultKeyHex = objectKeyResult.item;
                Vallavan.Workspace.CompilationUnitInfo info = kvp.Value;
                string fileKeyResultKeyHex;
                // The file key is built from the unit's own Filestamp path, so it is the same key
                // the by-path streams compute for that file whenever the two paths canonicalize
                // alike.
                Identity.FilePathKey fileKeyResultString = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, info.Filestamp.Path.Virtualize.Name)));
                Identity.KeyHex fileKeyResult = fileKeyResultString.item;
                fileKeyResultKeyHex = fileKeyResult.item;
                string moduleKeyResultKeyHex;
                Identity.ModuleKey moduleKeyResultString = Identity.composeModuleKey(Normalization.canonicalModuleGuid(info.ModuleId.ToString()));
                Identity.KeyHex moduleKeyResult = moduleKeyResultString.item;
                moduleKeyResultKeyHex = moduleKeyResult.item;
                // The key array is the object key alone, in line with the single key name
                // "objectKey" given in dumpCuByObject.
                return new Tuple<CompilationUnitStreams.CompilationUnitByObjectRecord, string[]>(new CompilationUnitStreams.CompilationUnitByObjectRecord(objectKeyResultKeyHex, fileKeyResultKeyHex, moduleKeyResultKeyHex), new string[]
                {
          objectKeyResultKeyHex
                });
            }
        }
        /// <summary>
        /// Same empty-path test as NonEmptyPathFilter, typed for the FilePath-to-Guid entries of
        /// CompilationUnitModuleRelationship. Only the path is examined.
        /// </summary>
        [Serializable]
        internal sealed class NonEmptyGuidPathFilter : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Guid>, bool>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal NonEmptyGuidPathFilter(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override bool Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Guid> kvp)
            {
                Vallavan.FileSystem.FilePath key = kvp.Key;
                Vallavan.FileSystem.FilePath virtualize = key.Virtualize;
                return !string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, virtualize.Name)));
            }
        }
        /// <summary>
        /// Builds a CuModuleRelationshipRecord from a FilePath and its Guid. The Guid's ToString
        /// gives the standard hyphenated 32-digit form, which is canonicalized and composed into a
        /// module key.
        /// </summary>
        [Serializable]
        internal sealed class ModuleRelationshipProjection : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Guid>, Tuple<CompilationUnitStreams.CuModuleRelationshipRecord, string[]>>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal ModuleRelationshipProjection(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override Tuple<CompilationUnitStreams.CuModuleRelationshipRecord, string[]> Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Guid> kvp)
            {
                string filePathKeyResultKeyHex;
                Identity.FilePathKey filePathKeyResultString = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, kvp.Key.Virtualize.Name)));
                Identity.KeyHex filePathKeyResult = filePathKeyResultString.item;
                filePathKeyResultKeyHex = filePathKeyResult.item;
                string filePathKeyResultKeyHex1 = filePathKeyResultKeyHex;
                string moduleKeyResultKeyHex;
                // The module Guid comes straight from the map value, so this stream reflects the
                // relationship map even when a unit's own ModuleId differs.
                Identity.ModuleKey moduleKeyResultString = Identity.composeModuleKey(Normalization.canonicalModuleGuid(kvp.Value.ToString()));
                Identity.KeyHex moduleKeyResult = moduleKeyResultString.item;
                moduleKeyResultKeyHex = moduleKeyResult.item;
                return new Tuple<CompilationUnitStreams.CuModuleRelationshipRecord, string[]>(new CompilationUnitStreams.CuModuleRelationshipRecord(filePathKeyResultKeyHex1, moduleKeyResultKeyHex), new string[]
                {
          filePathKeyResultKeyHex
                });
            }

        }
        /// <summary>
        /// Empty-path test for CompilationUnitFilesByFilePath entries. It keeps the same rule as
        /// the other filters so that file keys are only composed from non-empty canonical paths.
        /// </summary>
        [Serializable]
        internal sealed class NonEmptyFileFilter : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile>, bool>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal NonEmptyFileFilter(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override bool Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile> kvp)
            {
                Vallavan.FileSystem.FilePath key = kvp.Key;
                Vallavan.FileSystem.FilePath virtualize = key.Virtualize;
                return !string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, virtualize.Name)));
            }
        }
        /// <summary>
        /// Maps a CompilationUnitFilesByFilePath entry to a CuFileRecord. Besides the two keys, it
        /// reads the unit type, the parse outcome from parseErrorInfo and the Filestamp length. A
        /// file whose parse failed therefore still produces a row, with hasParseError set.
        /// </summary>
        [Serializable]
        internal sealed class FileRecordProjection : FSharpFunc<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile>, Tuple<CompilationUnitStreams.CuFileRecord, string[]>>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal FileRecordProjection(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override Tuple<CompilationUnitStreams.CuFileRecord, string[]> Invoke(KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile> kvp)
            {
                string filePathKeyResultKeyHex;
                Identity.FilePathKey filePathKeyResultString = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, kvp.Key.Virtualize.Name)));
                Identity.KeyHex filePathKeyResult = filePathKeyResultString.item;
                filePathKeyResultKeyHex = filePathKeyResult.item;
                Vallavan.Workspace.CompilationUnitFile cuf = kvp.Value;
                string moduleKeyResultKeyHex;
                Identity.ModuleKey moduleKeyResultString = Identity.composeModuleKey(Normalization.canonicalModuleGuid(cuf.ModuleId.ToString()));
                Identity.KeyHex moduleKeyResult = moduleKeyResultString.item;
                moduleKeyResultKeyHex = moduleKeyResult.item;
                // Called once so that the flag and the exception name in the row always describe
                // the same parse result.
                Tuple<bool, string> parseErrorInfoResult = CompilationUnitStreams.parseErrorInfo(cuf);
                bool hasErrorPe = parseErrorInfoResult.Item1;
                string parseErrorTypeName = parseErrorInfoResult.Item2;
                // The key array is the file key alone, paired with "filePathKey" in
                // dumpCuFilesByFilePath.
                return new Tuple<CompilationUnitStreams.CuFileRecord, string[]>(new CompilationUnitStreams.CuFileRecord(filePathKeyResultKeyHex, moduleKeyResultKeyHex, CompilationUnitStreams.cuTypeText(cuf.Type), hasErrorPe, parseErrorTypeName, cuf.Filestamp.Length), new string[]
                {
          filePathKeyResultKeyHex
                });
            }
        }
        /// <summary>
        /// Object-keyed counterpart of FileRecordProjection. It takes the object key from
        /// Producer.objectKey and the file key from the Filestamp path, and uses only the flag from
        /// parseErrorInfo.
        /// </summary>
        [Serializable]
        internal sealed class FileByObjectRecordProjection : FSharpFunc<KeyValuePair<int, Vallavan.Workspace.CompilationUnitFile>, Tuple<CompilationUnitStreams.CuFileByObjectRecord, string[]>>
        {
            public Producer.WorkspaceContext ctx;
            [DebuggerNonUserCode]
            internal FileByObjectRecordProjection(Producer.WorkspaceContext ctx)
            {
                this.ctx = ctx;
            }
            public override Tuple<CompilationUnitStreams.CuFileByObjectRecord, string[]> Invoke(KeyValuePair<int, Vallavan.Workspace.CompilationUnitFile> kvp)
            {
                string objectKeyResultKeyHex;
                Identity.ObjectKey objectKeyResultString = Producer.objectKey(ctx, kvp.Key);
                Identity.KeyHex objectKeyResult = objectKeyResultString.item;
                objectKeyResultKeyHex = objectKeyResult.item;
                Vallavan.Workspace.CompilationUnitFile cuf = kvp.Value;
                string fileKeyResultKeyHex;
                Identity.FilePathKey fileKeyResultString = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, cuf.Filestamp.Path.Virtualize.Name)));
                Identity.KeyHex fileKeyResult = fileKeyResultString.item;
                fileKeyResultKeyHex = fileKeyResult.item;
                string moduleKeyResultKeyHex;
                Identity.ModuleKey moduleKeyResultString = Identity.composeModuleKey(Normalization.canonicalModuleGuid(cuf.ModuleId.ToString()));
                Identity.KeyHex moduleKeyResult = moduleKeyResultString.item;
                moduleKeyResultKeyHex = moduleKeyResult.item;
                // Only Item1 is read, because CuFileByObjectRecord has no column for the exception
                // type name.
                Tuple<bool, string> parseErrorInfoResult = CompilationUnitStreams.parseErrorInfo(cuf);
                bool hasErrorPe = parseErrorInfoResult.Item1;
                return new Tuple<CompilationUnitStreams.CuFileByObjectRecord, string[]>(new CompilationUnitStreams.CuFileByObjectRecord(objectKeyResultKeyHex, fileKeyResultKeyHex, moduleKeyResultKeyHex, CompilationUnitStreams.cuTypeText(cuf.Type), hasErrorPe, cuf.Filestamp.Length), new string[]
                {
          objectKeyResultKeyHex
                });
            }
        }
        /// <summary>
        /// Writes the compilationUnitsByFilePath stream. Seq.filter and Seq.map are lazy, so
        /// neither the path filter nor the projection runs until writeStream enumerates rows1. ctx
        /// and the index data must stay unchanged until that happens. The key name array lines up
        /// with the one-element key arrays the projection emits.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuByFilePath(Producer.WorkspaceContext ctx)
        {
            CompilationUnitStreams.CompilationUnitInfoProjection filePathKeyInput = new CompilationUnitStreams.CompilationUnitInfoProjection(ctx);
            // The filter is applied before the map, so CompilationUnitInfoProjection never sees an
            // entry whose canonical path is empty.
            IEnumerable<Tuple<CompilationUnitStreams.CompilationUnitInfoRecord, string[]>> rows1 = SeqModule.Map<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>, Tuple<CompilationUnitStreams.CompilationUnitInfoRecord, string[]>>(filePathKeyInput, SeqModule.Filter<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>>(new CompilationUnitStreams.NonEmptyPathFilter(ctx), ctx.index.Data.CompilationUnitsByFilePath));
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CompilationUnitInfoRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitsByFilePath", new string[]
            {
        "filePathKey"
            }, rows1);
        }
        /// <summary>
        /// Writes compilationUnitsByObject from every CompilationUnitsByObject entry, with no
        /// filter. The key name "objectKey" matches the projection's key array, and the mapping is
        /// lazy, as in dumpCuByFilePath.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuByObject(Producer.WorkspaceContext ctx)
        {
            IEnumerable<Tuple<CompilationUnitStreams.CompilationUnitByObjectRecord, string[]>> rows2 = SeqModule.Map<KeyValuePair<int, Vallavan.Workspace.CompilationUnitInfo>, Tuple<CompilationUnitStreams.CompilationUnitByObjectRecord, string[]>>(new CompilationUnitStreams.ObjectRecordProjection(ctx), ctx.index.Data.CompilationUnitsByObject);
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CompilationUnitByObjectRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitsByObject", new string[]
            {
        "objectKey"
            }, rows2);
        }
        /// <summary>
        /// Writes compilationUnitModuleRelationship. Entries with an empty canonical path are
        /// filtered out before projection, and each remaining pair becomes one row keyed by its
        /// file key.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuModuleRelationship(Producer.WorkspaceContext ctx)
        {
            CompilationUnitStreams.ModuleRelationshipProjection filePathKeyInput = new CompilationUnitStreams.ModuleRelationshipProjection(ctx);
            IEnumerable<Tuple<CompilationUnitStreams.CuModuleRelationshipRecord, string[]>> rows3 = SeqModule.Map<KeyValuePair<Vallavan.FileSystem.FilePath, Guid>, Tuple<CompilationUnitStreams.CuModuleRelationshipRecord, string[]>>(filePathKeyInput, SeqModule.Filter<KeyValuePair<Vallavan.FileSystem.FilePath, Guid>>(new CompilationUnitStreams.NonEmptyGuidPathFilter(ctx), ctx.index.Data.CompilationUnitModuleRelationship));
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuModuleRelationshipRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitModuleRelationship", new string[]
            {
        "filePathKey"
            }, rows3);
        }
        /// <summary>
        /// Reads the file's CompilationUnit result. An Error gives true and the short name of the
        /// exception's runtime type, for example "FormatException" for a System.FormatException. An
        /// Ok result gives false and null. Only whether parsing succeeded is used; the parsed unit
        /// itself is not read.
        /// </summary>
        internal static Tuple<bool, string> parseErrorInfo(Vallavan.Workspace.CompilationUnitFile cuf)
        {
            FSharpResult<Vallavan.Workspace.CompilationUnitInfo, Exception> compilationUnitResult = cuf.CompilationUnit;
            if (compilationUnitResult.IsError)
            {
                Exception exn = compilationUnitResult.ErrorValue;
                // GetType().Name is the simple type name, without its namespace, so two exception
                // types with the same name in different namespaces would produce the same text.
                return new Tuple<bool, string>(true, exn.GetType().Name);
            }
            else
            {
                return new Tuple<bool, string>(false, null);
            }
        }
        /// <summary>
        /// Writes compilationUnitFilesByFilePath. Files with an empty canonical path are filtered
        /// out, and the rest are projected lazily by FileRecordProjection when writeStream
        /// enumerates them.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuFilesByFilePath(Producer.WorkspaceContext ctx)
        {
            CompilationUnitStreams.FileRecordProjection filePathKeyInput = new CompilationUnitStreams.FileRecordProjection(ctx);
            IEnumerable<Tuple<CompilationUnitStreams.CuFileRecord, string[]>> rows4 = SeqModule.Map<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile>, Tuple<CompilationUnitStreams.CuFileRecord, string[]>>(filePathKeyInput, SeqModule.Filter<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitFile>>(new CompilationUnitStreams.NonEmptyFileFilter(ctx), ctx.index.Data.CompilationUnitFilesByFilePath));
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuFileRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitFilesByFilePath", new string[]
            {
        "filePathKey"
            }, rows4);
        }
        /// <summary>
        /// Writes compilationUnitFilesByObject from every CompilationUnitFilesByObject entry, keyed
        /// by "objectKey", without a path filter.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuFilesByObject(Producer.WorkspaceContext ctx)
        {
            IEnumerable<Tuple<CompilationUnitStreams.CuFileByObjectRecord, string[]>> rows5 = SeqModule.Map<KeyValuePair<int, Vallavan.Workspace.CompilationUnitFile>, Tuple<CompilationUnitStreams.CuFileByObjectRecord, string[]>>(new CompilationUnitStreams.FileByObjectRecordProjection(ctx), ctx.index.Data.CompilationUnitFilesByObject);
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuFileByObjectRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitFilesByObject", new string[]
            {
        "objectKey"
            }, rows5);
        }
        /// <summary>
        /// Formats an ordinal with at least six digits and leading zeros, so 7 becomes "000007" and
        /// 123456 stays "123456". The zero padding makes ordinal string order match numeric order
        /// for values 0 to 999999. The per-file dump loops build the same text inline with
        /// ToString("D6").
        /// </summary>
        internal static string ordKey(int i)
        {
            return i.ToString("D6");
        }

        /// <summary>
        /// Writes compilationUnitAlObjects with one row for each AL object of each unit in
        /// CompilationUnitsByFilePath. Unlike the map-based dumps, it builds all rows eagerly into
        /// a List by walking each unit's AlObjects F# list head by head, with idx counting from
        /// zero in each file. Each row's key values are the file key and the six-digit ordinal,
        /// matching the two key names passed to writeStream.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuAlObjects(Producer.WorkspaceContext ctx)
        {
            List<Tuple<CompilationUnitStreams.CuAlObjectRecord, string[]>> cs = new List<Tuple<CompilationUnitStreams.CuAlObjectRecord, string[]>>();
            // The enumerator is disposed in the finally block even when composing a key or
            // building a record throws part way through.
            IEnumerator<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>> enumerator = ctx.index.Data.CompilationUnitsByFilePath.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo> enum1 = enumerator.Current;
                    Vallavan.FileSystem.FilePath v = enum1.Key.Virtualize;
                    // Same empty-path rule as the filter classes. A file whose canonical path is
                    // empty contributes no rows and never reaches the per-file counter.
                    if (string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, v.Name))))
                    {
                        continue;
                    }
                    string fileKey;
                    // The canonical path is computed again here for the key. It must come from the
                    // same chain of calls as the test above, so that only non-empty strings are
                    // composed into keys.
                    Identity.FilePathKey fileKeyInput = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, enum1.Key.Virtualize.Name)));
                    fileKey = fileKeyInput.item.item;
                    // idx restarts at 0 for every file, so ordinals are positions within one file,
                    // not across the whole stream.
                    int idx = 0;
                    FSharpList<Vallavan.Workspace.AlObjectInfo> forLoopVar = enum1.Value.AlObjects;
                    // The loop runs only while the list is non-empty, so HeadOrDefault always
                    // returns a real element and TailOrNull always returns the next list.
                    while (!forLoopVar.IsEmpty)
                    {
                        Vallavan.Workspace.AlObjectInfo obj1 = forLoopVar.HeadOrDefault;
                        Vallavan.Syntax.ObjectReference nameRef = obj1.NameReference;
                        // TryGetObjectName returns a value option. ValueNone becomes a null name
                        // in the record rather than an empty string.
                        FSharpValueOption<string> nameOpt = Vallavan.Syntax.Typex_Reference.TryGetObjectName(nameRef.Reference);
                        string name = nameOpt.IsSome ? nameOpt.Value : null;
                        Nullable<int> oidOpt;
                        // The id is set only when IdReference is Some and its Reference is the
                        // IdReference case. For example, an IdReference carrying id 50000 gives
                        // objectId 50000. A missing IdReference, or any other reference case,
                        // leaves objectId null.
                        FSharpOption<Vallavan.Syntax.ObjectReference> srcIds = obj1.IdReference;
                        if (srcIds != null)
                        {
                            Vallavan.Syntax.ObjectReference idRefV = srcIds.Value;
                            Vallavan.Syntax.Reference refObject = idRefV.Reference;
                            if (refObject.IsIdReference)
                            {
                                oidOpt = new Nullable<int>(refObject.id);
                            }
                            else
                            {
                                oidOpt = new Nullable<int>();
                            }
                        }
                        else
                        {
                            oidOpt = new Nullable<int>();
                        }

                        Nullable<int> oid = oidOpt;
                        string s1 = fileKey;
                        int i = idx;
                        // CanonicalName turns the object type of the name reference into the text
                        // stored in objectType.
                        string kindName = Vallavan.Syntax.Typex_ObjectType.CanonicalName(nameRef.Type);
                        string s2 = name;
                        Nullable<int> o = oid;
                        // The start uses StartPosition.StartIndex and the stop uses
                        // StopPosition.StopIndex, so the two offsets come from separate position
                        // values on the object.
                        CompilationUnitStreams.CuAlObjectRecord item = new CompilationUnitStreams.CuAlObjectRecord(s1, i, kindName, s2, o, obj1.StartPosition.StartIndex, obj1.StopPosition.StopIndex);
                        List<Tuple<CompilationUnitStreams.CuAlObjectRecord, string[]>> t = cs;
                        CompilationUnitStreams.CuAlObjectRecord item1 = item;
                        // Key values for this row. For example, the third object in a file yields
                        // the file key followed by "000002".
                        string[] data = new string[] { fileKey, idx.ToString("D6") };
                        t.Add(new Tuple<CompilationUnitStreams.CuAlObjectRecord, string[]>(item1, data));
                        idx++;
                        forLoopVar = forLoopVar.TailOrNull;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            // writeStream receives the fully built list, with rows grouped by file in dictionary
            // enumeration order and by ordinal within each file.
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuAlObjectRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitAlObjects", new string[] { "filePathKey", "ordinal" }, cs);
        }

        /// <summary>
        /// Maps a directive case to its kind text by testing the cases one after another. Anything
        /// that is none of the eight named cases falls through to "Undef". A new directive case
        /// added to the syntax type needs a branch here, or its rows are written with kind Undef.
        /// </summary>
        internal static string compilerDirectiveKindText(Vallavan.Syntax.CompilerDirective d)
        {
            if (d.IsPreprocessorIf)
            {
                return "If";
            }
            else
            {
                if (d.IsPreprocessorElif)
                {
                    return "Elif";
                }
                else
                {
                    if (d.IsPreprocessorElse)
                    {
                        return "Else";
                    }
                    else
                    {
                        if (d.IsPreprocessorEndif)
                        {
                            return "Endif";
                        }
                        else
                        {
                            if (d.IsPreprocessorRegion)
                            {
                                return "Region";
                            }
                            else
                            {
                                if (d.IsPreprocessorEndregion)
                                {
                                    return "EndRegion";
                                }
                                else
                                {
                                    if (d.IsPreprocessorPragma)
                                    {
                                        return "Pragma";
                                    }
                                    else
                                    {
                                        if (d.IsPreprocessorDefine)
                                        {
                                            return "Define";
                                        }
                                        else
                                        {
                                            // Reached for the Undef case and for any case not
                                            // tested above.
                                            return "Undef";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes compilationUnitCompilerDirectives using the same eager per-file walk as
        /// dumpCuAlObjects, this time over each unit's CompilerDirectives list. It skips empty
        /// canonical paths, restarts the ordinal per file and keys each row by file key and
        /// six-digit ordinal.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuCompilerDirectives(Producer.WorkspaceContext ctx)
        {
            List<Tuple<CompilationUnitStreams.CuCompilerDirectiveRecord, string[]>> cs = new List<Tuple<CompilationUnitStreams.CuCompilerDirectiveRecord, string[]>>();
            IEnumerator<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>> enumerator = ctx.index.Data.CompilationUnitsByFilePath.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo> enum1 = enumerator.Current;
                    Vallavan.FileSystem.FilePath v = enum1.Key.Virtualize;
                    if (string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, v.Name))))
                    {
                        continue;
                    }
                    string fileKey;
                    Identity.FilePathKey fileKeyInput = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, enum1.Key.Virtualize.Name)));
                    fileKey = fileKeyInput.item.item;
                    int idx = 0;
                    // The directives are visited in list order, so a directive's ordinal is its
                    // index in that list.
                    FSharpList<Vallavan.Syntax.CompilerDirective> forLoopVar = enum1.Value.CompilerDirectives;
                    while (!forLoopVar.IsEmpty)
                    {
                        Vallavan.Syntax.CompilerDirective d = forLoopVar.HeadOrDefault;
                        // The offsets come from the directive's CompilationUnitPosition, and both
                        // flags are read straight off the directive.
                        Vallavan.Syntax.CompilationUnitPosition item = d.CompilationUnitPosition;
                        CompilationUnitStreams.CuCompilerDirectiveRecord item1 = new CompilationUnitStreams.CuCompilerDirectiveRecord(fileKey, idx, compilerDirectiveKindText(d), d.HasPreprocessorSymbol, d.RelatesToConditionalCompilation, item.StartOffset, item.EndOffset);
                        List<Tuple<CompilationUnitStreams.CuCompilerDirectiveRecord, string[]>> t = cs;
                        CompilationUnitStreams.CuCompilerDirectiveRecord item2 = item1;
                        // Same key shape as the AL object rows: file key and then the zero-padded
                        // ordinal.
                        string[] data = new string[] { fileKey, idx.ToString("D6") };
                        t.Add(new Tuple<CompilationUnitStreams.CuCompilerDirectiveRecord, string[]>(item2, data));
                        idx++;
                        forLoopVar = forLoopVar.TailOrNull;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuCompilerDirectiveRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitCompilerDirectives", new string[] { "filePathKey", "ordinal" }, cs);
        }
        /// <summary>
        /// Writes compilationUnitSkippedCode with one row per skipped-code region of each unit. It
        /// uses the same empty-path skip, per-file ordinal and disposal in finally as the other
        /// eager dumps.
        /// </summary>
        internal static ValueTuple<int, string> dumpCuSkippedCode(Producer.WorkspaceContext ctx)
        {
            List<Tuple<CompilationUnitStreams.CuSkippedCodeRecord, string[]>> cs = new List<Tuple<CompilationUnitStreams.CuSkippedCodeRecord, string[]>>();
            IEnumerator<KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo>> enumerator = ctx.index.Data.CompilationUnitsByFilePath.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<Vallavan.FileSystem.FilePath, Vallavan.Workspace.CompilationUnitInfo> enum1 = enumerator.Current;
                    Vallavan.FileSystem.FilePath v = enum1.Key.Virtualize;

                    if (string.IsNullOrEmpty(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, v.Name))))
                    {
                        continue;
                    }

                    string fileKey;
                    Identity.FilePathKey fileKeyInput = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, enum1.Key.Virtualize.Name)));
                    fileKey = fileKeyInput.item.item;
                    int idx = 0;
                    FSharpList<Vallavan.Syntax.SkippedCode> forLoopVar = enum1.Value.SkippedCode;
                    while (!forLoopVar.IsEmpty)
                    {
                        Vallavan.Syntax.SkippedCode o = forLoopVar.HeadOrDefault;

                        // Item is the position carried by the skipped-code value. Only its start
                        // and end offsets are written.
                        Vallavan.Syntax.CompilationUnitPosition item = o.Item;

                        CompilationUnitStreams.CuSkippedCodeRecord item1 = new CompilationUnitStreams.CuSkippedCodeRecord(fileKey, idx, item.StartOffset, item.EndOffset);
                        List<Tuple<CompilationUnitStreams.CuSkippedCodeRecord, string[]>> t = cs;
                        CompilationUnitStreams.CuSkippedCodeRecord item2 = item1;
                        // The key values pair the file key with the six-digit ordinal, so for
                        // example the first region of a file gets "000000".
                        string[] data = new string[] { fileKey, idx.ToString("D6") };
                        t.Add(new Tuple<CompilationUnitStreams.CuSkippedCodeRecord, string[]>(item2, data));
                        idx++;
                        forLoopVar = forLoopVar.TailOrNull;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return CompilationUnitStreams.writeStream<CompilationUnitStreams.CuSkippedCodeRecord>(ctx, "symbolIndex/compilationUnits/compilationUnitSkippedCode", new string[] { "filePathKey", "ordinal" }, cs);
        }
        /// <summary>
        /// Hashes a CompilationUnitInfoRecord by folding its fields in reverse order, from
        /// skippedCodeCount to filePathKey. Each step sets num to the constant plus the field hash
        /// plus num shifted left by 6 and right by 2. Ints serve as their own hash, and strings use
        /// string.GetHashCode with null as 0.
        /// </summary>
        internal static int ComputeInfoRecordHash(CompilationUnitStreams.CompilationUnitInfoRecord _this, Unit unitVar0)
        {
            int num = 0;
            // Worked first step: with skippedCodeCount 3 and num 0, the shifts add nothing, so num
            // becomes the constant plus 3.
            num = -1640531527 + (_this.skippedCodeCount + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.compilerDirectivesCount + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.usingsCount + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.alObjectCount + ((num << 6) + (num >> 2)));
            int num1 = -1640531527;
            string s = _this.namespaceKey;
            int num2 = (s != null ? s.GetHashCode() : 0);
            num = num1 + (num2 + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            string s1 = _this.moduleKey;
            int num4 = (s1 != null ? s1.GetHashCode() : 0);
            num = num3 + (num4 + ((num << 6) + (num >> 2)));
            int num5 = -1640531527;
            string s2 = _this.filePathKey;
            int num6 = (s2 != null ? s2.GetHashCode() : 0);
            num = num5 + (num6 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Tie-breaker for CuFileRecord.CompareTo once filePathKey matches. It compares moduleKey,
        /// type, hasParseError, parseErrorType and length in that order and stops at the first
        /// difference. Strings use CompareOrdinal, and booleans count false as 0 and true as 1, so
        /// a file without a parse error sorts before one with.
        /// </summary>
        internal static int CompareFileRecords(CompilationUnitStreams.CuFileRecord _this, CompilationUnitStreams.CuFileRecord obj, Unit unitVar0)
        {
            int num;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            num = string.CompareOrdinal(_this.moduleKey, obj.moduleKey);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0)
                {
                    return num;
                }
                else
                {
                    IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                    int num1 = string.CompareOrdinal(_this.type, obj.type);
                    if (num1 < 0)
                    {
                        return num1;
                    }
                    else
                    {
                        if (num1 > 0)
                        {
                            return num1;
                        }
                        else
                        {
                            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                            int num2;
                            bool flag = _this.hasParseError;
                            bool flag1 = obj.hasParseError;
                            // Example: if this record has an error and obj does not, the result is
                            // 1 - 0 = 1, so this record sorts after obj.
                            num2 = (flag ? 1 : 0) - (flag1 ? 1 : 0);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                                    int num3 = string.CompareOrdinal(_this.parseErrorType, obj.parseErrorType);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                                            long num4 = _this.length;
                                            long num5 = obj.length;
                                            // Lengths use the same two-test pattern and return -1,
                                            // 0 or 1. For example, 100 against 250 gives 0 - 1 =
                                            // -1.
                                            return (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same field order and results as CompareFileRecords, used by the structural CompareTo.
        /// The two must be changed together, or the two CompareTo overloads would order records
        /// differently.
        /// </summary>
        internal static int CompareFileRecordsDirect(CompilationUnitStreams.CuFileRecord _this, CompilationUnitStreams.CuFileRecord objTemp, Unit unitVar0)
        {
            int num = string.CompareOrdinal(_this.moduleKey, objTemp.moduleKey);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0)
                {
                    return num;
                }
                else
                {
                    int num1 = string.CompareOrdinal(_this.type, objTemp.type);
                    if (num1 < 0)
                    {
                        return num1;
                    }
                    else
                    {
                        if (num1 > 0)
                        {
                            return num1;
                        }
                        else
                        {
                            int num2;
                            bool flag = _this.hasParseError;
                            bool flag1 = objTemp.hasParseError;
                            num2 = (flag ? 1 : 0) - (flag1 ? 1 : 0);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    int num3 = string.CompareOrdinal(_this.parseErrorType, objTemp.parseErrorType);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            long num4 = _this.length;
                                            long num5 = objTemp.length;
                                            return (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Folds length, parseErrorType, hasParseError, type, moduleKey and filePathKey, in reverse
        /// declaration order, with the shared mixing step.
        /// </summary>
        internal static int ComputeFileRecordHash(CompilationUnitStreams.CuFileRecord _this, Unit unitVar0)
        {
            int num = 0;
            int num1 = -1640531527;
            long num2 = _this.length;
            // The long length is reduced to an int by XOR of its low and high 32-bit halves. A
            // length of 5 gives 5 ^ 0 = 5, while 4294967296 gives 0 ^ 1 = 1.
            num = num1 + (((int)num2 ^ (int)(num2 >> 32)) + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            string s = _this.parseErrorType;
            int num4 = (s != null ? s.GetHashCode() : 0);
            num = num3 + (num4 + ((num << 6) + (num >> 2)));
            // The flag contributes 1 when set and 0 otherwise.
            num = -1640531527 + ((_this.hasParseError ? 1 : 0) + ((num << 6) + (num >> 2)));
            int num5 = -1640531527;
            string s1 = _this.type;
            int num6 = (s1 != null ? s1.GetHashCode() : 0);
            num = num5 + (num6 + ((num << 6) + (num >> 2)));
            int num7 = -1640531527;
            string s2 = _this.moduleKey;
            int num8 = (s2 != null ? s2.GetHashCode() : 0);
            num = num7 + (num8 + ((num << 6) + (num >> 2)));
            int num9 = -1640531527;
            string s3 = _this.filePathKey;
            int num10 = (s3 != null ? s3.GetHashCode() : 0);
            num = num9 + (num10 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Tie-breaker for CuFileByObjectRecord.CompareTo after objectKey. It compares filePathKey,
        /// moduleKey and type with CompareOrdinal, then hasParseError as 0 or 1, then length with
        /// the -1, 0 or 1 pattern.
        /// </summary>
        internal static int CompareFileByObjectRecords(CompilationUnitStreams.CuFileByObjectRecord _this, CompilationUnitStreams.CuFileByObjectRecord obj, Unit unitVar0)
        {
            int num;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            num = string.CompareOrdinal(_this.filePathKey, obj.filePathKey);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0)
                {
                    return num;
                }
                else
                {
                    IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                    int num1 = string.CompareOrdinal(_this.moduleKey, obj.moduleKey);
                    if (num1 < 0)
                    {
                        return num1;
                    }
                    else
                    {
                        if (num1 > 0)
                        {
                            return num1;
                        }
                        else
                        {
                            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                            int num2 = string.CompareOrdinal(_this.type, obj.type);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                                    int num3;
                                    bool flag = _this.hasParseError;
                                    bool flag1 = obj.hasParseError;
                                    num3 = (flag ? 1 : 0) - (flag1 ? 1 : 0);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                                            long num4 = _this.length;
                                            long num5 = obj.length;
                                            return (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same order and arithmetic as CompareFileByObjectRecords, used by the structural
        /// CompareTo. The two must stay identical so that both overloads agree.
        /// </summary>
        internal static int CompareFileByObjectRecordsDirect(CompilationUnitStreams.CuFileByObjectRecord _this, CompilationUnitStreams.CuFileByObjectRecord objTemp, Unit unitVar0)
        {
            int num = string.CompareOrdinal(_this.filePathKey, objTemp.filePathKey);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0)
                {
                    return num;
                }
                else
                {
                    int num1 = string.CompareOrdinal(_this.moduleKey, objTemp.moduleKey);
                    if (num1 < 0)
                    {
                        return num1;
                    }
                    else
                    {
                        if (num1 > 0)
                        {
                            return num1;
                        }
                        else
                        {
                            int num2 = string.CompareOrdinal(_this.type, objTemp.type);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    int num3;
                                    bool flag = _this.hasParseError;
                                    bool flag1 = objTemp.hasParseError;
                                    num3 = (flag ? 1 : 0) - (flag1 ? 1 : 0);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            long num4 = _this.length;
                                            long num5 = objTemp.length;
                                            return (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Folds length, hasParseError, type, moduleKey, filePathKey and objectKey, in reverse
        /// declaration order. length is reduced to an int by XOR-ing its halves as in
        /// ComputeFileRecordHash. There is no parseErrorType step because this record has no such
        /// field.
        /// </summary>
        internal static int ComputeFileByObjectRecordHash(CompilationUnitStreams.CuFileByObjectRecord _this, Unit unitVar0)
        {
            int num = 0;
            int num1 = -1640531527;
            long num2 = _this.length;
            num = num1 + (((int)num2 ^ (int)(num2 >> 32)) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((_this.hasParseError ? 1 : 0) + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            string s = _this.type;
            int num4 = (s != null ? s.GetHashCode() : 0);
            num = num3 + (num4 + ((num << 6) + (num >> 2)));
            int num5 = -1640531527;
            string s1 = _this.moduleKey;
            int num6 = (s1 != null ? s1.GetHashCode() : 0);
            num = num5 + (num6 + ((num << 6) + (num >> 2)));
            int num7 = -1640531527;
            string s2 = _this.filePathKey;
            int num8 = (s2 != null ? s2.GetHashCode() : 0);
            num = num7 + (num8 + ((num << 6) + (num >> 2)));
            int num9 = -1640531527;
            string s3 = _this.objectKey;
            int num10 = (s3 != null ? s3.GetHashCode() : 0);
            num = num9 + (num10 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Folds stopOffset, startOffset, objectId, name, objectType, ordinal and filePathKey in
        /// that order. objectId is the only field hashed through F# generic hashing with comp,
        /// because it is a nullable int. The other fields use their int values or
        /// string.GetHashCode.
        /// </summary>
        internal static int ComputeAlObjectRecordHash(IEqualityComparer comp, CompilationUnitStreams.CuAlObjectRecord _this, Unit unitVar0)
        {
            int num = 0;
            num = -1640531527 + (_this.stopOffset + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.startOffset + ((num << 6) + (num >> 2)));
            // Because this goes through comp, the result stays consistent with the structural
            // Equals, which compares objectId through the same comparer.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp, _this.objectId) + ((num << 6) + (num >> 2)));
            int num1 = -1640531527;
            string s = _this.name;
            int num2 = (s != null ? s.GetHashCode() : 0);
            num = num1 + (num2 + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            string s1 = _this.objectType;
            int num4 = (s1 != null ? s1.GetHashCode() : 0);
            num = num3 + (num4 + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.ordinal + ((num << 6) + (num >> 2)));
            int num5 = -1640531527;
            string s2 = _this.filePathKey;
            int num6 = (s2 != null ? s2.GetHashCode() : 0);
            num = num5 + (num6 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Folds endOffset, startOffset, both flags as 1 or 0, kind, ordinal and filePathKey. Two
        /// directives that differ only in which flag is set still differ here, because the flags
        /// enter at different steps and are shifted by different amounts.
        /// </summary>
        internal static int ComputeCompilerDirectiveRecordHash(CompilationUnitStreams.CuCompilerDirectiveRecord _this, Unit unitVar0)
        {
            int num = 0;
            num = -1640531527 + (_this.endOffset + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.startOffset + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((_this.relatesToConditionalCompilation ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((_this.hasPreprocessorSymbol ? 1 : 0) + ((num << 6) + (num >> 2)));
            int num1 = -1640531527;
            string s = _this.kind;
            int num2 = (s != null ? s.GetHashCode() : 0);
            num = num1 + (num2 + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.ordinal + ((num << 6) + (num >> 2)));
            int num3 = -1640531527;
            string s1 = _this.filePathKey;
            int num4 = (s1 != null ? s1.GetHashCode() : 0);
            num = num3 + (num4 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Compares two skipped-code records once the caller knows _this is present. A null obj
        /// gives 1. Otherwise it compares filePathKey with CompareOrdinal, then ordinal,
        /// startOffset and endOffset as ints, each returning -1, 0 or 1.
        /// </summary>
        internal static int CompareSkippedCodeRecords(CompilationUnitStreams.CuSkippedCodeRecord _this, CompilationUnitStreams.CuSkippedCodeRecord obj, Unit unitVar0)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                num = string.CompareOrdinal(_this.filePathKey, obj.filePathKey);
                if (num < 0)
                {
                    return num;
                }
                else
                {
                    if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                        int num1;
                        int num2 = _this.ordinal;
                        int num3 = obj.ordinal;
                        // Example: ordinals 2 and 5 give 0 - 1 = -1, so the earlier region in the
                        // file sorts first.
                        num1 = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                        if (num1 < 0)
                        {
                            return num1;
                        }
                        else
                        {
                            if (num1 > 0)
                            {
                                return num1;
                            }
                            else
                            {
                                IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                                // num2 and num3 are reused with their roles swapped: num3 now
                                // holds this record's start and num2 holds the other's. A positive
                                // result still means this record starts later. Example: starts 40
                                // and 12 give 1 - 0 = 1.
                                num3 = _this.startOffset;
                                num2 = obj.startOffset;
                                int num4 = (num3 > num2 ? 1 : 0) - (num3 < num2 ? 1 : 0);
                                if (num4 < 0)
                                {
                                    return num4;
                                }
                                else
                                {
                                    if (num4 > 0)
                                    {
                                        return num4;
                                    }
                                    else
                                    {
                                        IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                                        num2 = _this.endOffset;
                                        num3 = obj.endOffset;
                                        return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Structural counterpart of CompareSkippedCodeRecords. It compares objTemp, the already
        /// cast record, with the same null rule and the same four-field order, and both must stay
        /// in step.
        /// </summary>
        internal static int CompareSkippedCodeRecordsBoxed(CompilationUnitStreams.CuSkippedCodeRecord _this, object obj, CompilationUnitStreams.CuSkippedCodeRecord objTemp, Unit unitVar0)
        {
            if (objTemp == null)
            {
                return 1;
            }
            else
            {
                int num = string.CompareOrdinal(_this.filePathKey, objTemp.filePathKey);
                if (num < 0)
                {
                    return num;
                }
                else
                {
                    if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        int num1;
                        int num2 = _this.ordinal;
                        int num3 = objTemp.ordinal;
                        num1 = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                        if (num1 < 0)
                        {
                            return num1;
                        }
                        else
                        {
                            if (num1 > 0)
                            {
                                return num1;
                            }
                            else
                            {
                                num3 = _this.startOffset;
                                num2 = objTemp.startOffset;
                                int num4 = (num3 > num2 ? 1 : 0) - (num3 < num2 ? 1 : 0);
                                if (num4 < 0)
                                {
                                    return num4;
                                }
                                else
                                {
                                    if (num4 > 0)
                                    {
                                        return num4;
                                    }
                                    else
                                    {
                                        num2 = _this.endOffset;
                                        num3 = objTemp.endOffset;
                                        return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }

}
