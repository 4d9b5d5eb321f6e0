/*
 * Adds the two constructors of the partial SymbolIndexingException; the second also keeps the
 * message in a message field.
 */
using System;

namespace Vallavan.Index.Symbol;

public partial class SymbolIndexingException
{
    public SymbolIndexingException()
    {
    }

    public SymbolIndexingException(string message, Exception innerException) : base(message, innerException)
    {
        this.message = message;
    }
}
