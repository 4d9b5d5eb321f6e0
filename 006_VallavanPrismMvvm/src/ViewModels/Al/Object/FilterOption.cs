/*
 * Immutable filter choice: a value, its display name and automation id.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed record FilterOption<T> (T Value, string Name, string AutomationId);
