/*
 * Pairs an optional module with a count, and Count raises change notifications when it is updated
 * after construction.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed partial class DependencyModuleGroupViewModel : ViewModel
{
    public DependencyModuleGroupViewModel (ModuleViewModel? module, int count)
    {
        this.Module = module;
        Count = count;
    }

    public ModuleViewModel? Module { get; }
    /// <summary>
    /// True when the group was created with a null module.
    /// </summary>
    public bool             IsUnknown => Module is null;

    [ObservableProperty]
    public partial int Count { get; set; }
}
