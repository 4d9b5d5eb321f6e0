/*
 * Exposes one tracer, created once and shared across this assembly.
 */
namespace GraphServerAsync;

using Vallavan.Basis;

internal static class LoaderTracing
{
    internal static readonly ATrace Tracer = Tracers.atrace("TDB2Loader");
}
