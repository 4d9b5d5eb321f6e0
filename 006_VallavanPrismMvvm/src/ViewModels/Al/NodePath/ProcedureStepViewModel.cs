/*
 * Step with a name, an optional return-type element and an optional return name; HasReturnType
 * looks only at ReturnTypeUI, not at ReturnName.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ProcedureStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required UIElement? ReturnTypeUI { get; init; }
  public bool HasReturnType => ReturnTypeUI is not null;
  public required string? ReturnName { get; init; }
}
