/*
 * Supplies the per-case combining functions used when page layouts, action areas, views and
 * analysis views are folded into sequences of positional nodes. Each closure takes the node path,
 * sometimes an identifier or a position array, and the already-folded child accumulators. It
 * returns their Result sequences joined with Seq.append in a fixed order, or a single Result
 * passed through, and most of them ignore the path, identifier and positions. Stateless closures
 * are reached through one static instance each. aun instead returns a new auo on every call, which
 * holds the page accumulators until the identifier and positions arrive.
 */
namespace Folding {
    internal static partial class PositionalFoldClosures {
        [global::System.Serializable]
        internal sealed partial class PropertyAndActionNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            /// <summary>
            /// Folds an action-like element from its folded properties and folded page actions. The
            /// result depends only on the two accumulators; the path and the identifier do not
            /// change it.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> paacc) {
                // Property nodes come first and page-action nodes follow. Seq.append builds a lazy
                // view rather than a copy, so a sequence that changes after this call shows up
                // when the result is read.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(pacc.Result, paacc.Result);
            }
            
            /// <summary>
            /// One shared instance is enough because the closure holds no state; callers reuse this
            /// field instead of allocating.
            /// </summary>
            internal static readonly PropertyAndActionNodes Instance;
            
            /// <summary>
            /// The runtime runs this before Instance is read from outside the class, so callers
            /// always find the one object in place.
            /// </summary>
            static PropertyAndActionNodes() {
                Instance = new PropertyAndActionNodes();
            }
        }
        
        /// <summary>
        /// A four-argument closure taking the path, the identifier, the folded identifier
        /// accumulator and the folded properties; only the last two shape the output. If ridacc
        /// yields [r] and pacc yields [p1, p2], the result enumerates r, p1, p2.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierThenPropertyNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            /// <summary>
            /// Empty, because the closure holds no data; every use can go through the shared
            /// Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IdentifierThenPropertyNodes() {
            }
            
            /// <summary>
            /// Folds an element whose accumulators come from an identifier and from properties. The
            /// identifier's nodes come first and the property nodes follow, and the order is kept
            /// lazily.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> ridacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                // Both Result sequences are passed by reference, so later reads of the result see
                // whatever the two accumulators yield at that time.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(ridacc.Result, pacc.Result);
            }
            
            /// <summary>
            /// Static readonly, so once the static constructor has set it, it cannot be replaced.
            /// </summary>
            internal static readonly IdentifierThenPropertyNodes Instance;
            
            static IdentifierThenPropertyNodes() {
                Instance = new IdentifierThenPropertyNodes();
            }
        }
        
        /// <summary>
        /// A closure over the path, the identifier and the folded properties whose result is the
        /// property nodes alone. aty, atz and aua share this exact type and body, and each keeps
        /// its own static field (dpw, dpx, dpy).
        /// </summary>
        [global::System.Serializable]
        internal sealed class aty : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal aty() {
            }
            
            /// <summary>
            /// Passes the folded property nodes through unchanged. The path and the identifier play
            /// no part, so two elements with the same properties yield the same sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                return pacc.Result;
            }
            
            /// <summary>
            /// The single aty object, set by the static constructor below; code that needs an aty
            /// reads this field.
            /// </summary>
            internal static readonly aty dpw;
            
            static aty() {
                dpw = new aty();
            }
        }
        
        /// <summary>
        /// Has the same type and the same body as aty. Given properties that yield [p1, p2], it
        /// returns that same sequence object, not a copy.
        /// </summary>
        [global::System.Serializable]
        internal sealed class atz : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal atz() {
            }
            
            /// <summary>
            /// Same pass-through as the closure above; it is a separate instance so it can be bound
            /// to a different syntax case.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                return pacc.Result;
            }
            
            /// <summary>
            /// The single atz object, created once in the static constructor.
            /// </summary>
            internal static readonly atz dpx;
            
            static atz() {
                dpx = new atz();
            }
        }
        
        /// <summary>
        /// A third closure with the path, identifier and properties shape; like aty and atz, it
        /// hands back pacc.Result by reference.
        /// </summary>
        [global::System.Serializable]
        internal sealed class aua : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal aua() {
            }
            
            /// <summary>
            /// Property nodes are the whole result here; the identifier adds no node of its own.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                return pacc.Result;
            }
            
            /// <summary>
            /// The single aua object; readonly after the static constructor sets it.
            /// </summary>
            internal static readonly aua dpy;
            
            static aua() {
                dpy = new aua();
            }
        }
        
        /// <summary>
        /// Takes the path, a folded concrete page action and a position array. The result is the
        /// accumulator's own Result, so the action's nodes keep their folded order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConcretePageActionNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcretePageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConcretePageActionNodes() {
            }
            
            /// <summary>
            /// A concrete page action contributes exactly its folded nodes. The position array is
            /// taken but does not affect the result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcretePageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> cpaacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                return cpaacc.Result;
            }
            
            /// <summary>
            /// Shared instance; the closure has no fields, so every caller can use the same one.
            /// </summary>
            internal static readonly ConcretePageActionNodes Instance;
            
            static ConcretePageActionNodes() {
                Instance = new ConcretePageActionNodes();
            }
        }
        
        /// <summary>
        /// Unlike the singletons, each auc carries one captured sequence and returns it for any
        /// path, which makes it a constant function from path to nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class auc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            /// <summary>
            /// The sequence given at construction and the whole state of the closure;
            /// DebuggerBrowsable hides it from debugger variable views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial;
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal auc(global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> initial) {
                this.initial = initial;
            }
            
            /// <summary>
            /// The path argument is ignored, and a null initial value is returned as null.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx) {
                return initial;
            }
        }
        
        /// <summary>
        /// Two folded action areas of the same syntax type go in and one joined sequence comes out.
        /// A first area yielding [a1] and a second yielding [b1, b2] give a1, b1, b2.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageActionAreaPairNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PageActionAreaPairNodes() {
            }
            
            /// <summary>
            /// Joins two folded action areas. Nodes of the first area come before nodes of the
            /// second, so swapping the arguments changes the order of the result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> paa1cc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> paa2cc) {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(paa1cc.Result, paa2cc.Result);
            }
            
            /// <summary>
            /// Shared instance; with no fields, one object serves every pair of areas.
            /// </summary>
            internal static readonly PageActionAreaPairNodes Instance;
            
            static PageActionAreaPairNodes() {
                Instance = new PageActionAreaPairNodes();
            }
        }
        
        /// <summary>
        /// Takes five arguments: the path, the identifier, the folded page action, the folded
        /// properties and the positions. PropertyAndActionNodes puts properties before actions, but
        /// here the actions lead, so using one in place of the other reorders the output.
        /// </summary>
        [global::System.Serializable]
        internal sealed class aue : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal aue() {
            }
            
            /// <summary>
            /// Folds a page action together with its properties. Action nodes come first and
            /// property nodes follow; the position array is ignored.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aaid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> paacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _p) {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(paacc.Result, pacc.Result);
            }
            
            /// <summary>
            /// The single aue object, set by the static constructor.
            /// </summary>
            internal static readonly aue dqb;
            
            static aue() {
                dqb = new aue();
            }
        }
        
        /// <summary>
        /// Combines an extension view's properties with its optional folded layout. Properties [p1]
        /// with a layout yielding [l1, l2] give p1, l1, l2; the same properties with no layout give
        /// just p1.
        /// </summary>
        [global::System.Serializable]
        internal sealed class auf : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal auf() {
            }
            
            /// <summary>
            /// vid, ctx and p are not read; only whether laccOpt is null decides between the joined
            /// sequence and the bare properties.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier vid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> laccOpt, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // Read once, up front, so both branches return or extend the same property
                // sequence.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> propertyNodes = pacc.Result;
                // An F# option with no value is represented as null, so this reference test is how
                // the absent-layout case is recognised; calling Value on it would throw instead.
                if (((object)laccOpt) == null) {
                }
                else {
                    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> layoutOpt = laccOpt;
                    global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> nodes = propertyNodes;
                    // Value is read only in this branch, where laccOpt is known to be non-null, so
                    // reading it cannot fail for a missing layout.
                    global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageExtensionLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> layout = layoutOpt.Value;
                    // Property nodes always come before layout nodes in the result. Append is
                    // lazy, so neither sequence is enumerated here and each is read again on every
                    // enumeration of the result.
                    return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(nodes, layout.Result);
                }
                
                // With no layout, the property nodes are returned on their own, so an extension
                // view without a layout still yields its property nodes.
                return propertyNodes;
            }
            
            /// <summary>
            /// The single auf object, shared by every extension view that is folded.
            /// </summary>
            internal static readonly auf dqc;
            
            static auf() {
                dqc = new auf();
            }
        }
        
        /// <summary>
        /// Works on the list fold of views, where each view is a tuple of identifier, properties,
        /// optional layout and positions. Given a head view v1 and a rest whose Result enumerates
        /// the nodes of v2 and then v3, the result enumerates the nodes of v1, v2 and v3 in that
        /// order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageViewListNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PageViewListNodes() {
            }
            
            /// <summary>
            /// Joins the head view with the folded rest of the view list. The head comes first, so
            /// the source order of views is kept across the recursive fold.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pv1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pv2acc) {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(pv1acc.Result, pv2acc.Result);
            }
            
            /// <summary>
            /// Shared instance; nested calls over a long view list all reuse this one object.
            /// </summary>
            internal static readonly PageViewListNodes Instance;
            
            static PageViewListNodes() {
                Instance = new PageViewListNodes();
            }
        }
        
        /// <summary>
        /// Has the same shape as auf without the layout option: path, identifier, properties and
        /// positions. The returned value is pacc.Result itself.
        /// </summary>
        [global::System.Serializable]
        internal sealed class auh : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal auh() {
            }
            
            /// <summary>
            /// A view made of only an identifier and properties yields just its property nodes; the
            /// positions are ignored.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier vid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                return pacc.Result;
            }
            
            /// <summary>
            /// The single auh object, set by the static constructor.
            /// </summary>
            internal static readonly auh dqe;
            
            static auh() {
                dqe = new auh();
            }
        }
        
        /// <summary>
        /// The counterpart of PageViewListNodes for analysis views. When the rest's Result yields
        /// nothing, the result enumerates only the first view's nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewListNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisView, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AnalysisViewListNodes() {
            }
            
            /// <summary>
            /// Joins the first analysis view with the folded rest of the list, in the same order as
            /// the views in the source.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AnalysisView, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> av1acc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> av2acc) {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(av1acc.Result, av2acc.Result);
            }
            
            /// <summary>
            /// Shared instance; no per-call state is kept.
            /// </summary>
            internal static readonly AnalysisViewListNodes Instance;
            
            static AnalysisViewListNodes() {
                Instance = new AnalysisViewListNodes();
            }
        }
        
        /// <summary>
        /// Takes the path, a folded action area and positions, and passes the area's nodes through
        /// as they are, by reference.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedPageActionAreaNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PositionedPageActionAreaNodes() {
            }
            
            /// <summary>
            /// An action area reaches the result only through its folded contents; its positions
            /// add nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> paaacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                return paaacc.Result;
            }
            
            /// <summary>
            /// Shared instance, created once in the static constructor.
            /// </summary>
            internal static readonly PositionedPageActionAreaNodes Instance;
            
            static PositionedPageActionAreaNodes() {
                Instance = new PositionedPageActionAreaNodes();
            }
        }
        
        /// <summary>
        /// The same pattern as PositionedPageActionAreaNodes, applied to a folded control area
        /// instead of an action area.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedPageControlAreaNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PositionedPageControlAreaNodes() {
            }
            
            /// <summary>
            /// A control area likewise yields only its folded contents; the positions are ignored.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pcaacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
                return pcaacc.Result;
            }
            
            /// <summary>
            /// Shared instance; it has no fields to keep apart between calls.
            /// </summary>
            internal static readonly PositionedPageControlAreaNodes Instance;
            
            static PositionedPageControlAreaNodes() {
                Instance = new PositionedPageControlAreaNodes();
            }
        }
        
        /// <summary>
        /// Takes the folded list of views, the same type PageViewListNodes receives as its second
        /// argument, and passes its nodes through.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageViewsPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PageViewsPassThrough() {
            }
            
            /// <summary>
            /// The folded list of views is already combined, so it is returned as it is.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pvlacc) {
                return pvlacc.Result;
            }
            
            /// <summary>
            /// Shared instance, set once by the static constructor.
            /// </summary>
            internal static readonly PageViewsPassThrough Instance;
            
            static PageViewsPassThrough() {
                Instance = new PageViewsPassThrough();
            }
        }
        
        /// <summary>
        /// Takes the folded list of analysis views, the same type AnalysisViewListNodes receives as
        /// its second argument, and passes its nodes through.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewsPassThrough : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AnalysisViewsPassThrough() {
            }
            
            /// <summary>
            /// The folded list of analysis views is already combined and is returned unchanged.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> avlacc) {
                return avlacc.Result;
            }
            
            /// <summary>
            /// Shared instance; every page with analysis views uses this one object.
            /// </summary>
            internal static readonly AnalysisViewsPassThrough Instance;
            
            static AnalysisViewsPassThrough() {
                Instance = new AnalysisViewsPassThrough();
            }
        }
        
        /// <summary>
        /// A five-argument closure whose result is itself a curried function taking the identifier
        /// and then the positions. auo satisfies that function type because, as a two-argument
        /// optimized closure, it is also an FSharpFunc from identifier to a function of positions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class aun : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>> {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal aun() {
            }
            
            /// <summary>
            /// Takes the page-level accumulators first and returns a closure that waits for the
            /// identifier and then the positions. Layout and actions are options because a page may
            /// lack either one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> placc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> paacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> cacc) {
                // Each call captures its own arguments in a new object, so nothing is shared
                // between pages, unlike the stateless singletons above.
                return new auo(this, ctx, pacc, placc, paacc, cacc);
            }
            
            /// <summary>
            /// The single aun object; every page fold enters through it, and each call produces a
            /// separate auo.
            /// </summary>
            internal static readonly aun dqk;
            
            static aun() {
                dqk = new aun();
            }
        }
        
        [global::System.Serializable]
        internal sealed partial class auo : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
    /// <summary>
    /// Joins properties, then the layout if present, then the actions if present, then the code;
    /// keywordId and p are not read. Properties [p], no layout, actions [a] and code [c] give p, a,
    /// c.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Syntax.Identifier keywordId, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
        // A null placc means the page has no layout, so pa is just the property nodes.
        var pa = placc != null ? global::Microsoft.FSharp.Collections.SeqModule.Append(pacc.Result, placc.Value.Result) : pacc.Result;
        // Actions are appended after whatever pa holds, which keeps the layout ahead of the
        // actions.
        var paa = paacc != null ? global::Microsoft.FSharp.Collections.SeqModule.Append(pa, paacc.Value.Result) : pa;
        // The code section is not an option type, so its nodes are always appended last.
        return global::Microsoft.FSharp.Collections.SeqModule.Append(paa, cacc.Result);
    }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public aun dql;
            
            /// <summary>
            /// Kept from the first stage of the call so the later identifier and position stage
            /// sees the same path.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            
            /// <summary>
            /// The folded page properties; their nodes always lead the result of Invoke.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc;
            
            /// <summary>
            /// Null when the page has no layout, because F# stores an empty option as null.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> placc;
            
            /// <summary>
            /// Null when the page has no actions, for the same reason as the layout field.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> paacc;
            
            /// <summary>
            /// The folded code section, whose tuple holds variable declarations, procedure, event
            /// and positions; its nodes always end the result.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> cacc;
            
            /// <summary>
            /// Stores references only; nothing is enumerated until the sequence returned by Invoke
            /// is read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal auo(aun parent, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageLayout, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> placc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageActions, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> paacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> cacc) {
                this.dql = parent;
                this.ctx = ctx;
                this.pacc = pacc;
                this.placc = placc;
                this.paacc = paacc;
                this.cacc = cacc;
            }
        }
    }
}
