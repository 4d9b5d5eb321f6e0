/*
 * Step holding one required name, fixed once the initializer finishes.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class XmlPortFieldAttributeStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
