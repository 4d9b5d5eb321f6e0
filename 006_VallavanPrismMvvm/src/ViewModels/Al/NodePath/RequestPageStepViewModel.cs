/*
 * Step whose single required value is a keyword string, set once.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class RequestPageStepViewModel : NodePathStepViewModel
{
  public required string Keyword { get; init; }
}
