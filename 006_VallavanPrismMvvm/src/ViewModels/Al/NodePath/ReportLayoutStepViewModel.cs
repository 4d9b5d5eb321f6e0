/*
 * Step carrying just a required name, immutable after construction.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportLayoutStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
