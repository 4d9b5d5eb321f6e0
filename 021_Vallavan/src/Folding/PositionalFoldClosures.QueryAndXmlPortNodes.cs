/*
 * Builds positional nodes for many syntax element shapes by passing each element's node path, its
 * position array and the Result of its folded children to PositionalFoldHelpers.SpanningNodes.
 * Closures with five or fewer arguments take them all in one Invoke on an
 * OptimizedClosures.FSharpFunc base. bda, CodeunitNodes and PageExtensionNodes have six values
 * each, so they take the first five and return bdb, CodeunitNodesRest or PageExtensionNodesRest,
 * which hold those values in fields until the positions arrive. Header values such as ids, names
 * and references are accepted, but each result is computed from ctx, p and the child results
 * alone. DotNetTypeDeclarationNodes is the one case that joins two child results, using
 * Seq.append. Apart from bdj, the first-stage classes keep one static shared instance, and
 * second-stage closures are created fresh on every call, so no closure state is shared between
 * elements.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Folding {

    internal static partial class PositionalFoldClosures {

        /// <summary>
        /// Handles an abstract query element with three arguments: the node path, the folded child
        /// result and the positions. The element contributes nothing beyond its path and positions.
        /// The class has no fields, so marking it Serializable lets the shared instance travel
        /// inside a serialized F# function value without carrying any data.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QueryElementNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            
            /// <summary>
            /// The constructor is empty and the type holds no state, so every instance behaves the
            /// same and the static Instance below is enough for any call.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QueryElementNodes() {}
            
            /// <summary>
            /// The three-argument Invoke of the OptimizedClosures base lets the fold pass all
            /// arguments at once. A caller that applies them one at a time goes through the base
            /// class's curried Invoke and still ends up in this method.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractQueryElement, IEnumerable<global::Vallavan.Semantics.PositionalNode>> aqeacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // aqeacc.Result is the node sequence the fold has already produced for this
                // element's children. It is passed on without being enumerated here, so any
                // deferred work inside it stays deferred until SpanningNodes or a later consumer
                // walks it.
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = aqeacc.Result;
                // No filtering, ordering or null handling happens in this method. Whatever ctx, p
                // and demand hold, including an empty sequence or a default position array,
                // reaches SpanningNodes unchanged.
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// A single instance is enough because Invoke reads only its arguments. Reusing it
            /// saves allocating a closure for each query element the fold visits.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.QueryElementNodes Instance = new global::Folding.PositionalFoldClosures.QueryElementNodes();
        }
        
        /// <summary>
        /// This is the xmlport-node case. It is the same shape as QueryElementNodes, but the child results come
        /// from xmlport nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortNodeNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            /// <summary>
            /// Like QueryElementNodes, this type has no fields, so the single shared Instance
            /// serves every xmlport node.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortNodeNodes() {}

            /// <summary>
            /// nacc carries the fold's output for the xmlport node's children, and ctx is passed
            /// through untouched. The method does not inspect the node itself.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.AbstractXmlPortNode, IEnumerable<global::Vallavan.Semantics.PositionalNode>> nacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = nacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// Shared instance. Because the closure is stateless, concurrent folds can use it
            /// without interfering with each other.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.XmlPortNodeNodes Instance = new global::Folding.PositionalFoldClosures.XmlPortNodeNodes();
        }

        /// <summary>
        /// Handles an element shape made of a node path, an integer id, an Identifier name and
        /// folded properties. With the positions that makes five arguments, so it fits one Invoke
        /// and needs no second-stage closure.
        /// </summary>
        [global::System.Serializable]
        internal sealed class bcy : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bcy() {}

            /// <summary>
            /// id and name are accepted but only ctx, pacc and p reach SpanningNodes. For example,
            /// two elements with ids 10 and 20 that share a path, property results and positions
            /// lead to identical calls.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, global::Vallavan.Syntax.Identifier name, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = pacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// Shared instance of bcy. It is reached through dxw rather than through a field named
            /// Instance, as the named classes here use.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.bcy dxw = new global::Folding.PositionalFoldClosures.bcy();
        }

        /// <summary>
        /// The only closure here that merges two folded results: the declaration's property
        /// children and its DotNetTypeDeclaration children. Both are combined before SpanningNodes
        /// sees them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DotNetTypeDeclarationNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DotNetTypeDeclarationNodes() {}

            /// <summary>
            /// id is the declaration's Identifier and is not used in the result. The two folded
            /// arguments supply everything SpanningNodes receives apart from ctx and p.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<global::Vallavan.Semantics.PositionalNode>> tacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // Seq.append yields every node of pacc.Result and then every node of tacc.Result.
                // If pacc gives A, B and tacc gives C, demand yields A, B, C in that order.
                // Neither input is walked until demand is enumerated, and each enumeration of
                // demand walks both inputs again.
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(pacc.Result, tacc.Result);
                // SpanningNodes sees one combined sequence, so it cannot tell property nodes from
                // type-declaration nodes except by their own content.
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// Stateless shared instance, used for every declaration that this closure handles.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.DotNetTypeDeclarationNodes Instance = new global::Folding.PositionalFoldClosures.DotNetTypeDeclarationNodes();
        }

        /// <summary>
        /// Takes six values in total: five here and the positions later.
        /// OptimizedClosures.FSharpFunc accepts at most five arguments in one Invoke, so this
        /// Invoke returns an FSharpFunc over the positions instead of a finished result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class bda : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Expression, FSharpOption<global::Vallavan.Syntax.Identifier>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bda() {}

            /// <summary>
            /// Builds a new bdb holding this instance and all five arguments. Nothing is computed
            /// yet, so SpanningNodes runs only once the returned closure receives the positions.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                return new global::Folding.PositionalFoldClosures.bdb(this, ctx, id, exp, @alias, pacc);
            }

            /// <summary>
            /// dxy is the shared bda. Each Invoke returns a fresh bdb, so sharing dxy does not
            /// share captured values between elements.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.bda dxy = new global::Folding.PositionalFoldClosures.bda();
        }

        /// <summary>
        /// Second stage of bda: a plain one-argument FSharpFunc whose public fields hold what
        /// bda.Invoke captured. Its result is reached only by applying it to a position array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class bdb : FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            
            /// <summary>
            /// owner points back to the bda that built this closure, and the attribute hides it
            /// from debugger variable windows. Invoke does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.PositionalFoldClosures.bda owner;
            /// <summary>
            /// The element's node path, captured at the first stage and forwarded to SpanningNodes
            /// once the positions arrive.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// id, exp and alias are kept from the first stage alongside ctx and pacc. The node
            /// sequence is built without them.
            /// </summary>
            public global::Vallavan.Syntax.Identifier id;
            public global::Vallavan.Syntax.Expression exp;
            public FSharpOption<global::Vallavan.Syntax.Identifier> @alias;
            /// <summary>
            /// pacc holds the folded property results, and its Result becomes the demand passed on
            /// to SpanningNodes.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc;
            
            /// <summary>
            /// Stores each argument as given, without copying or validation, so the closure sees
            /// exactly the objects bda.Invoke received.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bdb(global::Folding.PositionalFoldClosures.bda owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.Expression exp, FSharpOption<global::Vallavan.Syntax.Identifier> @alias, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc) {
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.@alias = @alias;
                this.pacc = pacc;
            }

            /// <summary>
            /// Each call reads the fields afresh. Invoking the same bdb twice with different
            /// position arrays therefore passes the same ctx and child result both times, and only
            /// p differs.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand;
                global::Vallavan.Semantics.NodePath ctx = this.ctx;
                global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pacc = this.pacc;
                // The Result property is read at this point rather than at the first stage, so it
                // is fetched each time the closure is applied.
                demand = pacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }
        }
        
        /// <summary>
        /// This is the codeunit-style case, with an integer id, a name, implemented interfaces and
        /// one folded child tuple. Like bda, it defers the position array to a second closure, CodeunitNodesRest.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CodeunitNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, FSharpList<global::Vallavan.Syntax.ObjectReference>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>> {

            /// <summary>
            /// No fields are declared, so this first stage adds no state of its own.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CodeunitNodes() {}

            /// <summary>
            /// The five arguments fill the five-argument Invoke of the OptimizedClosures base. That
            /// is why the positions have to come through the returned closure rather than as a
            /// sixth parameter.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> cbacc) {
                // ctx, id, name, interfaces and cbacc are stored on CodeunitNodesRest. Only ctx and cbacc feed
                // the result.
                return new global::Folding.PositionalFoldClosures.CodeunitNodesRest(this, ctx, id, name, interfaces, cbacc);
            }

            /// <summary>
            /// This is a shared stateless instance, and each call still yields a new CodeunitNodesRest.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.CodeunitNodes Instance = new global::Folding.PositionalFoldClosures.CodeunitNodes();
        }

        /// <summary>
        /// This holds the arguments from CodeunitNodes until the position array is supplied. A new instance
        /// is made for each call to CodeunitNodes.Invoke, so captured state is never shared between nodes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CodeunitNodesRest : FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            /// <summary>
            /// Back-reference to the CodeunitNodes that built this closure, hidden from debugger
            /// windows. Invoke does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.PositionalFoldClosures.CodeunitNodes owner;
            public global::Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces;
            /// <summary>
            /// cbacc's element tuple pairs a Property with a tuple of variable declarations, a
            /// procedure declaration, an event declaration and positions. Only its Result sequence
            /// is used to build the nodes.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> cbacc;
            
            /// <summary>
            /// Assigns the captured values in declaration order with no checks. Any later mutation
            /// of these public fields would change what Invoke passes on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CodeunitNodesRest(global::Folding.PositionalFoldClosures.CodeunitNodes owner, global::Vallavan.Semantics.NodePath ctx, int id, string name, FSharpList<global::Vallavan.Syntax.ObjectReference> interfaces, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> cbacc) {
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.interfaces = interfaces;
                this.cbacc = cbacc;
            }

            /// <summary>
            /// For example, CodeunitNodes.Instance.Invoke(ctx, 7, name, interfaces, cbacc) returns
            /// a closure r, and r.Invoke(p) calls SpanningNodes(ctx, p, cbacc.Result). The id 7,
            /// the name and the interfaces play no part in that call.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand;
                global::Vallavan.Semantics.NodePath ctx = this.ctx;
                global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> cbacc = this.cbacc;
                demand = cbacc.Result;
                // ctx and cbacc are copied into locals before the call. The call itself matches
                // what the one-stage closures make.
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }
        }
        
        /// <summary>
        /// Handles a named element with an extends list of object references and folded property
        /// and procedure children. At five arguments it fits a single Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InterfaceNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, FSharpList<global::Vallavan.Syntax.ObjectReference>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InterfaceNodes() {}

            /// <summary>
            /// name and the extends list do not reach the result. ibacc.Result alone supplies the
            /// child nodes, so an interface's extended references add no nodes here.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, string name, FSharpList<global::Vallavan.Syntax.ObjectReference> extends, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> ibacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = ibacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// Shared stateless instance for interface elements.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.InterfaceNodes Instance = new global::Folding.PositionalFoldClosures.InterfaceNodes();
        }

        /// <summary>
        /// Handles an id-and-name element whose folded tuple holds properties, optional layout,
        /// actions, views and analysis views, and a declarations tuple. That makes five arguments,
        /// so one Invoke completes it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class bdf : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, FSharpOption<global::Vallavan.Syntax.PageViews>, FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bdf() {}

            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, FSharpOption<global::Vallavan.Syntax.PageViews>, FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pbacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                // The options inside the tuple are not inspected here. Whether layout or actions
                // are Some or None matters only to the fold that produced pbacc.Result.
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = pbacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// dyd is bdf's shared instance, reused for every matching element because bdf holds no
            /// state.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.bdf dyd = new global::Folding.PositionalFoldClosures.bdf();
        }

        /// <summary>
        /// This is the page-extension form, which also carries the extended object reference. Like
        /// bda and CodeunitNodes, it returns a function that waits for the positions.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageExtensionNodes : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>> {

            /// <summary>
            /// Empty constructor for the stateless first stage.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionNodes() {}

            /// <summary>
            /// Six values in total, oref among them, so the same five-plus-one split applies as for
            /// bda and CodeunitNodes.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pebacc) {
                // A new PageExtensionNodesRest is built on every call, so each node path keeps its own captured
                // folded children.
                return new global::Folding.PositionalFoldClosures.PageExtensionNodesRest(this, ctx, id, name, oref, pebacc);
            }

            /// <summary>
            /// This is a shared stateless instance, and each call still yields a new PageExtensionNodesRest.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.PageExtensionNodes Instance = new global::Folding.PositionalFoldClosures.PageExtensionNodes();
        }

        /// <summary>
        /// This is the second stage of PageExtensionNodes. Only ctx and pebacc are read when the positions arrive.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageExtensionNodesRest : FSharpFunc<ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
            
            /// <summary>
            /// Back-reference to the building PageExtensionNodes, hidden from the debugger. Invoke
            /// does not read it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Folding.PositionalFoldClosures.PageExtensionNodes owner;
            public global::Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            /// <summary>
            /// oref is the extended object's reference, kept from the first stage. It is not passed
            /// to SpanningNodes.
            /// </summary>
            public global::Vallavan.Syntax.ObjectReference oref;
            /// <summary>
            /// pebacc's tuple mirrors bdf's page tuple but uses the page-extension layout, actions,
            /// views and analysis views types. Its Result is the only part read.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pebacc;
            
            /// <summary>
            /// As with bdb and CodeunitNodesRest, this stores the arguments and performs no checks.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageExtensionNodesRest(global::Folding.PositionalFoldClosures.PageExtensionNodes owner, global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pebacc) {
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.pebacc = pebacc;
            }

            /// <summary>
            /// Applying this closure several times with different positions reuses the same
            /// captured ctx and pebacc each time.
            /// </summary>
            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand;
                global::Vallavan.Semantics.NodePath ctx = this.ctx;
                global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> pebacc = this.pebacc;
                // The Result is read at application time, not when PageExtensionNodes.Invoke ran.
                demand = pebacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }
        }
        
        /// <summary>
        /// Handles a named element that references another object and carries the page-extension
        /// part tuple, but has no id and no declarations tuple. That gives five arguments, so
        /// unlike PageExtensionNodes it finishes in one Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class bdi : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bdi() {}

            public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, string name, global::Vallavan.Syntax.ObjectReference @ref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, FSharpOption<global::Vallavan.Syntax.PageExtensionViews>, FSharpOption<global::Vallavan.Syntax.PageExtensionAnalysisViews>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> cbacc, ImmutableArray<global::Vallavan.Syntax.Position> p) {
                IEnumerable<global::Vallavan.Semantics.PositionalNode> demand = cbacc.Result;
                return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, demand);
            }

            /// <summary>
            /// dyg is bdi's shared instance. It needs no per-element copy because Invoke touches
            /// only its arguments.
            /// </summary>
            internal static readonly global::Folding.PositionalFoldClosures.bdi dyg = new global::Folding.PositionalFoldClosures.bdi();
        }

        [global::System.Serializable]
        internal sealed partial class bdj : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.DataSet>, FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, ImmutableArray<global::Vallavan.Syntax.Position>>>, FSharpOption<global::Vallavan.Syntax.Rendering>, FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>>, ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
    /// <summary>
    /// Handles an id-and-name element whose folded tuple holds properties, an optional DataSet, an
    /// optional nested tuple of properties, page layout, actions, declarations, an Identifier and
    /// positions, optional Rendering and Labels, and a declarations tuple. All of it reaches the
    /// result only through rbacc.Result.
    /// </summary>
    public override IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.DataSet>, FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, FSharpOption<global::Vallavan.Syntax.PageLayout>, FSharpOption<global::Vallavan.Syntax.PageActions>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, ImmutableArray<global::Vallavan.Syntax.Position>>>, FSharpOption<global::Vallavan.Syntax.Rendering>, FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, ImmutableArray<global::Vallavan.Syntax.Position>>>, IEnumerable<global::Vallavan.Semantics.PositionalNode>> rbacc, ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
        // rbacc.Result is passed inline rather than through a local. The call is otherwise the
        // same as in the other closures.
        return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, rbacc.Result);
    }


            /// <summary>
            /// bdj declares no fields, so any instance gives the same result for the same
            /// arguments.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal bdj() {}
        }
    }
}
