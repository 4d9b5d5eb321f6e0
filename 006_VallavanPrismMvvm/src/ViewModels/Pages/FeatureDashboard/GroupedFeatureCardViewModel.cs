/*
 * Pairs a feature card with one of its groups so a card can be listed under each group it belongs
 * to.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Basis;
using String = System.String;
using Vallavan.Services.FeatureTelemetry;
using System;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;

public sealed partial
class GroupedFeatureCardViewModel : ObservableObject
{
    public required FeatureCardViewModel Card  { get; init; }
    public required FeatureGroup         Group { get; init; }

    /// <summary>
    /// Uses the enum member's display name when one is found, otherwise the member's name.
    /// </summary>
    public String GroupDisplayName => Reflection.tryGetEnumMemberDisplayName(Group)?.Value ?? Group.ToString();
}
