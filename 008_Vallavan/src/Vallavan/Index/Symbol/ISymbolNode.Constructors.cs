/*
 * Defines the shared base chain of symbol nodes and the simple leaf nodes built on it. The
 * declaration base keeps context and identifier. The property-container layer adds a property list
 * with lookup by name, the container layer adds triggers, and the page-control layer adds nothing
 * further. Each leaf constructor hands its shared data up this chain and stores only its own
 * extras, so the base constructors run before any leaf field is set. Query filters, like the other
 * query nodes, answer DataItem, Column and Filter with Some only for their own kind.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

// Constructors and readers of the symbol nodes declared in ISymbolNode.cs. Every node carries the
// context it was indexed in (None when it has none); declarations carry their name, containers the
// properties and triggers declared on them, in source order.

public abstract partial class AbstractDeclarationSymbolNode<c>
{
    /// <summary>
    /// The root of the chain. Every declaration passes context and identifier down to here, and
    /// neither is checked for null.
    /// </summary>
    protected AbstractDeclarationSymbolNode(FSharpOption<c> context, Identifier identifier)
    {
        this.context = context;
        this.identifier = identifier;
    }

    public Identifier Identifier => identifier;

    public FSharpOption<c> Context => context;

    /// <summary>
    /// Shows the class name cut at the backtick, followed by the identifier's name. For example,
    /// FieldSymbolNode`1 with an identifier named Amount gives "FieldSymbolNode Amount", and a null
    /// identifier leaves only the class name and a trailing space.
    /// </summary>
    public override string ToString() => $"{GetType().Name.Split('`')[0]} {identifier?.Name}";
}

public abstract partial class AbstractPropertyContainerSymbolNode<c>
{
    protected AbstractPropertyContainerSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier)
    {
        this.properties = properties;
    }

    /// <summary>
    /// TryGetProperty scans this list from the front with an ordinal, case-ignoring name match. If
    /// a name is declared twice, the first one wins, and if no property matches, the result is
    /// null, meaning None.
    /// </summary>
    public FSharpList<PropertySymbolNode<c>> Properties => properties;

    /// <summary>The property of that name (compared ignoring case), if the node declares it.</summary>
    public FSharpOption<PropertySymbolNode<c>> TryGetProperty(string name) =>
        ListModule.TryFind(FSharpFunc<PropertySymbolNode<c>, bool>.FromConverter(p => string.Equals(p.identifier.Name, name, StringComparison.OrdinalIgnoreCase)), properties);
}

public abstract partial class AbstractContainerSymbolNode<c>
{
    /// <summary>
    /// Adds the trigger list after the base has stored context, identifier and properties.
    /// </summary>
    protected AbstractContainerSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties)
    {
        this.triggers = triggers;
    }

    public FSharpList<TriggerSymbolNode<c>> Triggers => triggers;
}

public abstract partial class AbstractPageControlSymbolNode<c>
{
    /// <summary>
    /// A pure pass-through layer. Page controls override TryGetContentObject to say whether they
    /// point to another object.
    /// </summary>
    protected AbstractPageControlSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers)
        : base(context, identifier, properties, triggers)
    {
    }
}

public sealed partial class PropertySymbolNode<c>
{
    /// <summary>
    /// A property is itself a declaration, named by its identifier. The syntax node it came from is
    /// kept unchanged.
    /// </summary>
    public PropertySymbolNode(FSharpOption<c> context, Identifier identifier, Property node)
        : base(context, identifier)
    {
        this.node = node;
    }

    public Property Node => node;
}

public sealed partial class QueryFilterSymbolNode<c>
{
    /// <summary>
    /// A filter names exactly one field (not an option, unlike a column) and never has triggers.
    /// </summary>
    public QueryFilterSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, Identifier identifier, Identifier field, ImmutableArray<Position> pos)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.field = field;
        this.pos = pos;
    }

    public Identifier Field => this.field;

    public ImmutableArray<Position> Positions => pos;

    public FSharpOption<QueryDataItemSymbolNode<c>> DataItem => null;

    public FSharpOption<QueryColumnSymbolNode<c>> Column => null;

    /// <summary>
    /// Some for this node only. DataItem and Column above return null, which is None.
    /// </summary>
    public FSharpOption<QueryFilterSymbolNode<c>> Filter => FSharpOption<QueryFilterSymbolNode<c>>.Some(this);
}

public sealed partial class PagePartControlSymbolNode<c>
{
    /// <summary>
    /// A page part never gets triggers from this constructor. The referenced page is stored as
    /// poref.
    /// </summary>
    public PagePartControlSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, ObjectReference poref)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.poref = poref;
    }

    /// <summary>The page shown in the part.</summary>
    public ObjectReference ObjectReference => poref;

    /// <summary>
    /// Always Some, wrapping the stored reference. The control-level nodes that name no object
    /// return None instead.
    /// </summary>
    public override FSharpOption<ObjectReference> TryGetContentObject => FSharpOption<ObjectReference>.Some(poref);
}

public sealed partial class PageViewSymbolNode<c>
{
    /// <summary>
    /// The modified controls are kept in a separate list from the view's own properties.
    /// </summary>
    public PageViewSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<ModifyControlSymbolNode<c>> controlModifications)
        : base(context, identifier, properties)
    {
        this.controlModifications = controlModifications;
    }

    public FSharpList<ModifyControlSymbolNode<c>> ControlModifications => controlModifications;
}

public sealed partial class ParameterSymbolNode<c>
{
    /// <summary>
    /// Keeps the parameter's type-definition node and how it is evaluated.
    /// </summary>
    public ParameterSymbolNode(FSharpOption<c> context, Identifier identifier, TypeDefinitionSymbolNode<c> typ, ParameterEvaluation eval)
        : base(context, identifier)
    {
        this.typ = typ;
        this.eval = eval;
    }

    public TypeDefinitionSymbolNode<c> TypeDefinition => typ;

    public ParameterEvaluation Evaluation => eval;

    /// <summary>The parameter's name with its declared type.</summary>
    public TypedIdentifier NativeId => new TypedIdentifier(identifier, typ.TypeDefinition);
}

public sealed partial class EnumValueSymbolNode<c>
{
    /// <summary>
    /// Stores the declared ordinal unchanged, so duplicates or gaps are not detected here. Enum
    /// values never have triggers.
    /// </summary>
    public EnumValueSymbolNode(FSharpOption<c> context, int num, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.num = num;
    }

    /// <summary>The declared ordinal.</summary>
    public int Number => num;
}

public sealed partial class KeySymbolNode<c>
{
    /// <summary>
    /// The key's field names are kept in declared order, along with an enabled flag. Keys never
    /// have triggers.
    /// </summary>
    public KeySymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<Identifier> fields, FSharpList<PropertySymbolNode<c>> properties, bool enabled)
        : base(context, identifier, properties, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.fields = fields;
        this.enabled = enabled;
    }

    public FSharpList<Identifier> Fields => fields;

    public bool Enabled => enabled;
}

public sealed partial class AnnotationSymbolNode<c>
{
    /// <summary>
    /// Has no base call. It keeps the syntax annotation and takes its name from it.
    /// </summary>
    public AnnotationSymbolNode(FSharpOption<c> context, Annotation annotation)
    {
        this.context = context;
        this.annotation = annotation;
    }

    public FSharpOption<c> Context => context;

    public Annotation Annotation => annotation;

    /// <summary>
    /// Read through to the annotation on every access, so it needs annotation to be non-null.
    /// </summary>
    public Identifier Identifier => annotation.Identifier;
}
