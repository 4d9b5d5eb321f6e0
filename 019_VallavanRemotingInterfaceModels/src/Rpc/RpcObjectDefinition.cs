namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Wire form of a cursor position; URI fields may arrive percent-escaped or blank.
/// </summary>
public sealed class RpcObjectDefinition
{
    /// <summary>
    /// A blank value is read as the URI "empty:".
    /// </summary>
    public string Workspace { get; set; }

    public string File { get; set; }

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
