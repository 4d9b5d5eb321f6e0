/*
 * Supplies small F# function objects that a syntax fold calls at particular node kinds while
 * searching a workspace for usages of a target object, symbol or trigger. Most of them capture the
 * search options, a shared results list and the source object reference when they are built. When
 * invoked, they resolve or filter the visited node and either append a Link to that list or pass
 * everything on to a shared handler. Identifier adapters come in pairs. The bare-identifier form
 * passes None as the expression, and the call form passes Some of the call's source expression so
 * that its arguments can be inspected. Stateless predicates and converters are kept as static
 * singletons.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;

namespace Vallavan.Semantics;

public static partial class FindUsages
{
    internal sealed partial class ReportExtensionExtendsFinder : FSharpFunc<ImmutableArray<Position>, Unit>
    {
        /// <summary>
        /// Captures the fold context (ctx, id, name, baseOref, bacc) together with the parent
        /// finder, which is stored in ena. Invoke reads options, targetSymbol, results and
        /// sourceObjectRef through ena, not through this instance's own copies.
        /// </summary>
        [DebuggerNonUserCode]
        internal ReportExtensionExtendsFinder(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, int targetSymbol, ReportExtensionFinder parent, NodePath ctx, int id, string name, ObjectReference baseOref, Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> bacc)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetSymbol = targetSymbol;
            this.ena = parent;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.baseOref = baseOref;
            this.bacc = bacc;
        }

        /// <summary>
        /// Runs once per extends clause and ignores the positions it is given. It resolves baseOref
        /// relative to the current object's symbol and records a single Extends link when that
        /// resolves to the target symbol. A reference that does not resolve adds nothing.
        /// </summary>
        public override Unit Invoke(ImmutableArray<Position> p)
        {
            Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = this.ena.options.eaq.TryObjectSymbol(this.ctx.ObjectSymbol, this.baseOref);
            // Tag 1 is ValueSome. ValueNone (tag 0) means the base object could not be resolved,
            // so nothing is recorded.
            if (fSharpValueOption.Tag == 1)
            {
                if (fSharpValueOption.Item == this.ena.targetSymbol)
                {
                    this.ena.results.Add(Link.NewExternalObjectLink(this.ena.sourceObjectRef, FSharpValueOption<ObjectUsageMetadata>.NewValueSome(ObjectUsageMetadata.Extends)));
                }
            }
            // F# Unit is represented by null, so each Invoke in this class and the ones below
            // returns null.
            return null;
        }
    }
    /// <summary>
    /// Handles a bare identifier usage by forwarding every captured value to eaa with None as the
    /// expression. brv is the call form and passes Some expression instead.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bru : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
    {
        public FindUsageOptions options;
        public FSharpList<string> systemFunctionNames;
        /// <summary>
        /// This adapter never writes to the list itself; it hands the list to eaa.
        /// </summary>
        public List<Link> results;
        public int targetObject;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal bru(FindUsageOptions options, FSharpList<string> systemFunctionNames, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.systemFunctionNames = systemFunctionNames;
            this.results = results;
            this.targetObject = targetObject;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier usage)
        {
            FindUsages.eaa(this.options, this.systemFunctionNames, this.results, this.targetObject, this.sourceObjectRef, nodePath, usage, null);
            return null;
        }
    }
    /// <summary>
    /// Call form of bru. Invoked with the folded call expression, it wraps that expression's Source
    /// in Some and passes it to eaa; the position array p is unused.
    /// </summary>
    [global::System.Serializable]
    internal sealed class brv : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        public FindUsageOptions options;
        public FSharpList<string> systemFunctionNames;
        public List<Link> results;
        public int targetObject;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal brv(FindUsageOptions options, FSharpList<string> systemFunctionNames, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.systemFunctionNames = systemFunctionNames;
            this.results = results;
            this.targetObject = targetObject;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier id, Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
        {
            // Only the source expression is used, because the Unit fold result carries no data.
            Expression source = eacc.Source;
            FindUsages.eaa(this.options, this.systemFunctionNames, this.results, this.targetObject, this.sourceObjectRef, nodePath, id, new FSharpOption<Expression>(source));
            return null;
        }
    }
    /// <summary>
    /// Bare-identifier adapter that forwards to dzx with None as the expression. Unlike bru, it
    /// captures no system function names, and it passes the results list as the last argument.
    /// </summary>
    [global::System.Serializable]
    internal sealed class brw : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
    {
        public FindUsageOptions options;
        public List<Link> results;
        public int targetObject;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal brw(FindUsageOptions options, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.results = results;
            this.targetObject = targetObject;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier usage)
        {
            FindUsages.dzx(this.options, this.targetObject, this.sourceObjectRef, nodePath, usage, null, this.results);
            return null;
        }
    }
    /// <summary>
    /// Call form of brw: passes Some of the call's source expression to dzx and ignores p.
    /// </summary>
    [global::System.Serializable]
    internal sealed class brx : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        public FindUsageOptions options;
        public List<Link> results;
        public int targetObject;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal brx(FindUsageOptions options, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.results = results;
            this.targetObject = targetObject;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier id, Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
        {
            Expression source = eacc.Source;
            FindUsages.dzx(this.options, this.targetObject, this.sourceObjectRef, nodePath, id, new FSharpOption<Expression>(source), this.results);
            return null;
        }
    }
    /// <summary>
    /// Handles property nodes whose value is an object reference. Only the RunObject property
    /// counts as a usage of the target object.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bry : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, ObjectReference, ImmutableArray<Position>, Unit>
    {
        public FindUsageOptions options;
        public List<Link> results;
        public int targetObject;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal bry(FindUsageOptions options, List<Link> results, int targetObject, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.results = results;
            this.targetObject = targetObject;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Property node, Identifier k, ObjectReference objectReference, ImmutableArray<Position> p)
        {
            // The comparison ignores case, so runobject or RUNOBJECT also match. Any other
            // property name returns without resolving the reference.
            if (string.Equals(k.Name, "RunObject", StringComparison.OrdinalIgnoreCase))
            {
                // The reference is resolved in the context of the object that contains the
                // property, and the resulting symbol id is then compared with targetObject.
                Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = this.options.eaq.TryObjectSymbol(nodePath.ObjectSymbol, objectReference);
                if (fSharpValueOption.Tag == 1)
                {
                    if (fSharpValueOption.Item == this.targetObject)
                    {
                        // The link points at the property name identifier k and carries no
                        // separate value identifier.
                        Link link = Link.NewPropertyLink(k, FSharpValueOption<Identifier>.ValueNone);
                        // Globalize receives the source object and the chain of declaration
                        // references along the node path. Its two trailing arguments are passed as
                        // null.
                        this.results.Add(link.Globalize(sourceObjectRef, FSharpOption<ImmutableArray<DeclarationReference>>.Some(nodePath.DeclarationReferences(this.options.eaq)), null, null));
                        return null;
                    }
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Wraps WorkspaceSymbolIndex.TryBasisObjectSymbol as an F# function value so it can be passed
    /// wherever an int-to-voption function is expected. The index is its only captured state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class brz : FSharpFunc<int, FSharpValueOption<int>>
    {
        [DebuggerNonUserCode]
        internal brz(WorkspaceSymbolIndex objectArg)
        {
            this.objectArg = objectArg;
        }

        /// <summary>
        /// The symbol is passed straight through, and a ValueNone from the index is returned
        /// unchanged.
        /// </summary>
        public override FSharpValueOption<int> Invoke(int extOrBaseSymbol)
        {
            return this.objectArg.TryBasisObjectSymbol(extOrBaseSymbol);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceSymbolIndex objectArg;
    }
    /// <summary>
    /// Bare-identifier adapter for trigger usages. A bare identifier has no arguments, so, like the
    /// case in bsb where no trigger argument is found, it goes to eae only when includeNos is set
    /// and is otherwise ignored.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bsa : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
    {
        public FindUsageOptions options;
        public TableTrigger trigger;
        public bool includeNos;
        public List<Link> results;
        /// <summary>
        /// Passed through to eae unchanged; this adapter does not check for ValueNone.
        /// </summary>
        public FSharpValueOption<int> targetBasisObjectSymbolOpt;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal bsa(FindUsageOptions options, TableTrigger trigger, bool includeNos, List<Link> results, FSharpValueOption<int> targetBasisObjectSymbolOpt, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.trigger = trigger;
            this.includeNos = includeNos;
            this.results = results;
            this.targetBasisObjectSymbolOpt = targetBasisObjectSymbolOpt;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier usage)
        {
            if (this.includeNos)
            {
                FindUsages.eae(this.options, this.trigger, this.results, this.targetBasisObjectSymbolOpt, this.sourceObjectRef, nodePath, usage, null);
            }
            return null;
        }
    }
    /// <summary>
    /// Call form for trigger usages. It decides whether to pass the call to eae from the trigger
    /// argument that RunTriggerArg picks out of the call's arguments.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bsb : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        public FindUsageOptions options;
        public TableTrigger trigger;
        public bool includeMaybes;
        public bool includeNos;
        public List<Link> results;
        public FSharpValueOption<int> targetBasisObjectSymbolOpt;
        public QualifiedObjectReference sourceObjectRef;

        [DebuggerNonUserCode]
        internal bsb(FindUsageOptions options, TableTrigger trigger, bool includeMaybes, bool includeNos, List<Link> results, FSharpValueOption<int> targetBasisObjectSymbolOpt, QualifiedObjectReference sourceObjectRef)
        {
            this.options = options;
            this.trigger = trigger;
            this.includeMaybes = includeMaybes;
            this.includeNos = includeNos;
            this.results = results;
            this.targetBasisObjectSymbolOpt = targetBasisObjectSymbolOpt;
            this.sourceObjectRef = sourceObjectRef;
        }

        public override Unit Invoke(NodePath nodePath, Identifier id, Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
        {
            // RunTriggerArg receives the called name and the arguments enumerated from the source
            // expression. A null result is F# None, meaning no trigger argument was found.
            Microsoft.FSharp.Core.FSharpOption<Expression> fSharpOption = this.trigger.RunTriggerArg(id.Name, Vallavan.Syntax.Extensions.EnumerateArguments(eacc.Source));
            if (fSharpOption != null)
            {
                Expression expression = fSharpOption.Value;
                int tag = expression.Tag;
                // Tag 4 is always reported, tag 3 only when includeNos is set, and any other tag
                // only when includeMaybes is set. For example, with includeNos false and
                // includeMaybes true, a tag 3 argument is skipped, while a tag 5 argument is
                // reported.
                if (tag == 4 || (tag == 3 ? this.includeNos : this.includeMaybes))
                {
                    Expression source = eacc.Source;
                    FindUsages.eae(this.options, this.trigger, this.results, this.targetBasisObjectSymbolOpt, this.sourceObjectRef, nodePath, id, new FSharpOption<Expression>(source));
                }
            }
            else if (this.includeNos)
            {
                // When no trigger argument was found, the call is handled like the bare identifier
                // in bsa and reported only when includeNos is set.
                Expression source3 = eacc.Source;
                FindUsages.eae(this.options, this.trigger, this.results, this.targetBasisObjectSymbolOpt, this.sourceObjectRef, nodePath, id, new FSharpOption<Expression>(source3));
            }
            return null;
        }
    }
    [global::System.Serializable]
    internal sealed partial class bsc : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>>, ImmutableArray<Position>, Unit>
    {
        /// <summary>
        /// State captured for a procedure-level handler. targetTriggerName, targetTriggerFieldOpt
        /// and targetBaseTableSymbolOpt identify the trigger being matched.
        /// </summary>
        public FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public string targetTriggerName;
        public FSharpOption<Identifier> targetTriggerFieldOpt;
        public FSharpValueOption<int> targetBaseTableSymbolOpt;

        /// <summary>
        /// Takes the same values as bse, except that the last one is a base table symbol rather
        /// than a base page symbol.
        /// </summary>
        [DebuggerNonUserCode]
        internal bsc(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, string targetTriggerName, FSharpOption<Identifier> targetTriggerFieldOpt, FSharpValueOption<int> targetBaseTableSymbolOpt)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetTriggerName = targetTriggerName;
            this.targetTriggerFieldOpt = targetTriggerFieldOpt;
            this.targetBaseTableSymbolOpt = targetBaseTableSymbolOpt;
        }
    }
    /// <summary>
    /// Predicate over procedure annotations that returns true when the annotation's identifier is
    /// EventSubscriber, compared without regard to case. It holds no state, so the single instance
    /// in enb is shared.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bsd : FSharpFunc<Annotation, bool>
    {
        [DebuggerNonUserCode]
        internal bsd()
        {
        }

        public override bool Invoke(Annotation _arg1)
        {
            Identifier identifier = _arg1.Identifier;
            return string.Equals(identifier.Name, "EventSubscriber", StringComparison.OrdinalIgnoreCase);
        }

        internal static readonly FindUsages.bsd enb = new FindUsages.bsd();
    }
    [global::System.Serializable]
    internal sealed partial class bse : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>>, ImmutableArray<Position>, Unit>
    {
        /// <summary>
        /// Page counterpart of bsc: it captures the same values, except that
        /// targetBasePageSymbolOpt replaces the base table symbol.
        /// </summary>
        public FindUsageOptions options;
        public List<Link> results;
        public QualifiedObjectReference sourceObjectRef;
        public string targetTriggerName;
        public FSharpOption<Identifier> targetTriggerFieldOpt;
        public FSharpValueOption<int> targetBasePageSymbolOpt;

        [DebuggerNonUserCode]
        internal bse(FindUsageOptions options, List<Link> results, QualifiedObjectReference sourceObjectRef, string targetTriggerName, FSharpOption<Identifier> targetTriggerFieldOpt, FSharpValueOption<int> targetBasePageSymbolOpt)
        {
            this.options = options;
            this.results = results;
            this.sourceObjectRef = sourceObjectRef;
            this.targetTriggerName = targetTriggerName;
            this.targetTriggerFieldOpt = targetTriggerFieldOpt;
            this.targetBasePageSymbolOpt = targetBasePageSymbolOpt;
        }
    }
    /// <summary>
    /// Applies the same case-insensitive EventSubscriber test as bsd, kept as a separate singleton
    /// in enc.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bsf : FSharpFunc<Annotation, bool>
    {
        [DebuggerNonUserCode]
        internal bsf()
        {
        }

        public override bool Invoke(Annotation _arg2)
        {
            Identifier identifier = _arg2.Identifier;
            return string.Equals(identifier.Name, "EventSubscriber", StringComparison.OrdinalIgnoreCase);
        }

        internal static readonly FindUsages.bsf enc = new FindUsages.bsf();
    }
    /// <summary>
    /// Maps a declaration reference to a built-in function name, first looking through one
    /// ExternalReference wrapper.
    /// </summary>
    [global::System.Serializable]
    internal sealed class bsg : FSharpFunc<DeclarationReference, string>
    {
        [DebuggerNonUserCode]
        internal bsg()
        {
        }

        public override string Invoke(DeclarationReference x)
        {
            DeclarationReference declarationReference;
            // Tag 51 is ExternalReference, and its item2 is the wrapped reference. Only one level
            // of wrapping is removed.
            if (x.Tag == 51)
            {
                declarationReference = ((DeclarationReference.ExternalReference)x).item2;
            }
            else
            {
                declarationReference = x;
            }
            // Tag 15 is BuiltInFunctionDeclarationReference, whose item1 identifier supplies the
            // returned name.
            if (declarationReference.Tag == 15)
            {
                return ((DeclarationReference.BuiltInFunctionDeclarationReference)declarationReference).item1.Name;
            }
            // Any other reference throws, and the message formats the original x. For example, an
            // ExternalReference around a built-in returns that built-in's name, while an
            // ExternalReference around any other reference fails with the wrapper shown in the
            // message.
            return PrintfModule.PrintFormatToStringThenFail<string, string>(new PrintfFormat<string, Unit, string, string, DeclarationReference>("Unexpected discriminator: %A%P()", new object[]
            {
                x
            }, new Type[]
            {
                typeof(DeclarationReference)
            }));
        }

        /// <summary>
        /// Stateless, so callers share this one instance.
        /// </summary>
        internal static readonly FindUsages.bsg end = new FindUsages.bsg();
    }
}
