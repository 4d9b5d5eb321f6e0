/*
 * Supplies an immutable array of WPF key bindings.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

using System.Collections.Immutable;
using System.Windows.Input;

public interface IKeyBindingsProvider
{
    ImmutableArray<KeyBinding> KeyBindings { get; }
}
