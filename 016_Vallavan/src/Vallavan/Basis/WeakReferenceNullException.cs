using System;

namespace Vallavan.Basis;

/// <summary>Thrown when the target of a weak reference has been collected.</summary>
[Serializable]
public sealed class WeakReferenceNullException(string message) : Exception(message)
{
}
