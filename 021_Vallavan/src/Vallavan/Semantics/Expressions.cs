/*
 * Immutable record types that carry syntax pieces for semantic analysis: call and is/as
 * expressions, request pages, report and query data items and columns, XmlPort table elements and
 * enum-literal properties. Each constructor copies its arguments into readonly fields, with no
 * checks, and getter properties expose them. Each ToString prints the whole record through F#
 * structured formatting. ReportDataItemStep and XmlPortTableElementStep add a TypeDefinition
 * method. It takes an owner number and a workspace symbol index and decides whether the table
 * reference is typed as a temporary record or an ordinary one.
 */
namespace Vallavan.Semantics
{
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using System;
  using System.Runtime;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
  using static Microsoft.FSharp.Collections.ListModule;

  /// <summary>
  /// Holds a single syntax expression under the name Rhs; the CompilationMapping attribute marks
  /// the class as an F# record, so F# reflection and printing treat its properties as record
  /// fields.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class IsAsExpression
  {
    /// <summary>
    /// Backing field for Rhs, set once in the constructor and never reassigned.
    /// </summary>
    internal readonly Vallavan.Syntax.Expression rhs;

    /// <summary>
    /// DynamicDependency keeps the public and non-public fields and properties of this type
    /// whenever the constructor survives trimming, because the "%+A" formatting in ToString reads
    /// them through reflection at run time.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.IsAsExpression))]
    public 
      IsAsExpression(Vallavan.Syntax.Expression rhs)
      {
        // The argument is stored as given, with no null check, so a null expression is kept and
        // only surfaces when a caller reads Rhs.
        this.rhs = rhs;
      }

    /// <summary>
    /// Field index 0 gives this property's position among the record fields, and F# reflection and
    /// "%+A" printing list fields in that order.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Expression Rhs
    {
      get
        {
          return this.rhs;
        }
    }

    /// <summary>
    /// Formats with "%+A", which prints each record field by name and recurses into nested syntax
    /// values, so the output grows with the size of the wrapped expression tree.
    /// </summary>
    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.IsAsExpression, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.IsAsExpression, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.IsAsExpression>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Pairs the identifier of the called function with its argument expressions.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class CallExpression
  {
    internal readonly Vallavan.Syntax.Identifier function;
    /// <summary>
    /// An immutable F# list, so the argument order given to the constructor is the order callers
    /// see.
    /// </summary>
    internal readonly FSharpList<Vallavan.Syntax.Expression> arguments;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.CallExpression))]
    public 
      CallExpression(Vallavan.Syntax.Identifier function, FSharpList<Vallavan.Syntax.Expression> arguments)
      {
        this.function = function;
        // Both values are kept exactly as passed; an argument list shared with other code stays
        // shared, which is harmless because F# lists cannot be mutated.
        this.arguments = arguments;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Function
    {
      get
        {
          return this.function;
        }
    }

    /// <summary>
    /// Field index 1 places Arguments after Function when the record is printed or reflected over.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.Expression> Arguments
    {
      get
        {
          return this.arguments;
        }
    }

    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.CallExpression, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.CallExpression, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.CallExpression>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Groups a keyword identifier, a list of variable declaration blocks and one Property value.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class RequestPageStep
  {
    internal readonly Vallavan.Syntax.Identifier keyword;
    /// <summary>
    /// A list of VariableDeclarations values, each of which may itself group several declarations.
    /// </summary>
    internal readonly FSharpList<Vallavan.Syntax.VariableDeclarations> variableDeclarations;
    /// <summary>
    /// Despite the plural name this is a single Property value, not a collection.
    /// </summary>
    internal readonly Vallavan.Syntax.Property properties;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.RequestPageStep))]
    public 
      RequestPageStep(Vallavan.Syntax.Identifier keyword, FSharpList<Vallavan.Syntax.VariableDeclarations> variableDeclarations, Vallavan.Syntax.Property properties)
      {
        this.keyword = keyword;
        this.variableDeclarations = variableDeclarations;
        this.properties = properties;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Keyword
    {
      get
        {
          return this.keyword;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Vallavan.Syntax.VariableDeclarations> VariableDeclarations
    {
      get
        {
          return this.variableDeclarations;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Vallavan.Syntax.Property Properties
    {
      get
        {
          return this.properties;
        }
    }

    /// <summary>
    /// Renders all three fields by name through "%+A".
    /// </summary>
    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.RequestPageStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.RequestPageStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.RequestPageStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Describes a report data item by its identifier, the table it refers to and an optional
  /// temporary flag; TypeDefinition turns these into the item's record type.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ReportDataItemStep
  {
    internal readonly Vallavan.Syntax.Identifier dataItem;
    internal readonly Vallavan.Syntax.ObjectReference tableReference;
    /// <summary>
    /// A struct value option with three states: ValueNone, ValueSome(false) and ValueSome(true);
    /// only ValueSome(true) changes the result of TypeDefinition on its own.
    /// </summary>
    internal readonly FSharpValueOption<bool> useTemporary;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ReportDataItemStep))]
    public 
      ReportDataItemStep(Vallavan.Syntax.Identifier dataItem, Vallavan.Syntax.ObjectReference tableReference, FSharpValueOption<bool> useTemporary)
      {
        this.dataItem = dataItem;
        this.tableReference = tableReference;
        this.useTemporary = useTemporary;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier DataItem
    {
      get
        {
          return this.dataItem;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.ObjectReference TableReference
    {
      get
        {
          return this.tableReference;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpValueOption<bool> UseTemporary
    {
      get
        {
          return this.useTemporary;
        }
    }

    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.ReportDataItemStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ReportDataItemStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.ReportDataItemStep>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Picks the record type for the data item's table, passing owner and index through to the
    /// helper unchanged.
    /// </summary>
    public Vallavan.Syntax.TypeDefinition TypeDefinition(int owner, Vallavan.Index.Symbol.WorkspaceSymbolIndex index)
    {
      // The helper runs first; if it returns false, the stored flag decides. Trace: helper false
      // with ValueNone gives TypeRecord; helper false with ValueSome(true) gives
      // TypeTemporaryRecord; helper true gives TypeTemporaryRecord whatever the flag holds.
      if (!global::Helpers.CodeHelpers.IsTemporaryReportDataItem(this, owner, index, null) && !(this.useTemporary.IsSome && this.useTemporary.Value))
      {
        {
          // Neither branch attaches source positions, so the returned type definition carries an
          // empty position array.
          return Vallavan.Syntax.TypeDefinition.NewTypeRecord(this.tableReference.Reference, ImmutableArray<Vallavan.Syntax.Position>.Empty);
        }
      }
      else
      {
        // Uses the same table reference as the ordinary branch; only the union case differs, so
        // temporary and ordinary records over one table resolve to the same target.
        return Vallavan.Syntax.TypeDefinition.NewTypeTemporaryRecord(this.tableReference.Reference, ImmutableArray<Vallavan.Syntax.Position>.Empty);
      }
    }
  }

  /// <summary>
  /// Names an anchor identifier for added report columns, with an optional table reference and an
  /// integer.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ReportAddColumnsStep
  {
    internal readonly Vallavan.Syntax.Identifier anchor;

    /// <summary>
    /// ValueOption rather than Option, so the absent case is ValueNone on a struct and never a null
    /// reference.
    /// </summary>
    internal readonly FSharpValueOption<Vallavan.Syntax.ObjectReference> tableReference;

    /// <summary>
    /// Stored and returned as given; this type performs no range check on it.
    /// </summary>
    internal readonly int tableReferrer;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ReportAddColumnsStep))]
    public 
      ReportAddColumnsStep(Vallavan.Syntax.Identifier anchor, FSharpValueOption<Vallavan.Syntax.ObjectReference> tableReference, int tableReferrer)
      {
        this.anchor = anchor;
        this.tableReference = tableReference;
        this.tableReferrer = tableReferrer;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Anchor
    {
      get
        {
          return this.anchor;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpValueOption<Vallavan.Syntax.ObjectReference> TableReference
    {
      get
        {
          return this.tableReference;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int TableReferrer
    {
      get
        {
          return this.tableReferrer;
        }
    }

    /// <summary>
    /// Prints anchor, optional table reference and integer in field order 0, 1, 2.
    /// </summary>
    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.ReportAddColumnsStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ReportAddColumnsStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.ReportAddColumnsStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Pairs an anchor identifier with a Positioning value for data items added to a report.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ReportAddDataItemsStep
  {
    internal readonly Vallavan.Syntax.Identifier anchor;

    /// <summary>
    /// Kept as the single Positioning value passed in; this type neither checks nor interprets it.
    /// </summary>
    internal readonly Vallavan.Syntax.Positioning positioning;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ReportAddDataItemsStep))]
    public 
      ReportAddDataItemsStep(Vallavan.Syntax.Identifier anchor, Vallavan.Syntax.Positioning positioning)
      {
        this.anchor = anchor;
        this.positioning = positioning;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Anchor
    {
      get
        {
          return this.anchor;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.Positioning Positioning
    {
      get
        {
          return this.positioning;
        }
    }

    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.ReportAddDataItemsStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ReportAddDataItemsStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.ReportAddDataItemsStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Links a query data item name to the table it reads from.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class QueryDataItemStep
  {
    internal readonly Vallavan.Syntax.Identifier name;
    /// <summary>
    /// Unlike ReportDataItemStep, no temporary flag or TypeDefinition method exists here, so a
    /// query data item has no record type derived in this type.
    /// </summary>
    internal readonly Vallavan.Syntax.ObjectReference tableReference;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.QueryDataItemStep))]
    public 
      QueryDataItemStep(Vallavan.Syntax.Identifier name, Vallavan.Syntax.ObjectReference tableReference)
      {
        this.name = name;
        this.tableReference = tableReference;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Name
    {
      get
        {
          return this.name;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.ObjectReference TableReference
    {
      get
        {
          return this.tableReference;
        }
    }

    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.QueryDataItemStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.QueryDataItemStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.QueryDataItemStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// A query column by name, with an optional data item table, an optional field identifier and an
  /// optional method string.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class QueryColumnStep
  {
    internal readonly Vallavan.Syntax.Identifier name;

    /// <summary>
    /// The three optional parts use FSharpOption, a reference type whose None case is null at run
    /// time; test it with IsSome or IsNone rather than calling members on the value.
    /// </summary>
    internal readonly FSharpOption<Vallavan.Syntax.ObjectReference> dataItemTable;

    internal readonly FSharpOption<Vallavan.Syntax.Identifier> field;

    /// <summary>
    /// Kept as raw text; nothing in this type validates or parses the string.
    /// </summary>
    internal readonly FSharpOption<string> method;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.QueryColumnStep))]
    public QueryColumnStep(Vallavan.Syntax.Identifier name, FSharpOption<Vallavan.Syntax.ObjectReference> dataItemTable, FSharpOption<Vallavan.Syntax.Identifier> field, FSharpOption<string> method)
    {
      this.name = name;
      this.dataItemTable = dataItemTable;
      this.field = field;
      this.method = method;
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Name
    {
      get
        {
          return this.name;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<Vallavan.Syntax.ObjectReference> DataItemTable
    {
      get
        {
          return this.dataItemTable;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<Vallavan.Syntax.Identifier> Field
    {
      get
        {
          return this.field;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> Method
    {
      get
        {
          return this.method;
        }
    }

    /// <summary>
    /// "%+A" prints each option as None or Some(...), so absent parts remain visible in the output.
    /// </summary>
    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.QueryColumnStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.QueryColumnStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.QueryColumnStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Describes an XmlPort table element by name, table reference and properties, and derives its
  /// record type in TypeDefinition.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class XmlPortTableElementStep
  {
    internal readonly Vallavan.Syntax.Identifier name;

    internal readonly Vallavan.Syntax.ObjectReference tableReference;

    /// <summary>
    /// A single Property value, stored as passed.
    /// </summary>
    internal readonly Vallavan.Syntax.Property properties;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.XmlPortTableElementStep))]
    public 
      XmlPortTableElementStep(Vallavan.Syntax.Identifier name, Vallavan.Syntax.ObjectReference tableReference, Vallavan.Syntax.Property properties)
      {
        this.name = name;
        this.tableReference = tableReference;
        this.properties = properties;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Identifier Name
    {
      get
        {
          return this.name;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.ObjectReference TableReference
    {
      get
        {
          return this.tableReference;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Vallavan.Syntax.Property Properties
    {
      get
        {
          return this.properties;
        }
    }

    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.XmlPortTableElementStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.XmlPortTableElementStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.XmlPortTableElementStep>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Mirrors ReportDataItemStep.TypeDefinition, but takes the temporary flag from a helper given
    /// this element instead of from a stored field.
    /// </summary>
    public Vallavan.Syntax.TypeDefinition TypeDefinition(int owner, Vallavan.Index.Symbol.WorkspaceSymbolIndex index)
    {
      // Either check returning true makes the record temporary; because || short-circuits,
      // GetUseTemporaryFlag runs only when the first helper returns false.
      if (global::Helpers.CodeHelpers.IsTemporaryXmlPortTableElement(this, owner, index, null) || global::Helpers.CodeHelpers.GetUseTemporaryFlag(this, null))
      {
        {
          // The same table reference feeds both branches, and the position array is always empty.
          return Vallavan.Syntax.TypeDefinition.NewTypeTemporaryRecord(this.tableReference.Reference, ImmutableArray<Vallavan.Syntax.Position>.Empty);
        }
      }
      else
      {
        // Reached only when both helpers return false.
        return Vallavan.Syntax.TypeDefinition.NewTypeRecord(this.tableReference.Reference, ImmutableArray<Vallavan.Syntax.Position>.Empty);
      }
    }
  }

  /// <summary>
  /// Ties a Property to the Reference used to resolve an enum literal within it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class EnumLiteralPropertyStep
  {
    internal readonly Vallavan.Syntax.Property property;
    /// <summary>
    /// Kept as the Reference passed in, with no null check.
    /// </summary>
    internal readonly Vallavan.Syntax.Reference reference;

    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.EnumLiteralPropertyStep))]
    public 
      EnumLiteralPropertyStep(Vallavan.Syntax.Property property, Vallavan.Syntax.Reference reference)
      {
        this.property = property;
        this.reference = reference;
      }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Vallavan.Syntax.Property Property
    {
      get
        {
          return this.property;
        }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Vallavan.Syntax.Reference Reference
    {
      get
        {
          return this.reference;
        }
    }

    /// <summary>
    /// Prints the property and the reference by field name through "%+A".
    /// </summary>
    public override string ToString()
    {
      return PrintFormatToString<FSharpFunc<global::Vallavan.Semantics.EnumLiteralPropertyStep, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.EnumLiteralPropertyStep, string>, Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Semantics.EnumLiteralPropertyStep>("%+A")).Invoke(this);
    }
  }
}
