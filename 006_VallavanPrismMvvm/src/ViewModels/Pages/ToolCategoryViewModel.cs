/*
 * Holds a named tool category and its tool view models for binding. Both are set once by the
 * constructor and have no setters.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    public sealed class ToolCategoryViewModel : ObservableObject
    {
        private readonly string _name;

        public string Name => _name;

        private readonly IReadOnlyList<ToolItemViewModel> _tools;
        public IReadOnlyList<ToolItemViewModel> Tools => _tools;

        public ToolCategoryViewModel(string name, IReadOnlyList<ToolItemViewModel> tools)
        {
            _name = name;
            _tools = tools;
        }
    }
}
