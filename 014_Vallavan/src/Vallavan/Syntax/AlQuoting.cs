using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>Quoting of AL identifiers.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AlQuoting
{
    /// <summary>
    /// The name as written in AL source: unchanged when it is a plain identifier (a letter or
    /// underscore, then letters, digits and underscores), otherwise in double quotes.
    /// </summary>
    public static string quotedWhenRequired(string name)
    {
        if (name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && name.All(c => char.IsLetterOrDigit(c) || c == '_'))
        {
            return name;
        }
        return "\"" + name + "\"";
    }
}
