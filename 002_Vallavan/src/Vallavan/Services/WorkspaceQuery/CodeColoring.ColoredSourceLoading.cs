/*
 * Turns a workspace object symbol into colored source text by chaining F# async steps.
 * ColoredSourceLoader starts the chain by loading the object. LoadThenColorBinder then binds that
 * load to ColoredSourceMapper, which either passes a load error through or colors the whole source
 * with spansWithin. LoadSourceBinder and LoadedObjectBuilder wrap raw source text into a
 * LoadedObject with its line starts. StatementInRangeFilter and SpanCollector pick the statements
 * that overlap a range and turn each one into code spans.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Semantics;
using Vallavan.Syntax;
using WorkspaceSymbolIndex = Vallavan.Index.Symbol.WorkspaceSymbolIndex;
namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CodeColoring {
    internal sealed partial class LoadedObjectBuilder : FSharpFunc<string, FSharpAsync<FSharpResult<LoadedObject, string>>> {
      /// <summary>
      /// Runs once the source text has arrived. It computes the line starts of that text and
      /// combines them with the captured symbol, object and the file's Offset. This step always
      /// produces Ok and never an Error.
      /// </summary>
      public override FSharpAsync<FSharpResult<LoadedObject, string>> Invoke(string source) {
        var value = FSharpResult<LoadedObject, String>.NewOk(new LoadedObject(this.objectSymbol, this.alObject, source, lineStarts(source), this.sourceInfo.Offset));
        // The value is already known, but a bind continuation must return an async, so it is
        // wrapped in one that succeeds immediately.
        return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<FSharpResult<LoadedObject, String>>, AsyncReturn>)new LoadedResultReturner(value));
      }
    }
    /// <summary>
    /// An async body that succeeds at once with the result given to its constructor.
    /// LoadedObjectBuilder uses it to lift a value it has already computed.
    /// </summary>
    internal sealed class LoadedResultReturner : FSharpFunc<AsyncActivation<FSharpResult<LoadedObject, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<LoadedObject, String>> ctxt) {
        return AsyncActivation<FSharpResult<LoadedObject, String>>.Success(ctxt, value);
      }
      [DebuggerNonUserCode]
      internal LoadedResultReturner(FSharpResult<LoadedObject, string> value) {
        this.value = value;
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpResult<LoadedObject, string> value;
    }
    /// <summary>
    /// An async body that waits for the source text and hands it to a new LoadedObjectBuilder. The
    /// builder is created inside Invoke, so it takes the symbol, file info and object from the
    /// fields as they stand at that moment.
    /// </summary>
    internal sealed class LoadSourceBinder : FSharpFunc<AsyncActivation<FSharpResult<LoadedObject, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<LoadedObject, String>> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<string, FSharpAsync<FSharpResult<LoadedObject, string>>>)new LoadedObjectBuilder(objectSymbol, sourceInfo, alObject));
      }
      [DebuggerNonUserCode]
      internal LoadSourceBinder(int objectSymbol, Vallavan.Workspace.SourceFileInfo sourceInfo, AlObject alObject, FSharpAsync<string> computation) {
        this.objectSymbol = objectSymbol;
        this.sourceInfo = sourceInfo;
        this.alObject = alObject;
        this.computation = computation;
      }
      public int objectSymbol;
      public Vallavan.Workspace.SourceFileInfo sourceInfo;
      public AlObject alObject;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<string> computation;
    }
    /// <summary>
    /// Behaves the same as LoadedResultReturner: it completes the async with the stored result
    /// unchanged.
    /// </summary>
    internal sealed class LoadedResultPassthrough : FSharpFunc<AsyncActivation<FSharpResult<LoadedObject, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<LoadedObject, String>> ctxt) {
        return AsyncActivation<FSharpResult<LoadedObject, String>>.Success(ctxt, value);
      }
      [DebuggerNonUserCode]
      internal LoadedResultPassthrough(FSharpResult<LoadedObject, string> value) {
        this.value = value;
      }
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpResult<LoadedObject, string> value;
    }
    /// <summary>
    /// Keeps a statement only when its text overlaps the half-open range from start to stop. It
    /// compares the start index of the first position with stop and the stop index of the second
    /// position with start, so the positions array needs at least two entries.
    /// </summary>
    internal sealed class StatementInRangeFilter : FSharpFunc<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>, bool> {
      public override bool Invoke(Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>> tupledArg) {
        var path = tupledArg.Item1;
        var item = tupledArg.Item2;
        var positions = item.Item3;
        // Both comparisons are strict, so a statement that only touches the range is dropped. For
        // example, with start 10 and stop 20, a statement spanning 15 to 30 passes, because 15 <
        // 20 and 10 < 30. One that begins at 20 fails, because 20 < 20 is false.
        if (positions[0].StartIndex < this.stop) {
          return this.start < positions[1].StopIndex;
        }
        return false;
      }
      [DebuggerNonUserCode]
      internal StatementInRangeFilter(int start, int stop) {
        this.start = start;
        this.stop = stop;
      }
      public int start;
      public int stop;
    }
    /// <summary>
    /// Turns one statement into code spans using the source and line starts held by the loaded
    /// object.
    /// </summary>
    internal sealed class SpanCollector : FSharpFunc<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<CodeSpan>> {
      public override IEnumerable<CodeSpan> Invoke(Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Vallavan.Syntax.Position>>> tupledArg) {
        var path = tupledArg.Item1;
        var item = tupledArg.Item2;
        var statement = item.Item2;
        var positions = item.Item3;
        // The node path and the symbol index both go into the token lookup, so tokens are resolved
        // in the context of the statement's position in the tree.
        var tokens = statementTokens(this.loaded.Source, path, this.symbols, statement);
        // The fragment is cut from the source between the statement's positions. Its spans are
        // placed with the line starts computed when the object was loaded.
        return fragmentSpans(this.loaded.LineStarts, Fragment.OfBody(this.loaded.Source, positions), tokens);
      }
      [DebuggerNonUserCode]
      internal SpanCollector(WorkspaceSymbolIndex symbols, LoadedObject loaded) {
        this.symbols = symbols;
        this.loaded = loaded;
      }
      public WorkspaceSymbolIndex symbols;
      public LoadedObject loaded;
    }
    /// <summary>
    /// Supplies each span's startIndex as its key. Because it holds no state, one shared Instance
    /// serves every caller.
    /// </summary>
    internal sealed class CodeSpanKeySelector : FSharpFunc<CodeSpan, int> {
      [DebuggerNonUserCode]
      internal CodeSpanKeySelector() {
      }
      public override int Invoke(CodeSpan _arg1) {
        return _arg1.startIndex;
      }
      internal static readonly CodeSpanKeySelector Instance = new CodeSpanKeySelector();
    }
    internal sealed class ColoredSourceMapper : FSharpFunc<FSharpResult<LoadedObject, string>, FSharpAsync<FSharpResult<ColoredSource, string>>> {
      public override FSharpAsync<FSharpResult<ColoredSource, string>> Invoke(FSharpResult<LoadedObject, string> _arg1) {
        FSharpResult<ColoredSource, String> value;
        // Tag 1 is the Error case of an F# Result. The error string is carried across unchanged
        // into the ColoredSource result type.
        if (_arg1.Tag == 1) {
          var error = _arg1.ErrorValue;
          var value2 = FSharpResult<ColoredSource, String>.NewError(error);
          return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, String>>, AsyncReturn>)new ColoredSourceErrorReturner(value2));
        } else {
          var loaded = _arg1.ResultValue;
          // Colors the whole source by passing 0 through Source.Length as the range. For an empty
          // source that is 0 to 0, and the range filter can then admit no statement.
          value = FSharpResult<ColoredSource, String>.NewOk(new ColoredSource(loaded.Source, spansWithin(symbols, loaded, 0, loaded.Source.Length)));
          return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, String>>, AsyncReturn>)new ColoredSourceResultReturner(value));
        }
      }
      [DebuggerNonUserCode]
      internal ColoredSourceMapper(WorkspaceSymbolIndex symbols) {
        this.symbols = symbols;
      }
      public WorkspaceSymbolIndex symbols;
    }
    /// <summary>
    /// An async body that waits for the loaded-object result and continues with a
    /// ColoredSourceMapper that shares the same symbol index.
    /// </summary>
    internal sealed class LoadThenColorBinder : FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<ColoredSource, String>> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<FSharpResult<LoadedObject, string>, FSharpAsync<FSharpResult<ColoredSource, string>>>)new ColoredSourceMapper(symbols));
      }
      [DebuggerNonUserCode]
      internal LoadThenColorBinder(WorkspaceSymbolIndex symbols, FSharpAsync<FSharpResult<LoadedObject, string>> computation) {
        this.symbols = symbols;
        this.computation = computation;
      }
      public WorkspaceSymbolIndex symbols;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpResult<LoadedObject, string>> computation;
    }
    /// <summary>
    /// The entry point of the chain. When given unit, it starts loadObject for the captured symbol
    /// and returns an async that colors the result.
    /// </summary>
    internal sealed class ColoredSourceLoader : FSharpFunc<Unit, FSharpAsync<FSharpResult<ColoredSource, string>>> {
      public override FSharpAsync<FSharpResult<ColoredSource, string>> Invoke(Unit unitVar) {
        // loadObject is called inside Invoke, so nothing is loaded until this function value is
        // applied.
        var computation = loadObject(symbols, objectSymbol);
        return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, String>>, AsyncReturn>)new LoadThenColorBinder(symbols, computation));
      }
      [DebuggerNonUserCode]
      internal ColoredSourceLoader(WorkspaceSymbolIndex symbols, int objectSymbol) {
        this.symbols = symbols;
        this.objectSymbol = objectSymbol;
      }
      public WorkspaceSymbolIndex symbols;
      public int objectSymbol;
    }
    /// <summary>
    /// Completes the coloring async with the Ok result that ColoredSourceMapper built.
    /// </summary>
    internal sealed class ColoredSourceResultReturner : FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<ColoredSource, String>> ctxt) {
        return AsyncActivation<FSharpResult<ColoredSource, String>>.Success(ctxt, value);
      }
      [DebuggerNonUserCode]
      internal ColoredSourceResultReturner(FSharpResult<ColoredSource, string> value) {
        this.value = value;
      }
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpResult<ColoredSource, string> value;
    }
    /// <summary>
    /// Completes the coloring async with the error result that ColoredSourceMapper forwarded. Like
    /// the other returners, it reports it through Success, because the error lives inside the
    /// Result value rather than being raised as an async failure.
    /// </summary>
    internal sealed class ColoredSourceErrorReturner : FSharpFunc<AsyncActivation<FSharpResult<ColoredSource, string>>, AsyncReturn> {
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<ColoredSource, String>> ctxt) {
        return AsyncActivation<FSharpResult<ColoredSource, String>>.Success(ctxt, value);
      }
      [DebuggerNonUserCode]
      internal ColoredSourceErrorReturner(FSharpResult<ColoredSource, string> value) {
        this.value = value;
      }
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpResult<ColoredSource, string> value;
    }
  }
}
