/*
 * Groups int-keyed dispatch tables by object kind into three F# record types:
 * XmlPortDispatchIndex, QueryDispatchIndex and CodeunitDispatchIndex. Each record wraps one or
 * more FrozenDictionary tables whose values are ints, and stores in its constructor exactly the
 * dictionaries it is given. Each exposes those tables through getter-only properties and gives
 * structural equality, hashing and %+A text formatting over all of them. Only XmlPortDispatchIndex
 * has lookup logic: it turns a runtime node name into a NodeLabel, resolves the object symbol to a
 * single basis object, and searches its field-validation table for the given field.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Immutable;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Vallavan.Graph;

/// <summary>
/// Record holding the five XmlPort tables; the CompilationMapping field indexes 0 to 4 on its
/// properties fix the record field order that equality, hashing and formatting follow.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class XmlPortDispatchIndex : global::System.IEquatable<XmlPortDispatchIndex>, global::System.Collections.IStructuralEquatable
{
  /// <summary>
  /// Backing table exposed as Run; the field is internal, so code in the same assembly can read or
  /// reassign it directly, bypassing the getter.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> RunDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> RequestPageDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> ImportDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> ExportDispatch;

  /// <summary>
  /// The only table in this file not keyed by a plain int; TryFindFieldLevelNode reads it for the
  /// XmlPortFieldValidationDispatch label.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<DeclarationIdDispatchKey, int> FieldValidationDispatch;

  /// <summary>
  /// Record field 0; the getter just returns the backing table, so callers share the same
  /// dictionary instance the constructor received.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Run
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return RunDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> RequestPage
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return RequestPageDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Import
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return ImportDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Export
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return ExportDispatch;
    }
  }

  /// <summary>
  /// Record field 4, the same table TryFindFieldLevelNode searches.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
  public global::System.Collections.Frozen.FrozenDictionary<DeclarationIdDispatchKey, int> FieldValidation
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return FieldValidationDispatch;
    }
  }

  /// <summary>
  /// DynamicDependency keeps this type's public and non-public fields and properties from being
  /// trimmed, since record printing and equality reach them by reflection or generic helpers rather
  /// than by direct reference.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.XmlPortDispatchIndex))]
  public XmlPortDispatchIndex(global::System.Collections.Frozen.FrozenDictionary<int, int> run, global::System.Collections.Frozen.FrozenDictionary<int, int> requestPage, global::System.Collections.Frozen.FrozenDictionary<int, int> import, global::System.Collections.Frozen.FrozenDictionary<int, int> export, global::System.Collections.Frozen.FrozenDictionary<DeclarationIdDispatchKey, int> fieldValidation)
  {
    // Arguments are stored as given with no null check or copy, so a null table is kept and only
    // fails later when a caller or lookup uses it.
    RunDispatch = run;
    RequestPageDispatch = requestPage;
    ImportDispatch = import;
    ExportDispatch = export;
    FieldValidationDispatch = fieldValidation;
  }

  public override string ToString()
  {
    // Formats with F#'s %+A structured printer, listing each record field by name along with the
    // contents of its table.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<XmlPortDispatchIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, XmlPortDispatchIndex>("%+A")).Invoke(this);
  }

  /// <summary>
  /// Folds the hash of each table into num, starting from 0, in reverse field order:
  /// FieldValidation first, Run last.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      int num = 0;
      // Each step computes constant + (fieldHash + (num << 6) + (num >> 2)) with wrapping int
      // arithmetic; with num = 0 and a field hash of 5, the first step gives -1640531527 + 5 =
      // -1640531522, which then feeds the shifts of the next step.
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, FieldValidationDispatch) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ExportDispatch) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ImportDispatch) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, RequestPageDispatch) + ((num << 6) + (num >> 2)));
      // The last step returns directly instead of assigning num, so Run's hash is mixed in last;
      // changing the field order here changes every hash value.
      return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, RunDispatch) + ((num << 6) + (num >> 2)));
    }
    return 0;
  }

  /// <summary>
  /// Uses F#'s generic equality comparer so the parameterless hash agrees with the parameterless
  /// Equals, letting instances be dictionary keys.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Compares the tables in field order and stops at the first unequal pair, using the supplied
  /// comparer for each; a null obj gives false.
  /// </summary>
  public bool Equals(XmlPortDispatchIndex obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, RunDispatch, obj.RunDispatch))
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, RequestPageDispatch, obj.RequestPageDispatch))
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ImportDispatch, obj.ImportDispatch))
            {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ExportDispatch, obj.ExportDispatch))
              {
                // Reached only when the first four tables matched, so the result depends on the
                // field-validation table alone.
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, FieldValidationDispatch, obj.FieldValidationDispatch);
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Accepts any object; anything that is not an XmlPortDispatchIndex, including null, compares
  /// unequal rather than throwing.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    if (obj is XmlPortDispatchIndex xmlPortDispatchIndex)
    {
      return Equals(xmlPortDispatchIndex, comp);
    }
    return false;
  }

  /// <summary>
  /// Returns ValueSome only when three steps all succeed: the node name is known, the object symbol
  /// resolves to exactly one basis object, and the label is the field-validation one with a
  /// matching entry; every other path gives ValueNone.
  /// </summary>
  public global::Microsoft.FSharp.Core.FSharpValueOption<int> TryFindFieldLevelNode(string runtimeNodeName, global::Vallavan.Syntax.Identifier field, int objectSymbol, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
  {
    // Looks the name up in the shared nodeLabels map through its bth member; an unknown name gives
    // an F# option that is null, which the next check treats as not found.
    FSharpOption<NodeLabel> fSharpOption = Vallavan.Graph.SemanticMeta.nodeLabels.bth.TryFind(runtimeNodeName);
    if (fSharpOption != null)
    {
      FSharpOption<NodeLabel> fSharpOption2 = fSharpOption;
      NodeLabel value = fSharpOption2.Value;
      // Resolves objectSymbol through the workspace symbol index; this is asked even when the
      // label will later turn out not to be XmlPortFieldValidationDispatch.
      global::Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = symbols.TryExactlyOneBasisObject(objectSymbol);
      // Tag 1 is the ValueSome case of FSharpValueOption; tag 0, ValueNone, means the symbol did
      // not yield exactly one basis object and drops to the ValueNone below.
      if (fSharpValueOption.Tag == 1)
      {
        // The resolved basis object id, which is combined with the field to form the key searched
        // in the field-validation table.
        int item = fSharpValueOption.Item;
        switch (value)
        {
          // Only this label has a field-level table; Run, RequestPage, Import and Export are keyed
          // by int alone and are not consulted here.
          case NodeLabel.XmlPortFieldValidationDispatch:
          {
            global::System.Collections.Frozen.FrozenDictionary<DeclarationIdDispatchKey, int> fieldValidation = FieldValidationDispatch;
            // CreateFieldIdLookup builds a function from the field and basis object, and invoking
            // it on the table yields that function's ValueSome or ValueNone result unchanged.
            return global::App.Comparison.DispatchIndexHelpers.CreateFieldIdLookup(field, item).Invoke(fieldValidation);
          }
          // Any other label recognised by the name map still gives ValueNone, so adding a new
          // field-level label needs its own case here.
          default:
            return global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
        }
      }
      // The object symbol did not resolve to exactly one basis object.
      return global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
    }
    // The runtime node name is not in the label map.
    return global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
  }

  /// <summary>
  /// Same short-circuit field order as the comparer overload, but uses F#'s equivalence-relation
  /// generic equality instead of a caller-supplied comparer; this is the form IEquatable and the
  /// object override call.
  /// </summary>
  public bool Equals(XmlPortDispatchIndex obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(RunDispatch, obj.RunDispatch))
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(RequestPageDispatch, obj.RequestPageDispatch))
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ImportDispatch, obj.ImportDispatch))
            {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ExportDispatch, obj.ExportDispatch))
              {
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(FieldValidationDispatch, obj.FieldValidationDispatch);
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Overrides object equality so collections and the == semantics of F# see two records with equal
  /// tables as equal; non-matching types give false.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    if (obj is XmlPortDispatchIndex xmlPortDispatchIndex)
    {
      return Equals(xmlPortDispatchIndex);
    }
    return false;
  }
}

/// <summary>
/// Record holding the four Query tables, with the same equality, hashing and formatting pattern as
/// the XmlPort record but no lookup method.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class QueryDispatchIndex : global::System.IEquatable<QueryDispatchIndex>, global::System.Collections.IStructuralEquatable
{
  /// <summary>
  /// Backing field for the Run property; named QueryRunDispatch, so code in the assembly reaches it
  /// under this name, not RunDispatch.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> QueryRunDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> OpenDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> ExecuteDispatch;

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> ReadColumnsDispatch;

  /// <summary>
  /// Record field 0; the CompilationMapping index keeps Run first in printing and in the equality
  /// order.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Run
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return QueryRunDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Open
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return OpenDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Execute
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return ExecuteDispatch;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> ReadColumns
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return ReadColumnsDispatch;
    }
  }

  /// <summary>
  /// Keeps fields and properties of QueryDispatchIndex from being trimmed, as for the XmlPort
  /// record.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.QueryDispatchIndex))]
  public QueryDispatchIndex(global::System.Collections.Frozen.FrozenDictionary<int, int> run, global::System.Collections.Frozen.FrozenDictionary<int, int> open, global::System.Collections.Frozen.FrozenDictionary<int, int> execute, global::System.Collections.Frozen.FrozenDictionary<int, int> readColumns)
  {
    // Stores the four tables exactly as passed, in constructor argument order.
    QueryRunDispatch = run;
    OpenDispatch = open;
    ExecuteDispatch = execute;
    ReadColumnsDispatch = readColumns;
  }

  public override string ToString()
  {
    // Prints all four tables by field name through %+A.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<QueryDispatchIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, QueryDispatchIndex>("%+A")).Invoke(this);
  }

  /// <summary>
  /// Same fold as the XmlPort hash, over four fields from ReadColumns back to Run.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      int num = 0;
      // With num still 0 the shifts add nothing, so this step is the constant plus the ReadColumns
      // hash.
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ReadColumnsDispatch) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ExecuteDispatch) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, OpenDispatch) + ((num << 6) + (num >> 2)));
      // Run's hash is mixed in last and returned; reordering these lines would change hash values
      // even for equal records.
      return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, QueryRunDispatch) + ((num << 6) + (num >> 2)));
    }
    return 0;
  }

  /// <summary>
  /// Delegates to the comparer overload with F#'s generic equality comparer, keeping hashing
  /// consistent with Equals.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Compares Run, Open, Execute, then ReadColumns with the supplied comparer, stopping at the
  /// first mismatch; a null obj gives false.
  /// </summary>
  public bool Equals(QueryDispatchIndex obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, QueryRunDispatch, obj.QueryRunDispatch))
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, OpenDispatch, obj.OpenDispatch))
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ExecuteDispatch, obj.ExecuteDispatch))
            {
              return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ReadColumnsDispatch, obj.ReadColumnsDispatch);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Non-QueryDispatchIndex objects and null give false instead of throwing.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    if (obj is QueryDispatchIndex queryDispatchIndex)
    {
      return Equals(queryDispatchIndex, comp);
    }
    return false;
  }

  /// <summary>
  /// Equivalence-relation equality over the same four tables in the same order, used by IEquatable
  /// and the object override.
  /// </summary>
  public bool Equals(QueryDispatchIndex obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(QueryRunDispatch, obj.QueryRunDispatch))
        {
          if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(OpenDispatch, obj.OpenDispatch))
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ExecuteDispatch, obj.ExecuteDispatch))
            {
              return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ReadColumnsDispatch, obj.ReadColumnsDispatch);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Routes object equality through the typed overload; any other type is unequal.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    if (obj is QueryDispatchIndex queryDispatchIndex)
    {
      return Equals(queryDispatchIndex);
    }
    return false;
  }
}

/// <summary>
/// Single-table record for codeunits, wrapping only the Run dispatch table.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class CodeunitDispatchIndex : global::System.IEquatable<CodeunitDispatchIndex>, global::System.Collections.IStructuralEquatable
{
  /// <summary>
  /// Backing field for Run, named CodeunitRunDispatch within the assembly.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal global::System.Collections.Frozen.FrozenDictionary<int, int> CodeunitRunDispatch;

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public global::System.Collections.Frozen.FrozenDictionary<int, int> Run
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    get
    {
      return CodeunitRunDispatch;
    }
  }

  /// <summary>
  /// Keeps this type's fields and properties from being trimmed.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.CodeunitDispatchIndex))]
  public CodeunitDispatchIndex(global::System.Collections.Frozen.FrozenDictionary<int, int> run)
  {
    CodeunitRunDispatch = run;
  }

  public override string ToString()
  {
    // %+A output shows the single Run field and its table contents.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<CodeunitDispatchIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, CodeunitDispatchIndex>("%+A")).Invoke(this);
  }

  /// <summary>
  /// With one field the fold runs once from num = 0, so the shifts contribute nothing and the hash
  /// is the constant plus the table's hash.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      int num = 0;
      return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, CodeunitRunDispatch) + ((num << 6) + (num >> 2)));
    }
    return 0;
  }

  public sealed override int GetHashCode()
  {
    return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Equal exactly when the supplied comparer finds the two Run tables equal; a null obj gives
  /// false.
  /// </summary>
  public bool Equals(CodeunitDispatchIndex obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, CodeunitRunDispatch, obj.CodeunitRunDispatch);
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Objects of any other type, and null, compare unequal.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    if (obj is CodeunitDispatchIndex codeunitDispatchIndex)
    {
      return Equals(codeunitDispatchIndex, comp);
    }
    return false;
  }

  /// <summary>
  /// Same single-table comparison using equivalence-relation generic equality, called by IEquatable
  /// and the object override.
  /// </summary>
  public bool Equals(CodeunitDispatchIndex obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(CodeunitRunDispatch, obj.CodeunitRunDispatch);
      }
      return false;
    }
    return obj == null;
  }

  /// <summary>
  /// Routes object equality through the typed overload so hash-based collections treat equal
  /// records as one key.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    if (obj is CodeunitDispatchIndex codeunitDispatchIndex)
    {
      return Equals(codeunitDispatchIndex);
    }
    return false;
  }
}
