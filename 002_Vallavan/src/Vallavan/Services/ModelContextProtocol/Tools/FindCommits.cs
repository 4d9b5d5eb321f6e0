/*
 * Defines the request and result shapes for finding COMMIT call sites, plus the small function
 * objects that connect them to shared insight code. A Request holds a starting path and optional
 * level, path-inclusion and paging settings. toItems turns resolved insights into ResultItem
 * values by running each one through ofResolvedInsight. itemPaths exposes a pair of functions kept
 * in FindCommitsStatics: one lists an item's node ID, and the other rebuilds an item from a
 * node-to-path lookup. The remaining singletons turn a node ID into a commit query, return
 * resolved insights unchanged, and wrap toItems as a function value.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using System;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using static Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData;
using PageOptions = Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions;
using PrismPathUriAttribute = Vallavan.Services.ModelContextProtocol.Data.McpData.PrismPathUriAttribute;

namespace Vallavan.Services.ModelContextProtocol.Tools
{

  [RequireQualifiedAccess]
  public static partial class FindCommitsMcpData
  {
    /// <summary>
    /// Maps every resolved insight through the shared ResolvedInsightMapper, so the output keeps
    /// the input's length and order. An empty list gives an empty list.
    /// </summary>
    public static FSharpList<ResultItem> toItems(FSharpList<ResolvedInsight> resolved) =>
      ListModule.Map<ResolvedInsight, ResultItem>(ResolvedInsightMapper.Instance, resolved);

    /// <summary>
    /// Returns the same instance on every read. It is built once in FindCommitsStatics' static
    /// constructor, which the first read triggers.
    /// </summary>
    public static ItemPaths<ResultItem> itemPaths => global::Telemetry.FindCommitsStatics.Paths;

    /// <summary>
    /// Request to find commit sites for a symbol, i.e. procedures and triggers in the outbound flow graph that call COMMIT directly.
    /// </summary>
    [Serializable]
    [DescriptionAttribute("Request to find commit sites for a symbol, i.e. procedures and triggers in the outbound flow graph that call COMMIT directly.")]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Stored as given. The constructor neither validates nor trims it, so it can be null; the
      /// comparison, equality and hash members handle a null path.
      /// </summary>
      internal string PathValue;

      /// <summary>
      /// None when the caller omits the level. This type stores it as is and fills in no default.
      /// </summary>
      internal FSharpOption<InsightLevel> LevelValue;

      internal FSharpOption<bool> IncludePrismPathsValue;

      internal FSharpOption<PageOptions> PagingValue;

      /// <summary>
      /// The JsonPropertyOrder values 0 to 3 make the JSON properties appear in the same order as
      /// the constructor parameters.
      /// </summary>
      [DescriptionAttribute("Prism Path to the procedure or trigger node where the search should start. Should point to a member (procedure or trigger); an object or data-type path is also accepted, but carries no procedural flow of its own, so the result comes back empty with a 'hint' naming the paths worth querying instead. Obtain from find_symbols.")]
      [JsonPropertyName("prismPathUri")]
      [JsonPropertyOrder(0)]
      [PrismPathUri]
      public string Path => PathValue;

      [DescriptionAttribute("Optional: Detail level. 'metrics' returns only counts, 'full' returns counts and node IDs (use node_ids_to_prism_paths to convert). Default: full.")]
      [JsonPropertyName("level")]
      [JsonPropertyOrder(1)]
      public FSharpOption<InsightLevel> Level => LevelValue;

      [DescriptionAttribute("Optional: include prismPathUri for each result item, avoiding a follow-up node_ids_to_prism_paths call. Adds extra graph work for the returned page; default false.")]
      [JsonPropertyName("includePrismPaths")]
      [JsonPropertyOrder(2)]
      public FSharpOption<bool> IncludePrismPaths => IncludePrismPathsValue;

      [DescriptionAttribute("Optional: page the items. See mcp://tools/guide/result-size-and-paging.")]
      [JsonPropertyName("paging")]
      [JsonPropertyOrder(3)]
      public FSharpOption<PageOptions> Paging => PagingValue;

      /// <summary>
      /// Keeps all public and non-public fields and properties of Request from being trimmed away,
      /// so reflection-based use such as JSON serialization still finds them.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
      public Request(string path, FSharpOption<InsightLevel> level,
        FSharpOption<bool> includePrismPaths, FSharpOption<PageOptions> paging)
      {
        // Assigns every argument unchanged. No defaults are applied and nothing is checked, so the
        // instance is immutable from here on.
        PathValue = path;
        LevelValue = level;
        IncludePrismPathsValue = includePrismPaths;
        PagingValue = paging;
      }

      /// <summary>
      /// Lists this object's members by name. The text is for reading, not for parsing.
      /// </summary>
      public override string ToString() => $"Request {{ Path = {this.Path}, Level = {this.Level}, IncludePrismPaths = {this.IncludePrismPaths}, Paging = {this.Paging} }}";

      /// <summary>
      /// Orders field by field and returns the first nonzero result: Path by ordinal character
      /// codes, then Level, IncludePrismPaths and Paging by F# generic comparison. Example: paths
      /// "a" and "b" decide at once with a negative result. With equal paths, Level None against
      /// Some falls to the second step, where None sorts first.
      /// </summary>
      public int CompareTo(Request obj) {
        if (this != null) {
          if (obj != null) {
            // CompareOrdinal can return any magnitude, not just -1 or 1, and that value is passed
            // straight back, so callers should test only its sign.
            int num = global::System.String.CompareOrdinal(PathValue, obj.PathValue);
            if (num < 0) {
              return num;
            } else {
              if (num > 0) {
                return num;
              } else {
                int num2;
                int num3;
                // Uses the F# default generic comparer, so the option fields and their contents
                // compare structurally.
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<InsightLevel>>(genericComparer, LevelValue, obj.LevelValue);
                if (num2 < 0) {
                  return num2;
                } else {
                  if (num2 > 0) {
                    return num2;
                  } else {
                    num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(genericComparer, IncludePrismPathsValue, obj.IncludePrismPathsValue);
                    if (num3 < 0) {
                      return num3;
                    } else {
                      if (num3 > 0) {
                        return num3;
                      } else {
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PageOptions>>(genericComparer, PagingValue, obj.PagingValue);
                      }
                    }
                  }
                }
              }
            }
          } else {
            // A non-null request sorts after a null one.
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
      /// Casts without a type test, so a non-Request argument throws InvalidCastException. A null
      /// argument casts fine and yields 1.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((Request)obj);

      /// <summary>
      /// Same ordering as CompareTo(Request), except that the option fields use the supplied
      /// comparer. Path still always compares ordinally, whatever comp is.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        // The cast runs before the null test, so a wrong type throws at this point.
        Request that = (Request)obj;
        if (this != null) {
          if (obj != null) {
            int num;
            num = global::System.String.CompareOrdinal(PathValue, that.PathValue);
            if (num < 0) {
              return num;
            } else {
              if (num > 0) {
                return num;
              } else {
                int num2;
                int num3;
                num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<InsightLevel>>(comp, LevelValue, that.LevelValue);
                if (num2 < 0) {
                  return num2;
                } else {
                  if (num2 > 0) {
                    return num2;
                  } else {
                    num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, IncludePrismPathsValue, that.IncludePrismPathsValue);
                    if (num3 < 0) {
                      return num3;
                    } else {
                      if (num3 > 0) {
                        return num3;
                      } else {
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PageOptions>>(comp, PagingValue, that.PagingValue);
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
      /// Folds the fields in reverse declaration order, Paging first and Path last. Each step adds
      /// the constant, the field's hash and (num &lt;&lt; 6) + (num &gt;&gt; 2) of the running
      /// value. Starting from 0, the first step gives -1640531527 plus Paging's hash. In C#'s
      /// default unchecked context the sums wrap rather than throw.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        Request x = this;
        if (x != null) {
          int num = 0;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<PageOptions>>(comp, PagingValue) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, IncludePrismPathsValue) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<InsightLevel>>(comp, LevelValue) + ((num << 6) + (num >> 2)));
          // A null Path adds 0. String hash codes are randomized per process in .NET, so this hash
          // should not be stored or compared across runs.
          num = -1640531527 + ((PathValue == null ? 0 : PathValue.GetHashCode()) + ((num << 6) + (num >> 2)));
          return num;
        } else {
          return 0;
        }
      }

      /// <summary>
      /// Goes through the structural overload with the F# generic equality comparer, so requests
      /// with equal fields produce equal hashes.
      /// </summary>
      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares Path with String.Equals (ordinal and case-sensitive), then each option field with
      /// comp, and stops at the first mismatch. A null argument gives false.
      /// </summary>
      public bool Equals(Request obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            if (global::System.String.Equals(PathValue, obj.PathValue)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<InsightLevel>>(comp, LevelValue, obj.LevelValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, IncludePrismPathsValue, obj.IncludePrismPathsValue)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<PageOptions>>(comp, PagingValue, obj.PagingValue);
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
          return obj is null;
        }
      }

      /// <summary>
      /// Gives false for null or any non-Request instead of throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => (obj is Request) && Equals((Request)obj, comp);

      /// <summary>
      /// Same field order as the comparer overload, but the option fields use F# ER equality rather
      /// than a supplied comparer.
      /// </summary>
      public bool Equals(Request obj) {
        if (this != null) {
          if (obj != null) {
            if (global::System.String.Equals(PathValue, obj.PathValue)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<InsightLevel>>(LevelValue, obj.LevelValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(IncludePrismPathsValue, obj.IncludePrismPathsValue)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<PageOptions>>(PagingValue, obj.PagingValue);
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
          return obj is null;
        }
      }

      /// <summary>
      /// Overriding Equals together with GetHashCode lets requests with identical fields act as the
      /// same key in dictionaries and sets.
      /// </summary>
      public sealed override bool Equals(object obj) => (obj is Request) && Equals((Request)obj);
    }

    /// <summary>
    /// A COMMIT call site.
    /// </summary>
    [Serializable]
    [DescriptionAttribute("A COMMIT call site.")]
    public sealed class ResultItem : IEquatable<ResultItem>, IStructuralEquatable, IComparable<ResultItem>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Graph node ID of the caller. NodeIdSelector reads it to request a path, and
      /// ResultItemPathUpdater reads it as the lookup key.
      /// </summary>
      internal int ProceduralNodeValue;

      /// <summary>
      /// Never changed after construction. A path is added by building a new ResultItem, not by
      /// writing this field.
      /// </summary>
      internal FSharpOption<string> ProceduralPrismPathUriValue;

      [DescriptionAttribute("Node ID of the procedure or trigger that calls COMMIT. Convert with node_ids_to_prism_paths, or set 'includePrismPaths'.")]
      [JsonPropertyName("proceduralNodeId")]
      [JsonPropertyOrder(0)]
      public int ProceduralNode => ProceduralNodeValue;

      [DescriptionAttribute("Prism Path URI for that node. Present only when 'includePrismPaths' was true — and can still be absent if the node's path cannot be resolved.")]
      [JsonPropertyName("proceduralPrismPathUri")]
      [JsonPropertyOrder(1)]
      public FSharpOption<string> ProceduralPrismPathUri => ProceduralPrismPathUriValue;

      [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ResultItem))]
      public ResultItem(int proceduralNode, FSharpOption<string> proceduralPrismPathUri)
      {
        ProceduralNodeValue = proceduralNode;
        ProceduralPrismPathUriValue = proceduralPrismPathUri;
      }

      public override string ToString() => $"ResultItem {{ ProceduralNode = {this.ProceduralNode}, ProceduralPrismPathUri = {this.ProceduralPrismPathUri} }}";

      /// <summary>
      /// Orders by node ID numerically first, then by the path option, where None sorts before any
      /// Some. Example: two items for node 7, one without a path and one with, sort next to each
      /// other with the pathless one first.
      /// </summary>
      public int CompareTo(ResultItem obj) {
        if (this != null) {
          if (obj != null) {
            int num = global::System.Collections.Generic.Comparer<int>.Default.Compare(ProceduralNodeValue, obj.ProceduralNodeValue);
            if (num < 0) {
              return num;
            } else {
              if (num > 0) {
                return num;
              } else {
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(genericComparer, ProceduralPrismPathUriValue, obj.ProceduralPrismPathUriValue);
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
      /// Casts without a type test, so a non-ResultItem argument throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((ResultItem)obj);

      /// <summary>
      /// The supplied comparer applies only to the path. Node IDs always compare with the default
      /// int comparer.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        ResultItem that = (ResultItem)obj;
        if (this != null) {
          if (obj != null) {
            int num = global::System.Collections.Generic.Comparer<int>.Default.Compare(ProceduralNodeValue, that.ProceduralNodeValue);
            if (num < 0) {
              return num;
            } else {
              if (num > 0) {
                return num;
              } else {
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, ProceduralPrismPathUriValue, that.ProceduralPrismPathUriValue);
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
      /// Mixes the path first and the node ID last, with the same step as Request. Example: a None
      /// path contributes 0, which leaves num at -1640531527. The node ID's hash, which is the int
      /// itself for the default comparer, is then added along with the shifted running value.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        ResultItem x = this;
        if (x != null) {
          int num = 0;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, ProceduralPrismPathUriValue) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (global::System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(ProceduralNodeValue) + ((num << 6) + (num >> 2)));
          return num;
        } else {
          return 0;
        }
      }

      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks the node IDs with == first and consults comp for the path only when the IDs match.
      /// </summary>
      public bool Equals(ResultItem obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            if (ProceduralNodeValue == obj.ProceduralNodeValue) {
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, ProceduralPrismPathUriValue, obj.ProceduralPrismPathUriValue);
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return obj is null;
        }
      }

      public bool Equals(object obj, IEqualityComparer comp) => (obj is ResultItem) && Equals((ResultItem)obj, comp);

      /// <summary>
      /// Same checks as the comparer overload, but the path uses F# ER equality.
      /// </summary>
      public bool Equals(ResultItem obj) {
        if (this != null) {
          if (obj != null) {
            if (ProceduralNodeValue == obj.ProceduralNodeValue) {
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(ProceduralPrismPathUriValue, obj.ProceduralPrismPathUriValue);
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return obj is null;
        }
      }

      /// <summary>
      /// Gives false for null or any non-ResultItem.
      /// </summary>
      public sealed override bool Equals(object obj) => (obj is ResultItem) && Equals((ResultItem)obj);
    }

    /// <summary>
    /// Stateless function object that lets toItems pass ofResolvedInsight to ListModule.Map. The
    /// shared Instance avoids an allocation on each call.
    /// </summary>
    [Serializable]
    internal sealed class ResolvedInsightMapper : FSharpFunc<ResolvedInsight, ResultItem>
    {
      internal ResolvedInsightMapper() { }

      public override ResultItem Invoke(ResolvedInsight r) => ofResolvedInsight(r);

      internal static readonly ResolvedInsightMapper Instance = new ResolvedInsightMapper();
    }

    /// <summary>
    /// Returns a one-element list with the item's node ID, so each item contributes exactly one ID
    /// to look up.
    /// </summary>
    [Serializable]
    internal sealed class NodeIdSelector : FSharpFunc<ResultItem, FSharpList<int>>
    {
      internal NodeIdSelector() { }

      public override FSharpList<int> Invoke(ResultItem i) => FSharpList<int>.Cons(i.ProceduralNodeValue, FSharpList<int>.Empty);

      internal static readonly NodeIdSelector Instance = new NodeIdSelector();
    }

    /// <summary>
    /// Two-argument function object that takes the lookup first and the item second. Deriving from
    /// OptimizedClosures.FSharpFunc lets F# callers apply both arguments in one call. It builds a
    /// new item with the same node ID and whatever the lookup returns, so a None result drops any
    /// path the old item had.
    /// </summary>
    [Serializable]
    internal sealed class ResultItemPathUpdater : OptimizedClosures.FSharpFunc<FSharpFunc<int, FSharpOption<string>>, ResultItem, ResultItem>
    {
      internal ResultItemPathUpdater() { }

      public override ResultItem Invoke(FSharpFunc<int, FSharpOption<string>> lookup, ResultItem i) =>
        new ResultItem(i.ProceduralNodeValue, lookup.Invoke(i.ProceduralNodeValue));

      internal static readonly ResultItemPathUpdater Instance = new ResultItemPathUpdater();
    }
  }
}

namespace Telemetry
{
  /// <summary>
  /// Holds the ItemPaths value behind FindCommitsMcpData.itemPaths, along with stateless function
  /// singletons.
  /// </summary>
  internal static class FindCommitsStatics
  {
    internal static readonly global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.ResultItem> Paths;

    /// <summary>
    /// The runtime runs this once, thread-safely, before the first use of Paths. NodeIdSelector and
    /// ResultItemPathUpdater initialize their own Instance fields the first time they are touched
    /// here.
    /// </summary>
    static FindCommitsStatics()
    {
      Paths = new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.ResultItem>(
        global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.NodeIdSelector.Instance,
        global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.ResultItemPathUpdater.Instance);
    }

    /// <summary>
    /// Wraps a node ID in the InsightQuery.NewCommit case. The ID is not checked, so any int
    /// becomes a query.
    /// </summary>
    [Serializable]
    internal sealed class NewCommitQueryFactory : FSharpFunc<int, InsightQuery>
    {
      internal NewCommitQueryFactory() { }

      public override InsightQuery Invoke(int source) => InsightQuery.NewCommit(source);

      internal static readonly NewCommitQueryFactory Instance = new NewCommitQueryFactory();
    }

    /// <summary>
    /// Ignores the service and the cancellation token and returns an already-completed task holding
    /// the same list. This step does no extra graph work and has no cancellation point.
    /// </summary>
    [Serializable]
    internal sealed class ResolvedInsightsPassthrough : OptimizedClosures.FSharpFunc<ICodeGraphService, FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, CancellationToken, Task<FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>>
    {
      internal ResolvedInsightsPassthrough() { }

      public override Task<FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>> Invoke(ICodeGraphService service, FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> resolved, CancellationToken cancellationToken) =>
        Task.FromResult(resolved);

      internal static readonly ResolvedInsightsPassthrough Instance = new ResolvedInsightsPassthrough();
    }

    /// <summary>
    /// Function-value form of toItems, so the conversion can be passed where an F# function is
    /// expected.
    /// </summary>
    [Serializable]
    internal sealed class ToItemsConverter : FSharpFunc<FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.ResultItem>>
    {
      internal ToItemsConverter() { }

      public override FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.ResultItem> Invoke(FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> resolved) =>
        global::Vallavan.Services.ModelContextProtocol.Tools.FindCommitsMcpData.toItems(resolved);

      internal static readonly ToItemsConverter Instance = new ToItemsConverter();
    }
  }
}
