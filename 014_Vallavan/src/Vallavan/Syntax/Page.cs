/*
 * Defines two immutable value types for page syntax: AnalysisViewChange, a closed set of three
 * cases (Add, Modify, Move), and PageExtensionLayout, a single-case struct wrapping one
 * ControlChange. Callers build values through the static New… factories, which return the base
 * type, and then branch on the Is… flags, on Tag or on a type test before reading the case's
 * properties. Every field is set once in a constructor and never reassigned. The debugger
 * attributes hide the raw fields and show either a formatted rendering or a proxy view instead.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>Representing an adjustment instruction</summary>
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AnalysisViewChange
{
    /// <summary>
    /// The constructor is internal, so only code in this assembly can derive from the type; outside
    /// it, Add, Modify and Move are the only cases, and Tag depends on that.
    /// </summary>
    internal AnalysisViewChange() { }

    [Serializable]
    [DebuggerTypeProxy(typeof(AddDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Add
        : AnalysisViewChange
    {
        /// <summary>
        /// The raw fields are hidden from the debugger so that each value appears once, through
        /// AddDebugView or the public properties, rather than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning _positioning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> _anchor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<AnalysisView> _analysisViews;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _keyword;

        /// <summary>
        /// Arguments are stored as given, with no null or emptiness checks, so any validation has
        /// to happen before NewAdd is called.
        /// </summary>
        internal Add(
            Positioning _positioning,
            FSharpOption<Identifier> _anchor,
            FSharpList<AnalysisView> _analysisViews,
            Identifier _keyword)
        {
            this._positioning = _positioning;
            this._anchor = _anchor;
            this._analysisViews = _analysisViews;
            this._keyword = _keyword;
        }

        public Positioning positioning => _positioning;

        public FSharpOption<Identifier> anchor => _anchor;

        public FSharpList<AnalysisView> analysisViews => _analysisViews;

        public Identifier keyword => _keyword;
    }

    /// <summary>
    /// Returns the base type, so callers must test IsAdd or cast to Add before they can read the
    /// case-specific properties.
    /// </summary>
    public static AnalysisViewChange NewAdd(Positioning _positioning, FSharpOption<Identifier> _anchor, FSharpList<AnalysisView> _analysisViews, Identifier _keyword)
    {
        return new AnalysisViewChange.Add(_positioning, _anchor, _analysisViews, _keyword);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAdd => this is AnalysisViewChange.Add;

    [Serializable]
    [DebuggerTypeProxy(typeof(ModifyDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Modify
        : AnalysisViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _anchor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property _modification;
        /// <summary>
        /// ImmutableArray is a struct, so this field holds the array value itself rather than a
        /// reference to a wrapper object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> _positions;

        internal Modify(
            Identifier _anchor,
            Property _modification,
            ImmutableArray<Position> _positions)
        {
            this._anchor = _anchor;
            this._modification = _modification;
            this._positions = _positions;
        }

        public Identifier anchor => _anchor;

        public Vallavan.Syntax.Property modification => _modification;

        public ImmutableArray<Position> positions => _positions;
    }

    /// <summary>
    /// Unlike Add and Move, this case takes no Positioning or keyword; it pairs a required anchor
    /// with one Property and its positions.
    /// </summary>
    public static AnalysisViewChange NewModify(Identifier _anchor, Property _modification, ImmutableArray<Position> _positions)
    {
        return new AnalysisViewChange.Modify(_anchor, _modification, _positions);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModify => this is AnalysisViewChange.Modify;

    [Serializable]
    [DebuggerTypeProxy(typeof(MoveDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Move
        : AnalysisViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning _positioning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> _anchor;
        /// <summary>
        /// A Move lists identifiers of existing items rather than carrying views, which is how it
        /// differs from Add's AnalysisView list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Identifier> _subjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _keyword;

        internal Move(
            Positioning _positioning,
            FSharpOption<Identifier> _anchor,
            FSharpList<Identifier> _subjects,
            Identifier _keyword)
        {
            this._positioning = _positioning;
            this._anchor = _anchor;
            this._subjects = _subjects;
            this._keyword = _keyword;
        }

        public Positioning positioning => _positioning;

        public FSharpOption<Identifier> anchor => _anchor;

        public FSharpList<Identifier> subjects => _subjects;

        public Identifier keyword => _keyword;
    }

    public static AnalysisViewChange NewMove(Positioning _positioning, FSharpOption<Identifier> _anchor, FSharpList<Identifier> _subjects, Identifier _keyword)
    {
        return new AnalysisViewChange.Move(_positioning, _anchor, _subjects, _keyword);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMove => this is AnalysisViewChange.Move;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        get
        {
            // Cases are tested in the order Move, then Modify, and anything else falls through to
            // 0. For example, a Modify instance fails the Move test, matches the second and yields
            // 1. An Add yields 0 only because it reaches the final branch, so a new case would
            // also report 0 unless a branch is added for it.
            if(this is Move)
            {
                return 2;
            }
            else if(this is Modify)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Renders the whole value, including its fields, through the F# printf "%A" structured
    /// formatter. The DebuggerDisplay attribute shows the result, and its nq flag drops the
    /// surrounding quotes.
    /// </summary>
    internal object __DebugDisplay()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<AnalysisViewChange, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<AnalysisViewChange, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Gives only the case name, for example "AnalysisViewChange.Move", with no field values;
        // use __DebugDisplay for a full rendering.
        return $"AnalysisViewChange.{this.GetType().Name}";
    }

    /// <summary>
    /// The DebuggerTypeProxy attribute on Add names this class, so the debugger shows these
    /// properties in place of the hidden fields. Each proxy reads the internal fields directly,
    /// which is possible because it is nested in the same type.
    /// </summary>
    internal class AddDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AnalysisViewChange.Add _obj;

        public AddDebugView(AnalysisViewChange.Add obj)
        {
            _obj = obj;
        }

        public Positioning positioning => _obj._positioning;

        public FSharpOption<Identifier> anchor => _obj._anchor;

        public FSharpList<AnalysisView> analysisViews => _obj._analysisViews;

        public Identifier keyword => _obj._keyword;
    }

    internal class ModifyDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AnalysisViewChange.Modify _obj;

        public ModifyDebugView(AnalysisViewChange.Modify obj)
        {
            _obj = obj;
        }

        public Identifier anchor => _obj._anchor;

        public Property modification => _obj._modification;

        public ImmutableArray<Position> positions => _obj._positions;
    }

    internal class MoveDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AnalysisViewChange.Move _obj;

        public MoveDebugView(AnalysisViewChange.Move obj)
        {
            _obj = obj;
        }

        public Positioning positioning => _obj._positioning;

        public FSharpOption<Identifier> anchor => _obj._anchor;

        public FSharpList<Identifier> subjects => _obj._subjects;

        public Identifier keyword => _obj._keyword;
    }
}

/// <summary>Representing a page extension instruction</summary>
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public readonly struct PageExtensionLayout
{
    /// <summary>
    /// A readonly struct holding a single reference, so copies are cheap and the wrapped
    /// ControlChange cannot be swapped after construction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ControlChange item;

    /// <summary>
    /// The constructor is private, so NewPageExtensionLayout is the only way to build a value other
    /// than the struct's default.
    /// </summary>
    private PageExtensionLayout(ControlChange item)
    {
        this.item = item;
    }

    public static PageExtensionLayout NewPageExtensionLayout(ControlChange item)
    {
        return new PageExtensionLayout(item);
    }

    public ControlChange Item => item;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => 0;

    internal object __DebugDisplay()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<PageExtensionLayout, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<PageExtensionLayout, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // The doubled braces are literal braces in the interpolated string, and Item is rendered
        // with its own ToString. For example, a ControlChange whose text is "X" yields
        // "PageExtensionLayout { Item = X }".
        return $"PageExtensionLayout {{ Item = {this.Item} }}";
    }
}
