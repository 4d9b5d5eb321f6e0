/*
 * Turns folded syntax pieces of an object (keys, fields, field groups, enum values and page
 * controls) into index nodes. Each handler is an F# function object. Its Invoke takes the context
 * value, folded child accumulators and positions. It reads property, trigger, type-definition or
 * page-control nodes from an accumulator's Result, and keeps the raw syntax from its Source. It
 * then returns a one-element sequence holding the new node in the matching ObjectIndexSearchResult
 * case, with the context wrapped in Some. Handlers with no state share a static Instance per type
 * argument. FieldGroupSearch and FieldGroupsSearch are curried: they capture their inputs in a
 * closure object that builds the node once positions arrive.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public static partial class ObjectSnapshotIndexer
{
    internal sealed partial class KeyIndexClosure<c> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// Builds one key node from the captured context, identifier, field list and property
        /// results. The Key syntax value is rebuilt here with the supplied positions, so it
        /// keeps its source location.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> p)
        {
            Key key = Key.NewKey(ValueTuple.Create(IsStatic, id, fieldsacc.Source, pacc.Source, p));
            // Wrapping the rebuilt key in Some lets the KeyIndexNode carry the syntax it was made
            // from alongside the derived index data.
            FSharpOption<Key> value = FSharpOption<Key>.Some(key);
            // Property nodes come from the folded Result of the property accumulator, while
            // pacc.Source (the raw property syntax) went into the Key above; the two halves of a
            // Folded serve different purposes.
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            // Exactly one result is produced for one key, holding the context, identifier, field
            // list syntax, property nodes, the key syntax and the static flag.
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewKeyIndex(new KeyIndexNode<c>(FSharpOption<c>.Some(ctx), id, fieldsacc.Source, tprops, value, IsStatic)));
        }
    }

    /// <summary>
    /// Takes a (number, identifier, type definition) triple plus folded type-definition and
    /// property accumulators and positions, and yields a FieldIndex result carrying properties,
    /// triggers and the type node.
    /// </summary>
    [Serializable]
    internal sealed class SystemFieldHandler<c> : OptimizedClosures.FSharpFunc<c, Tuple<int, Identifier, TypeDefinition>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Tuple<int, Identifier, TypeDefinition> fh, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<c>>> tdacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, ImmutableArray<Position> p)
        {
            // The Field syntax is rebuilt from the whole triple, the property syntax and the
            // positions, so the node keeps a full copy of the source field with its location.
            Field tdef = Field.NewField(ValueTuple.Create(fh, pacc.Source, p));
            Identifier id = fh.Item2;
            // The triple's first item is an int stored as the node's last argument; for fh = (3,
            // id, td) the FieldIndexNode gets 3 and the identifier id.
            int num = fh.Item1;
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            // Triggers are read from the same property Result as the properties, so both lists
            // reflect one fold over the field's property block.
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            // The field's type node comes from the folded type-definition Result, not from
            // fh.Item3, so nested index data gathered during the fold is kept.
            TypeDefinitionIndexNode<c> fdef = findTypeDefinition(tdacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewFieldIndex(new FieldIndexNode<c>(FSharpOption<c>.Some(ctx), id, fdef, tprops, triggers, FSharpOption<Field>.Some(tdef), num)));
        }

        [DebuggerNonUserCode]
        internal SystemFieldHandler()
        {
        }

        /// <summary>
        /// The handler has no fields, so one shared instance per type argument serves every call.
        /// </summary>
        internal static readonly SystemFieldHandler<c> Instance = new SystemFieldHandler<c>();
    }

    /// <summary>
    /// Takes a SystemField and yields a SystemFieldIndex result; unlike the other handlers it
    /// receives no accumulators or positions.
    /// </summary>
    [Serializable]
    internal sealed class FieldHandler<c> : OptimizedClosures.FSharpFunc<c, SystemField, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, SystemField sf)
        {
            // With no folded type accumulator available, the type node is made directly from
            // sf.Type with an empty child list.
            TypeDefinitionIndexNode<c> fdef = new TypeDefinitionIndexNode<c>(FSharpOption<c>.Some(ctx), sf.Type, FSharpList<TypeDefinitionIndexNode<c>>.Empty);
            // The same context value is wrapped in Some twice: once for the type node and once for
            // the system-field node.
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewSystemFieldIndex(new SystemFieldIndexNode<c>(FSharpOption<c>.Some(ctx), fdef, sf)));
        }

        [DebuggerNonUserCode]
        internal FieldHandler()
        {
        }

        /// <summary>
        /// Stateless, so a single shared instance per type argument is enough.
        /// </summary>
        internal static readonly FieldHandler<c> Instance = new FieldHandler<c>();
    }

    /// <summary>
    /// Takes a folded identifier and folded properties with positions and yields a
    /// FieldModificationIndex result with properties and triggers.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupHandler<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> idacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, ImmutableArray<Position> p)
        {
            // The FieldModification case of Field is rebuilt from the identifier syntax, the
            // property syntax and the positions, and is stored on the node as Some.
            Field idef = Field.NewFieldModification(ValueTuple.Create(idacc.Source, pacc.Source, p));
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewFieldModificationIndex(new FieldModificationIndexNode<c>(FSharpOption<c>.Some(ctx), idacc.Source, tprops, triggers, FSharpOption<Field>.Some(idef))));
        }

        [DebuggerNonUserCode]
        internal FieldGroupHandler()
        {
        }

        /// <summary>
        /// Stateless, so a single shared instance per type argument is enough.
        /// </summary>
        internal static readonly FieldGroupHandler<c> Instance = new FieldGroupHandler<c>();
    }

    /// <summary>
    /// Curried builder for field groups: Invoke takes five arguments and returns a function still
    /// waiting for the positions.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupSearch<c> : OptimizedClosures.FSharpFunc<c, FSharpOption<int>, Identifier, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, FSharpOption<int> no, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            // Each call allocates a new closure holding the five arguments; no result is built
            // until that closure is invoked with positions.
            return new FieldGroupIndexClosure<c>(this, ctx, no, id, fieldsacc, pacc);
        }

        [DebuggerNonUserCode]
        internal FieldGroupSearch()
        {
        }

        /// <summary>
        /// Stateless itself; all per-call data lives in the closures it returns.
        /// </summary>
        internal static readonly FieldGroupSearch<c> Instance = new FieldGroupSearch<c>();
    }

    /// <summary>
    /// Closure returned by FieldGroupSearch; its public fields hold the arguments captured at that
    /// call and are set only by the constructor.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupIndexClosure<c> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FieldGroupSearch<c> parent;

        public c ctx;

        public FSharpOption<int> no;

        public Identifier id;

        /// <summary>
        /// Folded list of member identifiers; only its Source (the identifier list) is placed on
        /// the node.
        /// </summary>
        public Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc;

        /// <summary>
        /// Folded properties; only its Result is read, through findProperties.
        /// </summary>
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc;

        [DebuggerNonUserCode]
        internal FieldGroupIndexClosure(FieldGroupSearch<c> parent, c ctx, FSharpOption<int> no, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            this.parent = parent;
            this.ctx = ctx;
            this.no = no;
            this.id = id;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Builds one FieldGroupIndex result from the captured context, group identifier, member
        /// identifier list and property nodes.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> p)
        {
            c ctx = this.ctx;
            Identifier id = this.id;
            Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc = this.fieldsacc;
            Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc = this.pacc;
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewFieldGroupIndex(new FieldGroupIndexNode<c>(FSharpOption<c>.Some(ctx), id, fieldsacc.Source, tprops)));
        }
    }

    /// <summary>
    /// Curried builder for field group modifications, shaped like FieldGroupSearch but taking a
    /// folded identifier and a FieldGroupModification value.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupsSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, FieldGroupModification, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>
    {
        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> idacc, FieldGroupModification fgm, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            // A new closure captures all five inputs per call; the work is deferred until
            // positions are supplied.
            return new FieldGroupModificationIndexClosure<c>(this, ctx, idacc, fgm, fieldsacc, pacc);
        }

        [DebuggerNonUserCode]
        internal FieldGroupsSearch()
        {
        }

        internal static readonly FieldGroupsSearch<c> Instance = new FieldGroupsSearch<c>();
    }

    /// <summary>
    /// Closure returned by FieldGroupsSearch, holding the captured inputs as public fields assigned
    /// once in the constructor.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupModificationIndexClosure<c> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FieldGroupsSearch<c> parent;

        public c ctx;

        /// <summary>
        /// Folded identifier of the group being modified; its Source becomes the node's identifier.
        /// </summary>
        public Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> idacc;

        public FieldGroupModification fgm;

        public Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc;

        public Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc;

        [DebuggerNonUserCode]
        internal FieldGroupModificationIndexClosure(FieldGroupsSearch<c> parent, c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> idacc, FieldGroupModification fgm, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            this.parent = parent;
            this.ctx = ctx;
            this.idacc = idacc;
            this.fgm = fgm;
            this.fieldsacc = fieldsacc;
            this.pacc = pacc;
        }

        /// <summary>
        /// Builds one FieldGroupModificationIndex result from the captured context, identifier
        /// syntax, member identifier list and property nodes.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> p)
        {
            c ctx = this.ctx;
            Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> idacc = this.idacc;
            Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> fieldsacc = this.fieldsacc;
            Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc = this.pacc;
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewFieldGroupModificationIndex(new FieldGroupModificationIndexNode<c>(FSharpOption<c>.Some(ctx), idacc.Source, fieldsacc.Source, tprops)));
        }
    }

    /// <summary>
    /// Turns an enum value (number, identifier, folded properties) into an EnumValueIndex result;
    /// unlike field handlers it reads properties only, not triggers.
    /// </summary>
    [Serializable]
    internal sealed class EnumValueHandler<c> : OptimizedClosures.FSharpFunc<c, int, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, int num, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, ImmutableArray<Position> p)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            // The number is passed through unchanged, so enum value 2 named id gives
            // EnumValueIndexNode(Some ctx, 2, id, props).
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewEnumValueIndex(new EnumValueIndexNode<c>(FSharpOption<c>.Some(ctx), num, id, tprops)));
        }

        [DebuggerNonUserCode]
        internal EnumValueHandler()
        {
        }

        internal static readonly EnumValueHandler<c> Instance = new EnumValueHandler<c>();
    }

    /// <summary>
    /// Builds an Area page-control node whose children are the page-control nodes gathered by the
    /// fold over the area's contents.
    /// </summary>
    [Serializable]
    internal sealed class PageSearch<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier aid, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<c>>> pcacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, ImmutableArray<Position> _p)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            // Child controls come from the page-control accumulator's Result, so nested fields,
            // labels and parts appear under the area.
            FSharpList<PageControlIndexNode<c>> idDoes = findPageControls(pcacc.Result);
            // The area node is wrapped first in the PageControlIndexNode Area case and then in the
            // PageControlIndex result case.
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewPageControlIndex(PageControlIndexNode<c>.NewArea(new PageControlAreaIndexNode<c>(FSharpOption<c>.Some(ctx), aid, tprops, idDoes))));
        }

        [DebuggerNonUserCode]
        internal PageSearch()
        {
        }

        internal static readonly PageSearch<c> Instance = new PageSearch<c>();
    }

    /// <summary>
    /// Builds a Label page-control node from an identifier and folded properties, with properties
    /// and triggers taken from the same Result.
    /// </summary>
    [Serializable]
    internal sealed class PageControlHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier lid, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewPageControlIndex(PageControlIndexNode<c>.NewLabel(new LabelControlIndexNode<c>(FSharpOption<c>.Some(ctx), lid, tprops, triggers))));
        }

        [DebuggerNonUserCode]
        internal PageControlHandler()
        {
        }

        internal static readonly PageControlHandler<c> Instance = new PageControlHandler<c>();
    }

    /// <summary>
    /// Builds a Field page-control node; unlike the other page handlers it takes a single Position,
    /// which is stored on the node.
    /// </summary>
    [Serializable]
    internal sealed class PageControlAreaHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, Position, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier fid, Folded<Expression, IEnumerable<ObjectIndexSearchResult<c>>> eacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, Position p)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            // The control's source expression is kept as syntax from eacc.Source; the expression's
            // folded Result is not read here.
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewPageControlIndex(PageControlIndexNode<c>.NewField(new FieldControlIndexNode<c>(FSharpOption<c>.Some(ctx), fid, eacc.Source, tprops, triggers, p))));
        }

        [DebuggerNonUserCode]
        internal PageControlAreaHandler()
        {
        }

        internal static readonly PageControlAreaHandler<c> Instance = new PageControlAreaHandler<c>();
    }

    /// <summary>
    /// Builds a ChartPart page-control node from two identifiers (the part id and its type) plus
    /// properties and triggers.
    /// </summary>
    [Serializable]
    internal sealed class PageActionHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier pid, Identifier typ, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewPageControlIndex(PageControlIndexNode<c>.NewChartPart(new ChartPartControlIndexNode<c>(FSharpOption<c>.Some(ctx), pid, typ, tprops, triggers))));
        }

        [DebuggerNonUserCode]
        internal PageActionHandler()
        {
        }

        internal static readonly PageActionHandler<c> Instance = new PageActionHandler<c>();
    }

    /// <summary>
    /// Same inputs as PageActionHandler but yields the SystemPart page-control case instead of
    /// ChartPart.
    /// </summary>
    [Serializable]
    internal sealed class PageActionAreaHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier pid, Identifier typ, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            FSharpList<PropertyIndexNode<c>> tprops = findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> triggers = findTriggers(pacc.Result);
            return SeqModule.Singleton<ObjectIndexSearchResult<c>>(ObjectIndexSearchResult<c>.NewPageControlIndex(PageControlIndexNode<c>.NewSystemPart(new SystemPartControlIndexNode<c>(FSharpOption<c>.Some(ctx), pid, typ, tprops, triggers))));
        }

        [DebuggerNonUserCode]
        internal PageActionAreaHandler()
        {
        }

        internal static readonly PageActionAreaHandler<c> Instance = new PageActionAreaHandler<c>();
    }

    [Serializable]
    internal sealed partial class PageViewHandler<c> : OptimizedClosures.FSharpFunc<c, Identifier, ObjectReference, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// The internal constructor means instances of this handler can be created only inside this
        /// assembly.
        /// </summary>
        [DebuggerNonUserCode]
        internal PageViewHandler()
        {
        }
    }
}
