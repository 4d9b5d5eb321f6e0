/*
 * Turns JSON symbol-reference objects into AL syntax nodes as F# function objects. The nodes cover
 * queries, enum values, .NET packages, assemblies and type declarations, and field groups. The
 * closures that take Unit hold the parser and one JSON object and walk its properties once,
 * matching names without regard to case. They keep the last value seen for each known name and
 * pass other names, except a skipped ReferenceSourceFileName, to the parser's unhandledProperty
 * with a node label, then build the node. One-argument adapters forward an element to the parser's
 * matching Parse method so ParseArray can map a JSON array through it, and stateless wrappers lift
 * parsed query elements into QueryElement values with no positions.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;
using Vallavan.Syntax;
using System;
using System.Collections.Immutable;

namespace AlJsonParsing;

internal static partial class ParserClosures
{
  internal sealed partial class AbstractQueryThunk : FSharpFunc<Unit, AbstractQueryElement>
  {
    /// <summary>
    /// Builds a query data item from the captured object: name, properties, related table and three
    /// child arrays, then a node that refers to the table by name.
    /// </summary>
    public override AbstractQueryElement Invoke(Unit unitVar0)
    {
      // Every slot starts empty, so an absent key leaves no name and empty property and child
      // collections.
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      var relatedTable = FSharpValueOption<string>.ValueNone;
      var columns = QueryElement.QueryElementEmpty;
      var filters = QueryElement.QueryElementEmpty;
      var dataItems = QueryElement.QueryElementEmpty;

      // Keys match ignoring case, so "name" and "NAME" fill the same slot, and a repeated key
      // overwrites the earlier value.
      foreach (var property in this.element.EnumerateObject())
      {
        // Id must read as a 32-bit integer but is discarded; it never reaches the node.
        if (string.Equals("Id", property.Name, StringComparison.OrdinalIgnoreCase))
          _ = property.Value.GetInt32();
        else if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else if (string.Equals("RelatedTable", property.Name, StringComparison.OrdinalIgnoreCase))
          relatedTable = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
        else if (string.Equals("Columns", property.Name, StringComparison.OrdinalIgnoreCase))
          columns = Extensions.ToQueryElement(SeqModule.Map(QueryElementWrapper2.Instance, this.@this.ParseArray<AbstractQueryElement>(property.Value, new QueryColumnParser(this.@this))));
        else if (string.Equals("Filters", property.Name, StringComparison.OrdinalIgnoreCase))
          filters = Extensions.ToQueryElement(SeqModule.Map(QueryFilterWrapper.Instance, this.@this.ParseArray<AbstractQueryElement>(property.Value, new QueryFilterParser(this.@this))));
        else if (string.Equals("DataItems", property.Name, StringComparison.OrdinalIgnoreCase))
          dataItems = Extensions.ToQueryElement(SeqModule.Map(QueryDataItemWrapper.Instance, this.@this.ParseArray<AbstractQueryElement>(property.Value, new QueryDataItemParser2(this.@this))));
        else
          this.@this.unhandledProperty("QueryDataItem", property);
      }

      var dataItemName = this.@this.newId(name);
      // RelatedTable is only a plain string with no source position, so the identifier gets a
      // zeroed position; its value is read directly, so the object is expected to carry that key.
      var tableName = new Identifier(Typex_String.Intern(relatedTable.Value), new Position(0, 0, 0, 0));
      // The table is named by a one-part qualified name and tagged as a table object.
      var tableReference = new ObjectReference(ObjectType.Table, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(tableName))));
      // Children are joined as columns, then filters, then data items, whatever their key order;
      // Filters written before Columns in the JSON still yields columns first.
      return AbstractQueryElement.NewQueryDataItem((dataItemName, tableReference, Extensions.Append(Extensions.Append(columns, filters), dataItems), properties));
    }
  }

  /// <summary>
  /// Adapter that ParseArray calls once per Columns entry; it holds only the parser.
  /// </summary>
  [Serializable]
  internal sealed class QueryColumnParser : FSharpFunc<JsonPositionedElement, AbstractQueryElement>
  {
    /// <summary>
    /// The parser the closure calls back into for nested parsing and identifier creation.
    /// </summary>
    public JsonSymbolObjectAstParser @this;
    internal QueryColumnParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    public override AbstractQueryElement Invoke(JsonPositionedElement element)
    {
      return this.@this.ParseQueryColumn(element);
    }
  }

  /// <summary>
  /// Lifts a parsed query element into a QueryElement with an empty position array; it has no
  /// state, so one shared instance serves every call.
  /// </summary>
  [Serializable]
  internal sealed class QueryElementWrapper2 : FSharpFunc<AbstractQueryElement, QueryElement>
  {
    internal QueryElementWrapper2()
    {
    }

    public override QueryElement Invoke(AbstractQueryElement aqe)
    {
      return QueryElement.NewQueryElement((aqe, ImmutableArray<Position>.Empty));
    }

    internal static readonly QueryElementWrapper2 Instance = new QueryElementWrapper2();
  }

  /// <summary>
  /// Adapter that ParseArray calls once per Filters entry.
  /// </summary>
  [Serializable]
  internal sealed class QueryFilterParser : FSharpFunc<JsonPositionedElement, AbstractQueryElement>
  {
    public JsonSymbolObjectAstParser @this;
    internal QueryFilterParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    public override AbstractQueryElement Invoke(JsonPositionedElement element)
    {
      return this.@this.ParseQueryFilter(element);
    }
  }

  /// <summary>
  /// Same lifting as QueryElementWrapper2, applied to filter results.
  /// </summary>
  [Serializable]
  internal sealed class QueryFilterWrapper : FSharpFunc<AbstractQueryElement, QueryElement>
  {
    internal QueryFilterWrapper()
    {
    }

    public override QueryElement Invoke(AbstractQueryElement aqe)
    {
      return QueryElement.NewQueryElement((aqe, ImmutableArray<Position>.Empty));
    }

    internal static readonly QueryFilterWrapper Instance = new QueryFilterWrapper();
  }

  /// <summary>
  /// Adapter for nested DataItems entries; it recurses into ParseQueryDataItem, so data items nest
  /// as deep as the JSON does.
  /// </summary>
  [Serializable]
  internal sealed class QueryDataItemParser2 : FSharpFunc<JsonPositionedElement, AbstractQueryElement>
  {
    public JsonSymbolObjectAstParser @this;
    internal QueryDataItemParser2(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    public override AbstractQueryElement Invoke(JsonPositionedElement element)
    {
      return this.@this.ParseQueryDataItem(element);
    }
  }

  /// <summary>
  /// Same lifting as the other wrappers, applied to nested data items.
  /// </summary>
  [Serializable]
  internal sealed class QueryDataItemWrapper : FSharpFunc<AbstractQueryElement, QueryElement>
  {
    internal QueryDataItemWrapper()
    {
    }

    public override QueryElement Invoke(AbstractQueryElement aqe)
    {
      return QueryElement.NewQueryElement((aqe, ImmutableArray<Position>.Empty));
    }

    internal static readonly QueryDataItemWrapper Instance = new QueryDataItemWrapper();
  }

  [Serializable]
  internal sealed class QueryColumnParseStep : FSharpFunc<Unit, AbstractQueryElement>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    /// <summary>
    /// Holds the parser and the one element that Invoke reads.
    /// </summary>
    internal QueryColumnParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    /// <summary>
    /// Builds a query column from its name, optional source column and properties.
    /// </summary>
    public override AbstractQueryElement Invoke(Unit unitVar0)
    {
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      var sourceColumn = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;

      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Id", property.Name, StringComparison.OrdinalIgnoreCase))
          _ = property.Value.GetInt32();
        else if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else if (string.Equals("SourceColumn", property.Name, StringComparison.OrdinalIgnoreCase))
          sourceColumn = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else
          this.@this.unhandledProperty("QueryColumn", property);
      }

      // newId runs only when SourceColumn was seen, so a column without it carries None rather
      // than an identifier.
      var sourceColumnId = sourceColumn.IsSome ? FSharpOption<Identifier>.Some(this.@this.newId(sourceColumn)) : FSharpOption<Identifier>.None;
      return AbstractQueryElement.NewQueryColumn((this.@this.newId(name), sourceColumnId, properties));
    }
  }

  [Serializable]
  internal sealed class QueryFilterParseStep : FSharpFunc<Unit, AbstractQueryElement>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal QueryFilterParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    public override AbstractQueryElement Invoke(Unit unitVar0)
    {
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      var sourceColumn = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;

      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Id", property.Name, StringComparison.OrdinalIgnoreCase))
          _ = property.Value.GetInt32();
        else if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else if (string.Equals("SourceColumn", property.Name, StringComparison.OrdinalIgnoreCase))
          sourceColumn = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else
          this.@this.unhandledProperty("QueryFilter", property);
      }

      // Unlike a column, a filter hands the source column option to newId as is, whether or not
      // SourceColumn appeared, and stores the resulting identifier directly rather than an option.
      var sourceColumnId = this.@this.newId(sourceColumn);
      return AbstractQueryElement.NewQueryFilter((this.@this.newId(name), sourceColumnId, properties));
    }
  }

  [Serializable]
  internal sealed class EnumValuesParseStep : FSharpFunc<JsonPositionedElement, EnumValue>
  {
    public JsonSymbolObjectAstParser @this;
    internal EnumValuesParseStep(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    /// <summary>
    /// Adapter that lets ParseArray map each enum value entry through ParseEnumValue.
    /// </summary>
    public override EnumValue Invoke(JsonPositionedElement element)
    {
      return this.@this.ParseEnumValue(element);
    }
  }

  [Serializable]
  internal sealed class EnumValueParseStep : FSharpFunc<Unit, EnumValue>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal EnumValueParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    public override EnumValue Invoke(Unit unitVar0)
    {
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      // Ordinal stays 0 when the key is missing, so a value without Ordinal gets ordinal 0.
      var ordinal = 0;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;

      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("Ordinal", property.Name, StringComparison.OrdinalIgnoreCase))
          ordinal = property.Value.GetInt32();
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else
          this.@this.unhandledProperty("EnumValue", property);
      }

      // Positions come from the whole enum value object, not just its name.
      return EnumValue.NewEnumValue((ordinal, this.@this.newId(name), properties, Typex_Json_Al.ElementPositions(this.element)));
    }
  }

  [Serializable]
  internal sealed class DotNetAssemblyDeclarationsParseStep : FSharpFunc<JsonPositionedElement, DotNetAssembly>
  {
    public JsonSymbolObjectAstParser @this;
    internal DotNetAssemblyDeclarationsParseStep(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    public override DotNetAssembly Invoke(JsonPositionedElement element)
    {
      // Adapter that lets ParseArray map each assembly declaration entry.
      return this.@this.ParseDotNetAssemblyDeclaration(element);
    }
  }

  [Serializable]
  internal sealed class DotNetAssemblyDeclarationParseStep : FSharpFunc<Unit, DotNetAssembly>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal DotNetAssemblyDeclarationParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    /// <summary>
    /// Builds an assembly from its name, properties and the type declarations it contains.
    /// </summary>
    public override DotNetAssembly Invoke(Unit unitVar0)
    {
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      var typeDeclarations = DotNetTypeDeclaration.DotNetTypeDeclarationEmpty;

      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("TypeDeclarations", property.Name, StringComparison.OrdinalIgnoreCase))
          typeDeclarations = this.@this.ParseDotNetTypeDeclarations(property.Value);
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else if (!string.Equals("ReferenceSourceFileName", property.Name, StringComparison.OrdinalIgnoreCase))
          this.@this.unhandledProperty("DotNetAssemblyDeclaration", property);
      }

      return DotNetAssembly.NewDotNetAssembly(this.@this.newId(name), properties, typeDeclarations, Typex_Json_Al.ElementPositions(this.element));
    }
  }

  [Serializable]
  internal sealed class DotNetTypeDeclarationsParseStep : FSharpFunc<JsonPositionedElement, DotNetTypeDeclaration>
  {
    public JsonSymbolObjectAstParser @this;
    internal DotNetTypeDeclarationsParseStep(JsonSymbolObjectAstParser this_) { this.@this = this_; }

    public override DotNetTypeDeclaration Invoke(JsonPositionedElement element)
    {
      // Adapter that lets ParseArray map each type declaration entry.
      return this.@this.ParseDotNetTypeDeclaration(element);
    }
  }

  [Serializable]
  internal sealed class DotNetTypeDeclarationParseStep : FSharpFunc<Unit, DotNetTypeDeclaration>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal DotNetTypeDeclarationParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    public override DotNetTypeDeclaration Invoke(Unit unitVar0)
    {
      // Both names start unset; only AliasName is treated as optional when the node is built.
      var typeName = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var aliasName = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;

      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("TypeName", property.Name, StringComparison.OrdinalIgnoreCase))
          typeName = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("AliasName", property.Name, StringComparison.OrdinalIgnoreCase))
          aliasName = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (!string.Equals("ReferenceSourceFileName", property.Name, StringComparison.OrdinalIgnoreCase))
          this.@this.unhandledProperty("DotNetTypeDeclaration", property);
      }

      var typeId = this.@this.newId(typeName);
      // An alias becomes an identifier only when AliasName appeared; otherwise None.
      var alias = aliasName.IsSome ? FSharpOption<Identifier>.Some(this.@this.newId(aliasName)) : FSharpOption<Identifier>.None;
      // The type name identifier is used twice, as the declaration's name and as an identifier
      // expression for the type; properties are always empty because no Properties key is read
      // here.
      return DotNetTypeDeclaration.NewDotNetTypeDeclaration(typeId, Expression.NewIdentifier(typeId), alias, Vallavan.Syntax.Property.PropertyEmpty, Typex_Json_Al.ElementPositions(this.element));
    }
  }

  [Serializable]
  internal sealed class MemberIdentifierFactory : OptimizedClosures.FSharpFunc<int, string, FSharpOption<Identifier>>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedValue<string> optionMembers;
    public JsonPosition stringPos;

    /// <summary>
    /// Creates an identifier for one comma-separated member of the option-members string,
    /// positioned at that member's offset in the source.
    /// </summary>
    public override FSharpOption<Identifier> Invoke(int memberIndex, string name)
    {
      // Blank or whitespace-only names give None, but the caller's member index still counts them,
      // so later members keep their offsets.
      if (string.IsNullOrWhiteSpace(name))
        return FSharpOption<Identifier>.None;

      // Member 0 starts where the string starts; member n starts one past the nth comma. For
      // "A,B,C" with StartIndex 10 and IndexOfNth returning 1 for the first comma, member 1 starts
      // at 10 + 1 + 1 = 12.
      var startIndex = memberIndex == 0
        ? this.stringPos.StartIndex
        : this.stringPos.StartIndex + (Typex_String.IndexOfNth(this.optionMembers.Value, ',', memberIndex) + 1);
      return FSharpOption<Identifier>.Some(this.@this.newIdByNameAndIndex(name, startIndex));
    }
  }

  [Serializable]
  internal sealed class DotNetParseStep : FSharpFunc<Unit, FSharpValueOption<AlObject>>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal DotNetParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    /// <summary>A dotnet package: its name, properties and assembly declarations; none without a name.</summary>
    public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
    {
      // The name is kept as a plain string with no source position, unlike the identifiers built
      // elsewhere.
      var name = FSharpValueOption<string>.ValueNone;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      var assemblies = DotNetAssembly.DotNetAssemblyEmpty;
      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else if (string.Equals("AssemblyDeclarations", property.Name, StringComparison.OrdinalIgnoreCase))
          assemblies = this.@this.ParseDotNetAssemblyDeclarations(property.Value);
        else
          this.@this.unhandledProperty("DotNet", property);
      }
      // Without a Name key no object results, even when properties or assemblies were parsed; the
      // caller receives ValueNone.
      return name.IsSome
        ? FSharpValueOption<AlObject>.NewValueSome(AlObject.NewDotNet(name.Value, new Tuple<Vallavan.Syntax.Property, DotNetAssembly>(properties, assemblies), Typex_Json_Al.ElementPositions(this.element)))
        : FSharpValueOption<AlObject>.ValueNone;
    }
  }

  [Serializable]
  internal sealed class FieldGroupParseStep : FSharpFunc<Unit, FieldGroup>
  {
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    internal FieldGroupParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

    /// <summary>A field group: its id, name, the names of its fields and its properties.</summary>
    public override FieldGroup Invoke(Unit unitVar0)
    {
      // Unlike the query nodes, a field group keeps its Id, and the Id may be absent.
      var id = FSharpValueOption<int>.ValueNone;
      var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
      var fieldNames = FSharpList<Identifier>.Empty;
      var properties = Vallavan.Syntax.Property.PropertyEmpty;
      foreach (var property in this.element.EnumerateObject())
      {
        if (string.Equals("Id", property.Name, StringComparison.OrdinalIgnoreCase))
          id = FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
        else if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
          name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
        else if (string.Equals("FieldNames", property.Name, StringComparison.OrdinalIgnoreCase))
          fieldNames = ListModule.OfSeq(System.Linq.Enumerable.Select(property.Value.EnumerateArray(), e => this.@this.newId(FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(e.GetPositionedString()))));
        else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
          properties = this.@this.ParseProperties(property.Value);
        else
          this.@this.unhandledProperty("FieldGroup", property);
      }
      // F# represents None for an option as null, so a missing Id is passed as null.
      return FieldGroup.NewFieldGroup(id.IsSome ? FSharpOption<int>.Some(id.Value) : null, this.@this.newId(name), fieldNames, properties, Typex_Json_Al.ElementPositions(this.element));
    }
  }
}
