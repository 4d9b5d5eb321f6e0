/*
 * Whether an obsolete-state filter accepts or rejects; Accept is the default.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public enum ObsoleteStateFilterKind
{
    Accept,
    Reject
}
