namespace Vallavan.Workspace;

public abstract partial class WorkspaceSourceRef
{
    /// <summary>
    /// The workspace as a report header names it: the path the source was opened from, or for a
    /// bare file provider the provider's own text.
    /// </summary>
    public string Descriptor => SourcePath is { Value: var path } ? path.Name : ((FileProvider)this).Item.ToString();
}
