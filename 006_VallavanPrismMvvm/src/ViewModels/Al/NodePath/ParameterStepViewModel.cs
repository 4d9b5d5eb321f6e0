/*
 * Step holding a parameter name, a ready-built UIElement for its type and a by-reference flag.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ParameterStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required UIElement TypeUI { get; init; }
  public required bool IsByReference { get; init; }
}
