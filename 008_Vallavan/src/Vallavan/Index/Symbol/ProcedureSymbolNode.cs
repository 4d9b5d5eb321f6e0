/*
 * Symbol node for a procedure. It keeps the built symbol nodes for its annotations, parameters and
 * return type, and also the parsed header they came from. The two event checks share
 * HasAnnotation, which matches annotation names without regard to letter case.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>A procedure with its header: scope, annotations, parameters and return type.</summary>
[Serializable]
public sealed partial class ProcedureSymbolNode<c> : AbstractDeclarationSymbolNode<c>
{
    internal ProcedureScope scope;
    internal FSharpList<AnnotationSymbolNode<c>> annotations;
    internal FSharpList<ParameterSymbolNode<c>> parameters;
    internal FSharpOption<ReturnTypeSymbolNode<c>> returnType;
    /// <summary>
    /// The parsed header tuple is stored as given and is not checked against the separate scope,
    /// name, parameter and return type fields.
    /// </summary>
    internal Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> header;
    /// <summary>
    /// Set by the caller; nothing in this class derives it from the header.
    /// </summary>
    internal bool implementedInCodeunit;

    /// <summary>
    /// Stores each argument in its field with no checks.
    /// </summary>
    public ProcedureSymbolNode(FSharpOption<c> context, Identifier identifier, ProcedureScope scope, FSharpList<AnnotationSymbolNode<c>> annotations, FSharpList<ParameterSymbolNode<c>> parameters, FSharpOption<ReturnTypeSymbolNode<c>> returnType, Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> header, bool implementedInCodeunit)
        : base(context, identifier)
    {
        this.scope = scope;
        this.annotations = annotations;
        this.parameters = parameters;
        this.returnType = returnType;
        this.header = header;
        this.implementedInCodeunit = implementedInCodeunit;
    }

    public ProcedureScope Scope => scope;

    public FSharpList<AnnotationSymbolNode<c>> Annotations => annotations;

    public FSharpList<ParameterSymbolNode<c>> Parameters => parameters;

    public FSharpOption<ReturnTypeSymbolNode<c>> ReturnType => returnType;

    /// <summary>The procedure header as parsed.</summary>
    public Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>> Header => header;

    /// <summary>True for a procedure with a body in a codeunit.</summary>
    public bool IsImplementedInCodeunit => implementedInCodeunit;

    /// <summary>
    /// Scans the annotations in order and stops at the first name the predicate accepts, so an
    /// annotation named integrationevent counts as IntegrationEvent. A procedure with no
    /// annotations gives false for every check.
    /// </summary>
    bool HasAnnotation(Func<string, bool> name)
    {
        foreach (AnnotationSymbolNode<c> a in annotations)
            if (name(a.Annotation.Identifier.Name))
                return true;
        return false;
    }

    /// <summary>An event publisher: a procedure annotated as an integration, business, internal or external business event.</summary>
    public bool IsEventPublisher => HasAnnotation(n =>
        string.Equals(n, "IntegrationEvent", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(n, "BusinessEvent", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(n, "InternalEvent", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(n, "ExternalBusinessEvent", StringComparison.OrdinalIgnoreCase));

    /// <summary>An event subscriber: a procedure annotated with EventSubscriber.</summary>
    public bool IsEventSubscriber => HasAnnotation(n => string.Equals(n, "EventSubscriber", StringComparison.OrdinalIgnoreCase));
}
