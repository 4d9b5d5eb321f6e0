/*
 * Step carrying a single required name, assigned only at initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class TriggerStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
