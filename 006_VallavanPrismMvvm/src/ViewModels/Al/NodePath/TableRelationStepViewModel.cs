/*
 * Step holding a table name and a field name, both required and init-only.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class TableRelationStepViewModel : NodePathStepViewModel
{
  public required string TableName { get; init; }
  public required string FieldName { get; init; }
}
