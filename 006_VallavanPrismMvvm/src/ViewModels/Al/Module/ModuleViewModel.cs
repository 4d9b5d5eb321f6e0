/*
 * Holds everything shown about one module: mostly init-only values set once at creation, plus
 * properties derived from them and a few commands. Nullable settings such as ShowMyCodeNullable
 * read as false when unset, and separate tooltip and default-text properties report whether a
 * value was set at all. Provenance is a map from AppProperty to a node tree. Per-property getters
 * read from it, and OpenProvenanceGraph shows one tree in a graph window. Open windows are tracked
 * by property name, so asking for the same property again activates the existing window instead of
 * opening another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Interfaces;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed partial class ModuleViewModel : ViewModel, IClipboardTextFormattable
{
    /// <summary>
    /// Backing field for Agent, which is written only through SetAndThen.
    /// </summary>
    private object? _agent;

    /// <summary>
    /// The generated setter also raises change notifications for IsFromPackage and
    /// IsPackageAndSymbolSource, because both are computed from SourceType and would otherwise show
    /// stale values in bindings.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsFromPackage))]
    [NotifyPropertyChangedFor(nameof(IsPackageAndSymbolSource))]
    public partial ModuleSourceType SourceType { get; set; }

    [ObservableProperty]
    public partial ModuleSourceDetailsViewModel? SourceDetails { get; set; }

    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Publisher { get; init; }
    public required string Version { get; init; }
    public required string Brief { get; init; }
    public required string Description { get; init; }
    public required string PrivacyStatement { get; init; }
    public required string Eula { get; init; }
    public required string Help { get; init; }
    public required string Url { get; init; }
    public required string HelpBaseUrl { get; init; }
    public required string Logo { get; init; }
    public required string ContextSensitiveHelpUrl { get; init; }
    public required string Platform { get; init; }
    public required string Runtime { get; init; }
    public required ModuleTarget Target { get; init; }
    /// <summary>
    /// Null means the setting is undefined. ShowMyCode turns null into false, and the tooltip tells
    /// the undefined case apart from the others.
    /// </summary>
    public required bool? ShowMyCodeNullable { get; init; }
    public required bool IsShowMyCodeVisible { get; init; }
    public required ResourceExposurePolicyViewModel ResourceExposurePolicy { get; init; }
    public required bool? IsCompilationUnitSymbolSource { get; init; }
    public required string SymbolSourceReason { get; init; }
    public required string CompatibilityId { get; init; }
    public required ReadOnlyObservableCollection<IdRangeViewModel> IdRanges { get; init; }
    public required IReadOnlyList<ModuleDependencyViewModel> Dependencies { get; init; }
    public required ReadOnlyObservableCollection<ModuleVisibilityViewModel> InternalsVisibleTo { get; init; }
    public required string Application { get; init; }
    public required bool? PropagateDependenciesNullable { get; init; }
    public required string PrettyDescriptor { get; init; }
    public required IReadOnlyList<string> PreprocessorSymbols { get; init; }
    public required IReadOnlyList<string> KeyVaultURLs { get; init; }
    public required IReadOnlyList<string> SuppressWarnings { get; init; }
    public required string ApplicationInsightsKey { get; init; }
    public required string ApplicationInsightsConnectionString { get; init; }
    public required IReadOnlyList<string> Features { get; init; }
    public required IReadOnlyList<string> Screenshots { get; init; }
    public required IReadOnlyList<string> SupportedLocales { get; init; }
    public required IReadOnlyList<string> AlternateIds { get; init; }
    public required IReadOnlyList<string> ResourceFolders { get; init; }
    public required ModuleCommitViewModel Source { get; init; }
    public required ModuleBuildViewModel Build { get; init; }
    public required string Test { get; init; }
    public required int TopologicalSortOrderBottomUp { get; init; }

    public required IRelayCommand SelectModuleCommand { get; init; }
    public required IRelayCommand NavigateToUriCommand { get; init; }
    /// <summary>
    /// Optional, unlike the other two commands, so bindings must allow it to be null.
    /// </summary>
    public IRelayCommand? SearchInModuleCommand { get; init; }
    /// <summary>
    /// One window per property-name string, the text form of an AppProperty. The Closed handler in
    /// OpenProvenanceGraph removes each entry, so the map holds only windows that have not been
    /// closed.
    /// </summary>
    private readonly Dictionary<string, Window> _openProvenanceWindows = new();

    /// <summary>
    /// May be null. GetProvenance then returns null, just as it does for a property with no entry.
    /// </summary>
    public IReadOnlyDictionary<AppProperty, ProvenanceNodeViewModel>? Provenance { get; init; }

    public ProvenanceNodeViewModel? GetProvenance(AppProperty property) =>
        Provenance?.GetValueOrDefault(property);

    /// <summary>
    /// False both when Provenance is null and when it is an empty dictionary.
    /// </summary>
    public bool HasProvenance => Provenance is { Count: > 0 };

    /// <summary>
    /// Builds a new list on every read: one "test" pill when Test is non-empty, otherwise an empty
    /// list.
    /// </summary>
    public IReadOnlyList<ObjectPillViewModel> Pills
    {
        get
        {
            if (!string.IsNullOrEmpty(Test))
            {
                return
                [
                    new ObjectPillViewModel("test", "Test module — contains test codeunits and test runners", PillAccent.Primary),
                ];
            }

            return [];
        }
    }

    /// <summary>
    /// The attribute generates OpenProvenanceGraphCommand. Its parameter is the property name as
    /// text, typically supplied by a binding.
    /// </summary>
    [RelayCommand]
    private void OpenProvenanceGraph(string? propertyName)
    {
        // Does nothing without a name or without any provenance data.
        if (propertyName is null || Provenance is null) return;

        // If a window for this property is already open, bring it to front instead of opening a new one.
        if (_openProvenanceWindows.TryGetValue(propertyName, out var existing))
        {
            // An entry counts as live only while its window is visible. A hidden one is dropped
            // below and replaced with a new window.
            if (existing.IsVisible)
            {
                existing.Activate();
                return;
            }

            // Window was closed externally — remove stale entry.
            _openProvenanceWindows.Remove(propertyName);
        }

        // Matches on the enum member's name text, so the parameter must spell it exactly and with
        // the same case, e.g. "Version". If nothing matches, FirstOrDefault returns a default pair
        // whose Value is null, and the method returns.
        var propertyEntry = Provenance.FirstOrDefault(kvp => kvp.Key.ToString() == propertyName);
        if (propertyEntry.Value is null) return;

        // The graph view model builds the whole MSAGL graph in its constructor.
        var graphVm = new ProvenanceGraphViewModel(propertyName, propertyEntry.Value);

        var graphControl = new PrismGraphControl();

        var owner = System.Windows.Application.Current.MainWindow;
        var window = new Window
        {
            Title = graphVm.WindowTitle,
            Width = 800,
            Height = 500,
            WindowStartupLocation = WindowStartupLocation.CenterScreen,
            Content = graphControl,
            ShowInTaskbar = true,
            Topmost = false
        };

        // Registered before Show, so closing the window by any means clears the entry and the next
        // request opens a fresh window.
        window.Closed += (_, _) => _openProvenanceWindows.Remove(propertyName);
        _openProvenanceWindows[propertyName] = window;

        window.Show();
        graphControl.Graph = graphVm.Graph;
    }

    /// <summary>
    /// Shortcuts for bindings. Each is null when the module has no provenance for that property.
    /// </summary>
    public ProvenanceNodeViewModel? IdProvenance => GetProvenance(AppProperty.Id);
    public ProvenanceNodeViewModel? NameProvenance => GetProvenance(AppProperty.Name);
    public ProvenanceNodeViewModel? PublisherProvenance => GetProvenance(AppProperty.Publisher);
    public ProvenanceNodeViewModel? VersionProvenance => GetProvenance(AppProperty.Version);
    public ProvenanceNodeViewModel? PlatformProvenance => GetProvenance(AppProperty.Platform);
    public ProvenanceNodeViewModel? RuntimeProvenance => GetProvenance(AppProperty.Runtime);
    public ProvenanceNodeViewModel? ApplicationProvenance => GetProvenance(AppProperty.Application);
    public ProvenanceNodeViewModel? TargetProvenance => GetProvenance(AppProperty.Target);
    public ProvenanceNodeViewModel? DescriptionProvenance => GetProvenance(AppProperty.Description);

    public object? Agent { get => _agent; set => SetAndThen(ref _agent, value, nameof(Agent)); }

    public string GroupName => Name;
    public bool IsFromPackage => SourceType.IsPackage();
    public bool ShowMyCode => ShowMyCodeNullable ?? default;
    public bool IsSymbolSource => IsCompilationUnitSymbolSource ?? default;
    public bool IsPackageAndSymbolSource => IsSymbolSource && IsFromPackage;
    /// <summary>
    /// Only the undefined (null) case adds a note that the current setting is undefined.
    /// </summary>
    public string? ShowMyCodeToolTip => !ShowMyCodeNullable.HasValue ? "Allow show my code? Current setting is undefined." : "Allow show my code?";
    public Brush? ShowMyCodeForeground => ChoosePrimaryTertinaryBrush(ShowMyCode);
    public string? ShowMyCodeDefaultText => !ShowMyCodeNullable.HasValue ? null : "(default=false)";
    public bool PropagateDependencies => PropagateDependenciesNullable ?? default;
    public string? PropagateDependenciesDefaultText => !PropagateDependenciesNullable.HasValue ? null : "Default";

    /// <summary>
    /// Looks up an application resource by key. The result is null when the key is missing or the
    /// resource is not a SolidColorBrush.
    /// </summary>
    private static Brush? ColorBrush(string resourceName) => System.Windows.Application.Current.Resources[resourceName] as SolidColorBrush;
    private static Brush? ChooseColorBrush(bool setting, string resourceName1, string resourceName2) => setting ? ColorBrush(resourceName1) : ColorBrush(resourceName2);
    /// <summary>
    /// True picks the primary text brush and false the tertiary one, so the ShowMyCode text color
    /// follows the effective value, with null counting as false.
    /// </summary>
    private static Brush? ChoosePrimaryTertinaryBrush(bool setting) => ChooseColorBrush(setting, "TextFillColorPrimaryBrush", "TextFillColorTertiaryBrush");
    public string GetClipboardText() => $"{Publisher} › {Name} › {Version}";

}
