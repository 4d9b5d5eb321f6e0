/*
 * Exposes ObservableObject's protected notification and setter helpers as public methods, so other
 * code can raise change events or set backing fields through the toolkit's equality check and
 * notification.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels;

/// <summary>
/// The base view-model: public notification helpers and setters over the toolkit's
/// <see cref="ObservableObject"/>.
/// </summary>
public abstract class ViewModel : ObservableObject
{
    public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// Raises one notification per name, in the given order.
    /// </summary>
    public void OnPropertiesChanged(params ReadOnlySpan<string> propertyNames)
    {
        foreach (var propertyName in propertyNames)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public void OnPropertiesChanged(params string[] propertyNames)
    {
        foreach (var propertyName in propertyNames)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Whether the value changed is discarded; use SetAndThen when the caller needs to know.
    /// </summary>
    public void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        SetProperty(ref field, value, propertyName);
    }

    /// <summary>
    /// Returns true only when the new value differed, the field was updated and the change was
    /// notified.
    /// </summary>
    public bool SetAndThen<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        return SetProperty(ref field, value, propertyName);
    }
}
