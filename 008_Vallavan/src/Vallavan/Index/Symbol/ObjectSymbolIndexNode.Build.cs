/*
 * Builds the read-only symbol node of one object from the indexer's flat list of search results.
 * One pass sorts each result into the builder's name tables, gives it an id through the
 * declaration range helper, and gathers procedures into a separate array. A few object-level
 * settings are then read back from the collected properties. Finally the builder is frozen, and
 * its tables are copied into the node's data together with the range list and the id map. Results
 * the switch does not name, such as annotations, parameters and the concrete control and action
 * cases, are dropped.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public sealed partial class ObjectSymbolIndexNode
{
    /// <summary>
    /// The node of object <paramref name="symbol"/>: its identity from the options, its symbol
    /// tables from the declaration indexer's results. Each declaration that carries a range gets
    /// the next declaration symbol id, keyed by the start of its identifier; a later declaration
    /// with the same name replaces an earlier one in the name tables.
    /// </summary>
    public ObjectSymbolIndexNode(int symbol, ObjectSymbolIndexNodeOptions options, ObjectSymbolIndexResult result)
    {
        this.symbol = symbol;
        this.options = options;
        usesDotNetType = result.UsesDotNetType;
        // Mutable working tables; nothing here is visible outside the constructor until it is
        // frozen into data.
        ObjectSymbolIndexNodeBuilderData temp = ObjectSymbolIndexNodeBuilderData.StartEmpty();
        // ranges and idsByLocalKey are filled only through DeclarationRangeHelpers and end up in
        // data unchanged, so every path that gives a declaration an id must pass both.
        var ranges = new List<(int, int)>();
        var idsByLocalKey = new Dictionary<int, int>();
        // Keeps top-level and nested procedures in the order they are met, with no merging by
        // name, unlike the procedure name table.
        var allProcedures = ImmutableArray.CreateBuilder<ProcedureSymbolNode<SymbolContext>>();

        void Declared(IDeclarationSymbolNode<SymbolContext> node, (int, int) range) =>
            DeclarationRangeHelpers.AddDeclarationRange(ranges, idsByLocalKey, node.Identifier, range);
        string NameOf(IDeclarationSymbolNode<SymbolContext> node) => node.Identifier.Name;

        // Order matters here: in the name tables a later result wins, while for the first field
        // and the first key an earlier result wins.
        foreach (ObjectIndexSearchResult<SymbolContext> found in result.IndexNodes)
        {
            switch (found)
            {
                case ObjectIndexSearchResult<SymbolContext>.ProcedureIndex p:
                    // Procedures go in with Add, rather than by assigning a name slot as every
                    // other kind does.
                    temp.procedureNodes.Add(NameOf(p.Item1), p.Item1); allProcedures.Add(p.Item1); Declared(p.Item1, p.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.EventIndex e:
                    temp.eventNodes[NameOf(e.Item1)] = e.Item1; Declared(e.Item1, e.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.VariableIndex v:
                    // Only global-scope variables reach the protected variable table, but every
                    // variable, local or global, still gets an id.
                    if (v.Item1.variableScope.Tag == VariableScope.Tags.Global) temp.protectedVariableNodes[NameOf(v.Item1)] = v.Item1;
                    Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.PropertyIndex p:
                    temp.propertyNodes[NameOf(p.Item1)] = p.Item1; Declared(p.Item1, p.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.TriggerIndex t:
                    temp.triggerNodes[NameOf(t.Item1)] = t.Item1; Declared(t.Item1, t.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.NestedTriggerIndex t:
                    // Nested triggers and events get an id but no entry in any name table.
                    Declared(t.Item1, t.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.NestedProcedureIndex p:
                    // A nested procedure is not put in the procedure name table, yet it is still
                    // counted in procedures.
                    allProcedures.Add(p.Item1); Declared(p.Item1, p.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.NestedEventIndex e:
                    Declared(e.Item1, e.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.FieldIndex f:
                    temp.fieldNodes[NameOf(f.Item1)] = f.Item1;
                    // Fields are kept both by name and by their index; if two fields share an
                    // index, only the later one stays in the by-index table.
                    temp.fieldNodesByIndex[f.Item1.index] = f.Item1;
                    // ??= works because None is null: with fields A then B, firstFieldNode is set
                    // for A and left alone for B.
                    temp.firstFieldNode ??= FSharpOption<FieldSymbolNode<SymbolContext>>.Some(f.Item1);
                    Declared(f.Item1, f.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ModifyFieldIndex f:
                    temp.modifyFieldNodes[NameOf(f.Item1)] = f.Item1; Declared(f.Item1, f.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.FieldGroupIndex g:
                    temp.fieldGroupNodes[NameOf(g.Item1)] = g.Item1; Declared(g.Item1, g.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.KeyIndex k:
                    temp.keyNodes[NameOf(k.Item1)] = k.Item1;
                    // The same first-wins rule as for fields: the first key met is the one kept.
                    temp.firstKeyNode ??= FSharpOption<KeySymbolNode<SymbolContext>>.Some(k.Item1);
                    Declared(k.Item1, k.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.EnumValueIndex v:
                    temp.enumValueNodes[NameOf(v.Item1)] = v.Item1; Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.DotNetTypeIndex t:
                    temp.dotNetTypeNodes[NameOf(t.Item1)] = t.Item1; Declared(t.Item1, t.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.PageControlIndex c:
                    temp.pageControlNodes[NameOf(c.Item1)] = c.Item1; Declared(c.Item1, c.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ModifyControlIndex c:
                    temp.modifyControlNodes[NameOf(c.Item1)] = c.Item1; Declared(c.Item1, c.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.PageActionIndex a:
                    temp.pageActionNodes[NameOf(a.Item1)] = a.Item1; Declared(a.Item1, a.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ModifyActionIndex a:
                    temp.modifyActionNodes[NameOf(a.Item1)] = a.Item1; Declared(a.Item1, a.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.PageViewIndex v:
                    temp.pageViewNodes[NameOf(v.Item1)] = v.Item1; Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.PageViewChangeIndex v:
                    temp.modifyPageViewNodes[NameOf(v.Item1)] = v.Item1; Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.AnalysisViewIndex v:
                    temp.analysisViewNodes[NameOf(v.Item1)] = v.Item1; Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ModifyAnalysisViewIndex v:
                    temp.modifyAnalysisViewNodes[NameOf(v.Item1)] = v.Item1; Declared(v.Item1, v.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.RequestPageIndex r:
                    // The request page keeps its own range but gets no declaration id; a second
                    // request page result replaces the first.
                    temp.requestPageNode = FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>>.Some(Tuple.Create(r.Item1, r.Item2)); break;
                case ObjectIndexSearchResult<SymbolContext>.ReportDataItemIndex d:
                    temp.reportDataItemNodes[NameOf(d.Item1)] = d.Item1; Declared(d.Item1, d.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ModifyReportDataItemIndex d:
                    temp.modifyReportDataItemNodes[NameOf(d.Item1)] = d.Item1; Declared(d.Item1, d.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.ReportColumnIndex c:
                    temp.reportColumnNodes[NameOf(c.Item1)] = c.Item1; Declared(c.Item1, c.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.QueryDataItemIndex q:
                    // Query data items are registered by the helper against the same ranges and id
                    // map, so their ids continue the object's single numbering.
                    DeclarationRangeHelpers.RegisterDataItemSymbols(temp, ranges, idsByLocalKey, q.Item); break;
                case ObjectIndexSearchResult<SymbolContext>.XmlPortTableElementIndex x:
                    temp.xmlPortTableElementNodes[NameOf(x.Item1)] = x.Item1; Declared(x.Item1, x.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.XmlPortTextElementIndex x:
                    temp.xmlPortTextElementNodes[NameOf(x.Item1)] = x.Item1; Declared(x.Item1, x.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.XmlPortFieldElementIndex x:
                    temp.xmlPortFieldElementNodes[NameOf(x.Item1)] = x.Item1; Declared(x.Item1, x.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.XmlPortTextAttributeIndex x:
                    temp.xmlPortTextAttributeNodes[NameOf(x.Item1)] = x.Item1; Declared(x.Item1, x.Item2); break;
                case ObjectIndexSearchResult<SymbolContext>.XmlPortFieldAttributeIndex x:
                    temp.xmlPortFieldAttributeNodes[NameOf(x.Item1)] = x.Item1; Declared(x.Item1, x.Item2); break;
            }
        }

        // Object-level settings read from the object's own properties.
        string Literal(string name) =>
            temp.propertyNodes.TryGetValue(name, out PropertySymbolNode<SymbolContext> property) && property.node switch
            {
                Property.EnumLiteralProperty literal => literal.Item.Item2,
                Property.StringProperty text => text.Item.Item2,
                _ => null,
            } is string value ? value : null;
        // Literal reads the second item of an enum literal or string property, and gives null for
        // any other property kind or a missing name. The obsolete status is set only when the
        // property is present and ObsoleteState.TryParse accepts its text; otherwise the builder
        // keeps whatever StartEmpty gave it.
        if (Literal("ObsoleteState") is string obsolete && ObsoleteState.TryParse(obsolete) is { IsValueSome: true } state)
            temp.obsoleteStatus = FSharpOption<ObsoleteState>.Some(state.Item);
        // CodeunitSubtypeOf returns null for unknown text and the is { } test skips it, so an
        // unrecognised Subtype leaves codeunitKind unset.
        if (Literal("Subtype") is string subtype && CodeunitSubtypeOf(subtype) is { } kind)
            temp.codeunitKind = FSharpOption<CodeunitSubtype>.Some(kind);
        // A missing TableType gives null, which string.Equals treats as unequal, so only a value
        // reading Temporary in any letter case makes the table temporary.
        temp.tableTypeTemporary = string.Equals(Literal("TableType"), "Temporary", StringComparison.OrdinalIgnoreCase);

        ObjectSymbolIndexNodeData frozen = temp.ToFrozen();
        // The frozen tables are passed through one by one; the ranges and the id map are frozen
        // here because the builder does not hold them.
        data = new ObjectSymbolIndexNodeData(frozen.propertySymbols, frozen.isTableTemporary, frozen.obsoleteStatus, frozen.codeunitKind, frozen.triggerSymbols,
            frozen.fieldSymbols, frozen.modifyFieldSymbols, frozen.fieldSymbolsByIndex, frozen.keySymbols, frozen.primaryKeyFieldNames, frozen.fieldGroupSymbols,
            frozen.enumValueSymbols, frozen.dotNetTypeSymbols, frozen.procedureSymbols, frozen.eventSymbols, frozen.pageControlSymbols, frozen.modifyControlSymbols,
            frozen.pageActionSymbols, frozen.modifyActionSymbols, frozen.pageViewSymbols, frozen.modifyPageViewSymbols, frozen.analysisViewSymbols,
            frozen.modifyAnalysisViewSymbols, frozen.reportDataItemSymbols, frozen.modifyReportDataItemSymbols, frozen.reportColumnSymbols,
            frozen.queryDataItemSymbols, frozen.queryColumnSymbols, frozen.queryFilterSymbols, frozen.xmlPortTableElementSymbols,
            frozen.xmlPortTextElementSymbols, frozen.xmlPortTextAttributeSymbols, frozen.xmlPortFieldElementSymbols, frozen.xmlPortFieldAttributeSymbols,
            frozen.protectedVariableSymbols, frozen.requestPageInfo, ranges.ToImmutableArray(), idsByLocalKey.ToFrozenDictionary());
        // Frozen last, after the loop, so it holds every procedure met, nested ones included.
        procedures = allProcedures.ToImmutable();
    }

    /// <summary>
    /// Matches on the lower-cased text, so "TestRunner" becomes "testrunner" and yields TestRunner;
    /// any other text gives null.
    /// </summary>
    private static CodeunitSubtype CodeunitSubtypeOf(string text) => text.ToLowerInvariant() switch
    {
        "normal" => CodeunitSubtype.Normal,
        "test" => CodeunitSubtype.Test,
        "testrunner" => CodeunitSubtype.TestRunner,
        "install" => CodeunitSubtype.Install,
        "upgrade" => CodeunitSubtype.Upgrade,
        _ => null,
    };
}
