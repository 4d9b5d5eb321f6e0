using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

/// <summary>
/// Step holding only a ready-built UIElement for an expression, set at initialization.
/// </summary>
public sealed class WithDoStepViewModel : NodePathStepViewModel
{
  public required UIElement ExpressionUI { get; init; }
}
