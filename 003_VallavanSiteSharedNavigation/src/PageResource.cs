using System.Collections.ObjectModel;
using CommunityToolkit.Diagnostics;

namespace Vallavan.Site.SharedNavigation;

/// <summary>
/// Represents an item on the site.
/// </summary>
public class PageLink : PageResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PageLink"/> class.
    /// </summary>
    /// <param name="learn">Parent of the resource.</param>
    /// <param name="name">Name of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    /// <param name="description">Description of the resource.</param>
    public PageLink(PageResource learn, string name, string title, string description)
        : base(learn, name, title, description)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PageLink"/> class.
    /// </summary>
    /// <param name="name">Name of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    /// <param name="description">Description of the resource.</param>
    public PageLink(string name, string title, string description)
        : this(Resources.Learn, name, title, description)
    {
    }
}

/// <summary>
/// Represents an item on the site.
/// </summary>
public class AnchorLink : PageResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AnchorLink"/> class.
    /// </summary>
    /// <param name="learn">Parent of the resource.</param>
    /// <param name="name">Name of the resource.</param>
    /// <param name="anchor">Anchor of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    public AnchorLink(PageResource learn, string name, string anchor, string title)
        : base(learn, name, anchor, title, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AnchorLink"/> class.
    /// </summary>
    /// <param name="name">Name of the resource.</param>
    /// <param name="anchor">Anchor of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    public AnchorLink(string name, string anchor, string title)
        : this(Resources.Learn, name, anchor, title)
    {
    }
}

/// <summary>
/// Represents an item on the site.
/// </summary>
public class SectionLink : AnchorLink
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SectionLink"/> class.
    /// </summary>
    /// <param name="learn">Parent of the resource.</param>
    /// <param name="name">Name of the resource.</param>
    /// <param name="anchor">Anchor of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    public SectionLink(PageResource learn, string name, string anchor, string title)
        : base(learn, name, anchor, title)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SectionLink"/> class.
    /// </summary>
    /// <param name="name">Name of the resource.</param>
    /// <param name="anchor">Anchor of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    public SectionLink(string name, string anchor, string title)
        : this(Resources.Learn, name, anchor, title)
    {
    }
}

/// <summary>
/// Represents an item on the site.
/// </summary>
public class PageResource
{
    /// <summary>
    /// The parent resource, if any.
    /// </summary>
    public readonly PageResource? Parent;

    /// <summary>
    /// Name of the resource.
    /// </summary>
    public readonly string Name;

    /// <summary>
    /// Anchor of the resource.
    /// </summary>
    public readonly string? Anchor;

    /// <summary>
    /// Title of the resource.
    /// </summary>
    public readonly string? Title;

    /// <summary>
    /// Description of the resource.
    /// </summary>
    public readonly string? Description;

    /// <summary>
    /// Null until Query is called; Path() adds a query string only when this is set.
    /// </summary>
    private readonly ReadOnlyDictionary<string, object>? Parameters;

    /// <summary>
    /// Initializes a new instance of the <see cref="PageResource"/> class.
    /// </summary>
    /// <param name="parent">Parent of the resource.</param>
    /// <param name="name">Name of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    /// <param name="description">Description of the resource.</param>
    public PageResource(PageResource? parent, string name, string? title = null, string? description = null)
    {
        // The parent chain is fixed at construction and is what Path() and IsDescendantOf walk.
        Parent = parent;
        Name = name;
        Title = title;
        Description = description;
    }

    /// <summary>
    /// Title and Description are left null here; the public five-argument constructor sets them
    /// afterwards.
    /// </summary>
    private PageResource(PageResource? parent, string name, string? anchor)
        : this(parent, name, null, null)
    {
        // Anchor is readonly, so Id makes a new instance instead of changing this one.
        Anchor = anchor;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PageResource"/> class.
    /// </summary>
    /// <param name="parent">Parent of the resource.</param>
    /// <param name="name">Name of the resource.</param>
    /// <param name="anchor">Anchor of the resource.</param>
    /// <param name="title">Title of the resource.</param>
    /// <param name="description">Description of the resource.</param>
    public PageResource(PageResource? parent, string name, string? anchor, string? title, string? description)
        : this(parent, name, anchor)
    {
        // Set after the chained constructor because the anchor-only overload clears them to null.
        Title = title;
        Description = description;
    }

    /// <summary>
    /// Copies parent, name, title and description but not Anchor, so a queried page loses any
    /// anchor set by Id.
    /// </summary>
    private PageResource(PageResource page, ReadOnlyDictionary<string, object> parameters)
        : this(page.Parent, page.Name, page.Title, page.Description)
    {
        // The caller owns the dictionary; Query always passes a fresh copy, so earlier instances
        // keep their own parameters.
        Parameters = parameters;
    }

    /// <summary>
    /// Returns the relative path of the current item.
    /// </summary>
    /// <returns>Relative path of the current item.</returns>
    public string? Path()
    {
        // A page whose parent is the root (parent has no parent) starts from an empty prefix, so
        // Learn under PrismForAL gives "/PrismForAL/Learn" and not "//PrismForAL/Learn".
        var parent = Parent?.Parent != null ? Parent?.Path() ?? "" : "";
        var builder = new System.Text.StringBuilder($"{parent}/{Name}");
        if (Parameters != null)
        {
            // The first parameter gets '?' and each later one '&', e.g. ?a=1&b=x%2fy with both key
            // and value URL-encoded.
            var separator = '?';
            foreach (var parameter in Parameters)
            {
                // The value is formatted through string interpolation, so a null value becomes an
                // empty string and yields "key=".
                builder.Append($"{separator}{System.Web.HttpUtility.UrlEncode(parameter.Key)}={System.Web.HttpUtility.UrlEncode($"{parameter.Value}")}");
                separator = '&';
            }
        }
        // The anchor goes last, after any query string, and is appended without encoding.
        if (Anchor != null)
            builder.Append($"#{Anchor}");
        return builder.ToString();
    }

    /// <summary>
    /// Returns a new instance of this resource with a specific id.
    /// </summary>
    /// <param name="id">Anchor id of the new instance of the page.</param>
    /// <returns>A new instance of this resource with a specific id.</returns>
    public PageResource Id(string id) => new(this, id, Parameters);

    private PageResource(PageResource page, string? anchor, ReadOnlyDictionary<string, object>? parameters)
        : this(page.Parent, page.Name, anchor, page.Title, page.Description)
    {
        Parameters = parameters;
    }

    /// <summary>
    /// Returns a new instance of this resource with a specific query parameter.
    /// </summary>
    /// <param name="key">Key of the query parameter.</param>
    /// <param name="value">Value of the query parameter.</param>
    /// <returns>A new instance of this resource with a specific query parameter.</returns>
    public PageResource Query(string key, object value)
    {
        // Copies rather than mutates, so each call returns an independent page; setting an
        // existing key replaces its value instead of adding a second pair.
        var dic = Parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(Parameters);
        dic[key] = value;
        return new PageResource(this, new ReadOnlyDictionary<string, object>(dic));
    }

    /// <summary>
    /// Determines whether this instance and a specified object, which must also be a <see cref="PageResource"/> object, have the same value.
    /// </summary>
    /// <param name="page">The object to compare to this instance.</param>
    /// <returns>true if the path of page is the same as the path of this instance; otherwise, false.</returns>
    public bool Equals(PageResource page) =>
        page?.Path().Equals(this?.Path()) ?? false;

    /// <summary>
    /// Determines whether this page is a descendant of a specified ancestor.
    /// </summary>
    /// <param name="page">The <see cref="PageResource"/> to test.</param>
    /// <returns>true if this page is a descendant of page.</returns>
    public bool IsDescendantOf(PageResource page) =>
        page.Equals(Parent) || (Parent?.IsDescendantOf(page) ?? false);

    /// <summary>
    /// Determines whether this instance is a descendant of a specified page or is the page itself.
    /// </summary>
    /// <param name="page">The <see cref="PageResource"/> to test.</param>
    /// <returns>true if this page is a descendant of page or is page itself.</returns>
    public bool IsDescendantOfOrSelf(PageResource page) =>
        IsDescendantOf(page) || Equals(page);

    /// <summary>
    /// Returns a subpath.
    /// </summary>
    /// <param name="suffix">The suffix of the page.</param>
    /// <param name="generateUnknown">Whether to create a page for an unknown suffix.</param>
    /// <returns>The <see cref="PageResource"/> that matches the suffix.</returns>
    public PageResource GetSubPage(string suffix, bool generateUnknown = true)
    {
        // A null or empty suffix returns this page unchanged.
        if (suffix is null || suffix.Length < 1)
            return this;
        // Looks up a public instance or static field on the runtime type whose name equals the
        // suffix exactly, case-sensitively.
        var field = GetType().GetField(suffix);
        // A missing field or one not of a PageResource type counts as unknown; with
        // generateUnknown a child page inheriting this page's title and description is created,
        // otherwise this page is returned.
        if (field == null || !typeof(PageResource).IsAssignableFrom(field.FieldType))
            if (generateUnknown) return new PageResource(this, suffix, Title, Description);
            else return this;
        // A field holding null makes this return null despite the non-nullable return type.
        return (PageResource)field.GetValue(this)!;
    }
}
