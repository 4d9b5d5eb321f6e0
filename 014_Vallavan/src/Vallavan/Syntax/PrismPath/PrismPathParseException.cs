using System;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// A prism path URI that cannot be read: not a prism URI, an unknown step kind, a bad overload
/// index. The message says which.
/// </summary>
[Serializable]
public class PrismPathParseException : Exception
{
    public PrismPathParseException(string message) : base(message) { }

    public PrismPathParseException(string message, Exception innerException) : base(message, innerException) { }
}
