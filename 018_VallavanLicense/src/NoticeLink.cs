using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>A link shown with a site notice: its address (on the site's own host) and its text.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NoticeLink
{
    internal readonly Uri uri;
    internal readonly string text;

    public NoticeLink(Uri uri, string text)
    {
        this.uri = uri;
        this.text = text;
    }

    public Uri Uri => uri;

    public string Text => text;
}
