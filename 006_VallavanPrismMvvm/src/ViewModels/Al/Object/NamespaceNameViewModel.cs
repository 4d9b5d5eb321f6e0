/*
 * Init-only description of one namespace by qualified name, full name and name parts, plus a
 * command that navigates to it.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using Vallavan.Syntax;

using System.Collections.Generic;

using CommunityToolkit.Mvvm.Input;

public class NamespaceNameViewModel : ViewModel
{
    public required QualifiedName         QualifiedName { get; init; }
    public required NamespaceName         NamespaceName { get; init; }
    public required string                FullName      { get; init; }
    public required IReadOnlyList<string> Names         { get; init; }
    /// <summary>
    /// Reads the last element of Names, so an empty list makes it throw.
    /// </summary>
    public string                         LastName      => Names[^1];
    public required bool                  IsGlobal      { get; init; }

    public required IRelayCommand NavigateCommand { get; init; }
}
