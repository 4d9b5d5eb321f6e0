/*
 * Tree expansion commands: expand or collapse all, or expand modules, objects or pinned nodes.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Tree;

public enum ExpansionCommand
{
    ExpandAll,
    CollapseAll,
    ExpandModules,
    ExpandObjects,
    ExpandPinned
}
