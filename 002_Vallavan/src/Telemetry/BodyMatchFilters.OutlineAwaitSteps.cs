/*
 * Supplies the small pieces of the outline tool's cancellable task. When OutlineClosureArgs is
 * invoked, it runs OutlineSelectionState's check at once, and the check adds a message to the
 * shared list for each clause predicate that does not fit the clause's kinds. It then uses
 * TaskSequence to run a no-op step followed by a DelayedStepRunner over OutlineSearchClosure.
 * AwaitStep performs one await on a task that yields an optional list of integer pairs. It
 * continues inline when the task is done, and otherwise parks the awaiter and the resumption on
 * the state machine. RangeFormatter renders a pair as text through the curried formatter adapters,
 * and several static classes are steps that finish at once.
 */
namespace Telemetry
{
    internal static partial class BodyMatchFilters
    {
        internal sealed partial class AwaitStep
        {
            /// <summary>
            /// The continuation turns the awaited value into the resumable code that completes the
            /// outline result. It is not called here; Invoke passes it on to
            /// AwaitInactiveRegionsStep.
            /// </summary>
            public AwaitStep(System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpValueOption<Microsoft.FSharp.Collections.FSharpList<System.Tuple<int, int>>>> awaiter, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpValueOption<Microsoft.FSharp.Collections.FSharpList<System.Tuple<int, int>>>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>> continuation)
            {
                // TaskAwaiter is a struct, so this field holds its own copy, and each Invoke
                // starts a fresh reference cell from it.
                this.awaiter       = awaiter;
                this.continuation  = continuation;
            }

            /// <summary>
            /// Runs one await on the outline state machine. Cancellation is checked before anything
            /// else, so a request that is already cancelled throws here instead of waiting.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // The ref local reads the machine's own data in place. The token checked is
                // therefore the one the cancellable task carries, not the ct field kept by
                // OutlineClosureArgs.
                ref IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>> data = ref sm.Data;
                // This throws OperationCanceledException through the token stored in the state
                // machine data. The continuation is never reached in that case.
                data.CancellationToken.ThrowIfCancellationRequested();

                // The awaiter is boxed in a reference cell so that the resumption step and this
                // method share the same awaiter, whichever path ends up reading its result.
                Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpValueOption<Microsoft.FSharp.Collections.FSharpList<System.Tuple<int, int>>>>> fsharpRef = new Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpValueOption<Microsoft.FSharp.Collections.FSharpList<System.Tuple<int, int>>>>>(awaiter);

                // The resumption is built before the completion check, so the synchronous path and
                // the suspended path both run the same continuation step.
                Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> resumptionFunc =
                    new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<
                        IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >,
                            System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                                Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                    Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                                >
                            >
                        >
                    >(new BodyMatchFilters.AwaitInactiveRegionsStep(continuation, fsharpRef).Invoke);

                // If the awaited task has already finished, the continuation runs at once on this
                // thread, and there is no suspend and no scheduling cost.
                if (fsharpRef.contents.IsCompleted)
                {
                    // The step's own return value is passed back, so this can still be false if a
                    // later await inside the continuation suspends.
                    return resumptionFunc.Invoke(ref sm);
                }

                // Otherwise the awaiter and the resumption are stored on the state machine, and
                // the caller receives false, which means suspended. The builder then hooks the
                // awaiter and later calls the stored resumption when the task completes.
                sm.ResumptionDynamicInfo.ResumptionData  = (System.Runtime.CompilerServices.ICriticalNotifyCompletion)fsharpRef.contents;
                // The cast above boxes a copy of the awaiter. That copy and the reference cell
                // wrap the same task, so the builder's completion callback and
                // AwaitInactiveRegionsStep see the same task.
                sm.ResumptionDynamicInfo.ResumptionFunc  = resumptionFunc;
                // Returning false here is what marks the step as not yet complete. If it returned
                // true, the caller would treat the await as finished before the result existed.
                return false;
            }
        }

        /// <summary>
        /// Carries no captured state, so its Invoke is a static method that a ResumableCode
        /// delegate can point at directly.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedResumption
        {
            /// <summary>
            /// This is a resumable step that does nothing. Returning true reports that it finished
            /// synchronously, so the following code keeps going without suspending.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // sm is neither read nor written, so the machine's data and any result already set
                // stay as they were.
                return true;
            }
        }

        /// <summary>
        /// An F# function value from a pair of line numbers to text. Callers share Instance instead
        /// of creating new formatters.
        /// </summary>
        [System.Serializable]
        internal sealed class RangeFormatter : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<int, int>, string>
        {
            /// <summary>
            /// The constructor takes no parameters because the formatter captures nothing.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal RangeFormatter()
            {
            }

            /// <summary>
            /// Formats an inclusive line range as text: a single line when both ends match, for
            /// example (3, 3) gives "3", otherwise "first-last", for example (3, 7) gives "3-7".
            /// </summary>
            public override string Invoke(System.Tuple<int, int> range)
            {
                // Item1 is read as the first line and Item2 as the last. A null tuple throws
                // NullReferenceException here, before any formatting.
                int first = range.Item1;
                int last = range.Item2;
                // When the two ends are equal, only the one number is written, so a one-line range
                // never shows up as "3-3".
                if (first == last)
                {
                    // The invariant culture keeps the digits and any minus sign the same whatever
                    // culture the host runs under, so the text stays stable for the assistant
                    // reading it.
                    return first.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                }
                // The "%d-%d" format is applied to both ends through the curried formatter and
                // InvokeFast, which passes first and last together. The order is not checked, so
                // (7, 3) gives "7-3" and negative values keep their sign, as in "-1-4".
                return Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<string>(new BodyMatchFilters.IntCurriedFormatter(Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<
			        Microsoft.FSharp.Core.FSharpFunc<
				        int, Microsoft.FSharp.Core.FSharpFunc<int, string>>>(new Microsoft.FSharp.Core.PrintfFormat<
				        Microsoft.FSharp.Core.FSharpFunc<
					        int, Microsoft.FSharp.Core.FSharpFunc<int, string>>, 	
				        Microsoft.FSharp.Core.Unit, 	
				        string, 	
				        string>("%d-%d"))), first, last);
            }

            /// <summary>
            /// One shared instance is enough because the formatter holds no state.
            /// </summary>
            internal static readonly BodyMatchFilters.RangeFormatter Instance = new BodyMatchFilters.RangeFormatter();
        }

        /// <summary>
        /// A function value from int to string that forwards to the partly applied formatter
        /// returned by IntCurriedFormatter. It holds the first number through Inner.
        /// </summary>
        [System.Serializable]
        internal sealed class IntStringWrapper : Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            /// <summary>
            /// The function left after the first integer is applied; it already carries that
            /// integer.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<int, string> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringWrapper(Microsoft.FSharp.Core.FSharpFunc<int, string> inner)
            {
                // Stored without a null check, so a null inner function only fails when Invoke
                // runs.
                this.Inner = inner;
            }

            /// <summary>
            /// Passes the second argument on to the partly applied function, which completes a
            /// two-argument call.
            /// </summary>
            public override string Invoke(int second)
            {
                // With the "%d-%d" format and 3 already applied, Invoke(7) returns "3-7".
                return Inner.Invoke(second);
            }
        }

        /// <summary>
        /// Adapts the curried two-integer formatter built from "%d-%d". It does not derive from the
        /// optimized two-argument closure type, so InvokeFast applies it in two steps: Invoke with
        /// the first number, then the returned wrapper with the second.
        /// </summary>
        [System.Serializable]
        internal sealed class IntCurriedFormatter : Microsoft.FSharp.Core.FSharpFunc<
            int,
            Microsoft.FSharp.Core.FSharpFunc<int, string>
        >
        {
            /// <summary>
            /// The function that PrintFormatToStringThen returned for the "%d-%d" format, which
            /// takes the first number and then the second.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<
                int,
                Microsoft.FSharp.Core.FSharpFunc<int, string>
            > Curried;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntCurriedFormatter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, string>> curried)
            {
                // Kept as given. Each Invoke applies it anew, so one formatter can serve many
                // calls.
                this.Curried = curried;
            }

            /// <summary>
            /// Applies the first argument now and wraps the function that comes back, so that the
            /// second argument can be supplied separately.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpFunc<int, string> Invoke(int first)
            {
                // Applying 3 here yields a function that still waits for the last line number.
                Microsoft.FSharp.Core.FSharpFunc<int, string> f = Curried.Invoke(first);
                // Wrapping the returned function changes only the object type, not the text it
                // produces.
                return new BodyMatchFilters.IntStringWrapper(f);
            }
        }

        /// <summary>
        /// Holds no state; its Invoke is a static step that a ResumableCode delegate points at.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class TrueResumption
        {
            /// <summary>
            /// This is a no-op step that always reports synchronous completion.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // sm is ignored, so the machine state is left unchanged.
                return true;
            }
        }

        /// <summary>
        /// The string counterpart of IntStringWrapper: it forwards the second string to a function
        /// that already holds the first.
        /// </summary>
        [System.Serializable]
        internal sealed class StringTransformWrapper : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            /// <summary>
            /// The function left after the first string is applied.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, string> Inner;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringTransformWrapper(Microsoft.FSharp.Core.FSharpFunc<string, string> inner)
            {
                // Stored as given, without a null check.
                this.Inner = inner;
            }

            /// <summary>
            /// Passes the second string on to the partly applied function.
            /// </summary>
            public override string Invoke(string second)
            {
                // Whatever string Inner produces is returned unchanged.
                return Inner.Invoke(second);
            }
        }

        /// <summary>
        /// The string counterpart of IntCurriedFormatter: it applies a curried two-string function
        /// one argument at a time.
        /// </summary>
        [System.Serializable]
        internal sealed class StringTransformPipe : Microsoft.FSharp.Core.FSharpFunc<
            string,
            Microsoft.FSharp.Core.FSharpFunc<string, string>
        >
        {
            /// <summary>
            /// The curried function that takes the first string and returns one that waits for the
            /// second.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Curried;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringTransformPipe(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> curried)
            {
                this.Curried = curried;
            }

            /// <summary>
            /// Applies the first string and wraps the result so that the second string can be given
            /// later.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string first)
            {
                // Applying the first string yields the function that still needs the second.
                Microsoft.FSharp.Core.FSharpFunc<string, string> f = Curried.Invoke(first);
                // The wrapper returns the same text Inner would, as a different function object.
                return new BodyMatchFilters.StringTransformWrapper(f);
            }
        }

        /// <summary>
        /// Holds everything the outline body needs once it starts: the tool, the request, the
        /// token, the resolved object, the paging, the summary flag and the shared message list. It
        /// is captured once, so every step sees the same values.
        /// </summary>
        [System.Serializable]
        internal sealed class OutlineClosureArgs : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >,
                    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >
                    >
                >,
                Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                    Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                >
            >
        >
        {
            /// <summary>
            /// The outline tool, handed on to OutlineSearchClosure when Invoke runs.
            /// </summary>
            public Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool tool;
            /// <summary>
            /// The request is read twice: its selection clauses feed the check, and the whole
            /// request goes to the search closure.
            /// </summary>
            public Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request;
            /// <summary>
            /// Passed only to the search closure. AwaitStep reads the token kept in the state
            /// machine data instead.
            /// </summary>
            public System.Threading.CancellationToken ct;

            /// <summary>
            /// objectSymbol, mcpObjectKind, objectName and paging identify and page the resolved
            /// object, and they reach OutlineSearchClosure unchanged.
            /// </summary>
            public int objectSymbol;
            public Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind;
            public string objectName;
            public PageRange<int, int> paging;
            /// <summary>
            /// isSummary is passed through to the search closure without being read here.
            /// </summary>
            public bool isSummary;
            /// <summary>
            /// The message list is shared by reference. Whatever a later step adds to it can be
            /// seen by every holder of this closure.
            /// </summary>
            public System.Collections.Generic.List<string> messages;

            /// <summary>
            /// Only stores the values; no check or search runs until Invoke is called.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal OutlineClosureArgs(Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool tool,
                         Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request,
                         System.Threading.CancellationToken ct,
                         int objectSymbol,
                         Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind,
                         string objectName,
                         PageRange<int, int> paging,
                         bool isSummary,
                         System.Collections.Generic.List<string> messages)
            {
                this.tool = tool;
                this.request = request;
                this.ct = ct;
                this.objectSymbol = objectSymbol;
                this.mcpObjectKind = mcpObjectKind;
                this.objectName = objectName;
                this.paging = paging;
                this.isSummary = isSummary;
                // List is a reference type, so this keeps the caller's list instance rather than a
                // copy.
                this.messages = messages;
            }

            /// <summary>
            /// Reports the clause predicates that cannot apply to the clause's kinds, then runs the
            /// outline search.
            /// </summary>
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Procedure and Trigger are the kinds that a bodyFilter and an access predicate
                // can apply to, and the same set serves both.
                var procs = Microsoft.FSharp.Collections.SetModule.OfArray(new[] { Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind.Procedure, Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind.Trigger });
                // Only Field nodes take a fieldClass predicate.
                var fields = Microsoft.FSharp.Collections.SetModule.Singleton(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind.Field);
                // An eventRole predicate applies to Procedure and Event nodes.
                var roles = Microsoft.FSharp.Collections.SetModule.OfArray(new[] { Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind.Procedure, Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind.Event });
                // The check runs right here during this Invoke, so its messages are in the list
                // before any search code is built. What it returns is the ReadyCheck no-op step.
                var check = new OutlineSelectionState(messages, procs, procs, fields, roles, request.selection).Invoke(null);
                // The search closure receives the same messages list, so it sees the warnings that
                // the check just added.
                var search = new OutlineSearchClosure(tool, request, ct, objectSymbol, mcpObjectKind, objectName, paging, isSummary, messages);
                // TaskSequence runs the no-op step first and then the DelayedStepRunner step over
                // the search closure on the same state machine. The second step's value is what
                // the combined code yields.
                return new(new TaskSequence(check, new(new DelayedStepRunner(search).Invoke)).Invoke);
            }
        }

        /// <summary>
        /// An F# function value that tests membership in a fixed set of values.
        /// </summary>
        [System.Serializable]
        internal sealed class MembershipPredicate<T> : Microsoft.FSharp.Core.FSharpFunc<T, bool>
        {
            /// <summary>
            /// The set of values that Invoke accepts.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpSet<T> allowed;

            [System.Diagnostics.DebuggerNonUserCode]
            internal MembershipPredicate(Microsoft.FSharp.Collections.FSharpSet<T> allowed)
            {
                // Kept as given. FSharpSet is immutable, so the accepted values cannot change
                // after construction.
                this.allowed = allowed;
            }

            /// <summary>
            /// Reports whether the value is in the allowed set. An empty set rejects every value.
            /// </summary>
            public override bool Invoke(T value)
            {
                // FSharpSet looks values up by comparison. With allowed {Procedure, Trigger},
                // Procedure gives true and Field gives false.
                return allowed.Contains(value);
            }
        }

        /// <summary>
        /// Runs a generator of resumable code as a step and calls it afresh on each run.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class GeneratorRunner
        {
            /// <summary>
            /// Produces the resumable body when it is given unit.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.Unit,
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >,
                        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >
                        >
                    >,
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >
                >
            > generator;

            /// <summary>
            /// Takes the generator as given; no body is produced yet.
            /// </summary>
            public GeneratorRunner(Microsoft.FSharp.Core.FSharpFunc<
            			Microsoft.FSharp.Core.Unit,
            			Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            				IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
            					Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            						Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            					>,
            					System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
            						Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            							Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            						>
            					>
            				>,
            				Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            					Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            				>
            			>
            		> generator)
            {
                // Stored without calling it; the generator runs only from Invoke.
                this.generator = generator;
            }
            /// <summary>
            /// Calls the generator to build the resumable body each time this runs, so the body is
            /// created lazily and not when the runner is constructed.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // Unit is represented as null in compiled F#, so passing null here is how the
                // generator is invoked with unit.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Joins a step that yields unit and a step that yields the outline result into one step
        /// for the same state machine.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TaskSequence
        {
            /// <summary>
            /// The first step. Its value is unit, so only its completion matters.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >,
                    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >
                    >
                >,
                Microsoft.FSharp.Core.Unit
            > task1;

            /// <summary>
            /// The second step, whose value becomes the value of the combined code.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >,
                    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >
                    >
                >,
                Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                    Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                >
            > task2;

            public TaskSequence(
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >,
                        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >
                        >
                    >,
                    Microsoft.FSharp.Core.Unit
                > task1,
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >,
                        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >
                        >
                    >,
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >
                > task2
            )
            {
                // Both steps are stored without running; nothing executes until Invoke.
                this.task1 = task1;
                this.task2 = task2;
            }

            /// <summary>
            /// Runs task1 and then task2 on the same state machine. If task1 suspends, the
            /// combination suspends too and picks up from that point later, so task2 never starts
            /// before task1 has finished.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
                IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >,
                    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >
                    >
                >
            > sm)
            {
                // CombineDynamic runs task2 directly when task1 returns true. If task1 suspends,
                // task2 is attached to task1's resumption, so task1 is not run again when the
                // machine resumes.
                return Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<
                    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >,
                        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >
                        >
                    >,
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >
                >(ref sm, task1, task2);
            }
        }

        /// <summary>
        /// Holds no state; its Invoke is a static step used through a ResumableCode delegate.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ReadyResumption
        {
            /// <summary>
            /// This is a no-op step that always reports synchronous completion.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // sm is untouched, so the step changes no machine state.
                return true;
            }
        }

        /// <summary>
        /// Holds the kind sets used for body, access, field class and event role selection, the
        /// optional list of selection clauses, and the shared message list, all for the selection
        /// step of the outline.
        /// </summary>
        [System.Serializable]
        internal sealed class OutlineSelectionState : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >,
                    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >
                    >
                >,
                Microsoft.FSharp.Core.Unit
            >
        >
        {
            /// <summary>
            /// The list shared with OutlineClosureArgs and the search closure; this check only
            /// appends to it.
            /// </summary>
            public System.Collections.Generic.List<string> messages;
            /// <summary>
            /// The kinds a bodyFilter can apply to; OutlineClosureArgs passes Procedure and
            /// Trigger.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpSet<
                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind
            > bodyKinds;
            /// <summary>
            /// The kinds an access predicate can apply to; OutlineClosureArgs passes the same
            /// Procedure and Trigger set it uses for bodyFilter.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpSet<
                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind
            > accessKinds;
            /// <summary>
            /// The kinds a fieldClass predicate can apply to; OutlineClosureArgs passes only Field.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpSet<
                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind
            > fieldClassKinds;
            /// <summary>
            /// The kinds an eventRole predicate can apply to; OutlineClosureArgs passes Procedure
            /// and Event.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpSet<
                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind
            > eventRoleKinds;

            /// <summary>
            /// None means the request gave no selection clauses. Code that reads this field has to
            /// handle that case apart from an empty list.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpOption<
                Microsoft.FSharp.Collections.FSharpList<
                    Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.SelectionClause
                >
            > matchValue;

            /// <summary>
            /// Stores the sets and the clauses; the check itself runs only in Invoke.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal OutlineSelectionState(
                System.Collections.Generic.List<string> messages,
                Microsoft.FSharp.Collections.FSharpSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind> bodyKinds,
                Microsoft.FSharp.Collections.FSharpSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind> accessKinds,
                Microsoft.FSharp.Collections.FSharpSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind> fieldClassKinds,
                Microsoft.FSharp.Collections.FSharpSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind> eventRoleKinds,
                Microsoft.FSharp.Core.FSharpOption<
                    Microsoft.FSharp.Collections.FSharpList<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.SelectionClause
                    >
                > matchValue
            )
            {
                this.messages       = messages;
                this.bodyKinds      = bodyKinds;
                this.accessKinds    = accessKinds;
                this.fieldClassKinds= fieldClassKinds;
                this.eventRoleKinds = eventRoleKinds;
                this.matchValue     = matchValue;
            }

            /// <summary>
            /// Adds a message for each clause predicate whose kinds can never satisfy it (a dead
            /// predicate within that clause); clauses without kinds apply to every kind.
            /// </summary>
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // With no clauses (None), nothing is checked. An empty list runs the loop zero
                // times. Neither case adds a message.
                if (matchValue != null)
                {
                    // i counts every clause, including clauses without kinds, so the index in a
                    // message matches the clause's position in the request.
                    int i = 0;
                    foreach (var clause in matchValue.Value)
                    {
                        // A clause with no kinds is skipped, so none of its predicates is
                        // reported.
                        if (clause.kinds != null)
                        {
                            // Turning the kinds into a set drops duplicates for the test, while
                            // the message below still lists the kinds as they were given.
                            var ks = Microsoft.FSharp.Collections.SetModule.OfList(clause.kinds.Value);
                            // The local function reads i, ks and clause from the loop, so each
                            // call reports against the current clause. The allowed kinds are
                            // joined in the set's sorted order.
                            void dead(bool given, Microsoft.FSharp.Collections.FSharpSet<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineSelectionKind> allowed, string name)
                            {
                                // A predicate is reported only when it is given and SetContainsAny
                                // returns false for the allowed set and the clause's kinds. For
                                // example, for clause 0 with kinds [Field] and a bodyFilter, a
                                // false result adds a message that starts "selection[0]:
                                // 'bodyFilter' applies only to".
                                if (given && !global::Analysis.OutlineQueryHelpers.SetContainsAny(allowed, ks))
                                    messages.Add($"selection[{i}]: '{name}' applies only to {string.Join("/", allowed)} nodes; it is ignored for kinds {string.Join(",", clause.kinds.Value)}.");
                            }
                            // The four predicates are tested separately, so one clause can produce
                            // up to four messages. The clause itself is left unchanged.
                            dead(clause.bodyFilter != null, bodyKinds, "bodyFilter");
                            dead(clause.access != null, accessKinds, "access");
                            dead(clause.fieldClass != null, fieldClassKinds, "fieldClass");
                            dead(clause.eventRole != null, eventRoleKinds, "eventRole");
                        }
                        // The index advances after the checks, so the messages inside the loop use
                        // the current clause's position.
                        i++;
                    }
                }
                // All of the check's work happened above during this call. The code returned is a
                // no-op step that finishes at once.
                return new(ReadyCheck.Invoke);
            }
        }

        /// <summary>
        /// Holds no state; its Invoke is the no-op step that OutlineSelectionState returns.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ReadyCheck
        {
            /// <summary>
            /// This is a no-op step that always reports synchronous completion.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // The machine is left untouched.
                return true;
            }
        }

        /// <summary>
        /// Holds no state; its Invoke is a static no-op step.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class DoneCheck
        {
            /// <summary>
            /// This is a no-op step that always reports synchronous completion.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm)
            {
                // sm is neither read nor written.
                return true;
            }
        }

        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class DelayedStepRunner
        {
            /// <summary>
            /// Kept as a function of unit, so each call can produce a fresh resumable body.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.Unit,
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<
                    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
                        Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                            Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                        >,
                        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
                            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                                Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                            >
                        >
                    >,
                    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
                        Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
                    >
                >
            > generator;

            /// <summary>
            /// Keeps the generator so that building the body is put off until the runner is
            /// invoked.
            /// </summary>
            public DelayedStepRunner(Microsoft.FSharp.Core.FSharpFunc<
            			Microsoft.FSharp.Core.Unit,
            			Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            				IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
            					Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            						Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            					>,
            					System.Runtime.CompilerServices.AsyncTaskMethodBuilder<
            						Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            							Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            						>
            					>
            				>,
            				Vallavan.Services.ModelContextProtocol.Data.McpData.Result<
            					Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult
            				>
            			>
            		> generator)
            {
                this.generator = generator;
            }
        }
    }
}
