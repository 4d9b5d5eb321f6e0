using System.ComponentModel;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  [Microsoft.FSharp.Core.RequireQualifiedAccess]
  public static class FindUserActionsMcpData
  {
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [Description("Request to find user actions for a symbol. User actions are inbound page actions that trigger the symbol's procedure.")]
    [System.Serializable]
    public sealed class Request : System.IEquatable<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request>, System.Collections.IStructuralEquatable, System.IComparable<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request>, System.IComparable, System.Collections.IStructuralComparable
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string path;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
      [System.Text.Json.Serialization.JsonPropertyName("prismPathUri")]
      [Description("Prism Path to the procedure or trigger member. Should point to a member (procedure or trigger); an object or data-type path is also accepted, but carries no procedural flow of its own, so the result comes back empty with a 'hint' naming the paths worth querying instead. Obtain from find_symbols.")]
      [Vallavan.Services.ModelContextProtocol.Data.McpData.PrismPathUri]
      public string Path => this.path;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel> level;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
      [System.Text.Json.Serialization.JsonPropertyName("level")]
      [Description("Optional: Detail level. 'metrics' returns only counts, 'full' returns counts and node IDs (use node_ids_to_prism_paths to convert). Default: full.")]
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel> Level => this.level;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(2)]
      [System.Text.Json.Serialization.JsonPropertyName("includePrismPaths")]
      [Description("Optional: include prismPathUri for each result item, avoiding a follow-up node_ids_to_prism_paths call. Adds extra graph work for the returned page; default false.")]
      public Microsoft.FSharp.Core.FSharpOption<bool> IncludePrismPaths => this.includePrismPaths;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(3)]
      [System.Text.Json.Serialization.JsonPropertyName("paging")]
      [Description("Optional: page the items. See mcp://tools/guide/result-size-and-paging.")]
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions> Paging => this.paging;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<bool> includePrismPaths;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions> paging;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request))]
      public Request(string path, Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel> level, Microsoft.FSharp.Core.FSharpOption<bool> includePrismPaths, Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions> paging)
      {
        this.path = path;
        this.level = level;
        this.includePrismPaths = includePrismPaths;
        this.paging = paging;
      }

      public override string ToString()
      {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request>("%+A")).Invoke(this);
      }

      public int CompareTo(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request obj)
      {
        if (object.ReferenceEquals(this, obj)) return 0;
        if (null == obj) return 1;
        int num;
        num = System.String.CompareOrdinal(this.path, obj.path);
        if (num != 0) return num;
        num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.level, obj.level);
        if (num != 0) return num;
        num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.includePrismPaths, obj.includePrismPaths);
        if (num != 0) return num;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.paging, obj.paging);
      }

      public int CompareTo(object obj)
      {
        return this.CompareTo((Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request)obj);
      }

      public int CompareTo(object obj, System.Collections.IComparer comp)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request other0 = (Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request)obj;

        if (object.ReferenceEquals(this, obj)) return 0;
        if (null == other0) return 1;
        int num;
        num = System.String.CompareOrdinal(this.path, other0.path);
        if (num != 0) return num;
        num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel>>(comp, this.level, other0.level);
        if (num != 0) return num;
        num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.includePrismPaths, other0.includePrismPaths);
        if (num != 0) return num;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions>>(comp, this.paging, other0.paging);
      }

      public int GetHashCode(System.Collections.IEqualityComparer comp)
      {
        if (object.ReferenceEquals(this, null)) return 0;
        int hashAccumulator = 0;
        hashAccumulator = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions>>(comp, this.paging) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        hashAccumulator = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.includePrismPaths) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        hashAccumulator = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel>>(comp, this.level) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        hashAccumulator = -1640531527 + ((this.path == null ? 0 : this.path.GetHashCode()) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        return hashAccumulator;
      }

      public sealed override int GetHashCode()
      {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request obj, System.Collections.IEqualityComparer comp)
      {
        if (object.ReferenceEquals(this, obj)) return true;
        if (null == obj) return false;
        return System.String.Equals(this.path, obj.path)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel>>(comp, this.level, obj.level)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, this.includePrismPaths, obj.includePrismPaths)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions>>(comp, this.paging, obj.paging);
      }

      public bool Equals(object obj, System.Collections.IEqualityComparer comp)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request obj0 = obj as Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request;
        if (null != obj0)
        {
          return this.Equals(obj0, comp);
        }
        else
        {
          return false;
        }
      }

      public bool Equals(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request obj)
      {
        if (object.ReferenceEquals(this, obj)) return true;
        if (null == obj) return false;
        return System.String.Equals(this.path, obj.path)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel>>(this.level, obj.level)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(this.includePrismPaths, obj.includePrismPaths)
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions>>(this.paging, obj.paging);
      }

      public sealed override bool Equals(object obj)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request obj0 = obj as Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.Request;
        if (null != obj0)
        {
          return this.Equals(obj0);
        }
        else
        {
          return false;
        }
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [Description("A user action whose outbound flow can reach the queried member.")]
    [System.Serializable]
    public sealed class ResultItem : System.IEquatable<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>, System.Collections.IStructuralEquatable, System.IComparable<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>, System.IComparable, System.Collections.IStructuralComparable
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int runtimeNode;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
      [System.Text.Json.Serialization.JsonPropertyName("runtimeNodeId")]
      [Description("Node ID of the user action's runtime dispatch node. Convert with node_ids_to_prism_paths, or set 'includePrismPaths'.")]
      public int RuntimeNode => this.runtimeNode;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<string> runtimePrismPathUri;

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      [System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
      [System.Text.Json.Serialization.JsonPropertyName("runtimePrismPathUri")]
      [Description("Prism Path URI for that node. Present only when 'includePrismPaths' was true — and can still be absent if the node's path cannot be resolved.")]
      public Microsoft.FSharp.Core.FSharpOption<string> RuntimePrismPathUri => this.runtimePrismPathUri;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem))]
      public ResultItem(int runtimeNode, Microsoft.FSharp.Core.FSharpOption<string> runtimePrismPathUri)
      {
        this.runtimeNode = runtimeNode;
        this.runtimePrismPathUri = runtimePrismPathUri;
      }

      public override string ToString()
      {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>("%+A")).Invoke(this);
      }

      public int CompareTo(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem obj)
      {
        if (object.ReferenceEquals(this, obj)) return 0;
        if (null == obj) return 1;
        int num;
        num = this.runtimeNode.CompareTo(obj.runtimeNode);
        if (num != 0) return num;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.runtimePrismPathUri, obj.runtimePrismPathUri);
      }

      public int CompareTo(object obj)
      {
        return this.CompareTo((Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem)obj);
      }

      public int CompareTo(object obj, System.Collections.IComparer comp)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem other0 = (Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem)obj;

        if (object.ReferenceEquals(this, obj)) return 0;
        if (null == other0) return 1;
        int num;
        num = System.Collections.Generic.Comparer<int>.Default.Compare(this.runtimeNode, other0.runtimeNode);
        if (num != 0) return num;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.runtimePrismPathUri, other0.runtimePrismPathUri);
      }

      public int GetHashCode(System.Collections.IEqualityComparer comp)
      {
        if (object.ReferenceEquals(this, null)) return 0;
        int hashAccumulator = 0;
        hashAccumulator = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.runtimePrismPathUri) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        hashAccumulator = -1640531527 + (this.runtimeNode + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
        return hashAccumulator;
      }

      public sealed override int GetHashCode()
      {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem obj, System.Collections.IEqualityComparer comp)
      {
        if (object.ReferenceEquals(this, obj)) return true;
        if (null == obj) return false;
        return this.runtimeNode == obj.runtimeNode
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.runtimePrismPathUri, obj.runtimePrismPathUri);
      }

      public bool Equals(object obj, System.Collections.IEqualityComparer comp)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem obj0 = obj as Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem;
        if (null != obj0)
        {
          return this.Equals(obj0, comp);
        }
        else
        {
          return false;
        }
      }

      public bool Equals(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem obj)
      {
        if (object.ReferenceEquals(this, obj)) return true;
        if (null == obj) return false;
        return this.runtimeNode == obj.runtimeNode
             && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(this.runtimePrismPathUri, obj.runtimePrismPathUri);
      }

      public sealed override bool Equals(object obj)
      {
        Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem obj0 = obj as Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem;
        if (null != obj0)
        {
          return this.Equals(obj0);
        }
        else
        {
          return false;
        }
      }
    }
    
    
    public static Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem> toItems(Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> resolved)
    {
      return Microsoft.FSharp.Collections.ListModule.Map<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>(ResultItemFromInsight.Instance, resolved);
    }
    
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem> itemPaths
    {
      get{return Telemetry.FindUserActionsHelpers.ResultItemPaths;}
    }

    [System.Serializable]
    internal sealed class ResultItemFromInsight : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal ResultItemFromInsight()
      {
      }
      
      public override Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem Invoke(Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight r)
      {
        return new Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem(Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.requireNode("runtime", r.RuntimeNodeValue), r.RuntimePrismUriValue);
      }

      internal static readonly ResultItemFromInsight Instance = new ResultItemFromInsight();
    }

    [System.Serializable]
    internal sealed class RuntimeNodeSelector : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal RuntimeNodeSelector()
      {
      }
      
      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem i)
      {
        return Microsoft.FSharp.Collections.FSharpList<int>.Cons(i.runtimeNode, Microsoft.FSharp.Collections.FSharpList<int>.Empty);
      }

      internal static readonly RuntimeNodeSelector Instance = new RuntimeNodeSelector();
    }

    [System.Serializable]
    internal sealed class ResultItemPathResolver : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<string>>, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal ResultItemPathResolver()
      {
      }
      
      public override Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem Invoke(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<string>> lookup, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem i)
      {
        return new Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem(i.runtimeNode, lookup.Invoke(i.runtimeNode));
      }

      internal static readonly ResultItemPathResolver Instance = new ResultItemPathResolver();
    }
  }
}
namespace Telemetry
{
  internal static class FindUserActionsHelpers
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem> ResultItemPaths;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int Counter;
    static FindUserActionsHelpers()
    {
      ResultItemPaths = new Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>(Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.RuntimeNodeSelector.Instance, Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItemPathResolver.Instance);
    }
    
    [System.Serializable]
    internal sealed class NewUserActionQuery : Microsoft.FSharp.Core.FSharpFunc<int, Vallavan.Graph.InsightQuery>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal NewUserActionQuery()
      {
      }
      
      public override Vallavan.Graph.InsightQuery Invoke(int target)
      {
        return Vallavan.Graph.InsightQuery.NewUserAction(target);
      }

      internal static readonly NewUserActionQuery Instance = new NewUserActionQuery();
    }

    [System.Serializable]
    internal sealed class ResolvedInsightsAsync : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Graph.ICodeGraphService, Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, System.Threading.CancellationToken, System.Threading.Tasks.Task<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal ResolvedInsightsAsync()
      {
      }

      public override System.Threading.Tasks.Task<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>> Invoke(Vallavan.Graph.ICodeGraphService a, Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> resolved, System.Threading.CancellationToken b)
      {
        return System.Threading.Tasks.Task.FromResult<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>(resolved);
      }

      internal static readonly ResolvedInsightsAsync Instance = new ResolvedInsightsAsync();
    }
    
    [System.Serializable]
    internal sealed class ToItemsConverter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerHidden]
      internal ToItemsConverter()
      {
      }
      
      public override Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.ResultItem> Invoke(Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> resolved)
      {
        return Vallavan.Services.ModelContextProtocol.Tools.FindUserActionsMcpData.toItems(resolved);
      }

      internal static readonly ToItemsConverter Instance = new ToItemsConverter();
    }
  }
}
