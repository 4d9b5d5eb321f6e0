using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The feature dashboard page: a card for every feature of the program's feature table
/// (FeatureEventKind with its id, versions and freshness), listed once under each of its groups
/// (its FeatureGroupAttribute). The descriptions, tags and screen recordings are not in the
/// sources: a card shows the feature's name, and its Learn link opens the page's anchor. The cards'
/// counts and dismissals are read from and saved to the feature metrics file
/// (FeatureMetricsSnapshot), and each feature telemetry event counts a use of its feature.
/// </summary>
public sealed class FeatureDashboard : IRecipient<FeatureTelemetryPrismMessage>
{
    static string MetricsFile => Path.Join(PrismEnv.LocalApplicationDataMirrorPath, "feature-metrics.json");

    readonly Dictionary<FeatureEventKind, FeatureCardViewModel> cards = [];
    readonly System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
    Task saving = Task.CompletedTask;

    public FeatureDashboard(IDialogService dialogs)
    {
        foreach (var kind in Enum.GetValues<FeatureEventKind>())
        {
            var feature = FeatureEventKindMetadata.find(kind);
            var groups = GroupsOf(kind);
            var card = new FeatureCardViewModel(dialogs)
            {
                Id = feature.Id,
                Feature = kind,
                Groups = groups,
                Name = kind.ToString(),
                ShortDescription = "",
                LongDescription = new TextBlock(),
                Tags = groups.Select(group => group.ToString()).ToHashSet(),
                IntroducedInVersion = feature.IntroducedInVersion,
                UpdatedInVersion = feature.UpdatedInVersion.IsSome ? feature.UpdatedInVersion.Item : null!,
                Freshness = feature.Freshness,
            };
            cards[kind] = card;
            foreach (var group in groups)
                Cards.Add(new GroupedFeatureCardViewModel { Card = card, Group = group });
        }
        FeatureTelemetryMessenger.Default.Register(this);
        _ = LoadAsync();
    }

    /// <summary>
    /// The saved counts and dismissals; from then on a changed count or dismissal is saved once the
    /// dispatcher's current work is done, so a use's save sees the first and last use times that
    /// Trigger sets after the count.
    /// </summary>
    async Task LoadAsync()
    {
        if (File.Exists(MetricsFile))
            foreach (var metric in (await FeatureMetricsSnapshot.LoadAsync(MetricsFile, null)).Metrics)
                if (metric.Feature.IsSome && cards.TryGetValue(metric.Feature.Value, out var card)) card.Update(metric);
        foreach (var card in cards.Values)
            card.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName is nameof(FeatureCardViewModel.Usages) or nameof(FeatureCardViewModel.IsDismissed)) dispatcher.BeginInvoke(Save);
            };
    }

    /// <summary>The saves run one after another, each with the cards as they were when it was asked for.</summary>
    void Save()
    {
        var snapshot = new FeatureMetricsSnapshot(SetModule.OfSeq(cards.Values.Select(card => card.Metric)));
        Directory.CreateDirectory(Path.GetDirectoryName(MetricsFile)!);
        saving = saving.ContinueWith(_ => snapshot.SaveAsync(MetricsFile, null)).Unwrap();
    }

    /// <summary>A feature telemetry event (raised on any thread) counts a use of its feature on the card.</summary>
    public void Receive(FeatureTelemetryPrismMessage message)
    {
        if (TelemetryEventKindMetadata.tryFindFeatureByTelemetry(message.Payload.Kind) is { IsSome: true } feature
            && cards.TryGetValue(feature.Value, out var card))
            dispatcher.BeginInvoke(card.Trigger);
    }

    public ObservableCollection<GroupedFeatureCardViewModel> Cards { get; } = [];

    /// <summary>
    /// The groups as the member's FeatureGroupAttribute declares them.
    /// </summary>
    static ImmutableArray<FeatureGroup> GroupsOf(FeatureEventKind kind) =>
        typeof(FeatureEventKind).GetField(kind.ToString())!.GetCustomAttributesData()
            .Where(attribute => attribute.AttributeType == typeof(FeatureGroupAttribute))
            .SelectMany(attribute => (IEnumerable<CustomAttributeTypedArgument>)attribute.ConstructorArguments[0].Value!)
            .Select(argument => (FeatureGroup)argument.Value!)
            .ToImmutableArray();
}
