/*
 * Defines the stages a workspace index moves through, and the read-only settings bundle handed to
 * the workspace startup agent. WorkspaceIndexingStage is a tagged union. Initial, Indexing and
 * Completed each share one cached instance. Resolve is a subclass that carries a resolution phase.
 * Equality, hashing and ordering all check the integer tag first and look at the Resolve payload
 * only when both tags are 2. WorkspaceStartupAgentOptions is an immutable record of thirteen
 * fields set once by its constructor. It defines no equality or comparison of its own, so two
 * option instances are equal only when they are the same object.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FSObject = Microsoft.FSharp.Core.Unit ;
using Microsoft.FSharp.Core;
namespace Vallavan.Index{
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
/// <summary>
/// Four-case union ordered by tag: Initial (0), Indexing (1), Resolve (2), Completed (3). Sorting
/// stages therefore follows this declaration order.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public class WorkspaceIndexingStage : IEquatable<WorkspaceIndexingStage>, System.Collections.IStructuralEquatable, System.IComparable<WorkspaceIndexingStage>, System.IComparable, System.Collections.IStructuralComparable{
    /// <summary>
    /// Tag number fixed at construction. Every comparison, equality and hash method branches on it,
    /// so these values must stay in step with the case properties and the Resolve subclass.
    /// </summary>
    internal readonly int _tag;
    /// <summary>
    /// Internal, so code outside this assembly cannot create instances with arbitrary tags; it uses
    /// the static case members and NewResolve instead.
    /// </summary>
    internal WorkspaceIndexingStage(int tag){
        this._tag = tag;
    }
    /// <summary>
    /// Single shared instance; every read of Initial returns this same object, so no allocation
    /// happens per use.
    /// </summary>
    internal static readonly WorkspaceIndexingStage _unique_Initial = new WorkspaceIndexingStage(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static WorkspaceIndexingStage Initial{
        get{ return _unique_Initial; }
    }
    public bool IsInitial{
        get{ return this._tag == 0; }
    }
    internal static readonly WorkspaceIndexingStage _unique_Indexing = new WorkspaceIndexingStage(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static WorkspaceIndexingStage Indexing{
        get{ return _unique_Indexing; }
    }
    public bool IsIndexing{
        get{ return this._tag == 1; }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static WorkspaceIndexingStage NewResolve(WorkspaceSymbolIndexResolutionPhase item){
        return new WorkspaceIndexingStage.Resolve(item);
    }
    public bool IsResolve{
        get{ return this._tag == 2; }
    }
    internal static readonly WorkspaceIndexingStage _unique_Completed = new WorkspaceIndexingStage(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static WorkspaceIndexingStage Completed{
        get{ return _unique_Completed; }
    }
    public bool IsCompleted{
        get{ return this._tag == 3; }
    }
    /// <summary>
    /// Exposes the raw tag so callers can switch on the case without type tests; Resolve reports 2.
    /// </summary>
    public int Tag{
        get{ return _tag; }
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay(){
        // Debugger text built from an F# structured format string, so the debugger shows the case
        // name and any payload.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceIndexingStage, string>>(
            new PrintfFormat<FSharpFunc<WorkspaceIndexingStage, string>, FSObject, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Formats with %+A, printing the case name and, for Resolve, its phase.
    /// </summary>
    public override string ToString(){
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceIndexingStage, string>>(
            new PrintfFormat<FSharpFunc<WorkspaceIndexingStage, string>, FSObject, string, string, WorkspaceIndexingStage>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by tag, and only for two Resolve values by their phases, using F#'s generic
    /// comparer.
    /// </summary>
    public int CompareTo(WorkspaceIndexingStage obj){
        if (this != null){
            if (obj != null){
                int num = this._tag;
                int num2 = num;
                int num3 = obj._tag;
                int num4 = num3;
                if (num2 == num4){
                    if (this.Tag == 2){
                        System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
                        WorkspaceSymbolIndexResolutionPhase item = ((WorkspaceIndexingStage.Resolve)this).item;
                        // The cast of obj to Resolve cannot fail here, because equal tags with tag
                        // 2 mean both sides are Resolve instances.
                        return item.CompareTo((object)((WorkspaceIndexingStage.Resolve)(object)obj).item, comparer);
                    }
                    return 0;
                }
                // Tag difference gives the sign. For example, Initial against Completed gives 0 -
                // 3 = -3, and Completed against Indexing gives 3 - 1 = 2.
                return num2 - num4;
            }
            // Any stage sorts after null.
            return 1;
        }
        return obj == null ? 0 : -1;
    }
    /// <summary>
    /// The cast throws InvalidCastException for a non-stage argument; a null argument passes the
    /// cast and compares as greater-than-null.
    /// </summary>
    public int CompareTo(object obj){
        return this.CompareTo((WorkspaceIndexingStage)obj);
    }
    /// <summary>
    /// Same ordering as the typed overload, except the Resolve payload is compared with the
    /// caller's comparer instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp){
        WorkspaceIndexingStage obj2 = (WorkspaceIndexingStage)obj;
        if (this != null){
            if ((WorkspaceIndexingStage)obj2 != null){
                int num = this._tag;
                int num2 = num;
                int num3 = obj2._tag;
                int num4 = num3;
                if (num2 == num4){
                    if (this.Tag == 2){
                        WorkspaceSymbolIndexResolutionPhase item = ((WorkspaceIndexingStage.Resolve)this).item;
                        return item.CompareTo((object)((WorkspaceIndexingStage.Resolve)obj2).item, comp);
                    }
                    return 0;
                }
                return num2 - num4;
            }
            return 1;
        }
        return (WorkspaceIndexingStage)obj2 == null ? 0 : -1;
    }
    /// <summary>
    /// Hash agrees with Equals. Fieldless cases hash to their tag, and Resolve mixes its phase's
    /// hash with the tag.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp){
        if (this != null){
            int num = 0;
            if (this.Tag == 2){
                num = 2;
                WorkspaceSymbolIndexResolutionPhase item = ((WorkspaceIndexingStage.Resolve)this).item;
                int hash = num;
                // Worked value: num starts at 2, so (2 << 6) + (2 >> 2) = 128 + 0 = 128, and the
                // result is the constant plus the phase hash plus 128.
                num = -1640531527 + (item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            }
            else{
                // For example, Indexing hashes to 1 and Completed to 3.
                num = this._tag;
            }
            return num;
        }
        return 0;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer so the result matches the structural Equals overloads.
    /// </summary>
    public sealed override int GetHashCode(){
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Structural equality: tags must match, and two Resolve values must also have phases equal
    /// under the given comparer.
    /// </summary>
    public bool Equals(WorkspaceIndexingStage obj, System.Collections.IEqualityComparer comp){
        if (this != null){
            if (obj != null){
                int num = this._tag;
                int num2 = num;
                int num3 = obj._tag;
                int num4 = num3;
                if (num2 == num4){
                    if (this.Tag == 2){
                        WorkspaceSymbolIndexResolutionPhase item = ((WorkspaceIndexingStage.Resolve)this).item;
                        return item.Equals(((WorkspaceIndexingStage.Resolve)obj).item, comp);
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }
    public bool Equals(object obj, System.Collections.IEqualityComparer comp){
        WorkspaceIndexingStage that;
        // The 'as' test makes a null or non-stage argument return false instead of throwing,
        // unlike CompareTo(object).
        return (that = obj as WorkspaceIndexingStage) != null && this.Equals(that, comp);
    }
    /// <summary>
    /// Same logic as the comparer overload, but the phases are compared with their own typed
    /// Equals.
    /// </summary>
    public bool Equals(WorkspaceIndexingStage obj){
        if (this != null){
            if (obj != null){
                int num = this._tag;
                int num2 = num;
                int num3 = obj._tag;
                int num4 = num3;
                if (num2 == num4){
                    if (this.Tag == 2){
                        WorkspaceSymbolIndexResolutionPhase item = ((WorkspaceIndexingStage.Resolve)this).item;
                        return item.Equals(((WorkspaceIndexingStage.Resolve)obj).item);
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }
    public sealed override bool Equals(object obj){
        WorkspaceIndexingStage that;
        return (that = obj as WorkspaceIndexingStage) != null && this.Equals(that);
    }
    [Serializable]
    [DebuggerTypeProxy(typeof(WorkspaceIndexingStage.ResolveDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Resolve : WorkspaceIndexingStage{
        internal readonly WorkspaceSymbolIndexResolutionPhase item;
        internal Resolve(WorkspaceSymbolIndexResolutionPhase item) : base(2){
            this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public WorkspaceSymbolIndexResolutionPhase Item{
            get{ return item; }
        }
    }
    /// <summary>
    /// Debugger view for Resolve that shows just the wrapped phase.
    /// </summary>
    internal class ResolveDebugProxy{
        internal WorkspaceIndexingStage.Resolve _obj;
        public ResolveDebugProxy(WorkspaceIndexingStage.Resolve obj){
            _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public WorkspaceSymbolIndexResolutionPhase Item{
            get{ return _obj.item; }
        }
    }
}
[Serializable]
[Resource(ResourceOptions.NeedsDisposal)]
[NoComparison]
[NoEquality]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed partial class WorkspaceStartupAgentOptions{
    /// <summary>
    /// All fields are readonly and assigned only in the constructor, so an options instance never
    /// changes after creation.
    /// </summary>
    internal readonly IFileProvider fileProvider;
    internal readonly WorkspaceSourceRef sourceRef;
    internal readonly PackageResolutionDepth packageResolutionDepth;
    internal readonly bool isResolvingModulesUsingPackageCache;
    /// <summary>
    /// Function mapping a file path to a list of package cache path resolutions.
    /// </summary>
    internal readonly FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> packageCachePathResolver;
    /// <summary>
    /// Optional setting; may be None.
    /// </summary>
    internal readonly FSharpOption<PackagePathSettingResolution> packageCachePathResolution;
    internal readonly IPackageCacheAgent packageCache;
    internal readonly ModuleFormats acceptedModuleFormats;
    /// <summary>
    /// Optional event whose arguments are an object, its info and a Guid; None means no event is
    /// supplied.
    /// </summary>
    internal readonly FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject;
    /// <summary>
    /// Optional override of the declaration indexer; None leaves no function here.
    /// </summary>
    internal readonly FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
    internal readonly Synchronicity loading;
    /// <summary>
    /// Parser function taking a source file, its preprocessor symbol set and compiler directives,
    /// and returning a parsed compilation unit file.
    /// </summary>
    internal readonly FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
    internal readonly ILogger logger;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public IFileProvider FileProvider{
        [DebuggerNonUserCode]
        get{ return fileProvider; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public WorkspaceSourceRef SourceRef{
        [DebuggerNonUserCode]
        get{ return sourceRef; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public PackageResolutionDepth PackageResolutionDepth{
        [DebuggerNonUserCode]
        get{ return packageResolutionDepth; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool IsResolvingModulesUsingPackageCache{
        [DebuggerNonUserCode]
        get{ return isResolvingModulesUsingPackageCache; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> PackageCachePathResolver{
        [DebuggerNonUserCode]
        get{ return packageCachePathResolver; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<PackagePathSettingResolution> PackageCachePathResolution{
        [DebuggerNonUserCode]
        get{ return packageCachePathResolution; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public IPackageCacheAgent PackageCache{
        [DebuggerNonUserCode]
        get{ return packageCache; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public ModuleFormats AcceptedModuleFormats{
        [DebuggerNonUserCode]
        get{ return acceptedModuleFormats; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> OnObject{
        [DebuggerNonUserCode]
        get{ return onObject; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> DeclarationIndexer{
        [DebuggerNonUserCode]
        get{ return declarationIndexer; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public Synchronicity Loading{
        [DebuggerNonUserCode]
        get{ return loading; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> Parser{
        [DebuggerNonUserCode]
        get{ return parser; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public ILogger Logger{
        [DebuggerNonUserCode]
        get{ return logger; }
    }
    /// <summary>
    /// Stores every argument as given, with no null or range checks, so a caller passing null
    /// fields gets them back unchanged from the getters.
    /// </summary>
    public WorkspaceStartupAgentOptions(IFileProvider fileProvider, WorkspaceSourceRef sourceRef,
                                          PackageResolutionDepth packageResolutionDepth,
                                          bool isResolvingModulesUsingPackageCache,
                                          FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> packageCachePathResolver,
                                          FSharpOption<PackagePathSettingResolution> packageCachePathResolution,
                                          IPackageCacheAgent packageCache, ModuleFormats acceptedModuleFormats,
                                          FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject,
                                          FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, Synchronicity loading,
                                          FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, ILogger logger){
        this.fileProvider = fileProvider;
        this.sourceRef = sourceRef;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.packageCachePathResolver = packageCachePathResolver;
        this.packageCachePathResolution = packageCachePathResolution;
        this.packageCache = packageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.onObject = onObject;
        this.declarationIndexer = declarationIndexer;
        this.loading = loading;
        this.parser = parser;
        this.logger = logger;
    }
    /// <summary>
    /// Text uses %+A formatting, which lists each field by name.
    /// </summary>
    public override string ToString(){
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceStartupAgentOptions, string>>(
            new PrintfFormat<FSharpFunc<WorkspaceStartupAgentOptions, string>, FSObject, string, string, WorkspaceStartupAgentOptions>("%+A")).Invoke(this);
    }
}
}
