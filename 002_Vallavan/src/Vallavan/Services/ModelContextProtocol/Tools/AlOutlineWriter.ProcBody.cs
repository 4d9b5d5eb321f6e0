/*
 * Renders pieces of an AL outline as indented text: procedure body match lines, field blocks with
 * their properties, trigger events and child procedures, and one-line analysis-view stubs. Small
 * helpers scan an outline list for procedure or field nodes, turn an object reference into a
 * quoted name, and turn a trigger map into path steps. MemberKey orders and equates outline
 * members by kind, then name, then discriminator, and AlOutlineOptions maps such keys to detail
 * groups and expansions. RenderField writes nested content through a second IndentedWriter that
 * shares the caller's builder one level deeper, and hands symbols, options and the base path on to
 * renderProc.
 */
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Globalization;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Vallavan.Services.ModelContextProtocol.Tools;

static partial class AlOutlineWriter {

  /// <summary>
  /// Writes nothing unless the procedure carries a non-empty match list. A null option here is
  /// None, so both the missing and the empty case skip rendering.
  /// </summary>
  internal static void RenderProcBody(OutlineProcInfo p, IndentedWriter wi, Microsoft.FSharp.Core.Unit unitVar0) {
    if (p.BodyMatchList != null && !p.BodyMatchList.Value.IsEmpty) {
      // With no filter report the threshold defaults to 1. The same threshold drives both the line
      // filter and the renderer, so the two stay consistent.
      var threshold = p.FilterReport == null ? 1 : p.FilterReport.Value.lineDisplacement;
      var matchLines = Microsoft.FSharp.Collections.ListModule.Filter<BodyMatchLine>(
          new BodyLineFilter(threshold), p.BodyMatchList.Value);
      RenderBodyMatchLines(wi, threshold, null, matchLines);
    }
  }

  /// <summary>
  /// Walks the F# list iteratively rather than recursively. It looks only at top-level heads, never
  /// inside nested nodes. It returns true at the first Procedure node and false once it reaches the
  /// empty list, whose TailOrNull is null.
  /// </summary>
  internal static bool HasProcedure(Microsoft.FSharp.Collections.FSharpList<OutlineTree> list) {
    while (true) {
      if (list.TailOrNull == null) {
        return false;
      } else {
        var paramValue = list;
        var paramValue_1 = list.TailOrNull;
        if (paramValue.HeadOrDefault is OutlineTree.Procedure) {
          return true;
        }

        list = paramValue_1;
      }
    }
  }

  /// <summary>
  /// Same scan as HasProcedure, but looking for a Field node. RenderField uses the result to choose
  /// between a leaf field and a field that groups other fields.
  /// </summary>
  internal static bool HasField(Microsoft.FSharp.Collections.FSharpList<OutlineTree> list) {
    while (true) {
      if (list.TailOrNull == null) {
        return false;
      } else {
        var paramValue = list;
        var paramValue_1 = list.TailOrNull;
        if (paramValue.HeadOrDefault is OutlineTree.Field) {
          return true;
        }

        list = paramValue_1;
      }
    }
  }

  /// <summary>
  /// Writes one field block: an optional source-extension comment line, a header line, then an
  /// indented brace body. The body holds properties, the field's own trigger events and any child
  /// procedures. Field children themselves are never rendered here; only Procedure children are
  /// drawn from the children list.
  /// </summary>
  internal static void RenderField(IndentedWriter w, OutlineFieldInfo f,
      Microsoft.FSharp.Collections.FSharpList<OutlineTree> children,
      WorkspaceSymbolIndex symbols, TriggerBucket bucket,
      Microsoft.FSharp.Core.FSharpOption<PrismPath> basePath, AlOutlineOptions opts,
      Unit unitVar) {
    {
      // The comment line appears only when srcName yields a name for the field's source; otherwise
      // the block starts directly with the header.
      var s = srcName(f.sourceOption, symbols);
      if (s != null) {
        line(w, $$"""//\ ext: {{s.Value}}""");
      }
    }
    var hasFieldChild = HasField(children);
    // Properties and own triggers are gathered only when the children include no Field node.
    // Otherwise both are empty and the braces hold only child procedures.
    var propsRendered = hasFieldChild ? [] : fieldProps(f, opts);
    // Triggers are looked up by field name in the bucket's per-field map. A name with no entry
    // gives an empty list, so emitTriggerEvents receives nothing to write.
    var ownTriggers = hasFieldChild
        ? Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>.Empty
        : Microsoft.FSharp.Collections.MapModule.TryFind<string,
              Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>(
                  f.fieldName, bucket.fieldTriggers) is { } found
            ? found.Value
            : Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>.Empty;
    // The number is formatted with the invariant culture so the digits do not depend on the
    // current locale. The name is quoted by QuoteIdentifier, while the type name is written as
    // given, for example field(10; Name; Code[20]).
    line(w, $"field({f.fieldNumber.ToString(CultureInfo.InvariantCulture)}; {QuoteIdentifier(f.fieldName)}; {f.typeName})");
    line(w, "{");
    // The braces are written with w and the contents with inner. Both append to the same builder,
    // so inner's lines land between the braces one indent level deeper.
    var inner = new IndentedWriter(w.writerBuilder, w.indentDepth + 1);
    foreach (var p in propsRendered) {
      line(inner, $"{p};");
    }
    // The trigger path is the base path plus one Field step named after this field, for example
    // base steps [A] become [A, Field Name]. With no base path the trigger path is also None.
    var fp = !(basePath is { } b) ? null
        : Microsoft.FSharp.Core.FSharpOption<PrismPath>.Some(
            new PrismPath(
              Microsoft.FSharp.Collections.ListModule.Append(b.Value.Steps,
                Microsoft.FSharp.Collections.ListModule.Singleton(
                  new PrismPathStep(PrismPathStepKind.Field,
                    PrismPathStepValue.NewName(f.fieldName))))));
    // Properties come before trigger events, and trigger events come before child procedures; this
    // order fixes the order of lines inside the braces.
    emitTriggerEvents(inner, fp, ownTriggers);
    foreach (var child in children) {
      if (child is OutlineTree.Procedure p) {
        // Child procedures receive the caller's basePath unchanged, not the extended fp, together
        // with the flag true.
        renderProc(inner, p.item, symbols, basePath, true, opts);
      }
    }
    line(w, "}");
  }

  /// <summary>
  /// Emits an analysis view as an optional source-extension comment followed by a single line with
  /// an empty brace pair, since a view has no members to list here.
  /// </summary>
  internal static void RenderAnalysisView(WorkspaceSymbolIndex symbols, IndentedWriter wiX, OutlineViewInfo vi) {
    {
      var s = srcName(vi.SourceIndex, symbols);
      if (s != null) {
        line(wiX, $$"""//\ ext: {{s.Value}}""");
      }
    }
    line(wiX, $$"""analysisview({{QuoteIdentifier(vi.ViewName)}}) { }""");
  }

  /// <summary>
  /// Returns the reference's quoted display name. A reference whose Tag is not 1 is named by its
  /// numeric id in invariant form; a reference with Tag 1 is named by the last identifier of its
  /// qualified name.
  /// </summary>
  internal static string ObjectReferenceName(ObjectReference oref) {
    var reference = oref.Reference;
    if (reference.Tag != 1) {
      return QuoteIdentifier(reference.id.ToString(CultureInfo.InvariantCulture));
    }
    // Only the final identifier is kept, so a qualified name A.B.C yields the quoted C. The code
    // expects at least one identifier in the array.
    var identifiers = reference.qname.Identifiers;
    return QuoteIdentifier(identifiers[identifiers.Length - 1].Name);
  }

  /// <summary>
  /// Turns a map from name to trigger list into a list of path steps paired with their triggers.
  /// Map.toList yields pairs in ascending key order, and both the filter and the map keep that
  /// order. Pairs are filtered through ExcludeHostsPredicate built from hosts, then converted
  /// through PrismPathStepMapper built from kind.
  /// </summary>
  internal static Microsoft.FSharp.Collections.FSharpList<Tuple<PrismPathStep,
      Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>>
      BuildTriggerSteps(System.Collections.Generic.HashSet<string> hosts, PrismPathStepKind kind,
          Microsoft.FSharp.Collections.FSharpMap<string,
              Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>> level) {
    return Microsoft.FSharp.Collections.ListModule.Map<Tuple<string,
            Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>,
        Tuple<PrismPathStep, Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>>(
        new PrismPathStepMapper(kind),
        Microsoft.FSharp.Collections.ListModule.Filter<Tuple<string,
            Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>>(
          new ExcludeHostsPredicate(hosts), Microsoft.FSharp.Collections.MapModule.ToList<string,
             Microsoft.FSharp.Collections.FSharpList<OutlineTriggerEventInfo>>(level)));
  }

  /// <summary>
  /// Value key for an outline member: node kind, name and discriminator. It implements equality,
  /// hashing and ordering so it can serve as a dictionary or map key and as the argument to the
  /// AlOutlineOptions lookups.
  /// </summary>
  [System.Serializable]
  [Microsoft.FSharp.Core.StructAttribute]
  internal struct MemberKey : System.IEquatable<MemberKey>,
      System.Collections.IStructuralEquatable, System.IComparable<MemberKey>,
      System.IComparable, System.Collections.IStructuralComparable {
    internal Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind
        nodeKind;

    internal string memberName;

    /// <summary>
    /// Separates members that share kind and name. It takes part in equality, hashing and ordering
    /// just like the other two fields.
    /// </summary>
    internal string memberDiscriminator;

    internal readonly Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind
        Kind {
      get {
        return nodeKind;
      }
    }

    internal readonly string Name {
      get {
        return memberName;
      }
    }

    internal readonly string Discriminator {
      get {
        return memberDiscriminator;
      }
    }

    internal MemberKey(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.
        OutlineNodeKind kind, string name, string discriminator) {
      nodeKind = kind;
      memberName = name;
      memberDiscriminator = discriminator;
      return;
    }

    public override string ToString() {
        return $"MemberKey {{ Kind = {this.Kind}, Name = {this.Name}, Discriminator = {this.Discriminator} }}";
    }

    /// <summary>
    /// Orders first by the kind's integer value, then by ordinal name, then by ordinal
    /// discriminator. For example (kind 1, "Zeta") sorts before (kind 2, "Alpha") because kind
    /// decides first. Two keys with equal kinds and names fall through to the discriminator.
    /// </summary>
    public int CompareTo(Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
        MemberKey obj) {
      {
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind inlineRhs = nodeKind;
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind inlineRhs_1 = obj.
            nodeKind;
        {
          // The kind is compared as an int, so the order follows the enum's numeric values, not
          // its names.
          int i = (int) inlineRhs > (int) inlineRhs_1 ? 1
              : (int) inlineRhs < (int) inlineRhs_1 ? -1 : 0;
          if (i < 0) {
            return i;
          } else {
            if (i > 0) {
              return i;
            } else
              {
                // Ordinal comparison is culture-independent and case-sensitive, so "a" and "A"
                // differ. A null string sorts before any non-null string.
                int ordinal = System.String.CompareOrdinal(memberName, obj.memberName);
                if (ordinal < 0) {
                  return ordinal;
                } else {
                  if (ordinal > 0) {
                    return ordinal;
                  } else
                    {
                      return System.String.CompareOrdinal(memberDiscriminator, obj.memberDiscriminator);
                    }
                }
              }
          }
        }
      }
    }

    /// <summary>
    /// Expects a boxed MemberKey; any other object fails the cast instead of returning a result.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
          MemberKey)obj);
    }

    /// <summary>
    /// The supplied comparer is ignored. The result matches CompareTo(MemberKey) step for step, so
    /// sorting with either overload gives the same order.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      var tupledArg = (Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
          MemberKey) obj;
      {
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind inlineRhs = nodeKind;
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind inlineRhs_1 =
            tupledArg.nodeKind;
        {
          int i = (int) inlineRhs > (int) inlineRhs_1 ? 1
              : (int) inlineRhs < (int) inlineRhs_1 ? -1 : 0;
          if (i < 0) {
            return i;
          } else {
            if (i > 0) {
              return i;
            } else
              {
                int ordinal = System.String.CompareOrdinal(memberName, tupledArg.memberName);
                if (ordinal < 0) {
                  return ordinal;
                } else {
                  if (ordinal > 0) {
                    return ordinal;
                  } else {
                    return System.String.CompareOrdinal(memberDiscriminator, tupledArg.memberDiscriminator);
                  }
                }
              }
          }
        }
      }
    }

    /// <summary>
    /// Folds the discriminator, the name and then the kind into a running hash. Each step adds the
    /// field's hash to a shifted mix of the previous value. The comp argument is ignored in favor
    /// of the F# generic equality comparer, so equal keys always hash alike.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      var hash = 0;
      hash = -1640531527 +
          (Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer.GetHashCode(
              memberDiscriminator)
              + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 +
          (Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer.GetHashCode(
              memberName)
              + ((hash << 6) + (hash >> 2)));
      // The kind enters as its integer value, matching how Equals and CompareTo treat it.
      hash = -1640531527 + ((int) nodeKind + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    public override int GetHashCode() {
      return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Kinds are compared as integers, and only equal kinds go on to compare name and
    /// discriminator. string.Equals is ordinal, in line with the ordinal ordering in CompareTo, so
    /// equal keys compare as 0.
    /// </summary>
    internal bool Equals(Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
        MemberKey obj, System.Collections.IEqualityComparer comp) {
      {
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind i = nodeKind;
        if ((int) i == (int) obj.nodeKind) {
          return
              string.Equals(memberName, obj.memberName)
                  &&
                  string.Equals(memberDiscriminator, obj.memberDiscriminator);
        } else {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns false for anything that is not a MemberKey, including null, instead of throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if (obj is Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey) {
        var objTyped = (Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
            MemberKey) obj;
        return this.Equals(objTyped, comp);
      } else {
        return false;
      }
    }

    public bool Equals(Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
        MemberKey obj) {
      {
        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind i = nodeKind;
        if ((int) i == (int) obj.nodeKind) {
          return
              string.Equals(memberName, obj.memberName)
                  &&
                  string.Equals(memberDiscriminator, obj.memberDiscriminator);
        } else {
          return false;
        }
      }
    }

    /// <summary>
    /// Any non-MemberKey object, including null, is unequal; a boxed MemberKey is unboxed and
    /// compared field by field.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj is Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.MemberKey) {
        return
            this.Equals((Vallavan.Services.ModelContextProtocol.Tools.AlOutlineWriter.
                MemberKey)obj);
      } else {
        return false;
      }
    }
  }

  /// <summary>
  /// Immutable bag of rendering settings passed down through RenderField into renderProc and
  /// fieldProps. Most entries are functions, so the caller decides per member or per kind what to
  /// show.
  /// </summary>
  [System.Serializable]
  [Microsoft.FSharp.Core.NoEqualityAttribute]
  [Microsoft.FSharp.Core.NoComparisonAttribute]
  internal sealed class AlOutlineOptions {
    /// <summary>
    /// Given a member's key, returns the detail groups chosen for it, or None when none are set for
    /// that member.
    /// </summary>
    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
        Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<
            Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>> detailGroupLookup;

    /// <summary>
    /// Given a member's key, returns the expansions requested for it; an empty list means none.
    /// </summary>
    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
        Microsoft.FSharp.Collections.FSharpList<
            Vallavan.Services.ModelContextProtocol.Data.McpExpand>> expandLookup;

    /// <summary>
    /// Curried test: first a node kind, then a detail group; it answers whether that group applies
    /// to that kind.
    /// </summary>
    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .ModelContextProtocol.Data.McpDetailGroup, bool>> kindDetailGroupTest;

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Data.McpExpand,
            bool>> kindExpandTest;

    internal bool showGlobalVarsFlag;

    /// <summary>
    /// Optional table of procedure metrics keyed by int, frozen for fast read-only lookups while
    /// rendering.
    /// </summary>
    internal
        Microsoft.FSharp.Core.FSharpOption<System.Collections.Frozen.FrozenDictionary<
            int, Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>> graphMetricsTable;

    internal Vallavan.Services.ModelContextProtocol.Data.McpObjectKind objectKindValue;

    internal bool graphUnavailableFlag;

    /// <summary>
    /// Maps a procedure's outline info to an optional path string. ProcSymbolNameLookup has exactly
    /// this function type, so an instance of it can be passed here.
    /// </summary>
    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .WorkspaceQuery.OutlineProcInfo, Microsoft.FSharp.Core.FSharpOption<string>> triggerPathResolver;

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
        Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<
            Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>> DetailGroupsFor {
      get {
        return detailGroupLookup;
      }
    }

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
        Microsoft.FSharp.Collections.FSharpList<
            Vallavan.Services.ModelContextProtocol.Data.McpExpand>> ExpandFor {
      get {
        return expandLookup;
      }
    }

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
        Microsoft.FSharp.Core.FSharpFunc<
            Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup, bool>> KindHasDetailGroup {
      get {
        return kindDetailGroupTest;
      }
    }

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Data
            .McpExpand, bool>> KindHasExpand {
      get {
        return kindExpandTest;
      }
    }

    internal bool ShowGlobalVars {
      get {
        return showGlobalVarsFlag;
      }
    }

    internal
        Microsoft.FSharp.Core.FSharpOption<System.Collections.Frozen.FrozenDictionary<
            int, Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>> GraphMetrics {
      get {
        return graphMetricsTable;
      }
    }

    internal Vallavan.Services.ModelContextProtocol.Data.McpObjectKind ObjectKind {
      get {
        return objectKindValue;
      }
    }

    internal bool GraphUnavailable {
      get {
        return graphUnavailableFlag;
      }
    }

    internal Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
        .WorkspaceQuery.OutlineProcInfo, Microsoft.FSharp.Core.FSharpOption<string>>
        TriggerPath {
      get {
        return triggerPathResolver;
      }
    }

    /// <summary>
    /// Stores each argument unchanged in its matching field; no argument is checked or copied.
    /// </summary>
    internal AlOutlineOptions(
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
            Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<
                Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup>>>
            detailGroupsFor,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .ModelContextProtocol.Tools.AlOutlineWriter.MemberKey,
            Microsoft.FSharp.Collections.FSharpList<
                Vallavan.Services.ModelContextProtocol.Data.McpExpand>> expandFor,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
            Microsoft.FSharp.Core.FSharpFunc<
                Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup, bool>>
            kindHasDetailGroup,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind,
            Microsoft.FSharp.Core.FSharpFunc<
                Vallavan.Services.ModelContextProtocol.Data.McpExpand, bool>>
            kindHasExpand, bool showGlobalVars,
        Microsoft.FSharp.Core.FSharpOption<System.Collections.Frozen.FrozenDictionary<
            int,
            Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>> graphMetrics,
        Vallavan.Services.ModelContextProtocol.Data.McpObjectKind objectKind,
        bool graphUnavailable,
        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services
            .WorkspaceQuery.OutlineProcInfo, Microsoft.FSharp.Core.FSharpOption<string>>
            triggerPath) {
      detailGroupLookup = detailGroupsFor;
      expandLookup = expandFor;
      kindDetailGroupTest = kindHasDetailGroup;
      kindExpandTest = kindHasExpand;
      showGlobalVarsFlag = showGlobalVars;
      graphMetricsTable = graphMetrics;
      objectKindValue = objectKind;
      graphUnavailableFlag = graphUnavailable;
      triggerPathResolver = triggerPath;
      return;
    }

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() {
        return $"AlOutlineOptions {{ DetailGroupsFor = {this.DetailGroupsFor}, ExpandFor = {this.ExpandFor}, KindHasDetailGroup = {this.KindHasDetailGroup}, KindHasExpand = {this.KindHasExpand}, ShowGlobalVars = {this.ShowGlobalVars}, GraphMetrics = {this.GraphMetrics}, ObjectKind = {this.ObjectKind}, GraphUnavailable = {this.GraphUnavailable}, TriggerPath = {this.TriggerPath} }}";
    }
  }

  [System.Serializable]
  internal sealed partial class ProcSymbolNameLookup :
      Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.WorkspaceQuery.OutlineProcInfo,
          Microsoft.FSharp.Core.FSharpOption<string>> {
    /// <summary>
    /// Function object from a procedure's outline info to an optional string, matching the type of
    /// the TriggerPath option. It carries the symbol index, an object symbol number and a nested
    /// int-keyed table of strings, all three set by the constructor.
    /// </summary>
    public Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
    public int objectSymbol;

    /// <summary>
    /// Outer keys select an inner dictionary, whose int keys map to strings; both levels are plain
    /// mutable dictionaries held by reference.
    /// </summary>
    public System.Collections.Generic.Dictionary<int,
            System.Collections.Generic.Dictionary<int, string>>
        byObject;

    internal ProcSymbolNameLookup(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol,
        System.Collections.Generic.Dictionary<int,
            System.Collections.Generic.Dictionary<int, string>> byObject) {
      this.symbols = symbols;
      this.objectSymbol = objectSymbol;
      this.byObject = byObject;
    }
  }
}
