using System;
using System.Linq;
using Microsoft.FSharp.Collections;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// A prism path that parsed but breaks the step rules (PrismPathModule.assertValid); Errors lists
/// every broken rule.
/// </summary>
[Serializable]
public class PrismPathValidationException : Exception
{
    public PrismPathValidationException(FSharpList<PrismPathValidationError> errors)
        : base("Invalid prism path: " + string.Join(", ", errors.Select(e => e.ToString())))
    {
        Errors = errors;
    }

    public FSharpList<PrismPathValidationError> Errors { get; }
}
