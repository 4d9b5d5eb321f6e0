using System;

namespace Vallavan.SymbolReference.Parser;

/// <summary>A failure while turning a symbol document's element into syntax: the message summarises the element, the inner exception is the cause.</summary>
[Serializable]
public sealed class JsonSymbolObjectAstParserException : Exception
{
    public JsonSymbolObjectAstParserException(string message, Exception innerException) : base(message, innerException) { }
}
