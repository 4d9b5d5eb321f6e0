/*
 * Wraps MCP tool calls and resource reads with telemetry: apply registers one request filter for
 * each of the two kinds, and each filter hands the shared session, the next handler, the request
 * context and the token to an async runner. Results are described by Outcome, a closed set of
 * cases (success, tool error, cancellation, or an exception carrying a kind string) that
 * outcomeAndKind turns into an outcome/error-kind pair. That one pair feeds counter tags,
 * histogram tags and activity tags, so all three use the same words. Activities exist only while
 * the activity source has listeners; otherwise startActivity returns null and tagActivity does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Basis;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol {
  [RequireQualifiedAccess]
  public static partial class McpTelemetryFilters {

  /// <summary>
  /// Tag 0 is success, 1 a tool error, 2 cancellation and 3 an exception, and only tag 3 carries
  /// data, in the nested Exception subclass. The three cases without data are shared single
  /// instances. Equality, ordering and hashing all look at the tag first and at the kind string
  /// only when both sides are exceptions.
  /// </summary>
  [System.Serializable]
  [RequireQualifiedAccess]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  internal class Outcome : System.IEquatable<McpTelemetryFilters.Outcome>, System.Collections.IStructuralEquatable, System.IComparable<McpTelemetryFilters.Outcome>, System.IComparable, System.Collections.IStructuralComparable {
      /// <summary>
      /// Selects the case; the Is properties and Tag read it, and the Exception subclass always
      /// fixes it at 3.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Outcome _unique_Success = new Outcome(0);
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static Outcome Success { [DebuggerNonUserCode]
get { return Outcome._unique_Success; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsSuccess { [DebuggerNonUserCode]
get { return (this._tag == 0); } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Outcome _unique_ToolError = new Outcome(1);
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static Outcome ToolError { [DebuggerNonUserCode]
get { return Outcome._unique_ToolError; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsToolError { [DebuggerNonUserCode]
get { return (this._tag == 1); } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Outcome _unique_Cancelled = new Outcome(2);
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static Outcome Cancelled { [DebuggerNonUserCode]
get { return Outcome._unique_Cancelled; } }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsCancelled { [DebuggerNonUserCode]
get { return (this._tag == 2); } }
      /// <summary>
      /// The singletons pass 0, 1 and 2 and the Exception subclass passes 3.
      /// </summary>
      [DebuggerNonUserCode]
      internal Outcome(int _tag) {
        this._tag = _tag;
      }
      [DebuggerNonUserCode]
      internal static Outcome NewException(string _kind) {return new Outcome.Exception(_kind);}

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsException { [DebuggerNonUserCode]
get { return (this._tag == 3); } }

      [System.Serializable]
      [DebuggerTypeProxy(typeof(Outcome.ExceptionDebugProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class Exception : Outcome {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal readonly string _kind;
          [DebuggerNonUserCode]
          internal Exception(string _kind) : base(3) {
              this._kind = _kind;
          }
          [DebuggerNonUserCode]
          internal string kind { [DebuggerNonUserCode]
get { return this._kind; } }

      }

      /// <summary>
      /// Lets the debugger show the kind, because the backing field is hidden from it.
      /// </summary>
      internal class ExceptionDebugProxy {
          [DebuggerBrowsable(DebuggerBrowsableState.Never)]
          internal Outcome.Exception _obj;
          [DebuggerNonUserCode]
          public ExceptionDebugProxy(McpTelemetryFilters.Outcome.Exception obj) {
              _obj = obj;
          }
          [DebuggerNonUserCode]
          public string kind { [DebuggerNonUserCode]
get { return this._obj.kind; } }

      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int Tag { [DebuggerNonUserCode]
get { return (this._tag); } }
      [DebuggerNonUserCode]
      internal object __DebugDisplay() {
          // Uses F# structured "%A" formatting, so the debugger display includes the case and its
          // kind.
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<Outcome, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Outcome, string>, global::Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        // Only the tag number is printed, so an exception outcome shows as "Outcome { Tag = 3 }"
        // without its kind.
        return $"Outcome {{ Tag = {this.Tag} }}";
      }
      /// <summary>
      /// Orders by tag, so Success &lt; ToolError &lt; Cancelled &lt; Exception; Cancelled against
      /// ToolError gives 2 - 1 = 1. Two exceptions compare their kinds ordinally: "IOException"
      /// sorts before "TimeoutException" because 'I' &lt; 'T'. A null argument sorts first.
      /// </summary>
      public int CompareTo(McpTelemetryFilters.Outcome obj) {
          if (this != null) {
              if (obj != null) {
                  int tag = this._tag;
                  int tag2 = obj._tag;

                  if (tag == tag2) {
                      if (this._tag == 3) {
                          McpTelemetryFilters.Outcome.Exception exception = (McpTelemetryFilters.Outcome.Exception)this;
                          Outcome.Exception exception2 = (Outcome.Exception)obj;
                          return System.String.CompareOrdinal(exception._kind, exception2._kind);
                      }
                      return 0;
                  }
                  // Tags range from 0 to 3, so the difference lies between -3 and 3 and cannot
                  // overflow.
                  return tag - tag2;
              }
              return 1;
          }
          if (obj != null) {
              return -1;
          }
          return 0;
      }
      public int CompareTo(object obj) {
          Outcome tmp = (Outcome)obj;
          return this.CompareTo(tmp);
      }
      /// <summary>
      /// The comparer is not consulted; the result matches CompareTo(Outcome).
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
          Outcome tmp = (Outcome)obj;
          if (this != null)
          {
              if ((Outcome)obj != null)
              {
                  int tag = this._tag;
                  int tag2 = tmp._tag;

                  if (tag == tag2)
                  {
                      if (this._tag == 3)
                      {
                          McpTelemetryFilters.Outcome.Exception exception = (McpTelemetryFilters.Outcome.Exception)this;
                          Outcome.Exception compareTo = (Outcome.Exception)tmp;
                          return System.String.CompareOrdinal(exception._kind, compareTo._kind);
                      }
                      return 0;
                  }
                  return tag - tag2;
              }
              return 1;
          }
          if ((Outcome)obj != null)
          {
              return -1;
          }
          return 0;
      }
      /// <summary>
      /// Cases without data hash to their tag, 0, 1 or 2. For an exception, num starts at 3 and (3
      /// &lt;&lt; 6) + (3 &gt;&gt; 2) = 192, so the hash is -1640531527 + hash(kind) + 192, and a
      /// null kind adds 0. Outcomes that are equal share a tag and a kind, so they always hash
      /// alike.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
          if (this != null)
          {
              int num = 0;
              if (this._tag == 3)
              {
                  McpTelemetryFilters.Outcome.Exception exception = (McpTelemetryFilters.Outcome.Exception)this;
                  num = 3;
                  num = -1640531527 + ((!object.ReferenceEquals(exception._kind, null)) ? exception._kind.GetHashCode() : 0) + ((num << 6) + (num >> 2));
                  return num;
              }
              return this._tag;
          }
          return 0;
      }
      /// <summary>
      /// Goes through the F# generic equality comparer, which the per-case code never uses.
      /// </summary>
      public sealed override int GetHashCode() {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Same rule as Equals(Outcome): tags must match and exception kinds are compared with
      /// ordinal string equality.
      /// </summary>
      internal bool Equals(McpTelemetryFilters.Outcome obj, System.Collections.IEqualityComparer comp) {
          if (this != null) {
              if (obj != null) {
                  int tag = this._tag;
                  int tag2 = obj._tag;

                  if (tag == tag2) {
                      if (this._tag == 3) {
                          McpTelemetryFilters.Outcome.Exception exception = (McpTelemetryFilters.Outcome.Exception)this;
                          Outcome.Exception exception2 = (Outcome.Exception)obj;
                          return System.String.Equals(exception._kind, exception2._kind);
                      }
                      return true;
                  }
                  return false;
              }
              return false;
          }
          return (obj == null);
      }
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
          // A null argument or an object that is not an Outcome gives false.
          Outcome tmp = obj as Outcome;
          if (tmp != null) {
              Outcome tmp2 = (Outcome)tmp;
              return this.Equals(tmp2, comp);
          }
          return false;
      }
      public bool Equals(McpTelemetryFilters.Outcome obj) {
          if (this != null) {
              if (obj != null) {
                  int tag_l = this._tag;
                  int tag_r = obj._tag;

                  if (tag_l == tag_r) {
                      if (this._tag == 3) {
                          McpTelemetryFilters.Outcome.Exception exception_l = (McpTelemetryFilters.Outcome.Exception)this;
                          Outcome.Exception exception_r = (Outcome.Exception)obj;
                          // String == compares values, so two exception outcomes created
                          // separately with the same kind are equal.
                          return (exception_l._kind == exception_r._kind);
                      }
                      return true;
                  }
                  return false;
              }
              return false;
          }
          return (obj == null);
      }
      public sealed override bool Equals(object obj) {
          Outcome tmp = obj as Outcome;
          if (tmp != null) {
              return this.Equals(tmp);
          }
          return false;
      }
  }

    /// <summary>
    /// These properties forward to the instruments in McpMetrics; the tool pair and the resource
    /// pair are used the same way.
    /// </summary>
    internal static Counter<long> toolCalls => McpMetrics.ToolCallCounter;

    internal static Histogram<double> toolDuration => McpMetrics.ToolDurationHistogram;

    internal static Counter<long> resourceReads => McpMetrics.ResourceReadCounter;

    internal static Histogram<double> resourceDuration => McpMetrics.ResourceDurationHistogram;

    /// <summary>
    /// Gives ("success", "") for Success, ("error", "tool_error") for a tool error and ("error",
    /// "cancelled") for cancellation. Any other tag is cast to Exception, so
    /// NewException("TimeoutException") gives ("error", "TimeoutException").
    /// </summary>
    internal static (string, string) outcomeAndKind(Outcome outcome) {
      switch (outcome.Tag) {
        case 0: {
          break;
        }
        case 1: {
          return ("error", "tool_error");
        }
        case 2: {
          return ("error", "cancelled");
        }
        default: {
          var _kind = ((McpTelemetryFilters.Outcome.Exception)outcome)._kind;
          return ("error", _kind);
        }
      };
      return ("success", "");
    }

    /// <summary>
    /// Gives Cancelled only when the exception is an OperationCanceledException, or a subtype such
    /// as TaskCanceledException, and the token really was signalled. A cancellation exception under
    /// an unsignalled token is recorded by its type name instead, for example
    /// "TaskCanceledException". Type.Name has no namespace.
    /// </summary>
    internal static Outcome classifyException(Exception ex, CancellationToken ct) {
      if (ex is OperationCanceledException && ct.IsCancellationRequested) {
        return Outcome.Cancelled;
      };
      return Outcome.NewException(ex.GetType().Name);
    }

    /// <summary>
    /// Adds 1 with three tags. error_kind is the empty string on success, so every point carries
    /// the same three keys.
    /// </summary>
    internal static void recordCounter(Counter<long> counter, string nameTag, string name, Outcome outcome) {
      var kinds = McpTelemetryFilters.outcomeAndKind(outcome);
      string outcomeName = kinds.Item1;
      string errorKind = kinds.Item2;
      var tags = new KeyValuePair<string, object>[]{(new KeyValuePair<string, object>(nameTag, name)), (new KeyValuePair<string, object>("outcome", outcomeName)), (new KeyValuePair<string, object>("error_kind", errorKind))};
      var span = new ReadOnlySpan<KeyValuePair<string, object>>(tags);
      counter.Add(1L, span);
    }

    /// <summary>
    /// Tags only the name and the outcome, so durations are split into success and error but not by
    /// error kind. elapsedMs is recorded as given.
    /// </summary>
    internal static void recordHistogram(Histogram<double> hist, string nameTag, string name, Outcome outcome, double elapsedMs) {
      var outcomeName = McpTelemetryFilters.outcomeAndKind(outcome).Item1;
      var tags = new KeyValuePair<string, object>[]{(new KeyValuePair<string, object>(nameTag, name)), (new KeyValuePair<string, object>("outcome", outcomeName))};
      var span = new ReadOnlySpan<KeyValuePair<string, object>>(tags);
      hist.Record(elapsedMs, span);
    }

    /// <summary>
    /// The activity is named "mcp." + kind + "." + name, so the kind "tool" and the name "search"
    /// give "mcp.tool.search". StartActivity can still return null when the listeners do not sample
    /// it, so callers must handle null in both cases.
    /// </summary>
    internal static Activity startActivity(string kind, string name) {
      if (PrismActivitySources.activitySource.HasListeners()) {
        return PrismActivitySources.activitySource.StartActivity("mcp." + kind + "." + name);
      };
      return null;
    }

    /// <summary>
    /// Safe to call with the null that startActivity may return. mcp.outcome is set whenever an
    /// activity exists.
    /// </summary>
    internal static void tagActivity(Activity a, Outcome outcome) {
      if (a != null) {
        Activity activity = a;
        var kinds = outcomeAndKind(outcome);
        string outcomeName = kinds.Item1;
        string errorKind = kinds.Item2;
        activity.SetTag("mcp.outcome", outcomeName);
        bool flag;
        // On success errorKind is "", which sets flag and skips the error tag. For "cancelled" or
        // an exception kind, flag stays false and mcp.error_kind is added.
        if (errorKind != null) {
          flag = (errorKind.Length == 0);
        } else {
          flag = false;
        };
        if (!flag) {
          activity.SetTag("mcp.error_kind", errorKind);
          return;
        };
        return;
      };
      return;
    }

    internal static string resourceTemplateOf(RequestContext<ReadResourceRequestParams> ctx) {
      var primitive = ctx.MatchedPrimitive;
      if (primitive is McpServerResource) {
        var resource = (McpServerResource)primitive;
        if (resource.IsTemplated) {
          var template = resource.ProtocolResourceTemplate;
          if (template == null) {
            return "(unknown)";
          }
          else {
            return template.UriTemplate;
          };
        }
        else {
          var protocolResource = resource.ProtocolResource;
          if (protocolResource == null) {
            return "(unknown)";
          }
          else {
            return protocolResource.Uri;
          };
        };
    }
      else {
        return "(unknown)";
      };
    }

    /// <summary>
    /// Builds a filter that takes the next handler and returns a handler around it. Each call
    /// passes the captured session, next, the context and the token, plus null, to
    /// RunCallToolAsync, and wraps the task it returns in a ValueTask. Every tool call through this
    /// filter shares the one session.
    /// </summary>
    internal static McpRequestFilter<CallToolRequestParams, CallToolResult> callToolFilter(McpTelemetrySession session) {
      return new McpRequestFilter<CallToolRequestParams, CallToolResult>(((Func<McpRequestHandler<CallToolRequestParams, CallToolResult>, McpRequestHandler<CallToolRequestParams, CallToolResult>>)((McpRequestHandler<CallToolRequestParams, CallToolResult> next) => (new McpRequestHandler<CallToolRequestParams, CallToolResult>(((Func<RequestContext<CallToolRequestParams>, CancellationToken, ValueTask<CallToolResult>>)((RequestContext<CallToolRequestParams> ctx, CancellationToken ct) => new ValueTask<CallToolResult>(McpTelemetryFilters.RunCallToolAsync(session, next, ctx, ct, null)))))))));
    }

    /// <summary>
    /// The same wrapping as callToolFilter, for resource reads, through RunReadResourceAsync.
    /// </summary>
    internal static McpRequestFilter<ReadResourceRequestParams, ReadResourceResult> readResourceFilter(McpTelemetrySession session) {
      return new McpRequestFilter<ReadResourceRequestParams, ReadResourceResult>(((Func<McpRequestHandler<ReadResourceRequestParams, ReadResourceResult>, McpRequestHandler<ReadResourceRequestParams, ReadResourceResult>>)((McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next) => (new McpRequestHandler<ReadResourceRequestParams, ReadResourceResult>(((Func<RequestContext<ReadResourceRequestParams>, CancellationToken, ValueTask<ReadResourceResult>>)((RequestContext<ReadResourceRequestParams> ctx, CancellationToken ct) => new ValueTask<ReadResourceResult>(McpTelemetryFilters.RunReadResourceAsync(session, next, ctx, ct, null)))))))));
    }

    /// <summary>
    /// Registers the call-tool filter and then the read-resource filter inside one
    /// WithRequestFilters callback, both built over the same session. It returns the builder that
    /// WithRequestFilters returns, so setup calls can be chained.
    /// </summary>
    public static IMcpServerBuilder apply(McpTelemetrySession session, IMcpServerBuilder b) {
      return b.WithRequestFilters(((Action<IMcpRequestFilterBuilder>)((IMcpRequestFilterBuilder f) => { McpRequestFilterBuilderExtensions.AddReadResourceFilter(McpRequestFilterBuilderExtensions.AddCallToolFilter(f, McpTelemetryFilters.callToolFilter(session)), McpTelemetryFilters.readResourceFilter(session)); })));
    }
  }
}
