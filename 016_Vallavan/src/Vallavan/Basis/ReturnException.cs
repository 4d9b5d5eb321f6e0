using System;

namespace Vallavan.Basis;

/// <summary>
/// Thrown to leave a computation early, as a return would (for example out of a computation
/// expression); whoever runs the computation catches it and turns it into a result or an error.
/// </summary>
[Serializable]
public class ReturnException : Exception
{
    public ReturnException() : base("Return") { }

    public ReturnException(string message) : base(message) { }
}
