/*
 * Implementers supply the text they place on the clipboard.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

public interface IClipboardTextFormattable
{
    string GetClipboardText();
}
