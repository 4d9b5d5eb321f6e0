/*
 * Models a closed set of nine report kinds as a tagged union: each kind is one shared instance
 * holding an integer tag from 0 to 8. Every descriptive property switches on that tag to give the
 * kind's license feature, display name, description, output file base name, required graph and
 * supported output formats. Equality, hashing and ordering all look only at the tag, so kinds sort
 * in declaration order. SupportedOutputs builds a per-kind list of output specs and then runs each
 * one through a mapping built from this kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Reporting.Defaults;
using Vallavan.Graph;
using Vallavan.License;

namespace Vallavan.Prism.Reporting
{
  /// <summary>
  /// Each case property hands back a cached static instance, so code can compare kinds by tag or by
  /// reference and get the same answer for these nine values.
  /// </summary>
  [Serializable]
  [RequireQualifiedAccess]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class ReportKind : IEquatable<ReportKind>, IStructuralEquatable, IComparable<ReportKind>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportKind))]
    [DebuggerNonUserCode]
    internal ReportKind(int tag) => _tag = tag;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportKind SolutionMetrics { [DebuggerNonUserCode] get => _unique_SolutionMetrics; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSolutionMetrics { [DebuggerNonUserCode] get => Tag == 0; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportKind ObjectDependencies { [DebuggerNonUserCode] get => _unique_ObjectDependencies; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsObjectDependencies { [DebuggerNonUserCode] get => Tag == 1; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReportKind CategorizedObjectUsages { [DebuggerNonUserCode] get => _unique_CategorizedObjectUsages; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCategorizedObjectUsages { [DebuggerNonUserCode] get => Tag == 2; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ReportKind UnreferencedObjects { [DebuggerNonUserCode] get => _unique_UnreferencedObjects; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnreferencedObjects { [DebuggerNonUserCode] get => Tag == 3; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ReportKind OnPremUsages { [DebuggerNonUserCode] get => _unique_OnPremUsages; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOnPremUsages { [DebuggerNonUserCode] get => Tag == 4; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static ReportKind DeclarationUsages { [DebuggerNonUserCode] get => _unique_DeclarationUsages; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDeclarationUsages { [DebuggerNonUserCode] get => Tag == 5; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static ReportKind NameResolution { [DebuggerNonUserCode] get => _unique_NameResolution; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNameResolution { [DebuggerNonUserCode] get => Tag == 6; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static ReportKind UnresolvedNames { [DebuggerNonUserCode] get => _unique_UnresolvedNames; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnresolvedNames { [DebuggerNonUserCode] get => Tag == 7; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static ReportKind ParseErrors { [DebuggerNonUserCode] get => _unique_ParseErrors; }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParseErrors { [DebuggerNonUserCode] get => Tag == 8; }

    /// <summary>
    /// The backing fields carry tags 0 through 8 in order; adding a case needs a field, a case
    /// property, an Is test and an arm in each tag switch below, or it silently takes the default
    /// values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_SolutionMetrics = new ReportKind(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_ObjectDependencies = new ReportKind(1);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_CategorizedObjectUsages = new ReportKind(2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_UnreferencedObjects = new ReportKind(3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_OnPremUsages = new ReportKind(4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_DeclarationUsages = new ReportKind(5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_NameResolution = new ReportKind(6);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_UnresolvedNames = new ReportKind(7);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ReportKind _unique_ParseErrors = new ReportKind(8);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get => _tag; }

    /// <summary>
    /// Backs the DebuggerDisplay attribute; the %+0.8A format prints the value through F#
    /// structured formatting with a depth limit.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ReportKind, string>, Unit, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Uses F# structured formatting (%+A), so the text comes from the union case rather than from
    /// the Name property.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ReportKind, string>, Unit, string, string, ReportKind>("%+A")).Invoke(this);

    /// <summary>
    /// A null side sorts before any instance; otherwise the tags decide. For example,
    /// ObjectDependencies (1) against ParseErrors (8) gives -1, and two equal tags give 0.
    /// </summary>
    public int CompareTo(ReportKind obj) => (this == null) ? ((((ReportKind)obj == null)) ? (0) : (-1)) : (((((ReportKind)obj == null)) ? (1) : ((_tag != ((ReportKind)obj)._tag) ? (_tag < ((ReportKind)obj)._tag ? (-1) : 1) : (0))));

    public int CompareTo(object obj)
    {
      // An argument of another type makes the cast throw InvalidCastException; a null argument
      // casts fine and compares as 1.
      return CompareTo((ReportKind)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The comparer argument is ignored; the ordering is the same plain tag comparison as the
      // typed overload.
      ReportKind left = (ReportKind)obj;
      return (this == null) ? ((left == null) ? (0) : (-1)) : ((left == null) ? (1) : ((_tag != left._tag) ? (_tag < left._tag ? (-1) : 1) : (0)));
    }

    /// <summary>
    /// The hash is the tag itself, so equal kinds always hash alike; the comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => (this != null) ? (_tag) : (0);

    public sealed override int GetHashCode()
    {
      // Passes the F# generic equality comparer, which the overload above ignores, so the result
      // is just _tag.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ReportKind obj, IEqualityComparer comp)
    {
      // The comparer is ignored; the result is true exactly when the tags match.
      return (this == null) ? ((ReportKind)obj == null) : ((ReportKind)obj != null && _tag == ((ReportKind)obj)._tag);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      ReportKind that = this;
      // Using as turns an argument of another type into null, so the method returns false instead
      // of throwing.
      ReportKind info = obj as ReportKind;
      return (info != null && that.Equals(info, comp));
    }

    /// <summary>
    /// Tags 6 and 7 both map to NameResolutionReport, so Unresolved names is licensed through the
    /// same feature as Name resolution. Tag 0 and any unmatched tag fall to SolutionMetricsReport.
    /// </summary>
    public PrismFeature Feature => Tag switch
    {
      4 => PrismFeature.OnPremUsagesReport, 1 => PrismFeature.ObjectDependenciesReport, 2 => PrismFeature.CategorizedObjectUsagesReport, 3 => PrismFeature.UnreferencedObjectsReport, 5 => PrismFeature.DeclarationUsagesReport, 6 => PrismFeature.NameResolutionReport, 7 => PrismFeature.NameResolutionReport, 8 => PrismFeature.ParseErrorsReport, _ => PrismFeature.SolutionMetricsReport,
    };

    public FSharpOption<GraphKind> RequiresGraph
    {
      get
      {
        // Only OnPremUsages (tag 4) asks for a graph: a specialized graph service at full detail.
        // Every other kind returns None.
        if (Tag == 4)
        {
          CodeGraphDetail detail = CodeGraphDetail.Full;
          GraphKind x = GraphKind.NewSpecializedGraphService(detail);
          return FSharpOption<GraphKind>.Some(x);
        }

        // A null FSharpOption is how F# represents None, so callers should test it with the option
        // helpers rather than read a Value.
        FSharpOption<GraphKind> result = null;
        return result;
      }
    }

    /// <summary>
    /// Tag 0 has no explicit arm and gets its name through the default.
    /// </summary>
    public string Name => Tag switch
    {
      8 => "Parse errors", 4 => "OnPrem usages", 1 => "Object dependencies", 3 => "Unreferenced objects", 2 => "Categorized object usages", 5 => "Declaration usages", 6 => "Name resolution", 7 => "Unresolved names", _ => "Solution metrics",
    };

    public string Description => Tag switch
    {
      6 => "What every name in the code resolves to.", 7 => "Names that did not resolve, and why.", 1 => "The objects each object depends on.", 3 => "Objects that no other object references.", 2 => "Object dependencies, broken down by kind of use.", 5 => "Where each declaration is used.", 4 => "Code that uses declarations scoped to OnPrem.", 8 => "Files that failed to parse, with each error.", _ => "Object counts by type for each app, and a list of every object.",
    };

    /// <summary>
    /// These are base names with no extension; tags 5, 6 and 7 carry a dev- prefix. Tag 0 takes the
    /// default.
    /// </summary>
    public string FileName => Tag switch
    {
      6 => "dev-name-resolution", 7 => "dev-unresolved-names", 5 => "dev-declaration-usages", 3 => "unreferenced-objects", 1 => "object-dependencies", 2 => "categorized-object-usages", 4 => "onprem-usages", 8 => "parse-errors", _ => "solution-metrics",
    };

    public FSharpList<ReportOutputSpec> SupportedOutputs
    {
      get
      {
        // The spec is built from this kind and serves as the function that the final
        // ListModule.Map applies to every output in the list.
        ReportSpecMapping.ReportKindSpec spec = new ReportSpecMapping.ReportKindSpec(this);
        FSharpFunc<ReportOutputSpec, ReportOutputSpec> mapping = spec;
        FSharpList<ReportOutputSpec> outputs;
        // The order of the nested Cons calls is the list order. For example, tag 1 yields Csv,
        // then Xml, then Sql.
        switch (Tag)
        {
          case 1:
          {
            // Each output starts from a spec with flag false and no third value; the following
            // line copies its kind and third value with the flag set to true. Only the flagged
            // copy goes into the list.
            ReportOutputSpec value2 = new ReportOutputSpec(ReportOutputKind.Csv, false, null);
            ReportOutputSpec value3 = new ReportOutputSpec(value2.outputKind, true, value2.requiredGraph);
            ReportOutputSpec value4 = new ReportOutputSpec(ReportOutputKind.Xml, false, null);
            ReportOutputSpec value5 = new ReportOutputSpec(value4.outputKind, true, value4.requiredGraph);
            ReportOutputSpec value6 = new ReportOutputSpec(ReportOutputKind.Sql, false, null);
            ReportOutputSpec value7 = new ReportOutputSpec(value6.outputKind, true, value6.requiredGraph);
            outputs = FSharpList<ReportOutputSpec>.Cons(value3, FSharpList<ReportOutputSpec>.Cons(value5, FSharpList<ReportOutputSpec>.Cons(value7, FSharpList<ReportOutputSpec>.Empty)));
            break;
          }
          case 3:
          case 4:
            // Tags 3 and 4 get a single Csv spec with the flag left false, unlike tags 1, 2, 5, 6
            // and 7, whose specs are copied with the flag set to true.
            outputs = FSharpList<ReportOutputSpec>.Cons(new ReportOutputSpec(ReportOutputKind.Csv, false, null), FSharpList<ReportOutputSpec>.Empty);
            break;
          case 2:
          case 5:
          {
            // Tags 2 and 5 offer only Csv, copied with the flag set to true.
            ReportOutputSpec value9 = new ReportOutputSpec(ReportOutputKind.Csv, false, null);
            ReportOutputSpec value10 = new ReportOutputSpec(value9.outputKind, true, value9.requiredGraph);
            outputs = FSharpList<ReportOutputSpec>.Cons(value10, FSharpList<ReportOutputSpec>.Empty);
            break;
          }
          case 6:
          {
            // Tag 6 offers the same three flagged formats as tag 1, in the same order.
            ReportOutputSpec value14 = new ReportOutputSpec(ReportOutputKind.Csv, false, null);
            ReportOutputSpec value15 = new ReportOutputSpec(value14.outputKind, true, value14.requiredGraph);
            ReportOutputSpec value16 = new ReportOutputSpec(ReportOutputKind.Xml, false, null);
            ReportOutputSpec value17 = new ReportOutputSpec(value16.outputKind, true, value16.requiredGraph);
            ReportOutputSpec value18 = new ReportOutputSpec(ReportOutputKind.Sql, false, null);
            ReportOutputSpec value19 = new ReportOutputSpec(value18.outputKind, true, value18.requiredGraph);
            outputs = FSharpList<ReportOutputSpec>.Cons(value15, FSharpList<ReportOutputSpec>.Cons(value17, FSharpList<ReportOutputSpec>.Cons(value19, FSharpList<ReportOutputSpec>.Empty)));
            break;
          }
          case 7:
          {
            // Tag 7 offers flagged Csv and Xml but no Sql.
            ReportOutputSpec value21 = new ReportOutputSpec(ReportOutputKind.Csv, false, null);
            ReportOutputSpec value22 = new ReportOutputSpec(value21.outputKind, true, value21.requiredGraph);
            ReportOutputSpec value23 = new ReportOutputSpec(ReportOutputKind.Xml, false, null);
            ReportOutputSpec value24 = new ReportOutputSpec(value23.outputKind, true, value23.requiredGraph);
            outputs = FSharpList<ReportOutputSpec>.Cons(value22, FSharpList<ReportOutputSpec>.Cons(value24, FSharpList<ReportOutputSpec>.Empty));
            break;
          }
          case 8:
          {
            // Parse errors (tag 8) has one output, Txt, with the flag false.
            ReportOutputSpec value29 = new ReportOutputSpec(ReportOutputKind.Txt, false, null);
            outputs = FSharpList<ReportOutputSpec>.Cons(value29, FSharpList<ReportOutputSpec>.Empty);
            break;
          }
          default:
          {
            // Tag 0 and any unmatched tag get one Xlsx spec with the flag false.
            ReportOutputSpec value30 = new ReportOutputSpec(ReportOutputKind.Xlsx, false, null);
            outputs = FSharpList<ReportOutputSpec>.Cons(value30, FSharpList<ReportOutputSpec>.Empty);
            break;
          }
        }

        // Map returns a new list in the same order, with each spec replaced by the result of the
        // kind-specific mapping.
        return Microsoft.FSharp.Collections.ListModule.Map(mapping, outputs);
      }
    }

    public bool Equals(ReportKind obj)
    {
      // Follows the same tag-only rule as the comparer overload, so both Equals paths agree.
      return (this == null) ? ((ReportKind)obj == null) : ((ReportKind)obj != null && _tag == ((ReportKind)obj)._tag);
    }

    public sealed override bool Equals(object obj)
    {
      ReportKind info = obj as ReportKind;
      // Equals(object) and GetHashCode are both sealed and both rest only on the tag, which keeps
      // dictionary and set lookups consistent.
      return info != null && Equals(info);
    }
  }
}
