/*
 * Step holding one required name, assigned only through an object initializer.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportLabelStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
