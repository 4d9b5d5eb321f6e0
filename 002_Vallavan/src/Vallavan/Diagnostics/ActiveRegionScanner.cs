using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;

namespace Vallavan.Diagnostics;

/// <summary>Recognises the header line that opens an AL object in a source file.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ActiveRegionScanner
{
    static readonly Regex header = new(
        @"^\s*(tableextension|table|pageextension|pagecustomization|page|codeunit|reportextension|report|query|xmlport|enumextension|enum|interface|permissionsetextension|permissionset|profileextension|profile|controladdin|entitlement|dotnet)\b",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <summary>The object keyword of a header line such as "table 50100 Customer", else ValueNone.</summary>
    public static FSharpValueOption<string> parseOBJECTHeaderLine(string line)
    {
        var m = header.Match(line);
        return m.Success ? FSharpValueOption<string>.NewValueSome(m.Groups[1].Value.ToLowerInvariant()) : FSharpValueOption<string>.ValueNone;
    }
}
