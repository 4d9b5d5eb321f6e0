/*
 * Step holding an anchor name and a table name, both required and init-only.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportAddColumnsStepViewModel : NodePathStepViewModel
{
  public required string AnchorName { get; init; }
  public required string TableName { get; init; }
}
