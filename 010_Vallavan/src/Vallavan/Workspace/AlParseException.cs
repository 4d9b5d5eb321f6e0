/*
 * An exception that carries the list of AL parse errors and compares structurally over that list.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser.Common;

namespace Vallavan.Workspace;

/// <summary>The parse errors of an AL file that could not be parsed (the error result of its compilation unit).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Exception)]
public class AlParseException : Exception, IStructuralEquatable
{
    internal readonly FSharpList<IParseError> parseErrors;

    /// <summary>
    /// The message is the first error's short message. An empty list gives the fixed text instead,
    /// since Head would throw on it.
    /// </summary>
    public AlParseException(FSharpList<IParseError> parseErrors)
        : base(parseErrors.IsEmpty ? "The AL file could not be parsed." : parseErrors.Head.ShortMessage())
    {
        this.parseErrors = parseErrors;
    }

    public FSharpList<IParseError> ParseErrors => parseErrors;

    /// <summary>
    /// Returns the same list as ParseErrors.
    /// </summary>
    public FSharpList<IParseError> Data0 => parseErrors;

    /// <summary>
    /// Only the error lists are compared; message, stack trace and other Exception state play no
    /// part.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is AlParseException other && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, parseErrors, other.parseErrors);

    public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, parseErrors);
}
