/*
 * Chooses between two templates by walking from the container up through its ancestors: a
 * ComboBoxItem anywhere on that path selects DropDownDataTemplate, and no such ancestor, or no
 * ancestor list at all, selects SelectedDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Mvvm.DataTemplateSelectors;

public sealed class ComboBoxItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate? DropDownDataTemplate { get; set; }
    public DataTemplate? SelectedDataTemplate { get; set; }

    public override DataTemplate? SelectTemplate(
        object? item,
        DependencyObject container)
    {
        var ancestors = Microsoft.Xaml.Behaviors.DependencyObjectHelper.GetSelfAndAncestors(container);

        return ancestors != null && ancestors.OfType<ComboBoxItem>().Any()
            ? DropDownDataTemplate         // inside dropdown
            : SelectedDataTemplate;        // inside main field
    }
}
