/*
 * Runs a lazy symbol search over a workspace symbol index, yielding matching objects and then the
 * members found inside each object. run splits the kind filter into object kinds and member kinds,
 * decides whether members are scanned at all, and builds a deduplicated, scope-filtered stream of
 * object symbols. For each object it yields a header result when the object's kind and name match.
 * It then yields member results from SymbolSearch.searchObject, each carrying the path that search
 * returns.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;


namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class SymbolsQuery
    {

        public static PrismPath objectHeaderPath(ObjectSymbolIndexNode objectNode)
        {
            // Without a namespace the bare name is quoted; otherwise the name is appended, with a
            // zero position, as the last identifier after the namespace identifiers, and the whole
            // qualified name is quoted.
            var name = objectNode.Namespace == null
                ? PrismPathNameParser.DotQuoteUnqualifiedName(objectNode.Name)
                : PrismPathNameParser.DotQuoteQualifiedName(
                    new QualifiedName(objectNode.Namespace.Value.Identifiers.Add(new Identifier(objectNode.Name, new Position(0, 0, 0, 0)))));

            return new PrismPath(
                FSharpList<PrismPathStep>.Cons(
                    new PrismPathStep((PrismPathStepKind)objectNode.ObjectType, PrismPathStepValue.NewName(name)),
                    FSharpList<PrismPathStep>.Empty));
        }

        public static IEnumerable<SymbolsQueryResult> run(SymbolsQueryOptions opts)
        {

            var symbols = opts.symbolIndex;

            FSharpList<ObjectType> requestedObjectKinds;
            FSharpList<SymbolKind> requestedMemberKinds;

            if (opts.kindFilter.Length == 0)
            {
                requestedObjectKinds = FSharpList<ObjectType>.Empty;
                requestedMemberKinds = FSharpList<SymbolKind>.Empty;
            }
            else
            {
                // Member kinds are the filter values of 100 and above, and object kinds are those
                // tryToObjectType maps; a kind below 100 that does not map is dropped from both
                // lists.
                var requestedSymbolKinds = SeqModule.ToList<SymbolKind>(opts.kindFilter);
                requestedObjectKinds = ListModule.Choose(
                    FuncConvert.FromFunc<SymbolKind, FSharpOption<ObjectType>>(x => ToObjectTypeOption(SymbolKindModule.tryToObjectType(x))),
                    requestedSymbolKinds);
                requestedMemberKinds = ListModule.Filter(
                    FuncConvert.FromFunc<SymbolKind, bool>(sk => ((int)sk) >= 100),
                    requestedSymbolKinds);
            }

            var acceptedObjectTypes =
                new FSharpSet<ObjectType>(requestedObjectKinds);

            // Members are skipped only when the filter names object kinds but no member kinds. A
            // filter of only class kinds gives false, while an empty filter or one with any member
            // kind gives true.
            var scanMembers = !(requestedObjectKinds.TailOrNull != null && requestedMemberKinds.TailOrNull == null);

            var objects =
                SeqModule.Distinct(
                    SeqModule.Filter(opts.objectScopeFilter, objectCandidates()));

            var memberCriteria =
                new ObjectIndexSymbolSearch(
                    opts.queryPattern,
                    ImmutableArray.CreateRange(requestedMemberKinds),
                    symbols
                );

            // Nothing is scanned here: results is an iterator, so the index is walked only as the
            // caller enumerates it, and again on each new enumeration.
            return results();

            IEnumerable<int> objectCandidates()
            {
                // With extension methods included, each non-extension object is followed by its
                // extensions, and the later full pass adds every object again. Distinct keeps
                // first occurrences, so extensions come right after their owner.
                if (opts.includeExtensionMethods)
                {
                    foreach (var sym in symbols.ObjectSymbols)
                    {
                        if (Typex_ObjectType.IsExtensionKind(symbols.Object(sym).ObjectType))
                            continue;

                        yield return sym;

                        foreach (var extSym in symbols.FindObjectExtensions(sym))
                            yield return extSym;
                    }
                }

                foreach (var sym in symbols.ObjectSymbols)
                    yield return sym;
            }

            IEnumerable<SymbolsQueryResult> results()
            {
                foreach (var sym in objects)
                {
                    var objectNode = symbols.Object(sym);

                    if (
                        acceptsObject(acceptedObjectTypes, requestedObjectKinds, requestedMemberKinds, objectNode.ObjectType) &&
                        opts.queryPattern.IsMatch(objectNode.Name))
                    {
                        yield return new SymbolsQueryResult(
                            objectNode,
                            (SymbolKind)objectNode.ObjectType,
                            objectNode.Name,
                            objectHeaderPath(objectNode),
                            FSharpValueOption<ObjectIndexSearchResult<SymbolContext>>.ValueNone
                        );
                    }

                    if (!scanMembers) continue;

                    foreach (var (mo, path) in SymbolSearch.searchObject(objectNode, memberCriteria))
                    {
                        // A member without a symbol kind gets the default SymbolKind, and one
                        // without an identifier gets an empty name.
                        var sk = mo.TrySymbolKind.IsSome ? mo.TrySymbolKind.Item : default(SymbolKind);

                        var name = mo.Identifier.IsSome ? mo.Identifier.Item.Name : "";

                        yield return new SymbolsQueryResult(
                            objectNode,
                            sk,
                            name,
                            path,
                            FSharpValueOption<ObjectIndexSearchResult<SymbolContext>>.NewValueSome(mo)
                        );
                    }
                }
            }
        }

        /// <summary>
        /// A null FSharpOption is F# None, so ListModule.Choose drops kinds that have no object
        /// type.
        /// </summary>
        internal static FSharpOption<ObjectType> ToObjectTypeOption(FSharpValueOption<ObjectType> voption) =>
            voption.IsSome ? FSharpOption<ObjectType>.Some(voption.Item) : null;

    }

}
