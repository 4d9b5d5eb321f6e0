/*
 * Builds the asynchronous list-modules request as a chain of step objects that each write into, or
 * advance, a shared state machine. ListModulesComputation wraps ListModulesBody in a try-with
 * step, so a failure from the body becomes an UnknownError result while a cancellation is
 * rethrown. The body filters the workspace modules by publisher and name pattern, sorts them,
 * counts object nodes per module and returns one page of entries. ListModulesResumption drives the
 * machine: it runs the current resumption, completes the method builder with the stored Result, or
 * registers an awaiter and resumes later. Every step shares the Data.Result slot, which must be
 * set before a step reports completion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Module = Vallavan.Workspace.Module;
using ListModulesResult = Vallavan.Services.ModelContextProtocol.Tools.ListModulesMcpData.ListModulesResult;
using ModuleEntry = Vallavan.Services.ModelContextProtocol.Tools.ListModulesMcpData.ModuleEntry;
using Result = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ListModulesMcpData.ListModulesResult>;
using StateMachineData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ListModulesMcpData.ListModulesResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ListModulesMcpData.ListModulesResult>>>;

namespace Telemetry
{
    using Code = ResumableCode<StateMachineData, Result>;
    using StateMachine = ResumableStateMachine<StateMachineData>;

    internal static partial class ListModulesComputations
    {
        /// <summary>
        /// Wraps a factory of resumable code so that the code is built only when the step runs, not
        /// when the step is created.
        /// </summary>
        internal sealed class GeneratorStep
        {
            public FSharpFunc<Unit, Code> generator;

            public GeneratorStep(FSharpFunc<Unit, Code> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Calls the factory with unit and then runs the code it returns against the same
                // state machine; the returned bool means the code completed without suspending.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        internal sealed partial class ListModulesResumption : ResumptionDynamicInfo<StateMachineData>
        {
            public ResumptionFunc<StateMachineData> initialResumptionFunc;

            public ListModulesResumption(ResumptionFunc<StateMachineData> initialResumptionFunc) : base(initialResumptionFunc)
            {
                this.initialResumptionFunc = initialResumptionFunc;
            }

            /// <summary>
            /// Runs the current resumption, then either completes the builder with the stored
            /// result or, if the code suspended, hands the awaiter it left behind to the builder.
            /// </summary>
            public override void MoveNext(ref StateMachine sm)
            {
                Exception? error = null;
                try
                {
                    // Cleared first so that an awaiter left by an earlier suspension is not
                    // mistaken for a new one when this run suspends without storing one.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    {
                        // Registers MoveNext as the continuation, so the machine is resumed here
                        // once the awaited operation finishes.
                        sm.Data.MethodBuilder.AwaitOnCompleted<ICriticalNotifyCompletion, StateMachine>(ref awaiter, ref sm);
                    }
                }
                catch (Exception exc)
                {
                    error = exc;
                }

                // Any exception thrown while running or scheduling faults the task through the
                // builder instead of escaping to the caller of MoveNext.
                if (error != null)
                {
                    sm.Data.MethodBuilder.SetException(error);
                }
            }

            /// <summary>
            /// Forwards the boxed state machine to the builder, as the IAsyncStateMachine contract
            /// requires.
            /// </summary>
            public override void SetStateMachine(ref StateMachine sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        /// <summary>
        /// Same deferral as GeneratorStep; the list-modules body is only created as code once the
        /// try-with step runs it.
        /// </summary>
        internal sealed class BodyStep
        {
            public FSharpFunc<Unit, Code> generator;

            public BodyStep(FSharpFunc<Unit, Code> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        internal sealed class ExceptionHandler : FSharpFunc<Exception, Code>
        {
            internal ExceptionHandler()
            {
            }

            /// <summary>
            /// Non-cancellation exceptions become a completed UnknownError failure that carries the
            /// exception's detail, so the caller gets a result rather than a faulted task.
            /// </summary>
            public override Code Invoke(Exception ex)
            {
                if (!Ex.isCancel(ex))
                {
                    Result failure = McpErrorModule.failureWith<ListModulesResult>(McpErrorModule.detailOf(ex), McpError.UnknownError);
                    return new Code(new ReturnValueStep(failure).Invoke);
                }

                // Cancellation is rethrown with its original stack trace kept, so it still cancels
                // the whole operation instead of being reported as an error.
                ExceptionDispatchInfo.Capture(ex).Throw();
                return null;
            }

            internal static readonly ExceptionHandler Instance = new ExceptionHandler();
        }

        internal sealed class TryWithStep
        {
            public Code computation;
            public FSharpFunc<Exception, Code> catchHandler;

            public TryWithStep(Code computation, FSharpFunc<Exception, Code> catchHandler)
            {
                this.computation = computation;
                this.catchHandler = catchHandler;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Runs the computation under the handler; an exception raised by the body is
                // passed to catchHandler, whose returned code then produces the result.
                return ResumableCode.TryWithDynamic<StateMachineData, Result>(ref sm, computation, catchHandler);
            }
        }

        internal sealed class ListModulesComputation : FSharpFunc<Unit, Code>
        {
            public ListModulesTool Tool;
            public ListModulesMcpData.Request request;

            internal ListModulesComputation(ListModulesTool tool, ListModulesMcpData.Request request)
            {
                Tool = tool;
                this.request = request;
            }

            /// <summary>
            /// Builds the code fresh on each call, so the body and handler steps are never reused
            /// between runs.
            /// </summary>
            public override Code Invoke(Unit unitVar)
            {
                FSharpFunc<Unit, Code> body = new ListModulesBody(Tool, request);
                Code computation = new Code(new BodyStep(body).Invoke);
                FSharpFunc<Exception, Code> handler = ExceptionHandler.Instance;
                return new Code(new TryWithStep(computation, handler).Invoke);
            }
        }

        internal sealed partial class ListModulesBody : FSharpFunc<Unit, Code>
        {
            public ListModulesTool Tool;
            public ListModulesMcpData.Request request;

            internal ListModulesBody(ListModulesTool tool, ListModulesMcpData.Request request)
            {
                Tool = tool;
                this.request = request;
            }

            /// <summary>
            /// Filters by publisher and name pattern, sorts, counts each listed module's objects,
            /// then pages; an invalid pattern is the InvalidPattern failure.
            /// </summary>
            public override Code Invoke(Unit unitVar)
            {
                // Filtering stays lazy until ListModule.OfSeq, which materializes the filtered
                // modules once for both sorting and paging.
                var symbols = Tool.symbols;
                IEnumerable<Module> modules = symbols.AllModules;
                if (request.publisherFilter != null)
                    modules = SeqModule.Filter(new PublisherMatches(request.publisherFilter.Value), modules);
                if (request.nameRegex != null)
                {
                    // An invalid nameRegex returns the InvalidPattern failure at once, before any
                    // sorting or counting, and its details name the field, the pattern and the
                    // error.
                    var regex = TextSearchPattern.TryVerbatimRegex(request.nameRegex.Value, null);
                    if (regex.IsError)
                        return new Code(new ResultReturnStep(McpErrorModule.failureWithOpt<ListModulesResult>(
                            FSharpOption<string>.Some(McpPatternText.invalidPatternDetails("nameRegex", request.nameRegex.Value, regex.ErrorValue)),
                            McpError.InvalidPattern)).Invoke);
                    modules = SeqModule.Filter(new NameMatchesRegex(regex.ResultValue), modules);
                }
                // The sort is on the whole filtered list, before paging, so offsets refer to one
                // stable ordering across calls.
                var sorted = ListModule.SortBy(ModuleSortKey.Instance, ListModule.OfSeq(modules));
                // Seeded with only the listed modules, so object nodes that belong to filtered-out
                // modules are skipped, and a listed module without objects keeps zero. For
                // example, two nodes in a listed module and one in an excluded module give that
                // listed module 2 and add no entry for the other.
                var objectCounts = new Dictionary<Guid, int>();
                foreach (var m in sorted)
                    objectCounts[m.Id] = 0;
                foreach (var node in symbols.ObjectNodes)
                    if (objectCounts.TryGetValue(node.ModuleId, out var n))
                        objectCounts[node.ModuleId] = n + 1;
                // Resolves limit and offset from the request's paging options, passing
                // McpPagination.DefaultLimit as the limit to fall back on.
                var range = McpPagination.resolveWith(McpPagination.DefaultLimit, request.pagingOptions);
                var page = McpPagination.apply(range.Limit, range.Offset, sorted);
                // The total is sorted.Length, the count after filtering but before paging, while
                // only the page is mapped to entries.
                var result = Result.NewSuccess(new ListModulesResult(
                    McpPagination.result(sorted.Length, range.Limit, range.Offset),
                    ListModule.Map(new ModuleEntryMapper(Tool, objectCounts), page)));
                return new Code(new ReturnResultStep(result).Invoke);
            }
        }

        internal sealed class PublisherMatches : FSharpFunc<Module, bool>
        {
            public string publisher;

            internal PublisherMatches(string publisher)
            {
                this.publisher = publisher;
            }

            /// <summary>
            /// Exact publisher match that ignores case with ordinal rules; it does no pattern or
            /// substring matching.
            /// </summary>
            public override bool Invoke(Module m)
            {
                return string.Equals(m.Publisher, publisher, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Sets the failure result and reports completion, ending the run without going through the
        /// later steps.
        /// </summary>
        internal sealed class ResultReturnStep
        {
            public Result value;

            public ResultReturnStep(Result value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        internal sealed class NameMatchesRegex : FSharpFunc<Module, bool>
        {
            public Regex regex;

            internal NameMatchesRegex(Regex regex)
            {
                this.regex = regex;
            }

            public override bool Invoke(Module m)
            {
                // Regex.IsMatch succeeds on a match anywhere in the name, unless the pattern
                // itself is anchored.
                return regex.IsMatch(m.Name);
            }
        }

        internal sealed class ModuleSortKey : FSharpFunc<Module, Tuple<string, string, string, string>>
        {
            internal ModuleSortKey()
            {
            }

            /// <summary>
            /// Case-folded publisher and name order the list first, ignoring case; the original
            /// strings come last only to break ties, so "abc" and "ABC" still get a fixed order.
            /// </summary>
            public override Tuple<string, string, string, string> Invoke(Module m)
            {
                return new Tuple<string, string, string, string>(m.Publisher.ToUpperInvariant(), m.Name.ToUpperInvariant(), m.Publisher, m.Name);
            }

            internal static readonly ModuleSortKey Instance = new ModuleSortKey();
        }

        internal sealed partial class ModuleEntryMapper : FSharpFunc<Module, ModuleEntry>
        {
            public ListModulesTool Tool;
            public Dictionary<Guid, int> objectCounts;

            internal ModuleEntryMapper(ListModulesTool tool, Dictionary<Guid, int> objectCounts)
            {
                Tool = tool;
                this.objectCounts = objectCounts;
            }

            /// <summary>
            /// Builds one page entry, reading the object count that ListModulesBody stored; the
            /// lookup cannot miss because every paged module came from the seeded sorted list.
            /// </summary>
            public override ModuleEntry Invoke(Module m)
            {
                var symbols = Tool.symbols;
                var source = symbols.TryGetModuleSource(m.Id);
                // Reports the dependency target count from the helper alongside a separate count
                // of the dependencies whose Magic is null; the origin is None when the workspace
                // has no source for the module.
                return new ModuleEntry(m.Id, m.Name, m.Publisher, m.Version, objectCounts[m.Id],
                    PrismToolServiceHelper.dependencyTargetCount(m.Dependencies),
                    System.Linq.Enumerable.Count(m.Dependencies, d => d.Magic == null),
                    source == null ? null : FSharpOption<McpData.ModuleOrigin>.Some(PrismToolServiceHelper.toMcpModuleOrigin(source.Value)),
                    PrismToolServiceHelper.sourceProvenanceOf(symbols, m.Id));
            }
        }

        internal sealed class ReturnResultStep
        {
            public Result value;

            public ReturnResultStep(Result value)
            {
                this.value = value;
            }

            /// <summary>
            /// Stores the success result and returns true, so ListModulesResumption completes the
            /// builder with it.
            /// </summary>
            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        internal sealed class ReturnValueStep
        {
            public Result value;

            public ReturnValueStep(Result value)
            {
                this.value = value;
            }

            /// <summary>
            /// Stores the UnknownError failure built by ExceptionHandler and reports completion, so
            /// the failure is returned as the result.
            /// </summary>
            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }
    }
}
