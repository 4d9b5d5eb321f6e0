/*
 * Base that gives each derived property step a required, init-only Name.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public abstract class PropertyStepViewModelBase : NodePathStepViewModel
{
  public required string Name { get; init; }
}
