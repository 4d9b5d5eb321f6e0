/*
 * Runs a workspace reload for an McpWorkspaceProvider as an F# async computation built from
 * FSharpFunc step objects, and also offers a reload step that just yields an error result.
 * ReloadGuardStep claims the provider's reloading flag with a compare-and-swap. If another reload
 * holds the flag, it returns an error; otherwise it runs the reload under a try/finally whose
 * finally action clears the flag. Inside, InvokeReloadStep calls the caller's reload function and
 * binds its Result to ApplyReloadResult. On success that step publishes the snapshot and marks the
 * workspace Available; on error it only rewrites an availability that is already Failed. The
 * provider's reloading, snapshot and availability fields are the shared state, read and written
 * through Interlocked and Volatile.
 */
namespace NamespaceListing;

static class ReloadWorkflows
{
    /// <summary>
    /// Continuation step that completes an async activation with a result fixed at construction;
    /// UnavailableReloadStep uses it to deliver its error without doing any other async work.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotSuccessStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal SnapshotSuccessStep(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value)
        {
            this.value = value;
        }
        /// <summary>
        /// Passing value straight to ctxt.Success hands it to whatever continuation the activation
        /// carries and returns the AsyncReturn token the async machinery expects from every step.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Reload function that ignores its unit argument and yields an Error result saying reload is
    /// not available. It holds no fields, so the single shared Instance behaves the same for every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class UnavailableReloadStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal UnavailableReloadStep()
        {
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // A new Error value is built on each call; no provider field is read or written here,
            // so running this step changes neither snapshot nor availability by itself.
            var fresh = Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>.NewError("Reload is not available in this hosting context.");
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReloadWorkflows.SnapshotSuccessStep(fresh));
        }

        /// <summary>
        /// One instance is enough because Invoke depends only on its argument-free behaviour, and
        /// reusing it avoids an allocation per use.
        /// </summary>
        internal static readonly ReloadWorkflows.UnavailableReloadStep Instance = new ReloadWorkflows.UnavailableReloadStep();
    }

    /// <summary>
    /// Continuation used by ReloadGuardStep to deliver the "already in progress" Error when the
    /// reloading flag is already set, so the caller gets a Result instead of an exception.
    /// </summary>
    [Serializable]
    internal sealed class ErrorResultStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ErrorResultStep(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value)
        {
            this.value = value;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation used by the success branch of ApplyReloadResult to deliver Ok(snap), but only
    /// after the provider's snapshot and availability have been updated.
    /// </summary>
    [Serializable]
    internal sealed class OkResultStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal OkResultStep(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> value)
        {
            this.value = value;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation that delivers its stored result unchanged; ResultAsyncStep creates one so the
    /// error branch of ApplyReloadResult passes the reload's original Error, message included, back
    /// to the caller.
    /// </summary>
    [Serializable]
    internal sealed class ResultStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> result;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ResultStep(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> result)
        {
            this.result = result;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>.Success(ctxt, result);
        }
    }

    /// <summary>
    /// Delayed body for the error branch: each Invoke makes a fresh async that yields result, and
    /// because it is passed to Delay nothing is produced until that async actually runs.
    /// </summary>
    [Serializable]
    internal sealed class ResultAsyncStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        public Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> result;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ResultAsyncStep(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> result)
        {
            this.result = result;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReloadWorkflows.ResultStep(result));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the computation it was built with, letting an existing
    /// FSharpAsync serve as the second half of a Bind, which needs a function from unit to an
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class ComputationThunk : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ComputationThunk(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation2)
        {
            this.computation2 = computation2;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and, once it completes with unit, calls part2 and continues with the async
    /// it returns under the same activation, so part2's result becomes the result of this step.
    /// part2 never starts before computation1 has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> part2;
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation run after the reload computation finishes: it updates the provider from the
    /// reload's Result and returns an async that yields a Result to the caller, the same Error on
    /// failure or a new Ok holding the same snapshot on success.
    /// </summary>
    [Serializable]
    internal sealed class ApplyReloadResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        /// <summary>
        /// Provider whose snapshot and availability fields this step writes; it is the same
        /// instance the guard step locked.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ApplyReloadResult(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider)
        {
            this.Provider = provider;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> result)
        {
            Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot snap;
            Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot> _prev1;
            Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> tupledArg;
            // Tag 1 is the Error case of FSharpResult; Tag 0, the Ok case, skips this block and
            // reaches the success branch below.
            if (result.Tag == 1)
            {
                string msg = result.ErrorValue;
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> matchValue;
                // Volatile read so the check sees the latest availability written on any thread,
                // not a cached value.
                Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability workspaceAvailability = global::System.Threading.Volatile.Read(ref Provider.availability);
                // Only an availability that is already Failed is overwritten, and then with the
                // new message. For example, Failed("old") becomes Failed(msg), while Available
                // stays Available. The snapshot field is not touched on this path in either case.
                if (workspaceAvailability.IsFailed)
                {
                    global::System.Threading.Volatile.Write(ref Provider.availability, Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability.NewFailed(msg));
                    // Both branches produce an empty unit async; the availability change, if any,
                    // has already happened synchronously above, so this async only gives the Bind
                    // below something to run first.
                    matchValue = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    matchValue = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> dumpFailed = matchValue;
                // The returned async first runs dumpFailed and then the delayed ResultAsyncStep,
                // so the caller receives the reload's Error unchanged after any availability
                // update.
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ReloadWorkflows.ResultAsyncStep(result));
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> computation2 = new ComputationThunk(computation);
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindStep(dumpFailed, computation2));
            }
            
            // Success branch. The snapshot is published first and availability is set to Available
            // second, so availability is only marked Available once snapshot already holds
            // Some(snap).
            snap = result.ResultValue;
            // Interlocked.Exchange replaces the whole option reference in one atomic step, so a
            // concurrent reader of snapshot sees either the previous option or Some(snap), never a
            // mix.
            _prev1 = global::System.Threading.Interlocked.Exchange(ref Provider.snapshot, Microsoft.FSharp.Core.FSharpOption<Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot>.Some(snap));
            // Overwrites any earlier state, including Failed, because a successful reload has just
            // provided a snapshot.
            global::System.Threading.Volatile.Write(ref Provider.availability, Vallavan.Services.ModelContextProtocol.Tools.WorkspaceAvailability.Available);
            // The Ok returned to the caller wraps the same snap object now stored in the provider.
            tupledArg = Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>.NewOk(snap);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new OkResultStep(tupledArg));
        }
    }

    /// <summary>
    /// Async body that runs the reload's computation and feeds its Result into a new
    /// ApplyReloadResult for the same provider.
    /// </summary>
    [Serializable]
    internal sealed class ReloadBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReloadBindStep(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation)
        {
            this.Provider = provider;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            // Through Bind, ApplyReloadResult is only called after computation produces a Result,
            // so provider state changes only once the reload has finished.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, new ReloadWorkflows.ApplyReloadResult(Provider));
        }
    }

    /// <summary>
    /// Delayed body that calls the caller's reload function and chains the async it returns into
    /// ReloadBindStep, which later applies the result.
    /// </summary>
    [Serializable]
    internal sealed class InvokeReloadStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        /// <summary>
        /// Caller-supplied function that produces the reload computation; it is only called when
        /// this step's Invoke runs, which happens inside the try/finally set up by ReloadGuardStep.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> reload;
        [System.Diagnostics.DebuggerNonUserCode]
        internal InvokeReloadStep(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> reload)
        {
            this.Provider = provider;
            this.reload = reload;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> FSharpAsync;
            // null is how the F# unit value is passed. Calling reload here, inside a Delay body,
            // means an exception it throws surfaces inside the async and still reaches the finally
            // action that clears the reloading flag.
            FSharpAsync = reload.Invoke(null);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReloadWorkflows.ReloadBindStep(Provider, FSharpAsync));
        }
    }

    /// <summary>
    /// Finally action for a guarded reload: it writes 0 to the provider's reloading field so a
    /// later ReloadGuardStep can claim the flag again.
    /// </summary>
    [Serializable]
    internal sealed class ClearReloadingFlag : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClearReloadingFlag(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider)
        {
            this.Provider = provider;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Releases the flag taken by CompareExchange in ReloadGuardStep; if this write were
            // skipped, reloading would stay 1 and every later guarded reload would be rejected as
            // already in progress.
            global::System.Threading.Volatile.Write(ref Provider.reloading, 0);
            return null;
        }
    }

    /// <summary>
    /// Runs computation under AsyncPrimitives.TryFinally, so ClearReloadingFlag runs once the
    /// reload completes, whether it returns a value, throws, or is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class ReloadTryFinallyStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReloadTryFinallyStep(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation)
        {
            this.Provider = provider;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.TryFinally(ctxt, computation, new ReloadWorkflows.ClearReloadingFlag(Provider));
        }
    }

    /// <summary>
    /// Entry step for a guarded reload: the provider's reloading field is used as a 0/1 flag, so
    /// that at most one reload per provider passes this guard at a time.
    /// </summary>
    [Serializable]
    internal sealed class ReloadGuardStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>
    {
        /// <summary>
        /// Provider whose reloading flag guards the call and whose snapshot and availability
        /// ApplyReloadResult later updates.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider Provider;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> reload;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReloadGuardStep(global::Vallavan.Services.ModelContextProtocol.Tools.McpWorkspaceProvider provider, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>> reload)
        {
            this.Provider = provider;
            this.reload = reload;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string> fresh;
            // CompareExchange sets reloading to 1 only if it is 0 and returns the value it found.
            // With two concurrent calls, the first finds 0 and proceeds while the second finds 1
            // and gets the error below.
            if (global::System.Threading.Interlocked.CompareExchange(ref Provider.reloading, 1, 0) != 0)
            {
                // This early return lies outside the try/finally, so a rejected call never clears
                // the flag that the running reload still holds.
                fresh = Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>.NewError("A workspace reload is already in progress.");
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReloadWorkflows.ErrorResultStep(fresh));
            }
            
            // Delay defers calling the reload function until the async runs, which is after the
            // flag has been claimed and inside the protected region built next.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ReloadWorkflows.InvokeReloadStep(Provider, reload));
            // Wrapping the delayed reload in ReloadTryFinallyStep ties the release of the flag to
            // the end of the whole reload, including ApplyReloadResult's updates to the provider.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReloadTryFinallyStep(Provider, computation));
        }
    }
}
