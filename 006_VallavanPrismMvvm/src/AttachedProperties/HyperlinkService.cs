/*
 * Lets a Hyperlink hand its target to Shell.openResource instead of navigating inside WPF. Setting
 * IsExternal to true subscribes a RequestNavigate handler, and setting it to false removes it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

public static class HyperlinkService
{
    public static readonly DependencyProperty IsExternalProperty =
        DependencyProperty.RegisterAttached(nameof(IsExternalProperty).Replace("Property", ""),
        typeof(bool), typeof(HyperlinkService), new UIPropertyMetadata(false, OnIsExternalChanged));

    public static bool GetIsExternal(DependencyObject obj) { return (bool)obj.GetValue(IsExternalProperty); }
    public static void SetIsExternal(DependencyObject obj, bool value) { obj.SetValue(IsExternalProperty, value); }

    private static void OnIsExternalChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is not Hyperlink link)
            return;
        // Property-changed callbacks fire only when the value changes, so repeated true values
        // never subscribe the handler twice.
        if (args.NewValue is bool value && value)
            link.RequestNavigate += Hyperlink_RequestNavigate;
        else
            link.RequestNavigate -= Hyperlink_RequestNavigate;
    }

    private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        Shell.openResource(e.Uri.AbsoluteUri);
        // Marking the event handled keeps any navigation host from also acting on it.
        e.Handled = true;
    }
}
