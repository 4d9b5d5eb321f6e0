/*
 * Step with no members; only its type tells it apart from others.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ScopeStepViewModel : NodePathStepViewModel
{
}
