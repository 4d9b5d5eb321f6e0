/*
 * Declares nothing beyond PropertyStepViewModelBase, so only the type distinguishes it.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PropertyStepViewModel : PropertyStepViewModelBase
{
}
