namespace Vallavan.Services.ModelContextProtocol.Apps;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Services.Feedback;

/// <summary>
/// Sends feedback to the feedback service of the current site (<see cref="VallavanSite.Current"/>).
/// </summary>
public sealed class FeedbackSender(ILogger logger) : IFeedbackSender {
    public FSharpAsync<Unit> SendAsync(Feedback feedback) =>
        FeedbackClient.sendAsync(feedback, VallavanSite.Current.FeedbackService, logger);
}
