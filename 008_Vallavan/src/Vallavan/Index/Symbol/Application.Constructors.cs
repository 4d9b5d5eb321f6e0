/*
 * Supplies the constructors and accessors for query data items, query columns, table fields,
 * assemblies and their types, control modifications and request pages. Query nodes answer
 * DataItem, Column and Filter with Some for their own kind and None otherwise, so callers can
 * branch without casts. Most constructors pass the name, properties and triggers up to the shared
 * container base and store only their extra data. Nodes with no triggers get an empty list rather
 * than null.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

// Constructors and readers of the symbol nodes declared in Application.cs.

public sealed partial class QueryDataItemSymbolNode<c>
{
    /// <summary>
    /// The identifier goes to the base and is also copied into itemId. The subitems list may mix
    /// data items, columns and filters in any order, and pos holds the item's source positions.
    /// </summary>
    public QueryDataItemSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier, ObjectReference oref, FSharpList<IAbstractQueryElementSymbolNode<c>> subitems, ImmutableArray<Position> pos)
        : base(context, identifier, properties, triggers)
    {
        this.itemId = identifier;
        this.oref = oref;
        this.subitems = subitems;
        this.pos = pos;
    }

    /// <summary>The table the data item reads.</summary>
    public ObjectReference ObjectReference => oref;

    /// <summary>
    /// The only kind accessor that returns Some here. Column and Filter below return null, which is
    /// None.
    /// </summary>
    public FSharpOption<QueryDataItemSymbolNode<c>> DataItem => FSharpOption<QueryDataItemSymbolNode<c>>.Some(this);

    public FSharpOption<QueryColumnSymbolNode<c>> Column => null;

    public FSharpOption<QueryFilterSymbolNode<c>> Filter => null;
}

public sealed partial class QueryColumnSymbolNode<c>
{
    /// <summary>
    /// A column never has triggers: the base is always given an empty list. The field may be None.
    /// </summary>
    public QueryColumnSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, Identifier identifier, FSharpOption<Identifier> field, ImmutableArray<Position> pos)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.properties = properties;
        this.field = field;
        this.pos = pos;
    }

    /// <summary>The source field of the column; None for a column computed by a method only.</summary>
    public FSharpOption<Identifier> Field => this.field;

    /// <summary>The table of the data item the column belongs to, set when the data item is registered.</summary>
    public FSharpOption<ObjectReference> DataItemTable => dataItemTable;

    /// <summary>
    /// Null means None. Only Column below wraps this node in Some.
    /// </summary>
    public FSharpOption<QueryDataItemSymbolNode<c>> DataItem => null;

    public FSharpOption<QueryColumnSymbolNode<c>> Column => FSharpOption<QueryColumnSymbolNode<c>>.Some(this);

    public FSharpOption<QueryFilterSymbolNode<c>> Filter => null;
}

public sealed partial class FieldSymbolNode<c>
{
    /// <summary>
    /// The index is stored exactly as given, with no range check.
    /// </summary>
    public FieldSymbolNode(FSharpOption<c> context, Identifier identifier, TypeDefinitionSymbolNode<c> typeDefinition, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, int index)
        : base(context, identifier, properties, triggers)
    {
        this.typeDefinition = typeDefinition;
        this.index = index;
    }

    /// <summary>
    /// Returns the type-definition node. NativeId reads its syntax definition.
    /// </summary>
    public TypeDefinitionSymbolNode<c> TypeDefinition => typeDefinition;

    /// <summary>The field number.</summary>
    public int Index => index;

    /// <summary>The field's name with its declared type.</summary>
    public TypedIdentifier NativeId => new TypedIdentifier(identifier, typeDefinition.TypeDefinition);
}

public sealed partial class DotNetAssemblySymbolNode<c>
{
    /// <summary>
    /// Assemblies never have triggers. The list of types declared in the assembly is stored as
    /// passed.
    /// </summary>
    public DotNetAssemblySymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<DotNetTypeSymbolNode<c>> dotNetTypes)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.dotNetTypes = dotNetTypes;
    }
}

public sealed partial class DotNetTypeSymbolNode<c>
{
    /// <summary>
    /// Keeps the name of the owning assembly, the type expression and an optional alias, which is
    /// None when the declaration gives none.
    /// </summary>
    public DotNetTypeSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, Identifier assembly, Expression typeExpression, FSharpOption<Identifier> alias)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.assembly = assembly;
        this.typeExpression = typeExpression;
        this.alias = alias;
    }

    public Expression TypeExpression => typeExpression;
}

public sealed partial class ModifyControlSymbolNode<c>
{
    /// <summary>
    /// Everything goes to the base, which holds properties and triggers. The node stores nothing of
    /// its own.
    /// </summary>
    public ModifyControlSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}

public sealed partial class RequestPageSymbolNode<c>
{
    /// <summary>
    /// Has no base call. Context, properties, triggers, procedures, events and the keyword
    /// identifier are all assigned directly, with the keyword identifier standing in for a name.
    /// </summary>
    public RequestPageSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, FSharpList<ProcedureSymbolNode<c>> procedures, FSharpList<EventSymbolNode<c>> events, Identifier keywordId)
    {
        this.context = context;
        this.properties = properties;
        this.triggers = triggers;
        this.procedures = procedures;
        this.events = events;
        this.keywordId = keywordId;
    }
}
