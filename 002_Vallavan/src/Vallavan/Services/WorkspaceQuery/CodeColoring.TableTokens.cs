/*
 * Builds syntax-coloring token sequences for table and object declarations by joining token
 * sequences already produced by folds over each syntax part. Each factory is a stateless singleton
 * closure that takes a first group of arguments and returns a builder capturing them. That builder
 * is then applied to the last argument (procedure bodies or positions) to yield the joined
 * sequence. The chain builder and the table builder join parts in a fixed order and skip optional
 * parts that are absent.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Tokens = System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>;
using ProcedureBody = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using PageExtensionPart = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using ObjectParts = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSetChanges>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using TableParts = System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class DataSetChangesChainBuilder
            : OptimizedClosures.FSharpFunc<FSharpOption<Folded<Labels, Tokens>>, Folded<ProcedureBody, Tokens>, Tokens>
        {
            /// <summary>
            /// Joins the tokens of pacc, then of dscacc, rpeacc, reacc and lsacc where each is
            /// present, then of cacc. An absent F# option is null at runtime, so the null checks
            /// are how missing optional parts are skipped.
            /// </summary>
            public override Tokens Invoke(FSharpOption<Folded<Labels, Tokens>> lsacc, Folded<ProcedureBody, Tokens> cacc)
            {
                // Each step wraps the previous sequence with Seq.append, which is lazy, so no part
                // is enumerated until the caller iterates the final result.
                Tokens tokens = pacc.Result;
                if (dscacc != null)
                {
                    tokens = SeqModule.Append(tokens, dscacc.Value.Result);
                }
                if (rpeacc != null)
                {
                    tokens = SeqModule.Append(tokens, rpeacc.Value.Result);
                }
                if (reacc != null)
                {
                    tokens = SeqModule.Append(tokens, reacc.Value.Result);
                }
                if (lsacc != null)
                {
                    tokens = SeqModule.Append(tokens, lsacc.Value.Result);
                }
                // Procedure-body tokens always come last. For example, with only lsacc present
                // among the options, the result is pacc tokens, then lsacc tokens, then cacc
                // tokens.
                return SeqModule.Append(tokens, cacc.Result);
            }
        }

        /// <summary>
        /// Curried closure in two stages: the five arguments up to the folded object parts are
        /// supplied first, and the returned function then takes the positions array.
        /// </summary>
        [Serializable]
        internal sealed class ObjectTokenFactory2
            : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<ObjectParts, Tokens>, FSharpFunc<ImmutableArray<Position>, Tokens>>
        {
            /// <summary>
            /// Single shared instance; the class keeps no state of its own, so one object can serve
            /// every call.
            /// </summary>
            internal static readonly ObjectTokenFactory2 Instance = new ObjectTokenFactory2();

            internal ObjectTokenFactory2()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, Tokens> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<ObjectParts, Tokens> rebacc)
            {
                // Captures all five arguments so they are still at hand when the positions are
                // supplied in the second stage.
                return new ObjectTokenBuilder(this, ctx, id, name, oref, rebacc);
            }
        }

        [Serializable]
        internal sealed class ObjectTokenBuilder : FSharpFunc<ImmutableArray<Position>, Tokens>
        {
            /// <summary>
            /// Points back to the factory that created this builder.
            /// </summary>
            public ObjectTokenFactory2 Factory;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            /// <summary>
            /// Folded tokens for the object's parts; this is the only captured value that the
            /// Invoke method below reads.
            /// </summary>
            public Folded<ObjectParts, Tokens> rebacc;

            internal ObjectTokenBuilder(ObjectTokenFactory2 factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<ObjectParts, Tokens> rebacc)
            {
                Factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.rebacc = rebacc;
            }

            /// <summary>
            /// Returns the tokens accumulated by the object-parts fold, so the result is the same
            /// for any positions array passed in.
            /// </summary>
            public override Tokens Invoke(ImmutableArray<Position> p)
            {
                return rebacc.Result;
            }
        }

        /// <summary>
        /// Curried closure for tables: property, fields, keys and optional field-group folds are
        /// given first, and the procedure-body fold is supplied when the returned builder is
        /// invoked.
        /// </summary>
        [Serializable]
        internal sealed class TableTokenFactory
            : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, Tokens>, Folded<Fields, Tokens>, Folded<Keys, Tokens>, FSharpOption<Folded<FieldGroups, Tokens>>, FSharpFunc<Folded<ProcedureBody, Tokens>, Tokens>>
        {
            /// <summary>
            /// Single shared instance; the factory holds no state, so reusing it across calls is
            /// enough.
            /// </summary>
            internal static readonly TableTokenFactory Instance = new TableTokenFactory();

            internal TableTokenFactory()
            {
            }

            public override FSharpFunc<Folded<ProcedureBody, Tokens>, Tokens> Invoke(NodePath ctx, Folded<Property, Tokens> pacc, Folded<Fields, Tokens> facc, Folded<Keys, Tokens> kacc, FSharpOption<Folded<FieldGroups, Tokens>> gacc)
            {
                // Captures the four part folds and ctx so the procedure-body fold can be appended
                // later.
                return new TableTokenBuilder(this, ctx, pacc, facc, kacc, gacc);
            }
        }

        [Serializable]
        internal sealed class TableTokenBuilder : FSharpFunc<Folded<ProcedureBody, Tokens>, Tokens>
        {
            public TableTokenFactory Factory;
            public NodePath ctx;
            public Folded<Property, Tokens> pacc;
            public Folded<Fields, Tokens> facc;
            public Folded<Keys, Tokens> kacc;
            /// <summary>
            /// Null when the table has no field groups, which is how F# represents None.
            /// </summary>
            public FSharpOption<Folded<FieldGroups, Tokens>> gacc;

            internal TableTokenBuilder(TableTokenFactory factory, NodePath ctx, Folded<Property, Tokens> pacc, Folded<Fields, Tokens> facc, Folded<Keys, Tokens> kacc, FSharpOption<Folded<FieldGroups, Tokens>> gacc)
            {
                Factory = factory;
                this.ctx = ctx;
                this.pacc = pacc;
                this.facc = facc;
                this.kacc = kacc;
                this.gacc = gacc;
            }

            /// <summary>
            /// Produces the table's tokens in order: property, fields, keys, field groups if
            /// present, then procedure bodies.
            /// </summary>
            public override Tokens Invoke(Folded<ProcedureBody, Tokens> cacc)
            {
                // Property, fields and keys are required parts, so they are joined without any
                // checks.
                Tokens tokens = SeqModule.Append(SeqModule.Append(pacc.Result, facc.Result), kacc.Result);
                // For example, with gacc absent the result is pacc, facc, kacc and then cacc
                // tokens, with no field-group tokens between keys and procedure bodies.
                if (gacc != null)
                {
                    tokens = SeqModule.Append(tokens, gacc.Value.Result);
                }
                return SeqModule.Append(tokens, cacc.Result);
            }
        }

        /// <summary>
        /// Curried closure for a whole table object: ctx, id, name and the folds for the table
        /// parts and system fields are given first, and positions follow.
        /// </summary>
        [Serializable]
        internal sealed class ColoringBuilder
            : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<TableParts, Tokens>, Folded<FSharpList<SystemField>, Tokens>, FSharpFunc<ImmutableArray<Position>, Tokens>>
        {
            /// <summary>
            /// Single shared instance, since the builder carries no state of its own.
            /// </summary>
            internal static readonly ColoringBuilder Instance = new ColoringBuilder();

            internal ColoringBuilder()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, Tokens> Invoke(NodePath ctx, int id, string name, Folded<TableParts, Tokens> tbacc, Folded<FSharpList<SystemField>, Tokens> sfsacc)
            {
                // Hands all five arguments to a new sequence object, which becomes the function
                // awaiting the positions array.
                return new ObjectTokenSequence(this, ctx, id, name, tbacc, sfsacc);
            }
        }

        [Serializable]
        internal sealed partial class ObjectTokenSequence : FSharpFunc<ImmutableArray<Position>, Tokens>
        {
            /// <summary>
            /// Points back to the builder that created this sequence.
            /// </summary>
            public ColoringBuilder Builder;
            public NodePath ctx;
            public int id;
            public string name;
            /// <summary>
            /// Folded tokens for the table's parts.
            /// </summary>
            public Folded<TableParts, Tokens> tbacc;
            /// <summary>
            /// Folded tokens for the table's system-field list, stored under a different name than
            /// the constructor parameter sfsacc.
            /// </summary>
            public Folded<FSharpList<SystemField>, Tokens> SystemFieldsFold;

            internal ObjectTokenSequence(ColoringBuilder builder, NodePath ctx, int id, string name, Folded<TableParts, Tokens> tbacc, Folded<FSharpList<SystemField>, Tokens> sfsacc)
            {
                Builder = builder;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.tbacc = tbacc;
                SystemFieldsFold = sfsacc;
            }
        }
    }
}
