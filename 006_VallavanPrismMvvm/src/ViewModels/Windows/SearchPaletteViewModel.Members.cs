using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.AttachedProperties;
using Vallavan.Prism.Mvvm.ViewModels.Tree;
using Vallavan.Services.WorkspaceQuery;
using Serilog;
using Vallavan.Syntax.PrismPath;
using static Vallavan.Services.WorkspaceQuery.PaletteFilterModule;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>The VM behind the search palette: a query with its filters, the rows it currently shows,
/// and a preview of the selected row.</summary>
/// <remarks><para>The search function runs off the UI thread while the user keeps typing. Only the last
/// result is ever drawn, so the previous still-running search is cancelled.
/// The delegates are the boundary with the search and with opening a result, so
/// <see cref="OpenCommand" /> only closes the window and forwards the <see cref="SearchPaletteHit" />.</para>
/// <para>Everything here runs on the UI thread. Typing starts the search at once; keystrokes that come
/// within <see cref="TypingBurst" /> of each other wait in <see cref="SearchAfterPauseAsync" />, timed by
/// the same <see cref="TimeProvider" /> that dated the keystroke.</para></remarks>
public sealed partial class SearchPaletteViewModel(
    System.Func<SearchPaletteRequest, CancellationToken, SearchPaletteResults> search,
    System.Func<SearchPaletteHit, Task> open,
    ILogger logger,
    IEscapeClosesWindow escapeClosesWindow,
    IEnumerable<string>? initialTokens = null,
    string initialQuery = "",
    System.Func<SearchPaletteHit, CancellationToken, Task<IReadOnlyList<SearchPaletteHit>>>? actionsFor = null,
    System.Func<SearchPaletteHit, CancellationToken, Task<string>>? previewFor = null,
    System.Func<IReadOnlyList<SearchPaletteHit>, CancellationToken, Task>? insightsFor = null,
    System.Func<SearchPaletteHit, CancellationToken, Task<IReadOnlyList<SnippetStyleSpan>>>? previewSpansFor = null,
    bool isPinned = false,
    System.Action<SearchPalettePin>? pin = null,
    TimeProvider? timeProvider = null) : WindowViewModel(escapeClosesWindow, "Search") {
    private readonly System.Func<SearchPaletteRequest, CancellationToken, SearchPaletteResults> search = search;
    private readonly System.Func<SearchPaletteHit, Task> open = open;
    private readonly ILogger logger = logger;
    private readonly System.Func<SearchPaletteHit, CancellationToken, Task<IReadOnlyList<SearchPaletteHit>>>? actionsFor = actionsFor;
    private readonly System.Func<SearchPaletteHit, CancellationToken, Task<string>>? previewFor = previewFor;
    private readonly System.Func<IReadOnlyList<SearchPaletteHit>, CancellationToken, Task>? insightsFor = insightsFor;
    private readonly System.Func<SearchPaletteHit, CancellationToken, Task<IReadOnlyList<SnippetStyleSpan>>>? previewSpansFor = previewSpansFor;
    private readonly bool isPinned = isPinned;
    private readonly System.Action<SearchPalettePin>? pin = pin;
    private readonly TimeProvider clock = timeProvider ?? TimeProvider.System;
    private static readonly TimeSpan PreviewPause = System.TimeSpan.FromMilliseconds(100);
    private static readonly TimeSpan PreviewSpansPause = System.TimeSpan.FromMilliseconds(400);
    private static readonly TimeSpan TypingBurst = System.TimeSpan.FromMilliseconds(50);
    private static readonly TimeSpan WidenPause = System.TimeSpan.FromMilliseconds(400);
    private const string Hint = "Type a name, an id such as 18, or a type and a name such as cu sales; ? lists the rest";
    private static readonly SearchPaletteMode MembersMode = new("Members", "k:member");
    private readonly List<double> paintMilliseconds = [];
    private List<ObservableTreeNode> resultRows = [];
    private CancellationTokenSource? searchCancellation;
    private CancellationTokenSource? previewPause;
    private SearchPaletteHit? actionTarget;
    private IReadOnlyList<SearchPaletteHit> actions = [];
    private string queryBeforeActions = "";
    private int indexBeforeActions = -1;
    private int moreBeforeActions;
    private bool restoringQuery;
    private int more;
    private int selectAfterSearch = -1;
    private long lastKeystroke;
    private CancellationTokenSource? typingPause;
    private CancellationTokenSource? widenPause;
    private bool selectedByKeys;
    private CancellationTokenSource? targetInsights;

    /// <summary>The text the user has typed so far.</summary>
    [ObservableProperty]
    public partial string Query { get; set; } = initialQuery;

    /// <summary>The current results, each in its own group.</summary>
    [ObservableProperty]
    public partial ObservableCollection<ObservableTreeNode> Rows { get; set; } = [];

    /// <summary>The row under the arrow keys, and the one Enter opens.</summary>
    /// <remarks>It is a row, not a hit: a row knows its group and which <see cref="SearchPaletteHit" /> it holds.</remarks>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(SelectedHit))]
    public partial ObservableTreeNode? SelectedRow { get; set; }

    /// <summary>The hit under the selection, or <see langword="null"/> when the selection is a group header.</summary>
    public SearchPaletteHit? SelectedHit => SelectedRow?.Data as SearchPaletteHit;

    /// <summary>What the body beside the results shows; empty when the selection has nothing to show there.</summary>
    [ObservableProperty]
    public partial string Preview { get; set; } = "";

    /// <summary>The preview's styling, coloured after it settles; <see langword="null"/> shows it as one colour.</summary>
    [ObservableProperty]
    public partial IReadOnlyList<SnippetStyleSpan>? PreviewSpans { get; set; }

    /// <summary>Whether the host should open a body beside the results at all.</summary>
    [ObservableProperty]
    public partial bool ShowsPreview { get; set; }

    /// <summary>Asks for the insights of every given row that has not asked for them yet, all in one request.</summary>
    private void RequestInsights(IEnumerable<ObservableTreeNode> rows, CancellationToken ct) {
        if (insightsFor is null) return;
        List<SearchPaletteHit> pending = [.. rows.Select(row => row.Data).OfType<SearchPaletteHit>()
            .Where(hit => hit.Insights is { } insights && !insights.IsRequested)];
        if (pending.Count > 0) _ = LoadInsightsAsync(pending, ct);
    }

    private async Task LoadInsightsAsync(IReadOnlyList<SearchPaletteHit> hits, CancellationToken ct) {
        try { await insightsFor!(hits, ct); } catch (OperationCanceledException) { } catch (Exception thrown) {
            logger.Debug(thrown, "Search palette insights for {Count} results failed", hits.Count);
        }
    }

    /// <summary>Waits for the selection to settle before loading its preview: the selection moves each time an
    /// arrow key is pressed, and asking the provider for every one of them would fetch previews for rows
    /// the selection only passed over.</summary>
    /// <remarks>Also where the selected row's insights are asked for.</remarks>
    partial void OnSelectedRowChanged(ObservableTreeNode? value) {
        // Cancelling the previous token also stops that row's pending insights request, since it
        // shares the token.
        previewPause?.Cancel();
        previewPause = new CancellationTokenSource();
        _ = LoadPreviewAfterPauseAsync(value, previewPause.Token);
        if (value is not null) RequestInsights([value], previewPause.Token);
    }

    private async Task LoadPreviewAfterPauseAsync(ObservableTreeNode? row, CancellationToken ct) {
        try { await System.Threading.Tasks.Task.Delay(PreviewPause, ct); } catch (System.OperationCanceledException) { return; }
        await LoadPreviewAsync(row, ct);
    }

    private async Task LoadPreviewAsync(ObservableTreeNode? row, CancellationToken ct) {
        if (row?.Data is not SearchPaletteHit hit || previewFor is null) {
            PreviewSpans = null;
            Preview = "";
            return;
        }
        string text;
        try { text = await previewFor(hit, ct); } catch (System.OperationCanceledException) { return; } catch (System.Exception thrown) {
            logger.Debug(thrown, "Search palette preview for {Name} failed", hit.Name);
            text = "";
        }
        // The selection may have moved while the provider was answering; text for a row no longer
        // selected is dropped.
        if (row != SelectedRow) return;
        // Spans are cleared before the new text is set so styling from the previous text is never
        // shown over it.
        PreviewSpans = null;
        Preview = text;
        if (previewSpansFor is null || text.Length == 0) return;
        IReadOnlyList<SnippetStyleSpan> spans;
        try {
            await System.Threading.Tasks.Task.Delay(PreviewSpansPause, ct);
            spans = await previewSpansFor(hit, ct);
        } catch (System.OperationCanceledException) { return; } catch (System.Exception thrown) {
            logger.Debug(thrown, "Search palette preview colouring for {Name} failed", hit.Name);
            return;
        }
        // Spans are applied only if both the row and the text are still what they were coloured
        // for.
        if (row == SelectedRow && Preview == text) PreviewSpans = spans;
    }

    /// <summary>True when this palette stays open as a pin.</summary>
    public bool IsPinned => isPinned;

    /// <summary>True when <see cref="Pin" /> can act: the palette is not pinned already and the host can pin it.</summary>
    public bool CanPin => !isPinned && pin is not null;

    /// <summary>The height of the results; <see cref="double.NaN" /> in a pinned palette, which leaves it to the layout.</summary>
    public double ResultsHeight => isPinned ? double.NaN : 420;

    /// <summary>The full query sent to search: the <c>Tokens</c>, separated by spaces, in front of the <c>Query</c>.</summary>
    public string FullQuery => Tokens.Count == 0 ? Query : (string.Join(" ", Tokens) + " " + Query).TrimEnd();

    /// <summary>Turns the open palette into one that stays, carrying the query, the filters and the
    /// selected row with it, as <see cref="SearchPalettePin" />.</summary>
    /// <remarks>While the actions of a row are shown, the query behind them is what is carried.</remarks>
    [RelayCommand]
    private void Pin() {
        if (!CanPin) return;
        // While actions are shown, rows are actions, so no result index is carried.
        int selected = actionTarget is null && SelectedRow is not null ? resultRows.IndexOf(SelectedRow) : -1;
        SearchPalettePin state = new(actionTarget is null ? Query : queryBeforeActions, [.. Tokens], GroupBy, selected);
        CloseWindow();
        // The window is closed before the host is asked to pin, and the carried state is built
        // first, so it is read before closing.
        pin!(state);
    }

    /// <summary>Puts carried state back into a palette that is being built, for the one that was just
    /// turned into a pin.</summary>
    /// <remarks>The query and the filters are construction arguments; what stays here is the state the
    /// request does not carry.</remarks>
    public void Restore(SearchPalettePin state) {
        selectAfterSearch = state.SelectedIndex;
        GroupBy = state.GroupBy;
        OnPropertyChanged(nameof(GroupByLabel));
    }

    [RelayCommand]
    private void ExpandAll() => SetGroupsExpanded(true);

    [RelayCommand]
    private void CollapseAll() => SetGroupsExpanded(false);

    private void SetGroupsExpanded(bool expanded) {
        foreach (ObservableTreeNode group in Rows) group.IsExpanded = expanded;
        // A collapsed group's row is no longer on screen, so the selection would point at a row the
        // keyboard cannot reach.
        if (!expanded) SelectedRow = null;
    }

    /// <summary>The results as tab-separated rows to put on the clipboard.</summary>
    public string ResultsAsText() {
        List<string> lines = ["Kind\tName\tObject\tPrism Path"];
        foreach (SearchPaletteHit hit in resultRows.Select(row => row.Data).OfType<SearchPaletteHit>()) {
            if (hit.Kind is { } kind) lines.Add($"{kind}\t{hit.Name}\t{hit.ObjectName}\t{(hit.Target is PrismPath path ? path.UriString : hit.ObjectPath?.UriString ?? "")}");
        }
        return string.Join(Environment.NewLine, lines);
    }

    [RelayCommand]
    private void CopyResults() => System.Windows.Clipboard.SetText(ResultsAsText());

    /// <summary>What the line under the results says: a hint, the counts of the results, or why there are none.</summary>
    [ObservableProperty]
    public partial string Status { get; set; } = Hint;

    /// <summary>The filters in front of the query, in the order of the pills.</summary>
    public ObservableCollection<string> Tokens { get; } = new(initialTokens ?? []);

    /// <summary>The modes offered above the results, each a filter token or none.</summary>
    public IReadOnlyList<SearchPaletteMode> Modes { get; } = [
        new("All", null),
        new("Objects", "k:object"),
        MembersMode,
        new("Fields", "k:field"),
        new("Procedures", "k:procedure"),
        new("Publishers", "is:publisher")];

    /// <summary>The mode whose token is among the filters, or the first mode when none is.</summary>
    /// <remarks>Driven by the tokens rather than driving: a token can also come from the text box.</remarks>
    [ObservableProperty]
    public partial SearchPaletteMode? SelectedMode { get; set; }

    /// <summary>Choosing a mode replaces the other modes' tokens with its own.</summary>
    partial void OnSelectedModeChanged(SearchPaletteMode? value) {
        if (isUpdatingMode || value is null) return;
        SelectMode(value);
    }

    private bool isUpdatingMode;

    /// <summary>The kind filters offered as checkboxes, in their groups.</summary>
    public ReadOnlyObservableCollection<SearchPaletteKindGroup> KindGroups =>
        kindGroups ??= ObservableList.Of(kindChoices
            .GroupBy(choice => choice.Group)
            .Select(group => new SearchPaletteKindGroup(group.Key.Title,
                ObservableList.Of(group.Select(choice => new SearchPaletteKindViewModel(choice.Token, choice.Description, WriteKinds))))));

    private ReadOnlyObservableCollection<SearchPaletteKindGroup>? kindGroups;
    private IEnumerable<SearchPaletteKindViewModel> AllKinds => KindGroups.SelectMany(group => group.Kinds);

    /// <summary>The kind filters, with how many are set: empty is all of them, so there is nothing to say.</summary>
    public string KindsLabel {
        get { int count = AllKinds.Count(kind => kind.IsChecked); return count > 0 ? $"Kinds · {count}" : "Kinds"; }
    }

    /// <summary>Rewrites the kind tokens after one of the checkboxes changed.</summary>
    /// <remarks><see cref="SearchPaletteKindViewModel" /> calls this rather than writing the token
    /// itself, so that all checked kinds go into one token.</remarks>
    private void WriteKinds() {
        // The list is copied first because Tokens is changed inside the loop.
        foreach (string token in Tokens.Where(isKindToken).ToList()) Tokens.Remove(token);
        List<string> kinds = [.. AllKinds.Where(kind => kind.IsChecked).Select(kind => kind.Word)];
        // All checked kinds become a single token, and none becomes no token, which searches every
        // kind.
        if (kinds.Count > 0) Tokens.Add(kindToken(kinds));
        OnPropertyChanged(nameof(KindsLabel));
        Refresh();
    }

    /// <summary>Writes the kinds of the tokens back into the checkboxes, when a mode or a pill changed the tokens
    /// behind them without asking them.</summary>
    private void ReadKinds() {
        HashSet<string> chosen = [.. Tokens.SelectMany(kindWordsOf)];
        foreach (SearchPaletteKindViewModel kind in AllKinds) {
            // IsUpdating is set around the change so the checkbox does not call WriteKinds and
            // rewrite the tokens it is being read from.
            kind.IsUpdating = true; kind.IsChecked = chosen.Contains(kind.Word); kind.IsUpdating = false;
        }
        OnPropertyChanged(nameof(KindsLabel));
    }

    /// <summary>Clears every kind, so that the search is over all of them.</summary>
    [RelayCommand]
    private void ClearKinds() {
        foreach (SearchPaletteKindViewModel kind in AllKinds) {
            kind.IsUpdating = true; kind.IsChecked = false; kind.IsUpdating = false;
        }
        WriteKinds();
    }

    /// <summary>How the results are arranged, cycled by the arrange button.</summary>
    [ObservableProperty]
    public partial SearchPaletteGroupBy GroupBy { get; set; }

    partial void OnGroupByChanged(SearchPaletteGroupBy value) => Refresh();

    /// <summary>Said by the arrange button.</summary>
    public string GroupByLabel => $"Group: {GroupBy}";

    /// <summary>Advances to the next arrangement.</summary>
    [RelayCommand]
    private void CycleGroupBy() {
        // The value wraps to the first arrangement after the last; this assumes the enum's values
        // run from zero without gaps.
        GroupBy = (SearchPaletteGroupBy)(((int)GroupBy + 1) % Enum.GetValues<SearchPaletteGroupBy>().Length);
        OnPropertyChanged(nameof(GroupByLabel));
    }

    private void SelectMode(SearchPaletteMode mode) {
        foreach (SearchPaletteMode other in Modes) if (other.Token is { } token) Tokens.Remove(token);
        if (mode.Token is { } selected) Tokens.Add(selected);
        Refresh();
    }

    /// <summary>
    /// Posted at Input priority so SelectedMode changes after the current token edits finish;
    /// isUpdatingMode keeps the mode change from rewriting the tokens in turn.
    /// </summary>
    private void UpdateModes() =>
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Input, () => {
            isUpdatingMode = true;
            // When several mode tokens are present, the last mode in the list wins; with none
            // present, the first mode, All, is selected.
            SelectedMode = Modes.LastOrDefault(mode => mode.Token is { } token && Tokens.Contains(token)) ?? Modes[0];
            isUpdatingMode = false;
        });

    /// <summary>True while a target's actions are shown in place of the results.</summary>
    public bool IsShowingActions => actionTarget is not null;

    private async Task SearchAfterPauseAsync(long keystroke) {
        // The running search is cancelled at once, before the pause, so its result is not drawn
        // while the burst is still being waited out.
        searchCancellation?.Cancel();
        typingPause?.Cancel();
        typingPause = new CancellationTokenSource();
        // Delay uses the injected clock so the same TimeProvider that timed the keystroke also
        // times the wait.
        try { await Task.Delay(TypingBurst, clock, typingPause.Token); } catch (OperationCanceledException) { return; }
        await SearchAsync(Query, keystroke);
    }

    private async Task WidenAfterPauseAsync(CancellationToken ct) {
        try { await Task.Delay(WidenPause, clock, ct); } catch (OperationCanceledException) { return; }
        await SearchAsync(Query, widening: true);
    }

    /// <summary>Asks the search function again with the query as it stands.</summary>
    /// <remarks>For what it reads rather than what the box holds: the kind filters and the arrangement, which no longer belong to the
    /// box and would otherwise only be read when someone typed the next character.</remarks>
    public void Refresh() {
        more = 0;
        _ = SearchAsync(Query);
    }

    [RelayCommand]
    private void RemoveToken(string token) {
        Tokens.Remove(token);
        Refresh();
    }

    /// <summary>Drops the last filter, as backspace in an empty box does.</summary>
    public void RemoveLastToken() {
        if (Tokens.Count == 0) return;
        Tokens.RemoveAt(Tokens.Count - 1);
        Refresh();
    }

    private async Task SearchAsync(string text, long? keystroke = null, bool widening = false) {
        typingPause?.Cancel();
        widenPause?.Cancel();
        UpdateModes();
        ReadKinds();
        // First the filters, then the typed text, so the two together read as one query.
        string query = Tokens.Count == 0 ? text : string.Join(" ", Tokens) + " " + text;
        // The last argument is true only for a pinned palette searching without a keystroke, such
        // as a refresh, a widening or a return from actions; a typed search in a pinned palette
        // passes false and is widened later by WidenAfterPauseAsync.
        SearchPaletteRequest request = new(query, GroupBy, more, isPinned && keystroke is null);
        OnPropertyChanged(nameof(FullQuery));
        searchCancellation?.Cancel();
        searchCancellation = new CancellationTokenSource();
        // The token is read once here and captured, so a later search replacing searchCancellation
        // cannot make this search's checks read the newer token.
        System.Threading.CancellationToken ct = searchCancellation.Token;
        // A typed search measures from the keystroke, so time spent waiting out a typing burst
        // counts towards the paint time; other searches measure from here.
        long started = keystroke ?? clock.GetTimestamp();
        SearchPaletteResults found;
        try {
            // The same token is passed to Task.Run so a search cancelled before it is scheduled
            // never runs; a running one only stops if the search function itself checks the token.
            found = await Task.Run(() => search(request, ct), ct);
        } catch (OperationCanceledException) {
            return;
        } catch (Exception thrown) {
            logger.Error(thrown, "Search palette search for {Query} failed", query);
            // A failure that arrives after a newer search began must not wipe that search's rows
            // or status.
            if (!ct.IsCancellationRequested) {
                resultRows = [];
                Rows = [];
                ShowsPreview = false;
                SelectedRow = null;
                Status = "Search failed: " + thrown.Message;
            }
            return;
        }
        // A search function that ignores the token still returns normally, so this check keeps a
        // superseded result from being drawn over the newer one.
        if (ct.IsCancellationRequested) return;
        IReadOnlyList<SearchPaletteGroup> groups = found.Groups;
        // One header per group with results, and one row per result under it.
        System.Collections.ObjectModel.ObservableCollection<ObservableTreeNode> headers = new();
        List<ObservableTreeNode> results = [];
        foreach (SearchPaletteGroup group in groups.Where(group => group.Hits.Count > 0)) {
            ObservableTreeNode header = new() { Data = group };
            foreach (SearchPaletteHit hit in group.Hits) {
                ObservableTreeNode row = new() { Data = hit };
                header.AddChild(row);
                results.Add(row);
            }
            headers.Add(header);
        }
        // A search that widens the one behind it finds the row that was already selected again, so
        // the selection stays where the user left it instead of jumping to the first row.
        ObservableTreeNode? reselect = widening && SelectedRow?.Data is SearchPaletteHit selected
            ? results.FirstOrDefault(row => row.Data is SearchPaletteHit hit && Equals(hit.Target, selected.Target) && hit.Name == selected.Name)
            : null;
        resultRows = results;
        Rows = headers;
        // The preview pane is only offered when some result has a source to show.
        ShowsPreview = results.Any(row => row.Data is SearchPaletteHit hit && hit.HasSource);
        // The widened reselection wins over a carried index, and the index is used only when it
        // still falls inside the new results; otherwise the first row is selected, or none when
        // there are no results.
        SelectedRow = reselect ?? (selectAfterSearch is >= 0 && selectAfterSearch < results.Count ? results[selectAfterSearch] : results.FirstOrDefault());
        // The carried index is spent by the first search that completes, so a later search does
        // not jump back to it.
        selectAfterSearch = -1;
        if (results.Count == 1 && results[0].Data is SearchPaletteHit only && actionsFor is not null) {
            IReadOnlyList<SearchPaletteHit> actions;
            try {
                actions = await actionsFor(only, ct);
            } catch (OperationCanceledException) {
                return;
            } catch (Exception thrown) {
                logger.Error(thrown, "Search palette actions for {Name} failed", only.Name);
                actions = [];
            }
            // A new search may have started while the provider was answering.
            if (!ct.IsCancellationRequested && actionTarget is null) {
                // The first action is skipped; only the others are added under the single result,
                // so the list shows one result followed by its remaining actions.
                foreach (SearchPaletteHit action in actions.Skip(1)) {
                    ObservableTreeNode row = new() { Data = action };
                    results[0].AddChild(row);
                    results.Add(row);
                }
                // Rows is replaced by a copy so the property raises a change and the view rebuilds
                // with the new child rows.
                Rows = [.. headers];
                SelectedRow = results[0];
            }
        }
        // With hits only in SearchFurther groups the status says nothing matches; the counts list
        // only Results groups that show at least one row, for example "12 objects · 3 in Sales".
        Status = found.Notice ?? (string.IsNullOrWhiteSpace(query) ? Hint
            : groups.Any(group => group.Hits.Count > 0 && group.Kind is not SearchPaletteGroupKind.SearchFurther)
                ? string.Join(" · ", groups.Where(group => group.Shown > 0 && group.Kind is SearchPaletteGroupKind.Results).Select(group => group.Count + " " + CountNoun(group)))
                : "Nothing matches");
        if (isPinned && keystroke is not null) {
            widenPause = new CancellationTokenSource();
            // A pinned palette widens a typed search once typing has paused.
            _ = WidenAfterPauseAsync(widenPause.Token);
        }
        if (widening) return;
        // Posted at Loaded priority so the elapsed time is read after layout of the new rows,
        // giving keystroke-to-paint rather than keystroke-to-result; widening searches are left
        // out because no keystroke started them.
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, () => paintMilliseconds.Add(clock.GetElapsedTime(started).TotalMilliseconds));
    }

    private string CountNoun(SearchPaletteGroup group) {
        // A keyed group is named after what holds its results.
        if (group.Keyed) return "in " + group.Title;
        string title = group.Title.ToLowerInvariant();
        // The trailing s is dropped only when exactly one result exists and is shown, e.g. "1
        // object" from "Objects"; a Total of 3 with one shown stays plural.
        return group.Total <= 1 && group.Shown == 1 && title.EndsWith('s') ? title[..^1] : title;
    }

    /// <summary>Moves the selection by the given number of visible rows, stopping at the ends.</summary>
    [RelayCommand]
    private void MoveSelection(int delta) {
        if (resultRows.Count == 0) return;
        // Rows under a collapsed group are skipped, so the arrows never select a row that is not
        // on screen; a row with no parent always counts.
        List<ObservableTreeNode> rows = [.. resultRows.Where(row => row.Parent is not { IsExpanded: false })];
        if (rows.Count == 0) return;
        int at = SelectedRow == null ? -1 : rows.IndexOf(SelectedRow);
        // The new index is clamped, so moving past either end stays on the first or last row; a
        // selection not among the visible rows counts as -1 and moves to the first row.
        SelectedRow = rows[Math.Clamp(at + delta, 0, rows.Count - 1)];
        // Remembered so that actions are only offered for a row the arrow keys settled on.
        selectedByKeys = true;
    }

    /// <summary>Shows what can be done with the row the arrow keys last settled on; true when that row
    /// has actions.</summary>
    /// <remarks>The row is left alone when actions are already shown, when it has none, or when the
    /// arrows were not what last moved the selection.</remarks>
    public bool ShowActionsOfKeyboardSelection() {
        if (!selectedByKeys || actionTarget is not null || SelectedRow?.Data is not SearchPaletteHit hit || !hit.HasActions) return false;
        _ = ShowActionsAsync(hit);
        return true;
    }

    // What is done with the result behind the selection, decided by what the result is.

    [RelayCommand]
    private async Task Open() {
        if (SelectedRow?.Data is not SearchPaletteHit hit) return;
        switch (hit.Target) {
            case SearchPaletteToken token when token.Text.EndsWith(':'):
                // An unfinished token goes into the box, to be completed there.
                Query = token.Text;
                break;
            case SearchPaletteToken token:
                Tokens.Add(token.Text);
                Query = dropUnfinishedToken(Query);
                // Adding a finished token removes it from the text, and the refresh runs once with
                // the new filters.
                Refresh();
                break;
            case SearchPalettePrefix prefix:
                Query = prefix.Text;
                break;
            case SearchPaletteShowMore:
                // The same query again, asking the search function for more.
                more += 1;
                // The selected index is carried so that after more rows arrive the selection stays
                // on the Show more position.
                selectAfterSearch = SelectedRow is null ? -1 : resultRows.IndexOf(SelectedRow);
                _ = SearchAsync(Query);
                break;
            case null:
                break;
            default:
                // A window that stays open keeps it open when something is opened from it: the palette
                // is a place to read things, not a chooser that goes away once a choice is made.
                if (!isPinned) CloseWindow();
                await open(hit);
                break;
        }
    }

    /// <summary>What Tab does: a token becomes a filter, a <c>prism:</c> name goes into the box, and any
    /// other row shows its actions instead of being opened.</summary>
    [RelayCommand]
    private async Task Complete() {
        if (SelectedRow?.Data is not SearchPaletteHit hit) return;
        switch (hit.Target) {
            case SearchPaletteToken:
                await Open();
                break;
            case var _ when hit.Name.StartsWith("prism:", StringComparison.OrdinalIgnoreCase):
                Query = hit.Name;
                break;
            default:
                if (actionTarget is null && actionsFor is not null) await ShowActionsAsync(hit);
                break;
        }
    }

    /// <summary>Shows what can be done with the row's target, without opening any other row; what the menu key and the row's own button do.</summary>
    [RelayCommand]
    private async Task ShowRowActions(ObservableTreeNode? row) {
        if (row?.Data is SearchPaletteHit hit && actionTarget is null && actionsFor is not null) await ShowActionsAsync(hit);
    }

    private async Task ShowActionsAsync(SearchPaletteHit hit) {
        if (!hit.HasActions) return;
        // No token is passed, so this call is never cancelled; the results are checked again
        // afterward only through actionTarget elsewhere.
        IReadOnlyList<SearchPaletteHit> found;
        try {
            found = await actionsFor!(hit, CancellationToken.None);
        } catch (Exception thrown) {
            logger.Error(thrown, "Search palette actions for {Name} failed", hit.Name);
            return;
        }
        if (found.Count == 0) return;
        // A pending result search would put its rows back over these.
        typingPause?.Cancel();
        widenPause?.Cancel();
        searchCancellation?.Cancel();
        actionTarget = hit;
        OnPropertyChanged(nameof(IsShowingActions));
        actions = found;
        queryBeforeActions = Query;
        indexBeforeActions = resultRows.FindIndex(row => row.Data == hit);
        moreBeforeActions = more;
        if (hit.Insights is { } insights) {
            // The target's insights take over the selection's pending token, so moving the selection
            // among the actions does not cancel them.
            targetInsights = previewPause ?? new CancellationTokenSource();
            previewPause = null;
            insights.PropertyChanged += OnTargetInsightsChanged;
            if (!insights.IsRequested) RequestInsights([new ObservableTreeNode { Data = hit }], targetInsights.Token);
        }

        // The box starts empty and then filters the actions.
        Query = "";
        ShowActionRows("");
    }

    /// <summary>Asks for the shown actions again when the target's insights come in.</summary>
    private async void OnTargetInsightsChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) {
        if ((e.PropertyName != nameof(SearchPaletteInsights.Items) && e.PropertyName != nameof(SearchPaletteInsights.CycleCommand))
            || actionTarget is not { } hit || !ReferenceEquals(sender, hit.Insights)) return;
        try {
            IReadOnlyList<SearchPaletteHit> found = await actionsFor!(hit, CancellationToken.None);
            // The actions may have been left or replaced while the provider answered; an answer
            // for another target is dropped.
            if (!ReferenceEquals(actionTarget, hit)) return;
            string? selected = SelectedHit?.Name;
            actions = found;
            ShowActionRows(Query);
            // The selection is found again by name, since the refreshed actions are new objects.
            ObservableTreeNode? reselect = resultRows.FirstOrDefault(row => row.Data is SearchPaletteHit kept && kept.Name == selected);
            if (reselect is not null) SelectedRow = reselect;
        } catch (Exception thrown) {
            logger.Debug(thrown, "Search palette actions of {Name} were not refreshed", hit.Name);
        }
    }

    /// <summary>Drops the insights subscription and the target whose actions were shown; the plain ending
    /// of the action screen, where Back is the one that restores the query and the result.</summary>
    private void LeaveActions() {
        if (actionTarget?.Insights is { } insights) insights.PropertyChanged -= OnTargetInsightsChanged;
        // The target's insights are no longer wanted once its actions are gone.
        targetInsights?.Cancel();
        targetInsights = null;
        actionTarget = null;
        OnPropertyChanged(nameof(IsShowingActions));
    }

    /// <summary>Shows the row's actions that the filter text matches.</summary>
    private void ShowActionRows(string filter) {
        FuzzyQuery fuzzy = FuzzyQuery.Parse(filter);
        ObservableTreeNode header = new() { Data = new SearchPaletteGroup(actionTarget!.Name, actions, false, 0, SearchPaletteGroupKind.Results) };
        List<ObservableTreeNode> rows = [];
        foreach (SearchPaletteHit action in actions.Where(action => FuzzyScore.score(fuzzy, action.Name).IsValueSome)) {
            ObservableTreeNode row = new() { Data = action };
            header.AddChild(row);
            rows.Add(row);
        }
        resultRows = rows;
        Rows = [header];
        SelectedRow = rows.FirstOrDefault();
        Status = "Actions of " + actionTarget!.Name + " · Escape returns to the results";
    }

    /// <summary>A letter from the shortcut strip, acting at once, since a click on a letter is not a
    /// pause in typing to wait out.</summary>
    [RelayCommand]
    private async Task Shortcut(string key) {
        // Any shown actions are left first so the shortcut acts on the results, not on the action
        // list.
        if (actionTarget is not null) LeaveActions();
        switch (key) {
            case "T":
                Tokens.Clear(); Query = "";
                break;
            case "S":
                // Members are searched by name, so a command or a prism: prefix in the box goes.
                if (Query.StartsWith('>') || Query.StartsWith("prism:", StringComparison.OrdinalIgnoreCase)) Query = "";
                SelectMode(MembersMode);
                // SelectMode refreshes itself, so the shared Refresh below is skipped.
                return;
            case "P":
                Tokens.Clear(); Query = ">";
                break;
            case "G":
                Tokens.Clear(); Query = "prism:";
                break;
            case "F":
                if (!isPinned) CloseWindow();
                // The query goes to the host as a code search; the shortcut does not refresh
                // because the palette may be closing.
                await open(new SearchPaletteHit(Query, "", "Filters", [], new SearchPaletteCodeSearch(Query), null));
                return;
        }
        Refresh();
    }

    /// <summary>Selects and opens the one row double-clicked.</summary>
    /// <remarks>A group header and everything that is not a result open nothing.</remarks>
    [RelayCommand]
    private async Task OpenRow(ObservableTreeNode? row) {
        if (row?.Data is not SearchPaletteHit) return;
        SelectedRow = row;
        await Open();
    }

    /// <summary>Returns from a target's actions: nothing is opened, and the query and the selection from
    /// before them come back.</summary>
    [RelayCommand]
    private void Back() {
        if (actionTarget is null) return;
        LeaveActions();
        // restoringQuery keeps OnQueryChanged from searching, so the search below runs once with
        // the restored paging and index.
        restoringQuery = true;
        Query = queryBeforeActions;
        restoringQuery = false;
        more = moreBeforeActions;
        selectAfterSearch = indexBeforeActions;
        _ = SearchAsync(Query);
    }

    /// <summary>What Escape does: leaves the actions first, clears a pinned palette's query, and
    /// otherwise closes the window.</summary>
    [RelayCommand]
    private void Close() {
        if (actionTarget is not null) Back();
        else if (isPinned) Query = "";
        else CloseWindow();
    }

    /// <summary>Stops pending searches and logs the keystroke-to-paint times of this session.</summary>
    /// <remarks>Some searches were still waiting when the window closed, so their moments are not
    /// among them: this is what the analyst had seen, not what the search cost.</remarks>
    public void LogPaintTimes() {
        typingPause?.Cancel();
        widenPause?.Cancel();
        searchCancellation?.Cancel();
        if (paintMilliseconds.Count == 0) return;
        double[] sorted = [.. paintMilliseconds.Order()];
        // Nearest-rank percentile: with 10 times, p95 takes the 10th sorted value and p50 the 5th;
        // the Min guards the top index.
        double Percentile(double p) => sorted[Math.Min(sorted.Length - 1, (int)Math.Ceiling(p * sorted.Length) - 1)];
        logger.Information("Search palette keystroke-to-paint over {Searches} searches: p50 {P50:F1} ms, p95 {P95:F1} ms, max {Max:F1} ms",
            sorted.Length, Percentile(0.5), Percentile(0.95), sorted[^1]);
    }

    partial void OnQueryChanged(string value) {
        OnPropertyChanged(nameof(FullQuery));
        // Typing moves the selection away from what the arrow keys last settled on.
        selectedByKeys = false;
        more = 0;
        // A restored query from Back is searched by Back itself, with its saved paging and
        // selection, so no search starts here.
        if (restoringQuery) return;
        if (actionTarget is not null) {
            FuzzyQuery fuzzy = FuzzyQuery.Parse(value);
            // While actions are shown, the text filters them as long as something matches; text
            // that matches no action leaves the actions and searches the results instead.
            if (actions.Any(action => FuzzyScore.score(fuzzy, action.Name).IsValueSome)) { ShowActionRows(value); return; }
            LeaveActions();
        }
        // A completed token becomes a filter pill on the spot, and the rest stays in the box.
        var (taken, rest) = takeFinishedTokens(value);
        if (taken.Length > 0) {
            foreach (string token in taken) Tokens.Add(token);
            // Setting Query re-enters OnQueryChanged with the rest, which then searches; returning
            // here avoids a second search with the raw text.
            Query = rest;
            return;
        }
        // Typed characters start the search at once; a keystroke that follows the last one within a
        // burst waits it out instead, and only the last search is drawn.
        long now = clock.GetTimestamp();
        // A lastKeystroke of zero means no keystroke has been seen yet, so the first keystroke
        // always searches at once.
        bool burst = lastKeystroke != 0 && clock.GetElapsedTime(lastKeystroke, now) < TypingBurst;
        lastKeystroke = now;
        if (!burst) _ = SearchAsync(value, now);
        else _ = SearchAfterPauseAsync(now);
    }
}
