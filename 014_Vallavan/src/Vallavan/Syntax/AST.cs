/*
 * Defines two closed sets of values used by the syntax layer. FieldClass is a struct whose single
 * integer tag selects Normal, FlowField or FlowFilter. IdNameFilterError is an abstract class
 * whose three nested subclasses stand for the ways an id/name filter can be rejected. Both types
 * compare, order and hash by case index first, so values of different cases are never equal and
 * sort by index; only ParseError carries data, a string that breaks ties. FieldClass values come
 * from static properties or TryParse, while IdNameFilterError shares one instance for each
 * data-free case and builds a new object per ParseError.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;

namespace Vallavan.Syntax;

/// <summary>
/// Values: Normal, FlowField, FlowFilter
/// </summary>
[Struct]
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public readonly struct FieldClass : IComparable, IComparable<FieldClass>, IEquatable<FieldClass>, IStructuralComparable, IStructuralEquatable
{
    /// <summary>
    /// These constants match the values stored in _tag and returned by Tag, so a switch can use
    /// them instead of literal numbers.
    /// </summary>
    public static class Tags
    {
        public const int Normal = 0;
        public const int FlowField = 1;
        public const int FlowFilter = 2;
    }

    /// <summary>
    /// The static properties only produce 0, 1 or 2; default(FieldClass) also holds 0 and therefore
    /// equals Normal.
    /// </summary>
    readonly int _tag;

    public int Tag => _tag;

    public bool IsNormal => _tag == 0;

    public bool IsFlowField => _tag == 1;

    public bool IsFlowFilter => _tag == 2;

    /// <summary>
    /// Internal, so code outside the assembly obtains values only through Normal, FlowField,
    /// FlowFilter, TryParse or default.
    /// </summary>
    internal FieldClass(int _tag)
    {
        this._tag = _tag;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal object __DebugDisplay()
    {
        // Formats with the FSharp.Core "%+0.8A" pattern; the DebuggerDisplay attribute on the
        // struct calls this for the debugger's value column.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldClass, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<FieldClass, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldClass, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<FieldClass, string>, Unit, string, string, FieldClass>("%+A")).Invoke(this);
    }


    /// <summary>
    /// Orders purely by tag, so Normal &lt; FlowField &lt; FlowFilter; e.g.
    /// FlowFilter.CompareTo(Normal) compares 2 with 0 and returns 1. The result is always -1, 0 or
    /// 1, never the tag difference.
    /// </summary>
    public int CompareTo(FieldClass obj)
    {
        var a = _tag;
        var b = (int)obj._tag;
        if (a == b)
        {
            return 0;
        }
        else
        {
            return (int)(a) < (int)(b) ? -1 : 1;
        }
    }

    /// <summary>
    /// Unboxing cast: an argument that is not a boxed FieldClass throws instead of returning a
    /// sign.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((FieldClass)obj);
    }

    /// <summary>
    /// The comparer argument is not used, so the result is the same as CompareTo(FieldClass).
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        var source = (FieldClass)obj;
        var a = _tag;
        var b = (int)source._tag;
        if (a == b)
        {
            return 0;
        }
        else
        {
            return (int)(a) < (int)(b) ? -1 : 1;
        }
    }

    /// <summary>
    /// OR-ing with zero leaves the tag unchanged, so the hash is just 0, 1 or 2 and comp is
    /// ignored; equal values therefore hash equally.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        return ((int)(_tag)) | 0;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(FieldClass obj, global::System.Collections.IEqualityComparer comp)
    {
        var a = _tag;
        var b = (int)obj._tag;
        return (a == b);
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        if (obj is FieldClass obj2) return Equals(obj2, comp);
        return false;
    }

    /// <summary>
    /// True for both flow kinds (tags 1 and 2) and false for Normal; the default branch keeps any
    /// other tag false rather than throwing.
    /// </summary>
    public bool IsFlowFieldClass
    {
        get
        {
            switch (_tag)
            {
                case 0:
                    return false;
                case 1:
                    return true;
                case 2:
                    return true;
                default:
                    return false;
            }
        }
    }

    public static FieldClass Normal => new FieldClass(0);

    public static FieldClass FlowField => new FieldClass(1);

    public static FieldClass FlowFilter => new FieldClass(2);

    /// <summary>
    /// Compares against the case names ordinally, ignoring case, e.g. "flowfilter" gives
    /// Some(FlowFilter). A null or unknown string fails all three checks and yields ValueNone;
    /// whitespace is not trimmed, so " Normal" also fails.
    /// </summary>
    public static FSharpValueOption<FieldClass> TryParse(string x)
    {
        if (string.Equals(nameof(Normal), x, StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<FieldClass>.Some(Normal);
        if (string.Equals(nameof(FlowField), x, StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<FieldClass>.Some(FlowField);
        if (string.Equals(nameof(FlowFilter), x, StringComparison.OrdinalIgnoreCase)) return FSharpValueOption<FieldClass>.Some(FlowFilter);
        return FSharpValueOption<FieldClass>.ValueNone;
    }

    /// <summary>
    /// Uses the same tag test as the comparer overload, which keeps Equals consistent with
    /// CompareTo returning 0.
    /// </summary>
    public bool Equals(FieldClass obj)
    {
        var a = _tag;
        var b = (int)obj._tag;
        return (a == b);
    }

    public override bool Equals(object obj)
    {
        if (obj is FieldClass obj2) return Equals(obj2);
        return false;
    }
}

/// <summary>
/// The internal constructor keeps subclasses inside the assembly, and Tag, equality and ordering
/// all assume exactly the three nested cases below.
/// </summary>
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class IdNameFilterError : IComparable, IComparable<IdNameFilterError>, IEquatable<IdNameFilterError>, IStructuralComparable, IStructuralEquatable
{

    /// <summary>
    /// NoIdRangeEndpoints and NoFilters each return one shared instance, so those cases can be
    /// matched by reference as well as by Equals.
    /// </summary>
    internal static readonly _NoIdRangeEndpoints _unique_NoIdRangeEndpoints = new _NoIdRangeEndpoints();

    internal static readonly _NoFilters _unique_NoFilters = new _NoFilters();

    internal IdNameFilterError()
    {
    }

    public static IdNameFilterError NoIdRangeEndpoints => _unique_NoIdRangeEndpoints;

    public bool IsNoIdRangeEndpoints => this is _NoIdRangeEndpoints;

    public static IdNameFilterError NoFilters => _unique_NoFilters;

    public bool IsNoFilters => this is _NoFilters;

    /// <summary>
    /// Each call allocates a new ParseError; two with the same item are still equal and hash alike.
    /// </summary>
    public static IdNameFilterError NewParseError(string item)
    {
        return new ParseError(item);
    }

    public bool IsParseError => this is ParseError;

    /// <summary>
    /// Case index used for ordering: ParseError 2, NoFilters 1, anything else (NoIdRangeEndpoints)
    /// 0. The comparison, hashing and equality methods rebuild this same mapping inline.
    /// </summary>
    public int Tag
    {
        get
        {
            if (this is ParseError)
            {
                return 2;
            }
            else if (this is _NoFilters)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IdNameFilterError, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<IdNameFilterError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the runtime type name and the message, not the ParseError item. For example,
    /// NewParseError("x") prints "IdNameFilterError.ParseError { ValidationError = Incomplete
    /// pattern }", and NoFilters prints with the type name _NoFilters.
    /// </summary>
    public override string ToString()
    {
        return $"IdNameFilterError.{this.GetType().Name} {{ ValidationError = {this.ValidationError} }}";
    }


    /// <summary>
    /// A null argument sorts before any instance, so this returns 1. Different cases order by
    /// index. Two ParseErrors compare their items with string.CompareOrdinal, whose sign is
    /// returned as is and need not be -1 or 1.
    /// </summary>
    public int CompareTo(IdNameFilterError obj)
    {
        if (this is null)
        {
            if (obj is null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (obj is null)
            {
                return 1;
            }
            else
            {
                var index1 = this is ParseError ? 2 : this is _NoFilters ? 1 : 0;
                var index2 = obj is ParseError ? 2 : obj is _NoFilters ? 1 : 0;
                if (index1 == index2)
                {
                    return this is ParseError ?
                        string.CompareOrdinal(((ParseError)this).item, ((ParseError)obj).item) :
                        0;
                }
                else
                {
                    return (int)(index1) < (int)(index2) ? -1 : 1;
                }
            }
        }
    }

    /// <summary>
    /// Plain cast, so an argument of another type throws; null passes through and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((IdNameFilterError)obj);
    }

    /// <summary>
    /// comp is ignored, so this behaves exactly like CompareTo(IdNameFilterError).
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        var source = (IdNameFilterError)obj;
        if (this is null)
        {
            if ((IdNameFilterError)obj is null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if ((IdNameFilterError)obj is null)
            {
                return 1;
            }
            else
            {
                var index1 = this is ParseError ? 2 : this is _NoFilters ? 1 : 0;
                var index2 = source is ParseError ? 2 : source is _NoFilters ? 1 : 0;
                if (index1 == index2)
                {
                    return this is ParseError ?
                        string.CompareOrdinal(((ParseError)this).item, ((ParseError)source).item) :
                        0;
                }
                else
                {
                    return (int)(index1) < (int)(index2) ? -1 : 1;
                }
            }
        }
    }

    /// <summary>
    /// For ParseError: num=2 and num2=(2&lt;&lt;6)+(2&gt;&gt;2)=128, so the hash is -1640531527
    /// plus the item's hash plus 128; a null item contributes 0. The other cases hash to their
    /// index, 0 or 1. comp is not used.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this is null)
        {
            return 0;
        }
        else
        {
            var num = 0;
            if (this is ParseError)
            {
                num = 2;
                var num1 = -1640531527;
                var item = ((ParseError)this).item;
                var value2 = (item is null) ? 0 : item.GetHashCode();
                var num2 = ((num << 6) + (num >> 2));
                var value3 = ((int)(num1 + (value2 + num2)));
                num = value3;
                return num;
            }
            else
            {
                var tag2 = this is ParseError ? 2 : this is _NoFilters ? 1 : 0;
                return ((int)(tag2)) | 0;
            }
        }
    }

    /// <summary>
    /// Sealed so subclasses cannot move hashing away from the case-plus-item rule that Equals
    /// relies on.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Same-case values are equal, except ParseError, which also needs items equal by string value
    /// (==); comp is ignored.
    /// </summary>
    public bool Equals(IdNameFilterError obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this is null)
        {
            return obj is null;
        }
        else
        {
            if (obj is null)
            {
                return false;
            }
            else
            {
                var index1 = this is ParseError ? 2 : this is _NoFilters ? 1 : 0;
                var index2 = obj is ParseError ? 2 : obj is _NoFilters ? 1 : 0;
                if (index1 == index2)
                {
                    return this is ParseError ?
                        (((ParseError)this).item == ((ParseError)obj).item) :
                        true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        var _this = this;
        if (obj is IdNameFilterError obj2) return _this.Equals(obj2, comp);
        return false;
    }

    /// <summary>
    /// Maps each case to a fixed message, with NoIdRangeEndpoints as the fall-through. The
    /// ParseError item does not appear in the text.
    /// </summary>
    public string ValidationError
    {
        get
        {
            if (this is _NoFilters) return "Or-pattern (pipe) requires a filter on left and right side";
            if (this is ParseError) return "Incomplete pattern";
            return "Id range requires at least one endpoint";
        }
    }

    /// <summary>
    /// Mirrors the comparer overload, so Equals is true exactly when CompareTo returns 0, including
    /// two ParseErrors whose items are both null.
    /// </summary>
    public bool Equals(IdNameFilterError obj)
    {
        if (this is null)
        {
            return obj is null;
        }
        else
        {
            if (obj is null)
            {
                return false;
            }
            else
            {
                var index1 = this is ParseError ? 2 : this is _NoFilters ? 1 : 0;
                var index2 = obj is ParseError ? 2 : obj is _NoFilters ? 1 : 0;
                if (index1 == index2)
                {
                    return this is ParseError ?
                        (((ParseError)this).item == ((ParseError)obj).item) :
                        true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Sealed and type-tested, so a null argument or one of another type returns false instead of
    /// throwing.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
        var _this = this;
        if (obj is IdNameFilterError obj2) return _this.Equals(obj2);
        return false;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(NoIdRangeEndpointsDebugView))]
    internal class _NoIdRangeEndpoints : IdNameFilterError
    {
        internal _NoIdRangeEndpoints() : base()
        {
        }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(NoFiltersDebugView))]
    internal class _NoFilters : IdNameFilterError
    {
        internal _NoFilters() : base()
        {
        }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(ParseErrorDebugView))]
    public class ParseError : IdNameFilterError
    {
        /// <summary>
        /// May be null; hashing, ordering and equality all accept a null item.
        /// </summary>
        internal readonly string item;

        internal ParseError(string item) : base()
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public string Item
        {
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// These debugger proxies keep the wrapped instance hidden from display; of the three, only
    /// ParseErrorDebugView exposes a member, Item.
    /// </summary>
    internal class NoIdRangeEndpointsDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _NoIdRangeEndpoints _obj;

        public NoIdRangeEndpointsDebugView(_NoIdRangeEndpoints obj)
        {
            _obj = obj;
        }
    }

    internal class NoFiltersDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _NoFilters _obj;

        public NoFiltersDebugView(_NoFilters obj)
        {
            _obj = obj;
        }
    }

    internal class ParseErrorDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ParseError _obj;

        public ParseErrorDebugView(ParseError obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Reads the wrapped error's item field directly so the debugger shows the ParseError text.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public string Item
        {
            get
            {
                return this._obj.item;
            }
        }
    }

}
