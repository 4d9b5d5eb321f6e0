/*
 * Step pairing a required name with a required table name, both set once.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class QueryDataItemStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required string TableName { get; init; }
}
