using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Controls;
using Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The feature dashboard page: a card for every feature of the program's feature table
/// (FeatureEventKind with its id, versions and freshness), listed once under each of its groups
/// (its FeatureGroupAttribute). The descriptions, tags and screen recordings are not in the
/// sources: a card shows the feature's name, and its Learn link opens the page's anchor.
/// </summary>
public sealed class FeatureDashboard
{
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
            foreach (var group in groups)
                Cards.Add(new GroupedFeatureCardViewModel { Card = card, Group = group });
        }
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
