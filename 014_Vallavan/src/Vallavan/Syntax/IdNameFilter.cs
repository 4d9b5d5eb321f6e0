/*
 * Parses a search text into a filter and tests candidates, given as an optional id and a name,
 * against it. Parse splits the text on '|', runs each nonblank piece through the Alternative
 * parser, and combines the results. accept then dispatches on the filter's case, and
 * ValidationErrors collects messages from any Error cases. The name factory built from the search
 * kind and the two options is captured by the parser, so those settings apply to every name piece
 * in one Parse call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FParsec;
using static FParsec.CharParsers;
using Filters;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Support;
using Vallavan.Basis;

namespace Vallavan.Syntax;

/// <summary>
/// A search filter over objects by id or name, parsed from text such as <c>50000..50100|Cust*|18</c>:
/// alternatives separated by <c>|</c>, each an id, an id range or a name pattern.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class IdNameFilter
{
    internal IdNameFilter() { }

    /// <summary>
    /// This is a single shared instance. accept matches it by type, so any _All accepts every
    /// candidate.
    /// </summary>
    public static IdNameFilter All { get; } = new _All();
    public static IdNameFilter NewNameLike(Regex item) => new NameLike(item);
    public static IdNameFilter NewId(int item) => new Id(item);
    public static IdNameFilter NewIdRange(FSharpOption<int> item1, FSharpOption<int> item2) => new IdRange(item1, item2);
    public static IdNameFilter NewError(IdNameFilterError item) => new Error(item);
    public static IdNameFilter NewAny(FSharpList<IdNameFilter> item) => new Any(item);

    internal sealed class _All : IdNameFilter { }
    public sealed class NameLike(Regex item) : IdNameFilter { public Regex Item => item; }
    public sealed class Id(int item) : IdNameFilter { public int Item => item; }
    /// <summary>
    /// Either endpoint may be None, which leaves that side open, and accept checks only the bounds
    /// that are present. For example, (None, Some 100) accepts id 100, rejects 101, and rejects any
    /// candidate without an id.
    /// </summary>
    public sealed class IdRange(FSharpOption<int> item1, FSharpOption<int> item2) : IdNameFilter
    {
        public FSharpOption<int> Item1 => item1;
        public FSharpOption<int> Item2 => item2;
    }
    /// <summary>
    /// Keeps the reason so ValidationErrors can report it. accept rejects every candidate for this
    /// case.
    /// </summary>
    public sealed class Error(IdNameFilterError item) : IdNameFilter { public IdNameFilterError Item => item; }
    public sealed class Any(FSharpList<IdNameFilter> item) : IdNameFilter { public FSharpList<IdNameFilter> Item => item; }

    /// <summary>An error filter accepts nothing; an id filter never accepts a candidate without an id.</summary>
    public static bool accept(IdNameFilter filter, FSharpValueOption<int> candidateId, string candidateName) => filter switch
    {
        _All => true,
        NameLike n => candidateName != null && n.Item.IsMatch(candidateName),
        Id i => candidateId.IsSome && candidateId.Item == i.Item,
        IdRange r => candidateId.IsSome
            && (r.Item1 == null || candidateId.Item >= r.Item1.Value)
            && (r.Item2 == null || candidateId.Item <= r.Item2.Value),
        Any a => IdNameFilterOperations.AnyFilterAccepts(candidateName, candidateId, a.Item),
        _ => false,
    };

    /// <summary>
    /// A null id becomes ValueNone, so id and range filters reject the candidate while name
    /// patterns can still match it.
    /// </summary>
    public bool Accept(int? id, string name) =>
        accept(this, id.HasValue ? FSharpValueOption<int>.NewValueSome(id.Value) : FSharpValueOption<int>.ValueNone, name);

    /// <summary>A candidate known by name only, such as a member: only name patterns can accept it.</summary>
    public bool Accept(string name) => accept(this, FSharpValueOption<int>.ValueNone, name);

    /// <summary>
    /// Recurses into Any alternatives, flattening nested Any filters, so an error anywhere in the
    /// tree is reported. Every other case yields nothing.
    /// </summary>
    public IEnumerable<string> ValidationErrors => this switch
    {
        Error e => [Describe(e.Item)],
        Any a => a.Item.SelectMany(f => f.ValidationErrors),
        _ => [],
    };

    /// <summary>
    /// ParseError carries its own text, which Parse fills with either the failing piece or the
    /// splitter's result text.
    /// </summary>
    static string Describe(IdNameFilterError error) => error switch
    {
        IdNameFilterError.ParseError p => p.Item,
        _ when error.IsNoIdRangeEndpoints => "An id range needs a start or an end.",
        _ => "The expression holds no filter.",
    };

    /// <summary>
    /// Builds the parser for one piece, trying a range, then an id, then a name. attempt lets a
    /// branch that has already consumed input fail and rewind to the start of the piece.
    /// </summary>
    static FSharpFunc<CharStream<Unit>, Reply<IdNameFilter>> Alternative(FSharpFunc<string, IdNameFilter> nameLike)
    {
        var number = CharParsers.numberLiteral<Unit>(NumberLiteralOptions.None, "id");
        // end allows only trailing spaces before the end of input. So '18 ' parses as an id, while
        // '18abc' fails both number branches and falls through to a name.
        var end = Primitives.op_GreaterGreaterDot(CharParsers.spaces<Unit>(), CharParsers.eof<Unit>());
        // Both numbers around '..' are optional, so '..100' and '50000..' parse here too.
        // IdRangeFilterFactory turns the two options into the result.
        var range = Primitives.op_DotGreaterGreater(
            Primitives.pipe3<FSharpOption<NumberLiteral>, Unit, string, FSharpOption<NumberLiteral>, IdNameFilter>(
                Primitives.opt(number), CharParsers.pstring<Unit>(".."), Primitives.opt(number), IdNameFilterFactories.IdRangeFilterFactory.Instance),
            end);
        var id = Primitives.op_DotGreaterGreater(Primitives.op_BarGreaterGreater<NumberLiteral, Unit, IdNameFilter>(number, IdNameFilterFactories.IdFilterFactory.Instance), end);
        // restOfLine(false) takes the remaining text without consuming a newline, and the text is
        // trimmed before nameLike receives it. This branch is tried last, so anything that is not
        // a range or an id ends up here.
        var name = Primitives.op_BarGreaterGreater<string, Unit, IdNameFilter>(CharParsers.restOfLine<Unit>(false),
            FSharpFunc<string, IdNameFilter>.FromConverter(text => nameLike.Invoke(text.Trim())));
        return Primitives.op_GreaterGreaterDot(CharParsers.spaces<Unit>(),
            Primitives.op_LessBarGreater(Primitives.attempt(range), Primitives.op_LessBarGreater(Primitives.attempt(id), name)));
    }

    /// <summary>Blank text gives <see cref="All"/>; one alternative gives its filter, several an <see cref="Any"/>.</summary>
    public static IdNameFilter Parse(string text, TextSearchKind kind, FSharpOption<bool> ignoreCase, FSharpOption<bool> compiled)
    {
        // Null, empty or whitespace-only text means no restriction.
        if (string.IsNullOrWhiteSpace(text)) return All;
        // sepBy over manySatisfy yields one string per '|' segment, and a segment may be empty.
        // For example, 'a||b' gives a, an empty piece, and b.
        var pieces = CharParsers.run(
            Primitives.sepBy(CharParsers.manySatisfy<Unit>(IdNameFilterFactories.PipeExcludingPredicate.Instance), CharParsers.pchar<Unit>('|')), text);
        if (pieces is not ParserResult<FSharpList<string>, Unit>.Success split)
            return NewError(IdNameFilterError.NewParseError(pieces.ToString()));
        var alternative = Alternative(new IdNameFilterFactories.NameLikeFilterFactory(kind, ignoreCase, compiled));
        var filters = new List<IdNameFilter>();
        // Blank pieces are skipped, so stray pipes add nothing. A text made only of pipes and
        // spaces therefore ends with no filters.
        foreach (var piece in split.Item1.Where(p => !string.IsNullOrWhiteSpace(p)))
        {
            // A piece that fails to parse becomes an Error filter in its place, so the other
            // alternatives still appear in the result.
            filters.Add(CharParsers.run(alternative, piece) is ParserResult<IdNameFilter, Unit>.Success ok
                ? ok.Item1
                : NewError(IdNameFilterError.NewParseError(piece)));
        }
        // For example, '50000..50100|Cust*|18' yields three filters, which become an Any of
        // IdRange, NameLike and Id in that order.
        return filters.Count switch
        {
            0 => NewError(IdNameFilterError.NoFilters),
            1 => filters[0],
            _ => NewAny(ListModule.OfSeq(filters)),
        };
    }
}
