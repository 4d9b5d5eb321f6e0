/*
 * Checks ProgressIndex arithmetic: sums, completion, percentage and how an unknown total is
 * handled. It also checks that ObservableProgressInfo reports every change and can hold back
 * completion until Complete is called.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Tests.Basis;

public class ProgressIndexTests
{
    /// <summary>
    /// A null total becomes ValueNone, that is, an unknown total.
    /// </summary>
    static ProgressIndex Of(uint index, uint? total) =>
        new(index, total is null ? FSharpValueOption<uint>.ValueNone : FSharpValueOption<uint>.NewValueSome(total.Value));

    [Fact]
    public void Add_sums_indices_and_keeps_a_total_only_when_both_are_known()
    {
        // Indices add (2 + 3 = 5) and totals add (5 + 10 = 15); one unknown total makes the sum's
        // total unknown.
        var both = Of(2, 5).Add(Of(3, 10));
        Assert.Equal(5u, both.Index);
        Assert.Equal(15u, both.Total.Item);
        Assert.True(Of(2, 5).Add(Of(3, null)).Total.IsNone);
    }

    [Fact]
    public void Completion_and_percentage_follow_the_known_total()
    {
        Assert.False(Of(4, null).HasCompleted);
        // An unknown total gives 0.0. A zero total counts as 1.0, even with index 3.
        Assert.Equal(0.0, Of(4, null).Percentage);
        Assert.Equal(0.5, Of(1, 2).Percentage);
        Assert.True(Of(1, 2).Increment.HasCompleted);
        Assert.Equal(Of(2, 2), Of(0, 2).Completed);
        Assert.Equal(1.0, Of(3, 0).Percentage);
    }

    [Fact]
    public void Observable_progress_reports_each_change_and_holds_back_completion_when_asked()
    {
        var seen = new List<ProgressInfo>();
        // With AssertIncomplete set, reaching the total of 2 by increments does not complete the
        // progress; only Complete does.
        var progress = new ObservableProgressInfo { Progress = new SyncProgress(seen.Add), AssertIncomplete = true };
        progress.Title = "Loading";
        progress.SetTotal(2u);
        progress.Increment();
        progress.Increment();
        Assert.False(progress.ProgressIndex.HasCompleted);
        progress.Complete();
        Assert.True(seen[^1].Progress.HasCompleted);
        Assert.Equal("Loading", seen[^1].Title);
        // Five reports: the title, the total, two increments and the completion.
        Assert.Equal(5, seen.Count);
    }

    /// <summary>
    /// Calls the handler at once on the caller's thread, unlike Progress&lt;T&gt;, which posts to
    /// the captured synchronization context, so every report is already in the list when the test
    /// asserts.
    /// </summary>
    sealed class SyncProgress(Action<ProgressInfo> report) : IProgress<ProgressInfo>
    {
        public void Report(ProgressInfo value) => report(value);
    }
}
