/*
 * Each partial class gets a constructor that passes the shared context and identifier to its base,
 * adding properties and triggers for container nodes, and then stores its own fields. Read-only
 * properties expose those fields. Every XmlPort node offers five optional views: TableElement,
 * TextElement, FieldElement, TextAttribute and FieldAttribute. Only the view matching the node's
 * own kind is Some(this) and the other four are None, so code holding an
 * IAbstractXmlPortSymbolNode can branch on whichever view is set. Label and system field nodes
 * give their base empty property and trigger lists.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

// Constructors and readers of the symbol nodes declared in SymbolNode.cs.

public sealed partial class TypeDefinitionSymbolNode<c>
{
    /// <summary>
    /// Has no base call, so context is stored here directly. Each parameter is itself a type node
    /// with its own parameters, so nested element types form a tree.
    /// </summary>
    public TypeDefinitionSymbolNode(FSharpOption<c> context, TypeDefinition td, FSharpList<TypeDefinitionSymbolNode<c>> parameters)
    {
        this.context = context;
        this.td = td;
        this.parameters = parameters;
    }

    public FSharpOption<c> Context => context;

    public TypeDefinition TypeDefinition => td;

    /// <summary>The element types of a List, Dictionary or Array type, in declaration order.</summary>
    public FSharpList<TypeDefinitionSymbolNode<c>> Parameters => parameters;
}

public sealed partial class ReportExtensionRequestPageSymbolNode<c>
{
    /// <summary>
    /// Only context and identifier go to the base, and there are no properties. keywordId is kept
    /// separately from identifier.
    /// </summary>
    public ReportExtensionRequestPageSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<VariableSymbolNode<c>> variables, FSharpList<TriggerSymbolNode<c>> triggers, FSharpList<ProcedureSymbolNode<c>> procedures, Identifier keywordId)
        : base(context, identifier)
    {
        this.variables = variables;
        this.triggers = triggers;
        this.procedures = procedures;
        this.keywordId = keywordId;
    }

    public FSharpList<VariableSymbolNode<c>> Variables => variables;

    public FSharpList<TriggerSymbolNode<c>> Triggers => triggers;

    public FSharpList<ProcedureSymbolNode<c>> Procedures => procedures;

    public Identifier KeywordId => keywordId;
}

public sealed partial class ReportDataItemSymbolNode<c>
{
    /// <summary>
    /// oref is stored exactly as given; it is not resolved to a table here.
    /// </summary>
    public ReportDataItemSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, ObjectReference oref)
        : base(context, identifier, properties, triggers)
    {
        this.oref = oref;
    }

    /// <summary>The table the data item reads.</summary>
    public ObjectReference ObjectReference => oref;
}

public sealed partial class ReportLabelSymbolNode<c>
{
    /// <summary>
    /// A label has no properties or triggers of its own, so the base receives empty lists. text and
    /// attrs are optional, and translations may be empty.
    /// </summary>
    public ReportLabelSymbolNode(FSharpOption<c> context, Identifier identifier, FSharpOption<string> text, FSharpOption<LabelAttributes> attrs, FSharpList<IdentifierEqualsString> translations)
        : base(context, identifier, FSharpList<PropertySymbolNode<c>>.Empty, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        this.text = text;
        this.attrs = attrs;
        this.translations = translations;
    }

    public FSharpOption<string> Text => text;

    public FSharpOption<LabelAttributes> Attributes => attrs;

    public FSharpList<IdentifierEqualsString> Translations => translations;
}

public partial class ReturnTypeSymbolNode<c>
{
    /// <summary>
    /// Like TypeDefinitionSymbolNode, this stores context itself with no base call. idOpt is None
    /// for an unnamed return value, and td is a type node rather than a bare TypeDefinition, so its
    /// parameters are available.
    /// </summary>
    public ReturnTypeSymbolNode(FSharpOption<c> context, FSharpOption<Identifier> idOpt, TypeDefinitionSymbolNode<c> td)
    {
        this.context = context;
        this.idOpt = idOpt;
        this.td = td;
    }

    public FSharpOption<c> Context => context;

    /// <summary>The name of a named return value.</summary>
    public FSharpOption<Identifier> Identifier => idOpt;

    public TypeDefinitionSymbolNode<c> TypeDefinition => td;
}

public sealed partial class VariableSymbolNode<c>
{
    /// <summary>
    /// annos, typ and variableScope are kept here, while context and identifier go to the base;
    /// NativeId reads that inherited identifier together with typ's TypeDefinition.
    /// </summary>
    public VariableSymbolNode(FSharpOption<c> context, FSharpList<AnnotationSymbolNode<c>> annos, Identifier identifier, TypeDefinitionSymbolNode<c> typ, VariableScope variableScope)
        : base(context, identifier)
    {
        this.annos = annos;
        this.typ = typ;
        this.variableScope = variableScope;
    }

    public FSharpList<AnnotationSymbolNode<c>> Annotations => annos;

    public TypeDefinitionSymbolNode<c> TypeDefinition => typ;

    public VariableScope VariableScope => variableScope;

    /// <summary>The variable's name with its declared type.</summary>
    public TypedIdentifier NativeId => new TypedIdentifier(identifier, typ.TypeDefinition);
}

public sealed partial class XmlPortTableElementSymbolNode<c>
{
    /// <summary>
    /// The argument order differs from the report nodes: properties and triggers come before
    /// identifier. identifier is passed to the base and is also kept in id. children may hold
    /// nested XmlPort nodes of any of the five kinds.
    /// </summary>
    public XmlPortTableElementSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier, ObjectReference table, FSharpList<IAbstractXmlPortSymbolNode<c>> children)
        : base(context, identifier, properties, triggers)
    {
        this.id = identifier;
        this.table = table;
        this.children = children;
    }

    public ObjectReference Table => table;

    public FSharpList<IAbstractXmlPortSymbolNode<c>> Children => children;

    /// <summary>
    /// This is the one view that is Some, pointing at the node itself; the remaining four are None
    /// (null).
    /// </summary>
    public FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement => FSharpOption<XmlPortTableElementSymbolNode<c>>.Some(this);
    public FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement => null;
    public FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement => null;
    public FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute => null;
    public FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute => null;
}

public sealed partial class XmlPortTextElementSymbolNode<c>
{
    /// <summary>
    /// Keeps identifier in its own field as well as passing it to the base, and exposes subitems as
    /// Children.
    /// </summary>
    public XmlPortTextElementSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier, FSharpList<IAbstractXmlPortSymbolNode<c>> subitems)
        : base(context, identifier, properties, triggers)
    {
        this.identifier = identifier;
        this.subitems = subitems;
    }

    public FSharpList<IAbstractXmlPortSymbolNode<c>> Children => subitems;

    public FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement => FSharpOption<XmlPortTextElementSymbolNode<c>>.Some(this);
    public FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement => null;
    public FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute => null;
    public FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute => null;
}

public sealed partial class XmlPortFieldElementSymbolNode<c>
{
    /// <summary>
    /// Stores sourceExpression together with its position, which SourceExpressionPosition returns.
    /// Unlike the attribute nodes, it can also have sub-items.
    /// </summary>
    public XmlPortFieldElementSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier, Expression sourceExpression, Position sourceExpressionPosition, FSharpList<IAbstractXmlPortSymbolNode<c>> subitems)
        : base(context, identifier, properties, triggers)
    {
        this.identifier = identifier;
        this.sourceExpression = sourceExpression;
        this.sourceExpressionPosition = sourceExpressionPosition;
        this.subitems = subitems;
    }

    public Expression SourceExpression => sourceExpression;

    public Position SourceExpressionPosition => sourceExpressionPosition;

    public FSharpList<IAbstractXmlPortSymbolNode<c>> Children => subitems;

    public FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement => null;
    public FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement => FSharpOption<XmlPortFieldElementSymbolNode<c>>.Some(this);
    public FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute => null;
    public FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute => null;
}

public sealed partial class XmlPortTextAttributeSymbolNode<c>
{
    /// <summary>
    /// Neither attribute node takes sub-items, so there is no Children here; only the TextAttribute
    /// view is Some.
    /// </summary>
    public XmlPortTextAttributeSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier)
        : base(context, identifier, properties, triggers)
    {
        this.identifier = identifier;
    }

    public FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement => null;
    public FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement => null;
    public FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute => FSharpOption<XmlPortTextAttributeSymbolNode<c>>.Some(this);
    public FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute => null;
}

public sealed partial class XmlPortFieldAttributeSymbolNode<c>
{
    /// <summary>
    /// Same shape as the field element, with a source expression and its position, but without
    /// sub-items.
    /// </summary>
    public XmlPortFieldAttributeSymbolNode(FSharpOption<c> context, FSharpList<PropertySymbolNode<c>> properties, FSharpList<TriggerSymbolNode<c>> triggers, Identifier identifier, Expression sourceExpression, Position sourceExpressionPosition)
        : base(context, identifier, properties, triggers)
    {
        this.identifier = identifier;
        this.sourceExpression = sourceExpression;
        this.sourceExpressionPosition = sourceExpressionPosition;
    }

    public Expression SourceExpression => sourceExpression;

    public Position SourceExpressionPosition => sourceExpressionPosition;

    public FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement => null;
    public FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement => null;
    public FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement => null;
    public FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute => null;
    public FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute => FSharpOption<XmlPortFieldAttributeSymbolNode<c>>.Some(this);
}

public sealed partial class SystemFieldSymbolNode<c>
{
    /// <summary>A system field of a table: named after the field, without properties or triggers.</summary>
    public SystemFieldSymbolNode(FSharpOption<c> context, SystemField sf)
        : base(context, new Identifier(sf.Name, default), FSharpList<PropertySymbolNode<c>>.Empty, FSharpList<TriggerSymbolNode<c>>.Empty)
    {
        // sf is kept whole. Only its Name reaches the base, as the identifier, with default as the
        // Identifier's second argument.
        this.sf = sf;
    }

    public SystemField SystemField => sf;
}
