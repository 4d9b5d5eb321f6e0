/*
 * Step holding only a ready-built UIElement for a type, with no name.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class TypeDefinitionStepViewModel : NodePathStepViewModel
{
  public required UIElement TypeUI { get; init; }
}
