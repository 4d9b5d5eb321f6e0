/*
 * Defines the events a package cache agent reports, as a closed union of six cases each identified
 * by an integer tag, plus two exception types describing why a cached package cannot be wiped.
 * Callers build events through the New* factory methods or the shared WipedClean value, then tell
 * them apart by Tag, the Is* properties or a type test on the nested case classes. Each case class
 * holds its payload in readonly fields set once at construction. Equality and hashing pass field
 * comparison to helpers in PackageCacheAgents, while ToString and the debugger display use F#
 * structured formatting. PackageInUseException carries a pin count and holder names, and
 * PackageBusyAcrossProcessesException carries a foreign pin count and a list of owners.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Tags 0 to 5 follow the UnionCase indices. Every nested case class passes its own fixed tag to
/// the base constructor, so Tag alone identifies the case.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public class PackageCacheAgentEvent
    : IEquatable<PackageCacheAgentEvent>, IStructuralEquatable
{
    /// <summary>
    /// Internal, so values come only from the nested case classes or the shared WipedClean value.
    /// DynamicDependency keeps fields, properties and nested types reachable for reflection when
    /// the assembly is trimmed.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
    internal PackageCacheAgentEvent(int _tag) { this._tag = _tag; }

    /// <summary>
    /// The case discriminator, 0 to 5, read by Tag, by every Is* property and by the comparer
    /// overload of Equals.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// WipedClean has no payload, so one tag-5 instance is built once and returned on every read of
    /// WipedClean.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PackageCacheAgentEvent _unique_WipedClean = new PackageCacheAgentEvent(5);

    /// <summary>
    /// Tag-0 case holding the agent for a package that was found. The argument is stored as given,
    /// with no null check.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageCacheAgentEvent NewFoundPackage(IPackageCacheModuleAgent item)
        => new PackageCacheAgentEvent.FoundPackage(item);

    /// <summary>
    /// Tests the tag instead of the runtime type; the two agree because each case class fixes its
    /// tag in its constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFoundPackage => Tag == 0;

    /// <summary>
    /// Tag-1 case, shaped like FoundPackage but a distinct case, so the two never compare equal
    /// even when they hold the same agent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageCacheAgentEvent NewCreatedPackage(IPackageCacheModuleAgent item)
        => new PackageCacheAgentEvent.CreatedPackage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCreatedPackage => Tag == 1;

    /// <summary>
    /// Tag-2 case holding only the path of the package.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageCacheAgentEvent NewWipedCleanPackage(FilePath item)
        => new PackageCacheAgentEvent.WipedCleanPackage(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWipedCleanPackage => Tag == 2;

    /// <summary>
    /// Tag-3 case pairing the package path with an exception. Item1 is the path and Item2 is the
    /// exception.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageCacheAgentEvent NewWipeCleanPackageFailed(FilePath item1, Exception item2)
        => new PackageCacheAgentEvent.WipeCleanPackageFailed(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWipeCleanPackageFailed => Tag == 3;

    /// <summary>
    /// Tag-4 case pairing the path with a text reason. The reason is exposed as the lowercase
    /// property reason, not as Item2.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageCacheAgentEvent NewWipeCleanPackageRejected(FilePath item1, string _reason)
        => new PackageCacheAgentEvent.WipeCleanPackageRejected(item1, _reason);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWipeCleanPackageRejected => Tag == 4;

    /// <summary>
    /// The only case with no factory method; reading it allocates nothing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PackageCacheAgentEvent WipedClean
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        get => _unique_WipedClean;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWipedClean => Tag == 5;

    /// <summary>
    /// Every case class stores its payload in internal readonly fields and exposes them through
    /// read-only properties, so an event cannot change after construction.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(FoundPackageDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FoundPackage
        : PackageCacheAgentEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IPackageCacheModuleAgent item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        internal FoundPackage(IPackageCacheModuleAgent item) : base(0)
        {
 this.item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public IPackageCacheModuleAgent Item => item;
    }

    /// <summary>
    /// The debugger shows this proxy in place of the case object, and it reads the case's internal
    /// field directly.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FoundPackageDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FoundPackage _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        public FoundPackageDebugView(FoundPackage obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public IPackageCacheModuleAgent Item => _obj.item;
    }

    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(CreatedPackageDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class CreatedPackage
        : PackageCacheAgentEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IPackageCacheModuleAgent item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        internal CreatedPackage(IPackageCacheModuleAgent item) : base(1)
        {
 this.item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public IPackageCacheModuleAgent Item => item;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class CreatedPackageDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CreatedPackage _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        public CreatedPackageDebugView(CreatedPackage obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public IPackageCacheModuleAgent Item => _obj.item;
    }

    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(WipedCleanPackageDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WipedCleanPackage
        : PackageCacheAgentEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilePath item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        internal WipedCleanPackage(FilePath item) : base(2)
        {
 this.item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public FilePath Item => item;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class WipedCleanPackageDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WipedCleanPackage _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        public WipedCleanPackageDebugView(WipedCleanPackage obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public FilePath Item => _obj.item;
    }

    /// <summary>
    /// Two fields, whose order is fixed by the CompilationMapping field indices 0 and 1 on Item1
    /// and Item2.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(WipeCleanPackageFailedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WipeCleanPackageFailed
        : PackageCacheAgentEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilePath item1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Exception item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        internal WipeCleanPackageFailed(FilePath item1, Exception item2) : base(3)
        {
 this.item1 = item1;
this.item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public FilePath Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public Exception Item2 => item2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class WipeCleanPackageFailedDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WipeCleanPackageFailed _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        public WipeCleanPackageFailedDebugView(WipeCleanPackageFailed obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public FilePath Item1 => _obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public Exception Item2 => _obj.item2;
    }

    /// <summary>
    /// Same layout as WipeCleanPackageFailed, except that the second field is a string and is named
    /// reason.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(WipeCleanPackageRejectedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WipeCleanPackageRejected
        : PackageCacheAgentEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilePath item1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _reason;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        internal WipeCleanPackageRejected(FilePath item1, string _reason) : base(4)
        {
 this.item1 = item1;
this._reason = _reason; }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public FilePath Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public string reason => _reason;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal class WipeCleanPackageRejectedDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WipeCleanPackageRejected _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageCacheAgentEvent))]
        public WipeCleanPackageRejectedDebugView(WipeCleanPackageRejected obj) { _obj = obj; }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public FilePath Item1 => _obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public string reason => _obj._reason;
    }

    /// <summary>
    /// Backs the DebuggerDisplay attributes. The nq specifier makes the debugger show the returned
    /// text without quotes.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PackageCacheAgentEvent, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // %+A prints the case name followed by its fields, so for example a WipedCleanPackage
        // shows its FilePath through that type's own formatting.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PackageCacheAgentEvent, string>, Unit, string, string, PackageCacheAgentEvent>("%+A")).Invoke(this);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    /// <summary>
    /// The hash for the given comparer comes from PackageCacheAgents.HashEvent, which receives the
    /// comparer, this event and a trailing null.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this == null) { return 0; }
        return Vallavan.Workspace.PackageCacheAgents.HashEvent(comp, this, null);
    }

    /// <summary>
    /// Sealed so that no case class can override it. It uses the generic equality comparer, which
    /// keeps it paired with Equals(object).
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>Checks whether this union case has the same case and fields as another value of the same union type using structural equality.</summary>
    public bool Equals(PackageCacheAgentEvent obj, IEqualityComparer comp)
    {
        if (this == null) { return obj == null; }
        // A non-null event never equals null.
        if (obj == null) { return false; }
        int a = this._tag;
        int b = obj._tag;
        // Different tags end the check before any field is compared: a FoundPackage with tag 0 and
        // a CreatedPackage with tag 1 give false here, even if both wrap the same agent.
        if (a == b)
        {
            // Tags match, so the field-by-field comparison under the given comparer is passed to
            // AreEventsEqualWith.
            return Vallavan.Workspace.PackageCacheAgents.AreEventsEqualWith(this, obj, comp, null);
        }
        return false;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // Any object that is not an event, including null, gives false.
        if (obj is PackageCacheAgentEvent value)
        {
            return Equals(value, comp);
        }
        return false;
    }

    /// <summary>
    /// Unlike the comparer overload, this one does not compare tags first and leaves the whole
    /// comparison to AreEventsEqual.
    /// </summary>
    public bool Equals(PackageCacheAgentEvent obj)
    {
        if (this == null) { return obj == null; }
        if (obj == null) { return false; }
        return Vallavan.Workspace.PackageCacheAgents.AreEventsEqual(this, obj, null);
    }

    /// <summary>
    /// Sealed, and it routes to the typed Equals, so equality through object matches equality
    /// between events.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is PackageCacheAgentEvent value)
        {
            return Equals(value);
        }
        return false;
    }
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class PackageInUseException
    : Exception
{
    /// <summary>
    /// Number of pins on the package. Extracting sets it to 0.
    /// </summary>
    internal int pinCount;

    /// <summary>
    /// Local path of the package that the wipe targeted.
    /// </summary>
    internal FilePath localPath;

    /// <summary>
    /// Holder names, kept as an F# list and exposed through Holders.
    /// </summary>
    internal FSharpList<string> holders;

    /// <summary>
    /// Builds the rejection raised while a package is still being extracted. It passes a pin count
    /// of 0 and an empty holder list, and builds the message from localPath.Name.
    /// </summary>
    public static PackageInUseException Extracting(FilePath localPath)
    {
        return new PackageInUseException(
            localPath,
            0,
            FSharpList<string>.Empty,
            $"Package '{localPath.Name}' is still being extracted and cannot be wiped.");
    }

    public FilePath LocalPath => this.localPath;

    /// <summary>
    /// Pin count recorded when the exception was built, 0 for the Extracting case.
    /// </summary>
    public int PinCount => this.pinCount;

    /// Display names of the logical holders. Empty when the request was
    /// rejected on `Extracting` rather than on a lock.
    public FSharpList<string> Holders => this.holders;
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class PackageBusyAcrossProcessesException
    : Exception
{
    /// <summary>
    /// Pin owners, of type PackageCacheLocks.PinOwner, returned unchanged through Owners.
    /// </summary>
    internal FSharpList<PackageCacheLocks.PinOwner> owners;

    internal FilePath localPath;

    /// <summary>
    /// Foreign pin count, returned unchanged through ForeignPinCount.
    /// </summary>
    internal int foreignPinCount;

    /// <summary>
    /// Path of the package named by the exception.
    /// </summary>
    public FilePath LocalPath => this.localPath;

    public int ForeignPinCount => this.foreignPinCount;

    public FSharpList<PackageCacheLocks.PinOwner> Owners => this.owners;
}
