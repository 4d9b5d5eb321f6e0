/*
 * Step carrying a single required name, immutable after initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class XmlPortTextAttributeStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
