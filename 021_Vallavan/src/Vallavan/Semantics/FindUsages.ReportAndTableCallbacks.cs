/*
 * Four callbacks for a fold over report-extension and table syntax, each a curried F# function
 * that yields unit. Each callback class keeps one shared Instance and overrides the five-argument
 * Invoke, so supplying the leading arguments together builds a fresh Rest object that captures
 * them. Applying that Rest object to the trailing arguments finishes the call.
 * ReportExtensionCallback's final step returns the Result of the body fold it was given, while the
 * other three final steps return null. No state is shared between calls, but the trailing
 * arguments can be supplied only through the Rest object that the first call returns.
 */
namespace Vallavan.Semantics
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using System;
    using Vallavan.Syntax;
    using System.Diagnostics;
    using System.Collections.Immutable;

    public static partial class FindUsages
    {
        internal sealed partial class ReportExtensionBodyCallback
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Unit>, FSharpOption<Folder.Folded<DataSetChanges, Unit>>, FSharpOption<Folder.Folded<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, Unit>>, FSharpOption<Folder.Folded<Rendering, Unit>>, FSharpFunc<FSharpOption<Folder.Folded<Labels, Unit>>, FSharpFunc<Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>>>
        {
            /// <summary>
            /// Takes the first five of seven arguments: ctx plus the property, data-set-change,
            /// rpeacc and rendering folds, the last three of which are options that may be None. It
            /// returns a function that still awaits lsacc and cacc, so a caller that supplies all
            /// seven reaches the unit result in two steps.
            /// </summary>
            [DebuggerNonUserCode()]
            public override FSharpFunc<FSharpOption<Folder.Folded<Labels, Unit>>, FSharpFunc<Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>> Invoke(NodePath ctx, Folder.Folded<Property, Unit> pacc, FSharpOption<Folder.Folded<DataSetChanges, Unit>> dscacc, FSharpOption<Folder.Folded<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, Unit>> rpeacc, FSharpOption<Folder.Folded<Rendering, Unit>> reacc)
            {
                // The five values are stored as given, without checks, so None options and null
                // references pass straight into the closure.
                return new FindUsages.ReportExtensionBodyRest(this, ctx, pacc, dscacc, rpeacc, reacc);
            }

            /// <summary>
            /// A single instance is enough because the class has no fields and every call builds
            /// its own ReportExtensionBodyRest for the captured arguments.
            /// </summary>
            internal static readonly FindUsages.ReportExtensionBodyCallback Instance = new FindUsages.ReportExtensionBodyCallback();
        }

        /// <summary>
        /// Second stage of the report-extension body callback: it holds the five leading arguments
        /// and accepts the remaining two, the labels fold and the code-section fold, as one
        /// two-argument call.
        /// </summary>
        [Serializable]
        internal sealed class ReportExtensionBodyRest
            : OptimizedClosures.FSharpFunc<FSharpOption<Folder.Folded<Labels, Unit>>, Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FindUsages.ReportExtensionBodyCallback outer;
            /// <summary>
            /// Set once by the constructor from the arguments passed to
            /// ReportExtensionBodyCallback.Invoke; nothing in this class changes them afterwards.
            /// </summary>
            public NodePath ctx;
            public Folder.Folded<Property, Unit> pacc;
            public FSharpOption<Folder.Folded<DataSetChanges, Unit>> dscacc;
            public FSharpOption<Folder.Folded<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, Unit>> rpeacc;
            public FSharpOption<Folder.Folded<Rendering, Unit>> reacc;

            /// <summary>
            /// Parameter a is the callback instance that created this closure; the other parameters
            /// are copied field by field.
            /// </summary>
            [DebuggerNonUserCode()]
            internal ReportExtensionBodyRest(FindUsages.ReportExtensionBodyCallback a, NodePath ctx, Folder.Folded<Property, Unit> pacc, FSharpOption<Folder.Folded<DataSetChanges, Unit>> dscacc, FSharpOption<Folder.Folded<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, Unit>> rpeacc, FSharpOption<Folder.Folded<Rendering, Unit>> reacc)
            {
                this.outer = a;
                this.ctx = ctx;
                this.pacc = pacc;
                this.dscacc = dscacc;
                this.rpeacc = rpeacc;
                this.reacc = reacc;
            }

            /// <summary>
            /// Finishes the seven-argument call; lsacc is an option that may be None, and neither
            /// lsacc nor cacc influences the result.
            /// </summary>
            public override Unit Invoke(FSharpOption<Folder.Folded<Labels, Unit>> lsacc, Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
            {
                // F# represents the unit value as null, so every input, including None options,
                // yields unit.
                return null;
            }
        }

        /// <summary>
        /// Callback for a whole report extension: ctx, the numeric id, name, the ObjectReference
        /// oref and the folded body rebacc come in one five-argument call, and the positions array
        /// arrives last through ReportExtensionCallbackRest.
        /// </summary>
        [Serializable]
        internal sealed class ReportExtensionCallback
            : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folder.Folded<System.Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
        {
            [DebuggerNonUserCode()]
            internal ReportExtensionCallback()
            {
            }

            /// <summary>
            /// Returns a one-argument function over the positions rather than a value, so rebacc is
            /// not read until the positions are supplied.
            /// </summary>
            [DebuggerNonUserCode()]
            public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folder.Folded<System.Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> rebacc)
            {
                // All five arguments are captured as given; id and name are stored without range
                // or null checks.
                return new FindUsages.ReportExtensionCallbackRest(this, ctx, id, name, oref, rebacc);
            }

            /// <summary>
            /// Shared, field-free instance; each call allocates its own
            /// ReportExtensionCallbackRest.
            /// </summary>
            internal static readonly FindUsages.ReportExtensionCallback Instance = new FindUsages.ReportExtensionCallback();
        }

        /// <summary>
        /// Final stage of the report-extension callback, applied to the positions array to produce
        /// the callback's result.
        /// </summary>
        [Serializable]
        internal sealed class ReportExtensionCallbackRest
            : FSharpFunc<ImmutableArray<Position>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FindUsages.ReportExtensionCallback outer;
            /// <summary>
            /// Copied from ReportExtensionCallback.Invoke by the constructor and not reassigned
            /// here.
            /// </summary>
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            /// <summary>
            /// Folded report-extension body; its Result is what the final stage returns.
            /// </summary>
            public Folder.Folded<System.Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> rebacc;

            [DebuggerNonUserCode()]
            internal ReportExtensionCallbackRest(FindUsages.ReportExtensionCallback a, NodePath ctx, int id, string name, ObjectReference oref, Folder.Folded<System.Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<System.Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> rebacc)
            {
                this.outer = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.rebacc = rebacc;
            }

            /// <summary>
            /// The positions p do not affect the result, so an empty or default array behaves the
            /// same as a filled one.
            /// </summary>
            public override Unit Invoke(ImmutableArray<Position> p)
            {
                // Passes through the Result of the body fold, typed Unit, so this callback's
                // result is whatever produced rebacc; if rebacc itself is null, the property
                // access throws NullReferenceException.
                return rebacc.Result;
            }
        }

        /// <summary>
        /// Callback for a table body: ctx and the folds for properties, fields, keys and the
        /// optional field groups come first, and the code-section fold cacc arrives last, six
        /// arguments in all.
        /// </summary>
        [Serializable]
        internal sealed class TableBodyCallback
            : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Unit>, Folder.Folded<Fields, Unit>, Folder.Folded<Keys, Unit>, FSharpOption<Folder.Folded<FieldGroups, Unit>>, FSharpFunc<Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>>
        {
            [DebuggerNonUserCode()]
            internal TableBodyCallback()
            {
            }

            /// <summary>
            /// Accepts the five leading arguments, with gacc as an option that may be None, and
            /// returns the closure that waits for cacc.
            /// </summary>
            [DebuggerNonUserCode()]
            public override FSharpFunc<Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit> Invoke(NodePath ctx, Folder.Folded<Property, Unit> pacc, Folder.Folded<Fields, Unit> facc, Folder.Folded<Keys, Unit> kacc, FSharpOption<Folder.Folded<FieldGroups, Unit>> gacc)
            {
                // Captures the arguments unchanged; the returned closure completes the call.
                return new FindUsages.TableBodyCallbackRest(this, ctx, pacc, facc, kacc, gacc);
            }

            /// <summary>
            /// Shared, field-free instance; each call builds a separate TableBodyCallbackRest.
            /// </summary>
            internal static readonly FindUsages.TableBodyCallback Instance = new FindUsages.TableBodyCallback();
        }

        /// <summary>
        /// Final stage of the table-body callback, holding the five leading arguments until cacc is
        /// supplied.
        /// </summary>
        [Serializable]
        internal sealed class TableBodyCallbackRest
            : FSharpFunc<Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FindUsages.TableBodyCallback outer;
            /// <summary>
            /// Set once by the constructor; gacc may be None.
            /// </summary>
            public NodePath ctx;
            public Folder.Folded<Property, Unit> pacc;
            public Folder.Folded<Fields, Unit> facc;
            public Folder.Folded<Keys, Unit> kacc;
            public FSharpOption<Folder.Folded<FieldGroups, Unit>> gacc;

            [DebuggerNonUserCode()]
            internal TableBodyCallbackRest(FindUsages.TableBodyCallback a, NodePath ctx, Folder.Folded<Property, Unit> pacc, Folder.Folded<Fields, Unit> facc, Folder.Folded<Keys, Unit> kacc, FSharpOption<Folder.Folded<FieldGroups, Unit>> gacc)
            {
                this.outer = a;
                this.ctx = ctx;
                this.pacc = pacc;
                this.facc = facc;
                this.kacc = kacc;
                this.gacc = gacc;
            }

            /// <summary>
            /// Finishes the table-body call; cacc is accepted, but it has no effect on the result.
            /// </summary>
            public override Unit Invoke(Folder.Folded<System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit> cacc)
            {
                // Null is F#'s unit value, so the table-body callback yields unit for any input.
                return null;
            }
        }

        /// <summary>
        /// Callback for a whole table object: ctx, id, name, the folded table body tbacc and the
        /// folded system-field list sfsacc come first, and the positions array comes last.
        /// </summary>
        [Serializable]
        internal sealed class TableObjectCallback
            : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<System.Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit>, Folder.Folded<FSharpList<SystemField>, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>
        {
            [DebuggerNonUserCode()]
            internal TableObjectCallback()
            {
            }

            /// <summary>
            /// Receives the five leading arguments together and returns the one-argument closure
            /// over positions.
            /// </summary>
            [DebuggerNonUserCode()]
            public override FSharpFunc<ImmutableArray<Position>, Unit> Invoke(NodePath ctx, int id, string name, Folder.Folded<System.Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc, Folder.Folded<FSharpList<SystemField>, Unit> sfsacc)
            {
                // Unlike ReportExtensionCallbackRest, which reads its body fold, this closure
                // stores tbacc and sfsacc but does not read their Result.
                return new FindUsages.TableObjectCallbackRest(this, ctx, id, name, tbacc, sfsacc);
            }

            /// <summary>
            /// Shared, field-free instance; per-call state lives in TableObjectCallbackRest.
            /// </summary>
            internal static readonly FindUsages.TableObjectCallback Instance = new FindUsages.TableObjectCallback();
        }

        /// <summary>
        /// Final stage of the table-object callback, applied to the positions array.
        /// </summary>
        [Serializable]
        internal sealed class TableObjectCallbackRest
            : FSharpFunc<ImmutableArray<Position>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FindUsages.TableObjectCallback outer;
            /// <summary>
            /// Copied from TableObjectCallback.Invoke by the constructor and left unchanged
            /// afterwards.
            /// </summary>
            public NodePath ctx;
            public int id;
            public string name;
            public Folder.Folded<System.Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc;
            public Folder.Folded<FSharpList<SystemField>, Unit> sfsacc;

            [DebuggerNonUserCode()]
            internal TableObjectCallbackRest(FindUsages.TableObjectCallback a, NodePath ctx, int id, string name, Folder.Folded<System.Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, System.Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, Unit> tbacc, Folder.Folded<FSharpList<SystemField>, Unit> sfsacc)
            {
                this.outer = a;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.tbacc = tbacc;
                this.sfsacc = sfsacc;
            }

            /// <summary>
            /// The positions p do not influence the outcome; empty and default arrays give the same
            /// result.
            /// </summary>
            public override Unit Invoke(ImmutableArray<Position> p)
            {
                // Returns F#'s unit value, null, whatever tbacc and sfsacc hold.
                return null;
            }
        }
    }
}
