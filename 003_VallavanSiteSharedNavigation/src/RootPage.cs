using CommunityToolkit.Diagnostics;

namespace Vallavan.Site.SharedNavigation;

/// <summary>
/// Represents an item on the site.
/// </summary>
public class RootPage : PageResource
{
    /// <summary>
    /// URL route
    /// </summary>
    public const string Route = "/";

    /// <summary>
    /// Vallavan Root site.
    /// </summary>
    public static readonly PageResource Root = new(
        null,
        "",
        "Vallavan",
        "Vallavan Prism for AL turns your whole Business Central solution into a code graph you and your AI agent can query. For NAV, there is Prism for C/AL.");

    /// <summary>
    /// Initializes a new instance of the <see cref="RootPage"/> class.
    /// </summary>
    /// <param name="name">Name of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    /// <param name="description">Description of the resource.</param>
    public RootPage(string name, string title, string? description = null)
        : base(Root, name, title, description)
    {
        // These checks run only after the base constructor has already stored the values.
        Guard.IsNotNull(name);
        Guard.IsNotNull(title);
    }
}
