using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

/// <summary>
/// Step pairing a required name with a ready-built UIElement for its type.
/// </summary>
public sealed class SystemDefinedVariableStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required UIElement TypeUI { get; init; }
}
