/*
 * Turns identifier and position data into character spans, builds property search results, and
 * pulls typed entries out of sequences of ObjectIndexSearchResult. Options carries the source
 * object, the symbol context and a container-level predicate. CreatePropertyIndexSearch checks
 * that predicate before yielding. Both property builders get their span from GetPositionsSpan,
 * which falls back to GetIdentifierSpan when no positions are given. The name matchers return F#
 * functions that reduce a result sequence to an F# list of property nodes, comparing names
 * ordinally and ignoring case. Every span helper throws unless start is strictly less than stop.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>
    /// Holds the context that each property builder below wraps in Some inside the
    /// PropertySymbolNode it creates, plus the predicate that decides whether a container level is
    /// indexed.
    /// </summary>
    public sealed class Options(AlObject sourceObject, SymbolContext context, FSharpFunc<ContainerLevel, bool> acceptContainerLevel)
    {
        public AlObject SourceObject => sourceObject;
        public SymbolContext Context => context;
        public FSharpFunc<ContainerLevel, bool> AcceptContainerLevel => acceptContainerLevel;
    }

    /// <summary>
    /// Uses the identifier's own position and requires start strictly below stop, so a zero-length
    /// span such as start 5, stop 5 throws instead of producing an empty span.
    /// </summary>
    internal static (int, int) GetIdentifierSpan(Identifier k)
    {
        int startIndex = k.Position.StartIndex;
        int stopIndex = k.Position.StopIndex;

        if (startIndex >= stopIndex)
        {
            throw new Exception(
                FormattableString.Invariant($"Invalid positions: start {startIndex} must be less than stop {stopIndex}")
                );
        }

        return (startIndex, stopIndex);
    }

    /// <summary>
    /// Spans from the first position's start to the last position's stop, so positions 10–14 and
    /// 20–27 give (10, 27). Only the two ends are read, and the array's order is taken as given.
    /// </summary>
    internal static (int, int) GetPositionsSpan(
        Identifier k,
        ImmutableArray<Position> p
    )
    {
        (int, int)? tup;
        bool flag = p.Length == 0;
        if (flag)
        {
            // An empty array marks "no positions", which sends the span to the identifier's own
            // position below.
            tup = null;
        }
        else
        {
            Position item = p[0];
            Position start = item;
            Position item2 = p[p.Length - 1];
            Position stop = item2;
            int startIndex = start.StartIndex;
            int stopIndex = stop.StopIndex;
            // A non-empty array with bad ends throws here rather than falling back to the
            // identifier span.
            if (startIndex >= stopIndex)
            {
                string message = "Invalid positions: start " + startIndex.ToString(System.Globalization.CultureInfo.InvariantCulture) + " must be less than stop " + stopIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
                throw new Exception(message);
            }

            tup = new ValueTuple<int, int>(startIndex, stopIndex);
        }
        (int, int)? valueOption = tup;
        bool flag2 = valueOption == null;
        return flag2 ? GetIdentifierSpan(k) : valueOption.Value;
    }

    internal static IEnumerable<ObjectIndexSearchResult<SymbolContext>> CreatePropertyIndexSearch(
        Options options,
        ContainerLevel ctx,
        Property node,
        Identifier k,
        ImmutableArray<Position> p
    )
    {
        // As an iterator, this check and any span exception happen only when the sequence is
        // enumerated. A rejected level yields an empty sequence.
        if (options.AcceptContainerLevel.Invoke(ctx))
        {
            (int, int) tuple = GetPositionsSpan(k, p);
            int Item = tuple.Item1;
            int Item2 = tuple.Item2;
            yield return ObjectIndexSearchResult<SymbolContext>.NewPropertyIndex(
                new PropertySymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), k, node),
                (Item, Item2)
                );
        }
    }

    /// <summary>
    /// Unlike CreatePropertyIndexSearch, this never consults AcceptContainerLevel and yields
    /// exactly one result once enumerated. Span errors are likewise deferred until enumeration.
    /// </summary>
    internal static IEnumerable<ObjectIndexSearchResult<SymbolContext>> CreatePropertyNodeSearch(
        Options options,
        ContainerLevel ctx,
        Property node,
        Identifier k,
        ImmutableArray<Position> p
    )
    {
        (int, int) tuple = GetPositionsSpan(k, p);
        int Item = tuple.Item1;
        int Item2 = tuple.Item2;
        yield return ObjectIndexSearchResult<SymbolContext>.NewPropertyIndex(
            new PropertySymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), k, node),
            (Item, Item2)
            );
    }

    internal static FSharpFunc<IEnumerable<ObjectIndexSearchResult<SymbolContext>>, FSharpList<PropertySymbolNode<SymbolContext>>> MatchPropertyByName(
        string name
    )
    {
        // The returned function may be applied to many sequences. Each call walks its input once
        // and builds a new F# list in input order.
        return FSharpFunc<IEnumerable<ObjectIndexSearchResult<SymbolContext>>, FSharpList<PropertySymbolNode<SymbolContext>>>.FromConverter(delegate (IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
        {
            // Property is a value option, so results of other kinds become None and are dropped by
            // the IsSome filter.
            IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> enumerable = from x in xs
                                                                                           select x.Property;
            return SeqModule.ToList((from p in enumerable
                                     where p.IsSome
                                     select p.Value).Where(delegate (PropertySymbolNode<SymbolContext> pin)
            {
                bool result;
                // A null identifier name never matches here, even if the requested name is null.
                if (pin.identifier.Name != null)
                {
                    string? name2 = pin.identifier.Name;
                    result = string.Equals(name2, name, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    result = false;
                }
                return result;
            }));
        });
    }

    /// <summary>
    /// Scans the F# list head to tail and stops at the first case-insensitive match. An empty list
    /// returns false. Because string.Equals treats two nulls as equal, a null identifier name
    /// matches a null entry in the list.
    /// </summary>
    internal static bool ContainsPropertyName(PropertySymbolNode<SymbolContext> pin, FSharpList<string> list)
    {
        while (!list.IsEmpty)
        {
            FSharpList<string> tail = list.Tail;
            string name = list.Head;
            if (string.Equals(pin.identifier.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            list = tail;
        }

        return false;
    }

    internal static FSharpFunc<IEnumerable<ObjectIndexSearchResult<SymbolContext>>, FSharpList<PropertySymbolNode<SymbolContext>>> MatchPropertyByNames(FSharpList<string> names)
    {
        // Keeps each property whose name appears anywhere in names, so duplicate names in the list
        // do not duplicate output. Input order is preserved.
        return FSharpFunc<IEnumerable<ObjectIndexSearchResult<SymbolContext>>, FSharpList<PropertySymbolNode<SymbolContext>>>.FromConverter(delegate (IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
        {
            IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> enumerable = from x in xs
                                                                                           select x.Property;
            return SeqModule.ToList((from p in enumerable
                                     where p.IsSome
                                     select p.Value).Where((PropertySymbolNode<SymbolContext> pin) => ContainsPropertyName(pin, names)));
        });
    }

    /// <summary>
    /// Choose keeps only results whose Trigger option is Some. Each kept entry is a (node, span)
    /// tuple, and the original sequence order is kept.
    /// </summary>
    internal static FSharpList<Tuple<TriggerSymbolNode<T>, (int, int)>> CollectTriggerSpans<T>(IEnumerable<ObjectIndexSearchResult<T>> xs)
    {
        return SeqModule.ToList(SeqModule.Choose(
            FSharpFunc<ObjectIndexSearchResult<T>, FSharpOption<Tuple<TriggerSymbolNode<T>, (int, int)>>>.FromConverter(x => x.Trigger),
            xs));
    }

    /// <summary>
    /// Works the same way as CollectTriggerSpans but reads the Procedure option.
    /// </summary>
    internal static FSharpList<Tuple<ProcedureSymbolNode<T>, (int, int)>> CollectProcedureSpans<T>(IEnumerable<ObjectIndexSearchResult<T>> xs)
    {
        return SeqModule.ToList(SeqModule.Choose(
            FSharpFunc<ObjectIndexSearchResult<T>, FSharpOption<Tuple<ProcedureSymbolNode<T>, (int, int)>>>.FromConverter(x => x.Procedure),
            xs));
    }

    /// <summary>
    /// Works the same way as CollectTriggerSpans but reads the Event option.
    /// </summary>
    internal static FSharpList<Tuple<EventSymbolNode<T>, (int, int)>> CollectEventSpans<T>(IEnumerable<ObjectIndexSearchResult<T>> xs)
    {
        return SeqModule.ToList(SeqModule.Choose(
            FSharpFunc<ObjectIndexSearchResult<T>, FSharpOption<Tuple<EventSymbolNode<T>, (int, int)>>>.FromConverter(x => x.Event),
            xs));
    }

    /// <summary>
    /// Reads each result's Parameter value option and collects the present ones in order. The list
    /// is empty when none are present.
    /// </summary>
    internal static FSharpList<ParameterSymbolNode<SymbolContext>> CollectParameters(IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
    {
        IEnumerable<FSharpValueOption<ParameterSymbolNode<SymbolContext>>> enumerable = from x in xs
                                                                                        select x.Parameter;
        return SeqModule.ToList(from p in enumerable
                                where p.IsSome
                                select p.Value);
    }

    /// <summary>
    /// Seq.head throws when no result carries a type definition, so callers must guarantee at least
    /// one exists.
    /// </summary>
    internal static TypeDefinitionSymbolNode<SymbolContext> FirstTypeDefinition(IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
    {
        IEnumerable<FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>> enumerable = from x in xs
                                                                                             select x.TypeDefinition;
        return SeqModule.Head(from p in enumerable
                              where p.IsSome
                              select p.Value);
    }

    internal static FSharpOption<ReturnTypeSymbolNode<SymbolContext>> FirstReturnType(IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
    {
        // Only the first result is inspected, not the first one with a return type. If the first
        // result's ReturnType is None, None is returned even when a later result has one.
        FSharpOption<FSharpOption<ReturnTypeSymbolNode<SymbolContext>>> fSharpOption = SeqModule.TryHead(xs.Select((ObjectIndexSearchResult<SymbolContext> x) => x.ReturnType));
        // TryHead yields null (None) for an empty sequence, which is returned as None.
        return (fSharpOption != null) ?
            fSharpOption.Value :
            null;
    }

    internal static FSharpList<ModifyControlSymbolNode<SymbolContext>> CollectModifyControls(IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
    {
        // Reads each result's ModifyControl value option and collects the present ones in order.
        IEnumerable<FSharpValueOption<ModifyControlSymbolNode<SymbolContext>>> enumerable = from x in xs
                                                                                            select x.ModifyControl;
        return SeqModule.ToList(from p in enumerable
                                where p.IsSome
                                select p.Value);
    }

    /// <summary>
    /// Follows the same rule as GetIdentifierSpan: the span is taken from the identifier's own
    /// position and throws when start is not below stop.
    /// </summary>
    internal static (int, int) GetAidSpan(Identifier aid)
    {
        int startIndex = aid.Position.StartIndex;
        int stopIndex = aid.Position.StopIndex;

        if (startIndex >= stopIndex)
        {
            throw new Exception(
                FormattableString.Invariant($"Invalid positions: start {startIndex} must be less than stop {stopIndex}")
                );
        }

        return (startIndex, stopIndex);
    }

    /// <summary>
    /// Applies the identical start-below-stop check and returns the same span as GetAidSpan.
    /// </summary>
    internal static (int, int) GetAidSpanChecked(Identifier aid)
    {
        int startIndex = aid.Position.StartIndex;
        int stopIndex = aid.Position.StopIndex;

        if (startIndex >= stopIndex)
        {
            throw new Exception(
                FormattableString.Invariant($"Invalid positions: start {startIndex} must be less than stop {stopIndex}")
                );
        }

        return (startIndex, stopIndex);
    }
}
