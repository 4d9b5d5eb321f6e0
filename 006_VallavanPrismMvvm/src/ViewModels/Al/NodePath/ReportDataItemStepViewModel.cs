/*
 * Step pairing a data item name with a ready-built UIElement for its type.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ReportDataItemStepViewModel : NodePathStepViewModel
{
  public required string DataItemName { get; init; }
  public required UIElement TypeUI { get; init; }
}
