using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public sealed class ObjectDefinition
{
    public ObjectDefinition(RpcObjectDefinition rpcObjectDefinition)
    {
        // Blank locations become "empty:" so both Uri constructors below always have a parsable
        // value.
        var rawWorkspace = string.IsNullOrWhiteSpace(rpcObjectDefinition.Workspace)
                               ? "empty:" : rpcObjectDefinition.Workspace;
        var rawFile = string.IsNullOrWhiteSpace(rpcObjectDefinition.File) ? "empty:" : rpcObjectDefinition.File;

        WorkspaceUri = new Uri(Uri.UnescapeDataString(rawWorkspace));
        FileUri = new Uri(Uri.UnescapeDataString(rawFile));
        // Position fields are copied unchanged; no range checks are applied to line, character or
        // offset.
        Line = rpcObjectDefinition.Line;
        Character = rpcObjectDefinition.Character;
        Word = rpcObjectDefinition.Word;
        WordOffset = rpcObjectDefinition.WordOffset;
    }

    /// <summary>
    /// Line, Character and Word keep their defaults of zero, zero and null here; only the location
    /// and offset are set.
    /// </summary>
    public ObjectDefinition(Uri workspace, Uri file = null, int wordOffset = 0)
    {
        WorkspaceUri = workspace;
        FileUri = file;
        WordOffset = wordOffset;
    }

    /// <summary>
    /// A null FileUri, the default from the short constructor, is sent as an empty string.
    /// </summary>
    public RpcObjectDefinition ToRpc() => new()
    {
        Workspace = WorkspaceUri.ToString() ?? "",
        File = FileUri?.ToString() ?? "",
        Line = Line,
        Character = Character,
        Word = Word,
        WordOffset = WordOffset
    };

    public Uri WorkspaceUri { get; set; }

    public Uri FileUri { get; set; }

    /// <summary>
    ///     Zero-based line number in the source editor.
    /// </summary>
    public int Line { get; set; }

    /// <summary>
    ///     Zero-based character position in the source editor.
    /// </summary>
    public int Character { get; set; }

    /// <summary>
    ///     The word under cursor.
    /// </summary>
    public string Word { get; set; }

    /// <summary>
    ///     Character offset for cursor position, when multiple words is used.
    /// </summary>
    public int WordOffset { get; set; }
}
