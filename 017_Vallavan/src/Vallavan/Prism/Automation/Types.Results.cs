/*
 * Four sealed data types carry results as plain values: a window entry, a process id with a list
 * of window entries, a message-and-count entry, and an error count with a list of those entries.
 * Each type copies its constructor arguments into internal fields, exposes them through get-only
 * properties, and defines value equality, hashing and ordering over those fields. Ordering takes
 * the fields in declaration order, and a null argument sorts before any instance. The two
 * list-holding types compare, hash and test equality on their FSharpList contents element by
 * element, which reaches the element types' own members. WindowInfo hands the tail of its
 * ordering, its hashing and its plain equality to RequestComparison, so those helpers and the
 * checks here must keep the same rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Automation;

/// <summary>
/// One window entry with two strings, two sizes, a flag and a state string. Title and Type decide
/// the order first, and RequestComparison decides the rest.
/// </summary>
[Serializable]
public sealed class WindowInfo : IEquatable<WindowInfo>, IStructuralEquatable, IComparable<WindowInfo>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The backing fields are not readonly, so code in the assembly can change them after
    /// construction. Equality and hashing read them, so an instance must not be changed while it
    /// sits in a hashed collection or a sorted one.
    /// </summary>
    internal string TitleValue;

    internal string TypeValue;

    internal double WidthValue;

    internal double HeightValue;

    internal bool IsActiveValue;

    internal string StateValue;

    public string Title => TitleValue;

    public string Type => TypeValue;

    public double Width => WidthValue;

    public double Height => HeightValue;

    public bool IsActive => IsActiveValue;

    public string State => StateValue;

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties from being trimmed whenever this
    /// constructor is kept. Arguments are stored as given, with no null or range checks, so null
    /// strings and NaN sizes are possible.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WindowInfo))]
    public WindowInfo(string title, string type, double width, double height, bool isActive, string state)
    {
        TitleValue = title;
        TypeValue = type;
        WidthValue = width;
        HeightValue = height;
        IsActiveValue = isActive;
        StateValue = state;
    }

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString()
    {
        return $"WindowInfo {{ Title = {this.Title}, Type = {this.Type}, Width = {this.Width}, Height = {this.Height}, IsActive = {this.IsActive}, State = {this.State} }}";
    }

    /// <summary>
    /// Orders by ordinal Title, then ordinal Type, then whatever CompareWindowInfoRest returns. The
    /// ordinal results keep their magnitude rather than being reduced to -1/0/1, so callers should
    /// test only the sign. Example: Titles "B" and "A" give a positive number, and Type is never
    /// looked at.
    /// </summary>
    public int CompareTo(WindowInfo obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num = string.CompareOrdinal(TitleValue, obj.TitleValue);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = string.CompareOrdinal(TypeValue, obj.TypeValue);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                // Title and Type are equal here; the rest of the ordering is left to
                // RequestComparison.CompareWindowInfoRest.
                return RequestComparison.CompareWindowInfoRest(this, obj, null);
            }
            // A null argument sorts before any instance.
            return 1;
        }
        // Both sides null count as equal. This branch and the ones like it in the other types are
        // shaped for a null receiver.
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an argument of any other type. A null argument
    /// passes the cast and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((WindowInfo)obj);
    }

    /// <summary>
    /// Same ordinal Title and Type steps as CompareTo(WindowInfo), but the caller's comparer goes
    /// on to the rest of the ordering. Sorting an F# list of WindowInfo reaches this overload with
    /// the comparer the list was given.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        WindowInfo windowInfo = (WindowInfo)obj;
        if (this != null)
        {
            if (windowInfo != null)
            {
                int num = string.CompareOrdinal(TitleValue, windowInfo.TitleValue);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                int num2 = string.CompareOrdinal(TypeValue, windowInfo.TypeValue);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                // Unlike the generic overload, which passes no comparer, this one forwards comp.
                // Both must order the remaining fields the same way, or sorting results would
                // depend on the entry point.
                return RequestComparison.CompareWindowInfoRestWith(comp, this, windowInfo, null);
            }
            return 1;
        }
        if (windowInfo != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The whole hash comes from RequestComparison.HashWindowInfo. That helper must give equal
    /// hashes for any two instances that Equals treats as equal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return RequestComparison.HashWindowInfo(comp, this, null);
        }
        return 0;
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so a plain hash and a structural hash with that
    /// comparer match.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks every field in order and stops at the first mismatch. comp is never used here:
    /// strings are compared ordinally with string.Equals, where two nulls match.
    /// </summary>
    public bool Equals(WindowInfo obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(TitleValue, obj.TitleValue))
                {
                    if (string.Equals(TypeValue, obj.TypeValue))
                    {
                        // With ==, a NaN Width or Height never matches, so an instance holding NaN
                        // is unequal to itself on this path.
                        if (WidthValue == obj.WidthValue)
                        {
                            if (HeightValue == obj.HeightValue)
                            {
                                if (IsActiveValue == obj.IsActiveValue)
                                {
                                    return string.Equals(StateValue, obj.StateValue);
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
        // A null receiver equals only a null argument.
        return !(obj != null);
    }

    /// <summary>
    /// Any argument that is not a WindowInfo, null included, gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        WindowInfo obj2 = this;
        if (obj is WindowInfo obj3)
        {
            return obj2.Equals(obj3, comp);
        }
        return false;
    }

    /// <summary>
    /// The generic path goes through RequestComparison.EqualsWindowInfo rather than the field checks above; both
    /// must keep the same rule for equality.
    /// </summary>
    public bool Equals(WindowInfo obj)
    {
        if (this != null)
        {
            return RequestComparison.EqualsWindowInfo(this, obj, null);
        }
        return obj == null;
    }

    /// <summary>
    /// The pattern rejects null and other types before the typed Equals runs, so this overload
    /// always lands on the RequestComparison path.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is WindowInfo { } obj2)
        {
            return Equals(obj2);
        }
        return false;
    }
}

/// <summary>
/// Pairs a process id with a list of WindowInfo. Both fields take part in equality, hashing and
/// ordering.
/// </summary>
[Serializable]
public sealed class WindowsResult : IEquatable<WindowsResult>, IStructuralEquatable, IComparable<WindowsResult>, IComparable, IStructuralComparable
{
    internal int ProcessIdValue;

    /// <summary>
    /// An FSharpList, compared and hashed structurally. The empty list is a valid value. A null
    /// list would throw in CompareTo, GetHashCode and the comparer-taking Equals.
    /// </summary>
    internal FSharpList<WindowInfo> WindowsValue;

    public int ProcessId => ProcessIdValue;

    public FSharpList<WindowInfo> Windows => WindowsValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WindowsResult))]
    public WindowsResult(int processId, FSharpList<WindowInfo> windows)
    {
        ProcessIdValue = processId;
        WindowsValue = windows;
    }

    public override string ToString()
    {
        return $"WindowsResult {{ ProcessId = {this.ProcessId}, Windows = {this.Windows} }}";
    }

    /// <summary>
    /// Orders by ProcessId first. Only when the ids match does it compare the window lists, element
    /// by element through WindowInfo's comparison.
    /// </summary>
    public int CompareTo(WindowsResult obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num = ProcessIdValue;
                int value = obj.ProcessIdValue;
                // Gives exactly -1, 0 or 1 and avoids the overflow that num - value could hit.
                // Example: 5 against 3 gives 1 - 0 = 1, and int.MinValue against 1 gives 0 - 1 =
                // -1.
                int num2 = ((num > value) ? 1 : 0) - ((num < value) ? 1 : 0);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                genericComparer = LanguagePrimitives.GenericComparer;
                // Passing the generic comparer makes the list compare its WindowInfo elements
                // through their IStructuralComparable overload.
                return WindowsValue.CompareTo(obj.WindowsValue, genericComparer);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((WindowsResult)obj);
    }

    /// <summary>
    /// Same order as above, but the caller's comparer is handed to the list comparison, and from
    /// there to each WindowInfo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        WindowsResult windowsResult = (WindowsResult)obj;
        if (this != null)
        {
            if (windowsResult != null)
            {
                int num = ProcessIdValue;
                int value = windowsResult.ProcessIdValue;
                int num2 = ((num > value) ? 1 : 0) - ((num < value) ? 1 : 0);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                // Reached only when the ids match. The result keeps whatever sign the list
                // comparison gives.
                return WindowsValue.CompareTo(windowsResult.WindowsValue, comp);
            }
            return 1;
        }
        if (windowsResult != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Folds the list hash in first, then ProcessId, with shift-and-add mixing around a fixed
    /// constant. Because each step mixes in the previous value, swapping the two fields would give
    /// a different hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            // num is 0 here, so the shifts add nothing and the first value is just the constant
            // plus the list hash.
            num = -1640531527 + (WindowsValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // ProcessId is added as-is. An unchecked int context lets the sum wrap instead of
            // throwing.
            num = -1640531527 + (ProcessIdValue + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The ids must match first. The lists are then compared with comp, so element equality follows
    /// the caller's comparer.
    /// </summary>
    public bool Equals(WindowsResult obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (ProcessIdValue == obj.ProcessIdValue)
                {
                    FSharpList<WindowInfo> fSharpList = WindowsValue;
                    FSharpList<WindowInfo> other = obj.WindowsValue;
                    // FSharpList compares length and elements in order. Two empty lists are equal.
                    return fSharpList.Equals(other, comp);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        WindowsResult obj2 = this;
        if (obj is WindowsResult obj3)
        {
            return obj2.Equals(obj3, comp);
        }
        return false;
    }

    /// <summary>
    /// The comparer-free path compares the lists with F#'s generic equality, not with the
    /// comparer-taking overload. Both paths must reach the same verdict for the same data.
    /// </summary>
    public bool Equals(WindowsResult obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (ProcessIdValue == obj.ProcessIdValue)
                {
                    // GenericEqualityERIntrinsic walks both lists and tests each pair of elements
                    // for equality.
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(WindowsValue, obj.WindowsValue);
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
        if (obj is WindowsResult { } obj2)
        {
            return Equals(obj2);
        }
        return false;
    }
}

/// <summary>
/// A message with a count. Ordering uses the ordinal Message first and Count second.
/// </summary>
[Serializable]
public sealed class BindingFailure : IEquatable<BindingFailure>, IStructuralEquatable, IComparable<BindingFailure>, IComparable, IStructuralComparable
{
    internal string MessageValue;

    internal int CountValue;

    public string Message => MessageValue;

    public int Count => CountValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BindingFailure))]
    public BindingFailure(string message, int count)
    {
        MessageValue = message;
        CountValue = count;
    }

    public override string ToString()
    {
        return $"BindingFailure {{ Message = {this.Message}, Count = {this.Count} }}";
    }

    /// <summary>
    /// Ordinal message comparison, then a -1/0/1 count comparison. Example: equal messages with
    /// counts 2 and 7 give 0 - 1 = -1.
    /// </summary>
    public int CompareTo(BindingFailure obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num = string.CompareOrdinal(MessageValue, obj.MessageValue);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = CountValue;
                int value = obj.CountValue;
                // Reached only when the messages are ordinally equal, so the count alone decides
                // the result.
                return ((num2 > value) ? 1 : 0) - ((num2 < value) ? 1 : 0);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((BindingFailure)obj);
    }

    /// <summary>
    /// Does the same as CompareTo(BindingFailure) and ignores comp, since neither field needs a
    /// custom comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        BindingFailure bindingFailure = (BindingFailure)obj;
        if (this != null)
        {
            if (bindingFailure != null)
            {
                int num = string.CompareOrdinal(MessageValue, bindingFailure.MessageValue);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                int num2 = CountValue;
                int value = bindingFailure.CountValue;
                return ((num2 > value) ? 1 : 0) - ((num2 < value) ? 1 : 0);
            }
            return 1;
        }
        if (bindingFailure != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Mixes Count in first and then the message hash, in the same shift-and-add pattern used by
    /// the result types. A null message adds 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (CountValue + ((num << 6) + (num >> 2)));
            string message = MessageValue;
            // string.GetHashCode can differ between processes on .NET, so these hashes are for
            // in-memory use only. This step ignores comp.
            int messageHash = message == null ? 0 : message.GetHashCode();
            num = -1640531527 + (messageHash + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ordinal message match, then an equal count. This is the same rule as the typed Equals below.
    /// </summary>
    public bool Equals(BindingFailure obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(MessageValue, obj.MessageValue))
                {
                    return CountValue == obj.CountValue;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        BindingFailure obj2 = this;
        if (obj is BindingFailure obj3)
        {
            return obj2.Equals(obj3, comp);
        }
        return false;
    }

    /// <summary>
    /// Same checks as the comparer-taking overload, so both equality paths always agree for this
    /// type.
    /// </summary>
    public bool Equals(BindingFailure obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(MessageValue, obj.MessageValue))
                {
                    return CountValue == obj.CountValue;
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
        if (obj is BindingFailure { } obj2)
        {
            return Equals(obj2);
        }
        return false;
    }
}

/// <summary>
/// An error count with a list of BindingFailure entries. ErrorCount is stored as given and is not
/// derived from the list length.
/// </summary>
[Serializable]
public sealed class BindingFailuresResult : IEquatable<BindingFailuresResult>, IStructuralEquatable, IComparable<BindingFailuresResult>, IComparable, IStructuralComparable
{
    internal int ErrorCountValue;

    /// <summary>
    /// An empty list is valid. A null list would throw in CompareTo, GetHashCode and the
    /// comparer-taking Equals.
    /// </summary>
    internal FSharpList<BindingFailure> FailuresValue;

    public int ErrorCount => ErrorCountValue;

    public FSharpList<BindingFailure> Failures => FailuresValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BindingFailuresResult))]
    public BindingFailuresResult(int errorCount, FSharpList<BindingFailure> failures)
    {
        ErrorCountValue = errorCount;
        FailuresValue = failures;
    }

    public override string ToString()
    {
        return $"BindingFailuresResult {{ ErrorCount = {this.ErrorCount}, Failures = {this.Failures} }}";
    }

    /// <summary>
    /// Orders by ErrorCount and then by the failure lists element by element. Example: counts 1 and
    /// 1 with lists [a] and [a; b] fall through to the list step, where the shorter list sorts
    /// first.
    /// </summary>
    public int CompareTo(BindingFailuresResult obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = ErrorCountValue;
                int value = obj.ErrorCountValue;
                int num = ((num2 > value) ? 1 : 0) - ((num2 < value) ? 1 : 0);
                if (num < 0)
                {
                    return num;
                }
                if (num > 0)
                {
                    return num;
                }
                genericComparer = LanguagePrimitives.GenericComparer;
                // The generic comparer sends each element pair to BindingFailure's
                // IStructuralComparable overload.
                return FailuresValue.CompareTo(obj.FailuresValue, genericComparer);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((BindingFailuresResult)obj);
    }

    /// <summary>
    /// Same ErrorCount step, but comp goes on to the list and its elements.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        BindingFailuresResult bindingFailuresResult = (BindingFailuresResult)obj;
        if (this != null)
        {
            if (bindingFailuresResult != null)
            {
                int num = ErrorCountValue;
                int value = bindingFailuresResult.ErrorCountValue;
                int num2 = ((num > value) ? 1 : 0) - ((num < value) ? 1 : 0);
                if (num2 < 0)
                {
                    return num2;
                }
                if (num2 > 0)
                {
                    return num2;
                }
                return FailuresValue.CompareTo(bindingFailuresResult.FailuresValue, comp);
            }
            return 1;
        }
        if (bindingFailuresResult != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// List hash first, then ErrorCount, with the same mixing as WindowsResult. Equal counts and
    /// equal lists therefore always give equal hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + (FailuresValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (ErrorCountValue + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The counts must match before the lists are compared under comp.
    /// </summary>
    public bool Equals(BindingFailuresResult obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (ErrorCountValue == obj.ErrorCountValue)
                {
                    FSharpList<BindingFailure> fSharpList = FailuresValue;
                    FSharpList<BindingFailure> other = obj.FailuresValue;
                    return fSharpList.Equals(other, comp);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        BindingFailuresResult obj2 = this;
        if (obj is BindingFailuresResult obj3)
        {
            return obj2.Equals(obj3, comp);
        }
        return false;
    }

    /// <summary>
    /// The comparer-free path uses F#'s generic equality on the lists. Since BindingFailure's two
    /// Equals overloads agree, this path and the comparer path give the same verdict.
    /// </summary>
    public bool Equals(BindingFailuresResult obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (ErrorCountValue == obj.ErrorCountValue)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(FailuresValue, obj.FailuresValue);
                }
                return false;
            }
            return false;
        }
        return obj == null;
    }

    /// <summary>
    /// Null and any other type fail the pattern and give false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is BindingFailuresResult { } obj2)
        {
            return Equals(obj2);
        }
        return false;
    }
}
