/*
 * Describes the request for the module dependency graph tool and runs it. Request carries two
 * optional settings, the RDF output format and the detail level. It resolves absent values to
 * Turtle and full detail, and gives value equality, hashing and ordering over those two settings.
 * GetModuleGraphAsync hands a request, with a tool built over the workspace symbol index, to a
 * cancellable resumable state machine and returns its task, which yields a result wrapping the RDF
 * output.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

#nullable enable

using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

/// Query tool that handles requests to retrieve the module dependency graph of the workspace as RDF.
public static class GetModuleGraphMcpData
{
    [Serializable]
    [Description("Request to retrieve the module dependency graph; the result is a set of RDF triples in Turtle or JSON-LD form.")]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Holds the format exactly as given; an absent option is only replaced by a default when
        /// ActualFormat is read. Equality, hashing and ordering all read these two fields.
        /// </summary>
        internal FSharpOption<McpData.RdfFormat> formatOption;
        internal FSharpOption<InsightMcpData.InsightLevel> levelOption;

        /// <summary>
        /// Stores both options unchanged, so Format and Level echo what the caller passed and no
        /// defaults are applied here.
        /// </summary>
        public Request(FSharpOption<McpData.RdfFormat> format, FSharpOption<InsightMcpData.InsightLevel> level)
        {
            formatOption = format;
            levelOption = level;
        }

        [Description("Optional: output format; default 'turtle'.")]
        [JsonPropertyOrder(0)]
        [JsonPropertyName("format")]
        public FSharpOption<McpData.RdfFormat> Format => formatOption;

        [Description(
            "Optional: Detail level. 'metrics' returns the counts alone "
            + "— a single 'tool:moduleGraph' subject carrying 'tool:moduleCount', 'tool:dependencyCount' "
            + "and 'tool:unresolvedModuleCount', in the same RDF format, at a size that does not grow with the workspace. "
            + "'full' returns every module and dependency edge. Default: full.")]
        [JsonPropertyOrder(1)]
        [JsonPropertyName("level")]
        public FSharpOption<InsightMcpData.InsightLevel> Level => levelOption;

        /// Format accepting final potential null.
        [JsonIgnore]
        public McpData.RdfFormat ActualFormat
        {
            get
            {
                var my = formatOption;
                // An absent option, which the F# library represents as null, falls back to Turtle,
                // the default named in Format's Description.
                return my != null ? my.Value : McpData.RdfFormat.Turtle;
            }
        }

        /// Detail level accepting final potential null.
        [JsonIgnore]
        public InsightMcpData.InsightLevel ActualLevel
        {
            get
            {
                var my = levelOption;
                // Falls back to Full when no level was given, matching the default named in
                // Level's Description.
                return my != null ? my.Value : InsightMcpData.InsightLevel.Full;
            }
        }

        public override string ToString()
        {
            // Shows raw and resolved values side by side, so a request with no format prints an
            // empty Format but Turtle as ActualFormat.
            return $"Request {{ Format = {this.Format}, Level = {this.Level}, ActualFormat = {this.ActualFormat}, ActualLevel = {this.ActualLevel} }}";
        }

        public int CompareTo(Request? obj)
        {
            // Any request sorts after null.
            if (obj == null)
            {
                return 1;
            }
            // Format decides first; level is compared only when the formats are equal.
            int result = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, formatOption, obj.formatOption);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, levelOption, obj.levelOption);
        }

        public int CompareTo(object? obj)
        {
            // A non-null argument that is not a Request makes this cast throw
            // InvalidCastException.
            return CompareTo((Request?)obj);
        }

        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (Request?)obj;
            if (other == null)
            {
                return 1;
            }
            // Same order as CompareTo(Request), but each option goes through the caller's
            // comparer.
            int result = LanguagePrimitives.GenericComparisonWithComparer(comp, formatOption, other.formatOption);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.GenericComparisonWithComparer(comp, levelOption, other.levelOption);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes level first, then format: each step adds the fixed constant to the field hash
            // plus shifted copies of the running hash. From 0, the first step yields the constant
            // plus the level hash, so swapping the two values changes the result.
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, levelOption) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, formatOption) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode()
        {
            // Hashes with the library's default equality comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Request? obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Both options must match under the given comparer; a null request is never equal.
            return LanguagePrimitives.GenericEqualityWithComparer(comp, formatOption, obj.formatOption)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, levelOption, obj.levelOption);
        }

        public bool Equals(object? obj, IEqualityComparer comp)
        {
            return obj is Request other && Equals(other, comp);
        }

        public bool Equals(Request? obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Compares both options with the library's structural equality, so requests built from
            // equal option values are equal.
            return LanguagePrimitives.GenericEqualityER(formatOption, obj.formatOption)
                && LanguagePrimitives.GenericEqualityER(levelOption, obj.levelOption);
        }

        public sealed override bool Equals(object? obj)
        {
            // Any object that is not a Request, including null, is unequal.
            return obj is Request other && Equals(other);
        }
    }

    /// <summary>
    /// Runs the module-graph computation for the index: the counts, then the graph or the metrics
    /// in the requested RDF format.
    /// </summary>
    public static System.Threading.Tasks.Task<McpData.Result<McpData.RdfOutput>> GetModuleGraphAsync(
        Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, Request request, System.Threading.CancellationToken ct)
    {
      // An already-cancelled token returns a cancelled task without building the tool or touching
      // the index.
      if (ct.IsCancellationRequested)
        return System.Threading.Tasks.Task.FromCanceled<McpData.Result<McpData.RdfOutput>>(ct);
      // Wraps a runner holding a new GetModuleGraphTool over the index and the request; the state
      // machine runs this code.
      var code = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, McpData.Result<McpData.RdfOutput>>(
        new global::Telemetry.ResumableTaskHelpers.ResumableGenerator(new global::Telemetry.ResumableTaskHelpers.ModuleGraphRunner(new GetModuleGraphTool(symbols), request)).Invoke);
      var machine = default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>>);
      // The token and method builder must be in place before Start, which begins running the
      // machine at once on the calling thread.
      machine.Data.CancellationToken = ct;
      machine.ResumptionDynamicInfo = new global::Telemetry.ResumableTaskHelpers.ResumableStateMachineInfo(new(code.Invoke));
      machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>.Create();
      machine.Data.MethodBuilder.Start(ref machine);
      // The builder's task completes with the result when the machine finishes, or ends cancelled
      // or faulted if the machine does.
      return machine.Data.MethodBuilder.Task;
    }
}
