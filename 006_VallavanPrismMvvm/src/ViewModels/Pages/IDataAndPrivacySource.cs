namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using System;
using Vallavan.Services;

/// <summary>
/// The source of the Settings page's "Data &amp; privacy" panel. Exposes the consent settings and the
/// time of the last seen send of each <see cref="RecordedFlow"/>; the page view model listens and
/// recomputes.
/// </summary>
public interface IDataAndPrivacySource
{
    /// <summary>
    /// The "Product Feature Usage" consent.
    /// </summary>
    bool IsFeatureUsageAllowed { get; }

    /// <summary>
    /// The "Disallow Telemetry Sending" setting.
    /// </summary>
    bool IsTelemetrySendingDisabled { get; }

    /// <summary>
    /// Whether the install's one-time notice has been sent; maps to the "Install Notice" flow's
    /// <c>On</c>/<c>Off</c> state.
    /// </summary>
    bool IsInstallNoticeSent { get; }

    /// <summary>
    /// The time of the last seen send of <paramref name="flow"/>, or <c>null</c> if none seen.
    /// </summary>
    DateTimeOffset? LastSent(RecordedFlow flow);

    /// <summary>
    /// The JSON of the usage payload the telemetry flow would send, or <c>null</c> if none is available.
    /// </summary>
    string? FeatureUsageExample();

    /// <summary>
    /// Raised when any of the above changes.
    /// </summary>
    event EventHandler Changed;
}
