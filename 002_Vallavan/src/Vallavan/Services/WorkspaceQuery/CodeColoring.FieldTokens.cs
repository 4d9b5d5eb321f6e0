/*
 * Supplies the callbacks that turn a NodePath plus already-folded child results into sequences of
 * CodeToken, each one an F# function object with an Invoke override. Most of them either pass one
 * child's Result through unchanged or lazily concatenate several children's Result sequences in
 * argument order; the three Fixed classes return a sequence captured when they were constructed.
 * BindingTokenFactory, IndexedIdentifierColorer and FieldGroupModificationColorer take five
 * arguments and return a second function that waits for an ImmutableArray of Position, so the
 * child Results they capture are read only on that second call. None of the shown members changes
 * any state after construction, and each class with a static Instance field is shared through that
 * single object.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class BindingTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, bool, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>>
        {
            /// <summary>
            /// Deriving from the five-input OptimizedClosures.FSharpFunc lets F# callers pass all
            /// five arguments in one Invoke call. Partial application goes through the base class's
            /// curried path instead. No tokens are computed here: the arguments are packed into a
            /// FieldAndPropertyColoring and returned. The caller must still apply that object to a
            /// Position array, and fieldsacc.Result and pacc.Result are not touched until then.
            /// </summary>
            public override FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                return new FieldAndPropertyColoring(this, ctx, e, n, fieldsacc, pacc);
            }

            /// <summary>
            /// Invoke reads nothing from this object except to hand it to the new closure, so one
            /// shared instance can serve every caller.
            /// </summary>
            internal static readonly BindingTokenFactory Instance = new BindingTokenFactory();
        }

        /// <summary>
        /// Holds the five arguments given to BindingTokenFactory.Invoke until the Position array
        /// arrives. Only fieldsacc and pacc take part in the output.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldAndPropertyColoring : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Set to the factory object that created this closure, and hidden from debugger
            /// variable windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.BindingTokenFactory Combiner;

            public global::Vallavan.Semantics.NodePath ctx;

            public bool e;

            public global::Vallavan.Syntax.Identifier n;

            /// <summary>
            /// Its Result supplies the tokens that come first in the output sequence.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc;

            /// <summary>
            /// Its Result supplies the tokens that follow those of fieldsacc.
            /// </summary>
            public global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc;

            /// <summary>
            /// Only stores references without checking them, so a null Folded argument surfaces
            /// only when Invoke dereferences it.
            /// </summary>
            internal FieldAndPropertyColoring(global::Vallavan.Services.WorkspaceQuery.CodeColoring.BindingTokenFactory combiner, global::Vallavan.Semantics.NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                this.Combiner = combiner;
                this.ctx = ctx;
                this.e = e;
                this.n = n;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Seq.append is lazy. Both Result values are fetched now, but neither sequence is
                // enumerated until the caller iterates the returned one. For example, a fields
                // result yielding tokens A and B with a property result yielding C gives A, B, C.
                // An empty input simply contributes nothing, and every fresh enumeration walks
                // both inputs again.
                return SeqModule.Append<CodeToken>(fieldsacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// For a key node, the output is exactly the tokens already folded for its key child. The
        /// node path and the Position array do not change it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class KeyColorSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Key, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal KeyColorSelector()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Key, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> kacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the same sequence object it was given rather than a copy, so whatever
                // the key fold produced flows upward as is.
                return kacc.Result;
            }

            /// <summary>
            /// Shared instance; Invoke keeps no per-call state, so reuse across nodes is harmless.
            /// </summary>
            internal static readonly KeyColorSelector Instance = new KeyColorSelector();
        }

        /// <summary>
        /// Combines the folded results of two Field children into one sequence, with the first
        /// child's tokens ahead of the second's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldListAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal FieldListAppender()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> f1acc, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> f2acc)
            {
                // Order follows the arguments: if f1acc yields X and f2acc yields Y and Z, the
                // result enumerates X, Y, Z. Swapping the arguments would reverse the tokens, and
                // callers reading the output in source order depend on it. Two empty inputs give
                // an empty sequence.
                return SeqModule.Append<CodeToken>(f1acc.Result, f2acc.Result);
            }

            /// <summary>
            /// One shared object, because Invoke depends only on its arguments.
            /// </summary>
            internal static readonly FieldListAppender Instance = new FieldListAppender();
        }

        /// <summary>
        /// Produces a type definition's tokens followed by its property tokens. The tuple argument
        /// fh (an int, an Identifier and a TypeDefinition) contributes nothing to the output.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TypeDefinitionAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal TypeDefinitionAppender()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition> fh, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> tdacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Output is tdacc's tokens, then pacc's tokens, lazily concatenated. With tdacc
                // yielding two tokens and pacc yielding one, the enumeration has three tokens in
                // that order.
                return SeqModule.Append<CodeToken>(tdacc.Result, pacc.Result);
            }

            /// <summary>
            /// Shared instance; the result is a pure function of tdacc and pacc.
            /// </summary>
            internal static readonly TypeDefinitionAppender Instance = new TypeDefinitionAppender();
        }

        /// <summary>
        /// Returns one preset sequence for every SystemField, whatever the node path or field
        /// passed in.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixedSystemFieldColoring : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.SystemField, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Sequence handed back by every Invoke; it is captured by reference, so later changes
            /// to a mutable source would show through.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            /// <summary>
            /// Stores the sequence without validating it. A null here becomes a null result from
            /// every Invoke.
            /// </summary>
            internal FixedSystemFieldColoring(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.SystemField sf)
            {
                // The very same object goes back to every caller. If it is a lazily generated
                // sequence, each consumer that enumerates it runs the generation again.
                return initial;
            }
        }

        /// <summary>
        /// Joins the tokens of one SystemField with those folded for an FSharpList of SystemField
        /// values, the single field's tokens first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SystemFieldListAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<SystemField, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal SystemFieldListAppender()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<SystemField, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> sfacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> sfsacc)
            {
                // sfacc's tokens precede sfsacc's. For example, a field yielding P followed by a
                // list yielding Q and R gives P, Q, R. An empty list result leaves just the
                // field's tokens.
                return SeqModule.Append<CodeToken>(sfacc.Result, sfsacc.Result);
            }

            /// <summary>
            /// Shared instance; nothing in Invoke depends on per-object data.
            /// </summary>
            internal static readonly SystemFieldListAppender Instance = new SystemFieldListAppender();
        }

        /// <summary>
        /// Concatenates an Identifier child's tokens with a Property child's tokens. The NodePath
        /// and Position array are accepted so the signature matches the other four-argument
        /// callbacks.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierPropertyAppender3 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal IdentifierPropertyAppender3()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> idacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Identifier tokens come before property tokens; both are fetched at call time and
                // enumerated lazily.
                return SeqModule.Append<CodeToken>(idacc.Result, pacc.Result);
            }

            /// <summary>
            /// Shared instance, since the combination uses only the two arguments.
            /// </summary>
            internal static readonly IdentifierPropertyAppender3 Instance = new IdentifierPropertyAppender3();
        }

        /// <summary>
        /// Passes through the tokens folded for a single Field child. The node's own path and
        /// positions add nothing.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal FieldResultSelector()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Field, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> facc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // No copy or filtering: the caller receives facc's own sequence object.
                return facc.Result;
            }

            internal static readonly FieldResultSelector Instance = new FieldResultSelector();
        }

        /// <summary>
        /// Single-argument F# function from a NodePath to a sequence fixed when the object was
        /// built.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixedPathColoring : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Returned unchanged by Invoke for every path.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            internal FixedPathColoring(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                // Stored as given; a null or lazily generated sequence keeps that behavior for
                // every call.
                this.initial = initial;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                // Every path yields the identical object, so two callers share one sequence rather
                // than getting separate copies.
                return initial;
            }
        }

        /// <summary>
        /// Merges the results of two FieldGroup children into one sequence, the first group's
        /// tokens ahead of the second's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal FieldGroupAppender()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> fg1acc, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> fg2acc)
            {
                // With fg1acc yielding A and fg2acc yielding B and C, the enumeration gives A, B,
                // C. Each iteration of the result re-enumerates both sources.
                return SeqModule.Append<CodeToken>(fg1acc.Result, fg2acc.Result);
            }

            /// <summary>
            /// Shared instance; Invoke holds no state between calls.
            /// </summary>
            internal static readonly FieldGroupAppender Instance = new FieldGroupAppender();
        }

        /// <summary>
        /// Five-input factory for an optionally numbered identifier: it returns a function awaiting
        /// the Position array instead of tokens.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IndexedIdentifierColorer : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, FSharpOption<int>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>>
        {
            internal IndexedIdentifierColorer()
            {
            }

            public override FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                // Captures all five arguments in an IndexedIdentifierColoring. No Result is read
                // yet, so changes in what the Folded arguments return before the second call would
                // be seen by it.
                return new IndexedIdentifierColoring(this, ctx, no, id, fieldsacc, pacc);
            }

            /// <summary>
            /// Shared instance, because the new closure carries all per-call data.
            /// </summary>
            internal static readonly IndexedIdentifierColorer Instance = new IndexedIdentifierColorer();
        }

        /// <summary>
        /// Waits for the Position array, then concatenates the field-list and property tokens
        /// captured from IndexedIdentifierColorer.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IndexedIdentifierColoring : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Refers back to the factory that created this closure; hidden from debugger windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.IndexedIdentifierColorer Combiner;

            public global::Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// F# represents None of an FSharpOption as null, so this field is null when no number
            /// was supplied. Code reading it must not call members on it without a check.
            /// </summary>
            public FSharpOption<int> no;

            public global::Vallavan.Syntax.Identifier id;

            /// <summary>
            /// First contributor to the output sequence.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc;

            /// <summary>
            /// Contributes the tokens that follow those of fieldsacc.
            /// </summary>
            public global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc;

            /// <summary>
            /// Plain field assignment with no validation.
            /// </summary>
            internal IndexedIdentifierColoring(global::Vallavan.Services.WorkspaceQuery.CodeColoring.IndexedIdentifierColorer combiner, global::Vallavan.Semantics.NodePath ctx, FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                this.Combiner = combiner;
                this.ctx = ctx;
                this.no = no;
                this.id = id;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Same shape as FieldAndPropertyColoring: fieldsacc tokens then pacc tokens,
                // lazily appended when the Position array is applied. Neither no nor id affects
                // the output.
                return SeqModule.Append<CodeToken>(fieldsacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// Five-input factory whose closure combines three folded results: the identifier, the
        /// field list and the property.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupModificationColorer : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, FieldGroupModification, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>>
        {
            internal FieldGroupModificationColorer()
            {
            }

            public override FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> aidacc, FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> pacc)
            {
                // Returns a FieldGroupModificationColoring holding every argument, including fgm.
                // The actual token sequence is built only when that closure gets its Position
                // array.
                return new FieldGroupModificationColoring(this, ctx, aidacc, fgm, fieldsacc, pacc);
            }

            /// <summary>
            /// Shared instance; all per-call data lives in the closure it returns.
            /// </summary>
            internal static readonly FieldGroupModificationColorer Instance = new FieldGroupModificationColorer();
        }

        /// <summary>
        /// Deferred step that produces the identifier, field-list and property tokens for a field
        /// group modification.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupModificationColoring : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationColorer Combiner;

            public global::Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// Its Result supplies the leading tokens of the output.
            /// </summary>
            public global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> aidacc;

            /// <summary>
            /// Kept alongside the folded results but not consulted when the output is built.
            /// </summary>
            public FieldGroupModification fgm;

            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldsacc;

            public global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc;

            /// <summary>
            /// Stores references only; no Result is read during construction.
            /// </summary>
            internal FieldGroupModificationColoring(global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldGroupModificationColorer combiner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> aidacc, FieldGroupModification fgm, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> fieldsacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> pacc)
            {
                this.Combiner = combiner;
                this.ctx = ctx;
                this.aidacc = aidacc;
                this.fgm = fgm;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // The nested appends fix the order as aidacc, then fieldsacc, then pacc. For
                // example, an identifier yielding I, fields yielding F1 and F2, and a property
                // yielding P enumerate as I, F1, F2, P. Reordering the nesting would change the
                // token order seen by consumers.
                return SeqModule.Append<CodeToken>(SeqModule.Append<CodeToken>(aidacc.Result, fieldsacc.Result), pacc.Result);
            }
        }

        /// <summary>
        /// Passes a single FieldGroup child's folded tokens straight through as the node's result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal FieldGroupSelector()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<FieldGroup, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> fgacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns fgacc's own sequence without copying it.
                return fgacc.Result;
            }

            /// <summary>
            /// Shared instance, since the result depends only on fgacc.
            /// </summary>
            internal static readonly FieldGroupSelector Instance = new FieldGroupSelector();
        }

        /// <summary>
        /// Result of a node with one QueryElement child: exactly that child's folded tokens.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal QueryElementSelector()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> eacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Same sequence object as the child produced.
                return eacc.Result;
            }

            /// <summary>
            /// Shared instance; no per-object data is read.
            /// </summary>
            internal static readonly QueryElementSelector Instance = new QueryElementSelector();
        }

        /// <summary>
        /// Maps every NodePath to one sequence fixed at construction, mirroring FixedPathColoring.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixedQueryColoring : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Returned to every caller; captured by reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;

            internal FixedQueryColoring(global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial)
            {
                // No check is made, so whatever was supplied, including null, is what each Invoke
                // returns.
                this.initial = initial;
            }

            public override global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                // The same object goes to every path, so lazy generation reruns on each
                // enumeration by any consumer.
                return initial;
            }
        }

        /// <summary>
        /// Joins two QueryElement children's tokens, the first element's before the second's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal QueryElementAppender()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e1acc, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e2acc)
            {
                // With e1acc yielding X and e2acc yielding nothing, the output is X alone. An
                // empty side contributes no tokens and adds no separator.
                return SeqModule.Append<CodeToken>(e1acc.Result, e2acc.Result);
            }

            /// <summary>
            /// Shared instance, since only the arguments matter.
            /// </summary>
            internal static readonly QueryElementAppender Instance = new QueryElementAppender();
        }

        /// <summary>
        /// Passes through the folded tokens of a single AbstractQueryElement child; path and
        /// positions do not change them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AbstractQueryElementSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<AbstractQueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            internal AbstractQueryElementSelector()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<AbstractQueryElement, global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> aqeacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns aqeacc's sequence object directly.
                return aqeacc.Result;
            }

            /// <summary>
            /// One shared object suffices, because Invoke reads no fields.
            /// </summary>
            internal static readonly AbstractQueryElementSelector Instance = new AbstractQueryElementSelector();
        }
    }
}
