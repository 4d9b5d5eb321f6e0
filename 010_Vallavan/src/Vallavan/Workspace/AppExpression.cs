using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// An app property's text with the variables in it: the text as written and its pieces (literal
/// text and variables, written <c>${name}</c>).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AppExpression : IEquatable<AppExpression>, IStructuralEquatable
{
    public AppExpression(string text, ImmutableArray<AppExpressionSegment> segments)
    {
        Text = text;
        Segments = segments;
    }

    public string Text { get; }

    /// <summary>The expression as written, before its variables are bound.</summary>
    public string Literal => Text;

    public ImmutableArray<AppExpressionSegment> Segments { get; }

    /// <summary>Fails when a variable has no value.</summary>
    public void AssertBound()
    {
        foreach (AppExpressionSegment segment in Segments)
        {
            if (!segment.IsBound)
            {
                throw new Exception("Unbound variable " + ((AppExpressionSegment.Var)segment).item.Name + " in \"" + Text + "\"");
            }
        }
    }

    /// <summary>The text with every variable replaced by its value.</summary>
    public string ToEvaluatedString() => AppExpressionEvaluator.mergeSegments(Segments);

    public bool Equals(AppExpression other) => other is not null && Text == other.Text && Segments.SequenceEqual(other.Segments);
    public override bool Equals(object obj) => obj is AppExpression other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => Text?.GetHashCode() ?? 0;
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    public override string ToString() => Text;
}

/// <summary>Reads app property expressions: <c>${name}</c> is a variable, everything else literal text.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppExpressionParser
{
    public static AppExpression parse(string text)
    {
        var segments = ImmutableArray.CreateBuilder<AppExpressionSegment>();
        int position = 0;
        while (position < text.Length)
        {
            int start = text.IndexOf("${", position, StringComparison.Ordinal);
            int end = start < 0 ? -1 : text.IndexOf('}', start + 2);
            if (start < 0 || end < 0)
            {
                segments.Add(AppExpressionSegment.NewLiteral(text.Substring(position)));
                break;
            }
            if (start > position)
            {
                segments.Add(AppExpressionSegment.NewLiteral(text.Substring(position, start - position)));
            }
            segments.Add(AppExpressionSegment.NewVar(AppVariable.NewFree(text.Substring(start + 2, end - start - 2).Trim())));
            position = end + 1;
        }
        return new AppExpression(text, segments.ToImmutable());
    }
}

/// <summary>App properties by kind, each with its value.</summary>
[Serializable]
public sealed class AppPropertyMap<T> : IEquatable<AppPropertyMap<T>>, IStructuralEquatable
{
    internal readonly System.Collections.Frozen.FrozenDictionary<AppProperty, AppPropertyValue<T>> map;

    public AppPropertyMap(System.Collections.Frozen.FrozenDictionary<AppProperty, AppPropertyValue<T>> map)
    {
        this.map = map;
    }

    /// <summary>The value of a property that the map holds (fails for one it does not).</summary>
    public AppPropertyValue<T> Item(AppProperty property) => map[property];

    public FSharpOption<AppPropertyValue<T>> TryFind(AppProperty property) =>
        map.TryGetValue(property, out var value) ? FSharpOption<AppPropertyValue<T>>.Some(value) : null;

    public IEnumerable<AppProperty> Properties => map.Keys;

    public System.Collections.Frozen.FrozenDictionary<AppProperty, AppPropertyValue<T>> Map => map;

    public bool Equals(AppPropertyMap<T> other) => other is not null && map.Count == other.map.Count && map.All(kv => other.map.TryGetValue(kv.Key, out var v) && Equals(kv.Value, v));
    public override bool Equals(object obj) => obj is AppPropertyMap<T> other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => map.Count;
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}
