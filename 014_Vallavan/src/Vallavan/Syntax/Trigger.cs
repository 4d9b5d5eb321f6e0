/*
 * Holds a parsed trigger as an immutable value: its annotations, an optional qualifier, its name,
 * parameters, optional return type, body, and the source positions it spans. Every part, positions
 * included, takes part in structural equality and hashing. Two triggers with the same text found
 * at different places therefore count as different values. The %A printer supplies the debugger
 * display and ToString.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A trigger: annotations, the optional qualifier (a data item or field name), name, parameters,
/// return type, body and positions.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Trigger : IEquatable<Trigger>, IStructuralEquatable
{
    /// <summary>
    /// Annotations in the order they were given. The list takes part in equality, so the same
    /// annotations in another order make a different trigger.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Annotation> annotations;
    /// <summary>
    /// Absent when the trigger has no qualifier; a None and a Some qualifier compare unequal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Identifier> qualifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    /// <summary>
    /// The parameter declaration is kept as one object and compared as a whole.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ParameterDeclaration parameters;
    /// <summary>
    /// Absent when no return type is declared.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<ReturnType> returnType;
    /// <summary>
    /// The body is a three-part tuple: optional variable declarations, the statement, and the
    /// body's own positions. These positions are distinct from the trigger's positions field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> body;
    /// <summary>
    /// Positions of the trigger as a whole. They count in equality, so otherwise identical triggers
    /// at different places differ.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    /// <summary>
    /// Keeps all seven parts exactly as given, with no checks; the object cannot change after this.
    /// </summary>
    public Trigger(FSharpList<Annotation> annotations, FSharpOption<Identifier> qualifier, Identifier identifier, ParameterDeclaration parameters, FSharpOption<ReturnType> returnType, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> body, ImmutableArray<Position> positions)
    {
        this.annotations = annotations;
        this.qualifier = qualifier;
        this.identifier = identifier;
        this.parameters = parameters;
        this.returnType = returnType;
        this.body = body;
        this.positions = positions;
    }

    /// <summary>
    /// The indices 0 to 6 on these properties record the field order that F# reflection and the %A
    /// printer follow.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<Annotation> Annotations => annotations;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<Identifier> Qualifier => qualifier;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Identifier Identifier => identifier;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ParameterDeclaration Parameters => parameters;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<ReturnType> ReturnType => returnType;

    /// <summary>
    /// Exposes the body tuple unchanged; callers read Item1 to Item3 for declarations, statement
    /// and positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> Body => body;

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public ImmutableArray<Position> Positions => positions;

    /// <summary>
    /// Compares the seven fields in declaration order and stops at the first mismatch. Cheap
    /// mismatches such as annotations or the name are met before the body tuple is compared.
    /// </summary>
    public bool Equals(Trigger obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Annotation>>(comp, annotations, obj.annotations) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, qualifier, obj.qualifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, identifier, obj.identifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ParameterDeclaration>(comp, parameters, obj.parameters) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<ReturnType>>(comp, returnType, obj.returnType) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>(comp, body, obj.body) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions, obj.positions);
    }

    public bool Equals(Trigger obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Rejects null and non-Trigger objects through the type pattern before the field comparison.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is Trigger o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Trigger o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Mixes positions first and annotations last, the reverse of the comparison order. From
        // num = 0, the first step is -1640531527 plus the positions hash, and each later step
        // folds in the running value shifted left by 6 and right by 2.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>(comp, body) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<ReturnType>>(comp, returnType) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ParameterDeclaration>(comp, parameters) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, identifier) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, qualifier) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Annotation>>(comp, annotations) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Uses the same generic comparer as Equals(object), so equal triggers always hash alike.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Produces the debugger's view through the %A printer, so nested lists and options appear
        // in full.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Trigger, string>>(new PrintfFormat<FSharpFunc<Trigger, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Uses the same printer as the debugger view but with the plain %+A format.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Trigger, string>>(new PrintfFormat<FSharpFunc<Trigger, string>, Unit, string, string, Trigger>("%+A")).Invoke(this);
    }
}
