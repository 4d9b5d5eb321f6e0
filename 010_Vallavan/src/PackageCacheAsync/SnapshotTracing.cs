/*
 * Holds one shared trace handle and one mutable counter that the assembly can access.
 */
namespace PackageCacheAsync;

internal static class SnapshotTracing
{
   internal static readonly Vallavan.Basis.ATrace SnapshotTrace = Vallavan.Basis.Tracers.atrace("XliffDocumentSnapshot");
   internal static int SnapshotCount = 0;
}
