/*
 * Computes hash codes and structural equality for DiscoveryResult values. One method folds each
 * field's hash through Mix. One compares fields with a caller-supplied IEqualityComparer, and one
 * uses the default generic equality. Every method reads fields directly and keeps no state between
 * calls.
 */
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using System.Collections;

namespace App.PackageCacheMessages;

internal static class DiscoveryResultEquality
{
    /// <summary>
    /// Added at every mixing step, so the first step on a zero hash with a zero field hash yields
    /// HashSeed itself rather than zero.
    /// </summary>
    private const int HashSeed = -1640531527;

    /// <summary>
    /// The result depends on field order: for hash 4 and field hash 1 it gives HashSeed + (1 + (256
    /// + 1)), that is HashSeed + 258.
    /// </summary>
    private static int Mix(int hash, int fieldHash) =>
        HashSeed + (fieldHash + ((hash << 6) + (hash >> 2)));

    internal static int GetHashCodeWithComparer(IEqualityComparer comp, DiscoveryResult @this, Unit unitVar)
    {
        // Fields are folded from missingPackageDirectories to discoveries, so reordering these
        // lines changes every hash produced.
        int hash = 0;
        hash = Mix(hash, @this.missingPackageDirectories.GetHashCode(comp));
        hash = Mix(hash, @this.nestedProjectAdvisories.GetHashCode(comp));
        hash = Mix(hash, LanguagePrimitives.GenericHashWithComparer(comp, @this.packageCachePathResolution));
        hash = Mix(hash, LanguagePrimitives.GenericHashWithComparer(comp, @this.fileProvider));
        // The flag contributes 1 for true and 0 for false.
        hash = Mix(hash, @this.isResolvingModulesUsingPackageCache ? 1 : 0);
        hash = Mix(hash, @this.packageResolutionDepth.GetHashCode(comp));
        hash = Mix(hash, LanguagePrimitives.GenericHashWithComparer(comp, @this.sourceRef));
        hash = Mix(hash, @this.resolution.GetHashCode(comp));
        hash = Mix(hash, LanguagePrimitives.GenericHashWithComparer(comp, @this.discoveryMap));
        hash = Mix(hash, @this.discoveries.GetHashCode(comp));
        return hash;
    }

    internal static bool EqualsWithComparer(DiscoveryResult @this, DiscoveryResult obj, IEqualityComparer comp, Unit unitVar)
    {
        // Comparisons run left to right through comp and stop at the first mismatch.
        return @this.resolution.Equals(obj.resolution, comp)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, @this.sourceRef, obj.sourceRef)
            && @this.packageResolutionDepth.Equals(obj.packageResolutionDepth, comp)
            && @this.isResolvingModulesUsingPackageCache == obj.isResolvingModulesUsingPackageCache
            && LanguagePrimitives.GenericEqualityWithComparer(comp, @this.fileProvider, obj.fileProvider)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, @this.packageCachePathResolution, obj.packageCachePathResolution)
            && @this.nestedProjectAdvisories.Equals((object)obj.nestedProjectAdvisories, comp)
            && @this.missingPackageDirectories.Equals((object)obj.missingPackageDirectories, comp);
    }

    internal static bool EqualsDefault(DiscoveryResult @this, DiscoveryResult obj, Unit unitVar)
    {
        // GenericEqualityER uses equivalence-relation semantics, so a floating-point NaN inside a
        // field compares equal to itself.
        return LanguagePrimitives.GenericEqualityER(@this.discoveries, obj.discoveries)
            && LanguagePrimitives.GenericEqualityER(@this.discoveryMap, obj.discoveryMap)
            && @this.resolution.Equals(obj.resolution)
            && LanguagePrimitives.GenericEqualityER(@this.sourceRef, obj.sourceRef)
            && @this.packageResolutionDepth.Equals(obj.packageResolutionDepth)
            && @this.isResolvingModulesUsingPackageCache == obj.isResolvingModulesUsingPackageCache
            && LanguagePrimitives.GenericEqualityER(@this.fileProvider, obj.fileProvider)
            && LanguagePrimitives.GenericEqualityER(@this.packageCachePathResolution, obj.packageCachePathResolution)
            && LanguagePrimitives.GenericEqualityER(@this.nestedProjectAdvisories, obj.nestedProjectAdvisories)
            && LanguagePrimitives.GenericEqualityER(@this.missingPackageDirectories, obj.missingPackageDirectories);
    }
}
