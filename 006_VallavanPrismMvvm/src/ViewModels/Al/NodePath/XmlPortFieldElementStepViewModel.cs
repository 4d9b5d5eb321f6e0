/*
 * Step whose only state is a required, init-only name string.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class XmlPortFieldElementStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
