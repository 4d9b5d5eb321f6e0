using Vallavan.Syntax;
using System;

namespace Vallavan.Semantics;

/// <summary>
/// Describes an error encountered while trying to resolve a link.
/// </summary>
[Serializable]
public sealed class LinkResolutionException : Exception
{
    /// <summary>
    /// The link at which the lookup failed.
    /// </summary>
    internal Link searchLink;

    public LinkResolutionException(string message, Link searchLink, Exception innerException) : base(message, innerException)
    {
        this.searchLink = searchLink;
    }
}
