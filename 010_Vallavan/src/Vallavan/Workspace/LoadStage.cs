/*
 * Models the progress of a load as a closed set of nine cases, each fixed by an integer tag from 0
 * to 8 in declaration order. Discovering, Resolving and Complete carry no data and are single
 * shared instances. The other six cases are nested subclasses that pass their tag to the base
 * constructor and hold two counters, two ProgressIndex values, or an optional phase name. Callers
 * get cases through the static properties and New factories, test them with the Is properties or
 * Tag, and downcast to read fields. Comparison orders by tag first, while same-tag comparison,
 * equality and hashing are handed to the LoadStageComparers helpers.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace;

/// <summary>
/// Load progress stage.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[RequireQualifiedAccess]
public class LoadStage : IEquatable<LoadStage>, System.Collections.IStructuralEquatable, IComparable<LoadStage>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Case number from 0 to 8, fixed at construction. Every Is property, Tag, Equals and CompareTo
    /// read it, so a subclass's base(n) argument must equal the case index in its
    /// CompilationMapping attributes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LoadStage _unique_Discovering = new LoadStage(0);
    /// <summary>
    /// Tells the .NET trimmer to keep LoadStage's fields, properties and nested types.
    /// Reflection-based %A printing in ToString and __DebugDisplay reads those members.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicNestedTypes|DynamicallyAccessedMemberTypes.NonPublicNestedTypes|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
    [DebuggerNonUserCode]
    internal LoadStage(int _tag) {
        this._tag = _tag;
    }
    /// <summary>
    /// Beginning: starting analysis.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static LoadStage Discovering {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get {
            // Returns the same cached object on every read instead of allocating a new one.
            return LoadStage._unique_Discovering;
        }
    }
    /// <summary>
    /// Beginning: starting analysis.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDiscovering {
        [DebuggerNonUserCode]
        get { return _tag == 0; }
    }

    /// <summary>
    /// Builds case 1. Counts are stored as given with no range check: NewDiscoveringModules(3, 10)
    /// gives an object whose Tag is 1 and whose discoveredCount is 3, and a count above the total
    /// is accepted too.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static LoadStage NewDiscoveringModules(int _discoveredCount, int _totalModules) {
        return new LoadStage.DiscoveringModules(_discoveredCount, _totalModules);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDiscoveringModules {
        [DebuggerNonUserCode]
        get { return _tag == 1; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static LoadStage NewExtractingPackages(ProgressIndex _packages, ProgressIndex _work) {
        return new LoadStage.ExtractingPackages(_packages, _work);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExtractingPackages {
        [DebuggerNonUserCode]
        get { return _tag == 2; }
    }
    /// <summary>
    /// Shared instance for Resolving, tag 3, so it sorts after ExtractingPackages and before
    /// ResolvingModules.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LoadStage _unique_Resolving = new LoadStage(3);
    /// <summary>
    /// Resolving: walking the dependency graph.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static LoadStage Resolving {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        get {
            return LoadStage._unique_Resolving;
        }
    }
    /// <summary>
    /// Resolving: walking the dependency graph.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsResolving {
        [DebuggerNonUserCode]
        get { return _tag == 3; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static LoadStage NewResolvingModules(int _resolvedCount, int _totalRequired) {
        return new LoadStage.ResolvingModules(_resolvedCount, _totalRequired);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsResolvingModules {
        [DebuggerNonUserCode]
        get { return _tag == 4; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static LoadStage NewScanning(int _moduleIndex, int _moduleTotal) {
        return new LoadStage.Scanning(_moduleIndex, _moduleTotal);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsScanning {
        [DebuggerNonUserCode]
        get { return _tag == 5; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static LoadStage NewIndexing(int _fileIndex, int _fileTotal) {
        return new LoadStage.Indexing(_fileIndex, _fileTotal);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIndexing {
        [DebuggerNonUserCode]
        get { return _tag == 6; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static LoadStage NewBuildingIndex(FSharpOption<string> _phase) {
        return new LoadStage.BuildingIndex(_phase);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBuildingIndex {
        [DebuggerNonUserCode]
        get { return _tag == 7; }
    }
    /// <summary>
    /// Shared instance for Complete, tag 8, the highest, so it compares greater than every other
    /// stage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LoadStage _unique_Complete = new LoadStage(8);
    /// <summary>
    /// End: loading is complete.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static LoadStage Complete {
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        [DebuggerNonUserCode]
        get {
            return LoadStage._unique_Complete;
        }
    }
    /// <summary>
    /// End: loading is complete.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsComplete {
        [DebuggerNonUserCode]
        get { return _tag == 8; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
        [DebuggerNonUserCode]
        get {
            return _tag;
        }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
        // Builds an F# printf formatter with the structured %A specifier and applies it to this
        // value. The DebuggerDisplay attributes on the class and on each case subclass call this,
        // and nq drops the surrounding quotes.
        var format = new PrintfFormat<FSharpFunc<LoadStage, string>, Unit, string, string, string>("%+0.8A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadStage, string>>(format).Invoke(this);
    }

    public override string ToString() {
        // Uses the same F# structured printer as the debugger display, but with the "%+A" format
        // string.
        var format = new PrintfFormat<FSharpFunc<LoadStage, string>, Unit, string, string, LoadStage>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadStage, string>>(format).Invoke(this);
    }

    /// <summary>
    /// A null argument ranks below any instance, so 1 is returned. With different tags, the tag
    /// difference is the result: Scanning (5) against Indexing (6) gives -1, and Complete against
    /// Discovering gives 8. Tags stay within 0 to 8, so the subtraction cannot overflow.
    /// </summary>
    public int CompareTo(LoadStage obj) {
        if (obj == null) {
            return 1;
        }
        int thisTag = _tag;
        int otherTag = obj._tag;
        if (thisTag == otherTag) {
            // Only reached when both values are the same case, so the helper receives two objects
            // of one subclass.
            return App.PackageCacheMessages.LoadStageComparers.CompareLoadStages(this, obj, null);
        }
        return thisTag - otherTag;
    }

    public int CompareTo(object obj) {
        // The direct cast throws InvalidCastException for a non-LoadStage argument. A null
        // argument casts to null and yields 1 in the typed overload.
        return CompareTo((LoadStage)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
        // Same cast behaviour as the non-generic CompareTo: wrong types throw and null gives 1.
        LoadStage other = (LoadStage)obj;
        if (other == null) {
            return 1;
        }
        int thisTag = _tag;
        int otherTag = other._tag;
        if (thisTag == otherTag) {
            // Unlike the typed CompareTo, this passes the caller's IComparer to the helper for
            // comparing same-case data.
            return App.PackageCacheMessages.LoadStageComparers.CompareLoadStagesWithComparer(comp, this, other, null);
        }
        return thisTag - otherTag;
    }

    public int GetHashCode(IEqualityComparer comp) {
        // Structural hash computed by the helper with the supplied comparer. Values that Equals
        // treats as equal under that comparer need the same hash.
        return App.PackageCacheMessages.LoadStageComparers.GetLoadStageHash(comp, this, null);
    }

    public sealed override int GetHashCode() {
        // Sealed, so every case subclass shares this hash. It feeds F#'s generic equality comparer
        // into the structural overload.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// A null argument is never equal to an instance.
    /// </summary>
    public bool Equals(LoadStage obj, IEqualityComparer comp) {
        if (obj == null) {
            return false;
        }
        // Different tags return false without calling the helper, so Resolving never equals
        // ResolvingModules(0, 0).
        if (_tag != obj._tag) {
            return false;
        }
        return App.PackageCacheMessages.LoadStageComparers.LoadStageEqualsWithComparer(this, obj, comp, null);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        // The as-cast turns a non-LoadStage argument into null, so a wrong type gives false here
        // instead of throwing as CompareTo(object) does.
        LoadStage other = obj as LoadStage;
        if (other != null) {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(LoadStage obj) {
        if (obj == null) {
            return false;
        }
        // Tag check first, so the helper only compares two instances of the same case.
        if (_tag != obj._tag) {
            return false;
        }
        return App.PackageCacheMessages.LoadStageComparers.LoadStageEquals(this, obj, null);
    }

    /// <summary>
    /// Sealed so that subclasses cannot change equality independently of the sealed GetHashCode
    /// above.
    /// </summary>
    public sealed override bool Equals(object obj) {
        LoadStage other = obj as LoadStage;
        if (other != null) {
            return Equals(other);
        }
        return false;
    }

    /// <summary>
    /// Case 1. Its fields are readonly and set only in the internal constructor, so an instance
    /// never changes after creation.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.DiscoveringModulesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DiscoveringModules : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _discoveredCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _totalModules;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal DiscoveringModules(int _discoveredCount, int _totalModules) : base(1) {
            this._discoveredCount = _discoveredCount; this._totalModules = _totalModules;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int discoveredCount {
            [DebuggerNonUserCode]
            get {
                return this._discoveredCount;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public int totalModules {
            [DebuggerNonUserCode]
            get {
                return this._totalModules;
            }
        }
    }
    /// <summary>
    /// Case 2, holding two ProgressIndex values. Their meaning is defined in Vallavan.Basis, not
    /// here.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.ExtractingPackagesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ExtractingPackages : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ProgressIndex _packages;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ProgressIndex _work;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal ExtractingPackages(ProgressIndex _packages, ProgressIndex _work) : base(2) {
            this._packages = _packages; this._work = _work;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ProgressIndex packages {
            [DebuggerNonUserCode]
            get {
                return this._packages;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public ProgressIndex work {
            [DebuggerNonUserCode]
            get {
                return this._work;
            }
        }
    }
    /// <summary>
    /// Case 4, holding a resolved count and a required total, both unchecked.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.ResolvingModulesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ResolvingModules : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _resolvedCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _totalRequired;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal ResolvingModules(int _resolvedCount, int _totalRequired) : base(4) {
            this._resolvedCount = _resolvedCount; this._totalRequired = _totalRequired;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public int resolvedCount {
            [DebuggerNonUserCode]
            get {
                return this._resolvedCount;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public int totalRequired {
            [DebuggerNonUserCode]
            get {
                return this._totalRequired;
            }
        }
    }
    /// <summary>
    /// Case 5, holding a module position and total. Whether the position counts from 0 or 1 is
    /// decided by whoever creates it.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.ScanningDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Scanning : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _moduleIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _moduleTotal;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal Scanning(int _moduleIndex, int _moduleTotal) : base(5) {
            this._moduleIndex = _moduleIndex; this._moduleTotal = _moduleTotal;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public int moduleIndex {
            [DebuggerNonUserCode]
            get {
                return this._moduleIndex;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public int moduleTotal {
            [DebuggerNonUserCode]
            get {
                return this._moduleTotal;
            }
        }
    }
    /// <summary>
    /// Case 6, holding a file position and a file total, stored without checks.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.IndexingDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Indexing : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _fileIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _fileTotal;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal Indexing(int _fileIndex, int _fileTotal) : base(6) {
            this._fileIndex = _fileIndex; this._fileTotal = _fileTotal;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public int fileIndex {
            [DebuggerNonUserCode]
            get {
                return this._fileIndex;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public int fileTotal {
            [DebuggerNonUserCode]
            get {
                return this._fileTotal;
            }
        }
    }
    /// <summary>
    /// Case 7, holding only an optional phase label.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LoadStage.BuildingIndexDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BuildingIndex : LoadStage {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<string> _phase;
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        internal BuildingIndex(FSharpOption<string> _phase) : base(7) {
            this._phase = _phase;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public FSharpOption<string> phase {
            [DebuggerNonUserCode]
            get {
                return this._phase;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for DiscoveringModules. It reads the case's internal fields directly through
    /// _obj rather than going through the public properties.
    /// </summary>
    [SpecialName]
    internal class DiscoveringModulesDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.DiscoveringModules _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public DiscoveringModulesDebugView(LoadStage.DiscoveringModules obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int discoveredCount {
            [DebuggerNonUserCode]
            get {
                return this._obj._discoveredCount;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public int totalModules {
            [DebuggerNonUserCode]
            get {
                return this._obj._totalModules;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for ExtractingPackages, showing both ProgressIndex fields as properties.
    /// </summary>
    [SpecialName]
    internal class ExtractingPackagesDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.ExtractingPackages _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public ExtractingPackagesDebugView(LoadStage.ExtractingPackages obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ProgressIndex packages {
            [DebuggerNonUserCode]
            get {
                return this._obj._packages;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public ProgressIndex work {
            [DebuggerNonUserCode]
            get {
                return this._obj._work;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for ResolvingModules. Its property indexes (4, 0) and (4, 1) mirror those on
    /// the case class.
    /// </summary>
    [SpecialName]
    internal class ResolvingModulesDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.ResolvingModules _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public ResolvingModulesDebugView(LoadStage.ResolvingModules obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public int resolvedCount {
            [DebuggerNonUserCode]
            get {
                return this._obj._resolvedCount;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public int totalRequired {
            [DebuggerNonUserCode]
            get {
                return this._obj._totalRequired;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for Scanning, exposing the module position and total read from _obj.
    /// </summary>
    [SpecialName]
    internal class ScanningDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.Scanning _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public ScanningDebugView(LoadStage.Scanning obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public int moduleIndex {
            [DebuggerNonUserCode]
            get {
                return this._obj._moduleIndex;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public int moduleTotal {
            [DebuggerNonUserCode]
            get {
                return this._obj._moduleTotal;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for Indexing, exposing the file position and total read from _obj.
    /// </summary>
    [SpecialName]
    internal class IndexingDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.Indexing _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public IndexingDebugView(LoadStage.Indexing obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public int fileIndex {
            [DebuggerNonUserCode]
            get {
                return this._obj._fileIndex;
            }
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public int fileTotal {
            [DebuggerNonUserCode]
            get {
                return this._obj._fileTotal;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for BuildingIndex, whose single property mirrors the phase field.
    /// </summary>
    [SpecialName]
    internal class BuildingIndexDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoadStage.BuildingIndex _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadStage))]
        [DebuggerNonUserCode]
        public BuildingIndexDebugView(LoadStage.BuildingIndex obj) {
            this._obj = obj;
        }
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public FSharpOption<string> phase {
            [DebuggerNonUserCode]
            get {
                // Null when the inspected case holds None, so the debugger shows no value for the
                // phase.
                return this._obj._phase;
            }
        }
    }
}
