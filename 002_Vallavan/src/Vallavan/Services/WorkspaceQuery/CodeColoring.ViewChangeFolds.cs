/*
 * Combines Folded accumulators into one lazy sequence of tuples, each pairing a NodePath with an
 * optional VariableDeclarations, a Statement and an ImmutableArray of Position. Several classes
 * take two accumulators and join their Result sequences with Seq.append, the first argument's
 * items first. Others hand one accumulator's Result straight back, and two return a sequence
 * captured at construction, whatever NodePath they receive. Most stateless classes expose a single
 * shared Instance, while the capturing ones are built per value. The extra arguments some Invoke
 * methods take, such as a NodePath, a Positioning, an Identifier or a Position array, do not
 * change what they return.
 */
namespace Vallavan.Services.WorkspaceQuery {
    using static Microsoft.FSharp.Core.Operators;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    
    
    /// <summary>
    /// Pure AST helper for semantic-token coloring.
    /// </summary>
    public static partial class CodeColoring {
        
        internal sealed partial class IdentifierListFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Takes all five arguments in one call, as the OptimizedClosures base allows, so
            /// callers can skip a chain of partially applied closures. Only the two Folded
            /// accumulators feed the result; ctx, p and keywordId are accepted so the signature
            /// matches, but none of them is read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> idOptacc, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> viewacc, global::Vallavan.Syntax.Identifier keywordId) {
                // Seq.append is lazy, so nothing is enumerated here. The items of idOptacc.Result
                // come before those of viewacc.Result: if the first yields 2 tuples and the second
                // 3, the result yields 5, the 2 first. Swapping the arguments would reverse that
                // order.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(idOptacc.Result, viewacc.Result);
            }
            /// <summary>
            /// The class holds no fields, so this one instance can serve every call and no caller
            /// needs to allocate its own.
            /// </summary>
            internal static readonly IdentifierListFunction Instance = new IdentifierListFunction();
        }
        
        /// <summary>
        /// Wraps one fixed sequence as a function of NodePath: whatever path is passed, Invoke
        /// hands back the sequence given to the constructor. The Serializable attribute marks the
        /// type as serializable to the runtime's serializers.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ConstantNodeSequence3 : Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>  {
            
            /// <summary>
            /// The attribute hides this field from debugger variable windows. It is public and not
            /// readonly, so Invoke returns whatever value the field holds at the moment of the
            /// call, not necessarily the one passed to the constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;
            
            /// <summary>
            /// DebuggerNonUserCode makes the debugger step over this constructor by default, and it
            /// does not stop inside it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ConstantNodeSequence3(System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial) {
                // The reference is kept as given, with no copy and no enumeration. A lazy sequence
                // therefore does no work until a consumer enumerates what Invoke returns.
                this.initial = initial;
            }
            
            /// <summary>
            /// ctx is not consulted. Two calls with different NodePath values return the same
            /// object, so the function is constant over all paths.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx) {
                // Returns the stored reference itself, not a new sequence. Each enumeration by a
                // caller walks it again, so a lazy source repeats its work once per enumeration.
                return this.initial;
            }
        }
        
        /// <summary>
        /// Joins the Result sequences of two accumulators whose first type argument is ViewChange,
        /// keeping the order of the arguments. It takes a NodePath and the two accumulators as a
        /// three-argument function.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ViewChangeAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Takes nothing and stores nothing. Callers normally reach the class through the
            /// shared Instance field rather than this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ViewChangeAppender2() {
            }
            
            /// <summary>
            /// The NodePath argument fits the three-argument function shape, but the returned
            /// sequence is built from view1acc and view2acc alone.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> view1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> view2acc) {
                // Items from view1acc are yielded first, then those from view2acc. If
                // view1acc.Result is empty, the output is exactly view2acc's items, and the
                // reverse holds too. Neither source is enumerated until the returned sequence is.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(view1acc.Result, view2acc.Result);
            }
            /// <summary>
            /// A single shared instance; with no fields, there is nothing to keep apart between
            /// calls.
            /// </summary>
            internal static readonly ViewChangeAppender2 Instance = new ViewChangeAppender2();
        }
        
        /// <summary>
        /// Passes through the Result of one ViewChange accumulator unchanged, as a two-argument
        /// function of a NodePath and that accumulator.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ViewChangeUnwrapper : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// The constructor sets up no state. Instances differ in nothing, which is why the
            /// shared Instance below is enough.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ViewChangeUnwrapper() {
            }
            
            /// <summary>
            /// The NodePath is not read, and the output depends on viewacc alone. Two calls with
            /// the same accumulator and different paths return the same thing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> viewacc) {
                // Returns what viewacc.Result gives, without wrapping, copying or enumerating it.
                // An empty Result yields an empty output.
                return viewacc.Result;
            }
            /// <summary>
            /// One shared instance, since the class holds no fields.
            /// </summary>
            internal static readonly ViewChangeUnwrapper Instance = new ViewChangeUnwrapper();
        }
        
        /// <summary>
        /// Joins an accumulator over an optional Identifier with one over a list of AnalysisView,
        /// as a five-argument function. The output keeps the optional-Identifier items ahead of the
        /// list items.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class IdentifierAnalysisViewAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisView>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Stateless constructor; the shared Instance is the usual way to obtain the function.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal IdentifierAnalysisViewAppender() {
            }
            
            /// <summary>
            /// Of the five arguments, only idOptAcc and avsacc reach the result. ctx, p and
            /// keywordId are accepted to match the five-argument shape and are not read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> idOptAcc, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisView>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> avsacc, global::Vallavan.Syntax.Identifier keywordId) {
                // Lazy concatenation with idOptAcc's items first, then avsacc's. For example, if
                // idOptAcc.Result yields none and avsacc.Result yields 4, the result yields those
                // 4. If idOptAcc.Result yields 1, that item comes first and 5 come in all.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(idOptAcc.Result, avsacc.Result);
            }
            /// <summary>
            /// Shared single instance, because there are no fields to vary between uses.
            /// </summary>
            internal static readonly IdentifierAnalysisViewAppender Instance = new IdentifierAnalysisViewAppender();
        }
        
        /// <summary>
        /// Joins an Identifier accumulator with a Property accumulator, as a four-argument function
        /// whose last argument is a Position array.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class IdentifierPropertyAppender7 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// No fields are set, so every instance behaves the same; callers use the shared
            /// Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal IdentifierPropertyAppender7() {
            }
            
            /// <summary>
            /// Only idacc and pacc shape the result. The Position array p and the NodePath ctx are
            /// taken but not read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // Items from idacc.Result come before those from pacc.Result. Neither source is
                // enumerated until the caller enumerates the returned sequence, so any failure
                // inside a source surfaces at that later point, not here.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(idacc.Result, pacc.Result);
            }
            /// <summary>
            /// Shared single instance of this stateless function.
            /// </summary>
            internal static readonly IdentifierPropertyAppender7 Instance = new IdentifierPropertyAppender7();
        }
        
        /// <summary>
        /// Same shape and behaviour as IdentifierListFunction. It takes an optional-Identifier
        /// accumulator and an Identifier-list accumulator and joins their Results in argument
        /// order.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class OptionalIdentifierAnalysisViewAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Nothing to initialize; the shared Instance covers all uses.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal OptionalIdentifierAnalysisViewAppender2() {
            }
            
            /// <summary>
            /// The parameter named avsacc holds a Folded over a list of Identifier here. keyword, p
            /// and ctx do not change the output.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning p, global::Vallavan.Folder.Folded<FSharpOption<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> idOptAcc, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> avsacc, global::Vallavan.Syntax.Identifier keyword) {
                // With 1 item from idOptAcc.Result and 2 from avsacc.Result, the lazy result
                // yields 3 items, with the idOptAcc item first.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(idOptAcc.Result, avsacc.Result);
            }
            /// <summary>
            /// Shared single instance; the class has no fields.
            /// </summary>
            internal static readonly OptionalIdentifierAnalysisViewAppender2 Instance = new OptionalIdentifierAnalysisViewAppender2();
        }
        
        /// <summary>
        /// Joins an accumulator over a single AnalysisViewChange with one over a list of them. The
        /// two Folded types differ only in their first type argument and share the same result
        /// sequence type.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class AnalysisViewChangeAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// No state is captured; the shared Instance below is used.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AnalysisViewChangeAppender2() {
            }
            
            /// <summary>
            /// aview1acc holds the single-change accumulator and aview2acc the list accumulator.
            /// The NodePath is not read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisViewChange, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> aview1acc, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> aview2acc) {
                // The single change's items come first, then the list's, so the order of the
                // arguments is the order of the output. With 2 and 0 items, the result is those 2.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(aview1acc.Result, aview2acc.Result);
            }
            /// <summary>
            /// Shared single instance of this field-less function.
            /// </summary>
            internal static readonly AnalysisViewChangeAppender2 Instance = new AnalysisViewChangeAppender2();
        }
        
        /// <summary>
        /// Unwraps an accumulator over a list of AnalysisViewChange to its Result sequence,
        /// ignoring the path it is given.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class AnalysisViewChangeUnwrapper : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Stateless; instances are interchangeable with the shared Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AnalysisViewChangeUnwrapper() {
            }
            
            /// <summary>
            /// The output depends only on avsacc; ctx is not read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<global::Vallavan.Syntax.AnalysisViewChange>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> avsacc) {
                // Returned as is, with no items added or dropped. An empty Result gives an empty
                // output.
                return avsacc.Result;
            }
            /// <summary>
            /// Shared single instance.
            /// </summary>
            internal static readonly AnalysisViewChangeUnwrapper Instance = new AnalysisViewChangeUnwrapper();
        }
        
        /// <summary>
        /// Unwraps a ReportDataItems accumulator to its Result, as a three-argument function whose
        /// last argument is a Position array.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ReportDataItemsUnwrapper : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// Nothing to store; use the shared Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportDataItemsUnwrapper() {
            }
            
            /// <summary>
            /// Neither the Position array p nor the NodePath affects the output. Only dsiacc is
            /// read.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> dsiacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // Hands back dsiacc.Result itself, so the caller sees exactly the tuples that
                // accumulator produced, in the same order.
                return dsiacc.Result;
            }
            /// <summary>
            /// Shared single instance of this stateless function.
            /// </summary>
            internal static readonly ReportDataItemsUnwrapper Instance = new ReportDataItemsUnwrapper();
        }
        
        /// <summary>
        /// Same design as ConstantNodeSequence3: a one-argument function of NodePath that returns
        /// the sequence supplied at construction, for any path.
        /// </summary>
        [global::System.Serializable()]
        internal sealed class ConstantNodeFunction : Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>  {
            
            /// <summary>
            /// Hidden from debugger windows. As a public mutable field it can be replaced after
            /// construction, and Invoke then returns the new value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;
            
            /// <summary>
            /// The debugger steps over this constructor by default.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ConstantNodeFunction(System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial) {
                // Stores the reference without copying or enumerating it, so no work on the
                // sequence happens at construction.
                this.initial = initial;
            }
            
            /// <summary>
            /// ctx is not read, so every NodePath maps to the same result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx) {
                // Each call returns the identical reference. A caller that enumerates it twice
                // walks the source twice.
                return this.initial;
            }
        }
        
        [global::System.Serializable()]
        internal sealed partial class DataItemsAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> {
            
            /// <summary>
            /// The constructor takes no arguments and sets no fields, so instances of this type
            /// carry no per-instance state.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DataItemsAppender() {
            }
        }
    }
}
