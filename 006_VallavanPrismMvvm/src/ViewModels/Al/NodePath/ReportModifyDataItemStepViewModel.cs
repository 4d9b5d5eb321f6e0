/*
 * Step holding only a required anchor name, fixed at initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportModifyDataItemStepViewModel : NodePathStepViewModel
{
  public required string AnchorName { get; init; }
}
