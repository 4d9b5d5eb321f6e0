/*
 * Models a failure to use a folder's app properties as one of three cases, each a nested subclass
 * holding the exception that caused it: a parse failure of the properties content, a JSON parse
 * failure, or an I/O failure. Instances come from the NewX factories, and each subclass
 * constructor passes its tag to the base. Callers test IsX or Tag, then cast to the nested class
 * to read Item. No equality is defined, so two errors are equal only when they are the same
 * reference.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Why a folder's app properties file could not be used: its content is not valid app properties, its JSON is invalid, or it could not be read.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class DirectoryAppPropsError
{
    /// <summary>
    /// Each nested class's constructor sets this once (0, 1 or 2), and Payload and ToString use it
    /// to choose the case.
    /// </summary>
    internal readonly int _tag;

    internal DirectoryAppPropsError(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int InvalidPropsFile = 0;
        public const int InvalidJson = 1;
        public const int IOError = 2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DirectoryAppPropsError NewInvalidPropsFile(ParseException item) => new InvalidPropsFile(item);
    public bool IsInvalidPropsFile => _tag == 0;

    [Serializable]
    public sealed class InvalidPropsFile : DirectoryAppPropsError
    {
        internal readonly ParseException item;
        internal InvalidPropsFile(ParseException item) : base(0)
        {
            this.item = item;
        }
        public ParseException Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DirectoryAppPropsError NewInvalidJson(JsonParseException item) => new InvalidJson(item);
    public bool IsInvalidJson => _tag == 1;

    [Serializable]
    public sealed class InvalidJson : DirectoryAppPropsError
    {
        internal readonly JsonParseException item;
        internal InvalidJson(JsonParseException item) : base(1)
        {
            this.item = item;
        }
        public JsonParseException Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DirectoryAppPropsError NewIOError(System.IO.IOException item) => new IOError(item);
    public bool IsIOError => _tag == 2;

    [Serializable]
    public sealed class IOError : DirectoryAppPropsError
    {
        internal readonly System.IO.IOException item;
        internal IOError(System.IO.IOException item) : base(2)
        {
            this.item = item;
        }
        public System.IO.IOException Item => item;
    }

    /// <summary>
    /// Casts this to the subclass that matches the tag and returns that case's single stored
    /// exception.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((InvalidPropsFile)this).item },
        1 => new object[] { ((InvalidJson)this).item },
        2 => new object[] { ((IOError)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "InvalidPropsFile", "InvalidJson", "IOError" };

    /// <summary>
    /// Prints the case name, a space and the exception's own ToString; an InvalidJson error, for
    /// example, prints InvalidJson followed by the JSON exception's text.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


}
