/*
 * Presents one feature on a dashboard card: static descriptive data set at creation, plus usage
 * telemetry that can change. Trigger records a use and stamps first and last time and version.
 * Metric packs the telemetry into a record with F# value options, and Update unpacks one back into
 * the observable properties. Reset and Dismiss are commands whose availability depends on Usages
 * and IsDismissed, re-evaluated through the generated change notifications. Navigate opens the
 * feature's learning page, and Rate sends feedback through the application messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using ValueOption = Microsoft.FSharp.Core.ValueOption;
using String = System.String;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services;
using Vallavan.Services.FeatureTelemetry;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;

public sealed partial class FeatureCardViewModel : ObservableObject
{
    public required String             Id                        { get; init; }
    public required FeatureEventKind   Feature                   { get; init; }
    public required ImmutableArray<FeatureGroup> Groups          { get; init; }
    public required String             Name                      { get; init; }
    public required String             ShortDescription          { get; init; }
    public required UIElement          LongDescription           { get; init; }
    public required IReadOnlySet<String> Tags                    { get; init; }
    public required Version            IntroducedInVersion       { get; init; }
    public required Version            UpdatedInVersion          { get; init; }
    public required FeatureFreshness   Freshness                 { get; init; }

    private IDialogService dialogService;

    /// <summary>
    /// Falls back to the introduction version when no update version is present.
    /// </summary>
    public Version UpdatedOrIntroducedInVersion => UpdatedInVersion ?? IntroducedInVersion;

    public Boolean IsNew             =>  Freshness.Equals(FeatureFreshness.New);
    public Boolean IsUpdated         =>  Freshness.Equals(FeatureFreshness.Updated);
    /// <summary>
    /// True for any freshness other than Unchanged, so both New and Updated count.
    /// </summary>
    public Boolean IsNewOrUpdated    => !Freshness.Equals(FeatureFreshness.Unchanged);
    /// <summary>
    /// The Id becomes a fragment on the learning site's base address, so an Id of "search" points
    /// at the "#search" anchor on that page.
    /// </summary>
    public Uri     Link              => new Uri(VallavanSite.Current.Learn, new Uri("#" + Id, UriKind.Relative));
    public Uri     GifResourceUri    => new Uri("ScreenRecordings/768x432/" + Id + ".gif", UriKind.Relative);

    public FeatureCardViewModel(IDialogService dialogService)
    {
        this.dialogService = dialogService;
        FirstVersion = "0.0.0.0";
    }

    /// <summary>
    /// Name, short description and tags match on a case-insensitive substring; versions match only
    /// by prefix, so "1.2" matches version 1.2.3 but "2.3" does not.
    /// </summary>
    public Boolean MatchesExpression(String expression)
        =>  Name                  .Contains(expression, StringComparison.CurrentCultureIgnoreCase)
        || ShortDescription       .Contains(expression, StringComparison.CurrentCultureIgnoreCase)
        || IntroducedInVersion    .ToString().StartsWith(expression, StringComparison.OrdinalIgnoreCase)
        || (UpdatedInVersion?.ToString().StartsWith(expression, StringComparison.OrdinalIgnoreCase) ?? false)
        || Tags                   .Any(tag => tag.Contains(expression, StringComparison.CurrentCultureIgnoreCase));

    /// <summary>
    /// Changing Usages refreshes the derived flags and makes both commands re-check whether they
    /// can run.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor   (nameof(IsUsed))]
    [NotifyPropertyChangedFor   (nameof(IsUsedOrDismissed))]
    [NotifyCanExecuteChangedFor (nameof(ResetCommand))]
    [NotifyCanExecuteChangedFor (nameof(DismissCommand))]
    public partial Int32 Usages { get; set; }

    public Boolean IsUsed => Usages > 0;

    [ObservableProperty]
    [NotifyPropertyChangedFor   (nameof(IsUsedOrDismissed))]
    [NotifyCanExecuteChangedFor (nameof(ResetCommand))]
    [NotifyCanExecuteChangedFor (nameof(DismissCommand))]
    public partial Boolean IsDismissed { get; set; }

    public Boolean IsUsedOrDismissed => IsUsed || IsDismissed;

    [ObservableProperty] public partial DateTimeOffset? FirstAt      { get; set; }
    [ObservableProperty] public partial String?         FirstVersion { get; set; }
    [ObservableProperty] public partial DateTimeOffset? LastAt       { get; set; }
    [ObservableProperty] public partial String?         LastVersion  { get; set; }

    /// <summary>
    /// A null time or version becomes an empty value option, and Feature is always wrapped as
    /// present.
    /// </summary>
    public TelemetryEventKindMetric Metric
        =>  new TelemetryEventKindMetric(
                FSharpValueOption<FeatureEventKind>.Some(Feature),
                Usages,
                ValueOption.OfNullable(FirstAt),
                ValueOption.OfObj(FirstVersion),
                ValueOption.OfNullable(LastAt),
                ValueOption.OfObj(LastVersion),
                IsDismissed
            );

    /// <summary>
    /// First-use time and version are set only on the first call after a reset, while the last-use
    /// values move on every call.
    /// </summary>
    public void Trigger()
    {
        Usages++;

        var now = DateTimeOffset.Now;

        if (!FirstAt.HasValue)
        {
            FirstAt      = now;
            FirstVersion = PrismEnv.ProductVersion;
        }

        LastAt      = now;
        LastVersion = PrismEnv.ProductVersion;
    }

    /// <summary>
    /// Overwrites all telemetry fields at once; empty options become null.
    /// </summary>
    public void Update(TelemetryEventKindMetric metric)
    {
        Usages       = metric.Usages;
        FirstAt      = ValueOption.ToNullable(metric.FirstAt);
        FirstVersion = ValueOption.ToObj(metric.FirstVersion);
        LastAt       = ValueOption.ToNullable(metric.LastAt);
        LastVersion  = ValueOption.ToObj(metric.LastVersion);
        IsDismissed  = metric.Dismissed;
    }

    /// <summary>
    /// Exact complement of CanDismiss, so exactly one of the two commands is enabled: with Usages
    /// at 3, Reset is available and Dismiss is not.
    /// </summary>
    public Boolean CanReset()   => !CanDismiss();
    /// <summary>
    /// Dismissing is allowed only for a feature that has never been used and is not already
    /// dismissed.
    /// </summary>
    public Boolean CanDismiss() => !IsDismissed &&  Usages == 0;

    [RelayCommand(CanExecute = nameof(CanReset))]
    public void Reset()
    {
        // Returns the card to its never-used, not-dismissed state, which re-enables Dismiss.
        Usages       = 0;
        FirstAt      = null;
        FirstVersion = null;
        LastAt       = null;
        LastVersion  = null;
        IsDismissed  = false;
    }

    [RelayCommand(CanExecute = nameof(CanDismiss))]
    public void Dismiss()
    {
        // Repeats the usage check so a direct call bypassing the command cannot dismiss a used
        // feature.
        if (Usages != 0)
        {
            return;
        }

        IsDismissed = true;
    }

    [RelayCommand] public void Navigate() => dialogService.Browse(Link);
    /// <summary>
    /// The feature and the rating travel together as a tuple in the feedback request message.
    /// </summary>
    [RelayCommand] public void Rate(Thumbs thumbs) => PrismMessenger.Application.Send(new FeedbackRequestMessage((Feature, thumbs)));
}
