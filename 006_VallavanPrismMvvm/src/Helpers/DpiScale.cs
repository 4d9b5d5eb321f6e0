/*
 * DPI scale factors one to four; each member's value equals its multiplier, so it can be cast to
 * int.
 */
namespace Vallavan.Prism.Mvvm.Helpers;

public enum DpiScale
{
    X1 = 1,
    X2 = 2,
    X3 = 3,
    X4 = 4
}
