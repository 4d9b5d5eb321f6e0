/*
 * Step made of four required, init-only strings: a name, a data item table name, a field name and
 * a method name.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class QueryColumnStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required string DataItemTableName { get; init; }
  public required string FieldName { get; init; }
  public required string MethodName { get; init; }
}
