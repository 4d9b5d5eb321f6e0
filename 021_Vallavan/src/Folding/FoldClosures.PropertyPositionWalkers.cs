/*
 * Lazily joins the source positions of a list of annotations into one sequence, and maps a
 * property's position array to positional nodes. AnnotationPositionSequence2 is a resumable state
 * machine built on FSharp.Core's GeneratedSequenceBase. It yields the positions of each annotation
 * in annos.Source in list order, then hands enumeration over to its Positions array, disposing
 * each enumerator it opened on the way. The classes whose names end in Walker are function objects
 * with no fields, reached through their static Instance fields. Every one of them ends in
 * PositionFolder.SpanningNodes, called with the context path, the position array and an empty node
 * sequence. AttributedPositionWalker and ExpressionFoldWalker take their leading arguments first
 * and return a closure that waits for the positions, so nothing is computed until that closure is
 * applied.
 */
namespace Folding
{
    using PositionFolder = global::Helpers.PositionFolder;
    using Syntax = global::Vallavan.Syntax;
    using Semantics = global::Vallavan.Semantics;

    internal static partial class FoldClosures
    {
        /// <summary>
        /// Enumerator state machine for the concatenation of every annotation's positions followed
        /// by Positions. State codes: 0 fresh; 1 outer annotation enumerator open with no inner
        /// one; 2 inner enumerator just opened and not yet advanced; 3 inner enumerator has yielded
        /// current; 4 handed off to Positions; 5 finished. All progress lives in mutable fields, so
        /// one instance must be driven by one consumer at a time; GetFreshEnumerator supplies a
        /// separate instance per enumeration.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AnnotationPositionSequence2 : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Syntax.Position>
        {
            /// <summary>
            /// Source of the annotations walked first; only its Source is read, cast to
            /// IEnumerable&lt;Annotation&gt; when enumeration starts in state 0.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Syntax.Annotation>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> annos;

            /// <summary>
            /// Positions emitted after all annotation positions; they are passed to the base class
            /// as the continuation sequence, so they follow even when annos.Source is empty.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<Syntax.Position> Positions;

            /// <summary>
            /// Outer enumerator over the annotations; it is non-null only in states 1 to 3 and is
            /// cleared after being disposed before the hand-off to Positions.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<Syntax.Annotation> @enum;

            /// <summary>
            /// Inner enumerator over the current annotation's positions; opened in state 2,
            /// yielding in state 3, and disposed and nulled before the next annotation is taken.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<Syntax.Position> enum0;

            /// <summary>
            /// Read at the start of GenerateNext to resume where the previous call stopped, and by
            /// Close and CheckClose to decide which enumerators are still held.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int State;

            /// <summary>
            /// Most recently yielded position, exposed through LastGenerated; reset to default when
            /// the sequence ends or is closed.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Syntax.Position current;

            /// <summary>
            /// Takes every field explicitly so GetFreshEnumerator can build a new machine in state
            /// 0 with null enumerators while sharing annos and Positions.
            /// </summary>
            public AnnotationPositionSequence2(global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Syntax.Annotation>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> annos, global::System.Collections.Immutable.ImmutableArray<Syntax.Position> positions, global::System.Collections.Generic.IEnumerator<Syntax.Annotation> @enum, global::System.Collections.Generic.IEnumerator<Syntax.Position> enum0, int state, Syntax.Position current) : base()
            {
                this.annos = annos;
                this.Positions = positions;
                this.@enum = @enum;
                this.enum0 = enum0;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Advances the machine by one step using GeneratedSequenceBase's return codes: 1 means
            /// current holds a new position, 2 means continue with the sequence stored in next, 0
            /// means done. Example with two annotations holding positions [a] and [b, c] and
            /// Positions [d]: successive calls return 1 with a, 1 with b, 1 with c, then 2 with
            /// next set to Positions, after which the base class enumerates d. With no annotations
            /// the first call already returns 2.
            /// </summary>
            public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<Syntax.Position> next)
            {
                int state = this.State;
                // States 4 and 5 both mean nothing is left here; a further call settles in 5,
                // clears current and reports the end with 0.
                if (state == 4 || state == 5)
                {
                    this.State = 5;
                    this.current = default(Syntax.Position);
                    return 0;
                }
                // Entry in state 1 (outer open, no inner one) bypasses the loop and goes straight
                // to disposing the outer enumerator and handing off Positions.
                if (state != 1)
                {
                    // State 3 resumes an inner enumerator that has already yielded. State 2 means
                    // one was opened but never advanced; in that case it is disposed without a
                    // MoveNext and the walk moves on to the next annotation.
                    bool innerActive = state == 2 || state == 3;
                    bool skipMove = state == 2;
                    // Only state 0 reaches this branch: the outer enumerator is opened and State
                    // is set to 1 so that Close knows it must be disposed.
                    if (!innerActive)
                    {
                        this.@enum = ((global::System.Collections.Generic.IEnumerable<Syntax.Annotation>)this.annos.Source).GetEnumerator();
                        this.State = 1;
                    }
                    // Each pass either yields one position from the inner enumerator or, once that
                    // is exhausted, opens the next annotation's enumerator. Leaving the loop means
                    // the annotations are used up.
                    while (true)
                    {
                        if (innerActive)
                        {
                            // State 3 is stored before returning, so the next call resumes with
                            // MoveNext on the same inner enumerator.
                            if (!skipMove && this.enum0.MoveNext())
                            {
                                Syntax.Position position = this.enum0.Current;
                                this.State = 3;
                                this.current = position;
                                return 1;
                            }
                            // State drops to 1 before Dispose so that, if Dispose throws, Close
                            // sees only the outer enumerator as held and does not dispose this one
                            // a second time.
                            this.State = 1;
                            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<Syntax.Position>>(this.enum0);
                            // Clearing the field keeps a disposed enumerator from being used again
                            // when no annotation remains.
                            this.enum0 = null;
                            // The skip applies only to the enumerator that was pending when
                            // GenerateNext was entered; every later annotation's enumerator is
                            // advanced normally.
                            skipMove = false;
                        }
                        if (!this.@enum.MoveNext())
                        {
                            break;
                        }
                        // An annotation whose Positions is empty contributes nothing: its first
                        // inner MoveNext fails and the loop goes straight on to the next
                        // annotation.
                        Syntax.Annotation annotation = this.@enum.Current;
                        this.enum0 = ((global::System.Collections.Generic.IEnumerable<Syntax.Position>)annotation.Positions).GetEnumerator();
                        // State 2 marks the new inner enumerator as held before its first
                        // MoveNext, so Close disposes it if that MoveNext throws.
                        this.State = 2;
                        innerActive = true;
                    }
                }
                // State 5 is set before disposing the outer enumerator so that, if Dispose throws,
                // Close does not try it again.
                this.State = 5;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<Syntax.Annotation>>(this.@enum);
                this.@enum = null;
                // State 4 records the hand-off; no enumerator is held any more, and the next call
                // returns 0.
                this.State = 4;
                // The array is boxed to IEnumerable<Position> so the base class can carry on with
                // it as the tail of this sequence.
                next = (global::System.Collections.Generic.IEnumerable<Syntax.Position>)this.Positions;
                return 2;
            }

            /// <summary>
            /// Releases whatever enumerators the current state still holds, the inner one first,
            /// and leaves the machine in state 5. Every branch lowers State before it calls
            /// Dispose, so each pass makes progress even if Dispose throws. From state 3, two
            /// failing disposals take two passes (3 to 1, then 1 to 5). Exceptions are caught so
            /// the outer enumerator is still disposed after the inner one fails; only the last one
            /// caught is rethrown.
            /// </summary>
            public override void Close()
            {
                global::System.Exception ex = null;
                while (this.State != 5)
                {
                    // Each pass handles one state; a throw midway leaves State already lowered, so
                    // the next pass continues from there.
                    try
                    {
                        int state = this.State;
                        if (state == 2 || state == 3)
                        {
                            this.State = 1;
                            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<Syntax.Position>>(this.enum0);
                        }
                        if (state == 1 || state == 2 || state == 3)
                        {
                            this.State = 5;
                            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<Syntax.Annotation>>(this.@enum);
                        }
                        // States 0 and 4 hold nothing to dispose and reach here directly; every
                        // path that completes without a throw ends in state 5 with current
                        // cleared.
                        this.State = 5;
                        this.current = default(Syntax.Position);
                    }
                    catch (global::System.Exception ex3)
                    {
                        // A RuntimeWrappedException, used for thrown objects that do not derive
                        // from Exception, is replaced by the object it wraps before being stored.
                        object obj = ex3 is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? wrapped.WrappedException : ex3;
                        ex = (global::System.Exception)obj;
                    }
                }
                // The rethrow comes only after State has reached 5, so a failure during Close
                // still leaves the enumerator finished.
                if (ex != null)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Tells the base class whether Close has work to do: true exactly in states 1 to 3,
            /// where the outer and possibly an inner enumerator are held.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.State)
                    {
                        case 1:
                        case 2:
                        case 3:
                            return true;
                        default:
                            return false;
                    }
                }
            }

            /// <summary>
            /// Returns the position from the last GenerateNext call that returned 1; it is default
            /// before the first yield and after finishing or closing.
            /// </summary>
            public override Syntax.Position LastGenerated
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Builds an independent machine over the same annos and Positions in state 0. Each
            /// enumeration of the sequence therefore restarts from the first annotation without
            /// disturbing any other enumeration in progress.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::System.Collections.Generic.IEnumerator<Syntax.Position> GetFreshEnumerator()
            {
                global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Syntax.Annotation>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> annos = this.annos;
                global::System.Collections.Immutable.ImmutableArray<Syntax.Position> positions = this.Positions;
                global::System.Collections.Generic.IEnumerator<Syntax.Annotation> @enum = null;
                global::System.Collections.Generic.IEnumerator<Syntax.Position> enum0 = null;
                int num = 0;
                Syntax.Position position;
                position = default(Syntax.Position);
                return new FoldClosures.AnnotationPositionSequence2(annos, positions, @enum, enum0, num, position);
            }
        }

        /// <summary>
        /// Turns a property's positions into positional nodes by passing ctx and p to
        /// PositionFolder.SpanningNodes. The result depends only on ctx and p.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyPositionWalker() : base()
            {
            }

            /// <summary>
            /// All four arguments arrive in a single call, as OptimizedClosures.FSharpFunc allows,
            /// rather than being applied one at a time.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                // An empty sequence is always passed as the third argument of SpanningNodes.
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                // The cast boxes the ImmutableArray so it can be passed as IEnumerable<Position>.
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            /// <summary>
            /// One shared instance serves every caller; the class has no fields, so sharing it
            /// carries no state between calls.
            /// </summary>
            internal static readonly FoldClosures.PropertyPositionWalker Instance = new FoldClosures.PropertyPositionWalker();
        }

        /// <summary>
        /// Walker for a property carrying a string value v. For the same ctx and p it returns the
        /// same call result as PropertyPositionWalker, because v, node and k never reach
        /// SpanningNodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,string,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringPositionWalker() : base()
            {
            }

            /// <summary>
            /// Takes all five arguments in one call; only ctx and the boxed array p are forwarded.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,string v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            /// <summary>
            /// Shared, field-free instance; every use goes through this object.
            /// </summary>
            internal static readonly FoldClosures.StringPositionWalker Instance = new FoldClosures.StringPositionWalker();
        }

        /// <summary>
        /// Same shape as StringPositionWalker, taking a string value v and then the positions. Its
        /// result is again SpanningNodes over ctx and p with an empty sequence, so swapping it for
        /// StringPositionWalker gives the same call.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringFallbackPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,string,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringFallbackPositionWalker() : base()
            {
            }

            /// <summary>
            /// v, node and k are accepted but the nodes come from ctx and p alone.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,string v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.StringFallbackPositionWalker Instance = new FoldClosures.StringFallbackPositionWalker();
        }

        /// <summary>
        /// Walker for a property whose value is an F# list of strings; the list's contents and
        /// length play no part in the nodes produced.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringListPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<string>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringListPositionWalker() : base()
            {
            }

            /// <summary>
            /// The list v is not enumerated here; an empty or long list gives the same result for
            /// the same ctx and p.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Microsoft.FSharp.Collections.FSharpList<string> v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.StringListPositionWalker Instance = new FoldClosures.StringListPositionWalker();
        }

        /// <summary>
        /// Two-stage walker: Invoke takes ctx, node, k, v and optional label attributes and returns
        /// a one-argument function of the position array. Nothing is computed until that function
        /// is applied, and the positions are the last argument supplied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AttributedPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,string,global::Microsoft.FSharp.Core.FSharpOption<Syntax.LabelAttributes>,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AttributedPositionWalker() : base()
            {
            }

            /// <summary>
            /// Captures the five arguments in a new AttributedPositionClosure on each call; whether
            /// attributes is Some or None does not change what the closure later computes.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,string v,global::Microsoft.FSharp.Core.FSharpOption<Syntax.LabelAttributes> attributes)
            {
                // Passing this as owner links the closure back to the shared walker instance.
                return new FoldClosures.AttributedPositionClosure(this, ctx, node, k, v, attributes);
            }

            internal static readonly FoldClosures.AttributedPositionWalker Instance = new FoldClosures.AttributedPositionWalker();
        }

        /// <summary>
        /// Second stage of AttributedPositionWalker: holds the captured arguments until the
        /// position array arrives. Each closure is created per call, so captured values are not
        /// shared between calls.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AttributedPositionClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            /// <summary>
            /// Walker instance that created this closure; Invoke never reads it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FoldClosures.AttributedPositionWalker Owner;

            /// <summary>
            /// Context path captured at creation time; the only captured value Invoke reads.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public Syntax.Property node;

            /// <summary>
            /// Property key captured from the first stage; kept for the closure's lifetime but not
            /// used to compute the result.
            /// </summary>
            public Syntax.Identifier Key;

            public string Value;

            /// <summary>
            /// Optional label attributes from the first stage; None and Some give the same result
            /// here.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<Syntax.LabelAttributes> attributes;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AttributedPositionClosure(FoldClosures.AttributedPositionWalker owner, global::Vallavan.Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, string v, global::Microsoft.FSharp.Core.FSharpOption<Syntax.LabelAttributes> attributes) : base()
            {
                this.Owner = owner;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.Value = v;
                this.attributes = attributes;
            }

            /// <summary>
            /// Final stage: applies the captured ctx to the given positions. For the same ctx and p
            /// it yields the same call as the one-stage walkers, so the two-step application only
            /// delays the work.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                // ctx is copied to a local before the call; the other captured fields are not
                // consulted.
                global::Vallavan.Semantics.NodePath ctx = this.ctx;
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }
        }

        /// <summary>
        /// Walker for a property whose value is an already folded list of optional identifiers
        /// (valuesacc). The nodes already accumulated in valuesacc are not merged in; only ctx and
        /// p produce the result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FoldedIdentifierWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<Syntax.Identifier>>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FoldedIdentifierWalker() : base()
            {
            }

            /// <summary>
            /// valuesacc is passed in but not read, so the identifiers' own positions do not appear
            /// in this result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<Syntax.Identifier>>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> valuesacc,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.FoldedIdentifierWalker Instance = new FoldClosures.FoldedIdentifierWalker();
        }

        /// <summary>
        /// Walker for a property holding a list of IdentifierEqualsString entries; the entries do
        /// not affect the nodes, which come from ctx and p.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierEqualsWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<Syntax.IdentifierEqualsString>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierEqualsWalker() : base()
            {
            }

            /// <summary>
            /// iess is not enumerated; an empty list and a full one give the same result for the
            /// same ctx and p.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Microsoft.FSharp.Collections.FSharpList<Syntax.IdentifierEqualsString> iess,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.IdentifierEqualsWalker Instance = new FoldClosures.IdentifierEqualsWalker();
        }

        /// <summary>
        /// Walker for a property holding a list of QualifiedNameEqualsQualifiedName pairs; it
        /// produces nodes from the property positions only.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QualifiedNameWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<Syntax.QualifiedNameEqualsQualifiedName>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QualifiedNameWalker() : base()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Microsoft.FSharp.Collections.FSharpList<Syntax.QualifiedNameEqualsQualifiedName> v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.QualifiedNameWalker Instance = new FoldClosures.QualifiedNameWalker();
        }

        /// <summary>
        /// Walker for a property whose value is a folded Permission (permacc). As with
        /// FoldedIdentifierWalker, the accumulated nodes inside permacc are not included in the
        /// result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PermissionFoldWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Vallavan.Folder.Folded<Syntax.Permission,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PermissionFoldWalker() : base()
            {
            }

            /// <summary>
            /// permacc is received but not read; the result is SpanningNodes over ctx and p.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Vallavan.Folder.Folded<Syntax.Permission,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> permacc,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.PermissionFoldWalker Instance = new FoldClosures.PermissionFoldWalker();
        }

        /// <summary>
        /// Walker for an integer-valued property; the value v, including zero or negative numbers,
        /// does not change the nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,int,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntPositionWalker() : base()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,int v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.IntPositionWalker Instance = new FoldClosures.IntPositionWalker();
        }

        /// <summary>
        /// Walker for a boolean property; true and false give the same result for the same ctx and
        /// p.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BoolPositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,bool,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BoolPositionWalker() : base()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,bool v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.BoolPositionWalker Instance = new FoldClosures.BoolPositionWalker();
        }

        /// <summary>
        /// Walker for a property holding a single ObjectReference; the reference itself is not
        /// resolved or inspected.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ObjectReferencePositionWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,Syntax.ObjectReference,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ObjectReferencePositionWalker() : base()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,Syntax.ObjectReference v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.ObjectReferencePositionWalker Instance = new FoldClosures.ObjectReferencePositionWalker();
        }

        /// <summary>
        /// Walker for a property holding a list of ObjectReference values; the list is not walked,
        /// so the references contribute no nodes of their own.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ObjectReferenceListWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<Syntax.ObjectReference>,global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ObjectReferenceListWalker() : base()
            {
            }

            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Microsoft.FSharp.Collections.FSharpList<Syntax.ObjectReference> v,global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }

            internal static readonly FoldClosures.ObjectReferenceListWalker Instance = new FoldClosures.ObjectReferenceListWalker();
        }

        /// <summary>
        /// Two-stage walker for a property whose value is a folded Expression (eacc) located at
        /// epos. Invoke captures these with ctx, node and k and returns a function of the position
        /// array, in the same pattern as AttributedPositionWalker.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldWalker : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Vallavan.Folder.Folded<Syntax.Expression,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>,Syntax.Position,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionFoldWalker() : base()
            {
            }

            /// <summary>
            /// Each call allocates a new ExpressionFoldClosure; epos and eacc are stored but do not
            /// change what the closure computes.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx,Syntax.Property node,Syntax.Identifier k,global::Vallavan.Folder.Folded<Syntax.Expression,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> eacc,Syntax.Position epos)
            {
                // The walker passes itself as owner so the closure keeps a link to the shared
                // instance.
                return new FoldClosures.ExpressionFoldClosure(this, ctx, node, k, eacc, epos);
            }

            internal static readonly FoldClosures.ExpressionFoldWalker Instance = new FoldClosures.ExpressionFoldWalker();
        }

        /// <summary>
        /// Second stage of ExpressionFoldWalker: stores the first-stage arguments and computes
        /// nodes once the position array is supplied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionFoldClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FoldClosures.ExpressionFoldWalker Owner;

            public global::Vallavan.Semantics.NodePath ctx;

            public Syntax.Property node;

            public Syntax.Identifier Key;

            /// <summary>
            /// Folded expression from the first stage; its accumulated nodes are not added to the
            /// result.
            /// </summary>
            public global::Vallavan.Folder.Folded<Syntax.Expression,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> eacc;

            /// <summary>
            /// Position of the expression from the first stage; it is not among the positions
            /// passed to SpanningNodes.
            /// </summary>
            public Syntax.Position epos;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionFoldClosure(FoldClosures.ExpressionFoldWalker owner, global::Vallavan.Semantics.NodePath ctx, Syntax.Property node, Syntax.Identifier k, global::Vallavan.Folder.Folded<Syntax.Expression,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>> eacc, Syntax.Position epos) : base()
            {
                this.Owner = owner;
                this.ctx = ctx;
                this.node = node;
                this.Key = k;
                this.eacc = eacc;
                this.epos = epos;
            }

            /// <summary>
            /// Applies the captured ctx to the given positions; the result matches a one-stage
            /// walker called with the same ctx and p.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> Invoke(global::System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
            {
                // Only ctx is read from the captured state before the call.
                global::Vallavan.Semantics.NodePath ctx = this.ctx;
                global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode> empty = global::Microsoft.FSharp.Collections.SeqModule.Empty<Semantics.PositionalNode>();
                return PositionFolder.SpanningNodes(ctx, (global::System.Collections.Generic.IEnumerable<Syntax.Position>)p, empty);
            }
        }

        [global::System.Serializable]
        internal sealed partial class ExpressionPositionClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,Syntax.Property,Syntax.Identifier,global::Vallavan.Folder.Folded<Syntax.Expression,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>,Syntax.Position,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Syntax.Position>,global::System.Collections.Generic.IEnumerable<Semantics.PositionalNode>>>
        {
            /// <summary>
            /// Takes no arguments and sets nothing beyond the base constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionPositionClosure() : base()
            {
            }
        }
    }
}
