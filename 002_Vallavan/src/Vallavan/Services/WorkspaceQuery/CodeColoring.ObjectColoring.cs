/*
 * Supplies the F# closure objects that a fold over the syntax tree calls to turn already-folded
 * object, body and member results into code-token sequences for coloring. The type aliases spell
 * out the tuple shapes of those folded nodes, and the four-part CodeSection shape (variable
 * declaration list, procedure, event, positions) recurs inside the page, table, query and XmlPort
 * body tuples, so a change to it has to be mirrored there. Appenders join their children's token
 * sequences with SeqModule.Append in argument order, and selectors hand back the folded body's
 * tokens unchanged. Factories take an object's header values and return a one-argument thunk
 * awaiting positions. Stateless closures share one static Instance each, while thunks are
 * allocated per call.
 */
using Tokens = System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>;
using Positions = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;
using CodeSection = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using PageBody = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using TableBody = System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using QueryBody = System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.QueryElements, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using XmlPortBody = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.XmlPortSchema>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using MemberBody = System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>;
using EnumBody = System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>;

namespace Vallavan.Services.WorkspaceQuery
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    using Vallavan.Syntax;
    using Vallavan.Semantics;

    public static partial class CodeColoring
    {
        internal sealed partial class ObjectTokenSequence : FSharpFunc<Positions, Tokens>
        {
            /// <summary>
            /// Concatenates the tokens of tbacc with those of SystemFieldsFold, in that order; the
            /// positions argument p plays no part in the result.
            /// </summary>
            public override Tokens Invoke(Positions p)
            {
                // SeqModule.Append is lazy, so neither sequence is enumerated here; work happens
                // only when the caller iterates the combined tokens.
                return SeqModule.Append(tbacc.Result, SystemFieldsFold.Result);
            }
        }

        /// <summary>
        /// Curried five-argument closure for objects with a table-shaped body: given context, id,
        /// name, object reference and the folded body, it returns a thunk that still waits for the
        /// object's positions. Deriving from OptimizedClosures.FSharpFunc lets F# callers that pass
        /// all five arguments at once reach Invoke directly instead of building one intermediate
        /// closure per argument.
        /// </summary>
        internal sealed class ObjectColoringFactory
            : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folder.Folded<TableBody, Tokens>, FSharpFunc<Positions, Tokens>>
        {
            internal ObjectColoringFactory()
            {
            }

            public override FSharpFunc<Positions, Tokens> Invoke(
                NodePath ctx, int id, string name, ObjectReference objectRef, Folder.Folded<TableBody, Tokens> tbacc)
            {
                // A fresh thunk is allocated for every object so each captures its own arguments;
                // passing this lets the thunk keep a reference to the factory that built it.
                return new ObjectColoringThunk(this, ctx, id, name, objectRef, tbacc);
            }

            /// <summary>
            /// One shared instance is enough because the factory keeps no state between calls.
            /// </summary>
            internal static readonly ObjectColoringFactory Instance = new ObjectColoringFactory();
        }

        /// <summary>
        /// Holds the arguments captured by ObjectColoringFactory until the positions are supplied;
        /// the public fields mirror the factory's parameters one to one.
        /// </summary>
        internal sealed class ObjectColoringThunk : FSharpFunc<Positions, Tokens>
        {
            public ObjectColoringFactory Factory;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference ObjectRef;
            public Folder.Folded<TableBody, Tokens> tbacc;

            internal ObjectColoringThunk(
                ObjectColoringFactory factory, NodePath ctx, int id, string name, ObjectReference objectRef, Folder.Folded<TableBody, Tokens> tbacc)
            {
                Factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                ObjectRef = objectRef;
                this.tbacc = tbacc;
            }

            /// <summary>
            /// Returns only the folded table body's tokens, so neither p nor the captured context,
            /// id, name or object reference changes what is produced.
            /// </summary>
            public override Tokens Invoke(Positions p)
            {
                return tbacc.Result;
            }
        }

        /// <summary>
        /// Flattens a query-shaped body into one stream: property tokens first, then query element
        /// tokens, then code section tokens. Example: if pacc yields A and B, eacc yields C and
        /// cacc yields nothing, the result enumerates A, B, C.
        /// </summary>
        internal sealed class ObjectBodyAppender
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, Folder.Folded<QueryElements, Tokens>, Folder.Folded<CodeSection, Tokens>, Tokens>
        {
            internal ObjectBodyAppender()
            {
            }

            public override Tokens Invoke(
                NodePath ctx, Folder.Folded<Property, Tokens> pacc, Folder.Folded<QueryElements, Tokens> eacc, Folder.Folded<CodeSection, Tokens> cacc)
            {
                // The inner Append fixes properties before elements; swapping the arguments would
                // reorder the emitted tokens.
                return SeqModule.Append(
                    SeqModule.Append(pacc.Result, eacc.Result),
                    cacc.Result);
            }

            internal static readonly ObjectBodyAppender Instance = new ObjectBodyAppender();
        }

        /// <summary>
        /// Final step for query objects: the context, id, name and positions are accepted to fit
        /// the fold's signature, but only the folded body's tokens are returned.
        /// </summary>
        internal sealed class QueryColoringSelector
            : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<QueryBody, Tokens>, Positions, Tokens>
        {
            internal QueryColoringSelector()
            {
            }

            public override Tokens Invoke(NodePath ctx, int id, string name, Folder.Folded<QueryBody, Tokens> qbacc, Positions p)
            {
                return qbacc.Result;
            }

            internal static readonly QueryColoringSelector Instance = new QueryColoringSelector();
        }

        /// <summary>
        /// Builds an XmlPort-style body from a mandatory property part, two optional parts and a
        /// mandatory code section, keeping that order in the output.
        /// </summary>
        internal sealed class ProcedureSectionAppender
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, FSharpOption<Folder.Folded<XmlPortSchema, Tokens>>, FSharpOption<Folder.Folded<PageBody, Tokens>>, Folder.Folded<CodeSection, Tokens>, Tokens>
        {
            internal ProcedureSectionAppender()
            {
            }

            public override Tokens Invoke(
                NodePath ctx,
                Folder.Folded<Property, Tokens> pacc,
                FSharpOption<Folder.Folded<XmlPortSchema, Tokens>> sacc,
                FSharpOption<Folder.Folded<PageBody, Tokens>> rpacc,
                Folder.Folded<CodeSection, Tokens> cacc)
            {
                // Start from the property tokens; each optional part present is appended after
                // whatever has been gathered so far.
                Tokens tokens = pacc.Result;
                // F# represents None as null for FSharpOption, so this test skips an absent schema
                // and Value is read only for Some.
                if (sacc != null)
                {
                    tokens = SeqModule.Append(tokens, sacc.Value.Result);
                }

                // Same check for the page-shaped part. Example: with sacc None and rpacc Some, the
                // tokens run property, page body, then code section.
                if (rpacc != null)
                {
                    tokens = SeqModule.Append(tokens, rpacc.Value.Result);
                }

                // The code section is appended last whether or not either optional part was
                // present.
                return SeqModule.Append(tokens, cacc.Result);
            }

            internal static readonly ProcedureSectionAppender Instance = new ProcedureSectionAppender();
        }

        /// <summary>
        /// Final step for XmlPort objects, returning the folded body's tokens and ignoring the
        /// context, id, name and positions it receives.
        /// </summary>
        internal sealed class XmlPortSelector
            : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<XmlPortBody, Tokens>, Positions, Tokens>
        {
            internal XmlPortSelector()
            {
            }

            public override Tokens Invoke(NodePath ctx, int id, string name, Folder.Folded<XmlPortBody, Tokens> xbacc, Positions p)
            {
                return xbacc.Result;
            }

            internal static readonly XmlPortSelector Instance = new XmlPortSelector();
        }

        /// <summary>
        /// Joins a member body's parts as property tokens, then procedure tokens, then event
        /// tokens; the nested Append sets that order.
        /// </summary>
        internal sealed class PropertyProcedureEventAppender
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, Folder.Folded<ProcedureDeclaration, Tokens>, Folder.Folded<EventDeclaration, Tokens>, Tokens>
        {
            internal PropertyProcedureEventAppender()
            {
            }

            public override Tokens Invoke(
                NodePath ctx, Folder.Folded<Property, Tokens> pacc, Folder.Folded<ProcedureDeclaration, Tokens> pdacc, Folder.Folded<EventDeclaration, Tokens> edacc)
            {
                return SeqModule.Append(
                    SeqModule.Append(pacc.Result, pdacc.Result),
                    edacc.Result);
            }

            internal static readonly PropertyProcedureEventAppender Instance = new PropertyProcedureEventAppender();
        }

        /// <summary>
        /// Takes four arguments, with a name but no id, and returns the folded member body's tokens
        /// unchanged.
        /// </summary>
        internal sealed class ProcedureResultSelector
            : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<MemberBody, Tokens>, Positions, Tokens>
        {
            internal ProcedureResultSelector()
            {
            }

            public override Tokens Invoke(NodePath ctx, string name, Folder.Folded<MemberBody, Tokens> bacc, Positions p)
            {
                return bacc.Result;
            }

            internal static readonly ProcedureResultSelector Instance = new ProcedureResultSelector();
        }

        /// <summary>
        /// Emits property tokens followed by enum value tokens; ctx is not used.
        /// </summary>
        internal sealed class PropertyEnumAppender
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, Folder.Folded<EnumValue, Tokens>, Tokens>
        {
            internal PropertyEnumAppender()
            {
            }

            public override Tokens Invoke(NodePath ctx, Folder.Folded<Property, Tokens> pacc, Folder.Folded<EnumValue, Tokens> vacc)
            {
                return SeqModule.Append(pacc.Result, vacc.Result);
            }

            internal static readonly PropertyEnumAppender Instance = new PropertyEnumAppender();
        }

        /// <summary>
        /// Counterpart of ObjectColoringFactory for enum-shaped bodies, capturing a list of object
        /// references instead of a single one before returning the positions thunk.
        /// </summary>
        internal sealed class EnumValueColoringFactory
            : OptimizedClosures.FSharpFunc<NodePath, int, string, FSharpList<ObjectReference>, Folder.Folded<EnumBody, Tokens>, FSharpFunc<Positions, Tokens>>
        {
            internal EnumValueColoringFactory()
            {
            }

            public override FSharpFunc<Positions, Tokens> Invoke(
                NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folder.Folded<EnumBody, Tokens> bacc)
            {
                // As with the object factory, each call produces its own thunk holding these exact
                // arguments.
                return new EnumValueColoringThunk(this, ctx, id, name, interfaces, bacc);
            }

            internal static readonly EnumValueColoringFactory Instance = new EnumValueColoringFactory();
        }

        /// <summary>
        /// Stores the enum header values and folded body until positions arrive.
        /// </summary>
        internal sealed class EnumValueColoringThunk : FSharpFunc<Positions, Tokens>
        {
            public EnumValueColoringFactory Factory;
            public NodePath ctx;
            public int id;
            public string name;
            public FSharpList<ObjectReference> interfaces;
            public Folder.Folded<EnumBody, Tokens> bacc;

            internal EnumValueColoringThunk(
                EnumValueColoringFactory factory, NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folder.Folded<EnumBody, Tokens> bacc)
            {
                Factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.bacc = bacc;
            }

            /// <summary>
            /// Yields the folded enum body's tokens regardless of p, the captured reference list or
            /// the other header fields.
            /// </summary>
            public override Tokens Invoke(Positions p)
            {
                return bacc.Result;
            }
        }

        /// <summary>
        /// Same curried shape as EnumValueColoringFactory, but with one object reference; the
        /// tokens it finally produces are decided by ObjectReferenceColoringThunk, to which every
        /// argument is forwarded.
        /// </summary>
        internal sealed class ColoringOwner
            : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folder.Folded<EnumBody, Tokens>, FSharpFunc<Positions, Tokens>>
        {
            internal ColoringOwner()
            {
            }

            public override FSharpFunc<Positions, Tokens> Invoke(
                NodePath ctx, int id, string name, ObjectReference oref, Folder.Folded<EnumBody, Tokens> bacc)
            {
                return new ObjectReferenceColoringThunk(this, ctx, id, name, oref, bacc);
            }

            /// <summary>
            /// Stateless like the other closures here, so a single shared instance is reused for
            /// every call.
            /// </summary>
            internal static readonly ColoringOwner Instance = new ColoringOwner();
        }
    }
}
