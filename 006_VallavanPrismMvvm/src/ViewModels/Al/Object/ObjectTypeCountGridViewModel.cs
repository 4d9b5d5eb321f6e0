/*
 * Keeps one count per object type and groups the base types into rows with their extension and
 * customization counts. Start builds the instance and wires its CountChanged event, while the
 * constructor subscribes to each cell's Count changes. A Count change on a cell is moved to the
 * dispatcher, refreshes that row's total and raises CountChanged. That event then recomputes
 * TotalCount and TotalTypeCount, again on the dispatcher. Dispose releases all subscriptions,
 * which are held in one composite.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

using System;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;

using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Syntax;

public sealed partial class ObjectTypeCountGridViewModel : ViewModel, IDisposable
{
    /// <summary>
    /// The constructor is private, so this is the only way to build the grid. Application.Current
    /// must exist, and without the subscription made here the totals would never be recomputed.
    /// </summary>
    public static ObjectTypeCountGridViewModel Start ()
    {
        var sync          = new DispatcherSynchronizationContext(Application.Current.Dispatcher);
        var subscriptions = new CompositeDisposable();

        var result = new ObjectTypeCountGridViewModel(subscriptions);

        subscriptions.Add(
            result.CountChangedObservable
                  .ObserveOn(sync)
                  .Subscribe(_ => result.HandleCountChanged()));

        return result;
    }

    private ObjectTypeCountGridViewModel (CompositeDisposable subscriptions)
    {
        this.subscriptions = subscriptions;
        // Builds one count cell per enum value in enum order, so every ObjectType has an entry in
        // map for createRow and the indexer.
        all = [..Enum.GetValues<ObjectType>()
                     .Select(objectType => new ObjectTypeCountViewModel { ObjectType = objectType })
                     .ToArray()];

        baseTypes = [..all.Where(x => x.IsBase)];
        map       = all.ToImmutableDictionary(x => x.ObjectType);

        rows = new ObservableCollection<ObjectTypeRowCountViewModel>();
        Rows = new ReadOnlyObservableCollection<ObjectTypeRowCountViewModel>(rows);

        foreach (var baseType in baseTypes)
            rows.Add(createRow(baseType));

        // Subscriptions are added only after all rows exist; setupSubscription skips null
        // Extension or Customization slots.
        foreach (var row in rows)
        {
            setupSubscription(row, row.Base);
            setupSubscription(row, row.Extension);
            setupSubscription(row, row.Customization);
        }
    }

    private ObjectTypeRowCountViewModel createRow (ObjectTypeCountViewModel baseType)
    {
        var row = new ObjectTypeRowCountViewModel { Base = baseType };

        // A base type not listed here gets a row with only its base cell, and Page is the only
        // type that also gets a customization cell.
        switch (baseType.ObjectType)
        {
            case ObjectType.Table:
                row.Extension = map[ObjectType.TableExtension];
                break;

            case ObjectType.Page:
                row.Extension     = map[ObjectType.PageExtension];
                row.Customization = map[ObjectType.PageCustomization];
                break;

            case ObjectType.Report:
                row.Extension = map[ObjectType.ReportExtension];
                break;

            case ObjectType.Enum:
                row.Extension = map[ObjectType.EnumExtension];
                break;

            case ObjectType.Profile:
                row.Extension = map[ObjectType.ProfileExtension];
                break;

            case ObjectType.PermissionSet:
                row.Extension = map[ObjectType.PermissionSetExtension];
                break;
        }

        return row;
    }

    [ObservableProperty]
    public  partial int        TotalCount   { get; set; }
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasMultipleObjectTypes))]
    public  partial int        TotalTypeCount    { get; set; }
    public  event EventHandler?        CountChanged;
    /// <summary>
    /// Each read wraps CountChanged anew; the handler is attached on subscribe and removed when
    /// that subscription is disposed.
    /// </summary>
    public  IObservable<EventPattern<EventArgs>> CountChangedObservable
      => Observable.FromEventPattern<EventHandler, EventArgs>(
            eventHandler => CountChanged += eventHandler,
            eventHandler => CountChanged -= eventHandler);

    public  ImmutableArray<ObjectTypeCountViewModel>          ObjectTypes => all;
    public  ReadOnlyObservableCollection<ObjectTypeRowCountViewModel> Rows        { get; }

    public  bool                            HasMultipleObjectTypes => TotalTypeCount > 1;
    public  ObjectTypeCountViewModel        this[ObjectType objectType] => map[objectType];


    /// <summary>
    /// Each cell that goes from nonzero to zero raises its Count change, and the subscriptions
    /// carry that change on to update rows and totals.
    /// </summary>
    public void Reset ()
    {
        foreach (var objectTypeCount in all)
            objectTypeCount.Count = 0;
    }


    /// <summary>
    /// Recomputes both totals from every cell. Example: Table 3, Page 2 and all others 0 gives
    /// TotalCount 5 and TotalTypeCount 2, so HasMultipleObjectTypes becomes true.
    /// </summary>
    public void HandleCountChanged ()
    {
        TotalCount     = all.Sum(x => x.Count);
        TotalTypeCount = all.Where(x => x.HasCount).DistinctBy(x => x.ObjectType).Count();
    }

    /// <summary>
    /// Runs on the dispatcher after a Count change in one of the row's cells; the row updates its
    /// total before CountChanged listeners recompute the grid totals.
    /// </summary>
    private void handleChange (ObjectTypeRowCountViewModel row)
    {
        row.TotalChanged();
        CountChanged?.Invoke(this, EventArgs.Empty);
    }

    private void setupSubscription (ObjectTypeRowCountViewModel row, ObjectTypeCountViewModel? objectType)
    {
        if (objectType is null)
            return;

        var dispatcher = new DispatcherSynchronizationContext(Application.Current.Dispatcher);

        // Only Count changes pass; other notifications from the cell, such as HasCount or Name,
        // are dropped.
        IObservable<EventPattern<System.ComponentModel.PropertyChangedEventArgs>> changed
            = Observable.FromEventPattern<System.ComponentModel.PropertyChangedEventHandler,
                                          System.ComponentModel.PropertyChangedEventArgs>(
                  handler => objectType.PropertyChanged += handler,
                  handler => objectType.PropertyChanged -= handler)
                        .Where(e => e.EventArgs.PropertyName == nameof(ObjectTypeCountViewModel.Count));

        // Handling moves to the application dispatcher, so row and total updates run on its thread
        // even when Count is set elsewhere.
        subscriptions.Add(
            changed
                .ObserveOn(dispatcher)
                .Subscribe(_ => handleChange(row)));
    }

    private readonly CompositeDisposable                         subscriptions;
    private readonly ImmutableArray<ObjectTypeCountViewModel>    all;
    private readonly ImmutableArray<ObjectTypeCountViewModel>    baseTypes;
    private readonly ImmutableDictionary<ObjectType, ObjectTypeCountViewModel> map;

    private readonly ObservableCollection<ObjectTypeRowCountViewModel> rows;
    /// <summary>
    /// Detaches every cell subscription and the CountChanged subscription held in the composite.
    /// </summary>
    public void Dispose() => subscriptions.Dispose();
}
