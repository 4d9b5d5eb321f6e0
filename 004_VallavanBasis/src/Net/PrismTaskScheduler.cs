namespace Vallavan.Basis.Net;

/// <summary>
/// A static class that provides optional globalized task scheduler for the Prism application.
/// </summary>
public static class PrismTaskScheduler
{
    public static TaskScheduler Instance => scheduler;

    static TaskScheduler scheduler = TaskScheduler.Default;

    /// <summary>
    /// Leaves two processors free but never goes below one, e.g. 8 cores give 6, 2 cores give 1.
    /// </summary>
    public static int DefaultMaxDegreeOfParallelism => Math.Max(1, Environment.ProcessorCount - 2);

    /// <summary>
    /// Each call replaces the scheduler; tasks already queued on the previous one keep using it.
    /// </summary>
    public static void UseConcurrencyLimitedScheduler(int? maxDegreeOfParallelism = null)
    {
        scheduler = new ConcurrencyLimitedTaskScheduler(maxDegreeOfParallelism ?? DefaultMaxDegreeOfParallelism);
    }
}
