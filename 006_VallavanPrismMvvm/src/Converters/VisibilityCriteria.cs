/*
 * Three-way criterion of None, All or Some, with None the default value.
 */
namespace Vallavan.Prism.Mvvm.Converters;

public enum VisibilityCriteria
{
    None,
    All,
    Some
}
