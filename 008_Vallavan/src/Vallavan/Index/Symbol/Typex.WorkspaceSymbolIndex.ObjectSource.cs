using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>
    /// The source of one object: its slice of the compilation unit file's text, with the offset at
    /// which it starts in the file. Positions and declaration ranges the index keeps for the
    /// object's members count from that offset. An object the index holds no span for gets the
    /// whole file at offset 0.
    /// </summary>
    public static FSharpAsync<SourceFileInfo> LoadObjectSourceAsync(WorkspaceSymbolIndex @this, int symbol) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(LoadSourceFileAsync(@this, symbol),
            FuncConvert.FromFunc<SourceFileInfo, FSharpAsync<SourceFileInfo>>(file =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(file.Source.ReadTextAsync(),
                    FuncConvert.FromFunc<string, FSharpAsync<SourceFileInfo>>(text =>
                    {
                        int start = 0, stop = text.Length;
                        if (@this.TryAlObject(symbol) is { Value: var found })
                        {
                            start = Math.Clamp(found.Item2.StartPosition.StartIndex, 0, text.Length);
                            stop = Math.Clamp(found.Item2.StopPosition.StopIndex + 1, start, text.Length);
                        }
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new SourceFileInfo(
                            file.FileStamp, Source.NewText(text.Substring(start, stop - start)), start, file.Symbol, file.ModuleId));
                    }))));
}
