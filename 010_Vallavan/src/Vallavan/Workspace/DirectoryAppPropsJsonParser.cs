/*
 * Reads a directory's app-properties JSON file into a DirectoryAppProps value, turning expected
 * failures into error results instead of exceptions. parseFileAsync opens and parses the file with
 * JsonDocument, then hands the root to parseRootElement. parseRootElement reads the optional
 * variables and properties sections, using parseVariables and parseAppExpressionProperty to turn
 * string values into parsed expressions. The stream is closed by a compensation step that
 * BuildCancellableComputation runs after the parse succeeds, fails or is cancelled, and
 * ResolveCompensatedOutcome merges both outcomes into one continuation call. ParseException,
 * JsonParseException and IOException become DirectoryAppPropsError values, while other exceptions
 * propagate.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class DirectoryAppPropsJsonParser {
    internal static ATrace trace { get; } =
        Tracers.atrace(nameof(DirectoryAppPropsJsonParser));

    /// <summary>
    /// Only JSON strings are treated as expressions and go through AppExpressionParser.parse; every
    /// other kind, including Undefined and Null, is kept as the raw element, so a value 42 stays an
    /// Element.
    /// </summary>
    public static AppPropertyValue<JsonElement> parseAppExpressionProperty(
        JsonProperty property)
    {
        var value = property.Value;
        switch (value.ValueKind) {
            case JsonValueKind.Undefined:
            case JsonValueKind.Array:
            case JsonValueKind.Object:
            case JsonValueKind.Number:
            case JsonValueKind.True:
            case JsonValueKind.False:
            case JsonValueKind.Null:
                return AppPropertyValue<JsonElement>.NewElement(property.Value);
            case JsonValueKind.String:
                var elementText = value.ToString();
                return AppPropertyValue<JsonElement>.NewExpression(AppExpressionParser.parse(elementText));
            // Not reached for any kind JsonValueKind defines; any other value throws an F# match
            // failure.
            default:
                throw new MatchFailureException();
        }
    }

    public static ImmutableDictionary<string, AppExpression> parseVariables(JsonElement element) {
        // Keys are compared with variableNameComparer, so two names it treats as equal collapse to
        // one entry, and the later one wins through the indexer below.
        var dict = new Dictionary<string, AppExpression>(AppExpressionEvaluator.variableNameComparer);
        // EnumerateObject requires the variables element to be a JSON object and throws
        // InvalidOperationException otherwise.
        foreach (var prop in element.EnumerateObject()) {
            var appValue = parseAppExpressionProperty(prop);
            // Non-string values such as numbers or nested objects are dropped without error, so
            // only expression strings become variables.
            if (appValue is AppPropertyValue<JsonElement>.Element)
                continue;
            // The cast holds because parseAppExpressionProperty returns only Element or
            // Expression.
            var expression = ((AppPropertyValue<JsonElement>.Expression)appValue).item;
            dict[prop.Name] = expression;
        }

        // The comparer is passed again because ToImmutableDictionary would otherwise fall back to
        // the default key comparer.
        return dict.ToImmutableDictionary(AppExpressionEvaluator.variableNameComparer);
    }

    public static DirectoryAppProps parseRootElement(JsonElement root) {
        ImmutableDictionary<string, AppExpression>? variables = null;
        // A null result means the section is absent, and the code falls back to an empty map
        // below.
        var variablesElement = AppJsonProperties.tryFind(root, DirectoryAppPropsProperty.Variables);
        if (variablesElement != null)
            variables = parseVariables(variablesElement.Value);

        // An absent section still gets the same comparer, so lookups behave as they would on a
        // parsed map.
        variables ??= ImmutableDictionary<string, AppExpression>.Empty.WithComparers(AppExpressionEvaluator.variableNameComparer);

        var propertyMap = variables;
        AppPropertyMap<JsonElement>? properties = null;
        var propertiesElement = AppJsonProperties.tryFind(root, DirectoryAppPropsProperty.Properties);
        if (propertiesElement != null)
            properties = parseAppPropertyMap(propertiesElement.Value);

        // An absent properties section yields an empty frozen map rather than null.
        properties ??= new AppPropertyMap<JsonElement>(FrozenDictionary<AppProperty, AppPropertyValue<JsonElement>>.Empty);
        return new DirectoryAppProps(propertyMap, properties);
    }

    /// <summary>
    /// Nothing runs until the returned async is started; the cancellation token comes from the
    /// running async context, and the reader skips comments and accepts trailing commas.
    /// </summary>
    public static FSharpAsync<DirectoryAppPropsFile> parseFileAsync(FilePath filePath) {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        FSharpAsync<DirectoryAppPropsFile> openAndParse(CancellationToken cancellationToken, JsonDocumentOptions options) {
            // The stream is opened synchronously when openAndParse is called, and that call
            // happens inside the TryWith at the end, so an IOException from opening becomes an
            // IOError result.
            var stream = File.OpenRead(filePath.Name);
            var parse = builder.Bind(
                FSharpAsync.AwaitTask(JsonDocument.ParseAsync(stream, options, cancellationToken)),
                FSharpFunc<JsonDocument, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(json =>
                    builder.Using(json, FSharpFunc<JsonDocument, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(document => {
                        // Clone copies the root out of the document so the parsed props stay valid
                        // after Using disposes the JsonDocument.
                        var props = parseRootElement(document.RootElement.Clone());
                        return builder.Return(new DirectoryAppPropsFile(FSharpResult<DirectoryAppProps, DirectoryAppPropsError>.NewOk(props), filePath));
                    }))));
            // Closing is delayed so it runs only when BuildCancellableComputation starts it as
            // compensation after the parse ends.
            var disposeStream = builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar => {
                stream.Dispose();
                return builder.Zero();
            }));
            // Takes the running async's token and gives it to BuildCancellableComputation, which
            // runs parse under it and then disposeStream, whichever way parse ends.
            return builder.Delay(FSharpFunc<Unit, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(unitVar =>
                builder.Bind(FSharpAsync.CancellationToken, FSharpFunc<CancellationToken, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(ct =>
                    FSharpAsync.FromContinuations(BuildCancellableComputation(parse, disposeStream, ct))))));
        }

        FSharpAsync<DirectoryAppPropsFile> handleError(Exception x) {
            // Other exception types are rethrown through ExceptionDispatchInfo, which keeps their
            // original stack trace; the null return only satisfies the compiler.
            if (!(x is ParseException || x is JsonParseException || x is IOException)) {
                ExceptionDispatchInfo.Capture(x).Throw();
                return null!;
            }

            // ParseException maps to InvalidPropsFile, JsonParseException to InvalidJson and
            // IOException to IOError, each paired with the file path.
            var appFile = x is ParseException parseException
                ? new DirectoryAppPropsFile(FSharpResult<DirectoryAppProps, DirectoryAppPropsError>.NewError(DirectoryAppPropsError.NewInvalidPropsFile(parseException)), filePath)
                : x is JsonParseException jsonParseException
                ? new DirectoryAppPropsFile(FSharpResult<DirectoryAppProps, DirectoryAppPropsError>.NewError(DirectoryAppPropsError.NewInvalidJson(jsonParseException)), filePath)
                : new DirectoryAppPropsFile(FSharpResult<DirectoryAppProps, DirectoryAppPropsError>.NewError(DirectoryAppPropsError.NewIOError((IOException)x)), filePath);
            return builder.Return(appFile);
        }

        return builder.Delay(FSharpFunc<Unit, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(unitVar =>
            builder.Bind(FSharpAsync.CancellationToken, FSharpFunc<CancellationToken, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(cancellationToken => {
                var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
                var parseFile = builder.Delay(FSharpFunc<Unit, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(unitVar0 => openAndParse(cancellationToken, options)));
                // TryWith also sees errors from the compensation, but an AggregateException or the
                // wrapping Exception built by ResolveCompensatedOutcome is none of the three
                // handled types and is rethrown.
                return builder.TryWith(parseFile, FSharpFunc<Exception, FSharpAsync<DirectoryAppPropsFile>>.FromConverter(handleError));
            }))));
    }

    /// <summary>
    /// Picks the single continuation to call from the main outcome and the compensation outcome.
    /// Success with a clean compensation calls f, a main error alone goes to g, and cancellation
    /// with a clean compensation calls onCancel. A failed or cancelled compensation always goes to
    /// g: as its own error, as an AggregateException of both errors when the main step also failed,
    /// or as a new Exception wrapping the cancellation.
    /// </summary>
    internal static void ResolveCompensatedOutcome<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
        FSharpChoice<TResult, TError, TCancel> result, FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
        FSharpFunc<TResult, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception where TCompensationError : Exception where TCompensationCancel : Exception
    {
        if (result is FSharpChoice<TResult, TError, TCancel>.Choice1Of3 choice1Of) {
            switch (compensationResult) {
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 choice2Of:
                    g.Invoke(choice2Of.Item);
                    break;
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 choice3Of:
                    g.Invoke(new Exception("Unexpected cancellation.", choice3Of.Item));
                    break;
                // Reached for Choice1Of3, a clean compensation, so the main result is delivered.
                default:
                    f.Invoke(choice1Of.Item);
                    break;
            }
        }
        else if (result is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 choice2Of) {
            switch (compensationResult) {
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice1Of3:
                    g.Invoke(choice2Of.Item);
                    break;
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 choice2Of2:
                    var item1 = choice2Of.Item;
                    var item2 = choice2Of2.Item;
                    // Both errors are kept, the main one first, so neither is lost.
                    var aggregateException = new AggregateException(item1, item2);
                    g.Invoke(aggregateException);
                    break;
                default:
                    // Only Choice3Of3 remains at this point, so the cast holds.
                    var choice3Of = (FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3)compensationResult;
                    g.Invoke(new Exception("Unexpected cancellation.", choice3Of.Item));
                    break;
            }
        }
        else {
            // Neither Choice1Of3 nor Choice2Of3 matched, so the main step was cancelled.
            var choice3Of = (FSharpChoice<TResult, TError, TCancel>.Choice3Of3)result;
            switch (compensationResult) {
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice1Of3:
                    onCancel.Invoke(choice3Of.Item);
                    break;
                case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError:
                    // A failing compensation turns the cancellation into an error.
                    g.Invoke(compensationError.Item);
                    break;
                default:
                    var choice3Of2 = (FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3)compensationResult;
                    g.Invoke(new Exception("Unexpected cancellation.", choice3Of2.Item));
                    break;
            }
        }
    }

    /// <summary>
    /// Starts the compensation and, once it ends, forwards its outcome with compResult to
    /// ResolveCompensatedOutcome. The null token option means F#'s default cancellation token is
    /// used rather than the parse's token.
    /// </summary>
    internal static void RunWithCompensation<TResult, TError, TCancel>(
        FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult,
        FSharpFunc<TResult, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
    {
        FSharpAsync.StartWithContinuations(compensation,
            FSharpFunc<Unit, Unit>.FromConverter(unitVar => {
                // Unit is represented as null, hence the null payload and the null returns.
                ResolveCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), f, g, onCancel);
                return null;
            }),
            FSharpFunc<Exception, Unit>.FromConverter(exn => {
                ResolveCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), f, g, onCancel);
                return null;
            }),
            FSharpFunc<OperationCanceledException, Unit>.FromConverter(exn => {
                ResolveCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), f, g, onCancel);
                return null;
            }),
            null);
    }

    /// <summary>
    /// Builds the callback that FSharpAsync.FromContinuations expects. It receives the success,
    /// error and cancellation continuations and starts computation under ct. In each of the three
    /// outcomes it runs the compensation through RunWithCompensation before calling exactly one
    /// continuation.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<DirectoryAppPropsFile, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildCancellableComputation(
        FSharpAsync<DirectoryAppPropsFile> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    {
        return FSharpFunc<Tuple<FSharpFunc<DirectoryAppPropsFile, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations => {
            var f = continuations.Item1;
            var g = continuations.Item2;
            var onCancel = continuations.Item3;
            FSharpAsync.StartWithContinuations(computation,
                FSharpFunc<DirectoryAppPropsFile, Unit>.FromConverter(x => {
                    RunWithCompensation(compensation, FSharpChoice<DirectoryAppPropsFile, Exception, OperationCanceledException>.NewChoice1Of3(x), f, g, onCancel);
                    return null;
                }),
                FSharpFunc<Exception, Unit>.FromConverter(exn => {
                    RunWithCompensation(compensation, FSharpChoice<DirectoryAppPropsFile, Exception, OperationCanceledException>.NewChoice2Of3(exn), f, g, onCancel);
                    return null;
                }),
                FSharpFunc<OperationCanceledException, Unit>.FromConverter(exn => {
                    RunWithCompensation(compensation, FSharpChoice<DirectoryAppPropsFile, Exception, OperationCanceledException>.NewChoice3Of3(exn), f, g, onCancel);
                    return null;
                }),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        });
    }
}
