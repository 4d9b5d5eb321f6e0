/*
 * Tree node showing a namespace caption, with no position and a line margin shifted twenty units
 * left.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using Vallavan.Prism.Mvvm.ViewModels.Tree;

using System.Windows;

public sealed class NamespaceCaptionViewModel : TreeNodeViewModel
{
    public required NamespaceNameViewModel Namespace { get; init; }
    public required string AlignsUnder { get; init; }

    public bool HasPosition
      => false;

    public Thickness LineMargin { get; }
      = new Thickness(-20, 0, 0, 0);
}
