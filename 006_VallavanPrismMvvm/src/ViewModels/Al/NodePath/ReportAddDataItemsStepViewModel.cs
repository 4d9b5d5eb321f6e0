/*
 * Step holding only a required anchor name, set at initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportAddDataItemsStepViewModel : NodePathStepViewModel
{
  public required string AnchorName { get; init; }
}
