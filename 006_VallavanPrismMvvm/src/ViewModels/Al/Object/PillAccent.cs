/*
 * Four accent choices for a pill; Primary is the default value.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public enum PillAccent
{
    Primary,
    Caution,
    Success,
    Neutral
}
