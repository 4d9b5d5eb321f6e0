/*
 * Wraps one class reference that can be read, cleared and compared. The constructor is internal,
 * so Of is the public way to build one. Value returns the held object, or throws once Reset has
 * set it to null, and ClearOnDispose passes this instance to a ResetOnDispose helper that it
 * returns as IDisposable. Equality, ordering and hashing all defer to F# generic operations on the
 * stored value, so two wrappers are equal when their contents are.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using AgentRuntime;

namespace Vallavan.Basis;

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
[CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
public sealed class ResetRef<T>
    : IEquatable<ResetRef<T>>, IStructuralEquatable, IComparable<ResetRef<T>>, IComparable, IStructuralComparable where T : class
{
    /// <summary>
    /// Computed once per closed T and used only in the Value error message.
    /// </summary>
    readonly static string typeName = TypeNameHelper.prettyPrintType(typeof(T));

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal T storedValue;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    internal T Content
    {
        [DebuggerNonUserCode]
        get { return storedValue; }
        [DebuggerNonUserCode]
        set { storedValue = value; }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ResetRef<>))]
    internal ResetRef(T temp)
    {
        storedValue = temp;
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ResetRef<T>, string>, Unit, string, string, ResetRef<T>>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts below this instance and gives 1; otherwise the stored values are
    /// compared with the F# generic comparer.
    /// </summary>
    public int CompareTo(ResetRef<T> obj)
    {
        return obj is null
            ? 1
            : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, storedValue, obj.storedValue);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((ResetRef<T>)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        ResetRef<T> objTyped = (ResetRef<T>)obj;
        return objTyped is null
            ? 1
            : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, storedValue, objTyped.storedValue);
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
#pragma warning disable 162
        // The hash is the stored value's hash under comp plus a fixed constant. Both shift terms
        // are zero and add nothing, and the int cast cuts the sum back to 32 bits.
        return 0+((int)(0x9e3779b9+(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,storedValue)+((0<<6)+(0>>2)))));
#pragma warning restore 162
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for a null argument; otherwise the contents are compared through comp, so two
    /// wrappers that both hold null are equal.
    /// </summary>
    public bool Equals(ResetRef<T> obj, global::System.Collections.IEqualityComparer comp)
    {
        return !(obj is null) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, storedValue, obj.storedValue);
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        return obj is ResetRef<T> objTyped && Equals(objTyped, comp);
    }

    public static ResetRef<T> Of(T value)
    {
        return new ResetRef<T>(value);
    }

    public string DebuggerDisplay
    {
        // Shows the content's own ToString, or the text null after Reset.
        get =>
            storedValue is { } v ? v.ToString() : "null";
    }

    public T Value
    {
        // Throws InvalidOperationException naming T when the content is null, so code that expects
        // a cleared wrapper must not read Value.
        get => storedValue is { } v
            ? v
            : throw new System.InvalidOperationException("ResetRef[" + typeName + "] is null");
    }

    /// <summary>
    /// Clears the content, so every later Value read throws unless internal code sets Content
    /// again.
    /// </summary>
    public void Reset()
    {
        Content = null!;
    }

    public IDisposable ClearOnDispose()
    {
        return new ResetRefSupport.ResetOnDispose<T>(this);
    }

    /// <summary>
    /// Uses F# generic equality with no comparer argument; a null argument gives false.
    /// </summary>
    public bool Equals(ResetRef<T> obj)
    {
        return !(obj is null) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedValue, obj.storedValue);
    }

    public sealed override bool Equals(object obj)
    {
        return obj is ResetRef<T> objTyped && Equals(objTyped);
    }
}
