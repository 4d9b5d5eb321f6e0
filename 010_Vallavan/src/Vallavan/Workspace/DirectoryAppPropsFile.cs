using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>A folder's app properties file: what was read from it (or why it could not be), and its path.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DirectoryAppPropsFile
{
    internal readonly FSharpResult<DirectoryAppProps, DirectoryAppPropsError> result;
    internal readonly FilePath path;

    public DirectoryAppPropsFile(FSharpResult<DirectoryAppProps, DirectoryAppPropsError> result, FilePath path)
    {
        this.result = result;
        this.path = path;
    }

    public FSharpResult<DirectoryAppProps, DirectoryAppPropsError> Result => result;

    public FilePath Path => path;
}

/// <summary>An app properties file whose content is not valid (e.g. a property that app.json does not have).</summary>
public sealed class ParseException : Exception
{
    public ParseException(string message) : base(message)
    {
    }
}

/// <summary>An app properties file whose JSON does not have the expected shape.</summary>
public sealed class JsonParseException : Exception
{
    public JsonParseException(string message) : base(message)
    {
    }
}

public static partial class DirectoryAppPropsJsonParser
{
    /// <summary>
    /// The "properties" object of an app properties file: each app.json property with its value
    /// (text as an expression, any other JSON value as it is).
    /// </summary>
    public static AppPropertyMap<JsonElement> parseAppPropertyMap(JsonElement element)
    {
        if (element.ValueKind != JsonValueKind.Object)
        {
            throw new JsonParseException("\"properties\" must be an object, not " + element.ValueKind);
        }
        var map = new Dictionary<AppProperty, AppPropertyValue<JsonElement>>();
        foreach (JsonProperty property in element.EnumerateObject())
        {
            FSharpOption<AppProperty> kind = PackageCacheAsync.AppPropertyIndexes.AppPropertyIndex.Item(property);
            if (kind == null)
            {
                throw new ParseException("Unknown app property \"" + property.Name + "\"");
            }
            map[kind.Value] = parseAppExpressionProperty(property);
        }
        return new AppPropertyMap<JsonElement>(map.ToFrozenDictionary());
    }
}
