/*
 * Supplies the small function objects that a fold over the syntax tree calls to produce
 * code-coloring tokens. Each takes the current NodePath plus pieces of a node and returns an
 * IEnumerable<CodeToken>. They come in three shapes: selectors that pass through the Result of one
 * folded child, appenders that join two folded Results with Seq.append, and constants that ignore
 * every argument and return a sequence fixed at construction. Stateless shapes expose a shared
 * static Instance, while constant shapes carry their sequence in a public initial field and return
 * it for every node they are called on. One factory takes five arguments and returns a further
 * function of the position array, capturing those arguments in a second object.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// Four-argument function over a type definition whose output is only the Result already
        /// computed by the fold for that definition; the NodePath, the TypeDefinition and the
        /// position array are accepted to match the signature but never read. Deriving from
        /// OptimizedClosures.FSharpFunc lets F# callers pass all four arguments in one Invoke
        /// instead of applying them one at a time.
        /// </summary>
        [System.Serializable]
        internal sealed class TypeDefinitionResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Holds no state; the static Instance below is one shared object built with this
            /// constructor.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal TypeDefinitionResultSelector()
            {
            }

            /// <summary>
            /// Returns the eacc.Result reference as it is, without enumerating it, so any laziness
            /// in that sequence is kept; td and p add nothing, so the definition contributes
            /// exactly the tokens its fold produced.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return eacc.Result;
            }

            /// <summary>
            /// One shared object serves every call, because the class has no fields whose values
            /// could differ between uses.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.TypeDefinitionResultSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.TypeDefinitionResultSelector();
        }

        /// <summary>
        /// Two-argument function that yields the same token sequence for every type definition and
        /// path: the one given to the constructor.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantTypeDefinitionTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            /// <summary>
            /// The sequence Invoke hands back. It is public and mutable, so reassigning it changes
            /// what later calls return. The attribute hides it from debugger variable views.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            /// <summary>
            /// Stores the reference as given; whatever is passed here, null included, is what
            /// Invoke returns.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal ConstantTypeDefinitionTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Reads neither ctx nor td. The same IEnumerable reference comes back on each call, so
            /// a caller that enumerates results from two calls walks the same source twice.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td)
            {
                return initial;
            }
        }

        /// <summary>
        /// Identifier counterpart of the type-definition selector: given an identifier and a folded
        /// Expression passed with it, it returns that fold's Result. The identifier itself
        /// contributes no token of its own here.
        /// </summary>
        [System.Serializable]
        internal sealed class IdentifierResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierResultSelector()
            {
            }

            /// <summary>
            /// ctx, id and p are unused. For example, if eacc.Result yields three tokens, the
            /// output yields exactly those three, in the same order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> eacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return eacc.Result;
            }

            /// <summary>
            /// Shared stateless instance, built once when the class is initialized.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierResultSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierResultSelector();
        }

        /// <summary>
        /// Three-argument function that joins the Result of one folded Annotation with the Result
        /// of a folded F# list of Annotation. Unlike most shapes here, it takes no position array.
        /// </summary>
        [System.Serializable]
        internal sealed class AnnotationTokenAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Annotation, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal AnnotationTokenAppender()
            {
            }

            /// <summary>
            /// SeqModule.Append builds a lazy concatenation that yields every token of aacc.Result
            /// and then every token of asacc.Result; neither source is enumerated until the result
            /// is. For example, [t1; t2] followed by [t3] yields t1, t2, t3, and swapping the
            /// arguments would put t3 first.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Annotation, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> aacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> asacc)
            {
                return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(aacc.Result, asacc.Result);
            }

            /// <summary>
            /// Shared stateless instance; the appender keeps no data between calls.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.AnnotationTokenAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.AnnotationTokenAppender();
        }

        /// <summary>
        /// One-argument function of a NodePath that returns a fixed sequence. It derives from the
        /// plain FSharpFunc because a single argument needs no multi-argument Invoke.
        /// </summary>
        [System.Serializable]
        internal sealed class NodePathTokenProvider : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Sequence returned for every path; public, so it can be replaced after construction.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal NodePathTokenProvider(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// The path is not inspected, so the tokens do not depend on where in the tree the call
            /// happens.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Four-argument function that joins the Results of two folded Permission values, first
        /// then second; the path and position array are accepted but not read.
        /// </summary>
        [System.Serializable]
        internal sealed class PermissionTokenAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PermissionTokenAppender()
            {
            }

            /// <summary>
            /// Token order follows argument order, with p1acc's tokens first. If p1acc.Result is
            /// empty, the output holds only p2acc.Result's tokens, and two empty inputs give an
            /// empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> p1acc, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> p2acc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(p1acc.Result, p2acc.Result);
            }

            /// <summary>
            /// Shared stateless instance of the permission appender.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.PermissionTokenAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.PermissionTokenAppender();
        }

        /// <summary>
        /// Four-argument function over a Property that carries a PermissionInfo; it returns the
        /// constructor's sequence and reads none of ctx, node, pi or p.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyPermissionInfoConstant : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.PermissionInfo, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPermissionInfoConstant(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Nothing is derived from pi, so properties with different permission info get
            /// identical tokens from this function.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.PermissionInfo pi, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Same shape and behavior as NodePathTokenProvider: a NodePath function that returns its
        /// stored initial. Being a separate type, each can be built with its own sequence.
        /// </summary>
        [System.Serializable]
        internal sealed class NodePathTokenSupplier : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal NodePathTokenSupplier(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored sequence whatever path is passed.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Four-argument function that concatenates the Results of two folded Property values,
        /// keeping the first one's tokens ahead of the second's.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyTokenAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTokenAppender()
            {
            }

            /// <summary>
            /// Example: if p1acc.Result yields 2 tokens and p2acc.Result yields 4, the output
            /// yields 6, with p1acc's two first. Each Result is read once, when the append is
            /// built.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> p1acc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> p2acc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(p1acc.Result, p2acc.Result);
            }

            /// <summary>
            /// Shared stateless instance of the property appender.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyTokenAppender Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyTokenAppender();
        }

        /// <summary>
        /// Property case that carries only a key Identifier; the tokens come from the constructor,
        /// not from k.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyIdentifierConstant : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIdentifierConstant(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// node, k and p are ignored, so any two key-only properties yield the same tokens.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case with a key and a string value; it returns the stored sequence, so neither
        /// the key nor the text of v affects the tokens.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyStringValueTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyStringValueTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// v may be any string, empty or not, because it is never read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Same signature and behavior as PropertyStringValueTokens. As a separate type, each
        /// string-valued property case can carry its own initial sequence.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyStringValueFallbackTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyStringValueFallbackTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored sequence; k and v are not read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case whose value is an F# list of strings. List length does not matter: an
        /// empty list and a long one yield the same stored tokens.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyStringListTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Microsoft.FSharp.Collections.FSharpList<string>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyStringListTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// v is not walked, so the cost of this call does not grow with the list.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Microsoft.FSharp.Collections.FSharpList<string> v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Five-argument function that does not return tokens directly but a further function of
        /// the position array. Each call allocates a PropertyLabelClosure holding the five
        /// arguments, the factory itself and its initial sequence, so tokens are produced only when
        /// that second function is applied.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyLabelFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>
        {
            /// <summary>
            /// The sequence that the closures created by this factory finally return.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyLabelFactory(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Passes this as the parent, so the closure reads initial through the factory when it
            /// is applied. Two calls with the same arguments give two distinct closure objects.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes)
            {
                return new Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyLabelClosure(initial, this, ctx, node, k, v, attributes);
            }
        }

        /// <summary>
        /// Second stage of the label property case: a one-argument function of the position array
        /// that holds the arguments captured by PropertyLabelFactory.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyLabelClosure : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Copy of the factory's initial reference, taken at construction; Invoke reads
            /// Parent.initial instead.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            /// <summary>
            /// The factory that created this closure; Invoke goes through it to get the tokens.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyLabelFactory Parent;

            /// <summary>
            /// This and the following fields keep the factory-call arguments alive with the
            /// closure; Invoke reads none of them.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;

            public Vallavan.Syntax.Property node;

            public Vallavan.Syntax.Identifier Key;

            public string Value;

            /// <summary>
            /// Optional label attributes. None and Some give the same result, since Invoke does not
            /// read this field.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes;

            /// <summary>
            /// Assigns each argument to its field, with k going to Key and v to Value.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyLabelClosure(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial, Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyLabelFactory parent, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes)
            {
                this.initial = initial;
                this.Parent = parent;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.Value = v;
                this.attributes = attributes;
            }

            /// <summary>
            /// Returns Parent.initial as it is at call time, so reassigning the factory's public
            /// field after this closure was created changes the result; p is ignored.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return this.Parent.initial;
            }
        }

        /// <summary>
        /// Property case whose value is a list of optional identifiers that has already been
        /// folded. It returns that fold's Result, so the tokens come from the list, and neither
        /// node nor key k adds any.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyOptionalIdentifierResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyOptionalIdentifierResultSelector()
            {
            }

            /// <summary>
            /// An empty list, or one holding only None entries, yields whatever the folded Result
            /// holds; this code adds nothing for them.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> valuesacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return valuesacc.Result;
            }

            /// <summary>
            /// Shared stateless instance of the optional-identifier selector.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyOptionalIdentifierResultSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyOptionalIdentifierResultSelector();
        }

        /// <summary>
        /// Property case whose value is a list of IdentifierEqualsString entries; it returns the
        /// stored sequence without walking iess.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyIdentifierPairTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.IdentifierEqualsString>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIdentifierPairTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// The number of pairs in iess, zero included, has no effect on the result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.IdentifierEqualsString> iess, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case with a list of QualifiedNameEqualsQualifiedName pairs. As with the other
        /// constant cases, the pairs are not read.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyQualifiedPairTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyQualifiedPairTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored sequence; v and p are ignored.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Integer-valued property case. Since v is never read, 0, negative values and int.MaxValue
        /// all produce the same stored tokens.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyIntegerTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, int, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIntegerTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// No token depends on the numeric value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, int v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Boolean-valued property case: true and false yield the same stored sequence.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyBooleanTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, bool, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyBooleanTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns initial regardless of v.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, bool v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case whose value is a single ObjectReference. The reference is neither resolved
        /// nor read, and the stored sequence is returned.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyObjectReferenceTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyObjectReferenceTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns initial; node, k, v and p are unused.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Vallavan.Syntax.ObjectReference v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case whose value is an F# list of ObjectReference. An empty list and a
        /// populated one produce the same stored tokens.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyObjectReferenceListTokens : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyObjectReferenceListTokens(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// The list is not enumerated.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference> v, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property case whose value is a single folded Permission. It returns that fold's Result,
        /// so a permission-valued property gets exactly the tokens of its folded permission.
        /// </summary>
        [System.Serializable]
        internal sealed class PropertyPermissionResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPermissionResultSelector()
            {
            }

            /// <summary>
            /// Ignores ctx, node, k and p, and passes permacc.Result through without enumerating
            /// it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Vallavan.Folder.Folded<Vallavan.Syntax.Permission, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> permacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return permacc.Result;
            }

            /// <summary>
            /// Shared stateless instance of the permission selector.
            /// </summary>
            internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyPermissionResultSelector Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.PropertyPermissionResultSelector();
        }
    }
}
