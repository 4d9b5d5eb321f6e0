using System;

namespace Vallavan.Workspace;

/// <summary>An object that a lookup asked for is not in the workspace (or has no parsed body).</summary>
[Serializable]
public sealed class ObjectNotFoundException : Exception
{
    public ObjectNotFoundException(string message, QualifiableObjectReference reference, Exception innerException)
        : base(message, innerException) => Reference = reference;

    /// <summary>The object that was not found.</summary>
    public QualifiableObjectReference Reference { get; }
}
