using System;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// The text of a source file: already read (Text), or read on demand through a file accessor
/// (Access), so large files are only read when their text is needed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class Source
{
    internal readonly int _tag;

    internal Source(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static Source NewText(string item) => new Text(item);

    public bool IsText => _tag == 0;

    public static Source NewAccess(IFileAccessor item) => new Access(item);

    public bool IsAccess => _tag == 1;

    [Serializable]
    public sealed class Text : Source
    {
        internal readonly string item;
        internal Text(string item) : base(0) { this.item = item; }
        public string Item => item;
    }

    [Serializable]
    public sealed class Access : Source
    {
        internal readonly IFileAccessor item;
        internal Access(IFileAccessor item) : base(1) { this.item = item; }
        public IFileAccessor Item => item;
    }

    /// <summary>The text; an accessor's file is read (its encoding detected from a BOM, else UTF-8).</summary>
    public string ReadText()
    {
        if (this is Text text)
        {
            return text.item;
        }
        using var reader = new StreamReader(((Access)this).item.OpenRead());
        return reader.ReadToEnd();
    }

    /// <summary>The text, read when the async runs.</summary>
    public FSharpAsync<string> ReadTextAsync()
    {
        if (this is Text text)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(text.item);
        }
        IFileAccessor accessor = ((Access)this).item;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(() =>
            FSharpAsync.AwaitTask(ReadAllAsync(accessor))));
    }

    private static async System.Threading.Tasks.Task<string> ReadAllAsync(IFileAccessor accessor)
    {
        using var reader = new StreamReader(accessor.OpenRead());
        return await reader.ReadToEndAsync();
    }

    public override string ToString() => this is Text ? "Text" : "Access " + ((Access)this).item.Path.Name;
}
