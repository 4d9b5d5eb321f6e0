/*
 * Settable selection flag for items that can be selected.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

public interface ISelectable
{
    bool IsSelected { get; set; }
}
