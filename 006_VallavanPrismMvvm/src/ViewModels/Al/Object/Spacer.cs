/*
 * A tree node with nothing of its own beyond reporting HasPosition as false.
 */
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed class Spacer : TreeNodeViewModel
{
    public bool HasPosition => false;
}
