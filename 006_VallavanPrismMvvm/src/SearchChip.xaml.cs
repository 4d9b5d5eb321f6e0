/*
 * A WPF user control that keeps its state in three dependency properties: a label string, popup
 * content of any type and a popup minimum width. Each CLR property only forwards to GetValue and
 * SetValue, so values from bindings, styles or code share one store. The constructor's
 * InitializeComponent loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// Pill-shaped filter trigger button. Click to open the attached popup. Hosts an arbitrary
/// popup body.
/// </summary>
public partial class SearchChip : UserControl
{
    /// <summary>
    /// The empty-string default keeps the Label getter's cast returning a non-null string until
    /// null is set explicitly.
    /// </summary>
    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof( Label ),
        typeof( string ),
        typeof( SearchChip ),
        new PropertyMetadata( string.Empty ) );

    public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
        nameof( PopupContent ),
        typeof( object ),
        typeof( SearchChip ),
        new PropertyMetadata( default ) );

    /// <summary>
    /// The default must be a double literal, because a value of another type such as 220 would make
    /// this registration throw.
    /// </summary>
    public static readonly DependencyProperty PopupMinWidthProperty = DependencyProperty.Register(
        nameof( PopupMinWidth ),
        typeof( double ),
        typeof( SearchChip ),
        new PropertyMetadata( 220.0 ) );

    public SearchChip()
    {
        InitializeComponent();
    }

    public string Label
    {
        get => (string) base.GetValue( LabelProperty );
        set => base.SetValue( LabelProperty, value );
    }

    /// <summary>
    /// Content rendered inside the popup.
    /// </summary>
    public object? PopupContent
    {
        get => base.GetValue( PopupContentProperty );
        set => base.SetValue( PopupContentProperty, value );
    }

    public double PopupMinWidth
    {
        get => (double) base.GetValue( PopupMinWidthProperty );
        set => base.SetValue( PopupMinWidthProperty, value );
    }
}
