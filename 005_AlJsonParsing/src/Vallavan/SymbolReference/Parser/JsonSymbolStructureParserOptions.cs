using System;
using Microsoft.FSharp.Core;

namespace Vallavan.SymbolReference.Parser;

/// <summary>How JsonSymbolStructureParser reads a document: whether objects get a reference by their name.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class JsonSymbolStructureParserOptions
{
    internal readonly bool useLowercaseKeyNames;

    public JsonSymbolStructureParserOptions(bool useLowercaseKeyNames)
    {
        this.useLowercaseKeyNames = useLowercaseKeyNames;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool UseLowercaseKeyNames => useLowercaseKeyNames;
}
