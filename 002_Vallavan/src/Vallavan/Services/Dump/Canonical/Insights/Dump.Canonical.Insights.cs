/*
 * Builds the insights dump streams for a chosen set of objects. dumpAsync delays a DumpWorkflow,
 * which visits the object symbols one after another. For each object, plus its extensions when
 * asked, it fetches the immediate insights of the object's graph node and contextualizes every
 * node that holds insights or is a Rimd target into a forest. Each node's insights then pass
 * through ForestInsightPropagator and ObjectInsightRecorder. All objects of a run share
 * accumulators created once in DumpWorkflow.Invoke, and only after collection ends does
 * InsightStreamWriter write "insights/objects" and "insights/insights" and return each stream's
 * result by name.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
namespace Vallavan.Services.Dump.Canonical.Insights
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class InsightsStream
  {
    /// <summary>
    /// Public const: C# copies its value into every assembly that reads it, so a change reaches
    /// other assemblies only after they are rebuilt.
    /// </summary>
    public const int InsightsSchema = 1;

    /// <summary>
    /// The runtime symbol a node composes over, picked from the node itself or its
    /// nearest ancestor in the forest, or ValueNone.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpValueOption<int> resolveObjectSymbol(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest, global::Vallavan.Graph.GraphNode node)
    {
      // Hands the climb to Forest.tryPickAncestorOrSelf with a GraphIndexResolver bound to
      // graphIndex. The result depends on the forest passed in, because that forest decides which
      // ancestors node has, so one node can resolve differently in forests built from different
      // contextualized paths.
      return 
        global::Vallavan.Basis.Forest.tryPickAncestorOrSelf<global::Vallavan.Graph.GraphNode, int, int>(
          node, 
          new InsightsStream.GraphIndexResolver(graphIndex), 
          forest);
    }
    /// <summary>
    /// Per object: gathers the immediate insights, contextualizes the nodes that
    /// Rimd insights target, and writes the insights streams.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> dumpAsync(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.Collections.Generic.IEnumerable<int> objectFilter, bool includeExtensions)
    {
      // Delay defers all work until the returned async is started, and each start calls
      // DumpWorkflow.Invoke afresh. Every run therefore enumerates objectFilter again and gets
      // new, empty accumulators, so starting the same async twice performs two independent dumps;
      // no graph or symbol lookup happens at this call itself.
      return
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>(
          new InsightsStream.DumpWorkflow(ctx, graphService, graphIndex, objectFilter, includeExtensions));
    }
    /// <summary>
    /// Folds one hash value into a running hash: the running hash shifted left 6 and arithmetically
    /// right 2, plus valueHash, plus the fixed constant. In the default unchecked context, sums
    /// past int range wrap instead of throwing.
    /// </summary>
    private static int MixHash(int hash, int valueHash)
    {
      // Example: hash 4 and valueHash 1 give 256 + 1 + 1 = 258, plus the constant.
      return -1640531527 + (valueHash + ((hash << 6) + (hash >> 2)));
    }
    /// <summary>
    /// Maps null to 0, so a null field contributes the same as any string whose hash is 0.
    /// string.GetHashCode is randomized per process on .NET Core, so record hashes differ between
    /// runs and are not fit to persist or write into a dump.
    /// </summary>
    private static int StringHash(string value)
    {
      return value == null ? 0 : value.GetHashCode();
    }
    /// <summary>
    /// Breaks ties between two object records whose objectKey already compared equal. It compares
    /// moduleKey, objectKind, objectName and moduleName in that order by ordinal comparison, then
    /// insightCount numerically, and the first nonzero result wins. Ordinal comparison sorts by
    /// character code regardless of culture and puts a null string before any non-null one; the
    /// Unit argument is ignored.
    /// </summary>
    internal static int CompareObjectRecordTail(InsightsStream.InsightObjectRecord @this, InsightsStream.InsightObjectRecord obj, Unit unitVar)
    {
      int order = string.CompareOrdinal(@this.recordModuleKey, obj.recordModuleKey);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectKind, obj.recordObjectKind);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectName, obj.recordObjectName);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordModuleName, obj.recordModuleName);
      if (order != 0) {
        return order;
      }
      // Last tie-breaker. Example: counts 3 and 5 give a negative result, so the record with fewer
      // insights sorts first.
      return @this.recordInsightCount.CompareTo(obj.recordInsightCount);
    }
    /// <summary>
    /// Same field order as CompareObjectRecordTail, used by the IStructuralComparable overload. The
    /// two must stay in step, or sorting the same records through the generic and the structural
    /// interface gives different orders.
    /// </summary>
    internal static int CompareObjectRecordTailOrdinal(InsightsStream.InsightObjectRecord @this, InsightsStream.InsightObjectRecord objTemp, Unit unitVar)
    {
      int order = string.CompareOrdinal(@this.recordModuleKey, objTemp.recordModuleKey);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectKind, objTemp.recordObjectKind);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectName, objTemp.recordObjectName);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordModuleName, objTemp.recordModuleName);
      if (order != 0) {
        return order;
      }
      return @this.recordInsightCount.CompareTo(objTemp.recordInsightCount);
    }
    /// <summary>
    /// Mixes all six fields through MixHash, starting from 0, in the reverse of their declared
    /// order (count first, objectKey last). Every field hashed here is also compared by both Equals
    /// overloads, which keeps equal records at equal hashes. A field added to the hash must also be
    /// added to equality.
    /// </summary>
    internal static int HashObjectRecord(InsightsStream.InsightObjectRecord @this, Unit unitVar)
    {
      int hash = 0;
      // With hash still 0 both shifts give 0, so this first step yields the constant plus the
      // insight count.
      hash = MixHash(hash, @this.recordInsightCount);
      hash = MixHash(hash, StringHash(@this.recordModuleName));
      hash = MixHash(hash, StringHash(@this.recordObjectName));
      hash = MixHash(hash, StringHash(@this.recordObjectKind));
      hash = MixHash(hash, StringHash(@this.recordModuleKey));
      hash = MixHash(hash, StringHash(@this.recordObjectKey));
      return hash;
    }
    /// <summary>
    /// Breaks ties between insight records already equal on objectKey, proceduralName and
    /// insightKind. It compares rimdTable, rimdLabel, objectKind, objectName and then moduleName,
    /// each by ordinal comparison. A null rimdTable or rimdLabel sorts before any non-null value,
    /// so such records come first within an otherwise equal group.
    /// </summary>
    internal static int CompareInsightRecordTail(InsightsStream.InsightRecord @this, InsightsStream.InsightRecord obj, Unit unitVar)
    {
      int order = string.CompareOrdinal(@this.recordRimdTable, obj.recordRimdTable);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordRimdLabel, obj.recordRimdLabel);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectKind, obj.recordObjectKind);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectName, obj.recordObjectName);
      if (order != 0) {
        return order;
      }
      return string.CompareOrdinal(@this.recordModuleName, obj.recordModuleName);
    }
    /// <summary>
    /// Structural-interface twin of CompareInsightRecordTail with the same field order; a change to
    /// one must be made to the other.
    /// </summary>
    internal static int CompareInsightRecordTailOrdinal(InsightsStream.InsightRecord @this, InsightsStream.InsightRecord objTemp, Unit unitVar)
    {
      int order = string.CompareOrdinal(@this.recordRimdTable, objTemp.recordRimdTable);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordRimdLabel, objTemp.recordRimdLabel);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectKind, objTemp.recordObjectKind);
      if (order != 0) {
        return order;
      }
      order = string.CompareOrdinal(@this.recordObjectName, objTemp.recordObjectName);
      if (order != 0) {
        return order;
      }
      return string.CompareOrdinal(@this.recordModuleName, objTemp.recordModuleName);
    }
    /// <summary>
    /// Mixes all eight fields in reverse declared order, objectKey last. As with object records,
    /// the hash covers only fields that Equals compares, so equal insight records hash alike within
    /// one process.
    /// </summary>
    internal static int HashInsightRecord(InsightsStream.InsightRecord @this, Unit unitVar)
    {
      int hash = 0;
      hash = MixHash(hash, StringHash(@this.recordModuleName));
      hash = MixHash(hash, StringHash(@this.recordObjectName));
      hash = MixHash(hash, StringHash(@this.recordObjectKind));
      hash = MixHash(hash, StringHash(@this.recordRimdLabel));
      hash = MixHash(hash, StringHash(@this.recordRimdTable));
      hash = MixHash(hash, StringHash(@this.recordInsightKind));
      hash = MixHash(hash, StringHash(@this.recordProceduralName));
      hash = MixHash(hash, StringHash(@this.recordObjectKey));
      return hash;
    }
    /// <summary>
    /// Climbs from graphNode to its root through Forest.tryFindParent, appending the name of each
    /// Generic node that has one. Unnamed nodes and other node cases add nothing, but the climb
    /// continues past them. Segments come out innermost first and are appended after whatever the
    /// list already holds. Example: from a leaf Generic "C" whose parent is an unnamed Generic
    /// under root Generic "A", the list gains "C" then "A".
    /// </summary>
    internal static void CollectNameSegments(global::System.Collections.Generic.List<string> segments, global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> source, global::Vallavan.Graph.GraphNode graphNode)
    {
      // The loop ends only when a node has no parent in source.
      while (true)
      {
        if (graphNode is global::Vallavan.Graph.GraphNode.Generic generic && generic.name.IsValueSome)
        {
          segments.Add(generic.name.Item);
        }
        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Graph.GraphNode> parent = 
          global::Vallavan.Basis.Forest.tryFindParent<global::Vallavan.Graph.GraphNode, int>(graphNode, source);
        if (!parent.IsValueSome)
        {
          return;
        }
        graphNode = parent.Item;
      }
    }
    /// <summary>
    /// Turns the insights found at one procedural node into records for the object that node
    /// resolved to. declObjectSymbol must be ValueSome, since its Item is read without a check.
    /// Symbols outside extendedObjectSet yield an empty async, so insights that resolve to
    /// unrelated objects are dropped. Labels are computed once here and shared by every insight of
    /// the node.
    /// </summary>
    internal static global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> CollectObjectInsightsAsync(Producer.WorkspaceContext ctx, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<global::System.ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest, int proceduralNodeId, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight> insights, global::Microsoft.FSharp.Core.FSharpValueOption<int> declObjectSymbol, global::Microsoft.FSharp.Core.Unit unitVar)
    {
      int objSym = declObjectSymbol.Item;
      // extendedObjectSet holds the object being dumped and, when extensions are included, each
      // extension found for it.
      if (extendedObjectSet.Contains(objSym))
      {
        global::Vallavan.Index.Symbol.ObjectSymbolIndexNode objNode = symbols.Object(objSym);
        global::Vallavan.Index.ObjectDescriptor desc = objNode.Descriptor;
        // Both Item reads unwrap the key lookup without checks, so objSym must have an object key
        // in ctx.
        string objKey = Producer.objectKey(ctx, objSym).Item.Item;
        global::Microsoft.FSharp.Core.FSharpValueOption<string> name = desc.Name;
        // An unnamed descriptor is labeled "?". ObjectRecordMapper uses the same fallback, and the
        // two must agree, or an object's record and its insight records carry different names.
        string objName = name.IsValueSome ? name.Item : "?";
        string objKind = desc.Type.ToString();
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> module = symbols.TryGetModule(objNode.ModuleId);
        // TryGetModule returns an F# option, whose None is null at runtime, hence the null test; a
        // missing module is labeled "?".
        string modName = module != null ? module.Value.Name : "?";
        // resolveQualifiedName gets the procedural node id and the contextualized forest; its
        // result is reused for every insight of this node.
        string procName = resolveQualifiedName(proceduralNodeId, forest);
        // Each insight is handed, one after another, to ObjectInsightRecorder, together with the
        // shared accumulators and the labels computed above.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::Vallavan.Graph.Insight>(
          insights, 
          new InsightsStream.ObjectInsightRecorder(graphIndex, symbols, objectInsightCounts, allInsights, seen, forest, objSym, objNode, objKey, objName, objKind, modName, procName));
      }
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    /// <summary>One record of the insights/objects stream.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InsightObjectRecord : global::System.IEquatable<InsightsStream.InsightObjectRecord>, global::System.Collections.IStructuralEquatable, global::System.IComparable<InsightsStream.InsightObjectRecord>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing fields are internal so the static compare and hash helpers can read them. In this
      /// class only the constructor assigns them, which keeps a record's hash stable once it is
      /// built.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordModuleKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectKind;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordModuleName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int recordInsightCount;
      /// <summary>
      /// CompilationMapping indexes and JsonPropertyOrder both number the fields 0 to 5 in
      /// constructor order. JsonPropertyOrder makes System.Text.Json write objectKey first,
      /// whatever order the properties are declared in.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectKey")]
      [JsonPropertyOrder(0)]
      public string ObjectKey
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectKey;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [DebuggerNonUserCode]
      [JsonPropertyName("moduleKey")]
      [JsonPropertyOrder(1)]
      public string ModuleKey
      {
        [DebuggerNonUserCode]
        get
        {
          return recordModuleKey;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectKind")]
      [JsonPropertyOrder(2)]
      public string ObjectKind
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectKind;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectName")]
      [JsonPropertyOrder(3)]
      public string ObjectName
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectName;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      [DebuggerNonUserCode]
      [JsonPropertyName("moduleName")]
      [JsonPropertyOrder(4)]
      public string ModuleName
      {
        [DebuggerNonUserCode]
        get
        {
          return recordModuleName;
        }
      }
      /// <summary>
      /// The value comes from the objectInsightCounts entry for the object when ObjectRecordMapper
      /// builds the record.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      [DebuggerNonUserCode]
      [JsonPropertyName("insightCount")]
      [JsonPropertyOrder(5)]
      public int InsightCount
      {
        [DebuggerNonUserCode]
        get
        {
          return recordInsightCount;
        }
      }
      /// <summary>
      /// DynamicDependency keeps this type's fields and properties from being removed by trimming.
      /// Arguments are stored unchanged, nulls included, and the compare helpers and JSON writer
      /// read them as given.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightObjectRecord))]
      public InsightObjectRecord(string objectKey, string moduleKey, string objectKind, string objectName, string moduleName, int insightCount)
      {
        recordObjectKey = objectKey;
        recordModuleKey = moduleKey;
        recordObjectKind = objectKind;
        recordObjectName = objectName;
        recordModuleName = moduleName;
        recordInsightCount = insightCount;
      }
      /// <summary>
      /// Formats with the F# "%+A" structured printer, which lists every field by name. The format
      /// is built on each call, so this suits debugging rather than hot paths.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InsightsStream.InsightObjectRecord, string>>(
          new PrintfFormat<FSharpFunc<InsightsStream.InsightObjectRecord, string>, Unit, string, string, InsightsStream.InsightObjectRecord>("%+A"))
          .Invoke(this);
      }
      /// <summary>
      /// Orders first by objectKey, then by CompareObjectRecordTail, and a non-null record compares
      /// greater than null (result 1). Example: objectKeys "a1" and "b1" differ at the first
      /// character, so the result is negative without any other field being read.
      /// </summary>
      public int CompareTo(InsightsStream.InsightObjectRecord obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int order = string.CompareOrdinal(recordObjectKey, obj.recordObjectKey);
            if (order < 0) {
              return order;
            } else {
              if (order > 0) {
                return order;
              } else {
                return CompareObjectRecordTail(this, obj, null);
              }
            }
          } else {
            return 1;
          }
        } else {
          if (obj != null) {
            return -1;
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// The cast throws InvalidCastException for an argument of another type; a null argument
      /// becomes a null record and gives 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((InsightsStream.InsightObjectRecord)obj);
      }
      /// <summary>
      /// Structural comparison. comp is not consulted, so ordering is the same ordinal order as the
      /// typed CompareTo.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        InsightsStream.InsightObjectRecord objTemp = (InsightsStream.InsightObjectRecord)obj;
        if (this != null)
        {
          if (objTemp != null)
          {
            int order = string.CompareOrdinal(recordObjectKey, objTemp.recordObjectKey);
            if (order < 0) {
              return order;
            } else {
              if (order > 0) {
                return order;
              } else {
                return CompareObjectRecordTailOrdinal(this, objTemp, null);
              }
            }
          } else {
            return 1;
          }
        } else {
          if (objTemp != null) {
            return -1;
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// comp is not passed to HashObjectRecord, so every comparer yields the same hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          return HashObjectRecord(this, null);
        } else {
          return 0;
        }
      }
      /// <summary>
      /// Routes through the comparer overload, so both hash paths give one value.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Compares field by field with string.Equals, which is ordinal and case-sensitive, stopping
      /// at the first mismatch; the count is compared last. comp is not used, and a null argument
      /// gives false.
      /// </summary>
      public bool Equals(InsightsStream.InsightObjectRecord obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(recordObjectKey, obj.recordObjectKey))
            {
              if (string.Equals(recordModuleKey, obj.recordModuleKey))
              {
                if (string.Equals(recordObjectKind, obj.recordObjectKind))
                {
                  if (string.Equals(recordObjectName, obj.recordObjectName))
                  {
                    if (string.Equals(recordModuleName, obj.recordModuleName))
                    {
                      return recordInsightCount == obj.recordInsightCount;
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      /// <summary>
      /// Any argument that is not an InsightObjectRecord, null included, gives false rather than
      /// throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        InsightsStream.InsightObjectRecord self = this;
        InsightsStream.InsightObjectRecord other = obj as InsightsStream.InsightObjectRecord;
        if (other != null) {
          return self.Equals(other, comp);
        } else {
          return false;
        }
      }
      /// <summary>
      /// Same field chain as the comparer overload. When a field is added, it must go into both
      /// Equals overloads, HashObjectRecord and the compare helpers, so that equality, hashing and
      /// ordering agree.
      /// </summary>
      public bool Equals(InsightsStream.InsightObjectRecord obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(recordObjectKey, obj.recordObjectKey))
            {
              if (string.Equals(recordModuleKey, obj.recordModuleKey))
              {
                if (string.Equals(recordObjectKind, obj.recordObjectKind))
                {
                  if (string.Equals(recordObjectName, obj.recordObjectName))
                  {
                    if (string.Equals(recordModuleName, obj.recordModuleName))
                    {
                      return recordInsightCount == obj.recordInsightCount;
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      /// <summary>
      /// Object overload used by hashed collections; non-record arguments give false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        InsightsStream.InsightObjectRecord other = obj as InsightsStream.InsightObjectRecord;
        if (other != null) {
          return Equals(other);
        } else {
          return false;
        }
      }
    }
    /// <summary>One record of the insights/insights stream.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InsightRecord : global::System.IEquatable<InsightsStream.InsightRecord>, global::System.Collections.IStructuralEquatable, global::System.IComparable<InsightsStream.InsightRecord>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Fields follow constructor order, and in this class only the constructor sets them.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordProceduralName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordInsightKind;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordRimdTable;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordRimdLabel;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectKind;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordObjectName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recordModuleName;
      /// <summary>
      /// JSON order 0 to 7 follows constructor order. objectKey is also the first key column
      /// InsightStreamWriter passes to writeStream for this stream.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectKey")]
      [JsonPropertyOrder(0)]
      public string ObjectKey
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectKey;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [DebuggerNonUserCode]
      [JsonPropertyName("proceduralName")]
      [JsonPropertyOrder(1)]
      public string ProceduralName
      {
        [DebuggerNonUserCode]
        get
        {
          return recordProceduralName;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [DebuggerNonUserCode]
      [JsonPropertyName("insightKind")]
      [JsonPropertyOrder(2)]
      public string InsightKind
      {
        [DebuggerNonUserCode]
        get
        {
          return recordInsightKind;
        }
      }
      /// <summary>
      /// WhenWritingNull drops rimdTable from the JSON when it is null, instead of writing a null
      /// value.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [DebuggerNonUserCode]
      [JsonPropertyName("rimdTable")]
      [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
      [JsonPropertyOrder(3)]
      public string RimdTable
      {
        [DebuggerNonUserCode]
        get
        {
          return recordRimdTable;
        }
      }
      /// <summary>
      /// Same null rule as rimdTable: a null label is left out of the written JSON.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      [DebuggerNonUserCode]
      [JsonPropertyName("rimdLabel")]
      [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
      [JsonPropertyOrder(4)]
      public string RimdLabel
      {
        [DebuggerNonUserCode]
        get
        {
          return recordRimdLabel;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectKind")]
      [JsonPropertyOrder(5)]
      public string ObjectKind
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectKind;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      [DebuggerNonUserCode]
      [JsonPropertyName("objectName")]
      [JsonPropertyOrder(6)]
      public string ObjectName
      {
        [DebuggerNonUserCode]
        get
        {
          return recordObjectName;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      [DebuggerNonUserCode]
      [JsonPropertyName("moduleName")]
      [JsonPropertyOrder(7)]
      public string ModuleName
      {
        [DebuggerNonUserCode]
        get
        {
          return recordModuleName;
        }
      }
      /// <summary>
      /// Stores all eight values unchanged. rimdTable and rimdLabel may be null, which the JSON
      /// attributes and the ordinal comparisons both accept.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightRecord))]
      public InsightRecord(string objectKey, string proceduralName, string insightKind, string rimdTable, string rimdLabel, string objectKind, string objectName, string moduleName)
      {
        recordObjectKey = objectKey;
        recordProceduralName = proceduralName;
        recordInsightKind = insightKind;
        recordRimdTable = rimdTable;
        recordRimdLabel = rimdLabel;
        recordObjectKind = objectKind;
        recordObjectName = objectName;
        recordModuleName = moduleName;
      }
      /// <summary>
      /// Same "%+A" structured printing as the object record.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InsightsStream.InsightRecord, string>>(
          new PrintfFormat<FSharpFunc<InsightsStream.InsightRecord, string>, Unit, string, string, InsightsStream.InsightRecord>("%+A"))
          .Invoke(this);
      }
      /// <summary>
      /// Orders by objectKey, proceduralName and insightKind here, then by the tail helper. The
      /// first five fields compared are exactly the key columns InsightStreamWriter passes for
      /// "insights/insights". Example: two records equal on objectKey and proceduralName but with
      /// insightKinds "A" and "B" are ordered by insightKind alone.
      /// </summary>
      public int CompareTo(InsightsStream.InsightRecord obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int order = string.CompareOrdinal(recordObjectKey, obj.recordObjectKey);
            if (order < 0) {
              return order;
            } else {
              if (order > 0) {
                return order;
              } else {
                order = string.CompareOrdinal(recordProceduralName, obj.recordProceduralName);
                if (order < 0) {
                  return order;
                } else {
                  if (order > 0) {
                    return order;
                  } else {
                    order = string.CompareOrdinal(recordInsightKind, obj.recordInsightKind);
                    if (order < 0) {
                      return order;
                    } else {
                      if (order > 0) {
                        return order;
                      } else {
                        return CompareInsightRecordTail(this, obj, null);
                      }
                    }
                  }
                }
              }
            }
          } else {
            return 1;
          }
        } else {
          if (obj != null) {
            return -1;
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// The cast throws for an argument of another type; a null argument gives 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((InsightsStream.InsightRecord)obj);
      }
      /// <summary>
      /// Structural twin of the typed CompareTo. comp is ignored, and the order matches exactly.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        InsightsStream.InsightRecord objTemp = (InsightsStream.InsightRecord)obj;
        if (this != null)
        {
          if (objTemp != null)
          {
            int order = string.CompareOrdinal(recordObjectKey, objTemp.recordObjectKey);
            if (order < 0) {
              return order;
            } else {
              if (order > 0) {
                return order;
              } else {
                order = string.CompareOrdinal(recordProceduralName, objTemp.recordProceduralName);
                if (order < 0) {
                  return order;
                } else {
                  if (order > 0) {
                    return order;
                  } else {
                    order = string.CompareOrdinal(recordInsightKind, objTemp.recordInsightKind);
                    if (order < 0) {
                      return order;
                    } else {
                      if (order > 0) {
                        return order;
                      } else {
                        return CompareInsightRecordTailOrdinal(this, objTemp, null);
                      }
                    }
                  }
                }
              }
            }
          } else {
            return 1;
          }
        } else {
          if (objTemp != null) {
            return -1;
          } else {
            return 0;
          }
        }
      }
      /// <summary>
      /// The hash ignores comp, as for object records.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          return HashInsightRecord(this, null);
        } else {
          return 0;
        }
      }
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Field-by-field ordinal equality over all eight fields in constructor order. Two null rimd
      /// fields count as equal, since string.Equals(null, null) is true.
      /// </summary>
      public bool Equals(InsightsStream.InsightRecord obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(recordObjectKey, obj.recordObjectKey))
            {
              if (string.Equals(recordProceduralName, obj.recordProceduralName))
              {
                if (string.Equals(recordInsightKind, obj.recordInsightKind))
                {
                  if (string.Equals(recordRimdTable, obj.recordRimdTable))
                  {
                    if (string.Equals(recordRimdLabel, obj.recordRimdLabel))
                    {
                      if (string.Equals(recordObjectKind, obj.recordObjectKind))
                      {
                        if (string.Equals(recordObjectName, obj.recordObjectName))
                        {
                          return string.Equals(recordModuleName, obj.recordModuleName);
                        } else {
                          return false;
                        }
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      /// <summary>
      /// Non-record arguments, null included, give false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        InsightsStream.InsightRecord self = this;
        InsightsStream.InsightRecord other = obj as InsightsStream.InsightRecord;
        if (other != null) {
          return self.Equals(other, comp);
        } else {
          return false;
        }
      }
      /// <summary>
      /// Must stay in step with the comparer overload and with HashInsightRecord.
      /// </summary>
      public bool Equals(InsightsStream.InsightRecord obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(recordObjectKey, obj.recordObjectKey))
            {
              if (string.Equals(recordProceduralName, obj.recordProceduralName))
              {
                if (string.Equals(recordInsightKind, obj.recordInsightKind))
                {
                  if (string.Equals(recordRimdTable, obj.recordRimdTable))
                  {
                    if (string.Equals(recordRimdLabel, obj.recordRimdLabel))
                    {
                      if (string.Equals(recordObjectKind, obj.recordObjectKind))
                      {
                        if (string.Equals(recordObjectName, obj.recordObjectName))
                        {
                          return string.Equals(recordModuleName, obj.recordModuleName);
                        } else {
                          return false;
                        }
                      } else {
                        return false;
                      }
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      /// <summary>
      /// Object overload for hashed collections; non-record arguments give false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        InsightsStream.InsightRecord other = obj as InsightsStream.InsightRecord;
        if (other != null) {
          return Equals(other);
        } else {
          return false;
        }
      }
    }
    /// <summary>Return of dumpAsync: stream name -> result of writing that stream.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InsightsDumpResult : global::System.IEquatable<InsightsStream.InsightsDumpResult>, global::System.Collections.IStructuralEquatable
    {
      /// <summary>
      /// Maps a stream name to the pair writeStream returned for it. InsightStreamWriter fills it
      /// with exactly the two insight stream names.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>> streamTable;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [DebuggerNonUserCode]
      public global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>> Streams
      {
        [DebuggerNonUserCode]
        get
        {
          return streamTable;
        }
      }
      /// <summary>
      /// Keeps the dictionary reference as given, without copying, so later changes a caller makes
      /// to it show through Streams.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult))]
      public InsightsDumpResult(global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>> streams)
      {
        streamTable = streams;
      }
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InsightsStream.InsightsDumpResult, string>>(
          new PrintfFormat<FSharpFunc<InsightsStream.InsightsDumpResult, string>, Unit, string, string, InsightsStream.InsightsDumpResult>("%+A"))
          .Invoke(this);
      }
      /// <summary>
      /// Hashes the dictionary with F# generic hashing under comp, then mixes it once into 0 the
      /// same way MixHash does.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int hash = 0;
          hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, streamTable) + ((hash << 6) + (hash >> 2)));
          return hash;
        } else {
          return 0;
        }
      }
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Delegates to F# generic equality under comp on the two dictionaries; a null other gives
      /// false.
      /// </summary>
      public bool Equals(InsightsStream.InsightsDumpResult obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, streamTable, obj.streamTable);
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      public bool Equals(object obj, IEqualityComparer comp)
      {
        InsightsStream.InsightsDumpResult other = obj as InsightsStream.InsightsDumpResult;
        if (other != null) {
          return Equals(other, comp);
        } else {
          return false;
        }
      }
      /// <summary>
      /// Uses GenericEqualityERIntrinsic on the two dictionaries, with no caller-supplied comparer.
      /// </summary>
      public bool Equals(InsightsStream.InsightsDumpResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Collections.Generic.IReadOnlyDictionary<string, ValueTuple<int, string>>>(streamTable, obj.streamTable);
          } else {
            return false;
          }
        } else {
          return !(obj != null);
        }
      }
      public sealed override bool Equals(object obj)
      {
        InsightsStream.InsightsDumpResult other = obj as InsightsStream.InsightsDumpResult;
        if (other != null) {
          return Equals(other);
        } else {
          return false;
        }
      }
    }
    [Serializable]
    internal sealed partial class GraphIndexResolver : FSharpFunc<global::Vallavan.Graph.GraphNode, global::Microsoft.FSharp.Core.FSharpValueOption<int>>
    {
      /// <summary>
      /// Index the resolver consults when resolveObjectSymbol asks it for a runtime symbol at a
      /// forest node.
      /// </summary>
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      [DebuggerNonUserCode]
      internal GraphIndexResolver(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex)
      {
        this.graphIndex = graphIndex;
      }
    }
    /// <summary>Dump workflow: collects insights per object, then writes the streams.</summary>
    [Serializable]
    internal sealed class DumpWorkflow : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>>
    {
      /// <summary>
      /// Captured arguments of dumpAsync, read on every Invoke, so one workflow value can run more
      /// than once.
      /// </summary>
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::System.Collections.Generic.IEnumerable<int> objectFilter;
      public bool includeExtensions;
      [DebuggerNonUserCode]
      internal DumpWorkflow(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.Collections.Generic.IEnumerable<int> objectFilter, bool includeExtensions)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.objectFilter = objectFilter;
        this.includeExtensions = includeExtensions;
      }
      /// <summary>
      /// Runs once per start of the dump. It creates the accumulators, then binds collection over
      /// all objects to the stream writer, so writing begins only after every object is done.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> Invoke(Unit unitVar)
      {
        global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols = ctx.index;
        // The filter is materialized once per run. Duplicates are kept, so a symbol listed twice
        // is visited twice.
        int[] objectSymbols = global::Microsoft.FSharp.Collections.SeqModule.ToArray<int>(objectFilter);
        // Maps object symbol to insight count. InsightStreamWriter emits one object record per
        // entry, so an object with no entry gets no object record.
        global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts = new global::System.Collections.Generic.Dictionary<int, int>();
        // Each entry pairs an insight record with its key values, and writeStream receives the
        // list as is.
        global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights = new global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>>();
        // Shared by every object of this run and passed down to each recorder. Creating it here
        // keeps its state from carrying over between runs.
        global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen = new global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>>();
        // AsyncBuilder.For over the array runs the collector for each symbol in turn, finishing
        // one object before starting the next, so no two objects touch the accumulators at once.
        global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1 =
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(
            objectSymbols, 
            new InsightsStream.ObjectInsightCollector(ctx, graphService, graphIndex, includeExtensions, symbols, objectInsightCounts, allInsights, seen));
        // Delay keeps InsightStreamWriter from reading the accumulators until this step is
        // reached.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> part2 = 
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>(
            new InsightsStream.InsightStreamWriter(ctx, symbols, objectInsightCounts, allInsights));
        // Bind runs collection, then the deferred writer. An exception during collection
        // propagates, and no stream is written.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>(
          new InsightsStream.BindDumpComputation(computation1, new InsightsStream.DeferredDumpComputation(part2)));
      }
    }
    /// <summary>
    /// Per-object step: builds the object's extended set, then loads and processes the object's
    /// insights.
    /// </summary>
    [Serializable]
    internal sealed class ObjectInsightCollector : FSharpFunc<int, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public bool includeExtensions;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      [DebuggerNonUserCode]
      internal ObjectInsightCollector(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, bool includeExtensions, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.includeExtensions = includeExtensions;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(int objectSymbol)
      {
        // A fresh set per object, seeded with the object itself, so insights resolving to it are
        // kept even without extensions.
        global::System.Collections.Generic.HashSet<int> extendedObjectSet = new global::System.Collections.Generic.HashSet<int>();
        extendedObjectSet.Add(objectSymbol);
        global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;
        // With extensions included, every symbol FindObjectExtensions returns joins the set, and
        // HashSet drops repeats.
        if (includeExtensions)
        {
          global::System.Collections.Generic.IEnumerable<int> extensions = symbols.FindObjectExtensions(objectSymbol);
          computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(extensions, 
            new InsightsStream.ExtensionCollector(extendedObjectSet));
        } else {
          computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Delayed so the loader runs only after the extension loop has filled the set it captures.
        global::Microsoft.FSharp.Control.FSharpAsync<Unit> part2 = 
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new InsightsStream.ImmediateInsightsLoader(ctx, graphService, graphIndex, symbols, objectInsightCounts, allInsights, seen, objectSymbol, extendedObjectSet));
        // Runs the extension loop, then the insight loader, as one async.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(
          new InsightsStream.BindUnitComputation(computation1, new InsightsStream.DeferredUnitComputation(part2)));
      }
    }
    /// <summary>
    /// Continuation for Bind: it ignores the unit result of the first step and returns the captured
    /// computation, the same instance on every call.
    /// </summary>
    [Serializable]
    internal sealed class DeferredDumpComputation : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> computation2;
      [DebuggerNonUserCode]
      internal DeferredDumpComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// On activation, runs computation1 and hands its unit result to part2, continuing with the
    /// same continuations and cancellation.
    /// </summary>
    [Serializable]
    internal sealed class BindDumpComputation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>> part2;
      [DebuggerNonUserCode]
      internal BindDumpComputation(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> ctxt)
      {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult, Unit>(ctxt, computation1, part2);
      }
    }
    /// <summary>
    /// Unit-typed counterpart of DeferredDumpComputation.
    /// </summary>
    [Serializable]
    internal sealed class DeferredUnitComputation : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal DeferredUnitComputation(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// Unit-typed counterpart of BindDumpComputation, used to sequence steps within one object.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitComputation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal BindUnitComputation(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
      {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
      }
    }
    /// <summary>
    /// Body of the extension loop: adds each extension symbol to the per-object set and completes
    /// at once.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionCollector : FSharpFunc<int, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      [DebuggerNonUserCode]
      internal ExtensionCollector(global::System.Collections.Generic.HashSet<int> extendedObjectSet)
      {
        this.extendedObjectSet = extendedObjectSet;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(int ext)
      {
        extendedObjectSet.Add(ext);
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    [Serializable]
    internal sealed class ImmediateInsightsLoader : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      /// <summary>
      /// The object being dumped. Its graph node is looked up through ObjectIndex.
      /// </summary>
      public int objectSymbol;
      /// <summary>
      /// Filled before this loader runs; it is passed down unchanged to the recorders.
      /// </summary>
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      [DebuggerNonUserCode]
      internal ImmediateInsightsLoader(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, int objectSymbol, global::System.Collections.Generic.HashSet<int> extendedObjectSet)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.objectSymbol = objectSymbol;
        this.extendedObjectSet = extendedObjectSet;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Objects missing from ObjectIndex finish here, without calling the graph service and with
        // no count and no records.
        global::System.Collections.Generic.IReadOnlyDictionary<int, int> objectIndex = graphIndex.ObjectIndex;
        int objectNodeId;
        if (!objectIndex.TryGetValue(objectSymbol, out objectNodeId))
        {
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // The result maps each graph node id to the frozen set of insights at that node.
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation1 = graphService.FindImmediateInsightsAsync(objectNodeId);
        // Continues in PropagatedInsightsBinder once the lookup completes.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(
          new InsightsStream.PropagatedInsightsBinder(ctx, graphService, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, computation1));
      }
    }
    /// <summary>
    /// Receives the node-to-insights map for one object and decides whether contextualization is
    /// needed.
    /// </summary>
    [Serializable]
    internal sealed class PropagatedInsightsHandler : FSharpFunc<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      [DebuggerNonUserCode]
      internal PropagatedInsightsHandler(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights)
      {
        // An empty map ends the object here and skips the contextualization call entirely.
        if (propagatedInsights.Count > 0)
        {
          // Node ids to contextualize: each map key plus each Rimd target. Example: node 7 with a
          // Rimd insight targeting 12, and node 9 also targeting 12, give the set {7, 9, 12}.
          global::System.Collections.Generic.HashSet<int> nodesToContextualize = new global::System.Collections.Generic.HashSet<int>();
          global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1 =
            global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>(
              propagatedInsights, 
              new InsightsStream.NodeContextCollector(nodesToContextualize));
          // Delayed so contextualization sees the set only after the collection loop completes.
          global::Microsoft.FSharp.Control.FSharpAsync<Unit> part2 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                                                                       new InsightsStream.ContextualizeNodesWorkflow(ctx, graphService, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, propagatedInsights, nodesToContextualize));
          return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(
                   new InsightsStream.BindUnitStep(computation1, 
                     new InsightsStream.ContextualizeStepComputation(part2)));
        } else {
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
    }
    /// <summary>
    /// Binds the insight lookup to PropagatedInsightsHandler, carrying the accumulators through.
    /// </summary>
    [Serializable]
    internal sealed class PropagatedInsightsBinder : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation;
      [DebuggerNonUserCode]
      internal PropagatedInsightsBinder(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
      {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>(ctxt, computation, 
            new InsightsStream.PropagatedInsightsHandler(ctx, graphService, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet));
      }
    }
    /// <summary>
    /// Adds the node id first, then scans that node's insights for Rimd targets into the same set.
    /// </summary>
    [Serializable]
    internal sealed class NodeContextCollector : FSharpFunc<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public global::System.Collections.Generic.HashSet<int> nodesToContextualize;
      [DebuggerNonUserCode]
      internal NodeContextCollector(global::System.Collections.Generic.HashSet<int> nodesToContextualize)
      {
        this.nodesToContextualize = nodesToContextualize;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> kv)
      {
        nodesToContextualize.Add(kv.Key);
        global::System.Collections.Generic.IEnumerable<global::Vallavan.Graph.Insight> insightsAtNode = kv.Value;
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::Vallavan.Graph.Insight>(insightsAtNode, 
                 new InsightsStream.RimdInsightNodeCollector(nodesToContextualize));
      }
    }
    /// <summary>
    /// Continuation that returns the contextualization step once node collection is done.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeStepComputation : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ContextualizeStepComputation(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// Unit bind that runs node collection before contextualization.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal BindUnitStep(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
      {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
      }
    }
    [Serializable]
    internal sealed class RimdInsightNodeCollector : FSharpFunc<global::Vallavan.Graph.Insight, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public global::System.Collections.Generic.HashSet<int> nodesToContextualize;
      [DebuggerNonUserCode]
      internal RimdInsightNodeCollector(global::System.Collections.Generic.HashSet<int> nodesToContextualize)
      {
        this.nodesToContextualize = nodesToContextualize;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(global::Vallavan.Graph.Insight insight)
      {
        // Only the Rimd case adds anything: its runtime node joins the set, and every other
        // insight case is skipped.
        if (insight is global::Vallavan.Graph.Insight.Rimd rimd)
        {
          int target = rimd.runtime;
          nodesToContextualize.Add(target);
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        } else {
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
    }
    /// <summary>
    /// Contextualizes the collected nodes, then passes the resulting paths on to build the forest.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeNodesWorkflow : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      /// <summary>
      /// The object's node-to-insights map, kept so each entry can be processed once the forest
      /// exists.
      /// </summary>
      public global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights;
      public global::System.Collections.Generic.HashSet<int> nodesToContextualize;
      [DebuggerNonUserCode]
      internal ContextualizeNodesWorkflow(Producer.WorkspaceContext ctx, global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights, global::System.Collections.Generic.HashSet<int> nodesToContextualize)
      {
        this.ctx = ctx;
        this.graphService = graphService;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
        this.propagatedInsights = propagatedInsights;
        this.nodesToContextualize = nodesToContextualize;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // toBlockAsync gathers every path ContextualizeNodesAsync produces into one ImmutableArray
        // before continuing, so the forest is built from the complete set. The second argument is
        // passed as null.
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath>> computation1 = 
          global::Vallavan.Basis.ChannelReader.toBlockAsync<global::Vallavan.Graph.GraphNodePath>(
            graphService.ContextualizeNodesAsync(
              global::Vallavan.Graph.DataStream<int>.Of(nodesToContextualize), null));
        // Continues in ContextPathsBinder once all paths are gathered.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(
          new InsightsStream.ContextPathsBinder(ctx, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, propagatedInsights, computation1));
      }
    }
    [Serializable]
    internal sealed class ContextPathsHandler : FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      public global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights;
      [DebuggerNonUserCode]
      internal ContextPathsHandler(Producer.WorkspaceContext ctx, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights)
      {
        this.ctx = ctx;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
        this.propagatedInsights = propagatedInsights;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> ctxPaths)
      {
        // One forest per object, built from all contextualized paths and shared by every
        // propagated entry below.
        global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest = 
          global::Vallavan.Graph.GraphNodePaths.toForest(
            (System.Collections.Generic.IEnumerable<global::Vallavan.Graph.GraphNodePath>)ctxPaths);
        global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> propagated = propagatedInsights;
        // Each node's insights go to ForestInsightPropagator one entry at a time, in the frozen
        // dictionary's enumeration order.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>(
                 propagated, 
                 new InsightsStream.ForestInsightPropagator(ctx, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, forest));
      }
    }
    [Serializable]
    internal sealed class ContextPathsBinder : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      public global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath>> computation;
      [DebuggerNonUserCode]
      internal ContextPathsBinder(Producer.WorkspaceContext ctx, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagatedInsights, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath>> computation)
      {
        this.ctx = ctx;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
        this.propagatedInsights = propagatedInsights;
        this.computation = computation;
      }
      /// <summary>
      /// Binds path gathering to ContextPathsHandler, carrying the accumulators through.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
      {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath>>(ctxt, computation, 
            new InsightsStream.ContextPathsHandler(ctx, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, propagatedInsights));
      }
    }
    [Serializable]
    internal sealed partial class ForestInsightPropagator : FSharpFunc<global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::System.Collections.Generic.HashSet<int> extendedObjectSet;
      /// <summary>
      /// Forest of the contextualized paths, the same instance for all entries of one object.
      /// </summary>
      public global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest;
      [DebuggerNonUserCode]
      internal ForestInsightPropagator(Producer.WorkspaceContext ctx, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::System.Collections.Generic.HashSet<int> extendedObjectSet, global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest)
      {
        this.ctx = ctx;
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.extendedObjectSet = extendedObjectSet;
        this.forest = forest;
      }
    }
    [Serializable]
    internal sealed partial class ObjectInsightRecorder : FSharpFunc<global::Vallavan.Graph.Insight, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      public global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen;
      public global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest;
      /// <summary>
      /// objSym and objNode identify the object the procedural node resolved to.
      /// </summary>
      public int objSym;
      public global::Vallavan.Index.Symbol.ObjectSymbolIndexNode objNode;
      /// <summary>
      /// Labels precomputed by CollectObjectInsightsAsync, identical for every insight of one
      /// procedural node.
      /// </summary>
      public string objKey;
      public string objName;
      public string objKind;
      public string modName;
      public string procName;
      [DebuggerNonUserCode]
      internal ObjectInsightRecorder(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights, global::System.Collections.Generic.HashSet<ValueTuple<string, string, string, string, string>> seen, global::Vallavan.Basis.Forest<int, global::Vallavan.Graph.GraphNode> forest, int objSym, global::Vallavan.Index.Symbol.ObjectSymbolIndexNode objNode, string objKey, string objName, string objKind, string modName, string procName)
      {
        this.graphIndex = graphIndex;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
        this.seen = seen;
        this.forest = forest;
        this.objSym = objSym;
        this.objNode = objNode;
        this.objKey = objKey;
        this.objName = objName;
        this.objKind = objKind;
        this.modName = modName;
        this.procName = procName;
      }
    }
    /// <summary>Write all streams: object records with insight counts, insight records with table labels.</summary>
    [Serializable]
    internal sealed class InsightStreamWriter : FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts;
      public global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights;
      [DebuggerNonUserCode]
      internal InsightStreamWriter(Producer.WorkspaceContext ctx, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::System.Collections.Generic.Dictionary<int, int> objectInsightCounts, global::System.Collections.Generic.List<global::System.Tuple<InsightsStream.InsightRecord, string[]>> allInsights)
      {
        this.ctx = ctx;
        this.symbols = symbols;
        this.objectInsightCounts = objectInsightCounts;
        this.allInsights = allInsights;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> Invoke(Unit unitVar)
      {
        // SeqModule.Map is lazy: ObjectRecordMapper runs as writeStream enumerates, building one
        // object record per count entry, so the dictionary must not change meanwhile.
        global::System.Collections.Generic.IEnumerable<global::System.Tuple<InsightsStream.InsightObjectRecord, string[]>> objectRecords = 
          global::Microsoft.FSharp.Collections.SeqModule.Map<global::System.Collections.Generic.KeyValuePair<int, int>, global::System.Tuple<InsightsStream.InsightObjectRecord, string[]>>(
            new InsightsStream.ObjectRecordMapper(ctx, symbols), 
            (System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<int, int>>)objectInsightCounts);
        // Writes the object stream under ctx.dumpRoot with objectKey as its only key column; the
        // returned pair is stored under the stream name.
        ValueTuple<int, string> objResult = 
          InsightsStream.writeStream<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightObjectRecord>(
            ctx.dumpRoot, "insights/objects", new string[] { "objectKey" }, objectRecords);
        // Written after the object stream. Its five key columns match the leading fields of
        // InsightRecord's ordering.
        ValueTuple<int, string> insightResult = 
          InsightsStream.writeStream<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightRecord>(
            ctx.dumpRoot, "insights/insights", new string[] { "objectKey", "proceduralName", "insightKind", "rimdTable", "rimdLabel" }, allInsights);
        // Uses ordinal keys. Add throws on a duplicate name, so the two stream names must stay
        // distinct.
        global::System.Collections.Generic.Dictionary<string, ValueTuple<int, string>> dict = 
          new global::System.Collections.Generic.Dictionary<string, ValueTuple<int, string>>(
            global::System.StringComparer.Ordinal);
        dict.Add("insights/objects", objResult);
        dict.Add("insights/insights", insightResult);
        global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult result = new global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult(dict);
        // Both writes run synchronously inside this Invoke; the finished result is then returned
        // through DumpResultReturn.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>(
          new InsightsStream.DumpResultReturn(result));
      }
    }
    [Serializable]
    internal sealed class ObjectRecordMapper : FSharpFunc<global::System.Collections.Generic.KeyValuePair<int, int>, global::System.Tuple<InsightsStream.InsightObjectRecord, string[]>>
    {
      public Producer.WorkspaceContext ctx;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      [DebuggerNonUserCode]
      internal ObjectRecordMapper(Producer.WorkspaceContext ctx, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
      {
        this.ctx = ctx;
        this.symbols = symbols;
      }
      /// <summary>
      /// Builds one object record from a symbol and its count, with the object key as the record's
      /// only key value.
      /// </summary>
      public override global::System.Tuple<InsightsStream.InsightObjectRecord, string[]> Invoke(global::System.Collections.Generic.KeyValuePair<int, int> kvp)
      {
        int objectSymbol = kvp.Key;
        global::Vallavan.Index.Symbol.ObjectSymbolIndexNode objNode = symbols.Object(objectSymbol);
        global::Vallavan.Index.ObjectDescriptor desc = objNode.Descriptor;
        // The key lookup is unwrapped twice without checks, so every counted symbol must have an
        // object key.
        string key = Producer.objectKey(ctx, objectSymbol).Item.Item;
        global::System.Guid moduleId = objNode.ModuleId;
        // The module Guid's string form passes through canonicalModuleGuid, then composeModuleKey,
        // and both unwraps are unchecked.
        string moduleKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(moduleId.ToString())).Item.Item;
        global::Microsoft.FSharp.Core.FSharpValueOption<string> name = desc.Name;
        // Same "?" fallbacks as CollectObjectInsightsAsync, so both streams label an object alike.
        string objName = name.IsValueSome ? name.Item : "?";
        string objKind = desc.Type.ToString();
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> module = symbols.TryGetModule(objNode.ModuleId);
        string modName = module != null ? module.Value.Name : "?";
        // kvp.Value is the count accumulated for this object during collection.
        InsightsStream.InsightObjectRecord record = 
          new InsightsStream.InsightObjectRecord(key, moduleKey, objKind, objName, modName, kvp.Value);
        // The key array holds only the object key, matching the single key column given for
        // "insights/objects".
        return 
          new global::System.Tuple<InsightsStream.InsightObjectRecord, string[]>(record, 
            new string[]
            {
              key
            });
      }
    }
    [Serializable]
    internal sealed class DumpResultReturn : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult value;
      [DebuggerNonUserCode]
      internal DumpResultReturn(global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult value)
      {
        this.value = value;
      }
      /// <summary>
      /// Completes the async at once, passing the stored result to the activation's success
      /// continuation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult> ctxt)
      {
        return
          Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Services.Dump.Canonical.Insights.InsightsStream.InsightsDumpResult>.Success(ctxt, 
            value);
      }
    }
  }
}
