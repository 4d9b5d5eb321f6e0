/*
 * Describes where the installed version stands against the published releases, as a closed set of
 * five cases that callers tell apart by type or by Tag. StableUpdateAvailable and PreRelease carry
 * nothing and exist as single shared instances. The three cases that carry a preview are built
 * fresh by their New methods and keep the release they were given. UpToDate's preview is optional,
 * because being current may come with or without a newer preview. PreviewUpdateAvailable and
 * LatestPreview always hold a preview.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// How the installed version stands against the published releases: up to date (with a newer
/// preview on offer, if any), a stable update available, a preview update available, on the latest
/// preview, or a pre-release build ahead of what is published.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ReleaseState
{
    public static class Tags
    {
        public const int UpToDate = 0;
        public const int StableUpdateAvailable = 1;
        public const int PreviewUpdateAvailable = 2;
        public const int LatestPreview = 3;
        public const int PreRelease = 4;
    }

    /// <summary>
    /// Shared instances of the two cases without data; the StableUpdateAvailable and PreRelease
    /// getters always return these objects.
    /// </summary>
    internal static readonly ReleaseState _unique_StableUpdateAvailable = new _StableUpdateAvailable();
    internal static readonly ReleaseState _unique_PreRelease = new _PreRelease();

    internal ReleaseState()
    {
    }

    public abstract int Tag { get; }

    /// <summary>
    /// Takes an F# option: pass None when no newer preview is on offer, and Some release when one
    /// is. The option is stored as given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReleaseState NewUpToDate(FSharpOption<PublishedRelease> preview) => new UpToDate(preview);

    public static ReleaseState StableUpdateAvailable { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_StableUpdateAvailable; }

    /// <summary>
    /// Each call builds a new case object around the given release and stores the release as is;
    /// LatestPreview's factory below behaves the same way.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReleaseState NewPreviewUpdateAvailable(PublishedRelease preview) => new PreviewUpdateAvailable(preview);

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ReleaseState NewLatestPreview(PublishedRelease preview) => new LatestPreview(preview);

    public static ReleaseState PreRelease { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_PreRelease; }

    [Serializable]
    public class UpToDate : ReleaseState
    {
        /// <summary>
        /// Read through the preview property; None here means the installed version is current and
        /// nothing newer is offered.
        /// </summary>
        internal readonly FSharpOption<PublishedRelease> _preview;

        internal UpToDate(FSharpOption<PublishedRelease> preview) => _preview = preview;

        /// <summary>A newer preview on offer, if any.</summary>
        public FSharpOption<PublishedRelease> preview => _preview;

        public override int Tag => Tags.UpToDate;
    }

    [Serializable]
    public class _StableUpdateAvailable : ReleaseState
    {
        internal _StableUpdateAvailable()
        {
        }

        public override int Tag => Tags.StableUpdateAvailable;
    }

    [Serializable]
    public class PreviewUpdateAvailable : ReleaseState
    {
        /// <summary>
        /// Always a release, unlike UpToDate's optional preview, so callers can read it without
        /// checking for None.
        /// </summary>
        internal readonly PublishedRelease _preview;

        internal PreviewUpdateAvailable(PublishedRelease preview) => _preview = preview;

        public PublishedRelease preview => _preview;

        public override int Tag => Tags.PreviewUpdateAvailable;
    }

    [Serializable]
    public class LatestPreview : ReleaseState
    {
        internal readonly PublishedRelease _preview;

        internal LatestPreview(PublishedRelease preview) => _preview = preview;

        public PublishedRelease preview => _preview;

        public override int Tag => Tags.LatestPreview;
    }

    [Serializable]
    public class _PreRelease : ReleaseState
    {
        internal _PreRelease()
        {
        }

        public override int Tag => Tags.PreRelease;
    }
}
