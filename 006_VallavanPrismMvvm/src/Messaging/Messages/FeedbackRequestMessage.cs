/*
 * Message record with an optional pair of feature event kind and Thumbs, which is null unless
 * given.
 */
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages.FeatureDashboard;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

public sealed record FeedbackRequestMessage((FeatureEventKind Kind, Thumbs)? Feature = null) : IPrismMessage;
