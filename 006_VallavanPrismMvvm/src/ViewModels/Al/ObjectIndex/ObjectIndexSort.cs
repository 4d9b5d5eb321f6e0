/*
 * Four sort orders for the object index; Publisher is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public enum ObjectIndexSort
{
    Publisher,
    Name,
    Id,
    Topology
}
