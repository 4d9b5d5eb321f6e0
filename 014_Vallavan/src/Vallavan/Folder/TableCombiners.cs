/*
 * Holds the fifteen fold callbacks for the table-definition nodes: keys, fields, system fields,
 * field modifications and field groups. Each property is a curried F# function that a caller
 * applies one argument at a time with repeated Invoke calls, always starting with the context C.
 * Most child parts arrive as Folded values, so each callback receives both the child and the
 * result already computed for it. Plain values such as bool, Identifier, SystemField and
 * FieldGroupModification arrive without a result. The constructor fills every property once, and
 * nothing changes afterwards.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for keys, fields, system fields and field groups. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TableCombiners<C, A>
{
    /// <summary>
    /// Takes only the context and no child parts, so this callback alone must produce the result
    /// for an empty key sequence. fFieldGroupEmpty plays the same role for field groups.
    /// </summary>
    public FSharpFunc<C, A> fKeyEmpty { get; }
    /// <summary>
    /// Both arguments are Folded keys, each carrying its own result. The callback decides how those
    /// two results merge into one, for example by adding two counts.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Key, A>, FSharpFunc<Folded<Key, A>, A>>> fKeySequence { get; }
    /// <summary>
    /// The arguments come in this order: context, bool, Identifier, folded identifier list, folded
    /// property, positions. The bool and the Identifier arrive unfolded, so there is no result for
    /// them to draw on.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<bool, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fKey { get; }
    /// <summary>
    /// Wraps a single folded key together with an array of positions. The callback sees the key
    /// sequence's result, not the individual key results.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Key, A>, FSharpFunc<ImmutableArray<Position>, A>>> fKeys { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Field, A>, FSharpFunc<Folded<Field, A>, A>>> fFieldSequence { get; }
    /// <summary>
    /// The Tuple of int, Identifier and TypeDefinition arrives as plain data. A TypeDefinition is
    /// also passed separately as a Folded value, along with its result.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Tuple<int, Identifier, TypeDefinition>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fField { get; }
    /// <summary>
    /// Receives the SystemField itself rather than a Folded value, so it works as a leaf with no
    /// child result to combine.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<SystemField, A>> fSystemField { get; }
    /// <summary>
    /// Takes one folded system field and a folded list of system fields, and combines their two
    /// results into one.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<SystemField, A>, FSharpFunc<Folded<FSharpList<SystemField>, A>, A>>> fSystemFields { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fFieldModification { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Field, A>, FSharpFunc<ImmutableArray<Position>, A>>> fFields { get; }
    public FSharpFunc<C, A> fFieldGroupEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<FieldGroup, A>, FSharpFunc<Folded<FieldGroup, A>, A>>> fFieldGroupSequence { get; }
    /// <summary>
    /// The FSharpOption&lt;int&gt; may be None, so the callback has to handle a missing number.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<FSharpOption<int>, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fFieldGroup { get; }
    /// <summary>
    /// The FieldGroupModification value is passed through unfolded, between the folded identifier
    /// and the folded identifier list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<FieldGroupModification, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fFieldGroupModification { get; }
    public FSharpFunc<C, FSharpFunc<Folded<FieldGroup, A>, FSharpFunc<ImmutableArray<Position>, A>>> fFieldGroups { get; }

    /// <summary>
    /// Stores each callback exactly as given; no argument is checked here. The properties are
    /// get-only, so changing one callback means building a new instance and passing the other
    /// fourteen through unchanged.
    /// </summary>
    public TableCombiners(
        FSharpFunc<C, A> fKeyEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Key, A>, FSharpFunc<Folded<Key, A>, A>>> fKeySequence,
        FSharpFunc<C, FSharpFunc<bool, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fKey,
        FSharpFunc<C, FSharpFunc<Folded<Key, A>, FSharpFunc<ImmutableArray<Position>, A>>> fKeys,
        FSharpFunc<C, FSharpFunc<Folded<Field, A>, FSharpFunc<Folded<Field, A>, A>>> fFieldSequence,
        FSharpFunc<C, FSharpFunc<Tuple<int, Identifier, TypeDefinition>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fField,
        FSharpFunc<C, FSharpFunc<SystemField, A>> fSystemField,
        FSharpFunc<C, FSharpFunc<Folded<SystemField, A>, FSharpFunc<Folded<FSharpList<SystemField>, A>, A>>> fSystemFields,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fFieldModification,
        FSharpFunc<C, FSharpFunc<Folded<Field, A>, FSharpFunc<ImmutableArray<Position>, A>>> fFields,
        FSharpFunc<C, A> fFieldGroupEmpty,
        FSharpFunc<C, FSharpFunc<Folded<FieldGroup, A>, FSharpFunc<Folded<FieldGroup, A>, A>>> fFieldGroupSequence,
        FSharpFunc<C, FSharpFunc<FSharpOption<int>, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fFieldGroup,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<FieldGroupModification, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fFieldGroupModification,
        FSharpFunc<C, FSharpFunc<Folded<FieldGroup, A>, FSharpFunc<ImmutableArray<Position>, A>>> fFieldGroups)
    {
        this.fKeyEmpty = fKeyEmpty;
        this.fKeySequence = fKeySequence;
        this.fKey = fKey;
        this.fKeys = fKeys;
        this.fFieldSequence = fFieldSequence;
        this.fField = fField;
        this.fSystemField = fSystemField;
        this.fSystemFields = fSystemFields;
        this.fFieldModification = fFieldModification;
        this.fFields = fFields;
        this.fFieldGroupEmpty = fFieldGroupEmpty;
        this.fFieldGroupSequence = fFieldGroupSequence;
        this.fFieldGroup = fFieldGroup;
        this.fFieldGroupModification = fFieldGroupModification;
        this.fFieldGroups = fFieldGroups;
    }
}
