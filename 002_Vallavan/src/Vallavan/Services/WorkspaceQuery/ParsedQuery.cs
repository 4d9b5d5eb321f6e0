using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// What the typed text of a palette query asks for, once its filter tokens are taken off
/// (<see cref="ParsedQueryModule.parse"/>): a text a name contains, a fuzzy name, ids or name
/// patterns, a kind with the rest of the query, one exact object, or nothing.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ParsedQuery
{
    public static class Tags
    {
        public const int Contains = 0;
        public const int Fuzzy = 1;
        public const int IdName = 2;
        public const int OfType = 3;
        public const int Exact = 4;
        public const int Empty = 5;
    }

    internal ParsedQuery() { }

    public abstract int Tag { get; }

    public static ParsedQuery NewContains(string text) => new Contains(text);
    public static ParsedQuery NewFuzzy(FuzzyQuery query) => new Fuzzy(query);
    public static ParsedQuery NewIdName(IdNameFilter filter) => new IdName(filter);
    public static ParsedQuery NewOfType(ObjectType objectType, ParsedQuery rest, ParsedQuery whole) => new OfType(objectType, rest, whole);
    public static ParsedQuery NewExact(ObjectType objectType, FSharpOption<int> id, FSharpOption<string> name) => new Exact(objectType, id, name);
    public static ParsedQuery Empty { get; } = new _Empty();

    public bool IsContains => Tag == Tags.Contains;
    public bool IsFuzzy => Tag == Tags.Fuzzy;
    public bool IsIdName => Tag == Tags.IdName;
    public bool IsOfType => Tag == Tags.OfType;
    public bool IsExact => Tag == Tags.Exact;
    public bool IsEmpty => Tag == Tags.Empty;

    /// <summary>A quoted text the name contains as it stands.</summary>
    public sealed class Contains(string text) : ParsedQuery
    {
        public string text { get; } = text;
        public override int Tag => Tags.Contains;
    }

    /// <summary>Name terms matched as a fuzzy subsequence.</summary>
    public sealed class Fuzzy(FuzzyQuery query) : ParsedQuery
    {
        public FuzzyQuery query { get; } = query;
        public override int Tag => Tags.Fuzzy;
    }

    /// <summary>Ids, id ranges or name patterns.</summary>
    public sealed class IdName(IdNameFilter filter) : ParsedQuery
    {
        public IdNameFilter filter { get; } = filter;
        public override int Tag => Tags.IdName;
    }

    /// <summary>A leading kind word: the rest of the query for that kind, and the whole text read without the kind.</summary>
    public sealed class OfType(ObjectType objectType, ParsedQuery rest, ParsedQuery whole) : ParsedQuery
    {
        public ObjectType objectType { get; } = objectType;
        public ParsedQuery rest { get; } = rest;
        public ParsedQuery whole { get; } = whole;
        public override int Tag => Tags.OfType;
    }

    /// <summary>One object named the way AL, the old object text or a client address names it.</summary>
    public sealed class Exact(ObjectType objectType, FSharpOption<int> id, FSharpOption<string> name) : ParsedQuery
    {
        public ObjectType objectType { get; } = objectType;
        public FSharpOption<int> id { get; } = id;
        public FSharpOption<string> name { get; } = name;
        public override int Tag => Tags.Exact;
    }

    internal sealed class _Empty : ParsedQuery
    {
        public override int Tag => Tags.Empty;
    }
}
