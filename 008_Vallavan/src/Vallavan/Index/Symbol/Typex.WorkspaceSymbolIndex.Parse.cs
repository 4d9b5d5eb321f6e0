using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>The qualified name of a graph node: an indexed object's name, or a syntactic reference's name.</summary>
    public static FSharpValueOption<QualifiedName> TryGetQualifiedName(WorkspaceSymbolIndex @this, ObjectGraphNode node) => node switch
    {
        ObjectGraphNode.Symbolic { item: var symbol } => @this.Object(symbol).TryQualifiedName,
        ObjectGraphNode.Syntactic { item: var reference } => Typex_Reference.TryGetQualifiedName(reference.Reference),
        _ => FSharpValueOption<QualifiedName>.ValueNone,
    };

    /// <summary>
    /// Parses the object's file with the index's parser, under its module's preprocessor symbols,
    /// and picks the body declared at the object's start offset; a file that no longer parses, or
    /// no longer holds the object, throws.
    /// </summary>
    internal static AlObject ParseObject(WorkspaceSymbolIndex @this, int symbol, SourceFileInfo source)
    {
        AlObjectInfo objectInfo = @this.objectInfoBySymbol[symbol];
        CompilationUnitInfo unit = @this.compilationUnitsByObject[symbol];
        FSharpSet<PreprocessorSymbol> symbols = @this.modulesByGuid.TryGetValue(source.ModuleId, out Module module)
            ? module.PreprocessorSymbols
            : SetModule.Empty<PreprocessorSymbol>();
        ParsedCompilationUnitFile parsed = @this.Parser.Invoke(Tuple.Create(source, symbols, unit.CompilerDirectives));
        if (parsed.File.CompilationUnit.IsError)
            throw parsed.File.CompilationUnit.ErrorValue;
        int start = objectInfo.StartPosition.StartIndex;
        return parsed.Bodies.FirstOrDefault(body => Typex_WorkspaceFile.ToObjectInfo(body, parsed.File.Filestamp).StartPosition.StartIndex == start)
            ?? throw new InvalidOperationException($"{objectInfo.NameReference} is no longer in {source.FileStamp.Path.Name}");
    }
}
