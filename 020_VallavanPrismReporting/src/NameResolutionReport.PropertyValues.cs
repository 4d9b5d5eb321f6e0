/*
 * Supplies the callbacks that a fold over property syntax uses to gather name-resolution results.
 * Each class is an F# multi-argument function object from FSharp.Core's OptimizedClosures, whose
 * Invoke takes a node path, the property node, the property's key identifier, the property's value
 * or its already-folded value, and positions, and returns a sequence of NameResolutionResult.
 * Callbacks for plain values (identifier-string pairs, qualified-name pairs, integers, booleans,
 * object references and lists of them) return a sequence captured at construction, so the value
 * adds nothing of its own. Callbacks for structured values return the Result of a Folded value the
 * caller built beforehand, so each child has to be folded before its callback runs. Callbacks that
 * capture nothing are shared through static Instance fields; two split their arguments into five
 * plus the position array, and the signature case captures five values into a combiner that takes
 * three more.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// Handles a property whose value is a list of identifier-equals-string pairs. Because it
        /// derives from the five-argument OptimizedClosures base, a caller holding all five
        /// arguments can call this Invoke directly without building intermediate curried closures,
        /// and a caller applying them one at a time reaches the same Invoke through the base class.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyIdentifierStringResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The sequence every call returns, hidden from debugger variable windows. It is a
            /// public mutable field, so reassigning it changes what later calls return.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Takes the sequence to hand back. Each distinct sequence needs its own instance, so
            /// unlike the folded-value resolvers below there is no shared Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIdentifierStringResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                // The reference is stored as given, with no copy and no null check: a null
                // argument makes Invoke return null, and a lazily built sequence is only
                // enumerated by whoever consumes the result.
                this.initial = initial;
            }
            /// <summary>
            /// The result depends on none of the five inputs. Example: if initial holds two results
            /// and iess holds three pairs, the call yields those same two results and the pairs add
            /// no entries.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> iess, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Repeated calls return the same captured reference rather than a fresh sequence.
                return initial;
            }
        }

        /// <summary>
        /// Same pass-through pattern, for a value made of qualified-name-equals-qualified-name
        /// pairs. The pairs are not inspected, so names inside them produce no resolution results
        /// in this callback.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyQualifiedNameResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Pass-through sequence, hidden from the debugger and publicly writable like its
            /// counterpart above.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// One instance per sequence to pass through.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyQualifiedNameResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            /// <summary>
            /// Example: with an empty initial sequence the result is empty, however many pairs v
            /// contains.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Integer-valued property. The number carries no names, so only the captured sequence is
        /// returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyIntegerResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, int, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Sequence returned for every integer value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Stores the sequence that every later call returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIntegerResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            /// <summary>
            /// Example: v = 42, v = 0 and v = -1 all yield the same captured sequence, so the
            /// integer's value or range never changes the outcome.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, int v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Boolean-valued property, handled by the same pass-through pattern.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyBooleanResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, bool, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Sequence returned for both boolean values.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Stores the sequence that every later call returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyBooleanResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            /// <summary>
            /// true and false give identical results, since v is not read.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, bool v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property whose value is a single object reference. The reference is not resolved here;
        /// only the captured sequence comes back, so any lookup of v has to happen outside this
        /// callback.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyObjectReferenceResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Sequence returned whatever reference is passed.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Stores the sequence that every later call returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyObjectReferenceResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            /// <summary>
            /// The result is the same whatever object reference v holds.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Syntax.ObjectReference v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Property whose value is an F# list of object references, handled by the same
        /// pass-through pattern.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyObjectReferenceListResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Sequence returned for every list passed in.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial;
            /// <summary>
            /// Stores the sequence that every later call returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyObjectReferenceListResolver(global::System.Collections.Generic.IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }
            /// <summary>
            /// An empty list and a list of many references give the same result; the list is never
            /// walked.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Permission-valued property. The class has no fields and returns what the fold over the
        /// permission value already produced, so that fold must be complete before Invoke runs.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyPermissionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPermissionResolver()
            {
            }
            /// <summary>
            /// Only permacc affects the result. Example: if folding the permission produced three
            /// results, those three are this property's whole contribution, and the key identifier,
            /// node path and positions add nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> permacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // The folded Result is returned directly rather than appended to another sequence,
                // so earlier results appear only if the fold that built permacc carried them in.
                return permacc.Result;
            }

            /// <summary>
            /// One shared instance serves every call, since there is no per-call state.
            /// </summary>
            internal static readonly PropertyPermissionResolver Instance = new PropertyPermissionResolver();
        }

        /// <summary>
        /// Expression-valued property. Its base takes five arguments, ending with the expression's
        /// own Position, and yields a one-argument function of the position array, so the caller
        /// supplies the positions in a second application.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyExpressionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyExpressionResolver()
            {
            }
            /// <summary>
            /// Packs this instance and all five arguments into a thunk; no result is computed until
            /// the thunk receives the positions.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc, global::Vallavan.Syntax.Position epos)
            {
                // A new thunk per call, so each property occurrence keeps its own eacc.
                return new ExpressionFoldThunk(this, ctx, node, k, eacc, epos);
            }

            /// <summary>
            /// Shared instance; the class has no fields, so one object serves every expression
            /// property.
            /// </summary>
            internal static readonly PropertyExpressionResolver Instance = new PropertyExpressionResolver();
        }

        /// <summary>
        /// Second stage of the expression case. It holds the five first-stage arguments and, when
        /// given the position array, returns the expression fold's Result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The resolver that created this thunk, hidden from debugger windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PropertyExpressionResolver Factory;
            /// <summary>
            /// Node path captured from the first stage.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// Property node captured from the first stage.
            /// </summary>
            public global::Vallavan.Syntax.Property node;
            /// <summary>
            /// Key identifier, filled from the constructor parameter k.
            /// </summary>
            public global::Vallavan.Syntax.Identifier Key;
            /// <summary>
            /// Folded expression whose Result becomes the thunk's answer.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc;
            /// <summary>
            /// Position of the expression itself, separate from the position array given to Invoke.
            /// </summary>
            public global::Vallavan.Syntax.Position epos;
            /// <summary>
            /// PropertyExpressionResolver.Invoke passes in its own reference and its five
            /// arguments; each is stored unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionFoldThunk(PropertyExpressionResolver factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc, global::Vallavan.Syntax.Position epos)
            {
                this.Factory = factory;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.eacc = eacc;
                this.epos = epos;
            }
            /// <summary>
            /// Example: if eacc.Result holds one result, calling with any array, including an empty
            /// one, yields that one result; p plays no part.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.eacc.Result;
            }
        }

        /// <summary>
        /// Has the same argument types and the same two-stage shape as the expression resolver but
        /// builds an ExpressionPositionThunk; both return eacc.Result for the same eacc.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyPositionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPositionResolver()
            {
            }
            /// <summary>
            /// Captures this instance and the five arguments in a thunk, deferring all work until
            /// the position array arrives.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc, global::Vallavan.Syntax.Position epos)
            {
                // A fresh thunk per call keeps each occurrence's eacc and epos separate.
                return new ExpressionPositionThunk(this, ctx, node, k, eacc, epos);
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyPositionResolver Instance = new PropertyPositionResolver();
        }

        /// <summary>
        /// Second stage of the position case, structured like ExpressionFoldThunk and returning the
        /// folded expression's Result when invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionPositionThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The resolver that created this thunk, hidden from debugger windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PropertyPositionResolver Factory;
            /// <summary>
            /// Node path captured from the first stage.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// Property node captured from the first stage.
            /// </summary>
            public global::Vallavan.Syntax.Property node;
            /// <summary>
            /// Key identifier, filled from the constructor parameter k.
            /// </summary>
            public global::Vallavan.Syntax.Identifier Key;
            /// <summary>
            /// Folded expression whose Result the thunk returns.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc;
            /// <summary>
            /// Position of the expression, stored next to the fold.
            /// </summary>
            public global::Vallavan.Syntax.Position epos;
            /// <summary>
            /// Every argument is stored as given, with no copy or validation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionPositionThunk(PropertyPositionResolver factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> eacc, global::Vallavan.Syntax.Position epos)
            {
                this.Factory = factory;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.eacc = eacc;
                this.epos = epos;
            }
            /// <summary>
            /// Whatever the array p holds, the answer is eacc.Result, identical to
            /// ExpressionFoldThunk for the same eacc.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return this.eacc.Result;
            }
        }

        /// <summary>
        /// Property holding a list of table relations. The whole list is folded as one Folded
        /// value, so trsacc covers every relation together rather than one value per relation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTableRelationResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTableRelationResolver()
            {
            }
            /// <summary>
            /// Only trsacc is read. Example: two relations that each resolved two names give back
            /// whatever combined sequence the list fold produced, here up to four results.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> trsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Result is returned directly, so its laziness and contents are exactly those
                // built by the list fold.
                return trsacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyTableRelationResolver Instance = new PropertyTableRelationResolver();
        }

        /// <summary>
        /// Property whose value is a view expression, resolved from a fold the caller has already
        /// run.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyViewResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyViewResolver()
            {
            }
            /// <summary>
            /// The key parameter is named s here but has the same role as k elsewhere and does not
            /// affect the result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> veacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // The view fold's Result passes through unchanged.
                return veacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyViewResolver Instance = new PropertyViewResolver();
        }

        /// <summary>
        /// Property holding an F# list of order-by expressions, folded as one value.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyOrderByResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyOrderByResolver()
            {
            }
            /// <summary>
            /// Example: an empty order-by list yields whatever the list fold produced for no
            /// elements; this callback adds nothing either way.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> obesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the list fold's Result as is.
                return obesacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyOrderByResolver Instance = new PropertyOrderByResolver();
        }

        /// <summary>
        /// Property holding an F# list of conditions; the conditions are folded as one list before
        /// this callback runs.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyConditionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyConditionResolver()
            {
            }
            /// <summary>
            /// Only leacc affects the result; the path, node, key and positions do not.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> leacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the condition-list fold's Result unchanged.
                return leacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyConditionResolver Instance = new PropertyConditionResolver();
        }

        /// <summary>
        /// Calc-formula property. The formula arrives already folded, so the names it references
        /// are whatever that fold collected.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyCalcFormulaResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyCalcFormulaResolver()
            {
            }
            /// <summary>
            /// The answer is cfacc.Result alone; it is not merged with anything else.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> cfacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the formula fold's Result directly.
                return cfacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyCalcFormulaResolver Instance = new PropertyCalcFormulaResolver();
        }

        /// <summary>
        /// Property whose value is an F# list of identifiers, folded as one list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyIdentifierListResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIdentifierListResolver()
            {
            }
            /// <summary>
            /// Example: a list of three identifiers gives back whatever the fold produced for them
            /// as a group, neither more nor fewer entries.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> fieldsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the identifier-list fold's Result unchanged.
                return fieldsacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyIdentifierListResolver Instance = new PropertyIdentifierListResolver();
        }

        /// <summary>
        /// Property whose value is a single identifier folded on its own, as opposed to the list
        /// case above.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyIdentifierResolverAlt : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyIdentifierResolverAlt()
            {
            }
            /// <summary>
            /// Only idacc affects the result; s, the property key, does not.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<NameResolutionResult> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> idacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns the single-identifier fold's Result directly.
                return idacc.Result;
            }

            /// <summary>
            /// Shared instance; the class has no fields.
            /// </summary>
            internal static readonly PropertyIdentifierResolverAlt Instance = new PropertyIdentifierResolverAlt();
        }

        /// <summary>
        /// Signature-shaped property. The first five arguments are node path, property, folded
        /// annotation list, name identifier and folded parameter declaration. The folded optional
        /// return type, the folded tuple of optional variable declarations, statement and
        /// positions, and finally the position array arrive later through the returned function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SignatureFoldSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SignatureFoldSelector()
            {
            }
            /// <summary>
            /// Returns a combiner holding the five values; nothing is folded or merged at this
            /// stage.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> annosacc, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> paramacc)
            {
                // A new combiner per call, so each signature keeps its own annotations, name and
                // parameters.
                return new PropertyPartsCombiner(this, ctx, node, annosacc, n, paramacc);
            }

            /// <summary>
            /// Shared instance; the selector has no fields.
            /// </summary>
            internal static readonly SignatureFoldSelector Instance = new SignatureFoldSelector();
        }

        [global::System.Serializable]
        internal sealed partial class PropertyPartsCombiner : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The selector that built this combiner, hidden from debugger windows.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public SignatureFoldSelector Factory;
            /// <summary>
            /// Node path captured from the first stage.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// Property node captured from the first stage.
            /// </summary>
            public global::Vallavan.Syntax.Property node;
            /// <summary>
            /// Folded annotation list from the first stage.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> annosacc;
            /// <summary>
            /// Holds the identifier passed in as n.
            /// </summary>
            public global::Vallavan.Syntax.Identifier Name;
            /// <summary>
            /// Folded parameter declaration from the first stage.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> paramacc;
            /// <summary>
            /// SignatureFoldSelector.Invoke passes in its own reference and its five arguments,
            /// which are stored unchanged for the three-argument second stage declared by the base
            /// type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPartsCombiner(SignatureFoldSelector factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> annosacc, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<NameResolutionResult>> paramacc)
            {
                this.Factory = factory;
                this.ctx = ctx;
                this.node = node;
                this.annosacc = annosacc;
                this.Name = n;
                this.paramacc = paramacc;
            }
        }
    }
}
