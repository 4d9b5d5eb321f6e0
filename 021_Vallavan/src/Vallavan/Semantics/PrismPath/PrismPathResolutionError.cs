using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Semantics.PrismPath;

/// <summary>
/// Why a prism path did not resolve: the path failed validation, its text did not parse, or it
/// matched more than one node. A path that is valid but matches nothing is not an error (Ok None).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class PrismPathResolutionError
{
    public static class Tags
    {
        public const int ValidationError = 0;
        public const int SyntaxError = 1;
        public const int Ambiguous = 2;
    }

    internal PrismPathResolutionError(int tag) { Tag = tag; }

    public int Tag { get; }

    public static PrismPathResolutionError NewValidationError(FSharpList<PrismPathValidationError> item) => new ValidationError(item);
    public static PrismPathResolutionError NewSyntaxError(Exception item) => new SyntaxError(item);
    public static PrismPathResolutionError Ambiguous { get; } = new _Ambiguous();

    public bool IsValidationError => Tag == Tags.ValidationError;
    public bool IsSyntaxError => Tag == Tags.SyntaxError;
    public bool IsAmbiguous => Tag == Tags.Ambiguous;

    [Serializable]
    public sealed class ValidationError : PrismPathResolutionError
    {
        internal ValidationError(FSharpList<PrismPathValidationError> item) : base(Tags.ValidationError) { Item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public FSharpList<PrismPathValidationError> Item { get; }
    }

    [Serializable]
    public sealed class SyntaxError : PrismPathResolutionError
    {
        internal SyntaxError(Exception item) : base(Tags.SyntaxError) { Item = item; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Exception Item { get; }
    }

    [Serializable]
    internal sealed class _Ambiguous : PrismPathResolutionError
    {
        internal _Ambiguous() : base(Tags.Ambiguous) { }
    }
}
