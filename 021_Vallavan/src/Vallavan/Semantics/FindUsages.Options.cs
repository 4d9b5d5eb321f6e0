/*
 * Searches one AL object's syntax for places that use a chosen declaration, and adds a Link for
 * each hit to a results list supplied by the caller. FindUsageOptions carries the shared inputs:
 * the optional target object id, the declaration target, the source object with its module Guid,
 * and the workspace symbol index that all resolution goes through. CollectDeclarationTargetUsages
 * picks a search by the target's tag. The table-trigger path swaps two expression combiners for
 * closures that capture the results list, then folds the whole source object. The nested folder
 * classes are stateless singletons that return unit, because hits are gathered by adding to the
 * list rather than by combining fold values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Folder;
using Vallavan.Syntax;
using Vallavan.Workspace;
using static Vallavan.Folder.RecursionControlModule;

namespace Vallavan.Semantics;

public static partial class FindUsages
{
    /// <summary>
    /// Immutable record of search inputs, read by the collectors below through its internal fields
    /// or the short-named aliases. It holds no results itself; those go to the List&lt;Link&gt;
    /// passed alongside it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FindUsageOptions
    {
        /// <summary>
        /// Object id the search targets, which may be ValueNone. The trigger branch of
        /// CollectDeclarationTargetUsages throws when it is ValueNone. CollectTableTriggerUsages
        /// maps it through a resolver to the basis symbol that hits are compared against.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<int> targetObjectId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpValueOption<int> TargetObject
        {
            [DebuggerNonUserCode]
            get
            {
                return targetObjectId;
            }
        }

        /// <summary>
        /// Declaration being searched for. CollectDeclarationTargetUsages receives the target as a
        /// separate argument and reads this field only to print it in the failure for an
        /// unsupported reference type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DeclarationTarget targetDeclarations;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DeclarationTarget TargetDeclarationReferences
        {
            [DebuggerNonUserCode]
            get
            {
                return targetDeclarations;
            }
        }

        /// <summary>
        /// Object whose syntax is searched. CollectTableTriggerUsages folds it and takes its
        /// NameReference for the source reference put into each link.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AlObject sourceAlObject;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public AlObject SourceObject
        {
            [DebuggerNonUserCode]
            get
            {
                return sourceAlObject;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int sourceObjectSymbolId;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int SourceObjectSymbol
        {
            [DebuggerNonUserCode]
            get
            {
                return sourceObjectSymbolId;
            }
        }

        /// <summary>
        /// Module id paired with the source object's name reference to form the
        /// QualifiedObjectReference attached to links.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid sourceModuleGuid;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Guid SourceModuleId
        {
            [DebuggerNonUserCode]
            get
            {
                return sourceModuleGuid;
            }
        }

        /// <summary>
        /// Shared index used for declaration lookup, for symbol lookup, for the table-trigger basis
        /// resolver and for building each node's path context during the fold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkspaceSymbolIndex symbolIndex;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public WorkspaceSymbolIndex Symbols
        {
            [DebuggerNonUserCode]
            get
            {
                return symbolIndex;
            }
        }

        /// <summary>
        /// Stores the six arguments unchanged in field order. DynamicDependency keeps this type's
        /// fields and properties from being trimmed, so reflection-based printing such as ToString
        /// still sees them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.FindUsages.FindUsageOptions))]
        public FindUsageOptions(FSharpValueOption<int> targetObject, DeclarationTarget targetDeclarationReferences, AlObject sourceObject, int sourceObjectSymbol, Guid sourceModuleId, WorkspaceSymbolIndex symbols)
        {
            targetObjectId = targetObject;
            targetDeclarations = targetDeclarationReferences;
            sourceAlObject = sourceObject;
            sourceObjectSymbolId = sourceObjectSymbol;
            sourceModuleGuid = sourceModuleId;
            symbolIndex = symbols;
        }

        public override string ToString()
        {
            // Formats with F#'s "%+A" pattern, which prints the record structurally together with
            // its field names.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FindUsageOptions, string>, Unit, string, string, FindUsageOptions>("%+A")).Invoke(this);
        }

        // The fields in declaration order, under the names the search closures read them by.
        internal FSharpValueOption<int> eal => targetObjectId;
        internal DeclarationTarget eam => targetDeclarations;
        internal AlObject ean => sourceAlObject;
        internal int eao => sourceObjectSymbolId;
        internal Guid eap => sourceModuleGuid;
        internal WorkspaceSymbolIndex eaq => symbolIndex;
    }

    /// <summary>
    /// Adds a link when the identifier at nodePath resolves to a built-in function whose scope
    /// belongs to the target's basis object. Only built-in function references that carry a scope
    /// count; anything else adds nothing. The scope is tried two ways: when ScopeModule.fhe yields
    /// a value, its type definition's object reference is resolved in the context of nodePath;
    /// otherwise ScopeModule.fhh may yield an object reference, which is resolved context-free.
    /// Either resulting symbol must equal targetBasisObjectSymbolOpt.
    /// </summary>
    internal static void CollectBuiltInFunctionUsages(FindUsageOptions options, List<Link> results, FSharpValueOption<int> targetBasisObjectSymbolOpt, QualifiedObjectReference sourceObjectRef, Identifier potentialUsageFunction, NodePath nodePath, Unit unitVar)
    {
        DeclarationReference potentialUsageDeclarationReference = SemanticAnalysis.DeclarationOfIdentifier(nodePath, potentialUsageFunction, options.symbolIndex);
        if (potentialUsageDeclarationReference is DeclarationReference.BuiltInFunctionDeclarationReference builtInFunctionDeclarationRef)
        {
            // A null F# option is None, so built-ins without a scope are skipped here.
            if (builtInFunctionDeclarationRef.item2 != null)
            {
                FSharpOption<ScopeModule.Scope> scope = builtInFunctionDeclarationRef.item2;
                FSharpValueOption<Tuple<TypeDefinition, int, FSharpOption<ScopeModule.ScopeMetadata>>> matchValue = ScopeModule.fhe(scope.Value);
                if (matchValue.IsSome)
                {
                    TypeDefinition typeDefinition = matchValue.Item.Item1;
                    FSharpValueOption<int> symbolOption = nodePath.TryFindSymbol(Vallavan.Syntax.Extensions.TryGetObjectReferenceValue(typeDefinition), options.symbolIndex);
                    // IsSome is checked first so that two ValueNone values, which compare equal,
                    // do not count as a match when neither the type nor the target resolves.
                    if (symbolOption.IsSome && symbolOption.Equals(targetBasisObjectSymbolOpt, LanguagePrimitives.GenericEqualityComparer))
                    {
                        // The link records the source object, the identifier and the node path;
                        // the two None arguments leave the optional flags and string unset.
                        results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.symbolIndex, FSharpOption<Identifier>.Some(potentialUsageFunction), (FSharpOption<CodeUsageFlags>)null, (FSharpOption<string>)null));
                    }
                }
                else
                {
                    FSharpValueOption<QualifiedObjectReference> scopeObjectMatch = ScopeModule.fhh(scope.Value);
                    if (scopeObjectMatch.IsSome)
                    {
                        QualifiedObjectReference scopeObjectRef = scopeObjectMatch.Item;
                        // Unlike the branch above, this lookup does not use nodePath, so the same
                        // scope object gives the same symbol wherever the call appears.
                        int symbol = options.symbolIndex.ContextFreeObjectSymbol(scopeObjectRef);
                        // Example: with a basis symbol of ValueSome 7 and a scope object whose
                        // symbol is 7, a link is added; with a basis of ValueNone, nothing is
                        // added.
                        if (targetBasisObjectSymbolOpt.IsSome && targetBasisObjectSymbolOpt.Item == symbol)
                        {
                            results.Add(SemanticAnalysis.eyb(nodePath, sourceObjectRef, options.symbolIndex, FSharpOption<Identifier>.Some(potentialUsageFunction), (FSharpOption<CodeUsageFlags>)null, (FSharpOption<string>)null));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Filters calls by name: only a function name that the table trigger corresponds to is checked
    /// further, and the match against the target is left to CollectBuiltInFunctionUsages.
    /// </summary>
    internal static void CollectTriggerFunctionUsages(FindUsageOptions options, TableTrigger trigger, List<Link> results, FSharpValueOption<int> targetBasisObjectSymbolOpt, QualifiedObjectReference sourceObjectRef, NodePath nodePath, Identifier potentialUsageFunction, FSharpOption<Expression> tupledArg2)
    {
        if (trigger.CorrespondsToFunctionName(potentialUsageFunction.Name))
        {
            CollectBuiltInFunctionUsages(options, results, targetBasisObjectSymbolOpt, sourceObjectRef, potentialUsageFunction, nodePath, null);
        }
    }

    internal static void CollectTableTriggerUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, TableTrigger trigger, bool includeMaybes, bool includeNos, List<Link> results)
    {
        // The resolver is built once per search and turns the target object id into the basis
        // symbol that each hit is compared with.
        FSharpFunc<int, FSharpValueOption<int>> basisSymbolResolver = new brz(options.symbolIndex);
        // Without a target id the basis stays ValueNone, and CollectBuiltInFunctionUsages then
        // adds nothing.
        FSharpValueOption<int> targetBasisObjectSymbolOpt = options.targetObjectId.IsSome ? basisSymbolResolver.Invoke(options.targetObjectId.Item) : FSharpValueOption<int>.ValueNone;

        AlObject matchValue = options.sourceAlObject;
        ObjectReference objectReference = matchValue.NameReference;
        // Every link found in this fold carries this reference, built from the source module id
        // and the object's name.
        QualifiedObjectReference sourceObjectRef = new QualifiedObjectReference(options.sourceModuleGuid, objectReference);
        // Copies every combiner unchanged except two expression slots: the fourth, after
        // fExpressionSequence, becomes bsa, and the eighth, after fBracketedExp, becomes bsb. Both
        // capture the options, trigger, results list, basis symbol and source reference, but only
        // bsb also receives includeMaybes. ExpCombiners takes its arguments by position, so
        // reordering them would put a closure in the wrong slot.
        Combiners<NodePath, Unit> triggerCombiners = new Combiners<NodePath, Unit>(nodePathUnitCombiners.StmtCombiners, new ExpCombiners<NodePath, Unit>(nodePathUnitCombiners.ExpCombiners.fExpressionEmpty, nodePathUnitCombiners.ExpCombiners.fIdentifierSequence, nodePathUnitCombiners.ExpCombiners.fExpressionSequence, new bsa(options, trigger, includeNos, results, targetBasisObjectSymbolOpt, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fQualifiedName, nodePathUnitCombiners.ExpCombiners.fBigInt, nodePathUnitCombiners.ExpCombiners.fBracketedExp, new bsb(options, trigger, includeMaybes, includeNos, results, targetBasisObjectSymbolOpt, sourceObjectRef), nodePathUnitCombiners.ExpCombiners.fDate, nodePathUnitCombiners.ExpCombiners.fDateTime, nodePathUnitCombiners.ExpCombiners.fFalse, nodePathUnitCombiners.ExpCombiners.fInt, nodePathUnitCombiners.ExpCombiners.fUnaryOp, nodePathUnitCombiners.ExpCombiners.fBinaryOp, nodePathUnitCombiners.ExpCombiners.fConditional, nodePathUnitCombiners.ExpCombiners.fArrayRef, nodePathUnitCombiners.ExpCombiners.fIn, nodePathUnitCombiners.ExpCombiners.fReal, nodePathUnitCombiners.ExpCombiners.fString, nodePathUnitCombiners.ExpCombiners.fTime, nodePathUnitCombiners.ExpCombiners.fTrue), nodePathUnitCombiners.CodeCombiners, nodePathUnitCombiners.PropertyCombiners, nodePathUnitCombiners.PageCombiners, nodePathUnitCombiners.ReportCombiners, nodePathUnitCombiners.TableCombiners, nodePathUnitCombiners.QueryCombiners, nodePathUnitCombiners.XmlPortCombiners, nodePathUnitCombiners.EnumCombiners, nodePathUnitCombiners.DotNetCombiners, nodePathUnitCombiners.ObjectCombiners);
        WorkspaceSymbolIndex symbols = options.symbolIndex;
        // Folds the whole source object with full recursion, building a NodePath for each node
        // from the symbol index. The fold's value is unit, so its output comes through side
        // effects, such as what the replaced combiners add to results.
        Vallavan.Folder.Folder.FoldAlObject<NodePath, Unit>(matchValue, top, NodePathContextBuilder.enm(new NodePathContextBuilder.NodePathContextBuilderOptions(true, false, false, true, FSharpOption<WorkspaceSymbolIndex>.Some(symbols), null)), RecursionControlModule.FullyRecursive, SystemFields.None, null, triggerCombiners);
    }

    /// <summary>
    /// Adds one external-reference link for an annotation found in the source object.
    /// </summary>
    internal static void AddAnnotationExternalReference(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, NodePath ctx, Annotation annotation, Unit unitVar0)
    {
        // Starts from a default link info for an annotation link on the source object, then copies
        // it with the third field replaced by the declaration references at ctx, so the link
        // records what the annotated location refers to.
        LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, Link.NewAnnotationLink(annotation.Identifier), null, null);
        results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.symbolIndex), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
    }

    /// <summary>
    /// Builds the same external-reference link as AddAnnotationExternalReference, from the
    /// annotation identifier and the declaration references at ctx.
    /// </summary>
    internal static void AddAnnotationReferenceLink(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, NodePath ctx, Annotation annotation, Unit unitVar0)
    {
        LinkInfo linkInfo = LinkInfo.Create(sourceObjectRef, Link.NewAnnotationLink(annotation.Identifier), null, null);
        results.Add(Link.NewExternalReferenceLink(new LinkInfo(linkInfo.cng, linkInfo.cnh, ctx.DeclarationReferences(options.symbolIndex), linkInfo.cnj, linkInfo.cnk, linkInfo.cnl, linkInfo.cnm, linkInfo.cnn, linkInfo.cno)));
    }

    /// <summary>
    /// Dispatches a usage search by the kind of declaration reference. The target must be
    /// DeclarationTarget.Single; any other case fails at the cast with InvalidCastException.
    /// Results go to the shared list, and every branch returns nothing.
    /// </summary>
    internal static void CollectDeclarationTargetUsages(FindUsageOptions options, NodePath top, Combiners<NodePath, Unit> nodePathUnitCombiners, bool isQueryObject, List<Link> results, DeclarationTarget matchValue, Unit unitVar)
    {
        DeclarationTarget.Single singleTarget = (DeclarationTarget.Single)matchValue;
        DeclarationReference targetReference = singleTarget.item;
        // An external reference is unwrapped only to choose the branch; most branches still
        // receive the original targetReference. Example: an external reference wrapping a tag-19
        // reference goes to CollectFunctionUsages, which is handed the wrapper.
        DeclarationReference declarationReference = targetReference is DeclarationReference.ExternalReference externalReference ? externalReference.item2 : targetReference;
        switch (declarationReference.Tag)
        {
            case 52:
            {
                DeclarationReference.ObjectReference objectDeclarationReference = (DeclarationReference.ObjectReference)declarationReference;
                // Object-reference targets pass only the referenced object to dzt, so any external
                // wrapper is dropped here.
                dzt(options, top, nodePathUnitCombiners, objectDeclarationReference.item, results);
                return;
            }
            case 10:
                ScanObjectForIdentifierUsages(options, top, nodePathUnitCombiners, targetReference, results);
                return;
            case 18:
            {
                DeclarationReference.TriggerDeclarationReference triggerFunctionDeclarationRef = (DeclarationReference.TriggerDeclarationReference)declarationReference;
                TriggerType trigger = triggerFunctionDeclarationRef.item1;
                // Trigger searches compare hits against the target object, so they refuse to run
                // without one.
                if (options.targetObjectId.IsNone)
                {
                    throw new Exception("FindUsages called without target object reference");
                }
                if (trigger is TriggerType.TableTrigger tableTrigger)
                {
                    // Table triggers are searched with maybe-matches included and no-matches
                    // excluded.
                    CollectTableTriggerUsages(options, top, nodePathUnitCombiners, tableTrigger.item, true, false, results);
                    return;
                }
                // _OtherTrigger is rejected; every other non-table trigger goes to the object
                // trigger search.
                if (trigger is TriggerType._OtherTrigger)
                {
                    throw new Exception("FindUsages called with illegal trigger type");
                }
                CollectObjectTriggerUsages(options, top, nodePathUnitCombiners, results);
                return;
            }
            case 19:
                CollectFunctionUsages(options, top, nodePathUnitCombiners, targetReference, results);
                return;
            case 20:
                CollectMemberUsages(options, top, nodePathUnitCombiners, targetReference, results);
                return;
            case 15:
                // Throws, with the formatted declaration target in the message, so the return
                // after it is not reached.
                PrintfModule.PrintFormatToStringThenFail<Unit, Unit>(new PrintfFormat<Unit, Unit, string, Unit, DeclarationTarget>("Invalid declaration reference type for specified search scenario %A%P()", new object[] { options.targetDeclarations }, new Type[] { typeof(DeclarationTarget) }));
                return;
        }

        // Any tag not listed above falls back to a general object scan, the only branch that uses
        // isQueryObject.
        ScanObjectForUsages(options, top, nodePathUnitCombiners, isQueryObject, targetReference, results);
    }

    /// <summary>
    /// Statement-sequence combiner that ignores both folded statements and returns unit. Like the
    /// other folders below, it is stateless, so one shared Instance can serve every fold.
    /// </summary>
    internal sealed class StatementSequenceFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly StatementSequenceFolder Instance = new StatementSequenceFolder();

        internal StatementSequenceFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> s1acc, Folded<Statement, Unit> s2acc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Per-node callback that does nothing and returns unit.
    /// </summary>
    internal sealed class ContextNoOpAction : FSharpFunc<NodePath, Unit>
    {
        internal static readonly ContextNoOpAction Instance = new ContextNoOpAction();

        internal ContextNoOpAction()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null;
        }
    }

    /// <summary>
    /// Passes the folded statement's own result through unchanged, which in a unit fold is unit.
    /// </summary>
    internal sealed class StatementResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly StatementResultSelector Instance = new StatementResultSelector();

        internal StatementResultSelector()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return sacc.Result;
        }
    }

    /// <summary>
    /// Assignment combiner that ignores both sides and the operator and returns unit.
    /// </summary>
    internal sealed class AssignmentFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, AssignOperator, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly AssignmentFolder Instance = new AssignmentFolder();

        internal AssignmentFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, AssignOperator op, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the folded expression's result unchanged.
    /// </summary>
    internal sealed class ExpressionResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Unit>
    {
        internal static readonly ExpressionResultSelector Instance = new ExpressionResultSelector();

        internal ExpressionResultSelector()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc)
        {
            return eacc.Result;
        }
    }

    /// <summary>
    /// Combiner for an expression with two statement branches; it discards all three folded parts
    /// and returns unit.
    /// </summary>
    internal sealed class ExpressionIfStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly ExpressionIfStatementFolder Instance = new ExpressionIfStatementFolder();

        internal ExpressionIfStatementFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> s1acc, Folded<Statement, Unit> s2acc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Combines an expression with one statement by returning unit and ignoring both.
    /// </summary>
    internal sealed class ExpressionStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly ExpressionStatementFolder Instance = new ExpressionStatementFolder();

        internal ExpressionStatementFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Case-statement combiner that ignores the selector, the cases and the else part.
    /// </summary>
    internal sealed class ExpressionCaseFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Case, Unit>, Folded<CaseElse, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly ExpressionCaseFolder Instance = new ExpressionCaseFolder();

        internal ExpressionCaseFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Case, Unit> cacc, Folded<CaseElse, Unit> ceacc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Joins two folded cases by returning unit.
    /// </summary>
    internal sealed class CaseSequenceFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Case, Unit>, Folded<Case, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly CaseSequenceFolder Instance = new CaseSequenceFolder();

        internal CaseSequenceFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Case, Unit> c1acc, Folded<Case, Unit> c2acc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// Same no-op per-node behaviour as ContextNoOpAction, as a separate type.
    /// </summary>
    internal sealed class ContextNoOpFunction : FSharpFunc<NodePath, Unit>
    {
        internal static readonly ContextNoOpFunction Instance = new ContextNoOpFunction();

        internal ContextNoOpFunction()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null;
        }
    }

    /// <summary>
    /// Another expression-plus-statement combiner that returns unit; its signature matches
    /// ExpressionStatementFolder.
    /// </summary>
    internal sealed class ExpressionStatementListFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal static readonly ExpressionStatementListFolder Instance = new ExpressionStatementListFolder();

        internal ExpressionStatementListFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null;
        }
    }

    /// <summary>
    /// No-op per-node callback returning unit, like ContextNoOpAction and ContextNoOpFunction.
    /// </summary>
    internal sealed class ContextNoOpProcessor : FSharpFunc<NodePath, Unit>
    {
        internal static readonly ContextNoOpProcessor Instance = new ContextNoOpProcessor();

        internal ContextNoOpProcessor()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null;
        }
    }
}
