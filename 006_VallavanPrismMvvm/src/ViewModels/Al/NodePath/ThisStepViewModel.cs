/*
 * Step whose only state is a required name, immutable once constructed.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ThisStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
