/*
 * Defines the records returned when colouring source and loading a workspace object, together with
 * the function objects that run the asynchronous load and the folding steps that gather
 * statements. A load starts in LoadObjectComputation, which asks the symbol index for the object
 * and its source. LookupBindStep binds that request to LookupResultContinuation. The continuation
 * then either goes on with the object body, source info and text read, or finishes with an error
 * result. NamedPropertyResultSelector, PropertyAssemblyAppender, AssemblyBindingResultSelector,
 * StatementEntryCollector and TwoPositionFilter hold no fields and are reached through one shared
 * Instance each. They pass folded results through, concatenate them, emit one entry per statement,
 * or keep entries that carry exactly two positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Semantics;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using SodiumVector = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;

namespace Vallavan.Services.WorkspaceQuery {
public static partial class CodeColoring {
  /// <summary>
  /// Record pairing a source string with its code spans. Only the constructor sets the fields, and
  /// the getters return them as stored, so the Spans array can still be changed through the array
  /// the getter returns. The class overrides no Equals, so instances compare by reference.
  /// </summary>
  [Serializable]
  [NoEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ColoredSource {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string source;

    /// <summary>
    /// The index in CompilationMapping fixes the field order that F# reflection and %A printing
    /// use: Source is 0 and Spans is 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Source {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.source; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal CodeSpan[] spans;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public CodeSpan[] Spans {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.spans; }
    }

    /// <summary>
    /// DynamicDependency keeps the fields and properties through trimming, so reflection-based
    /// printing in ToString still finds them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ColoredSource))]
    public ColoredSource(string source, CodeSpan[] spans) {
      this.source = source;
      this.spans = spans;
    }

    public override string ToString() {
      // "%+A" prints the record with each field by name. The format object is built again on every
      // call.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ColoredSource, string>>(new PrintfFormat<FSharpFunc<ColoredSource, string>, Unit, string, string, ColoredSource>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Record for an object loaded from the workspace: its symbol number, the AlObject body, the
  /// source text, an array of line starts and an offset. The constructor stores each argument as
  /// given and does not copy the array.
  /// </summary>
  [Serializable]
  [NoEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class LoadedObject {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int symbol;

    /// <summary>
    /// Field index 0 to 4 sets the order in which the fields are printed and reflected, matching
    /// the constructor's parameter order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Symbol {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.symbol; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal AlObject body;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public AlObject Body {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.body; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string source;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Source {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.source; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int[] lineStarts;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int[] LineStarts {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.lineStarts; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int offset;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int Offset {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return this.offset; }
    }

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadedObject))]
    public LoadedObject(int symbol, AlObject body, string source, int[] lineStarts, int offset) {
      this.symbol = symbol;
      this.body = body;
      this.source = source;
      this.lineStarts = lineStarts;
      this.offset = offset;
    }

    public override string ToString() {
      // Prints the record with "%+A", which names all five fields.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadedObject, string>>(new PrintfFormat<FSharpFunc<LoadedObject, string>, Unit, string, string, LoadedObject>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Function from a position vector to collected statement entries. Its result depends only on the
  /// Result of pracc. The positions argument and the other captured fields do not change what
  /// Invoke returns.
  /// </summary>
  [Serializable]
  internal sealed class PropertyRefBodyClosure : FSharpFunc<SodiumVector, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public PropertyRefBodyClosureFactory factory;

    public NodePath ctx;

    public int id;

    public string name;

    public ObjectReference oref;

    public Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> pracc;

    /// <summary>
    /// Stores every captured value as given, so the closure shares pracc with whoever built it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal PropertyRefBodyClosure(PropertyRefBodyClosureFactory factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> pracc) {
      this.factory = factory;
      this.ctx = ctx;
      this.id = id;
      this.name = name;
      this.oref = oref;
      this.pracc = pracc;
    }

    public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>> Invoke(SodiumVector p) {
      var accumulated = this.pracc;
      return accumulated.Result;
    }
  }

  /// <summary>
  /// Four-argument curried function based on OptimizedClosures, so F# can apply all arguments in
  /// one call. It returns the accumulated results of the property fold, whatever the context, name
  /// or positions are.
  /// </summary>
  [Serializable]
  internal sealed class NamedPropertyResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>, SodiumVector, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal NamedPropertyResultSelector() {
    }

    public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>> Invoke(NodePath ctx, string name, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> pracc, SodiumVector p) {
      return pracc.Result;
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every call.
    /// </summary>
    internal static readonly NamedPropertyResultSelector Instance = new NamedPropertyResultSelector();
  }

  /// <summary>
  /// Combines the results gathered for a property with those gathered for a .NET assembly under the
  /// same context.
  /// </summary>
  [Serializable]
  internal sealed class PropertyAssemblyAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>, Folded<DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PropertyAssemblyAppender() {
    }

    public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>> Invoke(NodePath ctx, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> pacc, Folded<DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> dnaacc) {
      // SeqModule.Append is lazy and keeps order: property entries come first, then assembly
      // entries. For example, [a] and [b, c] give a, b, c, and nothing is enumerated until the
      // combined sequence is.
      return SeqModule.Append(pacc.Result, dnaacc.Result);
    }

    internal static readonly PropertyAssemblyAppender Instance = new PropertyAssemblyAppender();
  }

  /// <summary>
  /// Returns the results accumulated for a property and assembly pair. Context, name and positions
  /// are not used in the result.
  /// </summary>
  [Serializable]
  internal sealed class AssemblyBindingResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Tuple<Property, DotNetAssembly>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>, SodiumVector, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal AssemblyBindingResultSelector() {
    }

    public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>> Invoke(NodePath ctx, string name, Folded<Tuple<Property, DotNetAssembly>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> bacc, SodiumVector p) {
      return bacc.Result;
    }

    internal static readonly AssemblyBindingResultSelector Instance = new AssemblyBindingResultSelector();
  }

  /// <summary>
  /// Turns one folded statement into a one-element sequence holding its context, any variable
  /// declarations, the statement itself and its positions.
  /// </summary>
  [Serializable]
  internal sealed class StatementEntryCollector : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Folded<VariableDeclarations, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>>, Folded<Statement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>, SodiumVector, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal StatementEntryCollector() {
    }

    public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>> Invoke(NodePath ctx, FSharpOption<Folded<VariableDeclarations, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>>> v, Folded<Statement, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> s, SodiumVector p) {
      FSharpOption<VariableDeclarations> declarations;

      // F# represents None as null for FSharpOption, so a null v means the statement has no
      // declarations block.
      if (v != null) {
        Folded<VariableDeclarations, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>>> folded = v.Value;
        // Only the original declarations, Source, are kept. The fold's accumulated Result for them
        // is dropped.
        declarations = FSharpOption<VariableDeclarations>.Some(folded.Source);
      }
      else {
        declarations = null;
      }

      // Stores the statement's Source rather than its folded Result, so callers receive the syntax
      // node itself along with the positions passed in.
      return SeqModule.Singleton(new Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>(ctx, new Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>(declarations, s.Source, p)));
    }

    internal static readonly StatementEntryCollector Instance = new StatementEntryCollector();
  }

  /// <summary>
  /// Predicate over collected entries that inspects only the position vector inside each entry.
  /// </summary>
  [Serializable]
  internal sealed class TwoPositionFilter : FSharpFunc<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>>, bool> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal TwoPositionFilter() {
    }

    public override bool Invoke(Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector>> tupledArg) {
      Tuple<FSharpOption<VariableDeclarations>, Statement, SodiumVector> entry = tupledArg.Item2;
      SodiumVector positions = entry.Item3;
      // A vector with exactly two positions passes. Vectors with zero, one or three positions are
      // filtered out.
      return positions.Length == 2;
    }

    internal static readonly TwoPositionFilter Instance = new TwoPositionFilter();
  }

  /// <summary>
  /// Continuation run once the object lookup finishes. It captures the symbol so the symbol can be
  /// passed along with what the lookup returns.
  /// </summary>
  [Serializable]
  internal sealed class LookupResultContinuation : FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Control.FSharpAsync<FSharpResult<LoadedObject, string>>> {
    public int objectSymbol;

    [System.Diagnostics.DebuggerNonUserCode]
    internal LookupResultContinuation(int objectSymbol) {
      this.objectSymbol = objectSymbol;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<FSharpResult<LoadedObject, string>> Invoke(Vallavan.Workspace.ObjectLookupResult lookup) {
      FSharpValueOption<AlObject> body = lookup.Body;
      FSharpValueOption<Vallavan.Workspace.SourceFileInfo> sourceCode = lookup.SourceCode;
      Vallavan.Workspace.SourceFileInfo sourceInfo;
      AlObject alObject;

      // For FSharpValueOption, Tag 1 is ValueSome. Both the body and the source file must be
      // present. If either is ValueNone, for example a body with no source file, the error branch
      // runs.
      if (body.Tag == 1 && sourceCode.Tag == 1) {
        sourceInfo = sourceCode.Item;
        alObject = body.Item;
        // The text read is requested here, and its result value is handed on with the symbol,
        // source info and object so the next step can assemble the loaded object.
        var text = sourceInfo.Source.ReadTextAsync();
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<LoadedObject, string>>(
          new LoadSourceBinder(this.objectSymbol, sourceInfo, alObject, text));
      }

      // Failure comes back as an Error value inside the async result rather than as an exception,
      // so callers must check the result case.
      var error = FSharpResult<LoadedObject, string>.NewError("The object has no source text available in this workspace.");
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<LoadedObject, string>>(
        new LoadedResultPassthrough(error));
    }
  }

  /// <summary>
  /// Async body that chains the lookup computation to LookupResultContinuation.
  /// </summary>
  [Serializable]
  internal sealed class LookupBindStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpResult<LoadedObject, string>>, Microsoft.FSharp.Control.AsyncReturn> {
    public int objectSymbol;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.ObjectLookupResult> computation;

    [System.Diagnostics.DebuggerNonUserCode]
    internal LookupBindStep(int objectSymbol, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.ObjectLookupResult> computation) {
      this.objectSymbol = objectSymbol;
      this.computation = computation;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpResult<LoadedObject, string>> ctxt) {
      // Bind runs the lookup within ctxt, so cancellation and the caller's continuations carry
      // through, and then feeds the lookup's result to a new continuation.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(
        ctxt,
        this.computation,
        new LookupResultContinuation(this.objectSymbol));
    }
  }

  /// <summary>
  /// Delayed body of the load: the lookup is requested only when Invoke runs. Each run of the
  /// resulting async therefore makes a fresh lookup rather than reusing an earlier one.
  /// </summary>
  [Serializable]
  internal sealed class LoadObjectComputation : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<FSharpResult<LoadedObject, string>>> {
    public Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

    public int objectSymbol;

    [System.Diagnostics.DebuggerNonUserCode]
    internal LoadObjectComputation(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol) {
      this.symbols = symbols;
      this.objectSymbol = objectSymbol;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<FSharpResult<LoadedObject, string>> Invoke(Unit unitVar) {
      // Asks the index for the object together with its source. The returned async value is then
      // bound inside LookupBindStep.
      var lookup = Typex_WorkspaceSymbolIndex.LookupObjectWithSourceAsync(symbols, this.objectSymbol);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpResult<LoadedObject, string>>(
        new LookupBindStep(this.objectSymbol, lookup));
    }
  }

  [Serializable]
  internal sealed partial class LoadedObjectBuilder : FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<FSharpResult<LoadedObject, string>>> {
    /// <summary>
    /// Function from a string to the async load result. It captures the symbol, source file info
    /// and parsed object that the lookup supplied.
    /// </summary>
    public int objectSymbol;

    public Vallavan.Workspace.SourceFileInfo sourceInfo;

    public AlObject alObject;

    [System.Diagnostics.DebuggerNonUserCode]
    internal LoadedObjectBuilder(int objectSymbol, Vallavan.Workspace.SourceFileInfo sourceInfo, AlObject alObject) {
      this.objectSymbol = objectSymbol;
      this.sourceInfo = sourceInfo;
      this.alObject = alObject;
    }
  }
}
}
