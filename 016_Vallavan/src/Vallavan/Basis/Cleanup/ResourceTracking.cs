namespace Vallavan.Basis.Cleanup;

using System.Runtime;
using Serilog;
using Vallavan.Basis;

public static class ResourceTracking
{
    /// <summary>
    /// Defines a value that should be released with GC tracking
    /// </summary>
    public static void trackGc<T>(T @object) where T : class =>
        GlobalResourceTracker.TrackObject(@object);

    /// <summary>
    /// Same as trackGc but returns the object, so tracking can be applied inline in an expression.
    /// </summary>
    public static T withTrackGc<T>(T @object) where T : class
    {
        GlobalResourceTracker.TrackObject(@object);
        return @object;
    }

    public static ResourceTracker<TOwner> trackUsage<TOwner>() => new();

}
