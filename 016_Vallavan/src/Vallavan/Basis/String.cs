namespace Vallavan.Basis;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

/// <summary>
/// Callers must write String.joinLines, which keeps the name apart from System.String.
/// </summary>
[RequireQualifiedAccess]
public static class String
{
    ///<summary>Joins the lines with the platform's newline.</summary>
    public static string joinLines(IEnumerable<string> lines) => string.Join(System.Environment.NewLine, lines);
}
