/*
 * Step holding one required name, fixed once the initializer completes.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageTriggerEventStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
}
