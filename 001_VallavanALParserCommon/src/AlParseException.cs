using System;
using System.Linq;
using Microsoft.FSharp.Collections;

namespace Vallavan.ALParser.Common;

/// <summary>
/// A compilation unit that failed to parse, carrying the parse errors (the workspace keeps it as
/// the unit's error result; the index logs the head error's position, the parse-errors report
/// writes one line per error).
/// </summary>
[Serializable]
public class AlParseException : Exception
{
    public AlParseException(FSharpList<IParseError> parseErrors)
        : base(string.Join(Environment.NewLine, parseErrors.Select(e => e.ShortMessage())))
    {
        ParseErrors = parseErrors;
    }

    public FSharpList<IParseError> ParseErrors { get; }
}
