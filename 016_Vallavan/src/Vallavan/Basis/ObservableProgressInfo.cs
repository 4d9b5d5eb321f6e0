using System;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A title and a progress index that report themselves, as a <see cref="ProgressInfo"/>, to the
/// given sink on every change.
/// </summary>
public sealed class ObservableProgressInfo
{
    private readonly Lock gate = new();
    private string title = "";
    private ProgressIndex progressIndex = ProgressIndex.Zero;

    /// <summary>Where changes are reported; none when null.</summary>
    public IProgress<ProgressInfo> Progress { get; set; }

    /// <summary>
    /// While set, counting up to the total does not by itself complete the progress: the index
    /// stays one short of the total until <see cref="Complete"/> or a completed index is set.
    /// </summary>
    public bool AssertIncomplete { get; set; }

    public string Title
    {
        get { lock (gate) return title; }
        set { ProgressInfo info; lock (gate) { title = value; info = Snapshot(); } Report(info); }
    }

    public ProgressIndex ProgressIndex
    {
        get { lock (gate) return progressIndex; }
        set { ProgressInfo info; lock (gate) { progressIndex = value; info = Snapshot(); } Report(info); }
    }

    public FSharpValueOption<uint> Total
    {
        get { lock (gate) return progressIndex.Total; }
        set => Update(p => new ProgressIndex(p.Index, value));
    }

    /// <summary>Moves to the given step under a new title.</summary>
    public void GoTo(uint index, string newTitle)
    {
        ProgressInfo info;
        lock (gate) { title = newTitle; progressIndex = Hold(new ProgressIndex(index, progressIndex.Total)); info = Snapshot(); }
        Report(info);
    }

    /// <summary>Counts one step done and names the next.</summary>
    public void Step(string newTitle)
    {
        ProgressInfo info;
        lock (gate) { title = newTitle; progressIndex = Hold(progressIndex.Increment); info = Snapshot(); }
        Report(info);
    }

    public void SetTotal(uint total) => Update(p => Hold(p.WithTotal(total)));

    public void Increment() => Update(p => Hold(p.Increment));

    public void Complete() => Update(p => p.Completed);

    private ProgressIndex Hold(ProgressIndex p) =>
        AssertIncomplete && p.HasCompleted && p.Total.Item > 0u ? new ProgressIndex(p.Total.Item - 1u, p.Total) : p;

    private void Update(Func<ProgressIndex, ProgressIndex> change)
    {
        ProgressInfo info;
        lock (gate) { progressIndex = change(progressIndex); info = Snapshot(); }
        Report(info);
    }

    private ProgressInfo Snapshot() => new ProgressInfo(title, progressIndex);

    private void Report(ProgressInfo info) => Progress?.Report(info);
}
