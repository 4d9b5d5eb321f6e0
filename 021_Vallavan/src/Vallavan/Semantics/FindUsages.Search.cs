/*
 * Finds the places in one AL object that use a single target declaration and appends a link for
 * each to a shared result list. ScanObjectForUsages folds the object with its identifier and call
 * slots, and where needed its table-relation and view slots, replaced by handlers. Those handlers
 * resolve each name with SemanticAnalysis and compare it with the target. The static methods here
 * are what they call per node: resolved identifiers, TRANSFERFIELDS, CLEAR, table relations,
 * permissions and type names. CollectObjectTriggerUsages instead replaces the procedure slot so
 * that subscribers to a trigger's events are collected. All of them add to the list they are given
 * and never remove from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics;

/// <summary>
/// The searches for one declaration: every identifier and call of the source object is resolved
/// and compared with the target; field, key, trigger and object searches add the places where
/// those are named without being called (TRANSFERFIELDS, CLEAR, table relations, permissions,
/// subscribers).
/// </summary>
public static partial class FindUsages
{
    /// <summary>
    /// The source object's reference is built from options.eap and the name of options.ean. It is
    /// used to globalize declarations found inside the object and as the source of every link added
    /// here.
    /// </summary>
    static QualifiedObjectReference SourceRef(FindUsageOptions options) => new QualifiedObjectReference(options.eap, options.ean.NameReference);

    /// <summary>
    /// Wraps a local link as an external reference link from the source object, with the
    /// declaration references of the node path's context attached.
    /// </summary>
    static void Add(List<Link> results, FindUsageOptions options, NodePath ctx, QualifiedObjectReference sourceObjectRef, Link local)
    {
        // The link info is created first, then rebuilt with the same fields except the third. That
        // slot gets the declarations enclosing ctx, resolved through the index.
        LinkInfo info = LinkInfo.Create(sourceObjectRef, local, null, null);
        results.Add(Link.NewExternalReferenceLink(new LinkInfo(info.cng, info.cnh, ctx.DeclarationReferences(options.eaq), info.cnj, info.cnk, info.cnl, info.cnm, info.cnn, info.cno)));
    }

    /// <summary>
    /// Maps a symbol to its basis object symbol when the index knows one and otherwise keeps the
    /// symbol; ValueNone passes through unchanged. Comparing two basis symbols lets a field of an
    /// extension match its base table.
    /// </summary>
    static FSharpValueOption<int> Basis(WorkspaceSymbolIndex index, FSharpValueOption<int> symbol)
    {
        if (symbol.IsNone)
            return symbol;
        var basis = index.TryBasisObjectSymbol(symbol.Item);
        return basis.IsSome ? basis : symbol;
    }

    /// <summary>The table a declaration belongs to, as its basis (base table of an extension).</summary>
    static FSharpValueOption<int> DeclaringTable(DeclarationReference target, WorkspaceSymbolIndex index) => Basis(index, target.TryObjectSymbol(index));

    /// <summary>A usage of the target when the name at the node path resolves to it.</summary>
    internal static void AddUsageWhenResolved(FindUsageOptions options, bool isQueryObject, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef, bool isDotNetUsages, string targetLinkName, NodePath nodePath, Identifier usage, FSharpOption<Expression> argsOpt)
    {
        // Only names spelled like the target can resolve to it: the rest are skipped unresolved.
        if (targetLinkName != null && !string.Equals(usage.Name, targetLinkName, StringComparison.OrdinalIgnoreCase))
            return;
        // The resolved declaration is globalized against the source object so it can be compared
        // with the target, which is global.
        DeclarationReference resolved = SemanticAnalysis.DeclarationOfIdentifier(nodePath, usage, options.eaq).Globalize(sourceObjectRef);
        if (!resolved.IsEquivalentTo(targetDeclRef, options.eaq))
            return;
        // A write: the target of an assignment (Name, Rec.Name), the first argument of a built-in Validate,
        // ModifyAll or Evaluate, an argument passed to a var parameter; Clear's first argument is a Clear usage, as a cleared record is (dzg).
        NodePath at = nodePath is NodePath.DotStep dot && dot.Item.Node.Rhs.Equals(usage) ? dot.Item.Up : nodePath;
        var call = at as NodePath.CallStep;
        // This is the index of the argument that names the usage, or -1 when the enclosing node is
        // not a call or no argument names it.
        int argument = call == null ? -1 : call.Item.Node.Arguments.ToList().FindIndex(a => Names(a, usage));
        // The callee is resolved only when the usage is an argument; otherwise it stays null and
        // neither call-based case below can match.
        var callee = argument < 0 ? null : SemanticAnalysis.DeclarationOfIdentifier(call, call.Item.Node.Function, options.eaq).Localize;
        // Flags are chosen in order: assignment target, then first-argument writer, then var
        // parameter, else None. For example, Validate(Name) puts the usage at argument 0 of a
        // built-in found in the table, which gives AssignmentTarget. Clear(Name) gives Clear, and
        // a user procedure whose parameter at that index is by reference gives
        // ParameterByReference.
        CodeUsageFlags flags = at is NodePath.AssignStep assign && Names(assign.Item.Node, usage)
            ? CodeUsageFlags.AssignmentTarget
            : argument == 0 && callee is DeclarationReference.BuiltInFunctionDeclarationReference && FirstArgumentWriters.TryGetValue(call.Item.Node.Function.Name, out var written)
            ? written
            : callee is DeclarationReference.ProcedureDeclarationReference procedure && Typex_AlSyntax.IsParameterByReference(procedure.Item.Item4, argument)
            ? CodeUsageFlags.ParameterByReference
            : CodeUsageFlags.None;
        // Every resolved usage is added, with None when no write applies.
        results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, FSharpOption<Identifier>.Some(usage), FSharpOption<CodeUsageFlags>.Some(flags), null));
    }

    /// <summary>
    /// This table is keyed case-insensitively and is only consulted for argument 0 of a built-in
    /// function.
    /// </summary>
    static readonly Dictionary<string, CodeUsageFlags> FirstArgumentWriters = new(StringComparer.OrdinalIgnoreCase)
        { ["Validate"] = CodeUsageFlags.AssignmentTarget, ["ModifyAll"] = CodeUsageFlags.AssignmentTarget, ["Evaluate"] = CodeUsageFlags.AssignmentTarget, ["Clear"] = CodeUsageFlags.Clear };

    /// <summary>The expression names the usage as a whole: the name itself or a member access ending in it.</summary>
    static bool Names(Expression e, Identifier usage) =>
        e is Expression.Identifier id ? id.Item.Equals(usage) : e is Expression.BinaryOp { Item.Item2: BinaryOperator.Dot, Item.Item3: Expression.Identifier rhs } && rhs.Item.Equals(usage);

    /// <summary>
    /// Gives the table of a call's first argument through its scope. It returns ValueNone when
    /// there are no arguments, no scope or no table symbol.
    /// </summary>
    static FSharpValueOption<int> ArgumentTable(FindUsageOptions options, NodePath nodePath, Expression args)
    {
        var first = args.EnumerateArguments().FirstOrDefault();
        if (first == null)
            return FSharpValueOption<int>.ValueNone;
        var scope = SemanticAnalysis.eyu(nodePath, first, options.eaq);
        return scope == null ? FSharpValueOption<int>.ValueNone : scope.Value.TryTableSymbol(options.eaq);
    }

    /// <summary>TRANSFERFIELDS copies every field between the two records: a usage of a field of either table.</summary>
    internal static void dzf(FindUsageOptions options, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier proc, Folded<Expression, Unit> eacc, ScopeModule.Scope scope, Unit unitVar)
    {
        // Without a declaring table no record can carry the target field, so nothing is added.
        var table = DeclaringTable(targetDeclRef, options.eaq);
        if (table.IsNone)
            return;
        // into is the record the call is made on (its scope) and from is the record passed as the
        // first argument. Both are reduced to their basis so that extension and base tables
        // compare equal.
        var into = Basis(options.eaq, scope.TryTableSymbol(options.eaq));
        var from = Basis(options.eaq, ArgumentTable(options, nodePath, eacc.Source));
        // A match on either side is enough. Rec.TRANSFERFIELDS(Other) is a usage of the field when
        // Rec's table or Other's table is the field's table.
        if ((into.IsSome && into.Item == table.Item) || (from.IsSome && from.Item == table.Item))
            results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, FSharpOption<Identifier>.Some(proc), FSharpOption<CodeUsageFlags>.Some(CodeUsageFlags.FieldTransfer), null));
    }

    /// <summary>CLEAR of a record clears every field of its table.</summary>
    internal static void dzg(FindUsageOptions options, DeclarationReference targetDeclRef, List<Link> results, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier proc, Folded<Expression, Unit> eacc, Unit unitVar)
    {
        // There is no early return here, unlike dzf. An unknown table simply fails the IsSome
        // check below.
        var table = DeclaringTable(targetDeclRef, options.eaq);
        // The cleared record is the call's first argument, reduced to its basis table.
        var cleared = Basis(options.eaq, ArgumentTable(options, nodePath, eacc.Source));
        if (table.IsSome && cleared.IsSome && table.Item == cleared.Item)
            results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.eaq, FSharpOption<Identifier>.Some(proc), FSharpOption<CodeUsageFlags>.Some(CodeUsageFlags.Clear), null));
    }

    /// <summary>A table relation Table.Field naming the target field of the target table.</summary>
    internal static void dzh(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetObjectSymbol, Link targetLink, NodePath ctx, Folded<FSharpList<TableRelation>, Unit> trsacc, Unit unitVar)
    {
        // Only a field target can be named by a relation. For any other link, targetField is null
        // and every relation is skipped.
        var targetField = targetLink.Localize is Link.FieldLink f ? f.item : null;
        foreach (TableRelation relation in trsacc.Source)
        {
            // A relation must have at least two identifiers (Table.Field), and its last one must
            // spell the target field. This cheap check comes before the table is resolved.
            var ids = relation.RelatedTableField.Identifiers;
            if (targetField == null || ids.Length < 2 || !string.Equals(ids[ids.Length - 1].Name, targetField.Name, StringComparison.OrdinalIgnoreCase))
                continue;
            // The related table is resolved from the relation's qualified name in the context of
            // the object at ctx.
            var table = SemanticAnalysis.eya(ctx, ctx.ObjectSymbol, relation.RelatedTableField, options.eaq).TryObjectSymbol(options.eaq);
            // The link spans the table identifier and the field identifier, and is added only when
            // both tables have the same basis.
            if (Basis(options.eaq, table) is { IsSome: true } t && t.Item == Basis(options.eaq, FSharpValueOption<int>.NewValueSome(targetObjectSymbol)).Item)
                Add(results, options, ctx, sourceObjectRef, Link.NewTableRelationLink(ids[0], FSharpValueOption<Identifier>.NewValueSome(ids[ids.Length - 1])));
        }
    }

    /// <summary>A type written as a qualified name names the target when it resolves to it as an object of the target's type.</summary>
    internal static bool dzk(FindUsageOptions options, ObjectType targetObjectType, int targetSymbol, NodePath ctx, QualifiedName qn)
    {
        // The qualified name is looked up as an object of the target's type, so a same-named
        // object of another type never matches.
        var symbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, new ObjectReference(targetObjectType, Reference.NewNameReference(qn)));
        return symbol.IsSome && symbol.Item == targetSymbol;
    }

    /// <summary>A permission entry (tabledata X = RIMD) on the target object.</summary>
    internal static void dzl(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Identifier propertyName, PermissionInfo permission, Unit unitVar)
    {
        // An entry without an object reference cannot name the target.
        if (permission.Reference == null)
            return;
        // Permission kinds are object type names, except "tabledata", which refers to a table. Any
        // kind that does not parse case-insensitively as an ObjectType is skipped.
        string kind = permission.Identifier.Name;
        if (string.Equals(kind, "tabledata", StringComparison.OrdinalIgnoreCase))
            kind = "Table";
        if (!Enum.TryParse(kind, true, out ObjectType type))
            return;
        // The referenced object is resolved relative to the object at ctx and compared by symbol
        // with the target.
        var symbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, new ObjectReference(type, permission.Reference.Value));
        if (symbol.IsSome && symbol.Item == targetSymbol)
            Add(results, options, ctx, sourceObjectRef, Link.NewPropertyLink(propertyName, FSharpValueOption<Identifier>.NewValueSome(permission.Identifier)));
    }

    /// <summary>A member access on a name that is not a variable but an enum or interface of the target (Enum.Ordinals()).</summary>
    internal static void dzn(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, NodePath ctx, Expression e1, Unit unitVar)
    {
        // e1 must be an Expression.Identifier; the cast requires it.
        var id = ((Expression.Identifier)e1).Item;
        // A name that resolves as a declaration, such as a variable, is not a type name, so it is
        // left to the identifier search.
        if (SemanticAnalysis.DeclarationOfIdentifier(ctx, id, options.eaq).IsResolvable)
            return;
        // The name is looked up as an object of the target's own type. An enum target is therefore
        // matched only by an enum of that name.
        var type = options.eaq.Type(targetSymbol);
        var symbol = options.eaq.TryObjectSymbol(ctx.ObjectSymbol, new ObjectReference(type, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(id)))));
        if (symbol.IsSome && symbol.Item == targetSymbol)
            Add(results, options, ctx, sourceObjectRef, Link.NewCodeLineLink(id.Position.StartIndex));
    }

    /// <summary>A call of one of the searched built-in functions on the target object.</summary>
    internal static void eaa(FindUsageOptions options, FSharpList<string> systemFunctionNames, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier usage, FSharpOption<Expression> argsOpt)
    {
        // Only calls whose name is in systemFunctionNames reach the built-in function check.
        if (IsSystemFunctionName(usage, systemFunctionNames))
            FindBuiltInFunctionUsage(options, results, targetObject, sourceObjectRef, usage, nodePath, argsOpt, null);
    }

    /// <summary>
    /// Adapter that passes the same arguments on to FindCodeunitRunUsage.
    /// </summary>
    internal static void dzx(FindUsageOptions options, int targetObject, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier usage, FSharpOption<Expression> argsOpt, List<Link> results) =>
        FindCodeunitRunUsage(options, targetObject, sourceObjectRef, nodePath, usage, argsOpt, results);

    /// <summary>
    /// Adapter that passes the same arguments on to CollectTriggerFunctionUsages.
    /// </summary>
    internal static void eae(FindUsageOptions options, TableTrigger trigger, List<Link> results, FSharpValueOption<int> targetBasisObjectSymbolOpt, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier usage, FSharpOption<Expression> argsOpt) =>
        CollectTriggerFunctionUsages(options, trigger, results, targetBasisObjectSymbolOpt, sourceObjectRef, nodePath, usage, argsOpt);

    /// <summary>
    /// Folds the object options.ean from top, with a node path context builder that uses
    /// options.eaq. The fold recurses fully and adds no system fields; all results come from the
    /// combiners' side effects.
    /// </summary>
    static void Fold(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> combiners) =>
        Vallavan.Folder.Folder.FoldAlObject<NodePath, Unit>(options.ean, top,
            NodePathContextBuilder.enm(new NodePathContextBuilder.NodePathContextBuilderOptions(true, true, false, true, FSharpOption<WorkspaceSymbolIndex>.Some(options.eaq), null)),
            RecursionControlModule.FullyRecursive, SystemFields.None, null, combiners);

    /// <summary>
    /// Copies the combiners and replaces only the identifier and call slots of the expression
    /// combiners. Every other slot is passed on in constructor order, so the argument order must
    /// match that constructor.
    /// </summary>
    static Combiners<NodePath, Unit> WithExp(Combiners<NodePath, Unit> c, FSharpFunc<NodePath, FSharpFunc<Identifier, Unit>> identifier, FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>> call)
    {
        var e = c.ExpCombiners;
        return new Combiners<NodePath, Unit>(c.StmtCombiners, new ExpCombiners<NodePath, Unit>(e.fExpressionEmpty, e.fIdentifierSequence, e.fExpressionSequence, identifier, e.fQualifiedName, e.fBigInt, e.fBracketedExp, call, e.fDate, e.fDateTime, e.fFalse, e.fInt, e.fUnaryOp, e.fBinaryOp, e.fConditional, e.fArrayRef, e.fIn, e.fReal, e.fString, e.fTime, e.fTrue),
            c.CodeCombiners, c.PropertyCombiners, c.PageCombiners, c.ReportCombiners, c.TableCombiners, c.QueryCombiners, c.XmlPortCombiners, c.EnumCombiners, c.DotNetCombiners, c.ObjectCombiners);
    }

    /// <summary>The combiners with the table relation and view property slots replaced where given.</summary>
    static Combiners<NodePath, Unit> WithProperties(Combiners<NodePath, Unit> c,
        FSharpFunc<NodePath, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<FSharpList<TableRelation>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>>> tableRelation,
        FSharpFunc<NodePath, FSharpFunc<Property, FSharpFunc<Identifier, FSharpFunc<Folded<ViewExpression, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>>> view)
    {
        // A null handler keeps the existing table-relation or view slot; every other property slot
        // is copied in constructor order.
        var p = c.PropertyCombiners;
        return new Combiners<NodePath, Unit>(c.StmtCombiners, c.ExpCombiners, c.CodeCombiners, new PropertyCombiners<NodePath, Unit>(p.fPermissionEmpty, p.fPermissionSequence, p.fPermission, p.fPropertyEmpty, p.fPropertySequence, p.fPropertyNull, p.fStringProperty, p.fEnumLiteralProperty, p.fEnumLiteralsProperty, p.fLabelProperty, p.fOptionValuesProperty, p.fMultiLanguageProperty, p.fInterfaceImplementationsProperty, p.fIntProperty, p.fBooleanProperty, p.fObjectReferenceProperty, p.fObjectReferencesProperty, p.fPermissionProperty, p.fExpressionProperty, p.fLiteralOrEnumLiteralProperty, tableRelation ?? p.fTableRelationProperty, view ?? p.fViewProperty, p.fOrderByProperty, p.fLinkProperty, p.fCalcFormulaProperty, p.fFieldListProperty, p.fPageFieldReferenceProperty, p.fTrigger, p.fProperties, p.fTableRelationList, p.fTableRelation, p.fConditionList, p.fCondition, p.fConditionExpressionConst, p.fConditionExpressionFilter, p.fAtomicFilterExpression, p.fUnaryFilterExpression, p.fRangeFromFilterExpression, p.fSimpleBinaryFilterExpression, p.fCompositeBinaryFilterExpression, p.fConditionExpressionField, p.fConditionExpressionDataItemField, p.fCalcFormula, p.fOrderByExpressionList, p.fOrderByExpression, p.fViewExpression),
            c.PageCombiners, c.ReportCombiners, c.TableCombiners, c.QueryCombiners, c.XmlPortCombiners, c.EnumCombiners, c.DotNetCombiners, c.ObjectCombiners);
    }

    /// <summary>
    /// Every identifier and call of the source object resolved against the target; a key is
    /// found in SETCURRENTKEY and view sorting, a field also in table relations, TRANSFERFIELDS
    /// and CLEAR.
    /// </summary>
    internal static void ScanObjectForUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, bool isQueryObject, DeclarationReference targetReference, List<Link> results)
    {
        var sourceObjectRef = SourceRef(options);
        var local = targetReference.Localize;
        bool isDotNet = local is DeclarationReference.DotNetTypeDeclarationReference;
        bool isField = local is DeclarationReference.FieldDeclarationReference or DeclarationReference.FieldModificationDeclarationReference or DeclarationReference.SystemFieldDeclarationReference;
        // When the target has no identifier, name is null, and the spelling prefilter in
        // AddUsageWhenResolved is turned off.
        string name = targetReference.TryGetIdentifier?.Value.Name;
        var identifier = new IdentifierUsageHandler(options, isQueryObject, targetReference, results, sourceObjectRef, isDotNet, name);
        // A key target replaces the call slot with a SETCURRENTKEY handler; every other target
        // uses the expression handler built with false.
        FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>> call =
            local is DeclarationReference.KeyDeclarationReference
                ? new SetCurrentKeyHandler(options, targetReference, results, sourceObjectRef)
                : new ExpressionUsageHandler(options, isQueryObject, targetReference, results, sourceObjectRef, isDotNet, name, false);
        // The declaring table is computed once and is needed only for the relation handler below.
        var table = DeclaringTable(targetReference, options.eaq);
        // A key is named by the sorting of views; a relation's Table.Field resolves in the identifier
        // search to a field, not to a field modification or system field: those are matched by name.
        var relation = local is DeclarationReference.FieldModificationDeclarationReference or DeclarationReference.SystemFieldDeclarationReference && table.IsSome && name != null
            ? new TableRelationFieldHandler(options, results, sourceObjectRef, table.Item, Link.NewFieldLink(targetReference.TryGetIdentifier.Value), true)
            : null;
        // View sorting is searched only for keys.
        var view = local is DeclarationReference.KeyDeclarationReference ? new SortingKeyHandler(options, targetReference, results, sourceObjectRef) : null;
        // First pass: identifiers, calls and, when given, relations and views are all handled in
        // one fold.
        Fold(options, top, WithProperties(WithExp(nodePathUnitCombiners, identifier, call), relation, view));
        // Fields get a second fold over the same object. In it the identifier slot falls back to
        // the unmodified combiner and calls go to an expression handler built with true. Links
        // from the first pass stay in the list.
        if (isField)
            Fold(options, top, WithExp(nodePathUnitCombiners, nodePathUnitCombiners.ExpCombiners.fIdentifier,
                new ExpressionUsageHandler(options, isQueryObject, targetReference, results, sourceObjectRef, isDotNet, name, true)));
    }

    /// <summary>A field modification is used where the field it modifies is named.</summary>
    internal static void ScanObjectForIdentifierUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, DeclarationReference targetReference, List<Link> results) =>
        ScanObjectForUsages(options, top, nodePathUnitCombiners, false, targetReference, results);

    /// <summary>An event is used where it is raised (called) by name.</summary>
    internal static void CollectFunctionUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, DeclarationReference targetReference, List<Link> results) =>
        ScanObjectForUsages(options, top, nodePathUnitCombiners, false, targetReference, results);

    /// <summary>A page control is used where code names it (CurrPage.Control).</summary>
    internal static void CollectMemberUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, DeclarationReference targetReference, List<Link> results) =>
        ScanObjectForUsages(options, top, nodePathUnitCombiners, false, targetReference, results);

    /// <summary>
    /// An object trigger (OnInsert, OnOpenPage...) is used by the subscribers to its trigger
    /// events: table triggers through the table's events, page triggers through the page's.
    /// </summary>
    internal static void CollectObjectTriggerUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, List<Link> results)
    {
        // Only a single target that is a trigger is searched; anything else returns with no
        // results.
        if (options.eam is not DeclarationTarget.Single single || single.item.Localize is not DeclarationReference.TriggerDeclarationReference trigger)
            return;
        var sourceObjectRef = SourceRef(options);
        // The object's basis decides which event family applies, so a trigger declared in an
        // extension is treated like its base object's trigger.
        var baseSymbol = Basis(options.eaq, options.eal);
        var code = nodePathUnitCombiners.CodeCombiners;
        // bsc is used when the basis is a table and bse otherwise. Both receive the trigger's name
        // and the basis symbol.
        FSharpFunc<NodePath, FSharpFunc<ProcedureDeclaration, FSharpFunc<Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit>, FSharpFunc<FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>>, FSharpFunc<ImmutableArray<Position>, Unit>>>>> subscribers =
            baseSymbol.IsSome && options.eaq.IsTable(baseSymbol.Item)
                ? new bsc(options, results, sourceObjectRef, trigger.item2.Name, null, baseSymbol)
                : new bse(options, results, sourceObjectRef, trigger.item2.Name, null, baseSymbol);
        // Only the procedure declaration slot of the code combiners is replaced; all other
        // combiners are passed on unchanged.
        var combiners = new Combiners<NodePath, Unit>(nodePathUnitCombiners.StmtCombiners, nodePathUnitCombiners.ExpCombiners,
            new CodeCombiners<NodePath, Unit>(code.fVariableDeclarationEmpty, code.fVariableDeclarationSequence, code.fVariableDeclaration, code.fVariableDeclarations, code.fVariableDeclarationsList, code.fParameterDeclarationEmpty, code.fParameterDeclarationSequence, code.fParameterDeclaration, code.fProcedureBody, code.fReturnType, code.fProcedureHeader, code.fProcedureDeclarationEmpty, code.fProcedureDeclarationSequence, subscribers, code.fEventHeader, code.fEventDeclarationEmpty, code.fEventDeclarationSequence, code.fEventDeclaration, code.fCode, code.fTypeDotNet, code.fTypeOption, code.fOptionValue, code.fOptionValues, code.fTypeArray, code.fTypeDictionary, code.fTypeList, code.fTypeDefault, code.fAnnotation, code.fAnnotations),
            nodePathUnitCombiners.PropertyCombiners, nodePathUnitCombiners.PageCombiners, nodePathUnitCombiners.ReportCombiners, nodePathUnitCombiners.TableCombiners, nodePathUnitCombiners.QueryCombiners, nodePathUnitCombiners.XmlPortCombiners, nodePathUnitCombiners.EnumCombiners, nodePathUnitCombiners.DotNetCombiners, nodePathUnitCombiners.ObjectCombiners);
        // The fold only runs the replaced procedure slot; every other slot does what it did
        // before.
        Fold(options, top, combiners);
    }
}
