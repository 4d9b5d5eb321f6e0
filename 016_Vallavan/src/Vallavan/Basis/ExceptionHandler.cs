/*
 * Lets a caller plug in exception handling as a record of two functions: a filter on (context,
 * exception) and a runner that decides how the fallback is run. Handle asks the filter first. If
 * the filter declines, Handle wraps the caller's fallback so its result can be recorded, passes it
 * to the runner with the context, and returns the recorded value.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using AgentRuntime;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis {

  [Serializable]
  [CompilationMapping (SourceConstructFlags.RecordType)]
  public sealed class ExceptionHandler<ctx> {

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal FSharpFunc<Tuple<ctx, Exception>, bool> tryHandleFunc;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal FSharpFunc<Tuple<ctx, FSharpFunc<Unit, Unit>>, Unit> runDefaultHandlerFunc;

    [CompilationMapping (SourceConstructFlags.Field, 0)]
    public FSharpFunc<Tuple<ctx, Exception>, bool> TryHandle {[DebuggerNonUserCode] get { return tryHandleFunc; } }

    [CompilationMapping (SourceConstructFlags.Field, 1)]
    public FSharpFunc<Tuple<ctx, FSharpFunc<Unit, Unit>>, Unit> RunDefaultHandler {[DebuggerNonUserCode] get { return runDefaultHandlerFunc; } }

    [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ExceptionHandler<>))]
    public ExceptionHandler(
              FSharpFunc<Tuple<ctx, Exception>, bool> tryHandle,
              FSharpFunc<Tuple<ctx, FSharpFunc<Unit, Unit>>, Unit> runDefaultHandler) { tryHandleFunc = tryHandle; runDefaultHandlerFunc = runDefaultHandler; }

    public override string ToString() {
      return PrintFormatToString (new PrintfFormat<FSharpFunc<ExceptionHandler<ctx>, string>, Unit, string, string, ExceptionHandler<ctx>> ("%+A")).Invoke (this);
    }

    public TResult Handle<TResult> (Exception ex, ctx context,
                                    [InlineIfLambda] FSharpFunc<Unit, TResult> defaultHandler) {
      // When the filter returns true, the exception counts as handled and the caller gets
      // default(TResult), such as null or 0.
      if (tryHandleFunc.Invoke (new Tuple<ctx, Exception> (context, ex))) {
      } else {
        TResult defaultResult = default (TResult);
        // The cell starts at default, so if the runner never invokes the wrapped fallback, Handle
        // returns default(TResult).
        FSharpRef<TResult> resultRef = new FSharpRef<TResult> (defaultResult);
        FSharpFunc<Unit, Unit> defaultFuncUnit = new ClosureHelpers.DefaultHandlerClosure<TResult> (defaultHandler, resultRef);
        runDefaultHandlerFunc.Invoke (new Tuple<ctx, FSharpFunc<Unit, Unit>> (context, defaultFuncUnit));
        // The cell is read only after the runner returns; the closure holding resultRef is what
        // can change it.
        return resultRef.contents;
      }
      return default (TResult);
    }

    public static ExceptionHandler<ctx> Default {
      get {
        // A new record is built on each read, from the shared AlwaysFalseFilter and
        // TupledThunkInvoker instances.
        return new ExceptionHandler<ctx>
                    (ClosureHelpers.AlwaysFalseFilter<ctx>.Instance,
                     ClosureHelpers.TupledThunkInvoker<ctx>.Instance);
                   }
     }
  }
}
