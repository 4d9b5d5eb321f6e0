/*
 * Two expansion levels, Module and Object; Module is the default.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Tree;

public enum ExpansionLevel
{
    Module,
    Object
}
