/*
 * Merges the results of folds over a declaration's body parts into one optional NodePath by taking
 * the first part whose result is present. Each merge checks the parts in a fixed order, so an
 * earlier part wins whenever more than one has a result. Parts wrapped in FSharpOption can be
 * absent, which appears as null, and are then skipped. Some merges return an F# function over a
 * position array instead of a value, so the caller applies it to get the result.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Folder;
using Vallavan.Workspace;

namespace Vallavan.Semantics.PrismPath
{
    public static partial class PrismPathHelpers
    {
        /// <summary>
        /// Priority is property, fields, keys, optional field groups, then the code section. For
        /// example, if the property result is None and the fields result holds a path, that path is
        /// returned even when keys or code also have one.
        /// </summary>
        static FSharpValueOption<NodePath> sort_table_accumulator(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<Fields, FSharpValueOption<NodePath>> facc, Folded<Keys, FSharpValueOption<NodePath>> kacc, FSharpOption<Folded<FieldGroups, FSharpValueOption<NodePath>>> gacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            var pm_0 = pacc.Result;
            var pm_1 = pm_0.IsNone ? facc.Result : pm_0;
            var pm_2 = pm_1.IsNone ? kacc.Result : pm_1;
            // A null gacc is F# None for a body with no field groups. The group result is read
            // only when the three earlier parts all came back empty.
            var pm_3 = gacc is null || !pm_2.IsNone ? pm_2 : gacc.Value.Result;

            if (!pm_3.IsNone)
                return pm_3;
            // The code-section result is returned as it is, so the merge is None only when every
            // part is empty.
            return cacc.Result;
        }
        /// <summary>
        /// Wraps the choice in an F# function so it can be applied later. The table-body result
        /// comes first and the system-field result second.
        /// </summary>
        static FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> sort_identifier_accumulator(NodePath ctx, int id, string name, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> tbacc, Folded<FSharpList<SystemField>, FSharpValueOption<NodePath>> sfsacc)
        {
            return FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(delegate (ImmutableArray<Position> p)
            {
                var pm_0 = tbacc.Result;
                var pm_1 = pm_0.IsNone ? sfsacc.Result : pm_0;

                if (!pm_1.IsNone)
                    return pm_1;
                // Reaching here means pm_1 is None, and pm_1 could only be None if pm_0 was None,
                // so the function yields None.
                return pm_0;
            });
        }
        /// <summary>
        /// The returned function gives the table-body result whatever position array it is applied
        /// to.
        /// </summary>
        static FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> sort_object_accumulator(NodePath ctx, int id, string name, ObjectReference bid, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> tbacc)
        {
            return FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(delegate (ImmutableArray<Position> p)
            {
                return tbacc.Result;
            });
        }
        /// <summary>
        /// Query elements follow the same pattern as tables: the property result first, then the
        /// element result, then the code-section result.
        /// </summary>
        static FSharpValueOption<NodePath> sort_qelement_accumulator(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<QueryElements, FSharpValueOption<NodePath>> eacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            var pm_0 = pacc.Result;
            var pm_1 = pm_0.IsNone ? eacc.Result : pm_0;

            if (!pm_1.IsNone)
                return pm_1;
            return cacc.Result;
        }
        /// <summary>
        /// Passes the query-body result straight through.
        /// </summary>
        static FSharpValueOption<NodePath> sort_qelement_identifier_accumulator(NodePath ctx, int id, string name, Folded<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> qbacc, ImmutableArray<Position> p)
        {
            return qbacc.Result;
        }
        /// <summary>
        /// Priority is property, optional schema, optional request page, then the code section.
        /// </summary>
        static FSharpValueOption<NodePath> sort_query_identifier_accumulator(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<XmlPortSchema, FSharpValueOption<NodePath>>> sacc, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, FSharpValueOption<NodePath>>> rpacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            var pm_0 = pacc.Result;
            // Absent optional parts are null, like gacc above, and are skipped so the previous
            // result carries forward.
            var pm_1 = sacc is null || !pm_0.IsNone ? pm_0 : sacc.Value.Result;
            var pm_2 = rpacc is null || !pm_1.IsNone ? pm_1 : rpacc.Value.Result;

            if (!pm_2.IsNone)
                return pm_2;
            return cacc.Result;
        }
        /// <summary>
        /// Passes the folded XML-port body result straight through.
        /// </summary>
        static FSharpValueOption<NodePath> sort_xmlbaseelement_identifier_accumulator(NodePath ctx, int id, string name, Folded<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> xbacc, ImmutableArray<Position> p)
        {
            return xbacc.Result;
        }
    }
}
