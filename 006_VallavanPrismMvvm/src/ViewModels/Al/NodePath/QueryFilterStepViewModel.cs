/*
 * Step carrying a single required name, set in the object initializer.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class QueryFilterStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
