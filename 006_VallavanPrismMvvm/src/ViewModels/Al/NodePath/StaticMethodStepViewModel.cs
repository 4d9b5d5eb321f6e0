/*
 * Step holding only a required method name, set in the initializer.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class StaticMethodStepViewModel : NodePathStepViewModel
{
  public required string MethodName { get; init; }
}
