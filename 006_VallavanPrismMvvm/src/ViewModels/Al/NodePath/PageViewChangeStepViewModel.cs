/*
 * Step with an anchor name, extra names and a link id. HasAdditionalNames is true as soon as the
 * immutable array holds at least one entry.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageViewChangeStepViewModel : NodePathStepViewModel
{
  public required string AnchorName { get; init; }
  public required ImmutableArray<string> AdditionalNames { get; init; }
  public bool HasAdditionalNames => AdditionalNames.Length > 0;
  public required string LinkId { get; init; }
}
