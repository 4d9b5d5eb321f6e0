/*
 * Extends a NodePath, a chain of steps where each holds a syntax element and the path it extends,
 * and answers type and declaration questions against a WorkspaceSymbolIndex. AddExpressionContext
 * pushes a step for a scope, member-access, is/as or call expression, with the current path as the
 * new step's parent. The TypeDefinition methods map an object reference to a syntax type according
 * to its object kind. TryDeclarationReference takes the innermost declaration the path reaches and
 * qualifies it with the name of this path's object. The nested classes are the kinds of step a
 * path can end in.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;

namespace Vallavan.Semantics {

public abstract partial class NodePath {

/// <summary>
/// Returns a longer path only for expressions that add context, and this same path otherwise. A
/// BinaryOp tuple is read as left operand, operator, right operand. Example: for a.b the result is
/// a DotStep with left a, identifier b and isCall false; for a.b(x) isCall is true and the
/// arguments are not kept in the dot step.
/// </summary>
public NodePath AddExpressionContext(Expression expression) {
    switch (expression) {
        case Expression.BinaryOp binaryOp:
            var left = binaryOp.Item.Item1;
            var right = binaryOp.Item.Item3;
            switch (binaryOp.Item.Item2) {
                case BinaryOperator.Scope:
                    // The left side starts as NotResolved, so resolving it is left to later code.
                    return NewScopeStep(new Step<ScopeExpression>(new ScopeExpression(left, right, LeftHandResolution.NotResolved), this));
                case BinaryOperator.Dot:
                    Identifier identifier;
                    bool isCall;
                    // Only an identifier or a call on the right gives a member name; any other
                    // right operand leaves the path unchanged.
                    switch (right) {
                        case Expression.Call call:
                            identifier = call.Item.Item1;
                            isCall = true;
                            break;
                        case Expression.Identifier name:
                            identifier = name.Item;
                            isCall = false;
                            break;
                        default:
                            return this;
                    }
                    return NewDotStep(new Step<DotExpression>(new DotExpression(left, identifier, isCall, LeftHandResolution.NotResolved), this));
                case BinaryOperator.Is:
                case BinaryOperator.As:
                    // Is and As share one step kind that keeps only the right operand.
                    return NewIsAsStep(new Step<IsAsExpression>(new IsAsExpression(right), this));
                default:
                    return this;
            }
        case Expression.Call call:
            // A plain call keeps its callee identifier and its arguments, copied into an F# list.
            return NewCallStep(new Step<CallExpression>(new CallExpression(call.Item.Item1, ListModule.OfSeq(call.Item.Item2.EnumerateArguments())), this));
        default:
            return this;
    }
}

/// <summary>
/// Looks up symbol osym for its name reference and also passes osym as the referrer, which the
/// temporary-source check for tables inspects.
/// </summary>
public Vallavan.Syntax.TypeDefinition TypeDefinition(int osym, WorkspaceSymbolIndex symbols) => TypeDefinition(symbols.Object(osym).NameReference, osym, symbols);

/// <summary>
/// Throws for any object kind outside the nine that TryTypeDefinition maps, so call
/// TryTypeDefinition when the kind may be something else.
/// </summary>
public Vallavan.Syntax.TypeDefinition TypeDefinition(ObjectReference oref, int objectReferrer, WorkspaceSymbolIndex symbols) {
    // An F# None option is null in C#, so this null test catches unmapped kinds.
    var definition = TryTypeDefinition(oref, objectReferrer, symbols);
    if (definition == null)
        throw new Exception($"Expected type definition of {oref}");
    return definition.Value;
}

public FSharpOption<Vallavan.Syntax.TypeDefinition> TryTypeDefinition(int osym, WorkspaceSymbolIndex symbols) => TryTypeDefinition(symbols.Object(osym).NameReference, osym, symbols);
/// <summary>
/// Resolves the qualified reference without context to a symbol number, then uses that symbol both
/// for the reference and as its own referrer.
/// </summary>
public FSharpOption<Vallavan.Syntax.TypeDefinition> TryTypeDefinition(QualifiedObjectReference qoref, WorkspaceSymbolIndex symbols) => TryTypeDefinition(symbols.ContextFreeObjectSymbol(qoref), symbols);

/// <summary>
/// Every mapped kind yields a type definition with an empty position list; unlisted kinds give
/// None. A Table becomes a temporary record when the reference itself is temporary or when, seen
/// from objectReferrer, it refers to a temporary source; otherwise it becomes a plain record.
/// </summary>
public FSharpOption<Vallavan.Syntax.TypeDefinition> TryTypeDefinition(ObjectReference oref, int objectReferrer, WorkspaceSymbolIndex symbols) => oref.Type switch {
    ObjectType.Table =>
        global::Helpers.CodeHelpers.IsTemporaryObjectReference(oref, symbols, ObjectSymbol, null) ||
        global::Helpers.CodeHelpers.IsReferencingTemporarySource(oref, objectReferrer, symbols, ObjectSymbol, null)
            ? FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeTemporaryRecord(oref.Reference, ImmutableArray<Position>.Empty))
            : FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeRecord(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Page => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypePage(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Report => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeReport(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Codeunit => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeCodeunit(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.XmlPort => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeXMLport(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Query => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeQuery(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.ControlAddIn => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeControlAddIn(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Enum => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeEnum(oref.Reference, ImmutableArray<Position>.Empty)),
    ObjectType.Interface => FSharpOption<Vallavan.Syntax.TypeDefinition>.Some(Vallavan.Syntax.TypeDefinition.NewTypeInterface(oref.Reference, ImmutableArray<Position>.Empty)),
    _ => null
};

/// <summary>What a name used at this path refers to (see SemanticAnalysis.EvaluateIdentifier).</summary>
public DeclarationReference SemanticsDeclarationOfReference(Identifier usage, WorkspaceSymbolIndex symbols) => SemanticAnalysis.EvaluateIdentifier(this, usage, symbols);

/// <summary>The key of the table that SETCURRENTKEY with these fields selects.</summary>
public DeclarationReference SeekSetCurrentKey(int tableSymbol, FSharpList<Identifier> fields, WorkspaceSymbolIndex symbols) => SemanticAnalysis.eyt(this, tableSymbol, fields, symbols);

/// <summary>
/// Returns None in two cases: the path reaches no declaration, or this path's own object cannot be
/// found in the index by its module and name reference.
/// </summary>
public FSharpOption<DeclarationReference> TryDeclarationReference(WorkspaceSymbolIndex symbols) {
    var references = DeclarationReferences(symbols);
    if (references.IsEmpty)
        return null;
    // After the reversal in DeclarationReferences the last element is the innermost declaration. An
    // empty list has already returned None above, so this index is never -1.
    var topmost = references[references.Length - 1];
    // Looked up without context, so the result does not depend on where in the path the lookup
    // starts.
    var thisSym = symbols.TryContextFreeObjectSymbol(new QualifiedObjectReference(ModuleId, Object.NameReference));
    return thisSym.IsSome
        ? FSharpOption<DeclarationReference>.Some(topmost.Globalize(symbols.Object(thisSym.Value).QualifiedNameReference))
        : null;
}

/// <summary>
/// The builder starts with room for four references and grows as DeclarationReferencesImpl adds
/// more.
/// </summary>
public ImmutableArray<DeclarationReference> DeclarationReferences(WorkspaceSymbolIndex index) {
    var builder = ImmutableArray.CreateBuilder<DeclarationReference>(4);
    DeclarationReferencesImpl(builder, index);
    // DeclarationReferencesImpl adds references innermost first, so reversing leaves the innermost
    // declaration at the last index, which TryDeclarationReference reads.
    builder.Reverse();
    return BlockBuilder.moveOrCopyToImmutable(builder);
}

/// <summary>
/// The root kind: it holds the object's metadata step and passes 0 to the base constructor. Each
/// step kind below wraps one Step value and passes its own fixed number, counting up to 11.
/// </summary>
[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class Top : NodePath {
    internal readonly ObjectMetadataStep item;
    internal Top(ObjectMetadataStep item) : base(0) => this.item = item;
    public ObjectMetadataStep Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class ObjectStep : NodePath {
    /// <summary>
    /// Holds the object itself; this kind passes 1.
    /// </summary>
    internal readonly Step<AlObject> item;
    internal ObjectStep(Step<AlObject> item) : base(1) => this.item = item;
    public Step<AlObject> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class VariableDeclarationsStep : NodePath {
    internal readonly Step<VariableDeclarations> item;
    internal VariableDeclarationsStep(Step<VariableDeclarations> item) : base(2) => this.item = item;
    public Step<VariableDeclarations> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class VariableStep : NodePath {
    /// <summary>
    /// The fully qualified name selects the namespace-level VariableStep type, not this nested
    /// class of the same name.
    /// </summary>
    internal readonly Step<Vallavan.Semantics.VariableStep> item;
    internal VariableStep(Step<Vallavan.Semantics.VariableStep> item) : base(3) => this.item = item;
    public Step<Vallavan.Semantics.VariableStep> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class ParameterStep : NodePath {
    /// <summary>
    /// As with VariableStep, the qualified name refers to the namespace-level ParameterStep type
    /// rather than this class.
    /// </summary>
    internal readonly Step<Vallavan.Semantics.ParameterStep> item;
    internal ParameterStep(Step<Vallavan.Semantics.ParameterStep> item) : base(4) => this.item = item;
    public Step<Vallavan.Semantics.ParameterStep> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class ProcedureStep : NodePath {
    /// <summary>
    /// Holds the procedure declaration the path is inside.
    /// </summary>
    internal readonly Step<ProcedureDeclaration> item;
    internal ProcedureStep(Step<ProcedureDeclaration> item) : base(5) => this.item = item;
    public Step<ProcedureDeclaration> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class EventStep : NodePath {
    /// <summary>
    /// An event step keeps only the event's identifier.
    /// </summary>
    internal readonly Step<Identifier> item;
    internal EventStep(Step<Identifier> item) : base(6) => this.item = item;
    public Step<Identifier> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class TypeDefinitionStep : NodePath {
    /// <summary>
    /// The qualified name is needed because TypeDefinition is also the name of methods on NodePath.
    /// </summary>
    internal readonly Step<Vallavan.Syntax.TypeDefinition> item;
    internal TypeDefinitionStep(Step<Vallavan.Syntax.TypeDefinition> item) : base(7) => this.item = item;
    public Step<Vallavan.Syntax.TypeDefinition> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class DotStep : NodePath {
    /// <summary>
    /// Created by AddExpressionContext for member access with a Dot operator.
    /// </summary>
    internal readonly Step<DotExpression> item;
    internal DotStep(Step<DotExpression> item) : base(8) => this.item = item;
    public Step<DotExpression> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class WithDoStep : NodePath {
    /// <summary>
    /// Holds the record expression of a with-do statement.
    /// </summary>
    internal readonly Step<Expression> item;
    internal WithDoStep(Step<Expression> item) : base(9) => this.item = item;
    public Step<Expression> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public class AssignStep : NodePath {
    /// <summary>
    /// Holds an assignment expression.
    /// </summary>
    internal readonly Step<Expression> item;
    internal AssignStep(Step<Expression> item) : base(10) => this.item = item;
    public Step<Expression> Item => item;
}

[Serializable]
[DebuggerDisplay("{DebuggerDisplay}")]
public partial class TriggerStep : NodePath {
    /// <summary>
    /// Holds the trigger; its number, 11, is the highest passed to the base constructor by any step
    /// kind here.
    /// </summary>
    internal readonly Step<Trigger> item;
    internal TriggerStep(Step<Trigger> item) : base(11) => this.item = item;
}
}

}
