/*
 * Defines nine record-style carrier types in Vallavan.Semantics. Each one bundles one or more
 * syntax values (a property, control, action, view or analysis change, or identifier) with
 * optional or list-valued companion identifiers. Every type follows the same pattern: internal
 * fields set once by the constructor, getter-only properties that return them, CompilationMapping
 * attributes that give F# reflection the record shape and field order, and a ToString that prints
 * the record with F# structured formatting. The types perform no validation or computation, and
 * they keep no shared state.
 */
using global::System;
using global::System.Runtime.InteropServices;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::Microsoft.FSharp.Core;
using global::Microsoft.FSharp.Collections;

namespace Vallavan.Semantics;

/// <summary>
/// Marked as an F# record so FSharp.Reflection treats the class as a record whose fields are
/// ordered by the Field indices on its properties. Only ToString is overridden, so Equals and
/// GetHashCode stay reference-based: two instances built from equal arguments do not compare equal.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class OptionLiteralPropertyStep
{
    /// <summary>
    /// Internal rather than private, so code elsewhere in the assembly can still reassign it; the
    /// getter-only property alone does not make the object immutable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Property property;

    /// <summary>
    /// Each element is an FSharpOption, so the list can mix present identifiers with absent ones.
    /// Absent entries are None, which .NET sees as null. An empty FSharpList is a valid value and
    /// is different from a null list reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<FSharpOption<Vallavan.Syntax.Identifier>> values;

    /// <summary>
    /// Field index 0 puts Property first in the record order that F# reflection and %+A printing
    /// use. Changing the index or swapping it with Values reorders constructor arguments as F# sees
    /// them.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Property Property
    {
        [DebuggerNonUserCode]
        get => this.property;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpList<FSharpOption<Vallavan.Syntax.Identifier>> Values
    {
        [DebuggerNonUserCode]
        get => this.values;
    }

    /// <summary>
    /// DynamicDependency keeps all public and non-public fields and properties of this type when
    /// trimming, so the reflection-based printing in ToString still finds them. The constructor
    /// stores both arguments as given, with no null or emptiness checks.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.OptionLiteralPropertyStep))]
    public OptionLiteralPropertyStep(
        Vallavan.Syntax.Property property,
        FSharpList<FSharpOption<Vallavan.Syntax.Identifier>> values)
    {
        this.property = property;
        this.values = values;
    }

    /// <summary>
    /// Builds a PrintfFormat for "%+A" and applies it to this instance, which produces an F#
    /// structured dump of the record's fields. It costs reflection on every call, so it is better
    /// kept to diagnostics than used in hot paths.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.OptionLiteralPropertyStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.OptionLiteralPropertyStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.OptionLiteralPropertyStep>("%+A")).Invoke(this);
}

/// <summary>
/// Pairs a syntax Property with a CalcFormula. It has the same record shape, reference equality and
/// printing behaviour as the other types here.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class CalcFormulaPropertyStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Property property;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.CalcFormula formula;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Property Property
    {
        [DebuggerNonUserCode]
        get => this.property;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.CalcFormula Formula
    {
        [DebuggerNonUserCode]
        get => this.formula;
    }

    /// <summary>
    /// Assigns property and formula directly. A null argument is stored as-is and only shows up
    /// later when a consumer dereferences it.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.CalcFormulaPropertyStep))]
    public CalcFormulaPropertyStep(
        Vallavan.Syntax.Property property,
        Vallavan.Syntax.CalcFormula formula)
    {
        this.property = property;
        this.formula = formula;
    }

    /// <summary>
    /// Same "%+A" structured formatting as the other records, typed for CalcFormulaPropertyStep so
    /// the format's generic arguments match this class.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.CalcFormulaPropertyStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.CalcFormulaPropertyStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.CalcFormulaPropertyStep>("%+A")).Invoke(this);
}

/// <summary>
/// Combines a concrete page control with an optional object reference. The reference is an
/// FSharpOption, so the record can exist without one.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageControlStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcretePageControl control;

    /// <summary>
    /// None is represented as null, so calling instance members such as IsSome on this value throws
    /// when it is absent. Use the static FSharpOption&lt;T&gt;.get_IsSome or get_IsNone, or compare
    /// against null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Vallavan.Syntax.ObjectReference> subObjectReference;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcretePageControl Control
    {
        [DebuggerNonUserCode]
        get => this.control;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpOption<Vallavan.Syntax.ObjectReference> SubObjectReference
    {
        [DebuggerNonUserCode]
        get => this.subObjectReference;
    }

    /// <summary>
    /// Both values are stored unchanged. Passing null for subObjectReference is the same as passing
    /// None, because FSharpOption treats null as its empty case.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageControlStep))]
    public PageControlStep(
        Vallavan.Syntax.ConcretePageControl control,
        FSharpOption<Vallavan.Syntax.ObjectReference> subObjectReference)
    {
        this.control = control;
        this.subObjectReference = subObjectReference;
    }

    /// <summary>
    /// Prints control and subObjectReference in field-index order. An absent reference shows up in
    /// the output as None rather than as an error.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageControlStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageControlStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageControlStep>("%+A")).Invoke(this);
}

/// <summary>
/// Couples a concrete control change with a list of extra identifiers. The list may be empty, and
/// nothing here forbids duplicate identifiers.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageControlChangeStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcreteControlChange change;

    /// <summary>
    /// FSharpList is an immutable linked list, so callers cannot add to this value in place;
    /// building a changed list gives a new list that must go into a new record.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcreteControlChange Change
    {
        [DebuggerNonUserCode]
        get => this.change;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.Identifier> AdditionalIdentifiers
    {
        [DebuggerNonUserCode]
        get => this.additionalIdentifiers;
    }

    /// <summary>
    /// Takes the change and its identifier list with no checks on length or content; an empty list
    /// is accepted as it is.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageControlChangeStep))]
    public PageControlChangeStep(
        Vallavan.Syntax.ConcreteControlChange change,
        FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers)
    {
        this.change = change;
        this.additionalIdentifiers = additionalIdentifiers;
    }

    /// <summary>
    /// Structured "%+A" rendering of the change followed by its additional identifiers.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageControlChangeStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageControlChangeStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageControlChangeStep>("%+A")).Invoke(this);
}

/// <summary>
/// Holds a concrete page action and an optional run object reference. It has the same shape as
/// PageControlStep, but with an action in place of a control.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageActionStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcretePageAction action;

    /// <summary>
    /// Absent when None, which is null at runtime, so the same null-aware checks apply as for the
    /// sub-object reference on PageControlStep.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Vallavan.Syntax.ObjectReference> runObjectReference;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcretePageAction Action
    {
        [DebuggerNonUserCode]
        get => this.action;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpOption<Vallavan.Syntax.ObjectReference> RunObjectReference
    {
        [DebuggerNonUserCode]
        get => this.runObjectReference;
    }

    /// <summary>
    /// Stores action and runObjectReference unchanged, so a None reference stays distinguishable
    /// only by being null.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageActionStep))]
    public PageActionStep(
        Vallavan.Syntax.ConcretePageAction action,
        FSharpOption<Vallavan.Syntax.ObjectReference> runObjectReference)
    {
        this.action = action;
        this.runObjectReference = runObjectReference;
    }

    /// <summary>
    /// F# structured printing of the action and its optional reference, in field-index order.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageActionStep>("%+A")).Invoke(this);
}

/// <summary>
/// Pairs a concrete page action with a single, required identifier instead of an optional object
/// reference. It is the identifier-based counterpart of PageActionStep.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageActionRefStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcretePageAction action;

    /// <summary>
    /// Not wrapped in FSharpOption, so callers are expected to supply a value. The constructor
    /// still stores null without complaint if given it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Identifier actionReference;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcretePageAction Action
    {
        [DebuggerNonUserCode]
        get => this.action;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.Identifier ActionReference
    {
        [DebuggerNonUserCode]
        get => this.actionReference;
    }

    /// <summary>
    /// Assigns action and actionReference directly; no check ties the identifier to the action.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageActionRefStep))]
    public PageActionRefStep(
        Vallavan.Syntax.ConcretePageAction action,
        Vallavan.Syntax.Identifier actionReference)
    {
        this.action = action;
        this.actionReference = actionReference;
    }

    /// <summary>
    /// Renders both fields with "%+A" for diagnostics.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionRefStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionRefStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageActionRefStep>("%+A")).Invoke(this);
}

/// <summary>
/// Same layout as PageControlChangeStep, but it carries an action change instead of a control
/// change, together with a possibly empty list of extra identifiers.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageActionChangeStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcreteActionChange change;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcreteActionChange Change
    {
        [DebuggerNonUserCode]
        get => this.change;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.Identifier> AdditionalIdentifiers
    {
        [DebuggerNonUserCode]
        get => this.additionalIdentifiers;
    }

    /// <summary>
    /// Stores the change and identifier list unchanged; list order is kept exactly as the caller
    /// built it.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageActionChangeStep))]
    public PageActionChangeStep(
        Vallavan.Syntax.ConcreteActionChange change,
        FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers)
    {
        this.change = change;
        this.additionalIdentifiers = additionalIdentifiers;
    }

    /// <summary>
    /// Structured dump of the action change and its identifier list.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionChangeStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageActionChangeStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageActionChangeStep>("%+A")).Invoke(this);
}

/// <summary>
/// Extends the change-plus-identifiers shape with a third field, linkId. Field indices 0, 1 and 2
/// fix the order in which F# reflection and printing see the three values.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class PageViewChangeStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.ConcreteViewChange change;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers;

    /// <summary>
    /// A plain Identifier, not an option, so every view change record carries one. It is stored
    /// independently of additionalIdentifiers, and nothing checks whether it also appears in that
    /// list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Identifier linkId;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.ConcreteViewChange Change
    {
        [DebuggerNonUserCode]
        get => this.change;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.Identifier> AdditionalIdentifiers
    {
        [DebuggerNonUserCode]
        get => this.additionalIdentifiers;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public Vallavan.Syntax.Identifier LinkId
    {
        [DebuggerNonUserCode]
        get => this.linkId;
    }

    /// <summary>
    /// The three arguments map one-to-one onto the fields in declaration order. Swapping the two
    /// Identifier-typed arguments would still compile when the types line up, so call sites must
    /// keep the order right.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.PageViewChangeStep))]
    public PageViewChangeStep(
        Vallavan.Syntax.ConcreteViewChange change,
        FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers,
        Vallavan.Syntax.Identifier linkId)
    {
        this.change = change;
        this.additionalIdentifiers = additionalIdentifiers;
        this.linkId = linkId;
    }

    /// <summary>
    /// Prints change, additional identifiers and link id, in that order.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageViewChangeStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PageViewChangeStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.PageViewChangeStep>("%+A")).Invoke(this);
}

/// <summary>
/// Mirrors PageViewChangeStep field for field, but holds an AnalysisViewChange. Because the types
/// differ, the two records cannot be used interchangeably even though their shape matches.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class AnalysisViewChangeStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.AnalysisViewChange change;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Identifier linkId;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.AnalysisViewChange Change
    {
        [DebuggerNonUserCode]
        get => this.change;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.Identifier> AdditionalIdentifiers
    {
        [DebuggerNonUserCode]
        get => this.additionalIdentifiers;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public Vallavan.Syntax.Identifier LinkId
    {
        [DebuggerNonUserCode]
        get => this.linkId;
    }

    /// <summary>
    /// Assigns change, additionalIdentifiers and linkId with no validation, the same as the page
    /// view variant.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.AnalysisViewChangeStep))]
    public AnalysisViewChangeStep(
        Vallavan.Syntax.AnalysisViewChange change,
        FSharpList<Vallavan.Syntax.Identifier> additionalIdentifiers,
        Vallavan.Syntax.Identifier linkId)
    {
        this.change = change;
        this.additionalIdentifiers = additionalIdentifiers;
        this.linkId = linkId;
    }

    /// <summary>
    /// F# structured formatting of all three fields.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.AnalysisViewChangeStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.AnalysisViewChangeStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.AnalysisViewChangeStep>("%+A")).Invoke(this);
}

/// <summary>
/// Holds a required identifier plus two optional identifiers, alias and referenceIdentifier. Each
/// optional one is independently None or Some, so there are four presence combinations for
/// consumers to handle.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::System.Serializable]
public sealed class DotNetTypeStep
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Vallavan.Syntax.Identifier identifier;

    /// <summary>
    /// None at runtime is null, so code reading Alias has to test for absence before using .Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Vallavan.Syntax.Identifier> alias;

    /// <summary>
    /// Independent of alias: having one of them present says nothing about the other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Vallavan.Syntax.Identifier> referenceIdentifier;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Identifier
    {
        [DebuggerNonUserCode]
        get => this.identifier;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FSharpOption<Vallavan.Syntax.Identifier> Alias
    {
        [DebuggerNonUserCode]
        get => this.alias;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public FSharpOption<Vallavan.Syntax.Identifier> ReferenceIdentifier
    {
        [DebuggerNonUserCode]
        get => this.referenceIdentifier;
    }

    /// <summary>
    /// Stores identifier, alias and referenceIdentifier in that order. The two optional parameters
    /// share a type, so transposing them at a call site compiles silently.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.DotNetTypeStep))]
    public DotNetTypeStep(
        Vallavan.Syntax.Identifier identifier,
        FSharpOption<Vallavan.Syntax.Identifier> alias,
        FSharpOption<Vallavan.Syntax.Identifier> referenceIdentifier)
    {
        this.identifier = identifier;
        this.alias = alias;
        this.referenceIdentifier = referenceIdentifier;
    }

    /// <summary>
    /// Prints the identifier followed by both options, with absent ones shown as None.
    /// </summary>
    public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.DotNetTypeStep,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.DotNetTypeStep, string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Semantics.DotNetTypeStep>("%+A")).Invoke(this);
}
