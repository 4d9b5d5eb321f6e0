/*
 * Node-path step pairing a prebuilt left-hand UI element with a right-hand name.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DotStepViewModel : NodePathStepViewModel
{
	public required UIElement LhsUI { get; init; }
	public required string RhsName { get; init; }
}
