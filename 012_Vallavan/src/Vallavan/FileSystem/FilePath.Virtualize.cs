namespace Vallavan.FileSystem;

public readonly partial struct FilePath
{
    /// <summary>
    /// The path as the program names it: a path inside the packaged (redirected) copy of local
    /// application data is given under the logical local application data folder, so the same file
    /// has one name whether or not the program runs packaged. Other paths stay as they are.
    /// </summary>
    public FilePath Virtualize
    {
        get
        {
            var redirected = Vallavan.Basis.PrismEnv.VirtualizedLocalApplicationDataPath;
            if (redirected != null && item.StartsWith(redirected.Value, System.StringComparison.OrdinalIgnoreCase))
                return NewFilePath(Vallavan.Basis.PrismEnv.LocalApplicationDataPath + item.Substring(redirected.Value.Length));
            return this;
        }
    }
}
