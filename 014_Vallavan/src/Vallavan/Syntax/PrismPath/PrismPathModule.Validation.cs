using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core.CompilerServices;

namespace Vallavan.Syntax.PrismPath;

public static partial class PrismPathModule
{
    /// <summary>
    /// Validate the steps below an object (a path after Localize): no step may be an object kind
    /// or DataType, an Overload step must carry an index, every other step a name. An empty list
    /// means the path is valid; the empty path is valid here (it names the object itself).
    /// </summary>
    public static FSharpList<PrismPathValidationError> validateLocal(PrismPath path)
    {
        var errors = new ListCollector<PrismPathValidationError>();
        for (var list = path.steps; list.TailOrNull is FSharpList<PrismPathStep> rest; list = rest)
        {
            var step = list.HeadOrDefault;
            if (Typex_PrismPathStepKind.IsValidInitialKind(step.Kind))
                errors.Add(PrismPathValidationError.IllegalLocalStepKind);

            if (step.Kind == PrismPathStepKind.Overload)
            {
                if (step.Value is not PrismPathStepValue.Index)
                    errors.Add(PrismPathValidationError.OverloadStepMustHaveIndexValue);
            }
            else if (step.Value is not PrismPathStepValue.Name)
            {
                errors.Add(PrismPathValidationError.StepMustHaveNameValue);
            }
        }
        return errors.Close();
    }

    /// <summary>
    /// Throw <see cref="PrismPathValidationException"/> with every error validateGlobal finds.
    /// </summary>
    public static void assertValid(PrismPath path)
    {
        var errors = validateGlobal(path);
        if (errors.TailOrNull is not null)
            throw new PrismPathValidationException(errors);
    }
}
