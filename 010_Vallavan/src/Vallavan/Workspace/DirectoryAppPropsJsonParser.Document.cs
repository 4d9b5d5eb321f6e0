using System.Text.Json;

namespace Vallavan.Workspace;

public static partial class DirectoryAppPropsJsonParser {
    /// <summary>
    /// A whole parsed settings document: its root element read as parseRootElement reads it.
    /// </summary>
    public static DirectoryAppProps parseDocument(JsonDocument document) => parseRootElement(document.RootElement);
}
