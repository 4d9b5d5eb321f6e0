using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference.Parser;

/// <summary>Intermediate shapes of a symbol document's parts before they become syntax nodes, and the helpers that make identifiers.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_JsonSymbolAstRelatedTypes
{
    /// <summary>A "Subtype" entry: the object a typed value refers to, by id and name.</summary>
    [Serializable]
    public sealed class Subtype
    {
        internal readonly FSharpValueOption<int> id;
        internal readonly FSharpValueOption<TypeToken> token;
        internal readonly FSharpValueOption<JsonPositionedValue<string>> positionedNameValue;
        internal readonly FSharpValueOption<bool> isEmpty;

        public Subtype(FSharpValueOption<int> id, FSharpValueOption<TypeToken> token, FSharpValueOption<JsonPositionedValue<string>> name, FSharpValueOption<bool> isEmpty)
        {
            this.id = id;
            this.token = token;
            positionedNameValue = name;
            this.isEmpty = isEmpty;
        }

        /// <summary>The reference by name where the subtype has one, else by its id; none without either.</summary>
        public FSharpValueOption<Reference> TryReference =>
            positionedNameValue.IsSome
                ? FSharpValueOption<Reference>.NewValueSome(Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(
                    IdentifierAt(positionedNameValue.Value.Value, positionedNameValue.Value.Position.StartIndex)))))
                : id.IsSome
                    ? FSharpValueOption<Reference>.NewValueSome(Reference.NewIdReference(id.Value))
                    : FSharpValueOption<Reference>.ValueNone;
    }

    /// <summary>A column a report extension adds to an existing data item.</summary>
    [Serializable]
    public sealed class AddColumn
    {
        internal readonly Identifier owningItem;
        internal readonly Identifier name;
        internal readonly Property properties;
        internal readonly ImmutableArray<Position> columnPositions;

        public AddColumn(Identifier owningItem, Identifier name, Property properties, ImmutableArray<Position> columnPositions)
        {
            this.owningItem = owningItem;
            this.name = name;
            this.properties = properties;
            this.columnPositions = columnPositions;
        }

        /// <summary>The column itself; the symbol document gives no source expression for it.</summary>
        public ReportColumn ReportColumn => new ReportColumn(name, Expression.ExpressionEmpty, new Position(0, 0, 0, 0), properties, columnPositions);
    }

    /// <summary>A data item a report extension adds under an existing data item.</summary>
    [Serializable]
    public sealed class AddDataItem
    {
        internal readonly Identifier owningItem;
        internal readonly Identifier name;
        internal readonly ObjectReference table;
        internal readonly Property properties;
        internal readonly FSharpList<ReportDataItemElement> elements;
        internal readonly ImmutableArray<Position> itemPositions;

        public AddDataItem(Identifier owningItem, Identifier name, ObjectReference table, Property properties, FSharpList<ReportDataItemElement> elements, ImmutableArray<Position> itemPositions)
        {
            this.owningItem = owningItem;
            this.name = name;
            this.table = table;
            this.properties = properties;
            this.elements = elements;
            this.itemPositions = itemPositions;
        }

        public ReportDataItem ReportDataItem => new ReportDataItem(name, table, Extensions.unpackList(elements), properties, itemPositions);
    }

    /// <summary>An identifier for a name read from the document, placed at the given id (its start index).</summary>
    public static Identifier IdentifierAt(string name, int id) => new Identifier(Typex_String.Intern(name), new Position(0, 0, id, id));

    /// <summary>Writes a short summary of an element (its scalar properties, one a line) for an error message.</summary>
    public static void WriteElementSummary(JsonPositionedElement element, PrettyTextBuilder builder)
    {
        if (element is JsonPositionedElement.Object)
        {
            foreach (var property in element.EnumerateObject())
            {
                var value = property.Value;
                string text = value switch
                {
                    JsonPositionedElement.String s => s.Item.Value,
                    JsonPositionedElement.Int i => i.Item.Value.ToString(),
                    JsonPositionedElement.Bool b => b.Item.Value ? "true" : "false",
                    JsonPositionedElement.Number n => n.Item.Value,
                    JsonPositionedElement.Object => "{...}",
                    JsonPositionedElement.Array a => "[" + a.Item.Length + " entries]",
                    _ => "null",
                };
                builder.AppendLine(property.Name + ": " + text);
            }
        }
        else
        {
            builder.AppendLine("Element at " + element.Extent.StartIndex + ".." + element.Extent.StopIndex);
        }
    }
}
