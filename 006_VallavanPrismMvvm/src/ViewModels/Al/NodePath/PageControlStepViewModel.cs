/*
 * Carries a control step's name plus a sub-object type and name; the type must be assigned in the
 * initializer but may be null.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageControlStepViewModel : NodePathStepViewModel
{
  public required string Name { get; init; }
  public required ObjectType? SubObjectType { get; init; }
  public required string SubObjectName { get; init; }
}
