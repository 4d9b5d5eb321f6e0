using System;
using System.Collections.Frozen;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// Parse and apply prism path <see cref="Uri"/> strings.
/// </summary>
///
/// <remarks>
/// Path URIs have the following syntax:
///
/// <c>prism:&lt;kind&gt;/&lt;value&gt;(/&lt;kind&gt;/&lt;value&gt;)*</c>
///
/// Each <c>&lt;value&gt;</c> segment is percent-encoded with <c>%20</c>
/// for spaces.
/// </remarks>
[RequireQualifiedAccess]
public static partial class PrismPathModule
{

    /// <summary>
    /// Convert a PrismPathStepKind to its URI name.
    /// </summary>
    private static string stepKindToUriName(PrismPathStepKind x) =>
        Typex_PrismPathStepKind.GetName(x);

    /// <summary>
    /// The regex runs on the raw string before decoding, so every value must be a non-empty run
    /// without '/' or whitespace, and kinds and values must come in pairs; a trailing kind with no
    /// value is rejected here.
    /// </summary>
    public const string UriRegex =
        @"^prism:[A-Za-z][A-Za-z0-9]*/[^/\s]+(?:/[A-Za-z][A-Za-z0-9]*/[^/\s]+)*$";

    /// <summary>
    /// Overload indices are 1-based; a step with this index is treated as implicit and dropped by
    /// withoutFirstOverload.
    /// </summary>
    public const int FirstOverloadIndex = 1;

    /// <summary>
    /// True only for an Overload step whose value is an Index equal to 1; an Overload step holding
    /// a Name never matches.
    /// </summary>
    internal static bool IsFirstOverloadStep(PrismPathStep step)
    {
        var k = step.kind;
        var v = step.Value;
        if (k == PrismPathStepKind.Overload)
        {
            if (v is PrismPathStepValue.Index idx)
                return idx.index == FirstOverloadIndex;
        }
        return false;
    }

    /// <summary>
    /// Strip implicit first-overload indices from a prism path.
    /// </summary>
    public static PrismPath withoutFirstOverload(PrismPath path) =>
        new PrismPath(ListModule.Filter(FSharpFunc<PrismPathStep, bool>.FromConverter(x => !IsFirstOverloadStep(x)), path.steps));

    /// <summary>
    /// Built once from UriRegex, so the pattern in error messages always matches the one applied.
    /// </summary>
    internal static Regex uriRegex { get; } = new Regex(UriRegex, RegexOptions.Compiled);

    /// <summary>
    /// Keyed by the URI name of every enum member; two members sharing a name would make
    /// ToFrozenDictionary throw at type initialisation.
    /// </summary>
    public static FrozenDictionary<string, PrismPathStepKind> stepKindUriNameToValue { get; } =
        Enum.GetValues<PrismPathStepKind>().ToFrozenDictionary(
            x => stepKindToUriName(x));

    /// <summary>
    /// Lookup is case-sensitive, since the dictionary uses the default string comparer.
    /// </summary>
    public static FSharpValueOption<PrismPathStepKind> tryParseStepKindUriName(ReadOnlySpan<char> name)
    {
        string s = name.ToString();
        if (stepKindUriNameToValue.TryGetValue(s, out var result))
            return FSharpValueOption<PrismPathStepKind>.NewValueSome(result);
        else
            return FSharpValueOption<PrismPathStepKind>.ValueNone;
    }

    /// <summary>
    /// Validate a prism path.
    ///
    /// <para>
    /// If this function returns an empty list, then the path is valid.
    /// </para>
    ///
    /// <para>
    /// The list of validation errors may otherwise be used to give
    /// graceful feedback for problems with an invalid path.
    /// </para>
    /// </summary>
    public static FSharpList<PrismPathValidationError> validateGlobal(PrismPath path)
    {
        var errors = new ListCollector<PrismPathValidationError>();

        var steps = path.steps;
        // An empty F# list has a null tail, so this detects a path with no steps.
        if (steps.TailOrNull is null)
        {
            errors.Add(PrismPathValidationError.AtLeastOneStepRequired);
        }
        else
        {
            var first = steps.HeadOrDefault;
            // Only the first step is checked against the initial-kind rules; the remaining steps
            // go to validateLocal.
            if (!Typex_PrismPathStepKind.IsValidInitialKind(first.kind))
                errors.Add(PrismPathValidationError.IllegalInitialStepKind);

            if (first.Value is PrismPathStepValue.Index)
                errors.Add(PrismPathValidationError.InitialStepMustHaveNameValue);

            errors.AddMany(validateLocal(new PrismPath(steps.TailOrNull)));
        }

        return errors.Close();
    }

    /// <summary>
    /// Parse a prism path.
    /// </summary>
    public static PrismPath parseUri(Uri uri, bool validate)
    {
        if (!uri.IsAbsoluteUri)
        {
            throw new PrismPathParseException("URI must be absolute");
        }

        if (!StringComparer.OrdinalIgnoreCase.Equals("prism", uri.Scheme))
        {
            throw new PrismPathParseException("URI must use the prism scheme");
        }

        // Walk the URI segments collecting steps
        var steps = FSharpList<PrismPathStep>.Empty;
        FSharpOption<PrismPathStepKind> currentKind = null;
        FSharpOption<PrismPathStepValue> currentValue = null;

        // Segments come paired: an even position gives a kind, the next gives its value, and the
        // pair becomes one step.
        foreach (var path in uri.Segments)
        {
            // Uri.Segments keeps the trailing '/' on every segment except the last, so it is
            // trimmed before decoding.
            var rawSegment = path.AsSpan();
            if (rawSegment.EndsWith("/"))
                rawSegment = rawSegment[..^1];
            // Decoding happens per segment after splitting, so an encoded '%2F' stays inside its
            // value rather than splitting it.
            var segment = Uri.UnescapeDataString(rawSegment.ToString()).AsSpan();

            if (currentKind is null)
            {
                // Expecting a step kind
                var parsedKind = tryParseStepKindUriName(segment);
                if (parsedKind.IsNone)
                    throw new PrismPathParseException($"Unknown navigation step kind: \"{segment.ToString()}\"");

                currentKind = FSharpOption<PrismPathStepKind>.Some(parsedKind.Value);
            }
            else
            {
                // Expecting a step value
                switch (currentKind.Value)
                {
                    // Overload values must parse as integers; every other kind keeps its decoded
                    // text as a name.
                    case PrismPathStepKind.Overload:
                      if (int.TryParse(segment, out var index))
                          currentValue = FSharpOption<PrismPathStepValue>.Some(PrismPathStepValue.NewIndex(index));
                      else throw new PrismPathParseException($"Invalid overload index: {segment.ToString()}");
                      break;

                    default:
                      currentValue = FSharpOption<PrismPathStepValue>.Some(PrismPathStepValue.NewName(segment.ToString()));
                    break;
                }

                // Steps are prepended as they are read and reversed after the loop, keeping the
                // build linear.
                steps = FSharpList<PrismPathStep>.Cons(new PrismPathStep(currentKind.Value, currentValue.Value), steps);

                // Resetting the kind makes the next segment be read as a kind again.
                currentKind = null;
            }
        }

        // A kind left without a value adds no step, so a URI made only of a kind fails here.
        if (steps.Length == 0)
            throw new PrismPathParseException("URI is empty");

        var orderedSteps = ListModule.Reverse(steps);

        var path_ = new PrismPath(orderedSteps);

        // With validate false, a path that parses but breaks the kind rules is still returned.
        if (validate)
        {
            // Will throw if invalid
            assertValid(path_);
        }

        return path_;
    }

    /// <summary>
    /// Parse a prism path from a URI string.
    /// </summary>
    public static PrismPath parseUriString(string uriString, bool validate)
    {
        if (uriString is null)
            throw new PrismPathParseException("URI is required");

        if (string.IsNullOrWhiteSpace(uriString))
            throw new PrismPathParseException("URI is empty");

        PrismPath parsePathInner()
        {
            // The pattern is checked first so that malformed input gets the message with the
            // expected form rather than a lower-level URI error.
            if (!uriRegex.IsMatch(uriString))
                throw new PrismPathParseException(
                    $"URI '{uriString}' does not match the prism path pattern: {UriRegex}. Expected form: 'prism:<kind>/<value>(/<kind>/<value>)*' (e.g. 'prism:codeunit/full%20codeunit/procedure/foo'). Obtain a valid prismPathUri from find_symbols rather than constructing one.");

            // A valid prism path is a well-formed absolute URI with no fragment or
            // query component. Check mechanically—before any decoding—so a '#' or '?'
            // inside a name is not silently swallowed as a URI boundary. Steps are
            // therefore always '/'-separated and root-only.
            if (uriString.IndexOfAny(['#', '?']) >= 0)
                throw new PrismPathParseException(
                    $"URI '{uriString}' contains a '#' or '?' — a prism path has no fragment or query. Percent-encode the character (%23, %3F) if it is part of a name, or take the prismPathUri from a tool result rather than constructing one.");

            // Surface a clear diagnostic for RFC 3986 violations—spaces must be
            // encoded as %20 (not raw ' '), '"'/backtick/'<'/'>' must be
            // percent-encoded, etc.—before Uri.TryCreate silently quotes them.
            if (!Uri.IsWellFormedUriString(uriString, UriKind.Absolute))
                throw new PrismPathParseException(
                    $"URI '{uriString}' is not well-formed (RFC 3986). Check URL-encoding of spaces (use %20) and special characters.");

            // Reached only after IsWellFormedUriString passed, so failure here is not expected in
            // normal input.
            if (!Uri.TryCreate(uriString, UriKind.Absolute, out var uri))
                throw new PrismPathParseException(
                    $"URI '{uriString}' could not be parsed as an absolute URI.");
            return parseUri(uri, validate);
        }
        return parsePathInner();
    }
}
