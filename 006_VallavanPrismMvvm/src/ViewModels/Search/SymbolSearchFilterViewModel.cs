/*
 * Builds the state behind a symbol search filter editor. It holds one selectable row per symbol
 * kind, grouped by category, and one per module from the workspace symbol index, plus a namespace,
 * four scope flags, a group-by choice and a validated search expression. Each row raises its own
 * IsSelected changes, and the parent subscribes to every row at construction and re-raises the
 * matching chip label. Scalar setters raise the labels they feed. EffectiveKinds and
 * AcceptedModuleIds turn the selections into filter inputs, and an empty module selection maps to
 * null. The bulk commands act through the same setters, so every change reaches bindings.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Prism.Mvvm.ViewModels.Search;

/// <summary>
/// One kind row in the symbol search filter editor. Mutable IsSelected so the editor's
/// CheckBoxes can two-way bind. The list of rows lives on the parent filter view-model.
/// </summary>
public sealed class SymbolSearchKindFilterItem : ViewModel
{
    public SymbolSearchKindFilterItem( SymbolKind kind, string displayName, string category )
    {
        this.Kind = kind;
        this.DisplayName = displayName;
        this.Category = category;
    }

    public SymbolKind Kind { get; }

    public string DisplayName { get; }

    public string Category { get; }

    /// <summary>
    /// Casts the enum to its number. 1 through 20 inclusive is the range that KindCategory files
    /// under "Objects", so value 20 is an object kind and 21 is not.
    /// </summary>
    public bool IsObjectKind => (int) this.Kind is >= 1 and <= 20;

    /// <summary>
    /// There is no upper bound, so every value from 100 up counts, including values above 127 that
    /// KindCategory labels "Other".
    /// </summary>
    public bool IsMemberKind => (int) this.Kind >= 100;

    public bool IsSelected
    {
        get => this.isSelected;
        // SetProperty raises PropertyChanged only when the value differs, and the parent filter
        // view-model listens for that event to refresh its chip label.
        set => this.SetProperty( ref this.isSelected, value );
    }

    private bool isSelected;
}

/// <summary>
/// One module row in the symbol search filter editor. Mutable IsSelected so the editor's
/// CheckBoxes can two-way bind. Provides an already-formatted display name so the template
/// doesn't need converters.
/// </summary>
public sealed class SymbolSearchModuleFilterItem : ViewModel
{
    public SymbolSearchModuleFilterItem( Guid moduleId, string name, string publisher, string version )
    {
        this.ModuleId = moduleId;
        this.Name = name;
        this.Publisher = publisher;
        this.Version = version;
    }

    public Guid ModuleId { get; }

    public string Name { get; }

    public string Publisher { get; }

    public string Version { get; }

    /// <summary>
    /// Computed on each read and never notified, which works because all three inputs are get-only.
    /// For example, publisher P, name N and version 1.0 give "P — N (1.0)".
    /// </summary>
    public string DisplayName => $"{this.Publisher} — {this.Name} ({this.Version})";

    public bool IsSelected
    {
        get => this.isSelected;
        set => this.SetProperty( ref this.isSelected, value );
    }

    private bool isSelected;
}

/// <summary>
/// Backs the symbol search filter editor — the body of the chip popup, not a chip itself. Holds
/// the filter state, derives per-chip summary labels and exposes commands for select-all/clear/reset.
///
/// <para>An empty module selection means "don't filter by this dimension; match anything". The
/// chip's own label is the indicator that filtering is active.</para>
/// </summary>
public sealed partial class SymbolSearchFilterViewModel : ValidatingViewModel
{
    public SymbolSearchFilterViewModel( WorkspaceSymbolIndex symbols )
    {
        // Static row list — every real (non-None) SymbolKind, categorised for the editor's
        // grouped list.
        this.kinds = new ObservableCollection<SymbolSearchKindFilterItem>(
            Enum.GetValues<SymbolKind>()
                .Where( k => k != SymbolKind.Any )
                .OrderBy( k => CategoryOrder( KindCategory( k ) ) )
                .ThenBy( k => k.ToString() )
                .Select( k => new SymbolSearchKindFilterItem( k, k.ToString(), KindCategory( k ) ) ) );

        // No SortDescriptions are added, so groups appear in item order, which the CategoryOrder
        // sort above has already arranged.
        this.KindsView = (CollectionView) CollectionViewSource.GetDefaultView( this.kinds );
        this.KindsView.GroupDescriptions.Add( new PropertyGroupDescription( nameof( SymbolSearchKindFilterItem.Category ) ) );

        // Rows start unselected, which AcceptedModuleIds reads as no module restriction.
        this.modules = new ObservableCollection<SymbolSearchModuleFilterItem>(
            symbols.AllModules
                .OrderBy( m => m.Publisher )
                .ThenBy( m => m.Name )
                .Select( m => new SymbolSearchModuleFilterItem( m.Id, m.Name, m.Publisher, m.Version ) ) );

        // Full namespace set for the namespace chip, sorted case-insensitively so parents land
        // near their children.
        this.AvailableNamespaces = symbols.Namespaces.All
            .Select( n => n.ToString() )
            .Where( s => !string.IsNullOrEmpty( s ) )
            .OrderBy( s => s, StringComparer.OrdinalIgnoreCase )
            .ToList();

        // Subscribe to each row so derived chip labels stay live.
        foreach ( var k in this.kinds )
        {
            // A row raises only its own PropertyChanged. Relaying IsSelected here is what makes
            // bindings re-read KindsChipLabel, and the module loop below does the same for
            // ModulesChipLabel.
            k.PropertyChanged += this.OnKindItemChanged;
        }

        foreach ( var m in this.modules )
        {
            m.PropertyChanged += this.OnModuleItemChanged;
        }
    }

    /// <summary>
    /// Namespace names, sorted case-insensitively. Drives the namespace chip's suggestions.
    /// </summary>
    public IReadOnlyList<string> AvailableNamespaces { get; }

    public ObservableCollection<SymbolSearchKindFilterItem> Kinds => this.kinds;

    /// <summary>Grouped, sorted view of <see cref="Kinds"/> bound by the chip popup's ListView.</summary>
    public CollectionView KindsView { get; }

    public ObservableCollection<SymbolSearchModuleFilterItem> Modules => this.modules;

    /// <summary>
    /// Builds a new array of every SymbolSearchGroupBy value on each read.
    /// </summary>
    public SymbolSearchGroupBy[] GroupByOptions => Enum.GetValues<SymbolSearchGroupBy>();

    public SymbolSearchGroupBy GroupBy
    {
        get => this.groupBy;
        set => this.SetProperty( ref this.groupBy, value );
    }

    public string? SearchExpression
    {
        get => this.searchExpression;
        set
        {
            // Validation runs only when the text actually changes, because SetProperty returns
            // false for an equal value.
            if ( this.SetProperty( ref this.searchExpression, value ) )
            {
                this.UpdateSearchFilter();
            }
        }
    }

    private void UpdateSearchFilter()
    {
        // Parses with substring-plus-wildcard matching and leaves both optional switches as F#
        // None. The parsed filter is discarded, and only its ValidationErrors are used.
        var filter = IdNameFilter.Parse(
            this.searchExpression,
            TextSearchKind.SubstringWithWildcards,
            FSharpOption<bool>.None,
            FSharpOption<bool>.None );
        // The errors are recorded under SearchExpression's name, so validation on that field
        // reflects the latest parse.
        this.DataErrorInfo.SetErrors( filter.ValidationErrors, nameof( this.SearchExpression ) );
    }

    public string? Namespace
    {
        get => this.namespaceFilter;
        set
        {
            if ( this.SetProperty( ref this.namespaceFilter, value ) )
            {
                // Both derived members read namespaceFilter, so each needs its own notification,
                // or the chip would keep showing its old text.
                this.OnPropertyChanged( nameof( this.NamespaceChipLabel ) );
                this.OnPropertyChanged( nameof( this.HasNamespaceFilter ) );
            }
        }
    }

    public bool IncludeExtensions
    {
        get => this.includeExtensions;
        set
        {
            if ( this.SetProperty( ref this.includeExtensions, value ) )
            {
                // All four scope setters raise ScopeChipLabel, because that label is built from
                // all four flags.
                this.OnPropertyChanged( nameof( this.ScopeChipLabel ) );
            }
        }
    }

    public bool IncludeWorkspace
    {
        get => this.includeWorkspace;
        set
        {
            if ( this.SetProperty( ref this.includeWorkspace, value ) )
            {
                this.OnPropertyChanged( nameof( this.ScopeChipLabel ) );
            }
        }
    }

    public bool IncludePackageModule
    {
        get => this.includePackageModule;
        set
        {
            if ( this.SetProperty( ref this.includePackageModule, value ) )
            {
                this.OnPropertyChanged( nameof( this.ScopeChipLabel ) );
            }
        }
    }

    public bool IncludePackageCacheModule
    {
        get => this.includePackageCacheModule;
        set
        {
            if ( this.SetProperty( ref this.includePackageCacheModule, value ) )
            {
                this.OnPropertyChanged( nameof( this.ScopeChipLabel ) );
            }
        }
    }

    // ---- Effective filter contributions ---------------------------------

    public IReadOnlyList<SymbolKind> EffectiveKinds =>
        this.kinds.Where( k => k.IsSelected ).Select( k => k.Kind ).ToList();

    public IReadOnlyCollection<Guid>? AcceptedModuleIds
    {
        get
        {
            var ids = this.modules.Where( m => m.IsSelected ).Select( m => m.ModuleId ).ToHashSet();
            // Builds a fresh set on each read. With nothing selected the result is null, meaning
            // no module restriction; two selected rows give a set of their two Guids.
            return ids.Count == 0 ? null : ids;
        }
    }

    // ---- Chip labels ----------------------------------------------------

    public string KindsChipLabel
    {
        get
        {
            // For example, no selected rows give "Kinds: any", one row gives "Kind: " plus its
            // DisplayName, and three rows give "Kinds: 3".
            var selected = this.kinds.Where( k => k.IsSelected ).ToList();
            return selected.Count switch
            {
                0 => "Kinds: any",
                1 => $"Kind: {selected[0].DisplayName}",
                var n => $"Kinds: {n}",
            };
        }
    }

    public string ModulesChipLabel
    {
        get
        {
            // Follows the same scheme as the kinds label, but a single module shows its bare Name
            // rather than the publisher-and-version DisplayName.
            var selected = this.modules.Where( m => m.IsSelected ).ToList();
            return selected.Count switch
            {
                0 => "Modules: any",
                1 => $"Module: {selected[0].Name}",
                var n => $"Modules: {n}",
            };
        }
    }

    public string ScopeChipLabel
    {
        get
        {
            // A capacity of 3 matches the most parts the three flags below can add.
            var parts = new List<string>( 3 );
            if ( this.includeWorkspace )
            {
                parts.Add( "Workspace" );
            }

            if ( this.includePackageModule )
            {
                parts.Add( "Required" );
            }

            if ( this.includePackageCacheModule )
            {
                parts.Add( "Cache" );
            }

            // For example, workspace and cache on with required and extensions off gives
            // "Workspace + Cache · no ext". All three scopes off with extensions on gives "none".
            var names = parts.Count == 0 ? "none" : string.Join( " + ", parts );

            return this.includeExtensions ? names : $"{names} · no ext";
        }
    }

    /// <summary>
    /// Whitespace-only text counts as no filter here, even though Namespace keeps that text as it
    /// was set.
    /// </summary>
    public string NamespaceChipLabel =>
        string.IsNullOrWhiteSpace( this.namespaceFilter ) ? "Namespace: any" : $"Namespace: {this.namespaceFilter}";

    public bool HasNamespaceFilter => !string.IsNullOrWhiteSpace( this.namespaceFilter );

    // ---- Bulk commands --------------------------------------------------

    [RelayCommand]
    private void SelectAllKinds() => this.SetAllKinds( true );

    /// <summary>
    /// Each RelayCommand method produces a generated command property such as ClearKindsCommand.
    /// The bulk setters flip rows one at a time, so the kinds label is re-raised once for each row
    /// whose value changes.
    /// </summary>
    [RelayCommand]
    private void ClearKinds() => this.SetAllKinds( false );

    [RelayCommand]
    private void SelectAllModules() => this.SetAllModules( true );

    [RelayCommand]
    private void ClearModules() => this.SetAllModules( false );

    /// <summary>
    /// Goes through the Namespace setter so that both namespace notifications fire.
    /// </summary>
    [RelayCommand]
    private void ClearNamespace() => this.Namespace = null;

    [RelayCommand]
    private void Reset()
    {
        // Every step uses a setter, so only values that change raise notifications. GroupBy and
        // SearchExpression are left as they are.
        this.SetAllKinds( false );
        this.SetAllModules( false );
        this.Namespace = null;
        // Setting all four flags to true matches the field initializers, so the construction-time
        // scope is restored.
        this.IncludeExtensions = true;
        this.IncludeWorkspace = true;
        this.IncludePackageModule = true;
        this.IncludePackageCacheModule = true;
    }

    private void SetAllKinds( bool v )
    {
        foreach ( var k in this.kinds )
        {
            k.IsSelected = v;
        }
    }

    private void SetAllModules( bool v )
    {
        foreach ( var m in this.modules )
        {
            m.IsSelected = v;
        }
    }

    private void OnKindItemChanged( object? sender, PropertyChangedEventArgs e )
    {
        // Other property changes on a row are ignored, because only selection affects the chip
        // label.
        if ( e.PropertyName == nameof( SymbolSearchKindFilterItem.IsSelected ) )
        {
            this.OnPropertyChanged( nameof( this.KindsChipLabel ) );
        }
    }

    private void OnModuleItemChanged( object? sender, PropertyChangedEventArgs e )
    {
        if ( e.PropertyName == nameof( SymbolSearchModuleFilterItem.IsSelected ) )
        {
            this.OnPropertyChanged( nameof( this.ModulesChipLabel ) );
        }
    }

    /// <summary>
    /// The keys must match KindCategory's strings exactly. "Other", or any mismatched string, maps
    /// to 99 and sorts after every named category.
    /// </summary>
    private static int CategoryOrder( string category ) =>
        category switch
        {
            "Objects" => 0,
            "Procedures & Triggers" => 1,
            "Table parts" => 2,
            "Page parts" => 3,
            "Report/Query/XmlPort parts" => 4,
            "Enum/.NET parts" => 5,
            _ => 99,
        };

    /// <summary>
    /// The ranges are inclusive, and 127 joins the table group even though it lies past the enum
    /// group. For example, 105 and 127 give "Table parts", and 50 gives "Other".
    /// </summary>
    private static string KindCategory( SymbolKind k ) =>
        (int) k switch
        {
            >= 1 and <= 20 => "Objects",
            >= 100 and <= 102 => "Procedures & Triggers",
            >= 103 and <= 106 or 127 => "Table parts",
            >= 107 and <= 112 => "Page parts",
            >= 113 and <= 123 => "Report/Query/XmlPort parts",
            >= 124 and <= 126 => "Enum/.NET parts",
            _ => "Other",
        };

    private readonly ObservableCollection<SymbolSearchKindFilterItem> kinds;
    private readonly ObservableCollection<SymbolSearchModuleFilterItem> modules;
    private bool includeExtensions = true;

    private string? searchExpression;

    private string? namespaceFilter;

    private bool includeWorkspace = true;

    private bool includePackageModule = true;

    private bool includePackageCacheModule = true;

    /// <summary>
    /// Starts as the enum's zero value, which Reset does not change.
    /// </summary>
    private SymbolSearchGroupBy groupBy;
}
