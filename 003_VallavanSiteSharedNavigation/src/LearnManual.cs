using System.Collections.Frozen;
using System.Linq;
using System.Reflection;

namespace Vallavan.Site.SharedNavigation;

/// <summary>
/// Metadata for one learn manual: the product it documents, the
/// <see cref="PageResource"/> that represents its section in the site
/// hierarchy, the URL route it is served under and the
/// <see cref="LearnPage"/> implementation that renders each topic.
/// </summary>
public sealed class LearnManual
{
    /// <summary>Prism for AL, documented under <c>/PrismForAL/Learn/</c>.</summary>
    public static readonly LearnManual PrismForAL =
        new LearnManual("Prism for AL", Resources.Learn, Resources.LearnRoute, typeof(LearnPages));

    /// <summary>Prism for C/AL, documented under <c>/PrismForCAL/Learn/</c>.</summary>
    public static readonly LearnManual PrismForCAL =
        new LearnManual("Prism for C/AL", Resources.CalLearn, Resources.CalLearnRoute, typeof(CalLearnPages));

    /// <summary>Every known manual.</summary>
    public static IReadOnlyList<LearnManual> All { get; } = [PrismForAL, PrismForCAL];

    /// <summary>
    /// Keyed case-insensitively, so Find("calrules") and Find("CalRules") resolve to the same page.
    /// </summary>
    private readonly FrozenDictionary<string, PageResource> _byName;

    /// <summary>
    /// Every static manual field runs this constructor during type initialization, so the Resources
    /// fields it reads must already be set by then.
    /// </summary>
    private LearnManual(string product, PageResource section, string route, Type pages)
    {
        Product = product;
        Section = section;
        Route = route;
        PageClass = pages;
        // Only nested types count as pages; a page class declared outside PageClass never reaches
        // the lookup.
        PageTypes = pages.GetNestedTypes();
        // A nested type without a public static Link field, or whose Link is not a PageResource,
        // is dropped by OfType. Two links with names equal ignoring case make ToFrozenDictionary
        // throw, so manual construction fails.
        _byName = PageTypes
            .Select(type => type.GetField("Link", BindingFlags.Static | BindingFlags.Public)?.GetValue(null))
            .OfType<PageResource>()
            .ToFrozenDictionary(page => page.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The product name, e.g. <c>Prism for AL</c>.</summary>
    public string Product { get; }

    /// <summary>The site-hierarchy node for this manual's section.</summary>
    public PageResource Section { get; }

    /// <summary>The URL route the manual sits under, ending with <c>/</c>.</summary>
    public string Route { get; }

    /// <summary>The <see cref="LearnPage"/> class holding this manual's pages.</summary>
    public Type PageClass { get; }

    /// <summary>Every page class, i.e. all of <see cref="PageClass"/>'s nested types.</summary>
    public IReadOnlyList<Type> PageTypes { get; }

    /// <summary>Resolves a topic's file name to its page resource.</summary>
    /// <param name="name">The topic's <see cref="PageResource.Name"/>.</param>
    /// <returns>The page resource, or <see langword="null"/> if unknown.</returns>
    public PageResource? Find(string name) =>
        name is null || !_byName.TryGetValue(name, out var page) ? null : page;

    /// <summary>Gets the manual a page belongs to, directly or transitively.</summary>
    /// <param name="page">The page to look up.</param>
    /// <returns>The owning manual, or <see langword="null"/>.</returns>
    public static LearnManual? Of(PageResource page) =>
        All.FirstOrDefault(manual => page.IsDescendantOf(manual.Section));

    /// <summary>Gets the manual whose route contains a request path.</summary>
    /// <param name="path">The request path, e.g. <c>/PrismForCAL/Learn/CalRules/</c>.</param>
    /// <returns>The matching manual, or <see langword="null"/>.</returns>
    public static LearnManual? Of(string path) =>
        All.FirstOrDefault(manual => path.StartsWith(manual.Route, StringComparison.OrdinalIgnoreCase));
}
