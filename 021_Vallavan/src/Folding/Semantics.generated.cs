/*
 * Builds flat sequences of PositionalNode by joining the Result sequences of fold accumulators in
 * a fixed order, one closure type per kind of syntax node. Each closure takes its inputs in two
 * steps: a shared singleton (azh, azj, azl) takes the node-level accumulators and returns a new
 * object (azi, azk, azm) that holds them. That object is then called once more, with a position
 * array or a trailer accumulator, to produce the final sequence. azg does the joining in a single
 * Invoke, using accumulators it holds in fields as well as its two arguments. Optional parts are
 * FSharpOption values whose None is null, so each is tested before it is joined.
 */
namespace Folding {
    internal static partial class PositionalFoldClosures {
        internal sealed partial class azg : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
            /// <summary>
            /// Joins node sequences in this order: pacc, dscacc, rpeacc, reacc, lsacc, then cacc.
            /// Only pacc and cacc are required. Example: pacc gives [A], dscacc and reacc are None,
            /// rpeacc gives [B], lsacc gives [C] and cacc gives [D]; the result enumerates A, B, C,
            /// D. Each step only wraps the previous one, so nothing is enumerated here. The Result
            /// of every Some accumulator is still read at this point.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> lsacc, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cacc) {
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> propertyNodes;
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> changeNodes;
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> extensionNodes;
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> renderingNodes;
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> labelNodes;

                // The property nodes are always present and start the chain; the other sequences
                // are stacked onto them.
                propertyNodes = this.pacc.Result;
                // A None option is null at runtime, so this null test is how a missing optional
                // part is detected. Calling .Value on it would throw instead.
                if (this.dscacc != null) {
                    // Seq.append returns a lazy sequence that walks propertyNodes first and then
                    // the dscacc nodes. The order of the appends sets the order in which callers
                    // see the nodes.
                    changeNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(propertyNodes, this.dscacc.Value.Result);
                } else
                    changeNodes = propertyNodes;
                // The same pattern as above: when rpeacc is absent, changeNodes passes through
                // unchanged, so a gap adds no empty segment.
                if (this.rpeacc != null) {
                    extensionNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(changeNodes, this.rpeacc.Value.Result);
                } else
                    extensionNodes = changeNodes;
                // reacc is optional like the others; when it is None, the sequence built so far is
                // simply carried forward.
                if (this.reacc != null) {
                    renderingNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(extensionNodes, this.reacc.Value.Result);
                } else
                    renderingNodes = extensionNodes;
                // lsacc arrives as an argument rather than a field, but the same null rule for
                // None applies.
                if (lsacc != null) {
                    labelNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(renderingNodes, lsacc.Value.Result);
                } else
                    labelNodes = renderingNodes;
                // cacc is not optional, so its nodes always close the sequence, after every
                // optional part that was present.
                return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(labelNodes, cacc.Result);
            }
        }

        /// <summary>
        /// First stage of a two-step function: it takes the context, id, name, object reference and
        /// the rebacc accumulator, and returns a function that still waits for a position array.
        /// </summary>
        [System.Serializable]
        internal sealed class azh : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSetChanges>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
            /// <summary>
            /// The single shared instance. It holds no state of its own, so one object can serve
            /// every call, and each call's data lives in the azi it returns.
            /// </summary>
            internal static readonly PositionalFoldClosures.azh duk = new PositionalFoldClosures.azh();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azh() {}

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSetChanges>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> rebacc) {
                // Creates a new azi on each call, so two calls never share captured arguments.
                // Passing this lets the result refer back to the instance that made it.
                return new PositionalFoldClosures.azi(this, ctx, id, name, oref, rebacc);
            }
        }

        /// <summary>
        /// Second stage produced by azh.Invoke: it stores that call's arguments and yields a node
        /// sequence once it is given a position array.
        /// </summary>
        [System.Serializable]
        internal sealed class azi : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
            /// <summary>
            /// Back-reference to the creating azh singleton, hidden from debugger views by the
            /// attribute.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PositionalFoldClosures.azh owner;

            /// <summary>
            /// The context, id, name and oref are stored exactly as azh.Invoke received them.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;

            public int id;

            public string name;

            public Vallavan.Syntax.ObjectReference oref;

            /// <summary>
            /// The accumulator whose Result becomes this function's whole output.
            /// </summary>
            public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSetChanges>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> rebacc;

            /// <summary>
            /// Only copies the arguments into fields; no accumulator is read until Invoke runs.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azi(PositionalFoldClosures.azh a, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSetChanges>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> rebacc) {
                this.owner = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.rebacc = rebacc;
            }

            /// <summary>
            /// Returns the sequence already folded for rebacc and adds no nodes of its own, so the
            /// output matches rebacc.Result for any p, empty arrays included.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
                return this.rebacc.Result;
            }
        }

        /// <summary>
        /// First stage for a shape with required property, fields and keys accumulators and an
        /// optional field-groups accumulator. It returns a function that still waits for the
        /// trailing accumulator cacc.
        /// </summary>
        [System.Serializable]
        internal sealed class azj : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Fields, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Keys, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroups, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
            /// <summary>
            /// A shared, stateless singleton, like duk: per-call data is kept in each azk it
            /// creates.
            /// </summary>
            internal static readonly PositionalFoldClosures.azj dum = new PositionalFoldClosures.azj();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azj() {}

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.Fields, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> facc, Vallavan.Folder.Folded<Vallavan.Syntax.Keys, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> kacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroups, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> gacc) {
                // Each call yields a fresh azk holding these five values; gacc may be None (null)
                // and is stored as it is.
                return new PositionalFoldClosures.azk(this, ctx, pacc, facc, kacc, gacc);
            }
        }

        /// <summary>
        /// Second stage holding azj's arguments; its Invoke joins them with cacc.
        /// </summary>
        [System.Serializable]
        internal sealed class azk : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PositionalFoldClosures.azj owner;

            public Vallavan.Semantics.NodePath ctx;

            /// <summary>
            /// The three required accumulators, pacc, facc and kacc, are read without null checks,
            /// so each is expected to be present.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

            public Vallavan.Folder.Folded<Vallavan.Syntax.Fields, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> facc;

            public Vallavan.Folder.Folded<Vallavan.Syntax.Keys, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> kacc;

            /// <summary>
            /// Optional field-groups accumulator; null stands for None and is tested in Invoke.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroups, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> gacc;

            /// <summary>
            /// Stores the arguments and does nothing else. All sequence work waits for Invoke.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azk(PositionalFoldClosures.azj a, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.Fields, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> facc, Vallavan.Folder.Folded<Vallavan.Syntax.Keys, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> kacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.FieldGroups, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> gacc) {
                this.owner = a;
                this.ctx = ctx;
                this.pacc = pacc;
                this.facc = facc;
                this.kacc = kacc;
                this.gacc = gacc;
            }

            /// <summary>
            /// Output order: properties, fields, keys, field groups if present, then cacc. Example:
            /// pacc [P], facc [F1, F2], kacc [K], gacc None and cacc [C] give P, F1, F2, K, C.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cacc) {
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> tableNodes;
                System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> groupNodes;

                // The inner append joins properties and fields; the outer one adds keys after
                // them. The nesting fixes that order without enumerating anything.
                tableNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(this.pacc.Result, this.facc.Result), this.kacc.Result);
                // The null test stands for the None case, so a table without field groups skips
                // this segment rather than calling .Value on null.
                if (this.gacc != null) {
                    groupNodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(tableNodes, this.gacc.Value.Result);
                } else
                    groupNodes = tableNodes;
                // cacc always comes last, whether or not field groups were added.
                return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(groupNodes, cacc.Result);
            }
        }

        /// <summary>
        /// First stage for a table-level node: it takes context, id, name, the folded table body
        /// (tbacc) and the folded system fields (sfsacc), and returns a function that still waits
        /// for a position array.
        /// </summary>
        [System.Serializable]
        internal sealed class azl : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
            /// <summary>
            /// The shared instance. Each Invoke builds a separate azm, so no state is kept between
            /// calls.
            /// </summary>
            internal static readonly PositionalFoldClosures.azl duo = new PositionalFoldClosures.azl();

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azl() {}

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> sfsacc) {
                // The new azm gets a reference to this singleton plus every argument, and is
                // returned without being invoked.
                return new PositionalFoldClosures.azm(this, ctx, id, name, tbacc, sfsacc);
            }
        }

        [System.Serializable]
        internal sealed partial class azm : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
    /// <summary>
    /// Puts the table body nodes first and the system-field nodes second; both Result values are
    /// read now, and enumeration is left to the caller. Example: tbacc [T1, T2] and sfsacc [S] give
    /// T1, T2, S. As with azi, p has no effect on the output.
    /// </summary>
    public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
    {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(tbacc.Result, sfsacc.Result);
    }

            /// <summary>
            /// Back-reference to the azl that created this object, set by the constructor and
            /// hidden from the debugger.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public PositionalFoldClosures.azl dup;

            /// <summary>
            /// The context, id and name are kept as azl.Invoke passed them.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;

            public int id;

            public string name;

            /// <summary>
            /// Folded table body whose nodes open the sequence returned by Invoke.
            /// </summary>
            public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc;

            /// <summary>
            /// Folded list of system fields. Its nodes are appended after the table body, so they
            /// always follow it.
            /// </summary>
            public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> sfsacc;

            /// <summary>
            /// Copies the creator and its arguments into fields. Invoke reads tbacc and sfsacc from
            /// here, so both must be set before it is called.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal azm(PositionalFoldClosures.azl dup, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> sfsacc)
            {
                this.dup = dup;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.tbacc = tbacc;
                this.sfsacc = sfsacc;
            }
        }
    }
}
