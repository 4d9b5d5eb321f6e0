using System;
using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference.Parser;

/// <summary>A type name of a symbol document as read: the name and its optional length, e.g. "Code[20]".</summary>
[Serializable]
public sealed class TypeToken
{
    internal readonly string typeName;
    internal readonly FSharpOption<int> dimension;

    public TypeToken(string name, FSharpOption<int> length)
    {
        typeName = name;
        dimension = length;
    }

    /// <summary>The length given in brackets; none for a type without one.</summary>
    public FSharpOption<int> DimensionOpt => dimension;
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class TypeTokenParser
{
    /// <summary>
    /// Reads "Name" or "Name[length]" (surrounding blanks allowed); none for any other text, such
    /// as an empty name or a length that is not a number.
    /// </summary>
    public static FSharpValueOption<TypeToken> tryParse(ReadOnlySpan<char> text)
    {
        text = text.Trim();
        int open = text.IndexOf('[');
        if (open < 0)
            return text.IsEmpty ? FSharpValueOption<TypeToken>.ValueNone : FSharpValueOption<TypeToken>.NewValueSome(new TypeToken(text.ToString(), FSharpOption<int>.None));
        var name = text.Slice(0, open).Trim();
        var rest = text.Slice(open + 1);
        if (name.IsEmpty || rest.Length < 2 || rest[rest.Length - 1] != ']' || !int.TryParse(rest.Slice(0, rest.Length - 1).Trim(), out int length))
            return FSharpValueOption<TypeToken>.ValueNone;
        return FSharpValueOption<TypeToken>.NewValueSome(new TypeToken(name.ToString(), FSharpOption<int>.Some(length)));
    }
}
