/*
 * Resolves a link to an optional NodePath by parsing it as a PrismPath and passing the result to
 * resolveAsync, with one overload for a Uri and one for a string. Each overload builds a deferred
 * async whose fresh flag records whether parsing is still under way. A try-with handler reads that
 * flag, so an exception thrown while parsing becomes an Error carrying a SyntaxError. An exception
 * thrown after parsing, including one from resolution, is rethrown unchanged.
 */
namespace Vallavan.Semantics.PrismPath;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax.PrismPath;
using System.Runtime.ExceptionServices;

public static partial class PrismPathResolution {
    /// <summary>
    /// Parses and resolves a PrismPath from a URI, turning parse failures into syntax errors.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> resolveLinkAsync(
        global::System.Uri link,
        WorkspaceSymbolIndex symbols
    ) {
        // Delay makes the flag below be created anew each time the returned async runs, so
        // separate or repeated runs never share parsing state.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.FromConverter((outerUnitVar) => {
            // A mutable reference cell lets the computation set the flag and the exception handler
            // read it later, even though they are separate closures.
            var isParsing = new global::Microsoft.FSharp.Core.FSharpRef<bool>(true);

            // Delay defers the parse until the computation runs inside TryWith, so a parse
            // exception reaches the handler and is not thrown when the async is built.
            var computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.FromConverter((unitVar) => {
                // Parsing happens first, while the flag is still true, so any exception raised
                // here is treated as a syntax error.
                var prismPath = PrismPathModule.parseUri(link, false);

                // The flag is cleared only after parseUri returns, which marks where the
                // syntax-error handling stops applying.
                isParsing.contents = false;

                // Exceptions raised from this point on find the flag false, so the handler passes
                // them on as they are.
                return resolveAsync(prismPath, symbols);
            }));

            // The handler turns only parse-time exceptions into a result value. For example, if
            // parseUri throws, the flag is still true and the async completes with
            // Error(SyntaxError ex).
            var exnHandler = global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>>.FromConverter((ex) => {
                var syntaxError = PrismPathResolutionError.NewSyntaxError(ex);
                var newResult = global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(syntaxError);

                // The error result is wrapped in an async that completes at once, because the
                // handler has to supply a replacement computation, not a plain value.
                var newComputation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, global::Microsoft.FSharp.Control.AsyncReturn>.FromConverter(invq => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(invq, newResult)));

                // Some(newComputation) tells TryWith to continue with that replacement in place of
                // the failed computation.
                if (isParsing.contents) {
                    return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.Some(newComputation);
                } else {
                    // ExceptionDispatchInfo rethrows the original exception and keeps its stack
                    // trace, so callers still see where resolution failed.
                    ExceptionDispatchInfo.Capture(ex).Throw();

                    // This return is never reached because Throw does not return, but it is needed
                    // for the lambda to compile.
                    return null;
                }
            });

            // TryWith runs the computation under the current activation and sends any exception it
            // raises to exnHandler.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, global::Microsoft.FSharp.Control.AsyncReturn>.FromConverter(ctxt => global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, exnHandler)));
        }));
    }

    /// <summary>
    /// Parses and resolves a PrismPath from a URI string, turning parse failures into syntax errors.
    /// </summary>
    public static global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> resolveLinkAsync(
        string link,
        WorkspaceSymbolIndex symbols
    ) {
        // Same structure as the Uri overload, except that parsing starts from a string, so a
        // string that is not a valid URI can also fail during the parse.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.FromConverter((outerUnitVar) => {
            var isParsing = new global::Microsoft.FSharp.Core.FSharpRef<bool>(true);

            var computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.FromConverter((unitVar) => {
                // parseUriString runs while the flag is true, so a malformed string ends as an
                // Error(SyntaxError) and is not thrown.
                var prismPath = PrismPathModule.parseUriString(link, false);

                isParsing.contents = false;

                return resolveAsync(prismPath, symbols);
            }));

            // Exceptions are classified the same way as in the Uri overload, using this run's own
            // flag.
            var exnHandler = global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>>.FromConverter((ex) => {
                var syntaxError = PrismPathResolutionError.NewSyntaxError(ex);
                var newResult = global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(syntaxError);

                var newComputation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, global::Microsoft.FSharp.Control.AsyncReturn>.FromConverter(invq => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(invq, newResult)));

                // A true flag here means the exception came from parseUriString and not from
                // resolveAsync.
                if (isParsing.contents) {
                    return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>.Some(newComputation);
                } else {
                    // A resolution failure propagates with its original stack trace and is not
                    // reported as a syntax error.
                    ExceptionDispatchInfo.Capture(ex).Throw();

                    return null;
                }
            });

            // The computation and the handler are joined here, so only parse failures are turned
            // into Error values.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, global::Microsoft.FSharp.Control.AsyncReturn>.FromConverter(ctxt => global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt, computation, exnHandler)));
        }));
    }
}
