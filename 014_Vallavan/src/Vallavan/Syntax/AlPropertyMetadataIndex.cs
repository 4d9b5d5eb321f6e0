/*
 * Builds case-insensitive, read-only lookups from property metadata contexts: each context becomes
 * a frozen dictionary of its entries keyed by agj, and the contexts are keyed by agm. Metadata can
 * come from an array in memory, from a caller's JSON stream, or from a JSON resource embedded in
 * the executing assembly. The stream and resource paths parse first and then call buildIndex. The
 * class also passes shared values from Support.AlPropertyMetadataValues through to callers.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Immutable;

namespace Vallavan.Syntax;

public static class AlPropertyMetadataIndex
{
    /// <summary>
    /// Shared, immutable canonical property name index.
    /// </summary>
    public static FrozenDictionary<string, string> canonicalPropertyNames { get => Support.AlPropertyMetadataValues.CanonicalPropertyNames; }

    internal static Dictionary<string, string> PropertyNameMap { get => Support.AlPropertyMetadataValues.PropertyNameMap; }

    internal static ImmutableArray<AlProperty> Properties { get => Support.AlPropertyMetadataValues.Properties; }

    internal static ImmutableArray<AlProperty> ExtendedProperties { get => Support.AlPropertyMetadataValues.ExtendedProperties; }

    internal static ImmutableArray<AlProperty>.Enumerator PropertyEnumerator
    {
        get => Support.AlPropertyMetadataValues.PropertyEnumerator;
        set => Support.AlPropertyMetadataValues.PropertyEnumerator = value;
    }

    /// <summary>
    /// Returns the mapped spelling from the shared canonical index, or the input unchanged when it
    /// has no entry, so callers get a string either way.
    /// </summary>
    public static string canonicalizeName(string name)
    {
        string value;
        if (canonicalPropertyNames.TryGetValue(name, out value))
        {
            return value;
        }

        return name;
    }

    public static AlPropertyMetadataNdx buildIndex(ImmutableArray<AlPropertyMetadataContext> metadata)
    {
        var canonicalDict = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var lookupDict = new Dictionary<string, AlPropertyMetadataContextIndex>(System.StringComparer.OrdinalIgnoreCase);

        foreach (var context in metadata)
        {
            // Keys that differ only in case count as the same key here.
            var properties = new Dictionary<string, AlPropertyMetadata>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var property in context.agn)
            {
                canonicalDict[property.agj] = property.agj;
                // Add throws ArgumentException when two entries in one context share an agj value,
                // ignoring case.
                properties.Add(property.agj, property);
            }

            // Add throws when two contexts share an agm value, and freezing with the same comparer
            // keeps lookups case-insensitive.
            lookupDict.Add(
                context.agm,
                new AlPropertyMetadataContextIndex(
                    context.agm,
                    properties.ToFrozenDictionary(System.StringComparer.OrdinalIgnoreCase)));
        }

        return new AlPropertyMetadataNdx(
            lookupDict.ToFrozenDictionary(System.StringComparer.OrdinalIgnoreCase));
    }

    public static Task<AlPropertyMetadataNdx> buildIndexFromStreamAsync(Stream stream) =>
        runInBackground(() => buildIndexFromStreamCoreAsync(stream));

    public static Task<AlPropertyMetadataNdx> buildIndexAsync() =>
        runInBackground(buildIndexCoreAsync);

    private static Task<AlPropertyMetadataNdx> runInBackground(Func<Task<AlPropertyMetadataNdx>> body)
    {
        // With no synchronization context and the default scheduler, the body runs inline until
        // its first incomplete await; otherwise Task.Run moves it to the thread pool, so the
        // caller's context is not blocked.
        if (SynchronizationContext.Current == null && TaskScheduler.Current == TaskScheduler.Default)
        {
            return body();
        }

        return Task.Run(body);
    }

    private static async Task<AlPropertyMetadataNdx> buildIndexFromStreamCoreAsync(Stream stream)
    {
        var metadata = await AlPropertyMetadataJsonParser.ParseAsync(stream);
        return buildIndex(metadata);
    }

    private static async Task<AlPropertyMetadataNdx> buildIndexCoreAsync()
    {
        var assembly = Assembly.GetExecutingAssembly();
        // For an assembly named Foo this yields "Foo.properties.json".
        var resourceName = $"{assembly.GetName().Name}.properties.json";
        Stream? resource = assembly.GetManifestResourceStream(resourceName);

        try
        {
            if (resource == null)
            {
                throw new Exception("Could not load properties JSON file.");
            }

            // Awaiting inside the try keeps the stream open until parsing completes, and the
            // finally block then disposes it, even when parsing fails.
            return await buildIndexFromStreamAsync(resource);
        }
        finally
        {
            if (resource != null)
            {
                await resource.DisposeAsync();
            }
        }
    }
}
