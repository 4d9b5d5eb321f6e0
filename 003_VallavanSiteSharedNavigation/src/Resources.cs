namespace Vallavan.Site.SharedNavigation;

/// <summary>Do not remove this. This should be a stable reference to build external links.</summary>
public static class Resources
{
    /// <summary>URL route of the Prism for AL learn hub.</summary>
    public const string LearnRoute = "/PrismForAL/Learn/";

    /// <summary>URL route of the Prism for C/AL learn hub.</summary>
    public const string CalLearnRoute = "/PrismForCAL/Learn/";

    /// <summary>
    /// Both products hang directly under RootPage.Root, so Path() skips the root's empty name and
    /// yields /PrismForAL rather than a doubled slash.
    /// </summary>
    private static readonly PageResource PrismForAL =
        new PageResource(RootPage.Root, $"{nameof(PrismForAL)}", "Prism for AL");
    /// <summary>Prism for AL documentation.</summary>
    public static readonly PageResource Learn =
        new PageResource(PrismForAL, $"{nameof(Learn)}", "Learn Prism for AL");

    /// <summary>
    /// CalLearn reuses the name Learn under a different parent, so its path is /PrismForCAL/Learn
    /// and it stays distinct from Learn only through its parent.
    /// </summary>
    private static readonly PageResource PrismForCAL =
        new PageResource(RootPage.Root, $"{nameof(PrismForCAL)}", "Prism for C/AL");
    /// <summary>Prism for C/AL documentation.</summary>
    public static readonly PageResource CalLearn =
        new PageResource(PrismForCAL, $"{nameof(Learn)}", "Learn Prism for C/AL");
}
