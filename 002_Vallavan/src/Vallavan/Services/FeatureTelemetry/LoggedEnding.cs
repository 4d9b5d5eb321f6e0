/*
 * Models how a run ended as one of three cases: a crash carrying an exception code and a faulting
 * module, a runtime crash carrying a cause, or a hang with no data. The abstract base holds every
 * shared operation, and each case is a nested subclass with read-only fields. Callers build values
 * through NewCrash, NewRuntimeCrash or the Hang property, then branch on Tag or the Is*
 * properties. Equality, hashing and ordering are structural: they look at the case first (Crash 0,
 * RuntimeCrash 1, Hang 2), then compare the case's strings ordinally. The nested debug-view
 * classes only shape what a debugger shows.
 */
namespace Vallavan.Services.FeatureTelemetry;

using Microsoft.FSharp.Core;

[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class LoggedEnding : global::System.IEquatable<global::Vallavan.Services.FeatureTelemetry.LoggedEnding>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Services.FeatureTelemetry.LoggedEnding>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The single Hang value that the Hang property hands out. Equality never relies on reference
    /// identity, because any two _Hang instances compare equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Services.FeatureTelemetry.LoggedEnding _unique_Hang = new global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang();

    /// <summary>
    /// Internal, so only this assembly can derive cases. Tag and every comparison count any
    /// subclass other than _Hang and RuntimeCrash as case 0. The DynamicDependency attribute keeps
    /// the listed members and nested types from being trimmed away.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal LoggedEnding() { }

    /// <summary>
    /// Builds a new Crash on every call, with no pooling. Null strings are stored as given;
    /// equality, hashing and ordering all accept them.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static global::Vallavan.Services.FeatureTelemetry.LoggedEnding NewCrash(string _exceptionCode, string _faultingModule)
    {
        return new global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash(_exceptionCode, _faultingModule);
    }

    /// <summary>
    /// A plain type test against the Crash subclass.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsCrash {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash;
        }
    }

    /// <summary>
    /// Builds a new RuntimeCrash on every call. A null cause is stored unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static global::Vallavan.Services.FeatureTelemetry.LoggedEnding NewRuntimeCrash(string _cause)
    {
        return new global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash(_cause);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsRuntimeCrash {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash;
        }
    }

    /// <summary>
    /// Returns the shared _unique_Hang instead of allocating, so repeated reads give the same
    /// reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static global::Vallavan.Services.FeatureTelemetry.LoggedEnding Hang
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return _unique_Hang;
        }
    }

    /// <summary>
    /// Tests for the internal _Hang type, which outside code cannot name; this property is the
    /// public way to detect the case.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsHang {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang;
        }
    }

    /// <summary>
    /// The case number used by switch-style code and by ordering. It matches the UnionCase index on
    /// each factory: Crash 0, RuntimeCrash 1, Hang 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int Tag
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            int num;
            // Crash is never tested directly; it is whatever is neither _Hang nor RuntimeCrash.
            // Adding a new subclass without a branch here would silently give it tag 0.
            if (this is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
            {
                num = 2;
            }
            else if (this is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            return num;
        }
    }

    /// <summary>
    /// Backs the DebuggerDisplay attribute. It formats this value through FSharp.Core's structured
    /// "%A" printing with a width/precision flag, so the debugger shows the case name and its
    /// fields.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object? __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.LoggedEnding, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.LoggedEnding, string>, global::Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses FSharp.Core's "%+A" structured formatting, so the text names the case and lists its
    /// field values instead of the type name.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.LoggedEnding, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.FeatureTelemetry.LoggedEnding, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.FeatureTelemetry.LoggedEnding>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by case and then by fields. Any Crash sorts before any RuntimeCrash, which
    /// sorts before Hang. Within Crash, exception code decides and faulting module breaks ties.
    /// Within RuntimeCrash, cause decides. String.CompareOrdinal compares raw UTF-16 code units, so
    /// culture and casing rules never apply.
    /// </summary>
    public int CompareTo(global::Vallavan.Services.FeatureTelemetry.LoggedEnding obj)
    {
        if (this is null)
        {
            if (obj is null)
            {
                return 0;
            }
            return -1;
        }
        // A null argument sorts before any value, so the result is 1.
        if (obj is null)
        {
            return 1;
        }
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = this;
        int num;
        if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
        {
            num = 2;
        }
        else if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        int num2 = num;
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = obj;
        int num3;
        if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
        {
            num3 = 2;
        }
        else if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            num3 = 1;
        }
        else
        {
            num3 = 0;
        }
        int num4 = num3;
        // A differing case returns the raw tag difference, not -1/1. Crash against Hang gives 0 -
        // 2 = -2, and Hang against RuntimeCrash gives 2 - 1 = 1. Callers should test only the
        // sign.
        if (num2 != num4)
        {
            return num2 - num4;
        }
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding3 = this;
        if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)this;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)obj;
            global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            // Ordinal and null-aware: a null string sorts before any non-null one. For
            // Crash("A","z") against Crash("B","a"), the codes already differ and the result is
            // negative without looking at the modules.
            int num5 = global::System.String.CompareOrdinal(crash._exceptionCode, crash2._exceptionCode);
            if (num5 < 0)
            {
                return num5;
            }
            if (num5 > 0)
            {
                return num5;
            }
            genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            return global::System.String.CompareOrdinal(crash._faultingModule, crash2._faultingModule);
        }
        if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)this;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)obj;
            global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            return global::System.String.CompareOrdinal(runtimeCrash._cause, runtimeCrash2._cause);
        }
        // Both values are Hang here, and a Hang has no fields, so they are equal.
        return 0;
    }

    /// <summary>
    /// Casts before delegating. A null argument reaches the typed overload as null and yields 1. An
    /// object of another type throws InvalidCastException instead of returning a result.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return CompareTo((global::Vallavan.Services.FeatureTelemetry.LoggedEnding)obj);
    }

    /// <summary>
    /// The structural-comparison entry point. The comparer argument is not consulted; strings are
    /// always compared ordinally, so this gives the same result as the typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        // A non-null object that is not a LoggedEnding makes this cast throw InvalidCastException.
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding)obj;
        if (this is null)
        {
            if (loggedEnding is null)
            {
                return 0;
            }
            return -1;
        }
        if (loggedEnding is null)
        {
            return 1;
        }
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = this;
        int num;
        if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
        {
            num = 2;
        }
        else if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        int num2 = num;
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding3 = loggedEnding;
        int num3;
        if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
        {
            num3 = 2;
        }
        else if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            num3 = 1;
        }
        else
        {
            num3 = 0;
        }
        int num4 = num3;
        if (num2 != num4)
        {
            // Same raw tag difference as the typed overload: for example, RuntimeCrash against
            // Crash gives 1 - 0 = 1.
            return num2 - num4;
        }
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding4 = this;
        if (loggedEnding4 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)this;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)loggedEnding;
            int num5 = global::System.String.CompareOrdinal(crash._exceptionCode, crash2._exceptionCode);
            if (num5 < 0)
            {
                return num5;
            }
            if (num5 > 0)
            {
                return num5;
            }
            return global::System.String.CompareOrdinal(crash._faultingModule, crash2._faultingModule);
        }
        if (loggedEnding4 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)this;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)loggedEnding;
            return global::System.String.CompareOrdinal(runtimeCrash._cause, runtimeCrash2._cause);
        }
        return 0;
    }

    /// <summary>
    /// Hashes by case. Crash mixes both strings into the shared seed, RuntimeCrash mixes its cause
    /// with a seed of 1, and Hang returns its tag 2. Values that Equals treats as equal get equal
    /// hashes, because both look at the same ordinal strings. The comparer argument is not used.
    /// String hashes on modern .NET change between processes, so these results must not be stored.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this is null)
        {
            return 0;
        }
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = this;
        if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)this;
            int num = 0;
            // Starts from num = 0, so the shifts contribute nothing and num becomes the constant
            // plus the module's hash. The next line folds the exception code in on top of that.
            // With wrapping 32-bit arithmetic, a Crash whose two strings are both null first gets
            // num = -1640531527 and then hashes to 329500263.
            num = -1640531527 + (((crash._faultingModule != null) ? crash._faultingModule.GetHashCode() : 0) + (num << 6) + (num >> 2));
            return -1640531527 + (((crash._exceptionCode != null) ? crash._exceptionCode.GetHashCode() : 0) + (num << 6) + (num >> 2));
        }
        if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)this;
            // RuntimeCrash starts from 1 instead of 0, adding 64 from the shift. A null cause
            // therefore hashes to -1640531527 + 64 = -1640531463, which differs from the Crash
            // result for null strings.
            int num2 = 1;
            return -1640531527 + (((runtimeCrash._cause != null) ? runtimeCrash._cause.GetHashCode() : 0) + (num2 << 6) + (num2 >> 2));
        }
        // Only Hang gets this far, so the tag chain always yields 2 and every Hang hashes alike.
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = this;
        int num3;
        if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
        {
            num3 = 2;
        }
        else if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
        {
            num3 = 1;
        }
        else
        {
            num3 = 0;
        }
        return num3;
    }

    /// <summary>
    /// Delegates to the comparer overload with FSharp.Core's GenericEqualityComparer. Because that
    /// overload ignores its comparer, the result depends only on the case and its strings.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality that ignores the comparer. The cases must match, and then the fields
    /// must be ordinally equal. A null argument gives false.
    /// </summary>
    public bool Equals(global::Vallavan.Services.FeatureTelemetry.LoggedEnding obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this is null)
        {
            return obj is null;
        }
        if (obj is not null)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = this;
            int num;
            if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
            {
                num = 2;
            }
            else if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            int num2 = num;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = obj;
            int num3;
            if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
            {
                num3 = 2;
            }
            else if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
            {
                num3 = 1;
            }
            else
            {
                num3 = 0;
            }
            // Different cases are never equal, even when their strings match; a Crash and a
            // RuntimeCrash with the same text differ.
            if (num2 == num3)
            {
                global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding3 = this;
                if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)
                {
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)this;
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)obj;
                    // The static String.Equals compares ordinally and is null-safe, so two null
                    // exception codes count as equal, while null and "" do not.
                    if (global::System.String.Equals(crash._exceptionCode, crash2._exceptionCode))
                    {
                        return global::System.String.Equals(crash._faultingModule, crash2._faultingModule);
                    }
                    return false;
                }
                if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
                {
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)this;
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)obj;
                    return global::System.String.Equals(runtimeCrash._cause, runtimeCrash2._cause);
                }
                // Both values are Hang and carry no fields, so they are equal.
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Anything that is not a LoggedEnding, including null, gives false instead of throwing, unlike
    /// CompareTo(object, IComparer).
    /// </summary>
    public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
    {
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = this;
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = obj as global::Vallavan.Services.FeatureTelemetry.LoggedEnding;
        if (loggedEnding2 is not null)
        {
            return loggedEnding.Equals(loggedEnding2, comp);
        }
        return false;
    }

    /// <summary>
    /// The IEquatable implementation used by generic collections. Its logic matches the comparer
    /// overload: same case, then ordinal field equality.
    /// </summary>
    public bool Equals(global::Vallavan.Services.FeatureTelemetry.LoggedEnding obj)
    {
        if (this is null)
        {
            return obj is null;
        }
        if (obj is not null)
        {
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = this;
            int num;
            if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
            {
                num = 2;
            }
            else if (loggedEnding is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            int num2 = num;
            global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding2 = obj;
            int num3;
            if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang)
            {
                num3 = 2;
            }
            else if (loggedEnding2 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
            {
                num3 = 1;
            }
            else
            {
                num3 = 0;
            }
            if (num2 == num3)
            {
                global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding3 = this;
                if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)
                {
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)this;
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash crash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash)obj;
                    if (global::System.String.Equals(crash._exceptionCode, crash2._exceptionCode))
                    {
                        return global::System.String.Equals(crash._faultingModule, crash2._faultingModule);
                    }
                    return false;
                }
                if (loggedEnding3 is global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)
                {
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)this;
                    global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash runtimeCrash2 = (global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash)obj;
                    return global::System.String.Equals(runtimeCrash._cause, runtimeCrash2._cause);
                }
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Sealed, so no case can change equality. It stays consistent with the sealed GetHashCode,
    /// which keeps dictionary and set lookups correct.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        global::Vallavan.Services.FeatureTelemetry.LoggedEnding loggedEnding = obj as global::Vallavan.Services.FeatureTelemetry.LoggedEnding;
        if (loggedEnding is not null)
        {
            return Equals(loggedEnding);
        }
        return false;
    }

    /// <summary>
    /// The case carrying an exception code and a faulting module. Its constructor is internal, so
    /// outside code creates it through NewCrash. The DebuggerTypeProxy makes the debugger show
    /// CrashDebugView's two properties instead of the hidden fields.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding.CrashDebugView))]
    public class Crash : global::Vallavan.Services.FeatureTelemetry.LoggedEnding
    {
        /// <summary>
        /// Read-only after construction. Ordering, equality and hashing all read this field
        /// directly, so it is compared first in CompareTo and folded in last in the hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string _exceptionCode;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string _faultingModule;

        /// <summary>
        /// Stores both arguments unchanged, with no null or format checks.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Crash(string _exceptionCode, string _faultingModule)
        {
            this._exceptionCode = _exceptionCode;
            this._faultingModule = _faultingModule;
        }

        /// <summary>
        /// The FSharp.Core Field mapping (case 0, field 0) ties this property to its position in
        /// the union. It returns the stored reference, which may be null.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string exceptionCode
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _exceptionCode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string faultingModule
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _faultingModule;
            }
        }
    }

    /// <summary>
    /// The case carrying a single cause string, created through NewRuntimeCrash. Its debugger view
    /// comes from RuntimeCrashDebugView.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrashDebugView))]
    public class RuntimeCrash : global::Vallavan.Services.FeatureTelemetry.LoggedEnding
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string _cause;

        /// <summary>
        /// Stores the cause as given, including null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RuntimeCrash(string _cause)
        {
            this._cause = _cause;
        }

        /// <summary>
        /// Mapped as field 0 of case 1. It returns the stored string unchanged.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string cause
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _cause;
            }
        }
    }

    /// <summary>
    /// The field-less Hang case. It is internal, so outside code reaches it only through the Hang
    /// property and tests for it with IsHang or Tag.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding.HangDebugView))]
    internal class _Hang : global::Vallavan.Services.FeatureTelemetry.LoggedEnding
    {
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal _Hang()
            : base()
        {
        }
    }

    /// <summary>
    /// A debugger-only proxy for Crash. It reads the wrapped case's fields on each property access,
    /// so the debugger always shows current values.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class CrashDebugView
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public CrashDebugView(global::Vallavan.Services.FeatureTelemetry.LoggedEnding.Crash obj)
            : base()
        {
            // Keeps the Crash it displays. Its properties read that instance's fields without
            // copying them.
            _obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string exceptionCode
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _obj._exceptionCode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string faultingModule
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _obj._faultingModule;
            }
        }
    }

    /// <summary>
    /// A debugger-only proxy for RuntimeCrash that exposes the cause through its wrapped instance.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class RuntimeCrashDebugView
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public RuntimeCrashDebugView(global::Vallavan.Services.FeatureTelemetry.LoggedEnding.RuntimeCrash obj)
            : base()
        {
            _obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string cause
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _obj._cause;
            }
        }
    }

    /// <summary>
    /// A proxy for Hang with no public properties, so the debugger shows no members beneath a Hang
    /// value.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class HangDebugView
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.FeatureTelemetry.LoggedEnding))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public HangDebugView(global::Vallavan.Services.FeatureTelemetry.LoggedEnding._Hang obj)
            : base()
        {
            _obj = obj;
        }
    }
}
