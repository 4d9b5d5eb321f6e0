/*
 * Carries no data beyond EventArgs, so raising it is the whole message.
 */
using System;

namespace Vallavan.Prism.Mvvm
{
    public sealed class ObjectUnderCursorSelectionChangedEventArgs : EventArgs
    {
    }
}
