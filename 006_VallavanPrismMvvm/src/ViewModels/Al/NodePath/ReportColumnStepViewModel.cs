/*
 * Step whose only state is a required name that cannot change later.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportColumnStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
