/*
 * Supplies F# function objects that a name-resolution fold uses to combine or forward the
 * IEnumerable<NameResolutionResult> gathered in Folded values for object declarations: tables with
 * fields and keys, queries, XML port schemas with optional page sections, procedure and event
 * declarations, and enums. Combiners take a NodePath plus one Folded per child and join the
 * children's Result sequences in a fixed order with SeqModule.Append, which builds a lazy
 * concatenation. Resolvers take an object's context, id, name and references. They either return
 * the folded Result at once or build a one-argument reader closure that captures those arguments
 * and returns the Result once it is applied to a position array. Each stateless class exposes a
 * shared Instance, so callers reuse one object instead of allocating a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    internal sealed partial class SystemFieldClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Ignores the position array and yields the table accumulator's results first, then those
        /// of SystemFieldAccess; because Append is lazy, neither sequence is enumerated until the
        /// caller walks the combined one.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
        {
            return SeqModule.Append<NameResolutionResult>(tbacc.Result, SystemFieldAccess.Result);
        }
    }

    /// <summary>
    /// A five-argument stage of a curried resolver: given the context, id, name, an object
    /// reference and the folded table body, it returns a function that still waits for the
    /// positions, so the caller can supply them last.
    /// </summary>
    [Serializable]
    internal sealed class FieldsKeysObjectResolver : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        [DebuggerNonUserCode]
        internal FieldsKeysObjectResolver()
        {
        }

        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, int id, string name, ObjectReference bid, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> tbacc)
        {
            // The reader captures every argument and this factory; nothing is evaluated here, so
            // the folded body's Result is only read when the reader is later applied to positions.
            return new TableAccessReader(this, ctx, id, name, bid, tbacc);
        }

        /// <summary>
        /// The class carries no state, so this single object can serve every call.
        /// </summary>
        internal static readonly FieldsKeysObjectResolver Instance = new FieldsKeysObjectResolver();
    }

    [Serializable]
    internal sealed class TableAccessReader : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Back reference to the resolver that built this reader, hidden from the debugger's
        /// variable view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FieldsKeysObjectResolver Factory;
        public NodePath ctx;
        public int id;
        public string name;
        /// <summary>
        /// Holds the ObjectReference that was passed as bid.
        /// </summary>
        public ObjectReference Binding;
        /// <summary>
        /// Folded table body; its Result is the value that Invoke hands back.
        /// </summary>
        public Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> tbacc;


        [DebuggerNonUserCode]
        internal TableAccessReader(FieldsKeysObjectResolver factory, NodePath ctx, int id, string name, ObjectReference bid, Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> tbacc)
        {
            this.Factory = factory;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.Binding = bid;
            this.tbacc = tbacc;
        }

        /// <summary>
        /// Returns the captured accumulator's Result whatever p holds, so an empty position array
        /// gives the same sequence as a full one.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
        {
            return tbacc.Result;
        }
    }

    /// <summary>
    /// Joins the three folded parts of a query body: property results come first, then query
    /// element results, then the results of the trailing declarations tuple.
    /// </summary>
    [Serializable]
    internal sealed class PropertyQueryCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<QueryElements, IEnumerable<NameResolutionResult>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal PropertyQueryCombiner()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<QueryElements, IEnumerable<NameResolutionResult>> eacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> cacc)
        {
            // The inner Append runs first, so if pacc yields [a], eacc yields [b] and cacc yields
            // [c], the caller sees a, b, c; an empty part simply adds nothing.
            return SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(pacc.Result, eacc.Result), cacc.Result);
        }

        internal static readonly PropertyQueryCombiner Instance = new PropertyQueryCombiner();
    }

    /// <summary>
    /// Uncurried reader for a folded query binding: all five arguments arrive in one call, and only
    /// the accumulator decides the result.
    /// </summary>
    [Serializable]
    internal sealed class QueryBindingReader : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal QueryBindingReader()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, int id, string name, Folded<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> qbacc, ImmutableArray<Position> p)
        {
            // ctx, id, name and p are accepted to fit the expected signature but do not change
            // what is returned.
            return qbacc.Result;
        }

        internal static readonly QueryBindingReader Instance = new QueryBindingReader();
    }

    /// <summary>
    /// Joins an XML port body whose schema part and page-related part may each be absent, always
    /// keeping the order properties, schema, page part, then trailing declarations.
    /// </summary>
    [Serializable]
    internal sealed class OptionalSectionCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, FSharpOption<Folded<XmlPortSchema, IEnumerable<NameResolutionResult>>>, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal OptionalSectionCombiner()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, FSharpOption<Folded<XmlPortSchema, IEnumerable<NameResolutionResult>>> sacc, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> rpacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> cacc)
        {
            IEnumerable<NameResolutionResult> results = pacc.Result;
            // F# represents None as null, so this check skips a missing schema without
            // dereferencing it.
            if (sacc != null)
            {
                // Value is read only after the null check, so a present schema's results are
                // appended after the property results.
                results = SeqModule.Append<NameResolutionResult>(results, sacc.Value.Result);
            }
            // The same None-as-null rule applies to the optional tuple holding the layout,
            // actions, declarations and identifier.
            if (rpacc != null)
            {
                results = SeqModule.Append<NameResolutionResult>(results, rpacc.Value.Result);
            }
            // Example: pacc gives [a], sacc is None, rpacc gives [b] and cacc gives [c]; the
            // skipped schema contributes nothing and the result is a, b, c.
            return SeqModule.Append<NameResolutionResult>(results, cacc.Result);
        }

        internal static readonly OptionalSectionCombiner Instance = new OptionalSectionCombiner();
    }

    /// <summary>
    /// Uncurried reader for a folded XML port binding whose schema and page tuple are optional.
    /// </summary>
    [Serializable]
    internal sealed class XmlBindingReader : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal XmlBindingReader()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, int id, string name, Folded<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<NameResolutionResult>> xbacc, ImmutableArray<Position> p)
        {
            // Returns the folded Result as is; absent optional parts have already been handled
            // inside the fold, not here.
            return xbacc.Result;
        }

        internal static readonly XmlBindingReader Instance = new XmlBindingReader();
    }

    /// <summary>
    /// Combines the property, procedure and event accumulators of one declaration body into a
    /// single lazy sequence.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureEventResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>>, Folded<EventDeclaration, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal ProcedureEventResolver()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>> pdacc, Folded<EventDeclaration, IEnumerable<NameResolutionResult>> edacc)
        {
            var properties = pacc.Result;
            var procedures = pdacc.Result;
            // Properties come before procedures, and events are appended last, so results follow
            // declaration kind rather than source position.
            var combined = SeqModule.Append<NameResolutionResult>(properties, procedures);
            var events = edacc.Result;
            return SeqModule.Append<NameResolutionResult>(combined, events);
        }

        internal static readonly ProcedureEventResolver Instance = new ProcedureEventResolver();
    }

    /// <summary>
    /// Reader that takes no numeric id, only a context, a name, the folded property, procedure and
    /// event triple, and positions.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureEventNameResolver : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Tuple<Property, ProcedureDeclaration, EventDeclaration>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal ProcedureEventNameResolver()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string name, Folded<Tuple<Property, ProcedureDeclaration, EventDeclaration>, IEnumerable<NameResolutionResult>> bacc, ImmutableArray<Position> p)
        {
            // Returns the folded triple's Result; name, ctx and p do not influence the output.
            return bacc.Result;
        }

        internal static readonly ProcedureEventNameResolver Instance = new ProcedureEventNameResolver();
    }

    /// <summary>
    /// Joins an enum body's folded properties and values, with property results listed before enum
    /// value results.
    /// </summary>
    [Serializable]
    internal sealed class EnumPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<NameResolutionResult>>, Folded<EnumValue, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerNonUserCode]
        internal EnumPropertyResolver()
        {
        }


        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Property, IEnumerable<NameResolutionResult>> pacc, Folded<EnumValue, IEnumerable<NameResolutionResult>> vacc)
        {
            var properties = pacc.Result;
            var values = vacc.Result;
            // Example: properties yield [p1] and values yield [v1, v2]; the caller sees p1, v1,
            // v2, and an enum with no values yields only p1.
            return SeqModule.Append<NameResolutionResult>(properties, values);
        }

        internal static readonly EnumPropertyResolver Instance = new EnumPropertyResolver();
    }

    /// <summary>
    /// Curried enum resolver that takes a list of ObjectReference named interfaces and defers the
    /// positions argument to the reader it returns.
    /// </summary>
    [Serializable]
    internal sealed class EnumObjectResolver : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<ObjectReference>, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        [DebuggerNonUserCode]
        internal EnumObjectResolver()
        {
        }


        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc)
        {
            // Nothing is read from bacc yet; the reader evaluates it only once positions are
            // supplied.
            return new EnumBindingReader(this, ctx, id, name, interfaces, bacc);
        }

        internal static readonly EnumObjectResolver Instance = new EnumObjectResolver();
    }

    [Serializable]
    internal sealed class EnumBindingReader : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public EnumObjectResolver Factory;
        public NodePath ctx;
        public int id;
        public string name;
        /// <summary>
        /// The whole reference list is captured as given, including an empty list.
        /// </summary>
        public FSharpList<ObjectReference> interfaces;
        public Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc;


        [DebuggerNonUserCode]
        internal EnumBindingReader(EnumObjectResolver factory, NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc)
        {
            this.Factory = factory;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.interfaces = interfaces;
            this.bacc = bacc;
        }

        public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
        {
            // Like the table reader, this ignores p and returns the folded enum body's Result.
            return bacc.Result;
        }
    }

    /// <summary>
    /// A variant of the enum resolver that takes one ObjectReference instead of a list and wraps
    /// its arguments in an ObjectAccessClosure.
    /// </summary>
    [Serializable]
    internal sealed class EnumValueObjectNameResolver : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
    {
        [DebuggerNonUserCode]
        internal EnumValueObjectNameResolver()
        {
        }


        [DebuggerNonUserCode]
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc)
        {
            // Passes this resolver as the factory so the closure can point back to the object that
            // created it.
            return new ObjectAccessClosure(this, ctx, id, name, oref, bacc);
        }

        internal static readonly EnumValueObjectNameResolver Instance = new EnumValueObjectNameResolver();
    }

    [Serializable]
    internal sealed partial class ObjectAccessClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Back reference to the creating resolver, hidden from the debugger's variable view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public EnumValueObjectNameResolver Factory;
        public NodePath ctx;
        public int id;
        public string name;
        /// <summary>
        /// The single object reference given to the resolver's Invoke.
        /// </summary>
        public ObjectReference oref;
        /// <summary>
        /// Folded enum body captured at construction, paired with properties and enum values.
        /// </summary>
        public Folded<Tuple<Property, EnumValue>, IEnumerable<NameResolutionResult>> bacc;
    }
}
