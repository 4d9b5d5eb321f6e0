/*
 * Holds a tool's name and description for binding. Both are read-only fields, set once by the
 * constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    public sealed class ToolItemViewModel : ObservableObject
    {
        private readonly string _name;
        private readonly string _description;

        public string Name => _name;
        public string Description => _description;

        public ToolItemViewModel(string name, string description)
        {
            _name = name;
            _description = description;
        }
    }
}
