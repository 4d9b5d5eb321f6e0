/*
 * Node-path step that carries a prebuilt UI element for an expression.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class AssignStepViewModel : NodePathStepViewModel
{
	public required UIElement ExpressionUI { get; init; }
}
