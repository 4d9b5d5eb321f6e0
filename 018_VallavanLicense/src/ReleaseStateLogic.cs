/*
 * Classifies an installed version against the published stable release and an optional preview.
 * evaluate keeps the preview only if it passes a filter built from the stable version, then
 * compares installed with stable; preview-channel users are also compared with that preview, while
 * others are up to date only when they match stable exactly. fields lists a version's components
 * up to the first undefined one, using NonNegativeFilter as the TakeWhile predicate.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.License;

/// <summary>Logic support for release state determination within Prism Kit</summary>
[CompilationMapping(SourceConstructFlags.Module)]
[RequireQualifiedAccess]
public static partial class ReleaseStateLogic
{
    /// <summary>Returns the version's fields, up to the first undefined (negative) one</summary>
    internal static FSharpList<int> fields(Version version)
    {
        // System.Version reports unset Build and Revision as -1, so TakeWhile stops there: 1.2
        // yields [1; 2] and 1.2.3 yields [1; 2; 3].
        return ListModule.TakeWhile<int>(NonNegativeFilter.Instance,
            FSharpList<int>.Cons(version.Major, 
                FSharpList<int>.Cons(version.Minor,
                    FSharpList<int>.Cons(version.Build,
                        FSharpList<int>.Cons(version.Revision,
                            FSharpList<int>.Empty)))));
    }

    /// <summary>Determines the release state of the installed version against the published stable release and optional preview for the channel</summary>
    public static ReleaseState evaluate(Version installed, PrismReleaseChannel channel, PublishedRelease stable, FSharpOption<PublishedRelease> preview)
    {
        FSharpFunc<PublishedRelease, bool> check = CreateVersionMatchFilter(stable.version);
        // A preview rejected by the stable-version filter is treated as absent everywhere below.
        FSharpOption<PublishedRelease> activePreview =
            preview != null && check.Invoke(preview.Value) ? FSharpOption<PublishedRelease>.Some(preview.Value) : null;

        int num = compareVersions(installed, stable.version);
        // Older than stable means a stable update on every channel, before any preview logic.
        if (num < 0)
            return ReleaseState.StableUpdateAvailable;

        if (channel.IsPreview)
        {
            // With no usable preview, equal to stable is up to date and newer than stable is a
            // pre-release.
            if (activePreview == null)
                return num == 0 ? ReleaseState.NewUpToDate(null) : ReleaseState.PreRelease;

            PublishedRelease value = activePreview.Value;
            int num2 = compareVersions(installed, value.version);
            // At or above stable but older than the preview offers the preview; equal to it is the
            // latest preview; newer than both is a pre-release.
            if (num2 < 0)
                return ReleaseState.NewPreviewUpdateAvailable(value);
            
            if (num2 == 0)
                return ReleaseState.NewLatestPreview(value);

            return ReleaseState.PreRelease;
        }

        // On a non-preview channel, anything newer than stable is reported as a pre-release.
        if (num != 0)
            return ReleaseState.PreRelease;
        
        // The filter is rebuilt from the installed version, which compared equal to stable, to
        // decide which preview, if any, goes with UpToDate.
        check = CreateVersionMatchFilter(installed);
        FSharpOption<PublishedRelease> preRelease =
            activePreview != null && check.Invoke(activePreview.Value) ? FSharpOption<PublishedRelease>.Some(activePreview.Value) : null;
        return ReleaseState.NewUpToDate(preRelease);
    }

    /// <summary>Creates the published-release filter relative to the given version</summary>
    internal static FSharpFunc<PublishedRelease, bool> CreateVersionMatchFilter(Version version)
    {
        return new VersionMatchFilter(version);
    }

    /// <summary>Accepts non-negative version fields</summary>
    [Serializable]
    internal sealed class NonNegativeFilter : FSharpFunc<int, bool>
    {
        [DebuggerNonUserCode]
        internal NonNegativeFilter()
        {
        }

        public override bool Invoke(int field)
        {
            return field >= 0;
        }

        /// <summary>
        /// Shared instance passed to TakeWhile by fields.
        /// </summary>
        internal static readonly NonNegativeFilter Instance = new NonNegativeFilter();
    }

    /// <summary>Filter over published releases relative to a version</summary>
    [Serializable]
    internal sealed partial class VersionMatchFilter : FSharpFunc<PublishedRelease, bool>
    {
        /// <summary>
        /// Version the filter compares against, set by CreateVersionMatchFilter.
        /// </summary>
        public Version version;

        [DebuggerNonUserCode]
        internal VersionMatchFilter(Version version)
        {
            this.version = version;
        }
    }
}
