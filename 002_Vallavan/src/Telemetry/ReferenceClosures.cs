using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using Key = Vallavan.Services.WorkspaceQuery.UsageForest.Key;
using Node = Vallavan.Services.WorkspaceQuery.UsageForest.Node;

namespace Telemetry;

/// <summary>The closures of find_references: link and declaration filters, the line table, the node selectors.</summary>
internal static class ReferenceClosures
{
    /// <summary>
    /// Keeps a usage unless it is a TRANSFERFIELDS, message-parameter or CLEAR usage whose flag is
    /// off; with assignmentTargetOnly it keeps only writes (assignment targets, var arguments, and
    /// the TRANSFERFIELDS and CLEAR usages let through).
    /// </summary>
    internal sealed class CodeUsageFilter : FSharpFunc<Link, bool>
    {
        internal readonly bool assignmentTargetOnly, includeTransferFields, includeMessageParameters, includeClearRecord;

        internal CodeUsageFilter(bool assignmentTargetOnly, bool includeTransferFields, bool includeMessageParameters, bool includeClearRecord)
        {
            this.assignmentTargetOnly = assignmentTargetOnly;
            this.includeTransferFields = includeTransferFields;
            this.includeMessageParameters = includeMessageParameters;
            this.includeClearRecord = includeClearRecord;
        }

        public override bool Invoke(Link link)
        {
            CodeUsageFlags flags = UsageForest.flagsOf(UsageForest.split(link).Item1);
            if (!includeTransferFields && flags.HasFlag(CodeUsageFlags.FieldTransfer)) return false;
            if (!includeMessageParameters && flags.HasFlag(CodeUsageFlags.MessageParameter)) return false;
            if (!includeClearRecord && flags.HasFlag(CodeUsageFlags.Clear)) return false;
            if (!assignmentTargetOnly) return true;
            var writes = CodeUsageFlags.AssignmentTarget | CodeUsageFlags.ParameterByReference | CodeUsageFlags.FieldTransfer | CodeUsageFlags.Clear;
            return (flags & writes) != CodeUsageFlags.None;
        }
    }

    internal sealed class AcceptAllFilter : FSharpFunc<DeclarationReference, bool>
    {
        internal static readonly AcceptAllFilter Instance = new();
        public override bool Invoke(DeclarationReference _) => true;
    }

    /// <summary>Any (0) is the "no kind" value; it never narrows a filter.</summary>
    internal sealed class NonNoneKindFilter : FSharpFunc<SymbolKind, bool>
    {
        internal static readonly NonNoneKindFilter Instance = new();
        public override bool Invoke(SymbolKind kind) => kind != SymbolKind.Any;
    }

    /// <summary>Accepts a declaration whose kind is one of the listed kinds.</summary>
    internal sealed class DeclarationKindFilter : FSharpFunc<DeclarationReference, bool>
    {
        internal readonly FSharpList<SymbolKind> kinds;

        internal DeclarationKindFilter(FSharpList<SymbolKind> kinds) => this.kinds = kinds;

        public override bool Invoke(DeclarationReference declaration) =>
            kindOf(declaration.Localize) is { IsSome: true } kind && kinds.Contains(kind.Item);
    }

    /// <summary>The symbol kind of a declaration, for the kinds that host references.</summary>
    internal static FSharpValueOption<SymbolKind> kindOf(DeclarationReference declaration) => declaration switch
    {
        DeclarationReference.ProcedureDeclarationReference => SymbolKind.Procedure,
        DeclarationReference.TriggerDeclarationReference => SymbolKind.Trigger,
        DeclarationReference.EventDeclarationReference => SymbolKind.Event,
        DeclarationReference.FieldDeclarationReference => SymbolKind.Field,
        DeclarationReference.FieldModificationDeclarationReference => SymbolKind.FieldModify,
        DeclarationReference.KeyDeclarationReference => SymbolKind.Key,
        DeclarationReference.VariableDeclarationReference => SymbolKind.Variable,
        DeclarationReference.ParameterDeclarationReference => SymbolKind.Parameter,
        DeclarationReference.ReturnDeclarationReference => SymbolKind.Return,
        DeclarationReference.ConstantReference => SymbolKind.Constant,
        DeclarationReference.EnumValueDeclarationReference => SymbolKind.EnumValue,
        DeclarationReference.PageControlDeclarationReference => SymbolKind.PageControl,
        DeclarationReference.PageControlChangeDeclarationReference => SymbolKind.PageControlChange,
        DeclarationReference.PageActionDeclarationReference => SymbolKind.PageAction,
        DeclarationReference.PageActionChangeDeclarationReference => SymbolKind.PageActionChange,
        DeclarationReference.PageViewDeclarationReference => SymbolKind.PageView,
        DeclarationReference.PageViewChangeDeclarationReference => SymbolKind.PageViewChange,
        DeclarationReference.AnalysisViewDeclarationReference => SymbolKind.AnalysisView,
        DeclarationReference.AnalysisViewChangeDeclarationReference => SymbolKind.AnalysisViewChange,
        DeclarationReference.RequestPageDeclarationReference => SymbolKind.RequestPage,
        DeclarationReference.ReportDataItemDeclarationReference => SymbolKind.ReportDataItem,
        DeclarationReference.ReportColumnDeclarationReference => SymbolKind.ReportColumn,
        DeclarationReference.ReportModifyElementDeclarationReference => SymbolKind.ModifyElement,
        DeclarationReference.QueryDataItemDeclarationReference => SymbolKind.QueryDataItem,
        DeclarationReference.QueryColumnDeclarationReference => SymbolKind.QueryColumn,
        DeclarationReference.QueryFilterDeclarationReference => SymbolKind.QueryFilter,
        DeclarationReference.XmlPortTableElementDeclarationReference => SymbolKind.XmlPortTableElement,
        DeclarationReference.XmlPortTextElementDeclarationReference => SymbolKind.XmlPortTextElement,
        DeclarationReference.XmlPortFieldElementDeclarationReference => SymbolKind.XmlPortFieldElement,
        DeclarationReference.XmlPortTextAttributeDeclarationReference => SymbolKind.XmlPortTextAttribute,
        DeclarationReference.XmlPortFieldAttributeDeclarationReference => SymbolKind.XmlPortFieldAttribute,
        _ => FSharpValueOption<SymbolKind>.ValueNone,
    };

    /// <summary>
    /// The line of every usage lineIdentifier places in its file, keyed by the object and
    /// the usage's line as the parser gives it, and the text of those lines; objects whose file cannot be read are
    /// left out, so their usages carry no line.
    /// </summary>
    internal sealed class LineTableMachine
    {
        public WorkspaceSymbolIndex syms;
        public Serilog.ILogger logger;
        public FSharpList<Link> links;
        public readonly Dictionary<(int, int), string> texts = new();

        internal async Task<IReadOnlyDictionary<(int, int), int>> RunAsync(CancellationToken ct)
        {
            var table = new Dictionary<(int, int), int>();
            var byObject = links
                .Select(link => (link, sym: link.TryContextFreeObjectSymbol(syms)))
                .Where(x => x.sym.IsSome)
                .GroupBy(x => x.sym.Item);
            foreach (var group in byObject)
            {
                ct.ThrowIfCancellationRequested();
                int sym = group.Key;
                if (!syms.objectInfoBySymbol.TryGetValue(sym, out var objectInfo))
                    continue;
                string text;
                try
                {
                    var source = await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadSourceFileAsync(syms, sym), null, FSharpOption<CancellationToken>.Some(ct));
                    text = await FSharpAsync.StartAsTask(source.Source.ReadTextAsync(), null, FSharpOption<CancellationToken>.Some(ct));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    logger?.Warning(ex, "find_references could not read the source of {Object}", syms.Name(sym));
                    continue;
                }
                int objectStart = objectInfo.StartPosition.StartIndex;
                foreach (var (link, _) in group)
                {
                    var usage = lineIdentifier(link);
                    if (usage.IsNone)
                        continue;
                    var position = usage.Item.Position;
                    string name = usage.Item.Name;
                    // The parser counts positions from the object's start; a position that already
                    // points at the name in the file is taken as it is; a line with no start is
                    // counted from the object's first line.
                    int index = position.StartIndex < 0 ? lineStartAfter(text, objectStart, position.Line) : objectStart + position.StartIndex;
                    if (!matchesAt(text, index, name) && matchesAt(text, position.StartIndex, name))
                        index = position.StartIndex;
                    if (index < 0 || index > text.Length)
                        continue;
                    int line = 0, lineStart = 0;
                    for (int i = 0; i < index; i++)
                        if (text[i] == '\n') { line++; lineStart = i + 1; }
                    int lineEnd = text.IndexOf('\n', lineStart);
                    table[(sym, position.Line)] = line;
                    texts[(sym, position.Line)] = text.Substring(lineStart, (lineEnd < 0 ? text.Length : lineEnd) - lineStart).TrimEnd('\r');
                }
            }
            return table;
        }

        static int lineStartAfter(string text, int index, int lines)
        {
            for (; lines > 0 && index >= 0; lines--)
                index = text.IndexOf('\n', index) is int newline and >= 0 ? newline + 1 : -1;
            return index;
        }

        static bool matchesAt(string text, int index, string name) =>
            index >= 0 && index + name.Length <= text.Length
            && string.Compare(text, index, name, 0, name.Length, StringComparison.OrdinalIgnoreCase) == 0;
    }

    internal sealed class LineTableRunner : FSharpFunc<CancellationToken, Task<IReadOnlyDictionary<(int, int), int>>>
    {
        internal readonly LineTableMachine machine;

        internal LineTableRunner(LineTableMachine machine) => this.machine = machine;

        public override Task<IReadOnlyDictionary<(int, int), int>> Invoke(CancellationToken ct) => machine.RunAsync(ct);
    }

    /// <summary>
    /// The identifier a usage's line is found by: the name used in a procedure, trigger or property
    /// (tabledata Patient = RIMD, a CalcFormula's where field, a TableRelation's table), else the property's name (SourceTable);
    /// for a whole object's relation (extends, implements) the object's first line; for a code line
    /// placed by its offset the offset, keyed by its complement apart from the parser's lines; else the
    /// name of the declaration the usage sits in (a key for its field list, a page control, a query data
    /// item or column, a report column); else, for a usage placed by its line alone (a page extension's
    /// addafter(AdmitNow)), that line, with no name and no start.
    /// </summary>
    internal static FSharpValueOption<Vallavan.Syntax.Identifier> lineIdentifier(Link link) =>
        UsageForest.usageOf(UsageForest.split(link).Item1) is { IsSome: true } usage ? usage
        : UsageForest.split(link).Item1 is Link.PropertyLink property
            ? property.innerIdentifier.IsSome ? property.innerIdentifier : FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(property.declarationIdentifier)
        : UsageForest.split(link).Item1 is Link.TableRelationLink relation ? FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(relation.table)
        : UsageForest.split(link).Item1 is Link.ExternalObjectLink
            ? FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(new Vallavan.Syntax.Identifier("", new Vallavan.Syntax.Position(0, 0, -1, -1)))
        : placedByOffset(link) && UsageForest.split(link).Item1 is Link.CodeLineLink at
            ? FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(new Vallavan.Syntax.Identifier("", new Vallavan.Syntax.Position(~at.Item, 0, at.Item, -1)))
        : UsageForest.declarationOf(link) is { IsSome: true } d && d.Item.Item1.TryGetIdentifier is { } declared ? FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(declared.Value)
        : UsageForest.split(link).Item1 is Link.CodeLineLink line
            ? FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(new Vallavan.Syntax.Identifier("", new Vallavan.Syntax.Position(line.Item, 0, -1, -1)))
            : FSharpValueOption<Vallavan.Syntax.Identifier>.ValueNone;

    /// <summary>
    /// Whether a code line is placed by its character offset from the object's start: FindUsages'
    /// searches of code ("Visit Kind".Ordinals(), Page.Run, is/as, an event subscriber) place one so
    /// in the procedure or trigger around it; SemanticAnalysis.resolveExternalReference places one in
    /// no procedure or trigger by its line.
    /// </summary>
    internal static bool placedByOffset(Link link) =>
        UsageForest.split(link).Item1 is Link.CodeLineLink && UsageForest.declarationOf(link) is { IsSome: true } d
        && d.Item.Item1 is DeclarationReference.ProcedureDeclarationReference or DeclarationReference.TriggerDeclarationReference;

    /// <summary>The line-table key of a usage lineIdentifier places: its object and the line lineIdentifier gives.</summary>
    internal static FSharpValueOption<(int, int)> lineKey(WorkspaceSymbolIndex syms, Link link)
    {
        var usage = lineIdentifier(link);
        var sym = link.TryContextFreeObjectSymbol(syms);
        return usage.IsSome && sym.IsSome
            ? FSharpValueOption<(int, int)>.NewValueSome((sym.Item, usage.Item.Position.Line))
            : FSharpValueOption<(int, int)>.ValueNone;
    }

    /// <summary>The source text a link carries (the usage's line), trimmed.</summary>
    internal static string lineTextOf(Link link) =>
        UsageForest.split(link).Item2 is { IsSome: true } info && info.Item.Source.IsSome ? info.Item.Source.Item.Trim() : null;

    /// <summary>
    /// Whether a usage survives the line-text pattern: only code-level usages with a line (a procedure's
    /// or trigger's usage, or a code line placed by its offset) can match, so a pattern drops
    /// declaration-level and whole-object results.
    /// </summary>
    internal static bool lineMatches(FSharpOption<Regex> lineRegex, Link link)
    {
        if (lineRegex == null)
            return true;
        string text = UsageForest.usageOf(UsageForest.split(link).Item1).IsSome || placedByOffset(link) ? lineTextOf(link) : null;
        return text != null && lineRegex.Value.IsMatch(text);
    }

    /// <summary>One flag list per set bit of the known flags; None when no flag is set.</summary>
    internal static FSharpOption<FSharpList<FindReferencesMcpData.CodeUsageFlag>> flagList(CodeUsageFlags flags)
    {
        var known = new[] { CodeUsageFlags.FieldTransfer, CodeUsageFlags.AssignmentTarget, CodeUsageFlags.MessageParameter, CodeUsageFlags.Clear, CodeUsageFlags.RecordTemporary, CodeUsageFlags.ParameterByReference };
        var set = known.Where(f => flags.HasFlag(f)).Select(FindReferencesTool.toUsageFlagData).ToList();
        return set.Count == 0 ? null : FSharpOption<FSharpList<FindReferencesMcpData.CodeUsageFlag>>.Some(ListModule.OfSeq(set));
    }

    /// <summary>
    /// Renders an object of the forest: its declarations (kept when in scope and holding a line
    /// that passes the pattern, or being a site themselves), its whole-object relation (kept only
    /// with no pattern and no scope filter), or None when nothing is left.
    /// </summary>
    internal sealed class ObjectNodeSelector : FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ObjectNode>>
    {
        internal readonly bool includeLineText;
        internal readonly FSharpOption<Regex> lineRegex;
        internal readonly FSharpSet<int> pageTruncatedObjects;
        internal readonly IReadOnlyDictionary<(int, int), int> fileLines;
        internal readonly WorkspaceSymbolIndex syms;
        internal readonly Forest<Key, Node> forest;
        internal readonly FSharpFunc<DeclarationReference, bool> inScope;

        internal ObjectNodeSelector(bool includeLineText, FSharpOption<Regex> lineRegex, FSharpSet<int> pageTruncatedObjects, IReadOnlyDictionary<(int, int), int> fileLines,
            WorkspaceSymbolIndex syms, Forest<Key, Node> forest, FSharpFunc<DeclarationReference, bool> inScope)
        {
            this.includeLineText = includeLineText;
            this.lineRegex = lineRegex;
            this.pageTruncatedObjects = pageTruncatedObjects;
            this.fileLines = fileLines;
            this.syms = syms;
            this.forest = forest;
            this.inScope = inScope;
        }

        FSharpOption<FindReferencesMcpData.CodeLineNode> lineNode(Node site)
        {
            if (!lineMatches(lineRegex, site.link))
                return null;
            var key = lineKey(syms, site.link);
            FSharpOption<int> lineNo = key.IsSome && fileLines.TryGetValue(key.Item, out int line) ? FSharpOption<int>.Some(line) : null;
            string text = includeLineText ? lineTextOf(site.link) ?? "" : "";
            return FSharpOption<FindReferencesMcpData.CodeLineNode>.Some(new FindReferencesMcpData.CodeLineNode(lineNo, text, flagList(site.flags)));
        }

        public override FSharpOption<FindReferencesMcpData.ObjectNode> Invoke(Key key)
        {
            if (!key.IsObject || !forest.Nodes.TryGetValue(key, out Node node))
                return null;
            int sym = key.ObjectSymbol;
            bool unfiltered = lineRegex == null && inScope is AcceptAllFilter;
            bool isResult = node.isResult && unfiltered;
            var declarations = new List<FindReferencesMcpData.DeclarationNode>();
            var loose = new List<FindReferencesMcpData.CodeLineNode>();
            foreach (Key childKey in children(forest, key))
            {
                Node child = forest.Nodes[childKey];
                if (childKey.IsSite)
                {
                    if (inScope is AcceptAllFilter && lineNode(child) is { } looseLine)
                        loose.Add(looseLine.Value);
                    continue;
                }
                if (!inScope.Invoke(child.declaration))
                    continue;
                var lines = ListModule.OfSeq(children(forest, childKey).Select(k => lineNode(forest.Nodes[k])).Where(l => l != null).Select(l => l.Value));
                bool declarationIsResult = child.isResult && lineRegex == null;
                if (lines.IsEmpty && !declarationIsResult)
                    continue;
                declarations.Add(new FindReferencesMcpData.DeclarationNode(child.name, declarationIsResult,
                    PrismToolServiceHelper.tryDeclPrismPath(sym, child.containers, child.declaration, syms),
                    declarationIsResult ? flagList(child.flags) : null, lines));
            }
            if (loose.Count > 0)
                declarations.Add(new FindReferencesMcpData.DeclarationNode(syms.Name(sym), false, null, null, ListModule.OfSeq(loose)));
            if (!isResult && declarations.Count == 0)
                return null;
            var o = syms.Object(sym);
            var prismPath = PrismToolServiceHelper.getObjectPrismPath<object>(sym, syms);
            return FSharpOption<FindReferencesMcpData.ObjectNode>.Some(new FindReferencesMcpData.ObjectNode(
                (McpObjectKind)(int)o.ObjectType, o.Name, o.Id.IsSome ? FSharpOption<int>.Some(o.Id.Item) : null,
                prismPath.IsOk ? FSharpOption<string>.Some(prismPath.ResultValue.Short.ToUriString(false)) : null,
                isResult, isResult ? node.relation : null, ListModule.OfSeq(declarations), pageTruncatedObjects.Contains(sym)));
        }
    }

    /// <summary>Renders a module with the objects of it that render; None when none does.</summary>
    internal sealed class ModuleNodeSelector : FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ModuleNode>>
    {
        internal readonly WorkspaceSymbolIndex syms;
        internal readonly Forest<Key, Node> forest;
        internal readonly FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ObjectNode>> objectNode;

        internal ModuleNodeSelector(WorkspaceSymbolIndex syms, Forest<Key, Node> forest, FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ObjectNode>> objectNode)
        {
            this.syms = syms;
            this.forest = forest;
            this.objectNode = objectNode;
        }

        public override FSharpOption<FindReferencesMcpData.ModuleNode> Invoke(Key key)
        {
            if (!key.IsModule)
                return null;
            var objects = ListModule.OfSeq(children(forest, key).Select(objectNode.Invoke).Where(o => o != null).Select(o => o.Value));
            if (objects.IsEmpty)
                return null;
            var module = syms.TryGetModule(key.ModuleId);
            return FSharpOption<FindReferencesMcpData.ModuleNode>.Some(new FindReferencesMcpData.ModuleNode(
                key.ModuleId, module?.Value.Name ?? "", module?.Value.Publisher ?? "", objects));
        }
    }

    /// <summary>The children of a key in the forest, in the order they were added.</summary>
    internal static IEnumerable<Key> children(Forest<Key, Node> forest, Key key) =>
        forest.forestTopology.children.TryGetValue(key, out var keys) ? keys : Enumerable.Empty<Key>();
}
