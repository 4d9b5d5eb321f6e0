using System.Diagnostics;

namespace Vallavan.Basis;

/// <summary>
/// A trace whose context is the type T: span names start with T's name.
/// </summary>
public class Trace<T> : ATrace
{
    public Trace() : this(PrismActivitySources.activitySource) { }

    public Trace(ActivitySource source) : base(source, typeof(T).Name) { }

    public Trace(string contextName) : base(PrismActivitySources.activitySource, contextName) { }
}

/// <summary>
/// Builders of type traces on the shared activity source.
/// </summary>
public static class Trace
{
    public static Trace<T> Create<T>() => new Trace<T>(PrismActivitySources.activitySource);

    /// <summary>
    /// A trace for T that starts its spans on the shared source under T's name, for types whose
    /// trace field is set again later by their module's initialisation.
    /// </summary>
    public static Trace<T> divert<T>() => new Trace<T>(PrismActivitySources.activitySource);
}
