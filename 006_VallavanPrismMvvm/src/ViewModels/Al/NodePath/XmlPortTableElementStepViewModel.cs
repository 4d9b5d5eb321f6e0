/*
 * Step pairing a table element name with a ready-built UIElement for its type.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class XmlPortTableElementStepViewModel : NodePathStepViewModel
{
  public required string TableElementName { get; init; }
  public required UIElement TypeUI { get; init; }
}
