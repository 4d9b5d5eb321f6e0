/*
 * Step with a name, three required flags and a type UIElement. As a WPF UIElement, that element
 * can have only one visual parent at a time.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class VariableStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required bool IsTextConstant { get; init; }
  public required bool IsLocal { get; init; }
  public required bool IsProtected { get; init; }
  public required UIElement TypeUI { get; init; }
}
