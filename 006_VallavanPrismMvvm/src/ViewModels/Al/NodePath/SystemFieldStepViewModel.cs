using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

/// <summary>
/// Step with a numeric field number, a name and a UIElement for its type, all required.
/// </summary>
public sealed class SystemFieldStepViewModel : NodePathStepViewModel
{
  public required int Number { get; init; }
  public required string Name { get; init; }
  public required UIElement TypeUI { get; init; }
}
