/*
 * Step whose only state is a required protected flag, fixed once set.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class VariableDeclarationsStepViewModel : NodePathStepViewModel
{
  public required bool IsProtected { get; init; }
}
