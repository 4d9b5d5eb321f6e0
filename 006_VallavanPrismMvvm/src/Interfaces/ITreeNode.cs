namespace Vallavan.Prism.Mvvm.Interfaces;

/// <summary>
/// A node of a tree shown as a list: its parent (null at the root) and whether its children show.
/// </summary>
public interface ITreeNode
{
    ITreeNode? Parent { get; }

    bool IsExpanded { get; set; }
}
