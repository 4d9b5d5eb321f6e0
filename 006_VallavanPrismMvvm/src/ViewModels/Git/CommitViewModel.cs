/*
 * Holds display data for one commit. The creator supplies all fields, and the text properties
 * derive the formatted time and the tooltip from them.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Git;

/// <summary>
/// Immutable display model for one recent commit on the detailed Git info page.
/// </summary>
public sealed class CommitViewModel : ViewModel
{
    public required string Sha { get; init; }
    public required string ShortSha { get; init; }
    public required string AuthorName { get; init; }
    public required string CommitterName { get; init; }
    public required string CommitterEmail { get; init; }
    public required DateTimeOffset CommitterWhen { get; init; }
    public string? CommitterWhenRelative { get; init; }

    /// <summary>
    /// Converts to the machine's local time zone and formats it as year-month-day with 24-hour
    /// hours and minutes.
    /// </summary>
    public string CommitterWhenText
      => this.CommitterWhen
            .ToLocalTime()
            .ToString("yyyy-MM-dd HH:mm");
    public required string Message { get; init; }
    public required string MessageShort { get; init; }
    public string? SubjectText { get; init; }
    public string? IssueReference { get; init; }
    /// <summary>
    /// An empty string counts as having no reference, the same as null.
    /// </summary>
    public bool HasIssueReference => !string.IsNullOrEmpty(this.IssueReference);

    public bool IsHead { get; init; }
    public bool IsFirst { get; init; }
    public bool IsLast { get; init; }
    public bool ShowAuthor { get; init; }
    public bool ShowWhen { get; init; }

    /// <summary>
    /// Three lines: short message, full SHA, then author and the local formatted time.
    /// </summary>
    public string ToolTipText
      => $"{this.MessageShort}\n{this.Sha}\n{this.AuthorName} · {this.CommitterWhenText}";
}
