/*
 * Looks up source code for a workspace path as an F# async workflow that returns either a
 * SourceQueryResult or an error string. lookUpSourceCode only delays a LookUpSourceWorkflow, so no
 * work happens until the returned async is started. The nested step classes form three
 * continuation chains. In each chain a bind step awaits a SourceFileInfo, a file step starts
 * ReadTextAsync on its Source, a second bind step awaits the text, and a text step builds an Ok
 * result with sourceReadResult that a ReadyResult class delivers to the activation. The chains
 * differ in what they carry: a resolved ObjectSymbolIndexNode with the whole text, a plain
 * object-symbol number with the whole text, or a node with a slice cut by a (start, stop) range.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery {
    [CompilationMapping(SourceConstructFlags.Module)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    public static partial class SourceQuery {
        /// <summary>
        /// Builds the lookup but does not start it. Delay wraps a LookUpSourceWorkflow holding
        /// path, symbols and includeMetadata, so the workflow body runs each time the returned
        /// async is started. Anything that body raises therefore surfaces from that run, not from
        /// this call. The argument counts of one, one, one mark the three parameters as separate
        /// curried arguments for F# callers.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
        public static FSharpAsync<FSharpResult<SourceQueryResult, string>> lookUpSourceCode(PrismPath path, WorkspaceSymbolIndex symbols, bool includeMetadata)
        {
            // Each start of the returned async invokes the same LookUpSourceWorkflow instance with
            // its captured inputs; nothing is cached between runs here.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<SourceQueryResult, string>>(new SourceQuery.LookUpSourceWorkflow(path, symbols, includeMetadata));
        }

        /// <summary>
        /// Resolves a declaration reference to its indexed object node in two passes.
        /// TryObjectSymbol yields an optional symbol number, which is mapped through symbols.Object
        /// into an optional node, and that node is then unwrapped. For example, if TryObjectSymbol
        /// returns ValueSome 7, the result is symbols.Object(7).
        /// </summary>
        internal static ObjectSymbolIndexNode ResolveObjectNode(WorkspaceSymbolIndex symbols, DeclarationReference declRef, Unit unitVar0)
        {
            FSharpValueOption<int> tupledArg = declRef.TryObjectSymbol(symbols);
            FSharpValueOption<ObjectSymbolIndexNode> tupledArg1;
            // Tag 1 is the ValueSome case of FSharpValueOption; symbols.Object is called only when
            // a symbol number is present.
            if (tupledArg.Tag == 1) {
                int value = tupledArg.Value;
                tupledArg1 = FSharpValueOption<ObjectSymbolIndexNode>.NewValueSome(symbols.Object(value));
            }
            else {
                tupledArg1 = FSharpValueOption<ObjectSymbolIndexNode>.ValueNone;
            }
            FSharpValueOption<ObjectSymbolIndexNode> valueOption = tupledArg1;
            // A present node is returned directly; only the ValueNone case reaches
            // throwNoIndexedObject.
            if (valueOption.Tag == 1) return valueOption.Value;
            else {
                // When there is no object symbol, the result is whatever throwNoIndexedObject returns for this
                // reference, and that value is returned as the node.
                return SourceQuery.throwNoIndexedObject(declRef, null);
            }
        }

        [Serializable]
        internal sealed partial class LookUpSourceWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            /// <summary>
            /// Inputs captured from lookUpSourceCode for the workflow body, which reads them when
            /// the delayed async runs.
            /// </summary>
            public PrismPath path;

            public WorkspaceSymbolIndex symbols;

            /// <summary>
            /// Forwarded unchanged through every step of every chain down to sourceReadResult.
            /// </summary>
            public bool includeMetadata;

            internal LookUpSourceWorkflow(PrismPath path, WorkspaceSymbolIndex symbols, bool includeMetadata)
            {
                this.path = path;
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
            }
        }

        /// <summary>
        /// Completes an async activation with a result fixed at construction. Invoke calls Success
        /// on the activation and does nothing else, so the same value is delivered each time it
        /// runs.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultA : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultA(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Success hands the stored Result to the activation's continuation; an Error value is
            /// delivered through the same path as an Ok value.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it stores one Result and passes it to Success on whatever
        /// activation invokes it.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultB : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultB(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: a prebuilt Result wrapped so it can serve as the body of an
        /// async created with MakeAsync.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultC : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultC(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it delivers its stored Result to the activation without
        /// further work.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultD : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultD(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// File stage of the node-and-whole-text chain. Given the SourceFileInfo produced by the
        /// awaited computation, it starts the file's text read and returns an async whose body is
        /// ReadTextBindStep.
        /// </summary>
        [Serializable]
        internal sealed class SourceFileReadStep : FSharpFunc<SourceFileInfo, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            /// <summary>
            /// Node resolved before this chain starts; only its Symbol is used, and only in the
            /// final text step.
            /// </summary>
            public ObjectSymbolIndexNode objectNode;

            internal SourceFileReadStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(SourceFileInfo sourceInfo)
            {
                // The read is bound, not awaited, here: MakeAsync wraps ReadTextBindStep, and that
                // step's Bind runs this computation when the returned async is started.
                FSharpAsync<string> computation = sourceInfo.Source.ReadTextAsync();
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.ReadTextBindStep(symbols, includeMetadata, objectNode, sourceInfo, computation)
                );
            }
        }

        /// <summary>
        /// Final step of the whole-text chain with a resolved node. It receives the file text, sets
        /// the range to cover the whole text, and wraps the sourceReadResult for objectNode.Symbol
        /// in an Ok result.
        /// </summary>
        [Serializable]
        internal sealed class FullTextQueryStep : FSharpFunc<string, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            public SourceFileInfo sourceInfo;

            internal FullTextQueryStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, SourceFileInfo sourceInfo)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.sourceInfo = sourceInfo;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(string source)
            {
                // Empty text is rejected: start 0 is not less than stop 0, so an Exception with
                // the message "Invalid positions: start 0 must be less than stop 0" is thrown
                // instead of an Error result being returned. Any text of length one or more passes
                // this check.
                int num = 0;
                int length = source.Length;
                if (num >= length) {
                    string message = string.Concat("Invalid positions: start ", num.ToString(null, CultureInfo.InvariantCulture), " must be less than stop ", length.ToString(null, CultureInfo.InvariantCulture));
                    throw new Exception(message);
                }
                (int, int) range = new (0, length);
                // The whole text goes to sourceReadResult together with its range, so the offsets
                // match the text given.
                FSharpResult<SourceQueryResult, string> value = FSharpResult<SourceQueryResult, string>.NewOk(
                    SourceQuery.sourceReadResult(symbols, includeMetadata, objectNode.Symbol, sourceInfo, source, range)
                );
                // The finished value is delivered through ReadyResultE so this step still returns
                // an async, which Bind requires of its continuation.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.ReadyResultE(value)
                    );
            }
        }

        /// <summary>
        /// Awaits the text read for one source file and continues with FullTextQueryStep. Every
        /// captured value is copied across, so the final step has the node, the flag and the file
        /// info alongside the text.
        /// </summary>
        [Serializable]
        internal sealed class ReadTextBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            public SourceFileInfo sourceInfo;

            /// <summary>
            /// The text read created in SourceFileReadStep; Bind runs it and passes the resulting
            /// string to the continuation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            internal ReadTextBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, SourceFileInfo sourceInfo, FSharpAsync<string> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.sourceInfo = sourceInfo;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                // If the read fails or is cancelled, Bind skips the continuation and the
                // activation's own exception or cancellation handling applies, so
                // FullTextQueryStep runs only with a completed text.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, string>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.FullTextQueryStep(this.symbols, this.includeMetadata, this.objectNode, this.sourceInfo)));
            }
        }

        /// <summary>
        /// Entry stage of the node-and-whole-text chain. It awaits a SourceFileInfo computation and
        /// continues with SourceFileReadStep, which turns that info into a text read.
        /// </summary>
        [Serializable]
        internal sealed class SourceFileBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            /// <summary>
            /// Computation that yields the SourceFileInfo; its result becomes the argument of
            /// SourceFileReadStep.Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SourceFileInfo> computation;

            internal SourceFileBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, FSharpAsync<SourceFileInfo> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                // The node and flag are copied into the next step because each continuation only
                // sees its own fields, not this object.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, SourceFileInfo>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<SourceFileInfo, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.SourceFileReadStep(this.symbols, this.includeMetadata, this.objectNode)));
            }
        }

        /// <summary>
        /// Delivers the Ok result built by FullTextQueryStep to the activation.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultE : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultE(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Counterpart of SourceFileReadStep that carries the object symbol as a plain number
        /// instead of a resolved node, so this chain never needs an ObjectSymbolIndexNode.
        /// </summary>
        [Serializable]
        internal sealed class OffsetSourceFileStep : FSharpFunc<SourceFileInfo, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            /// <summary>
            /// Symbol number handed straight to sourceReadResult, where the node chains pass
            /// objectNode.Symbol instead.
            /// </summary>
            public int ObjectSymbol;

            internal OffsetSourceFileStep(WorkspaceSymbolIndex symbols, bool includeMetadata, int osym)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.ObjectSymbol = osym;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(SourceFileInfo sourceInfo)
            {
                // As in the node chain, the text read is only bound here; OffsetReadTextBindStep
                // runs it when the returned async starts.
                FSharpAsync<string> computation = sourceInfo.Source.ReadTextAsync();
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.OffsetReadTextBindStep(symbols, includeMetadata, ObjectSymbol, sourceInfo, computation)
                );
            }
        }

        /// <summary>
        /// Uses the same empty-text check and (0, length) range as FullTextQueryStep. It differs
        /// only in taking the symbol from ObjectSymbol and completing through ReadyResultF.
        /// </summary>
        [Serializable]
        internal sealed class OffsetFullTextStep : FSharpFunc<string, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public int ObjectSymbol;

            public SourceFileInfo sourceInfo;

            internal OffsetFullTextStep(WorkspaceSymbolIndex symbols, bool includeMetadata, int osym, SourceFileInfo sourceInfo)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.ObjectSymbol = osym;
                this.sourceInfo = sourceInfo;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(string source)
            {
                int num = 0;
                int length = source.Length;
                // Empty text throws here too with start 0 and stop 0 in the message; a
                // one-character text passes and gives range (0, 1).
                if (num >= length) {
                    string message = string.Concat("Invalid positions: start ", num.ToString(null, CultureInfo.InvariantCulture), " must be less than stop ", length.ToString(null, CultureInfo.InvariantCulture));
                    throw new Exception(message);
                }
                (int, int) range = new (0, length);
                // The whole text and its full range go to sourceReadResult with the stored symbol
                // number.
                FSharpResult<SourceQueryResult, string> value = FSharpResult<SourceQueryResult, string>.NewOk(
                    SourceQuery.sourceReadResult(symbols, includeMetadata, ObjectSymbol, sourceInfo, source, range)
                );
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.ReadyResultF(value)
                    );
            }
        }

        /// <summary>
        /// Awaits the file text for the number-keyed chain and hands it to OffsetFullTextStep with
        /// the symbol, the flag and the file info.
        /// </summary>
        [Serializable]
        internal sealed class OffsetReadTextBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public int ObjectSymbol;

            public SourceFileInfo sourceInfo;

            /// <summary>
            /// Text read started by OffsetSourceFileStep and run by this step's Bind.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            internal OffsetReadTextBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, int osym, SourceFileInfo sourceInfo, FSharpAsync<string> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.ObjectSymbol = osym;
                this.sourceInfo = sourceInfo;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, string>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.OffsetFullTextStep(this.symbols, this.includeMetadata, this.ObjectSymbol, this.sourceInfo)));
            }
        }

        /// <summary>
        /// Entry stage of the number-keyed chain: it awaits the SourceFileInfo computation, then
        /// continues with OffsetSourceFileStep.
        /// </summary>
        [Serializable]
        internal sealed class OffsetSourceFileBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public int ObjectSymbol;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SourceFileInfo> computation;

            internal OffsetSourceFileBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, int osym, FSharpAsync<SourceFileInfo> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.ObjectSymbol = osym;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                // The symbol number travels by value through every step of this chain, so later
                // changes to the index do not alter which symbol is reported.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, SourceFileInfo>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<SourceFileInfo, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.OffsetSourceFileStep(this.symbols, this.includeMetadata, this.ObjectSymbol)));
            }
        }

        /// <summary>
        /// Completes the activation with the Ok result built by OffsetFullTextStep.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultF : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultF(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: a stored Result passed to Success when invoked.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultG : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultG(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it completes the activation with the Result given at
        /// construction.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultH : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultH(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: one stored Result delivered on each Invoke.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultI : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultI(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it completes whatever activation invokes it with its stored
        /// Result.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultJ : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultJ(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// File stage of the range chain. It starts reading the whole file text and binds it
        /// through RangeReadTextBindStep, carrying the range unchanged so the slice is cut only
        /// after the text arrives.
        /// </summary>
        [Serializable]
        internal sealed class RangeSourceFileStep : FSharpFunc<SourceFileInfo, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            /// <summary>
            /// (start, stop) offsets into the file text. As RangeTextStep uses them, start is
            /// inclusive and stop is exclusive.
            /// </summary>
            public (int, int) range;

            internal RangeSourceFileStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, (int, int) range)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.range = range;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(SourceFileInfo sourceInfo)
            {
                FSharpAsync<string> computation = sourceInfo.Source.ReadTextAsync();
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.RangeReadTextBindStep(symbols, includeMetadata, objectNode, range, sourceInfo, computation)
                );
            }
        }

        /// <summary>
        /// Cuts the file text to the captured range and builds the Ok result from that slice.
        /// </summary>
        [Serializable]
        internal sealed class RangeTextStep : FSharpFunc<string, FSharpAsync<FSharpResult<SourceQueryResult, string>>>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            public (int, int) range;

            public SourceFileInfo sourceInfo;

            internal RangeTextStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, (int, int) range, SourceFileInfo sourceInfo)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.range = range;
                this.sourceInfo = sourceInfo;
            }

            public override FSharpAsync<FSharpResult<SourceQueryResult, string>> Invoke(string fullSource)
            {
                // Item2 is the stop offset and Item1 the start, and the slice length is their
                // difference. For range (4, 10), Substring(4, 6) returns the characters at indices
                // 4 through 9.
                int range = this.range.Item2;
                int range1 = this.range.Item1;
                // The range must satisfy 0 ≤ start ≤ stop ≤ text length, otherwise Substring
                // throws ArgumentOutOfRangeException. An empty range such as (5, 5) yields an
                // empty slice rather than the exception the whole-text steps raise for empty text.
                string item = fullSource.Substring(range1, range - range1);
                // The slice and the original range are passed together, so the result keeps the
                // slice's offsets within the full file, not (0, slice length).
                FSharpResult<SourceQueryResult, string> valuex = FSharpResult<SourceQueryResult, string>.NewOk(
                    SourceQuery.sourceReadResult(symbols, includeMetadata, objectNode.Symbol, sourceInfo, item, this.range)
                );
                // ReadyResultK turns the computed value into an async so the step fits Bind's
                // continuation type.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<SourceQueryResult, string>>(
                    new SourceQuery.ReadyResultK(valuex)
                    );
            }
        }

        /// <summary>
        /// Awaits the full file text for the range chain and continues with RangeTextStep, which
        /// does the slicing.
        /// </summary>
        [Serializable]
        internal sealed class RangeReadTextBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            public (int, int) range;

            public SourceFileInfo sourceInfo;

            /// <summary>
            /// Whole-file text read started by RangeSourceFileStep; the read covers the entire file
            /// even though only the range is kept.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            internal RangeReadTextBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, (int, int) range, SourceFileInfo sourceInfo, FSharpAsync<string> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.range = range;
                this.sourceInfo = sourceInfo;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                // The range is copied into RangeTextStep alongside the node and file info, so each
                // slice is cut against the text of this file read.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, string>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.RangeTextStep(this.symbols, this.includeMetadata, this.objectNode, this.range, this.sourceInfo)));
            }
        }

        /// <summary>
        /// Entry stage of the range chain. It awaits the SourceFileInfo computation and continues
        /// with RangeSourceFileStep, keeping the node and range for the later steps.
        /// </summary>
        [Serializable]
        internal sealed class RangeSourceFileBindStep : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public bool includeMetadata;

            public ObjectSymbolIndexNode objectNode;

            public (int, int) range;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SourceFileInfo> computation;

            internal RangeSourceFileBindStep(WorkspaceSymbolIndex symbols, bool includeMetadata, ObjectSymbolIndexNode objectNode, (int, int) range, FSharpAsync<SourceFileInfo> computation)
            {
                this.symbols = symbols;
                this.includeMetadata = includeMetadata;
                this.objectNode = objectNode;
                this.range = range;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                // The awaited SourceFileInfo becomes the argument of RangeSourceFileStep.Invoke,
                // which starts the text read.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpResult<SourceQueryResult, string>, SourceFileInfo>(ctxt, this.computation, (Microsoft.FSharp.Core.FSharpFunc<SourceFileInfo, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<SourceQueryResult, string>>>)(new SourceQuery.RangeSourceFileStep(this.symbols, this.includeMetadata, this.objectNode, this.range)));
            }
        }

        /// <summary>
        /// Completes the activation with the Ok result built from a range slice in RangeTextStep.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultK : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultK(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it delivers a prebuilt Result through Success.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultL : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultL(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Same shape as ReadyResultA: it completes the activation with its stored Result and does
        /// no other work.
        /// </summary>
        [Serializable]
        internal sealed class ReadyResultM : FSharpFunc<AsyncActivation<FSharpResult<SourceQueryResult, string>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpResult<SourceQueryResult, string> value;

            internal ReadyResultM(FSharpResult<SourceQueryResult, string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpResult<SourceQueryResult, string>> ctxt)
            {
                return AsyncActivation<FSharpResult<SourceQueryResult, string>>.Success(ctxt, this.value);
            }
        }
    }
}
