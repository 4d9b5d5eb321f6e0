using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference;

/// <summary>The permission flags of a symbol document's permission entry as AL permission text.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PermissionString
{
    // Direct read, insert, modify, delete, execute; the same five bits shifted by five are the
    // indirect ones, written in lower case.
    private const string Letters = "RIMDX";

    /// <summary>The flags as letters, e.g. 1|2|4 gives "RIM" and 1|32 gives "Rr"; "" for none.</summary>
    public static string build(int flags)
    {
        var text = new StringBuilder();
        for (int i = 0; i < Letters.Length; i++)
        {
            if ((flags & (1 << i)) != 0)
                text.Append(Letters[i]);
            if ((flags & (1 << (i + Letters.Length))) != 0)
                text.Append(char.ToLowerInvariant(Letters[i]));
        }
        return text.ToString();
    }
}
