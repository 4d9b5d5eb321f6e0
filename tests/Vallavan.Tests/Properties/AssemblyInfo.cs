// The commands run in-process share the one console, whose progress displays may not run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
