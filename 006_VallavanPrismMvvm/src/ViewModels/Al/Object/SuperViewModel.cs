/*
 * A tree node carrying a required Name that, like Spacer, reports HasPosition as false.
 */
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed class SuperViewModel : TreeNodeViewModel
{
    public required string Name { get; init; }

    public bool HasPosition => false;
}
