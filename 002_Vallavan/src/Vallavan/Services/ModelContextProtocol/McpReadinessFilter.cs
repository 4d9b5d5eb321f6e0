/*
 * Gates MCP tool calls on the readiness of the workspace symbol index and the procedural code
 * graph. apply registers a CallTool request filter. For each call, ReadinessGateHandler reads both
 * providers' availability, passes it to decide, and then either forwards to the next handler or
 * returns a failure result from buildWorkspaceLoadingResult or buildCodeGraphErrorResult. Both
 * builders ask blockingStatus for the status to report, the retry-after seconds and the status
 * resource to poll. ReadinessDecision is the three-case union that carries decide's verdict and,
 * when a call is blocked, the availability value that blocked it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Vallavan.Services.ModelContextProtocol
{
  [Microsoft.FSharp.Core.RequireQualifiedAccess]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class McpReadinessFilter
  {
    /// <summary>
    /// Seconds added to the retryAfter hint of a workspace-loading block when the tool
    /// also needs the code graph, which is built right behind the index.
    /// </summary>
    [Microsoft.FSharp.Core.LiteralAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal const int GraphBuildBudgetSeconds = 20;
    /// <summary>
    /// Snapshot of the effective allow-list: the tools that may run while the workspace is not available.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static FSharpSet<string> WorkspaceAllowList
    {
      // The set is fetched from ReadinessConfig on every get, and decide calls this getter once
      // for each call made while the workspace is not available.
      get
      {
        // FSharpSet<string> tests membership with ordinal string comparison, so a tool name must
        // match an entry exactly, including case.
        return global::Telemetry.ReadinessConfig.WorkspaceAllowListSet;
      }
    }
    /// <summary>
    /// List form of the same allow-list from ReadinessConfig; decide uses the set form above for
    /// its membership test.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static FSharpList<string> WorkspaceAllowListItems
    {
      get
      {
        return global::Telemetry.ReadinessConfig.WorkspaceAllowListItems;
      }
    }
    /// <summary>
    /// Returns a tuple of the status to report, the retry-after seconds and the status resource URI
    /// to poll for a blocked call. A failed workspace reports its own status with 0 seconds. A
    /// loading workspace reports its own status with seconds from its progress, plus
    /// GraphBuildBudgetSeconds when toolNeedsGraph. An available workspace reports the code graph's
    /// status, with seconds only while the graph is loading. The code-graph argument is read only
    /// on the available-workspace branch.
    /// </summary>
    internal static Tuple<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus, int, string> blockingStatus(WorkspaceAvailability workspaceAvailability, CodeGraphAvailability codeGraphAvailability, bool toolNeedsGraph)
    {
      {
        // Failed is checked first: a failed workspace has no progress to turn into a wait, so it
        // gets 0 seconds and the symbols status URI.
        if (!(workspaceAvailability is WorkspaceAvailability.Failed))
        {
          // With the index available, a block can only come from the code graph, so the status and
          // the poll URI switch to the code graph's.
          if (workspaceAvailability is WorkspaceAvailability._Available)
          {
            int retryAfter;
            // Only a loading graph carries a progress percentage; every other graph state yields 0
            // seconds on this branch.
            if (codeGraphAvailability is CodeGraphAvailability.Loading loading)
            {
              var item = loading._progressPercent;
              // loadingRetryAfterSeconds turns the reported progress into a wait in seconds; the
              // workspace branch below uses the same helper.
              retryAfter = Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.loadingRetryAfterSeconds(item);
            }
            else
            {
              retryAfter = 0;
            }
            return new Tuple<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus, int, string>(Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatusModule.ofCodeGraph(codeGraphAvailability), retryAfter, "mcp://workspace/codegraph/status");
          }
          else
          {
            // Any workspace value that is neither Failed nor _Available is cast to Loading here so
            // its progress can be read.
            var item = ((WorkspaceAvailability.Loading) workspaceAvailability)._progressPercent;
            var retryAfter = Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.loadingRetryAfterSeconds(item);
            // Worked example: if the progress maps to 5 seconds and the tool needs the graph, the
            // hint is 5 + 20 = 25 seconds; a tool that needs only the index gets 5.
            return new Tuple<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus, int, string>(Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatusModule.ofWorkspace(workspaceAvailability), toolNeedsGraph ? retryAfter + McpReadinessFilter.GraphBuildBudgetSeconds : retryAfter, "mcp://workspace/symbols/status");
          }
        }
        else
        {
          // The zero hint means no timed wait; the Failed branch of buildWorkspaceLoadingResult
          // does not read this item.
          var retryAfter = 0;
          return new Tuple<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus, int, string>(Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatusModule.ofWorkspace(workspaceAvailability), retryAfter, "mcp://workspace/symbols/status");
        }
      }
    }
    /// <summary>
    /// Decides whether [toolName] may execute, given the two availability trackers.
    /// Returns the most specific blocking reason, or [Allowed].
    /// </summary>
    /// <remarks>
    /// Availability is read once by the caller and passed in.
    /// Workspace loading takes precedence over code-graph loading: a code-graph tool needs the
    /// index, so while the index is loading it is the only thing worth reporting.
    /// </remarks>
    public static ReadinessDecision decide(string toolName, WorkspaceAvailability workspaceAvailability, CodeGraphAvailability codeGraphAvailability)
    {
      // flag is true when the tool may pass the workspace check: any tool when the workspace is
      // available, otherwise only tools on the allow-list.
      bool flag;
      if (workspaceAvailability is WorkspaceAvailability._Available)
      {
        flag = true;
      }
      else
      {
        // The allow-list is consulted only when the workspace is not available.
        var set = McpReadinessFilter.WorkspaceAllowList;
        var item1 = toolName;
        flag = set.Contains(item1);
      }
      if (flag)
      {
      }
      else
      {
        // The workspace availability itself goes into the decision, so buildWorkspaceLoadingResult
        // can tell a loading workspace from a failed one.
        return ReadinessDecision.NewBlockedByWorkspace(workspaceAvailability);
      }
      // An allow-listed tool that also requires the code graph still reaches the graph check
      // below, even while the workspace is not available.
      if (McpToolConstants.RequiresCodeGraph.Contains(toolName))
      {
      }
      else
      {
        // A tool outside RequiresCodeGraph is not affected by the code graph's state.
        return ReadinessDecision.Allowed;
      }
      // Tag 0 of CodeGraphAvailability lets a graph-dependent tool run. Any other tag blocks it,
      // and buildCodeGraphErrorResult turns that tag into an error.
      if (codeGraphAvailability.Tag == 0)
      {
        return ReadinessDecision.Allowed;
      }
      return ReadinessDecision.NewBlockedByCodeGraph(codeGraphAvailability);
    }
    /// <summary>
    /// Retryable error result for a tool blocked on code-graph readiness.
    /// A workspace that is not loaded goes through [buildWorkspaceLoadingResult] instead -
    /// this path only handles a workspace that IS loaded but whose code graph has not built.
    /// </summary>
    internal static CallToolResult buildCodeGraphErrorResult(string toolName, CodeGraphAvailability availability)
    {
      // Each branch below fills these three values: the retry policy, the error code and the
      // readable text, all passed to McpFailureEnvelope.buildDetailed.
      Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry item1;
      Vallavan.Services.ModelContextProtocol.Data.McpError item2;
      string text;
      // Switches on the union tag. The casts in the branches show that 1 is Loading and 3 is
      // Failed; the text for 2 reports the graph as not started.
      switch (availability.Tag)
      {
        case 1:
          {
            var item = ((CodeGraphAvailability.Loading) availability)._message;
            // Passing Available forces blockingStatus into its code-graph branch, which returns
            // the graph's status, a wait based on its progress and the codegraph status URI.
            var tuple = McpReadinessFilter.blockingStatus(WorkspaceAvailability.Available, availability, true);
            var readinessStatus = tuple.Item1;
            var retryAfter = tuple.Item2;
            var pollUri = tuple.Item3;
            // A transient retry carries the wait, so a client can come back after retryAfter
            // seconds instead of polling at once.
            item1 = Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry.Transient(retryAfter, pollUri);
            item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.GraphServiceLoading;
            // The trailing "| status: … | retryAfterSeconds: … | pollUri: …" part repeats the
            // retry data in the text. The status is serialized with default JsonSerializer
            // options, and trimming double quotes leaves a bare word when it serializes as a JSON
            // string.
            text = "Tool '" + toolName + "' requires the procedural code graph, which is still being built (" + item + "). " + "Poll the '" + "mcp://workspace/codegraph/status" + "' resource and " + "retry once status is 'active'. | status: " + System.Text.Json.JsonSerializer.Serialize<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus>(readinessStatus, (System.Text.Json.JsonSerializerOptions) null).Trim('\"') + " | retryAfterSeconds: " + retryAfter.ToString(System.Globalization.CultureInfo.InvariantCulture) + " | pollUri: " + pollUri;
            break;
          }

        case 2:
          {
            // Item2 is not read here: a graph that is not loading gets 0 seconds from
            // blockingStatus, and this case is reported as permanent rather than timed.
            var tuple = McpReadinessFilter.blockingStatus(WorkspaceAvailability.Available, availability, true);
            var readinessStatus = tuple.Item1;
            var pollUri = tuple.Item3;
            // Built with the Retry constructor instead of Retry.Transient; the text for this case
            // carries "permanent" and no retryAfterSeconds field.
            item1 = new Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry(true, null, FSharpOption<string>.Some(pollUri));
            item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.GraphServiceNotStarted;
            text = "Tool '" + toolName + "' requires the procedural code graph. " + "The CodeGraph has " + "not been started in this host, and no MCP call starts it: the Prism app builds it when a " + "workspace opens with 'Build code graph automatically' on, or when its user builds it. " + "Skip graph-dependent tools, or ask the user to build it." + " Read '" + "mcp://workspace/codegraph/status" + "' for the current state. | status: " + System.Text.Json.JsonSerializer.Serialize<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus>(readinessStatus, (System.Text.Json.JsonSerializerOptions) null).Trim('\"') + " | permanent | pollUri: " + pollUri;
            break;
          }

        case 3:
          {
            // The failure's error text is embedded in the message so the client sees why the build
            // failed.
            var item = ((CodeGraphAvailability.Failed) availability)._error;
            var tuple = McpReadinessFilter.blockingStatus(WorkspaceAvailability.Available, availability, true);
            var readinessStatus = tuple.Item1;
            var pollUri = tuple.Item3;
            item1 = new Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry(true, null, FSharpOption<string>.Some(pollUri));
            // Uses the same GraphServiceNotStarted code as the tag-2 case; only the text separates
            // a failed build from one that never started, and it points to reload_workspace.
            item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.GraphServiceNotStarted;
            text = "Tool '" + toolName + "' requires the procedural code graph, which failed to build: " + item + ". " + "Call '" + "reload_workspace" + "' to rebuild it, or read '" + "mcp://workspace/codegraph/status" + "' for the latest state. " + "Do not retry this call until the status " + "reads 'active'. | status: " + System.Text.Json.JsonSerializer.Serialize<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus>(readinessStatus, (System.Text.Json.JsonSerializerOptions) null).Trim('\"') + " | permanent | pollUri: " + pollUri;
            break;
          }

        // decide lets tag 0 through, so tag 0 does not arrive here from decide. Any tag above 3
        // lands here with a generic error that still names the codegraph status URI.
        default:
          {
            item1 = new Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry(true, null, FSharpOption<string>.Some("mcp://workspace/codegraph/status"));
            item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.UnknownError;
            text = "Tool '" + toolName + "' was gated unexpectedly.";
            break;
          }
      }
      // buildDetailed packs the retry policy, error code and text into the CallToolResult that the
      // client receives in place of the tool's own result.
      return McpFailureEnvelope.buildDetailed(item1, item2, text);
    }
    /// <summary>
    /// Builds the failure result for a tool blocked by workspace availability. The text names what
    /// the tool needs. When the tool also requires the code graph, it adds a hint to poll the
    /// code-graph status once symbols are active, because decide would block on the graph next.
    /// </summary>
    internal static CallToolResult buildWorkspaceLoadingResult(string toolName, WorkspaceAvailability availability)
    {
      // Computed again from RequiresCodeGraph, because the decision carries only the workspace
      // value and not whether the tool needs the graph.
      var needsGraph = McpToolConstants.RequiresCodeGraph.Contains(toolName);
      var needs = needsGraph ? "the workspace symbol index and the procedural code graph" : "the workspace symbol index";
      var extra = needsGraph ? " Once symbols are 'active', also poll '" + "mcp://workspace/codegraph/status" + "' before retrying — this tool additionally requires the procedural code graph." : "";
      Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry item1;
      Vallavan.Services.ModelContextProtocol.Data.McpError item2;
      string text;
      // A loading workspace is reported as a transient wait; a failed one is reported as permanent
      // and points to reload_workspace.
      if (availability is WorkspaceAvailability.Loading loading)
      {
        var item = loading._message;
        // The workspace branches of blockingStatus do not read the code-graph argument, so a blank
        // loading value is passed. needsGraph adds GraphBuildBudgetSeconds to the wait.
        var tuple = McpReadinessFilter.blockingStatus(availability, CodeGraphAvailability.NewLoading("", null), needsGraph);
        var readinessStatus = tuple.Item1;
        var retryAfter = tuple.Item2;
        var pollUri = tuple.Item3;
        item1 = Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry.Transient(retryAfter, pollUri);
        item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.WorkspaceReloading;
        // For a graph tool the text reads "… retry once status is 'active'. Once symbols are
        // 'active', also poll …" and ends with the status, seconds and URI fields.
        text = "Tool '" + toolName + "' requires " + needs + ". " + "The workspace symbol index is still loading (" + item + "). Poll the '" + "mcp://workspace/symbols/status" + "' resource and " + "retry once status is 'active'." + extra + " | status: " + System.Text.Json.JsonSerializer.Serialize<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus>(readinessStatus, (System.Text.Json.JsonSerializerOptions) null).Trim('\"') + " | retryAfterSeconds: " + retryAfter.ToString(System.Globalization.CultureInfo.InvariantCulture) + " | pollUri: " + pollUri;
      }
      else if (availability is WorkspaceAvailability.Failed)
      {
        // For a failed workspace, blockingStatus returns the workspace's status, 0 seconds and the
        // symbols status URI; only the status and the URI are used.
        var tuple = McpReadinessFilter.blockingStatus(availability, CodeGraphAvailability.NewLoading("", null), needsGraph);
        var readinessStatus = tuple.Item1;
        var pollUri = tuple.Item3;
        // Same constructor form as the permanent code-graph cases, so no seconds appear and the
        // text ends in "| permanent".
        item1 = new Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry(true, null, FSharpOption<string>.Some(pollUri));
        // WorkspaceReloading serves both the loading and the failed case; the retry policy and the
        // text tell them apart.
        item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.WorkspaceReloading;
        text = "Tool '" + toolName + "' requires " + needs + ". " + "The workspace symbol index failed to load. Call '" + "reload_workspace" + "' to retry, or read '" + "mcp://workspace/symbols/status" + "' for the latest state. | " + "status: " + System.Text.Json.JsonSerializer.Serialize<Vallavan.Services.ModelContextProtocol.Data.McpData.ReadinessStatus>(readinessStatus, (System.Text.Json.JsonSerializerOptions) null).Trim('\"') + " | permanent | pollUri: " + pollUri;
      }
      else
      {
        // decide never blocks on an available workspace, so this branch is reached only through
        // other callers or workspace states other than Loading and Failed.
        item1 = new Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.Retry(true, null, FSharpOption<string>.Some("mcp://workspace/symbols/status"));
        item2 = Vallavan.Services.ModelContextProtocol.Data.McpError.UnknownError;
        text = "Tool '" + toolName + "' was gated unexpectedly.";
      }
      return McpFailureEnvelope.buildDetailed(item1, item2, text);
    }
    /// <summary>
    /// Wraps a CallToolFilterFactory that holds both providers as an MCP request filter: given the
    /// next handler, the filter returns a gating handler placed in front of it.
    /// </summary>
    internal static McpRequestFilter<CallToolRequestParams, CallToolResult> callToolFilter(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider)
    {
      var filter = new McpRequestFilter<CallToolRequestParams, CallToolResult>(new McpReadinessFilter.CallToolFilterFactory(workspaceProvider, codeGraphProvider).Invoke);
      return filter;
    }
    /// <summary>
    /// Applies the readiness filter to the CallTool request pipeline.
    /// </summary>
    public static IMcpServerBuilder apply(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider, global::Microsoft.Extensions.DependencyInjection.IMcpServerBuilder b)
    {
      // WithRequestFilters receives the registrar's Invoke as its configure action, and that
      // action adds the CallTool filter. The providers are captured here, and the gate handler
      // reads their Availability on each call.
      return global::Microsoft.Extensions.DependencyInjection.McpServerBuilderExtensions.WithRequestFilters(b, new Action<IMcpRequestFilterBuilder>(new McpReadinessFilter.CallToolFilterRegistrar(workspaceProvider, codeGraphProvider).Invoke));
    }
    /// <summary>
    /// Verdict of decide as a three-case union: Allowed, BlockedByWorkspace carrying the workspace
    /// availability, and BlockedByCodeGraph carrying the code-graph availability. The tags are 0, 1
    /// and 2 in that order. Equality, hashing and ordering look at the tag first and then at the
    /// carried value.
    /// </summary>
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class ReadinessDecision : IEquatable<McpReadinessFilter.ReadinessDecision>, IStructuralEquatable, IComparable<McpReadinessFilter.ReadinessDecision>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Allowed carries no data, so one shared instance serves every Allowed result.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly static McpReadinessFilter.ReadinessDecision _unique_Allowed = new McpReadinessFilter.ReadinessDecision._Allowed();
      /// <summary>
      /// The internal constructor keeps subclassing within the declaring assembly.
      /// DynamicDependency keeps the union's fields, nested types and properties from being
      /// trimmed, so reflection over it still works.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReadinessDecision()
      {
      }
      /// <summary>
      /// Returns the shared instance, so two Allowed results are equal both by reference and by
      /// Equals.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      [System.Diagnostics.DebuggerNonUserCode]
      public static McpReadinessFilter.ReadinessDecision Allowed
      {
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return McpReadinessFilter.ReadinessDecision._unique_Allowed;
        }
      }
      /// <summary>
      /// Tests the runtime type against the case class; IsBlockedByWorkspace and
      /// IsBlockedByCodeGraph below work the same way.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      [System.Diagnostics.DebuggerNonUserCode]
      public bool IsAllowed
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is McpReadinessFilter.ReadinessDecision._Allowed;
        }
      }
      /// <summary>
      /// Each call creates a new case object, so two results carrying equal availability are equal
      /// by Equals but not by reference.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public static McpReadinessFilter.ReadinessDecision NewBlockedByWorkspace(WorkspaceAvailability item)
      {
        return new McpReadinessFilter.ReadinessDecision.BlockedByWorkspace(item);
      }
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      [System.Diagnostics.DebuggerNonUserCode]
      public bool IsBlockedByWorkspace
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace;
        }
      }
      /// <summary>
      /// Factory for tag 2, which decide uses when a graph-dependent tool meets a graph whose tag
      /// is not 0.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      [System.Diagnostics.DebuggerNonUserCode]
      public static McpReadinessFilter.ReadinessDecision NewBlockedByCodeGraph(CodeGraphAvailability item)
      {
        return new McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph(item);
      }
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      [System.Diagnostics.DebuggerNonUserCode]
      public bool IsBlockedByCodeGraph
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph;
        }
      }
      /// <summary>
      /// Derived from the runtime type rather than stored: BlockedByCodeGraph gives 2,
      /// BlockedByWorkspace gives 1, and Allowed gives 0.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      [System.Diagnostics.DebuggerNonUserCode]
      public int Tag
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          if (this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph)
          {
            return 2;
          }
          else
          {
            if (this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace)
            {
              return 1;
            }
            else
            {
              return 0;
            }
          }
        }
      }
      /// <summary>
      /// Debugger text from F#'s structured %A printer; ToString below uses the same printer
      /// without the width settings.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpReadinessFilter.ReadinessDecision, string>>(new PrintfFormat<FSharpFunc<McpReadinessFilter.ReadinessDecision, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<McpReadinessFilter.ReadinessDecision, string>>(new PrintfFormat<FSharpFunc<McpReadinessFilter.ReadinessDecision, string>, Unit, string, string, McpReadinessFilter.ReadinessDecision>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders by tag first, so Allowed &lt; BlockedByWorkspace &lt; BlockedByCodeGraph. Within
      /// one case, the carried values are compared with F#'s generic comparer. A null sorts before
      /// any instance, and two nulls compare equal.
      /// </summary>
      public int CompareTo(McpReadinessFilter.ReadinessDecision obj)
      {
        if (this != null)
        {
          if (!(obj is null))
          {
            var tag1 = this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            var tag2 = obj is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : obj is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            if (tag1 == tag2)
            {
              switch (this)
              {
                case McpReadinessFilter.ReadinessDecision.BlockedByWorkspace t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByWorkspace) obj;
                    var cmp = LanguagePrimitives.GenericComparer;
                    // Delegates to the availability type's own structural comparison with the
                    // generic comparer.
                    return t1.item.CompareTo(t2.item, cmp);
                  }

                case McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph) obj;
                    var cmp = LanguagePrimitives.GenericComparer;
                    return t1.item.CompareTo(t2.item, cmp);
                  }

                // Both sides are Allowed here, which carries no data, so they compare equal.
                default:
                  {
                    return 0;
                  }
              }
            }
            else
            {
              // Worked example: comparing BlockedByWorkspace (1) with BlockedByCodeGraph (2)
              // returns 1 - 2 = -1.
              return tag1 - tag2;
            }
          }
          else
          {
            return 1;
          }
        }
        else
        {
          if (!(obj is null))
          {
            return -1;
          }
          else
          {
            return 0;
          }
        }
      }
      /// <summary>
      /// Casts the argument, so an object that is not a ReadinessDecision throws
      /// InvalidCastException, while null passes through as null.
      /// </summary>
      public int CompareTo(object obj)
      {
        var obj1 = (McpReadinessFilter.ReadinessDecision) obj;
        return this.CompareTo(obj1);
      }
      /// <summary>
      /// Same ordering as the typed CompareTo, except that the carried values are compared with the
      /// supplied comparer instead of the generic one.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        var obj1 = (McpReadinessFilter.ReadinessDecision) obj;
        if (this != null)
        {
          if (!(obj1 is null))
          {
            var tag1 = this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            var tag2 = obj1 is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : obj1 is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            if (tag1 == tag2)
            {
              switch (this)
              {
                case McpReadinessFilter.ReadinessDecision.BlockedByWorkspace t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByWorkspace) obj1;
                    return t1.item.CompareTo(t2.item, comp);
                  }

                case McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph) obj1;
                    return t1.item.CompareTo(t2.item, comp);
                  }

                default:
                  {
                    return 0;
                  }
              }
            }
            else
            {
              return tag1 - tag2;
            }
          }
          else
          {
            return 1;
          }
        }
        else
        {
          if (!(obj1 is null))
          {
            return -1;
          }
          else
          {
            return 0;
          }
        }
      }
      /// <summary>
      /// Mixes a per-case constant into the carried value's hash. For BlockedByWorkspace, tmp = 1
      /// gives (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0, so the result is -1640531527 + (itemHash +
      /// 64). BlockedByCodeGraph adds 128 the same way. A null instance hashes to 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          var tmp = 0;
          switch (this)
          {
            case McpReadinessFilter.ReadinessDecision.BlockedByWorkspace t1:
              {
                tmp = 1;
                return -1640531527 + (t1.item.GetHashCode(comp) + ((tmp << 6) + (tmp >> 2)));
              }

            case McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph t1:
              {
                tmp = 2;
                return -1640531527 + (t1.item.GetHashCode(comp) + ((tmp << 6) + (tmp >> 2)));
              }

            // Allowed reaches this branch, because the two data-carrying cases are matched above,
            // and returns its tag, 0.
            default:
              {
                if (this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph)
                {
                  return 2;
                }
                else
                {
                  if (this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace)
                  {
                    return 1;
                  }
                  else
                  {
                    return 0;
                  }
                }
              }
          }
        }
        else
        {
          return 0;
        }
      }
      /// <summary>
      /// Hashes with F#'s generic equality comparer; the override is sealed, so every case class
      /// shares this hash.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Two decisions are equal only when they have the same tag and, for the blocked cases, equal
      /// availability under the supplied comparer. Two Allowed values are always equal, and null
      /// equals only null.
      /// </summary>
      public bool Equals(McpReadinessFilter.ReadinessDecision obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (!(obj is null))
          {
            var tag1 = this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            var tag2 = obj is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : obj is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            if (tag1 == tag2)
            {
              switch (this)
              {
                case McpReadinessFilter.ReadinessDecision.BlockedByWorkspace t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByWorkspace) obj;
                    return t1.item.Equals(t2.item, comp);
                  }

                case McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph) obj;
                    return t1.item.Equals(t2.item, comp);
                  }

                default:
                  {
                    return true;
                  }
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj is null;
        }
      }
      /// <summary>
      /// Returns false for any object that is not a ReadinessDecision, null included.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (obj is McpReadinessFilter.ReadinessDecision decision)
        {
          return this.Equals(decision, comp);
        }
        else
        {
          return false;
        }
      }
      /// <summary>
      /// Same rules as the comparer overload, but the carried values are compared with their own
      /// typed Equals.
      /// </summary>
      public bool Equals(McpReadinessFilter.ReadinessDecision obj)
      {
        if (this != null)
        {
          if (!(obj is null))
          {
            var tag1 = this is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : this is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            var tag2 = obj is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph ? 2 : obj is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace ? 1 : 0;
            if (tag1 == tag2)
            {
              switch (this)
              {
                case McpReadinessFilter.ReadinessDecision.BlockedByWorkspace t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByWorkspace) obj;
                    return t1.item.Equals(t2.item);
                  }

                case McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph t1:
                  {
                    var t2 = (McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph) obj;
                    return t1.item.Equals(t2.item);
                  }

                default:
                  {
                    return true;
                  }
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj is null;
        }
      }
      /// <summary>
      /// Routes through the typed Equals; the override is sealed, so case classes cannot change
      /// equality.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        if (obj is McpReadinessFilter.ReadinessDecision obj1)
        {
          return this.Equals(obj1);
        }
        else
        {
          return false;
        }
      }
      /// <summary>
      /// In this file, _Allowed is created only for _unique_Allowed; callers reach that instance
      /// through the Allowed property.
      /// </summary>
      [System.Serializable]
      [System.Runtime.CompilerServices.SpecialName]
      [System.Diagnostics.DebuggerTypeProxy(typeof (McpReadinessFilter.ReadinessDecision.AllowedDebugView))]
      [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _Allowed : ReadinessDecision
      {
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal _Allowed()
        {
        }
      }
      /// <summary>
      /// Case 1. decide returns it when the workspace is not available and the tool is not on the
      /// allow-list, and item holds the availability read for that call.
      /// </summary>
      [System.Serializable]
      [System.Runtime.CompilerServices.SpecialName]
      [System.Diagnostics.DebuggerTypeProxy(typeof (McpReadinessFilter.ReadinessDecision.BlockedByWorkspaceDebugView))]
      [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BlockedByWorkspace : ReadinessDecision
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly WorkspaceAvailability item;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal BlockedByWorkspace(WorkspaceAvailability item) : base()
        {
          
            this.item = item;
        }
        /// <summary>
        /// Public read access to the carried availability; ReadinessGateHandler reads the internal
        /// field directly.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public WorkspaceAvailability Item
        {
          [System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return this.item;
          }
        }
      }
      /// <summary>
      /// Case 2. It carries the code-graph availability whose nonzero tag blocked a graph-dependent
      /// tool.
      /// </summary>
      [System.Serializable]
      [System.Runtime.CompilerServices.SpecialName]
      [System.Diagnostics.DebuggerTypeProxy(typeof (McpReadinessFilter.ReadinessDecision.BlockedByCodeGraphDebugView))]
      [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BlockedByCodeGraph : ReadinessDecision
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly CodeGraphAvailability item;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal BlockedByCodeGraph(CodeGraphAvailability item) : base()
        {
          
            this.item = item;
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public CodeGraphAvailability Item
        {
          [System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return this.item;
          }
        }
      }
      /// <summary>
      /// Debugger proxy types named in the DebuggerTypeProxy attributes. The two blocked-case
      /// proxies expose the carried value as Item, and this one for Allowed has nothing to show.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName]
      internal class AllowedDebugView
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal McpReadinessFilter.ReadinessDecision._Allowed _obj;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        public AllowedDebugView(McpReadinessFilter.ReadinessDecision._Allowed obj)
        {
          
            this._obj = obj;
        }
      }
      [System.Runtime.CompilerServices.SpecialName]
      internal class BlockedByWorkspaceDebugView
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal McpReadinessFilter.ReadinessDecision.BlockedByWorkspace _obj;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        public BlockedByWorkspaceDebugView(McpReadinessFilter.ReadinessDecision.BlockedByWorkspace obj)
        {
          
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public WorkspaceAvailability Item
        {
          [System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return this._obj.item;
          }
        }
      }
      /// <summary>
      /// Shows the blocked code-graph decision's availability as Item in the debugger, read through
      /// the internal field.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName]
      internal class BlockedByCodeGraphDebugView
      {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph _obj;
        [System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (McpReadinessFilter.ReadinessDecision))]
        [System.Diagnostics.DebuggerNonUserCode]
        public BlockedByCodeGraphDebugView(McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph obj)
        {
          
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public CodeGraphAvailability Item
        {
          [System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return this._obj.item;
          }
        }
      }
    }
    /// <summary>
    /// Captures both providers, so the filter delegate can build one ReadinessGateHandler around
    /// whatever next handler the pipeline supplies.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    internal sealed class CallToolFilterFactory
    {
      public IMcpWorkspaceProvider workspaceProvider;
      public IMcpCodeGraphProvider codeGraphProvider;
      public CallToolFilterFactory(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider)
      {
        
          this.workspaceProvider = workspaceProvider;
          this.codeGraphProvider = codeGraphProvider;
      }
      /// <summary>
      /// Called with the next handler in the CallTool pipeline; the returned handler runs the
      /// readiness check before it forwards anything.
      /// </summary>
      internal McpRequestHandler<CallToolRequestParams, CallToolResult> Invoke(McpRequestHandler<CallToolRequestParams, CallToolResult> next)
      {
        var obj = new McpReadinessFilter.ReadinessGateHandler(workspaceProvider, codeGraphProvider, next);
        return new McpRequestHandler<CallToolRequestParams, CallToolResult>(obj.Invoke);
      }
    }
    /// <summary>
    /// Holds the providers and the next handler. On each call it reads both availabilities,
    /// decides, and either forwards the call or answers it directly.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    internal sealed class ReadinessGateHandler
    {
      public IMcpWorkspaceProvider workspaceProvider;
      public IMcpCodeGraphProvider codeGraphProvider;
      public McpRequestHandler<CallToolRequestParams, CallToolResult> next;
      public ReadinessGateHandler(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider, McpRequestHandler<CallToolRequestParams, CallToolResult> next)
      {
        
          this.workspaceProvider = workspaceProvider;
          this.codeGraphProvider = codeGraphProvider;
          this.next = next;
      }
      /// <summary>
      /// Each provider's Availability is read once per call. The blocked branches build their
      /// result from the value stored in the decision, not from a second read, so the verdict and
      /// the error text agree.
      /// </summary>
      internal ValueTask<CallToolResult> Invoke(RequestContext<CallToolRequestParams> ctx, CancellationToken ct)
      {
        var toolName = McpReadinessFilter.toolNameOf(ctx);
        var result = McpReadinessFilter.decide(toolName, workspaceProvider.Availability, codeGraphProvider.Availability);
        McpReadinessFilter.ReadinessDecision decision = result;
        // The remaining case, Allowed, goes to next with the same request context and cancellation
        // token.
        if (!(decision is McpReadinessFilter.ReadinessDecision.BlockedByWorkspace blockedByWorkspace))
        {
          if (!(decision is McpReadinessFilter.ReadinessDecision.BlockedByCodeGraph blockedByCodeGraph))
          {
            return next(ctx, ct);
          }
          else
          {
            var t2 = blockedByCodeGraph.item;
            // A blocked call completes synchronously: the error result is wrapped in a ValueTask
            // and next is not invoked.
            return new ValueTask<CallToolResult>(McpReadinessFilter.buildCodeGraphErrorResult(toolName, t2));
          }
        }
        else
        {
          var t2 = blockedByWorkspace.item;
          // The builder works out from the tool name, not from the decision, whether to mention
          // the code graph in its text.
          return new ValueTask<CallToolResult>(McpReadinessFilter.buildWorkspaceLoadingResult(toolName, t2));
        }
      }
    }
    /// <summary>
    /// Configure action given to WithRequestFilters; it builds the CallTool filter from the
    /// captured providers and adds it to the filter builder.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    internal sealed class CallToolFilterRegistrar
    {
      public IMcpWorkspaceProvider workspaceProvider;
      public IMcpCodeGraphProvider codeGraphProvider;
      public CallToolFilterRegistrar(IMcpWorkspaceProvider workspaceProvider, IMcpCodeGraphProvider codeGraphProvider)
      {
        
          this.workspaceProvider = workspaceProvider;
          this.codeGraphProvider = codeGraphProvider;
      }
      internal void Invoke(IMcpRequestFilterBuilder f)
      {
        // A new filter, and with it a new factory, is built from the same two providers each time
        // this action runs.
        var callToolFilter = McpReadinessFilter.callToolFilter(workspaceProvider, codeGraphProvider);
        var inst = global::Microsoft.Extensions.DependencyInjection.McpRequestFilterBuilderExtensions.AddCallToolFilter(f, callToolFilter);
      }
    }
  }
}
