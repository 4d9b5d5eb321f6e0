/*
 * Supplies the function objects that a fold over syntax trees calls to build syntax-coloring token
 * sequences for type declarations, interfaces, properties, procedures and page sections. Each
 * handler receives a NodePath and child results that are already folded, whose Result holds an
 * IEnumerable<CodeToken>. It either passes one Result through or joins several with Seq.append in
 * argument order, so token order follows the order the pieces are passed in. Handlers with no
 * fields are reached through a static Instance. The Factory types instead capture their arguments
 * into a new Coloring object, a further function that waits for positions or trailing sections and
 * gives tokens only when invoked.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    
    public static partial class CodeColoring
    {
        internal sealed partial class DeclarationTokenMerger : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Joins the tokens of two folded type declarations. ctx is part of the handler's shape
            /// but plays no part in the result.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<CodeColoring.CodeToken>> t1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<CodeColoring.CodeToken>> t2acc)
            {
                // F# Seq.append is lazy: neither Result is enumerated here. For example, if t1acc
                // yields [a, b] and t2acc yields [c], the result yields a, b, c, and swapping the
                // arguments would reverse that order.
                return Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(t1acc.Result, t2acc.Result);
            }
            /// <summary>
            /// A single shared instance serves every call, which works because the merger has no
            /// fields to differ between uses.
            /// </summary>
            internal static readonly CodeColoring.DeclarationTokenMerger Instance = new CodeColoring.DeclarationTokenMerger();
        }
        
        /// <summary>
        /// Through the OptimizedClosures base, F# callers can pass all five arguments in one Invoke
        /// call without building partial applications. The result is a function that still waits
        /// for an ImmutableArray of positions.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class AliasedExpressionFactory : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Expression, FSharpOption<global::Vallavan.Syntax.Identifier>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AliasedExpressionFactory()
            {
            }
            /// <summary>
            /// A new AliasedExpressionColoring is built on each call rather than reused, because
            /// ctx, id, exp, alias and pacc differ for each aliased expression folded.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc)
            {
                return new CodeColoring.AliasedExpressionColoring(this, ctx, id, exp, @alias, pacc);
            }
            /// <summary>
            /// The factory itself has no state, so this one instance can be handed to the fold for
            /// every aliased expression.
            /// </summary>
            internal static readonly CodeColoring.AliasedExpressionFactory Instance = new CodeColoring.AliasedExpressionFactory();
        }

        /// <summary>
        /// Holds the values captured by AliasedExpressionFactory until the positions are supplied.
        /// As a plain single-argument FSharpFunc, it can be applied like any F# function value.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class AliasedExpressionColoring : FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Hidden from debugger variable views. It only links back to the factory that created
            /// this object.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.AliasedExpressionFactory Factory;
            public global::Vallavan.Semantics.NodePath ctx;
            public global::Vallavan.Syntax.Identifier id;
            public global::Vallavan.Syntax.Expression exp;
            public FSharpOption<global::Vallavan.Syntax.Identifier> @alias;
            /// <summary>
            /// pacc is the only captured value that Invoke reads. The other fields are kept but do
            /// not enter the returned tokens.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc;
            /// <summary>
            /// Stores each argument as given, without checks or transformation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AliasedExpressionColoring(CodeColoring.AliasedExpressionFactory a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.@alias = @alias;
                this.pacc = pacc;
            }
            /// <summary>
            /// The tokens come only from the folded property result. The positions p, the
            /// identifier, the expression and the alias leave the output unchanged, so an aliased
            /// expression contributes exactly what its property fold produced.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.pacc.Result;
            }
        }

        /// <summary>
        /// Combines a folded property with a folded code-block tuple (variable declarations,
        /// procedure, event and positions), yielding the property tokens before the code-block
        /// tokens.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PropertyAndEventAppender : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PropertyAndEventAppender()
            {
            }
            /// <summary>
            /// ctx does not affect the output. Only the two Result sequences are joined.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc, global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>> cacc)
            {
                // The order matters to consumers reading tokens front to back: pacc first, then
                // cacc. For example, two property tokens followed by three code tokens give a
                // five-token sequence in that order.
                return Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(pacc.Result, cacc.Result);
            }
            /// <summary>
            /// Shared by every caller, since the appender has no fields.
            /// </summary>
            internal static readonly CodeColoring.PropertyAndEventAppender Instance = new CodeColoring.PropertyAndEventAppender();
        }

        /// <summary>
        /// Takes the five parts of an interface declaration at once and returns a function that
        /// waits for the declaration's positions. The arguments are captured in a new
        /// InterfaceDeclarationColoring.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class InterfaceDeclarationFactory : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, FSharpList<global::Vallavan.Syntax.ObjectReference>, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InterfaceDeclarationFactory()
            {
            }
            /// <summary>
            /// Each call yields a distinct object that carries this call's ctx, id, name,
            /// interfaces and folded body cbacc.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>> cbacc)
            {
                return new CodeColoring.InterfaceDeclarationColoring(this, ctx, id, name, interfaces, cbacc);
            }
            /// <summary>
            /// The factory has no state, so one instance is reused for all interface declarations.
            /// </summary>
            internal static readonly CodeColoring.InterfaceDeclarationFactory Instance = new CodeColoring.InterfaceDeclarationFactory();
        }

        /// <summary>
        /// Captured state for one interface declaration, applied later to its positions to give the
        /// declaration's tokens.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class InterfaceDeclarationColoring : FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Hidden from debugger variable views. It only refers back to the creating factory.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.InterfaceDeclarationFactory Factory;
            public global::Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces;
            /// <summary>
            /// The folded result pairing the property with the code-block tuple. It is the only
            /// field that Invoke reads.
            /// </summary>
            public global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>> cbacc;
            /// <summary>
            /// Stores each argument as given, without checks.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InterfaceDeclarationColoring(CodeColoring.InterfaceDeclarationFactory a, global::Vallavan.Semantics.NodePath ctx, int id, string name, FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>> cbacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }
            /// <summary>
            /// Returns the folded body's tokens unchanged. The id, name, interface list and
            /// positions p do not add or remove tokens.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.cbacc.Result;
            }
        }

        /// <summary>
        /// Appends the tokens of a folded procedure declaration after those of a folded property,
        /// ignoring ctx.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PropertyAndProcedureAppender : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PropertyAndProcedureAppender()
            {
            }
            /// <summary>
            /// Built on lazy Seq.append, so the cost of enumerating pacc.Result and pdacc.Result is
            /// paid only when the joined sequence is read.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ProcedureDeclaration, IEnumerable<CodeColoring.CodeToken>> pdacc)
            {
                return Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(pacc.Result, pdacc.Result);
            }
            /// <summary>
            /// One shared instance serves every call, as the appender has no fields.
            /// </summary>
            internal static readonly CodeColoring.PropertyAndProcedureAppender Instance = new CodeColoring.PropertyAndProcedureAppender();
        }

        /// <summary>
        /// Unlike the factories, this handler takes the positions among its five arguments, so it
        /// returns tokens directly instead of a further function.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class InterfaceBodyColoring : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, FSharpList<global::Vallavan.Syntax.ObjectReference>, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InterfaceBodyColoring()
            {
            }
            /// <summary>
            /// The parameter names stand as declared. The string, the ObjectReference list, ctx and
            /// p do not affect the result.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, string extends, FSharpList<global::Vallavan.Syntax.ObjectReference> name, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<CodeColoring.CodeToken>> ibacc, ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the folded property-and-procedure pair's tokens as they are.
                return ibacc.Result;
            }
            /// <summary>
            /// A shared instance, since the handler has no fields.
            /// </summary>
            internal static readonly CodeColoring.InterfaceBodyColoring Instance = new CodeColoring.InterfaceBodyColoring();
        }

        /// <summary>
        /// Takes the first five page-section arguments and returns a curried function for the last
        /// two: the optional analysis views, then the code block. PageSectionsColoring fits that
        /// return type because a two-argument OptimizedClosures function is itself an FSharpFunc
        /// that returns an FSharpFunc. F# callers may therefore apply the remaining arguments one
        /// at a time or both together.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PageSectionsFactory : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, IEnumerable<CodeColoring.CodeToken>>>, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, IEnumerable<CodeColoring.CodeToken>>>, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageViews, IEnumerable<CodeColoring.CodeToken>>>, FSharpFunc<FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, IEnumerable<CodeColoring.CodeToken>>>, FSharpFunc<global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PageSectionsFactory()
            {
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override FSharpFunc<FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, IEnumerable<CodeColoring.CodeToken>>>, FSharpFunc<global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, IEnumerable<CodeColoring.CodeToken>>> placc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, IEnumerable<CodeColoring.CodeToken>>> paacc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageViews, IEnumerable<CodeColoring.CodeToken>>> pvacc)
            {
                // The captured property result and the three optional section results are combined
                // only when PageSectionsColoring is invoked.
                return new CodeColoring.PageSectionsColoring(this, ctx, pacc, placc, paacc, pvacc);
            }
            internal static readonly CodeColoring.PageSectionsFactory Instance = new CodeColoring.PageSectionsFactory();
        }

        /// <summary>
        /// Joins the tokens of a page's property, optional layout, actions, views and analysis
        /// views, and code block, always in that fixed order.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PageSectionsColoring : OptimizedClosures.FSharpFunc<FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, IEnumerable<CodeColoring.CodeToken>>>, global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.PageSectionsFactory Factory;
            public global::Vallavan.Semantics.NodePath ctx;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc;
            /// <summary>
            /// placc, paacc and pvacc may each be None when the page lacks that section. Invoke
            /// skips those sections.
            /// </summary>
            public FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, IEnumerable<CodeColoring.CodeToken>>> placc;
            public FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, IEnumerable<CodeColoring.CodeToken>>> paacc;
            public FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageViews, IEnumerable<CodeColoring.CodeToken>>> pvacc;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PageSectionsColoring(CodeColoring.PageSectionsFactory a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, IEnumerable<CodeColoring.CodeToken>>> placc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, IEnumerable<CodeColoring.CodeToken>>> paacc, FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageViews, IEnumerable<CodeColoring.CodeToken>>> pvacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.pvacc = pvacc;
            }
            /// <summary>
            /// The joined sequence starts from the property tokens, which are always present. Each
            /// optional section adds its tokens only when present, and the code-block tokens always
            /// come last.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViews, IEnumerable<CodeColoring.CodeToken>>> avacc, global::Vallavan.Folder.Folded<Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, IEnumerable<CodeColoring.CodeToken>> cacc)
            {
                // The property tokens seed the chain, so they lead the output even when every
                // optional section is absent.
                IEnumerable<CodeColoring.CodeToken> tokens = this.pacc.Result;
                // F# represents None as null, so this reference test tells Some from None without
                // calling the option's members. Reading Value on None would not give a section.
                if ((object)this.placc != null)
                {
                    tokens = Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(tokens, this.placc.Value.Result);
                }
                if ((object)this.paacc != null)
                {
                    // Actions are appended after layout, so their tokens follow the layout tokens
                    // whatever positions the sections occupy in the source.
                    tokens = Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(tokens, this.paacc.Value.Result);
                }
                if ((object)this.pvacc != null)
                {
                    tokens = Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(tokens, this.pvacc.Value.Result);
                }
                // avacc arrives as an Invoke argument rather than a captured field, because it is
                // the first of the two curried arguments supplied after the factory call.
                if ((object)avacc != null)
                {
                    tokens = Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(tokens, avacc.Value.Result);
                }
                // Worked case: with layout and views present but actions and analysis views None,
                // the result is property, then layout, then views, then code-block tokens. Each
                // Append wraps the previous sequence lazily, so nothing is enumerated until the
                // caller reads it.
                return Microsoft.FSharp.Collections.SeqModule.Append<CodeColoring.CodeToken>(tokens, cacc.Result);
            }
        }

        /// <summary>
        /// Takes all five arguments of a property block, positions included, and returns that
        /// block's folded tokens directly.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class PropertyBlockColoring : OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, FSharpOption<global::Vallavan.Syntax.PageViews>, FSharpOption<global::Vallavan.Syntax.AnalysisViews>, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PropertyBlockColoring()
            {
            }
            /// <summary>
            /// Only pbacc is used. The folded tuple already holds the property, the optional page
            /// sections and the code block, so ctx, id, name and p add nothing here.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, FSharpOption<global::Vallavan.Syntax.PageViews>, FSharpOption<global::Vallavan.Syntax.AnalysisViews>, Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<CodeColoring.CodeToken>> pbacc, ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return pbacc.Result;
            }
            /// <summary>
            /// One shared instance, since the handler keeps no fields.
            /// </summary>
            internal static readonly CodeColoring.PropertyBlockColoring Instance = new CodeColoring.PropertyBlockColoring();
        }
    }
}
