/*
 * Builds the name-resolution results for object definitions by concatenating the results already
 * computed for their child parts into one sequence, in a fixed order. Each factory class keeps a
 * single shared instance; its five-argument Invoke takes the leading inputs and returns a closure
 * object that stores them as public fields. Calling that closure with the last argument produces
 * the sequence. A field typed as an F# option is checked against null, since None is null at
 * runtime, and is skipped when absent. Concatenation goes through SeqModule.Append, which is lazy,
 * so no child result is enumerated until the combined sequence is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal sealed partial class ChangesResultCombiner : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Labels, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>
        {
            /// <summary>
            /// Combines the captured accumulators with the two supplied here in the order pacc,
            /// dscacc, rpeacc, reacc, lsacc, cacc. Each optional one is left out when it is None.
            /// For example, pacc yielding [a], only rpeacc present yielding [b], lsacc None and
            /// cacc yielding [c] gives a, b, c. The order of the appends below decides the order of
            /// the report output, so reordering them changes that output.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Labels, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>> lsacc, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> cacc)
            {
                // Starts from the captured pacc result, which is always present, so the sequence
                // is never null, even when every optional part is missing.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult> results = this.pacc.Result;
                // dscacc is an F# option. None is represented as null, so this test skips the part
                // when it is absent. Reading .Value without this test would throw on None.
                if (this.dscacc != null)
                {
                    // Append only wraps the two sequences. dscacc's result is enumerated later,
                    // when the caller walks the combined sequence.
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, this.dscacc.Value.Result);
                }
                // rpeacc is appended only when present, after any dscacc entries.
                if (this.rpeacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, this.rpeacc.Value.Result);
                }
                // reacc is appended after rpeacc, under the same None-as-null test.
                if (this.reacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, this.reacc.Value.Result);
                }
                // lsacc is the folded labels accumulator passed in by the caller rather than
                // captured, so its presence is decided per call. It is appended only when it is
                // Some.
                if (lsacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, lsacc.Value.Result);
                }
                // cacc is not an option and is always appended last. It carries the folded result
                // for the tuple of variable declarations, procedure, event and positions. An empty
                // cacc result adds nothing but still produces a valid sequence.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, cacc.Result);
            }
        }

        /// <summary>
        /// A five-argument F# function that takes a NodePath, an int, a string, an ObjectReference
        /// and the folded accumulator for the large dataset/extension tuple. It returns a
        /// one-argument function over a position array, so the result comes in two calls: Invoke
        /// here, then Invoke on the returned ResolutionClosure.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DataSetExtensionResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Syntax.ObjectReference, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>>
        {
            // The class has no instance fields, so this one shared instance is reused for every
            // call. Each call's data lives in the ResolutionClosure it returns.
            internal static readonly DataSetExtensionResolver Instance = new DataSetExtensionResolver();

            // The empty constructor is internal, and the Instance field above is the way this
            // class is reached.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataSetExtensionResolver()
            {
            }

            // Captures all five arguments in a new ResolutionClosure and computes nothing yet.
            // Nothing is read from rebacc until that closure is invoked with positions.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> rebacc)
            {
                // Passes this factory along so the closure can refer back to the instance that
                // made it. A new closure is allocated on each call, so captures from separate
                // calls never share state.
                return new ResolutionClosure(this, ctx, id, name, oref, rebacc);
            }
        }

        /// <summary>
        /// A one-argument F# function object that holds the inputs captured by
        /// DataSetExtensionResolver.Invoke. Its Invoke supplies the final position-array argument
        /// and yields the name-resolution results.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ResolutionClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>
        {
            /// <summary>
            /// Hidden from debugger variable windows. It holds the shared DataSetExtensionResolver
            /// instance that created this closure.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public DataSetExtensionResolver Factory;
            /// <summary>
            /// These public fields are set once by the constructor and hold the values passed to
            /// the factory's Invoke, in the same order.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            public global::Vallavan.Syntax.ObjectReference oref;
            /// <summary>
            /// The folded accumulator whose Result is what Invoke returns. It must be non-null,
            /// because Invoke reads .Result from it directly.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> rebacc;

            /// <summary>
            /// Copies each argument into the field of the same name, and stores the factory in
            /// Factory.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ResolutionClosure(DataSetExtensionResolver a, global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Syntax.ObjectReference oref, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.DataSetChanges>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionActions>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rendering>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Labels>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> rebacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.rebacc = rebacc;
            }

            /// <summary>
            /// The position array p does not take part in the result. The returned sequence depends
            /// only on the captured rebacc.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                // Returns rebacc's result sequence as it is, with no appending or filtering.
                // Calling this twice with different positions returns the same sequence.
                return this.rebacc.Result;
            }
        }

        /// <summary>
        /// A five-argument F# function that takes a NodePath and the folded accumulators for
        /// property, fields, keys and an optional field-groups part. It returns a function that
        /// still awaits the folded result of the tuple of variable declarations, procedure, event
        /// and positions. It is a stateless factory for GroupAssembler closures.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldsKeysResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Fields, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Keys, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroups, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>>
        {
            // A single shared instance. The class stores nothing itself, so it can be reused
            // across calls.
            internal static readonly FieldsKeysResolver Instance = new FieldsKeysResolver();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldsKeysResolver()
            {
            }

            // Defers all combining: the four result parts are only stored here, and
            // GroupAssembler.Invoke does the concatenation once the final accumulator arrives.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Fields, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> facc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Keys, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> kacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroups, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>> gacc)
            {
                // A fresh GroupAssembler is made for each call, so the captured accumulators of
                // one call are not seen by another.
                return new GroupAssembler(this, ctx, pacc, facc, kacc, gacc);
            }
        }

        /// <summary>
        /// A one-argument F# function object holding the property, fields, keys and optional
        /// field-groups accumulators captured by FieldsKeysResolver. Invoking it with the last
        /// accumulator yields their combined results.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GroupAssembler : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>
        {
            /// <summary>
            /// Hidden from the debugger. It refers back to the FieldsKeysResolver instance that
            /// built this closure.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FieldsKeysResolver Factory;
            public global::Vallavan.Semantics.NodePath ctx;
            /// <summary>
            /// pacc, facc and kacc are required. Invoke reads .Result on each without a null check.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> pacc;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Fields, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> facc;
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Keys, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> kacc;
            /// <summary>
            /// An F# option: null means None, and Invoke then leaves the field-groups results out.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroups, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>> gacc;

            /// <summary>
            /// Stores each argument as given, with no copying or validation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal GroupAssembler(FieldsKeysResolver a, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Fields, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> facc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Keys, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> kacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FieldGroups, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>> gacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.pacc = pacc;
                this.facc = facc;
                this.kacc = kacc;
                this.gacc = gacc;
            }

            /// <summary>
            /// Builds the order pacc, facc, kacc, then gacc if present, then cacc. For example,
            /// pacc yielding [a], facc [b, c], kacc empty, gacc None and cacc [d] gives a, b, c, d.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult> Invoke(global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> cacc)
            {
                // Nests two Appends so the property results come first, then fields, then keys.
                // All three are required parts and are always included.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult> results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(this.pacc.Result, this.facc.Result), this.kacc.Result);
                // Skips the field-groups results when gacc is None, which is null at runtime. This
                // keeps .Value from being read on an absent option.
                if (this.gacc != null)
                {
                    results = global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, this.gacc.Value.Result);
                }
                // cacc is appended last and unconditionally. Because Append is lazy, none of the
                // parts is enumerated until the caller walks the returned sequence.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>(results, cacc.Result);
            }
        }

        /// <summary>
        /// A five-argument F# function that takes a NodePath, an int, a string, the folded
        /// accumulator for the tuple of property, fields, keys, optional field groups and the
        /// code-section tuple, and the folded accumulator for a list of system fields. It returns a
        /// function over a position array, built as a SystemFieldClosure.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldsKeysPropertyResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, string, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>>
        {
            /// <summary>
            /// The shared instance. The class has no instance state, so all callers use this one
            /// object.
            /// </summary>
            internal static readonly FieldsKeysPropertyResolver Instance = new FieldsKeysPropertyResolver();

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldsKeysPropertyResolver()
            {
            }

            /// <summary>
            /// Computes nothing itself. It stores the five arguments in a new SystemFieldClosure,
            /// and that closure handles the position array when it is invoked.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> Invoke(global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> tbacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> sfsacc)
            {
                // One closure per call, carrying this factory and the five arguments in parameter
                // order.
                return new SystemFieldClosure(this, ctx, id, name, tbacc, sfsacc);
            }
        }

        [global::System.Serializable]
        internal sealed partial class SystemFieldClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>>
        {
            /// <summary>
            /// SystemFieldClosure is a one-argument F# function object over a position array,
            /// holding the inputs captured by FieldsKeysPropertyResolver.Invoke. This hidden field
            /// points back to that factory instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FieldsKeysPropertyResolver Factory;
            /// <summary>
            /// ctx, id and name hold the first three factory arguments exactly as passed.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;
            public int id;
            public string name;
            /// <summary>
            /// The folded accumulator over the combined property, fields, keys, optional field
            /// groups and code-section tuple.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> tbacc;
            /// <summary>
            /// Holds the folded system-field list accumulator, which was passed to the factory as
            /// sfsacc and is stored here under a different name.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> SystemFieldAccess;

            /// <summary>
            /// Assigns each argument to its field, sfsacc going to SystemFieldAccess. No argument
            /// is checked or copied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal SystemFieldClosure(FieldsKeysPropertyResolver a, global::Vallavan.Semantics.NodePath ctx, int id, string name, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> tbacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Prism.Reporting.NameResolutionReport.NameResolutionResult>> sfsacc)
            {
                this.Factory = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.tbacc = tbacc;
                this.SystemFieldAccess = sfsacc;
            }
        }
    }
}
