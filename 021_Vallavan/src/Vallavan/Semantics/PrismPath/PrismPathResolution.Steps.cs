using Vallavan.Syntax.PrismPath;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    /// <summary>A path step of the given kind that names its node.</summary>
    internal static PrismPathStep NamedStep(PrismPathStepKind kind, string name) =>
        new PrismPathStep(kind, PrismPathStepValue.NewName(name));
}
