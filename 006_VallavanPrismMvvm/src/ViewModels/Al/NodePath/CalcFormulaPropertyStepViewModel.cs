/*
 * Node-path step with no data beyond what the shared step base holds.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class CalcFormulaPropertyStepViewModel : NodePathStepViewModel
{
}
