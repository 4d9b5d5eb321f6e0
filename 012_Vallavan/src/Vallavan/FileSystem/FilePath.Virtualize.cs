namespace Vallavan.FileSystem;

public readonly partial struct FilePath
{
    /// <summary>
    /// The root that Virtualize names paths under relative to: the workspace a canonical dump is
    /// being written of, for that run (unset elsewhere).
    /// </summary>
    public static readonly System.Threading.AsyncLocal<string> VirtualRoot = new();

    /// <summary>
    /// The path as the program names it: a path inside the packaged (redirected) copy of local
    /// application data is given under the logical local application data folder, so the same file
    /// has one name whether or not the program runs packaged; a path under VirtualRoot is given
    /// relative to it (the root itself as ""), so records stay comparable across machines and
    /// folders. Other paths stay as they are.
    /// </summary>
    public FilePath Virtualize
    {
        get
        {
            var redirected = Vallavan.Basis.PrismEnv.VirtualizedLocalApplicationDataPath;
            var path = redirected != null && item.StartsWith(redirected.Value, System.StringComparison.OrdinalIgnoreCase)
                ? Vallavan.Basis.PrismEnv.LocalApplicationDataPath + item.Substring(redirected.Value.Length)
                : item;
            var root = VirtualRoot.Value?.TrimEnd('/', '\\');
            if (string.IsNullOrEmpty(root) || !path.StartsWith(root, System.StringComparison.OrdinalIgnoreCase))
                return NewFilePath(path);
            if (path.Length == root.Length)
                return NewFilePath("");
            return path[root.Length] is '/' or '\\' ? NewFilePath(path.Substring(root.Length + 1)) : NewFilePath(path);
        }
    }
}
