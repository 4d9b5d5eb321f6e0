/*
 * Holds one site notice as an immutable record of severity, title, message and optional link. The
 * constructor sets all four once, and matching properties read them. The constructor stores its
 * arguments as given, so an absent link is an F# None.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>A notice the site publishes with the version check, with an optional link.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SiteNotice
{
    internal readonly NoticeSeverity severity;
    internal readonly string title;
    internal readonly string message;
    internal readonly FSharpOption<NoticeLink> link;

    public SiteNotice(NoticeSeverity severity, string title, string message, FSharpOption<NoticeLink> link)
    {
        this.severity = severity;
        this.title = title;
        this.message = message;
        this.link = link;
    }

    public NoticeSeverity Severity => severity;

    public string Title => title;

    public string Message => message;

    public FSharpOption<NoticeLink> Link => link;
}
