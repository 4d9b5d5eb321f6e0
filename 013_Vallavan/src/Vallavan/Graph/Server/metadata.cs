/*
 * Defines two immutable records, each filled once through its constructor and read through
 * get-only properties. GraphServerServiceOptions holds a file provider, a workspace FilePath, a
 * symbol index, optional loader and server Java runtime settings, and a logger.
 * GraphServerServiceActivationData holds the workspace path as a plain string, a CodeGraphDetail,
 * a workspace graph index, the same two optional runtime settings, and startup graph data. Both
 * get structural equality and hashing over every field. Equality checks fields in declared order
 * and stops at the first mismatch, while hashing folds the same fields in reverse order, so any
 * added or removed field must be handled in both places.
 */
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// The RecordType mapping marks this as an F# record, so F# reflection and pattern matching
    /// treat it as one. The class is sealed and every field is readonly, so a changed value means
    /// building a new instance through the constructor. The logger and symbol index are part of
    /// equality, so two options objects differing only there are unequal.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed class GraphServerServiceOptions : global::System.IEquatable<global::Vallavan.Graph.Server.GraphServerServiceOptions>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so each value shows once, under its
        /// public property, instead of twice.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.FileSystem.IFileProvider BackingFileProvider;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.FileSystem.FilePath BackingWorkspacePath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Index.Symbol.WorkspaceSymbolIndex BackingSymbols;

        /// <summary>
        /// Both runtime settings are F# options; None is represented as null at runtime, so either
        /// field may legitimately be null and is still handled by the generic equality and hash
        /// helpers below.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> BackingLoaderRuntime;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> BackingServerRuntime;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Serilog.ILogger BackingLogger;

        /// <summary>
        /// The Field index (0 to 5) records the declared field order; F# record reflection and
        /// construction follow it, so the indexes must stay in step with the constructor's
        /// parameter order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Vallavan.FileSystem.IFileProvider FileProvider
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingFileProvider;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::Vallavan.FileSystem.FilePath WorkspacePath
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingWorkspacePath;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex Symbols
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingSymbols;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> LoaderJavaRuntimeSettings
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingLoaderRuntime;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> ServerJavaRuntimeSettings
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingServerRuntime;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::Serilog.ILogger Logger
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingLogger;
            }
        }

        /// <summary>
        /// DynamicDependency keeps this type's fields and properties from being trimmed, which the
        /// reflection-driven formatting in ToString and F# record reflection depend on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Server.GraphServerServiceOptions))]
        public GraphServerServiceOptions(global::Vallavan.FileSystem.IFileProvider fileProvider, global::Vallavan.FileSystem.FilePath workspacePath, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> loaderJavaRuntimeSettings, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> serverJavaRuntimeSettings, global::Serilog.ILogger logger)
        {
            // Values are stored exactly as passed, with no null or validity checks, so the caller
            // owns the correctness of every field.
            this.BackingFileProvider = fileProvider;
            this.BackingWorkspacePath = workspacePath;
            this.BackingSymbols = symbols;
            this.BackingLoaderRuntime = loaderJavaRuntimeSettings;
            this.BackingServerRuntime = serverJavaRuntimeSettings;
            this.BackingLogger = logger;
        }

        public override string ToString()
        {
            // Formats with F# structured "%+A" printing, which walks the record's fields by
            // reflection; the output therefore includes the nested values of the provider, symbol
            // index and logger.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.GraphServerServiceOptions, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.GraphServerServiceOptions, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.Server.GraphServerServiceOptions>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds each field's hash into an accumulator starting at 0, from the last field (logger)
        /// to the first (file provider). Each step is hash = constant + (fieldHash + (hash &lt;&lt;
        /// 6) + (hash &gt;&gt; 2)), so earlier results are spread into higher and lower bits before
        /// the next field is added. The additions wrap on overflow in the default unchecked context
        /// rather than throwing.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // With hash still 0 both shifts give 0, so after this step hash is just the constant
            // plus the logger's hash. If the accumulator were 100, the mix term would be 6400 + 25
            // = 6425 before the next field hash and constant are added.
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Serilog.ILogger>(comp, this.BackingLogger) + ((hash << 6) + (hash >> 2)));
            // Arithmetic right shift keeps the sign, so a negative accumulator stays negative in
            // the hash >> 2 term rather than gaining high zero bits.
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingServerRuntime) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingLoaderRuntime) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Index.Symbol.WorkspaceSymbolIndex>(comp, this.BackingSymbols) + ((hash << 6) + (hash >> 2)));
            global::Vallavan.FileSystem.FilePath workspacePath = this.BackingWorkspacePath;
            // FilePath supplies its own comparer-aware hash, so comp reaches the path's parts
            // instead of the generic helper being used.
            hash = -1640531527 + (workspacePath.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.FileSystem.IFileProvider>(comp, this.BackingFileProvider) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Delegates to the comparer overload with F#'s generic equality comparer, so dictionary
        /// lookups use the same per-field mixing as structural hashing.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-aware equality, used when comp is passed in from an enclosing structure. Fields
        /// are checked in declared order, file provider first and logger last. The first mismatch
        /// returns false without touching the remaining fields, and true comes only if all six
        /// match.
        /// </summary>
        public bool Equals(global::Vallavan.Graph.Server.GraphServerServiceOptions obj, global::System.Collections.IEqualityComparer comp)
        {
            // A null argument is never equal, even to an instance whose fields are all null.
            if (obj is object)
            {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.FileSystem.IFileProvider>(comp, this.BackingFileProvider, obj.BackingFileProvider))
                {
                    global::Vallavan.FileSystem.FilePath workspacePath = this.BackingWorkspacePath;
                    // The other path is boxed to object to reach FilePath's comparer-taking Equals
                    // overload, keeping comp in effect for the path's own parts.
                    if (workspacePath.Equals((object)obj.BackingWorkspacePath, comp))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Index.Symbol.WorkspaceSymbolIndex>(comp, this.BackingSymbols, obj.BackingSymbols))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingLoaderRuntime, obj.BackingLoaderRuntime))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingServerRuntime, obj.BackingServerRuntime))
                                {
                                    // Only reached when the first five fields match, so the logger
                                    // comparison alone decides the final result.
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Serilog.ILogger>(comp, this.BackingLogger, obj.BackingLogger);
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
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The as-cast yields null for a null argument or any other type, so mixing in foreign
        /// objects returns false instead of throwing.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Vallavan.Graph.Server.GraphServerServiceOptions obj2 = obj as global::Vallavan.Graph.Server.GraphServerServiceOptions;
            if (obj2 is object)
            {
                return this.Equals(obj2, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Typed equality without a comparer uses F#'s ER generic equality, the form in which
        /// floating NaN equals itself, so Equals stays reflexive for nested values. The field order
        /// and early exits match the comparer overload.
        /// </summary>
        public bool Equals(global::Vallavan.Graph.Server.GraphServerServiceOptions obj)
        {
            if (obj is object)
            {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.FileSystem.IFileProvider>(this.BackingFileProvider, obj.BackingFileProvider))
                {
                    global::Vallavan.FileSystem.FilePath workspacePath = this.BackingWorkspacePath;
                    // FilePath's own typed Equals is used here, not the generic helper, so path
                    // equality follows whatever that type defines.
                    if (workspacePath.Equals(obj.BackingWorkspacePath))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Vallavan.Index.Symbol.WorkspaceSymbolIndex>(this.BackingSymbols, obj.BackingSymbols))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(this.BackingLoaderRuntime, obj.BackingLoaderRuntime))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(this.BackingServerRuntime, obj.BackingServerRuntime))
                                {
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Serilog.ILogger>(this.BackingLogger, obj.BackingLogger);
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
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Object-level override that narrows to the typed Equals; together with the sealed
        /// GetHashCode it lets instances act as dictionary keys and set members.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Vallavan.Graph.Server.GraphServerServiceOptions obj2 = obj as global::Vallavan.Graph.Server.GraphServerServiceOptions;
            if (obj2 is object)
            {
                return this.Equals(obj2);
            }
            else
            {
                return false;
            }
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed partial class GraphServerServiceActivationData : global::System.IEquatable<global::Vallavan.Graph.Server.GraphServerServiceActivationData>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Unlike the options record, the workspace path here is a plain string, so equality and
        /// hashing treat it as ordinary text rather than through FilePath.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string BackingWorkspacePath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Graph.CodeGraphDetail BackingDetail;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Graph.WorkspaceCodeGraphIndex BackingWorkspaceGraphIndex;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> BackingLoaderRuntime;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> BackingServerRuntime;

        /// <summary>
        /// Startup graph data is the last field and is compared last, after the path, detail, index
        /// and both runtime options.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Graph.Server.GraphServerServiceActivationGraphData BackingStartupData;

        /// <summary>
        /// The Field indexes 0 to 5 mirror the constructor's parameter order, as in the options
        /// record.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public string WorkspacePath
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingWorkspacePath;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::Vallavan.Graph.CodeGraphDetail Detail
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingDetail;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Vallavan.Graph.WorkspaceCodeGraphIndex WorkspaceGraphIndex
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingWorkspaceGraphIndex;
            }
        }

        /// <summary>
        /// Loader and server runtime settings keep the same option type, so None (null) is a valid
        /// stored value for either.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> LoaderJavaRuntimeSettings
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingLoaderRuntime;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> ServerJavaRuntimeSettings
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingServerRuntime;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::Vallavan.Graph.Server.GraphServerServiceActivationGraphData StartupData
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.BackingStartupData;
            }
        }

        /// <summary>
        /// DynamicDependency keeps the fields and properties that reflection-based formatting and
        /// F# record reflection read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Server.GraphServerServiceActivationData))]
        public GraphServerServiceActivationData(string workspacePath, global::Vallavan.Graph.CodeGraphDetail detail, global::Vallavan.Graph.WorkspaceCodeGraphIndex workspaceGraphIndex, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> loaderJavaRuntimeSettings, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings> serverJavaRuntimeSettings, global::Vallavan.Graph.Server.GraphServerServiceActivationGraphData startupData)
        {
            // All six values are stored as given; a null path is accepted and is later hashed as
            // 0.
            this.BackingWorkspacePath = workspacePath;
            this.BackingDetail = detail;
            this.BackingWorkspaceGraphIndex = workspaceGraphIndex;
            this.BackingLoaderRuntime = loaderJavaRuntimeSettings;
            this.BackingServerRuntime = serverJavaRuntimeSettings;
            this.BackingStartupData = startupData;
        }

        public override string ToString()
        {
            // "%+A" structured printing renders every field, including the nested graph index and
            // startup data.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.GraphServerServiceActivationData, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Server.GraphServerServiceActivationData, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.Server.GraphServerServiceActivationData>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Same fold as the options hash, again in reverse field order: startup data first,
        /// workspace path last. Detail and the graph index are hashed through their own
        /// comparer-aware GetHashCode rather than the generic helper.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // The startup data goes through the generic helper, which passes comp on to it.
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.BackingStartupData) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingServerRuntime) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingLoaderRuntime) + ((hash << 6) + (hash >> 2)));
            // The graph index's own GetHashCode(comp) is called on the field directly, so comp
            // reaches its contents.
            hash = -1640531527 + (this.BackingWorkspaceGraphIndex.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.BackingDetail.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string workspacePath = this.BackingWorkspacePath;
            // A null path contributes 0. A non-null path uses string.GetHashCode, which ignores
            // comp; on .NET Core and later string hashes differ between processes, so this hash
            // should not be stored or compared across runs.
            int pathHash = workspacePath == null ? 0 : workspacePath.GetHashCode();
            hash = -1640531527 + (pathHash + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks the path first, then detail, graph index, both runtime options and startup data,
        /// returning false at the first mismatch.
        /// </summary>
        public bool Equals(global::Vallavan.Graph.Server.GraphServerServiceActivationData obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj is object)
            {
                // string.Equals compares ordinally and ignores comp, so a case-insensitive
                // comparer has no effect on the path. Two null paths count as equal.
                if (string.Equals(this.BackingWorkspacePath, obj.BackingWorkspacePath))
                {
                    // Detail and the graph index use their own comparer-taking Equals, so comp
                    // does flow into them.
                    if (this.BackingDetail.Equals(obj.BackingDetail, comp))
                    {
                        if (this.BackingWorkspaceGraphIndex.Equals(obj.BackingWorkspaceGraphIndex, comp))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingLoaderRuntime, obj.BackingLoaderRuntime))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(comp, this.BackingServerRuntime, obj.BackingServerRuntime))
                                {
                                    // Startup data is compared through the generic helper with
                                    // comp, and its result is the method's result.
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.BackingStartupData, obj.BackingStartupData);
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
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Non-matching types and null give false through the as-cast, never an exception.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Vallavan.Graph.Server.GraphServerServiceActivationData obj2 = obj as global::Vallavan.Graph.Server.GraphServerServiceActivationData;
            if (obj2 is object)
            {
                return this.Equals(obj2, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The typed overload calls the plain Equals of the path, detail, graph index and startup
        /// data, and ER generic equality for the two runtime options. Without a comparer, each
        /// nested type's own equality decides its field.
        /// </summary>
        public bool Equals(global::Vallavan.Graph.Server.GraphServerServiceActivationData obj)
        {
            if (obj is object)
            {
                if (string.Equals(this.BackingWorkspacePath, obj.BackingWorkspacePath))
                {
                    if (this.BackingDetail.Equals(obj.BackingDetail))
                    {
                        if (this.BackingWorkspaceGraphIndex.Equals(obj.BackingWorkspaceGraphIndex))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(this.BackingLoaderRuntime, obj.BackingLoaderRuntime))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.JavaRuntimeSettings>>(this.BackingServerRuntime, obj.BackingServerRuntime))
                                {
                                    // Here startup data is compared with its own typed Equals
                                    // rather than the generic helper used in the comparer
                                    // overload.
                                    return this.BackingStartupData.Equals(obj.BackingStartupData);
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
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Object-level override paired with the sealed GetHashCode above, so equal instances
        /// always produce equal hashes through the same field set.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Vallavan.Graph.Server.GraphServerServiceActivationData obj2 = obj as global::Vallavan.Graph.Server.GraphServerServiceActivationData;
            if (obj2 is object)
            {
                return this.Equals(obj2);
            }
            else
            {
                return false;
            }
        }
    }
}
