/*
 * Step holding only a required name, assigned through an object initializer.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class XmlPortTextElementStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
