/*
 * Holds four record types that bundle inputs for the object dependencies report: a symbol index, a
 * writer and a header in one, and a name or connection string, a profile name, a workspace source
 * and a symbol index in the other three. Each type stores its constructor arguments in internal
 * fields and exposes them through get-only properties. Each one implements value equality, hashing
 * and text formatting from those fields. Two equality paths exist: one takes an IEqualityComparer
 * and passes it down to nested values, and one uses default equality. The hash functions fold
 * every field that equality compares, so equal records hash alike.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Prism.Reporting
{
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class ObjectDependenciesReport
    {
        /// <summary>
        /// The CompilationMapping attributes mark this class and its properties as an F# record
        /// with fields in order 0 to 2, which F# reflection and the "%A" printer read.
        /// RequireQualifiedAccess on the enclosing module means F# callers must write
        /// ObjectDependenciesReport.Options.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Options : IEquatable<Options>, IStructuralEquatable
        {
            /// <summary>
            /// The backing fields are hidden from the debugger so each value appears once, under
            /// its property; internal code in the assembly can still assign them, since they are
            /// not readonly.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSymbolIndex symbolIndex;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IObjectDependencyWriter dependencyWriter;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PrismReportHeader reportHeader;
            /// <summary>
            /// Field index 0 in the record layout; a new field must take the next index and also be
            /// added to GetHashCode and both typed Equals methods, or equal records could hash
            /// differently.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public WorkspaceSymbolIndex Symbols
            {
                [DebuggerNonUserCode]
                get
                {
                    return symbolIndex;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public IObjectDependencyWriter Writer
            {
                [DebuggerNonUserCode]
                get
                {
                    return dependencyWriter;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public PrismReportHeader Header
            {
                [DebuggerNonUserCode]
                get
                {
                    return reportHeader;
                }
            }
            /// <summary>
            /// DynamicDependency tells the trimmer to keep every public and non-public field and
            /// property of Options whenever this constructor is kept, which reflection-based
            /// formatting in ToString needs. Arguments are stored as given, with no null checks.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Options))]
            public Options(WorkspaceSymbolIndex symbols, IObjectDependencyWriter writer, PrismReportHeader header)
            {
                symbolIndex = symbols;
                dependencyWriter = writer;
                reportHeader = header;
            }
            /// <summary>
            /// Formats through FSharp.Core's printf "%+A" structured formatting, which reads the
            /// record's fields by reflection, so the output lists every field with its name.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<Options, string>, Unit, string, string, Options>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Folds the three field hashes into one int in reverse declaration order: header, then
            /// writer, then symbols. Each step adds a fixed constant, the field hash and the
            /// previous value shifted left by 6 and right by 2, so the result depends on field
            /// order.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // With num still 0 both shift terms are 0, so this step gives the constant
                    // plus the header hash; a header hash of 5 yields -1640531522. The right shift
                    // on int keeps the sign.
                    num = -1640531527 + (reportHeader.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    // The writer and symbol index are hashed through FSharp.Core's generic hash
                    // with the supplied comparer, so the result follows whatever comparer the
                    // caller passes.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, dependencyWriter) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, symbolIndex) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            /// <summary>
            /// The parameterless overload uses FSharp.Core's GenericEqualityComparer, so
            /// GetHashCode() and GetHashCode(comp) agree whenever that comparer is passed
            /// explicitly.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares symbols, then writer, then header, stopping at the first mismatch; a null
            /// argument gives false. The comparer is passed to every nested comparison so
            /// structural comparers reach into the fields.
            /// </summary>
            public bool Equals(Options obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, symbolIndex, obj.symbolIndex))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, dependencyWriter, obj.dependencyWriter))
                            {
                                // The header is compared through its own comparer-taking Equals,
                                // matching the header.GetHashCode(comp) call used in hashing.
                                PrismReportHeader a = reportHeader;
                                PrismReportHeader b = obj.reportHeader;
                                return a.Equals(b, comp);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// Returns false for null or any object that is not an Options, otherwise defers to the
            /// typed comparer overload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Options b = this;
                if (obj is Options a)
                {
                    return b.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Uses FSharp.Core's equivalence-relation equality (the ER variant) for the symbol
            /// index and writer, the semantics F# uses for the = operator, instead of a
            /// caller-supplied comparer. Field order and short-circuiting match the comparer
            /// overload.
            /// </summary>
            public bool Equals(Options obj)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(symbolIndex, obj.symbolIndex))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dependencyWriter, obj.dependencyWriter))
                            {
                                // Here the header uses its own default Equals rather than a
                                // comparer overload.
                                return reportHeader.Equals(obj.reportHeader);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }
            /// <summary>
            /// Used by collections and object.Equals; null and other types give false, and an
            /// Options argument goes to the typed Equals without a comparer.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is Options a)
                {
                    return Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Same record pattern as Options, with four fields ordered file name, profile name,
        /// workspace source and symbol index.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class CsvOptions : IEquatable<CsvOptions>, IStructuralEquatable
        {
            /// <summary>
            /// Hidden from the debugger like the other backing fields; the two strings may be null
            /// because the constructor does not check them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string csvFileName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string csvProfileName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSourceRef csvWorkspaceSource;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSymbolIndex csvSymbolIndex;
            /// <summary>
            /// Field indices 0 to 3 give the order the "%+A" printer and F# reflection use.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FileName
            {
                [DebuggerNonUserCode]
                get
                {
                    return csvFileName;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ProfileName
            {
                [DebuggerNonUserCode]
                get
                {
                    return csvProfileName;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public WorkspaceSourceRef WorkspaceSource
            {
                [DebuggerNonUserCode]
                get
                {
                    return csvWorkspaceSource;
                }
            }
            /// <summary>
            /// Field index 3, the last field compared in both Equals overloads and the first one
            /// hashed.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public WorkspaceSymbolIndex Symbols
            {
                [DebuggerNonUserCode]
                get
                {
                    return csvSymbolIndex;
                }
            }
            /// <summary>
            /// Stores the four arguments unchanged; DynamicDependency keeps all fields and
            /// properties of CsvOptions alive under trimming for reflection-based formatting.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(CsvOptions))]
            public CsvOptions(string fileName, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols)
            {
                csvFileName = fileName;
                csvProfileName = profileName;
                csvWorkspaceSource = workspaceSource;
                csvSymbolIndex = symbols;
            }
            /// <summary>
            /// Prints the record through "%+A", listing all four fields by name.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<CsvOptions, string>, Unit, string, string, CsvOptions>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Hashes the fields in reverse order: symbol index, workspace source, profile name,
            /// file name. Each step adds a fixed constant, the field hash and shifts of the running
            /// value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // The first step starts from 0, so it reduces to the constant plus the symbol
                    // index hash from the generic comparer-aware hash.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, csvSymbolIndex) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (csvWorkspaceSource.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    int num2 = -1640531527;
                    string text = csvProfileName;
                    // A null profile name contributes 0 instead of throwing. String hashes use
                    // string.GetHashCode and ignore comp, which matches the ordinal string
                    // equality in Equals.
                    int num3 = ((text != null) ? text.GetHashCode() : 0);
                    num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    int num4 = -1640531527;
                    text = csvFileName;
                    int num5 = ((text != null) ? text.GetHashCode() : 0);
                    // The file name is folded last and its combined value is returned directly
                    // rather than stored back in num.
                    return num4 + (num5 + ((num << 6) + (num >> 2)));
                }
                return 0;
            }
            /// <summary>
            /// Delegates with FSharp.Core's generic equality comparer so both hash overloads give
            /// the same value for that comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares file name, profile name, workspace source and symbol index in that order,
            /// returning false at the first difference; a null argument gives false.
            /// </summary>
            public bool Equals(CsvOptions obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        // The static String.Equals is ordinal and null-safe: two null names are
                        // equal, and a null name never equals a non-null one.
                        if (global::System.String.Equals(csvFileName, obj.csvFileName))
                        {
                            if (global::System.String.Equals(csvProfileName, obj.csvProfileName))
                            {
                                WorkspaceSourceRef a = csvWorkspaceSource;
                                WorkspaceSourceRef b = obj.csvWorkspaceSource;
                                // The cast to object selects WorkspaceSourceRef's comparer-taking
                                // Equals, so the caller's comparer also reaches the workspace
                                // source.
                                if (a.Equals((object)b, comp))
                                {
                                    // The symbol index is compared last and its result is the
                                    // method's result.
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, csvSymbolIndex, obj.csvSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }
            /// <summary>
            /// Any object that is not a CsvOptions, including null, gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is CsvOptions a)
                {
                    return Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Same field order as the comparer overload, but the workspace source uses its default
            /// Equals and the symbol index uses FSharp.Core's ER equality.
            /// </summary>
            public bool Equals(CsvOptions obj)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (global::System.String.Equals(csvFileName, obj.csvFileName))
                        {
                            if (global::System.String.Equals(csvProfileName, obj.csvProfileName))
                            {
                                if (csvWorkspaceSource.Equals(obj.csvWorkspaceSource))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(csvSymbolIndex, obj.csvSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }
            /// <summary>
            /// Entry point for object.Equals and collections; routes CsvOptions arguments to the
            /// typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is CsvOptions a)
                {
                    return Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Same shape and behaviour as CsvOptions, field for field: file name, profile name,
        /// workspace source and symbol index. Equality and hashing use the same order and rules, so
        /// a change to one of these two types usually needs the matching change in the other.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class XmlOptions : IEquatable<XmlOptions>, IStructuralEquatable
        {
            /// <summary>
            /// Backing fields hidden from the debugger; strings may be null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string xmlFileName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string xmlProfileName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSourceRef xmlWorkspaceSource;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSymbolIndex xmlSymbolIndex;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string FileName
            {
                [DebuggerNonUserCode]
                get
                {
                    return xmlFileName;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ProfileName
            {
                [DebuggerNonUserCode]
                get
                {
                    return xmlProfileName;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public WorkspaceSourceRef WorkspaceSource
            {
                [DebuggerNonUserCode]
                get
                {
                    return xmlWorkspaceSource;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public WorkspaceSymbolIndex Symbols
            {
                [DebuggerNonUserCode]
                get
                {
                    return xmlSymbolIndex;
                }
            }
            /// <summary>
            /// Stores the arguments unchanged; DynamicDependency keeps all members of XmlOptions
            /// under trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(XmlOptions))]
            public XmlOptions(string fileName, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols)
            {
                xmlFileName = fileName;
                xmlProfileName = profileName;
                xmlWorkspaceSource = workspaceSource;
                xmlSymbolIndex = symbols;
            }
            public override string ToString()
            {
                // "%+A" formatting prints all four fields by name.
                return PrintFormatToString(new PrintfFormat<FSharpFunc<XmlOptions, string>, Unit, string, string, XmlOptions>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Reverse-order hash fold over symbol index, workspace source, profile name and file
            /// name; null strings contribute 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, xmlSymbolIndex) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (xmlWorkspaceSource.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    int num2 = -1640531527;
                    string text = xmlProfileName;
                    int num3 = ((text != null) ? text.GetHashCode() : 0);
                    num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    int num4 = -1640531527;
                    text = xmlFileName;
                    int num5 = ((text != null) ? text.GetHashCode() : 0);
                    return num4 + (num5 + ((num << 6) + (num >> 2)));
                }
                return 0;
            }
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Ordinal string checks first, then the workspace source with the caller's comparer,
            /// then the symbol index; a null argument gives false.
            /// </summary>
            public bool Equals(XmlOptions obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (global::System.String.Equals(xmlFileName, obj.xmlFileName))
                        {
                            if (global::System.String.Equals(xmlProfileName, obj.xmlProfileName))
                            {
                                WorkspaceSourceRef a = xmlWorkspaceSource;
                                WorkspaceSourceRef b = obj.xmlWorkspaceSource;
                                // Casting to object selects the comparer-taking Equals on
                                // WorkspaceSourceRef.
                                if (a.Equals((object)b, comp))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, xmlSymbolIndex, obj.xmlSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }
            /// <summary>
            /// Non-XmlOptions values and null give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is XmlOptions a)
                {
                    return Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Default-equality path: default Equals for the workspace source and ER equality for
            /// the symbol index.
            /// </summary>
            public bool Equals(XmlOptions obj)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (global::System.String.Equals(xmlFileName, obj.xmlFileName))
                        {
                            if (global::System.String.Equals(xmlProfileName, obj.xmlProfileName))
                            {
                                if (xmlWorkspaceSource.Equals(obj.xmlWorkspaceSource))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(xmlSymbolIndex, obj.xmlSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }
            /// <summary>
            /// Routes XmlOptions arguments to the typed Equals; anything else gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is XmlOptions a)
                {
                    return Equals(a);
                }
                return false;
            }
        }

        /// <summary>
        /// Same four-field pattern as CsvOptions, except that field 0 is a connection string
        /// instead of a file name; equality and hashing use the same order and rules.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SqlOptions : IEquatable<SqlOptions>, IStructuralEquatable
        {
            /// <summary>
            /// Backing fields hidden from the debugger; both strings may be null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string sqlConnectionString;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string sqlProfileName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSourceRef sqlWorkspaceSource;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WorkspaceSymbolIndex sqlSymbolIndex;
            /// <summary>
            /// Field index 0, compared first in Equals and hashed last.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ConnectionString
            {
                [DebuggerNonUserCode]
                get
                {
                    return sqlConnectionString;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ProfileName
            {
                [DebuggerNonUserCode]
                get
                {
                    return sqlProfileName;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public WorkspaceSourceRef WorkspaceSource
            {
                [DebuggerNonUserCode]
                get
                {
                    return sqlWorkspaceSource;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public WorkspaceSymbolIndex Symbols
            {
                [DebuggerNonUserCode]
                get
                {
                    return sqlSymbolIndex;
                }
            }

            /// <summary>
            /// Stores the arguments without validation; DynamicDependency keeps all fields and
            /// properties of SqlOptions for reflection-based formatting.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(SqlOptions))]
            public SqlOptions(string connectionString, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols)
            {
                sqlConnectionString = connectionString;
                sqlProfileName = profileName;
                sqlWorkspaceSource = workspaceSource;
                sqlSymbolIndex = symbols;
            }

            /// <summary>
            /// "%+A" formatting prints every field by name, the connection string included.
            /// </summary>
            public override string ToString()
            {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<SqlOptions, string>, Unit, string, string, SqlOptions>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds symbol index, workspace source, profile name and connection string in that
            /// order; the first step reduces to the constant plus the symbol index hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sqlSymbolIndex) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (sqlWorkspaceSource.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    int num2 = -1640531527;
                    string text = sqlProfileName;
                    int num3 = ((text != null) ? text.GetHashCode() : 0);
                    num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    int num4 = -1640531527;
                    text = sqlConnectionString;
                    // A null connection string hashes as 0, consistent with String.Equals treating
                    // two nulls as equal.
                    int num5 = ((text != null) ? text.GetHashCode() : 0);
                    return num4 + (num5 + ((num << 6) + (num >> 2)));
                }
                return 0;
            }

            /// <summary>
            /// Uses FSharp.Core's generic equality comparer so it matches the comparer-taking hash.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Short-circuits on connection string, profile name, workspace source and symbol index
            /// in that order; a null argument gives false.
            /// </summary>
            public bool Equals(SqlOptions obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (global::System.String.Equals(sqlConnectionString, obj.sqlConnectionString))
                        {
                            if (global::System.String.Equals(sqlProfileName, obj.sqlProfileName))
                            {
                                WorkspaceSourceRef a = sqlWorkspaceSource;
                                WorkspaceSourceRef b = obj.sqlWorkspaceSource;
                                // The object cast selects WorkspaceSourceRef's comparer-aware
                                // Equals so the caller's comparer is applied there too.
                                if (a.Equals((object)b, comp))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sqlSymbolIndex, obj.sqlSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// Non-SqlOptions values and null give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is SqlOptions a)
                {
                    return Equals(a, comp);
                }
                return false;
            }

            /// <summary>
            /// Default-equality path with the same field order; the symbol index uses FSharp.Core's
            /// ER equality.
            /// </summary>
            public bool Equals(SqlOptions obj)
            {
                if (this != null)
                {
                    if (!(obj is null))
                    {
                        if (global::System.String.Equals(sqlConnectionString, obj.sqlConnectionString))
                        {
                            if (global::System.String.Equals(sqlProfileName, obj.sqlProfileName))
                            {
                                if (sqlWorkspaceSource.Equals(obj.sqlWorkspaceSource))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sqlSymbolIndex, obj.sqlSymbolIndex);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return obj is null;
            }

            /// <summary>
            /// Routes SqlOptions arguments to the typed Equals; anything else, including null,
            /// gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is SqlOptions a)
                {
                    return Equals(a);
                }
                return false;
            }
        }
    }
}
