/*
 * Contravariant progress sink that adds a Complete call to IProgress reporting.
 */
using System;

namespace Vallavan.Prism.Mvvm.Interfaces;

public interface ICompleteProgress<in T> : IProgress<T>
{
    void Complete();
}
