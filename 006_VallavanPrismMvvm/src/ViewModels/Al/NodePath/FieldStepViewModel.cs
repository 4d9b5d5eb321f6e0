/*
 * Node-path step for a field, holding its number, its name and a prebuilt UI element that shows
 * its type.
 */
using System.Windows;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class FieldStepViewModel : NodePathStepViewModel
{
	public required int Number { get; init; }
	public required string Name { get; init; }
	public required UIElement TypeUI { get; init; }
}
