/*
 * Property step naming a referenced item, whose id may be null but must still be supplied.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class EnumLiteralPropertyStepViewModel : PropertyStepViewModelBase
{
	public required string ReferenceName { get; init; }
	public required int? ReferenceId { get; init; }
}
