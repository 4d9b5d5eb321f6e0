/*
 * Gathers the function objects and sequences that the symbol index hands out. Each one captures
 * the index and its inputs at construction and does its work only when it is invoked or
 * enumerated, so it reads the index as it stands at that moment. The two lazy searches share
 * SearchBlock to choose which object nodes to visit, then read each node through the index's
 * Object lookup. The formattable reference is built from three lazies for module, name and id. The
 * name and id lookups use a lazily resolved node and fall back to the reference itself when
 * nothing resolves. The dump closure writes synchronously and returns an async that is already
 * finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// The closures WorkspaceSymbolIndex hands to the symbolizer, its lazy searches, its formattable
/// references and its dump.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class SymbolIndexSetup
{
    /// <summary>
    /// The object that declares a .NET type, found from the type's own object reference without a
    /// referrer context; fails when that reference does not resolve to exactly one object.
    /// </summary>
    [Serializable]
    internal sealed class ContextFreeSymbolMapper : FSharpFunc<DotNetTypeSymbolNode<SymbolContext>, int>
    {
        public WorkspaceSymbolIndex @this;

        [DebuggerNonUserCode]
        internal ContextFreeSymbolMapper(WorkspaceSymbolIndex @this)
        {
            this.@this = @this;
        }

        /// <summary>
        /// Requires the node to carry a context, because context.Value is read directly. The
        /// reference that gets resolved is the context's object reference, not anything taken from
        /// the type node itself.
        /// </summary>
        public override int Invoke(DotNetTypeSymbolNode<SymbolContext> dotNetType) =>
            this.@this.ContextFreeObjectSymbol(dotNetType.context.Value.QualifiedObjectRef);
    }

    /// <summary>Two .NET type nodes are the same when they declare the same type.</summary>
    [Serializable]
    internal sealed class SameTypeComparer :
        OptimizedClosures.FSharpFunc<DotNetTypeSymbolNode<SymbolContext>, DotNetTypeSymbolNode<SymbolContext>, bool>
    {
        [DebuggerNonUserCode]
        internal SameTypeComparer()
        {
        }

        /// <summary>
        /// Equality here is whatever DeclaresSameTypeAs decides. The comparer holds no state, which
        /// is why the single shared instance below can serve every caller.
        /// </summary>
        public override bool Invoke(DotNetTypeSymbolNode<SymbolContext> first, DotNetTypeSymbolNode<SymbolContext> second) =>
            first.DeclaresSameTypeAs(second);

        internal static readonly SameTypeComparer SameTypeComparerInstance = new SameTypeComparer();
    }

    /// <summary>
    /// The nodes a lazy search walks: the search block seen from the given module, or, with no
    /// module, the base object followed by all of its extensions in topological order.
    /// </summary>
    internal static IEnumerable<int> SearchBlock(WorkspaceSymbolIndex index, int baseObjectSymbol, FSharpOption<Guid> searchFromModuleId) =>
        searchFromModuleId is { Value: var moduleId }
            ? index.SearchNodeBlock(moduleId, baseObjectSymbol)
            : new[] { baseObjectSymbol }.Concat(
                index.FindObjectExtensions(baseObjectSymbol).OrderBy(index.TopologicalSortOrder));

    /// <summary>
    /// Every result of every node in the block, in block order. The state slots the constructor
    /// takes start empty; each enumeration walks the block afresh.
    /// </summary>
    [Serializable]
    internal sealed class ObjectSearchSequence<TResult> : IEnumerable<TResult>
    {
        public WorkspaceSymbolIndex @this;
        public int baseObjectSymbol;
        /// <summary>
        /// Maps one object node to its results; the results of each node keep the order find gives
        /// them.
        /// </summary>
        public FSharpFunc<ObjectSymbolIndexNode, IEnumerable<TResult>> find;
        public FSharpOption<Guid> searchFromModuleId;

        /// <summary>
        /// Captures the index, the base symbol, the finder and the optional module. Enumeration
        /// reads these fields again each time it starts.
        /// </summary>
        [DebuggerNonUserCode]
        internal ObjectSearchSequence(
            WorkspaceSymbolIndex @this,
            int baseObjectSymbol,
            FSharpFunc<ObjectSymbolIndexNode, IEnumerable<TResult>> find,
            FSharpOption<Guid> searchFromModuleId,
            IEnumerator<int> nodes,
            IEnumerator<TResult> results,
            int pc,
            TResult current)
        {
            this.@this = @this;
            this.baseObjectSymbol = baseObjectSymbol;
            this.find = find;
            this.searchFromModuleId = searchFromModuleId;
        }

        /// <summary>
        /// Calls SearchBlock afresh on every enumeration, so a sequence held across index changes
        /// sees the current block. find runs once per node, lazily, only when the walk reaches that
        /// node, so stopping early never touches the later nodes.
        /// </summary>
        public IEnumerator<TResult> GetEnumerator()
        {
            foreach (int symbol in SearchBlock(this.@this, this.baseObjectSymbol, this.searchFromModuleId))
                foreach (TResult result in this.find.Invoke(this.@this.Object(symbol)))
                    yield return result;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The fields of every node in the block, in block order.</summary>
    [Serializable]
    internal sealed class FieldSymbolSearchSequence : IEnumerable<FieldSymbolNode<SymbolContext>>
    {
        public WorkspaceSymbolIndex @this;
        public int baseObjectSymbol;
        public FSharpOption<Guid> searchFromModuleId;

        [DebuggerNonUserCode]
        internal FieldSymbolSearchSequence(
            WorkspaceSymbolIndex @this,
            int baseObjectSymbol,
            FSharpOption<Guid> searchFromModuleId,
            IEnumerator<int> nodes,
            IEnumerator<FieldSymbolNode<SymbolContext>> fields,
            int pc,
            FieldSymbolNode<SymbolContext> current)
        {
            this.@this = @this;
            this.baseObjectSymbol = baseObjectSymbol;
            this.searchFromModuleId = searchFromModuleId;
        }

        /// <summary>
        /// Walks the same block as ObjectSearchSequence, reading each node's Fields instead of
        /// calling a find function. With no module, the fields of the base object come before those
        /// of its extensions.
        /// </summary>
        public IEnumerator<FieldSymbolNode<SymbolContext>> GetEnumerator()
        {
            foreach (int symbol in SearchBlock(this.@this, this.baseObjectSymbol, this.searchFromModuleId))
                foreach (FieldSymbolNode<SymbolContext> field in this.@this.Object(symbol).Fields)
                    yield return field;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An interface followed by every interface it extends, transitively.</summary>
    [Serializable]
    internal sealed class TransitiveExtensionSequence : FSharpFunc<int, IEnumerable<int>>
    {
        public WorkspaceSymbolIndex @this;

        [DebuggerNonUserCode]
        internal TransitiveExtensionSequence(WorkspaceSymbolIndex @this)
        {
            this.@this = @this;
        }

        /// <summary>
        /// The interface itself is always yielded first, even when it extends nothing. For example,
        /// invoking with 3 yields 3 and then whatever SymbolsExtendedTransitivelyBy returns for 3.
        /// </summary>
        public override IEnumerable<int> Invoke(int @interface) =>
            new[] { @interface }.Concat(this.@this.SymbolsExtendedTransitivelyBy(@interface));
    }

    /// <summary>
    /// The module of a qualifiable reference: the module it names, else the module of the one
    /// object it resolves to.
    /// </summary>
    [Serializable]
    internal sealed class FormattableModuleLookup : FSharpFunc<Unit, FSharpValueOption<IFormattableModuleReference>>
    {
        public WorkspaceSymbolIndex @this;
        public QualifiableObjectReference qualifiableObjectRef;

        [DebuggerNonUserCode]
        internal FormattableModuleLookup(WorkspaceSymbolIndex @this, QualifiableObjectReference qualifiableObjectRef)
        {
            this.@this = @this;
            this.qualifiableObjectRef = qualifiableObjectRef;
        }

        /// <summary>
        /// An explicit module on the reference wins and skips resolution entirely. Otherwise
        /// TryContextFreeObjectSymbol must find an object, and that object's module is used. In
        /// every path the result is ValueNone when no module id is found or when Formattable has
        /// nothing for it.
        /// </summary>
        public override FSharpValueOption<IFormattableModuleReference> Invoke(Unit unitVar)
        {
            Guid moduleId;
            if (this.qualifiableObjectRef.Module.IsSome)
                moduleId = this.qualifiableObjectRef.Module.Item;
            else if (this.@this.TryContextFreeObjectSymbol(this.qualifiableObjectRef) is { IsValueSome: true, Item: var symbol })
                moduleId = this.@this.ModuleId(symbol);
            else
                return FSharpValueOption<IFormattableModuleReference>.ValueNone;

            FSharpOption<IFormattableModuleReference> module = this.@this.Formattable(moduleId);
            // Formattable returns an F# option, whose None is represented as null, so this null
            // test is the None case. The result is then converted to a value option for the
            // caller.
            return module is null
                ? FSharpValueOption<IFormattableModuleReference>.ValueNone
                : FSharpValueOption<IFormattableModuleReference>.NewValueSome(module.Value);
        }
    }

    /// <summary>The one node a qualifiable reference resolves to, or None.</summary>
    [Serializable]
    internal sealed class OptionalNodeLookup : FSharpFunc<Unit, FSharpOption<ObjectSymbolIndexNode>>
    {
        public WorkspaceSymbolIndex @this;
        public QualifiableObjectReference qualifiableObjectRef;

        [DebuggerNonUserCode]
        internal OptionalNodeLookup(WorkspaceSymbolIndex @this, QualifiableObjectReference qualifiableObjectRef)
        {
            this.@this = @this;
            this.qualifiableObjectRef = qualifiableObjectRef;
        }

        /// <summary>
        /// Yields null, F#'s None, whenever TryContextFreeObjectSymbol finds no symbol. Otherwise
        /// the symbol is turned into its node through Object.
        /// </summary>
        public override FSharpOption<ObjectSymbolIndexNode> Invoke(Unit unitVar) =>
            this.@this.TryContextFreeObjectSymbol(this.qualifiableObjectRef) is { IsValueSome: true, Item: var symbol }
                ? FSharpOption<ObjectSymbolIndexNode>.Some(this.@this.Object(symbol))
                : null;
    }

    /// <summary>
    /// The display name of the resolved node, else the name the reference itself carries.
    /// </summary>
    [Serializable]
    internal sealed class ObjectNameLookup : FSharpFunc<Unit, FSharpValueOption<string>>
    {
        public QualifiableObjectReference qualifiableObjectRef;
        public FSharpOption<bool> precise;
        public Lazy<FSharpOption<ObjectSymbolIndexNode>> single;

        [DebuggerNonUserCode]
        internal ObjectNameLookup(QualifiableObjectReference qualifiableObjectRef, FSharpOption<bool> precise, Lazy<FSharpOption<ObjectSymbolIndexNode>> single)
        {
            this.qualifiableObjectRef = qualifiableObjectRef;
            this.precise = precise;
            this.single = single;
        }

        /// <summary>
        /// Forcing single runs the resolution at most once for that Lazy. A resolved node's
        /// qualified name takes precedence over the one parsed from the reference, and precise is
        /// passed unchanged to TryGetDisplayName in both paths. The result is ValueNone when
        /// nothing resolves and the reference has no qualified name, or when TryGetDisplayName
        /// itself gives none.
        /// </summary>
        public override FSharpValueOption<string> Invoke(Unit unitVar)
        {
            if (this.single.Value is { Value: var node })
                return App.NameResolution.SymbolResolutionHelpers.TryGetDisplayName(this.precise, node.QualifiedName);

            FSharpValueOption<QualifiedName> qname = Typex_Reference.TryGetQualifiedName(this.qualifiableObjectRef.Object.Reference);
            return qname.IsSome
                ? App.NameResolution.SymbolResolutionHelpers.TryGetDisplayName(this.precise, qname.Item)
                : FSharpValueOption<string>.ValueNone;
        }
    }

    /// <summary>The id of the resolved node, else the id the reference itself carries.</summary>
    [Serializable]
    internal sealed class ObjectIdLookup : FSharpFunc<Unit, FSharpValueOption<int>>
    {
        public QualifiableObjectReference qualifiableObjectRef;
        public FSharpOption<bool> precise;
        public Lazy<FSharpOption<ObjectSymbolIndexNode>> single;

        [DebuggerNonUserCode]
        internal ObjectIdLookup(QualifiableObjectReference qualifiableObjectRef, FSharpOption<bool> precise, Lazy<FSharpOption<ObjectSymbolIndexNode>> single)
        {
            this.qualifiableObjectRef = qualifiableObjectRef;
            this.precise = precise;
            this.single = single;
        }

        /// <summary>
        /// A resolved node's options.id wins; the id is read from the reference itself only when
        /// single holds None.
        /// </summary>
        public override FSharpValueOption<int> Invoke(Unit unitVar) =>
            this.single.Value is { Value: var node }
                ? node.options.id
                : Typex_Reference.TryGetId(this.qualifiableObjectRef.Object.Reference);
    }

    /// <summary>
    /// Exposes a qualifiable reference for formatting. Module, name and id are deferred to the
    /// lazies it is given, so each is computed on first read and then cached, while the qualified
    /// name and the object type are read straight from the reference on every access.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class QualifiableObjectFormattable : IFormattableObjectReference
    {
        public QualifiableObjectReference qualifiableObjectRef;
        public Lazy<FSharpValueOption<IFormattableModuleReference>> moduleReference;
        public Lazy<FSharpValueOption<string>> name;
        public Lazy<FSharpValueOption<int>> id;

        [DebuggerNonUserCode]
        internal QualifiableObjectFormattable(
            QualifiableObjectReference qualifiableObjectRef,
            Lazy<FSharpValueOption<IFormattableModuleReference>> moduleReference,
            Lazy<FSharpValueOption<string>> name,
            Lazy<FSharpValueOption<int>> id)
        {
            this.qualifiableObjectRef = qualifiableObjectRef;
            this.moduleReference = moduleReference;
            this.name = name;
            this.id = id;
        }

        FSharpValueOption<IFormattableModuleReference> IFormattableObjectReference.Module => this.moduleReference.Value;

        FSharpValueOption<string> IFormattableObjectReference.Name => this.name.Value;

        /// <summary>
        /// Always the name the reference carries, even when Name reports the display name of a
        /// resolved node.
        /// </summary>
        FSharpValueOption<QualifiedName> IFormattableObjectReference.QualifiedName =>
            Typex_Reference.TryGetQualifiedName(this.qualifiableObjectRef.Object.Reference);

        FSharpValueOption<int> IFormattableObjectReference.Id => this.id.Value;

        ObjectType IFormattableObjectReference.Type => this.qualifiableObjectRef.Object.Type;
    }

    /// <summary>Turns a symbol into its node for the dump writer.</summary>
    [Serializable]
    internal sealed class SymbolNodeMapperAlt : FSharpFunc<int, ObjectSymbolIndexNode>
    {
        public WorkspaceSymbolIndex @this;

        [DebuggerNonUserCode]
        internal SymbolNodeMapperAlt(WorkspaceSymbolIndex @this)
        {
            this.@this = @this;
        }

        public override ObjectSymbolIndexNode Invoke(int symbol) => this.@this.Object(symbol);
    }

    /// <summary>
    /// Writes the dump named by info into its output directory.
    /// </summary>
    [Serializable]
    internal sealed class SymbolIndexDump : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public WorkspaceSymbolIndex @this;
        public WorkspaceSymbolIndexDumpInfo info;
        public IProgress<ProgressInfo> progress;

        [DebuggerNonUserCode]
        internal SymbolIndexDump(WorkspaceSymbolIndex @this, WorkspaceSymbolIndexDumpInfo info, IProgress<ProgressInfo> progress)
        {
            this.@this = @this;
            this.info = info;
            this.progress = progress;
        }

        /// <summary>
        /// All the work happens when Invoke is called, not when the returned async runs. The output
        /// directory is created (nothing happens if it already exists), the writer dumps and is
        /// disposed, and only then is the empty Zero computation returned. Any exception from these
        /// steps therefore comes out of Invoke itself.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Directory.CreateDirectory(this.info.OutputDirectory);
            using (DumpWriter writer = this.@this.CreateDumpWriter(this.info.OutputDirectory, this.info.Path))
            {
                writer.Dump(this.info);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
