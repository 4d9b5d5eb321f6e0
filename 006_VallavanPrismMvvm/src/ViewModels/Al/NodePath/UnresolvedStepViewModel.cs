/*
 * Step carrying a required message string in place of resolved data.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class UnresolvedStepViewModel : NodePathStepViewModel
{
  public required string Message { get; init; }
}
