using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Vallavan.Prism.Mvvm.MarkupExtensions;

/// <summary>
/// A value converter that XAML can use as a markup extension ({conv:TypeConverter}), so it needs no
/// resource entry; every use shares one instance of <typeparamref name="T"/>.
/// </summary>
public abstract class ConverterMarkupExtension<T> : MarkupExtension, IValueConverter
    where T : ConverterMarkupExtension<T>, new()
{
    private static readonly Lazy<T> instance = new(() => new T());

    public override object ProvideValue(IServiceProvider serviceProvider) => instance.Value;

    public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
}
