/*
 * Property step that carries a prebuilt UI element for its expression.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ExpressionPropertyStepViewModel : PropertyStepViewModelBase
{
	public required UIElement ExpressionUI { get; init; }
}
