/*
 * Holds the options for indexing one object snapshot, and supplies small function objects that
 * turn each kind of property into search results. Most handler classes take a context, the
 * property node, its key identifier, a value whose type depends on the property kind, and the
 * source positions, then call IndexPlainProperty with the context, node, key and positions.
 * ConditionIndexSearch and TableRelationIndexSearch instead capture the context once, through
 * ForConditionNodes and ForTableRelations, and are then called with the remaining arguments. Two
 * lazy sequences walk a set of search results and yield only the return types or type definitions
 * that are present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Vallavan.Folder;
using Vallavan.Folder.ContextBuilder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;
using Vallavan.Index;

namespace Vallavan.Index.Snapshot {
  /// <summary>A module.</summary>
  public static partial class ObjectSnapshotIndexer {
  /// <summary>Builds the search over the condition nodes of a property.</summary>
  /// <param name="ctx">An argument.</param>
  internal static FSharpFunc<Vallavan.Syntax.Property, FSharpFunc<IEnumerable<ConditionIndexNode<TContext>>, FSharpFunc<Vallavan.Syntax.Identifier, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>>>>> ForConditionNodes<TContext>(TContext ctx) {
    // Each call makes a new search object that keeps ctx. The returned value is a curried
    // function, so callers can pass the property, the condition nodes, the key and the positions
    // one at a time or together, and ctx never has to be passed again.
    return new ConditionIndexSearch<TContext>(ctx);
  }

  /// <summary>Builds the search over the table relations of a property.</summary>
  /// <param name="ctx">An argument.</param>
  internal static FSharpFunc<Vallavan.Syntax.Property, FSharpFunc<IEnumerable<TableRelationIndexNode<TContext>>, FSharpFunc<Vallavan.Syntax.Identifier, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>>>>> ForTableRelations<TContext>(TContext ctx) {
    // Works like ForConditionNodes but over table relation nodes: ctx is fixed here, and the four
    // remaining arguments arrive later.
    return new TableRelationIndexSearch<TContext>(ctx);
  }

  /// <summary>A record type.</summary>
  [Serializable]
  public sealed class Options<TContext> {
    /// <summary>
    /// The object whose snapshot is indexed, exposed as SourceObject.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.AlObject alObject;

    /// <summary>
    /// Exposed as IncludeSystemFields and stored exactly as given, with no check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Vallavan.Syntax.SystemField> systemFields;

    /// <summary>
    /// Exposed as Context. TContext may be any type, so this can hold null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly TContext contextValue;

    /// <summary>
    /// Exposed as ContextBuilder.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ContextBuilder<TContext> builder;

    /// <summary>Gets the value of the Vallavan.Index.Snapshot.ObjectSnapshotIndexer+Options.SourceObject property.</summary>
    public Vallavan.Syntax.AlObject SourceObject {
      [DebuggerNonUserCode]
      get {
        return this.alObject;
      }
    }

    /// <summary>Gets the value of the Vallavan.Index.Snapshot.ObjectSnapshotIndexer+Options.IncludeSystemFields property.</summary>
    public FSharpList<Vallavan.Syntax.SystemField> IncludeSystemFields {
      [DebuggerNonUserCode]
      get {
        return this.systemFields;
      }
    }

    /// <summary>Gets the value of the Vallavan.Index.Snapshot.ObjectSnapshotIndexer+Options.Context property.</summary>
    public TContext Context {
      [DebuggerNonUserCode]
      get {
        return this.contextValue;
      }
    }

    /// <summary>Gets the value of the Vallavan.Index.Snapshot.ObjectSnapshotIndexer+Options.ContextBuilder property.</summary>
    public ContextBuilder<TContext> ContextBuilder {
      [DebuggerNonUserCode]
      get {
        return this.builder;
      }
    }

    /// <summary>
    /// Stores all four arguments as given and checks none for null, so a null argument shows up
    /// only when a getter's result is used.
    /// </summary>
    [DebuggerNonUserCode]
    public Options(Vallavan.Syntax.AlObject sourceObject, FSharpList<Vallavan.Syntax.SystemField> includeSystemFields, TContext context, ContextBuilder<TContext> contextBuilder) {
      this.alObject = sourceObject;
      this.systemFields = includeSystemFields;
      this.contextValue = context;
      this.builder = contextBuilder;
    }

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() {
        // Each value is formatted by its own ToString. A null Context or ContextBuilder prints as
        // empty text, because interpolation turns null into an empty string.
        return $"Options {{ SourceObject = {this.SourceObject}, IncludeSystemFields = {this.IncludeSystemFields}, Context = {this.Context}, ContextBuilder = {this.ContextBuilder} }}";
    }
  }

  /// <summary>Yields the return types found in a sequence of search results.</summary>
  [Serializable]
  internal sealed class ReturnTypeIndexEnumerable<TContext> : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<ReturnTypeIndexNode<TContext>> {
    /// <summary>
    /// The source results. Every fresh enumerator reads them again from the start.
    /// </summary>
    public IEnumerable<ObjectIndexSearchResult<TContext>> xs;

    /// <summary>
    /// The enumerator over xs. It is null before the first step and after the sequence ends or is
    /// closed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<ObjectIndexSearchResult<TContext>> @enum;

    /// <summary>
    /// Resume state: 0 means not started, 1 means the enumerator was just opened, 2 means an item
    /// was yielded and the loop resumes after it, and 3 means finished.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int pc;

    /// <summary>
    /// The item most recently yielded, read through LastGenerated. It is cleared to null once the
    /// sequence is finished.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ReturnTypeIndexNode<TContext> current;

    /// <summary>
    /// Every field is set from the arguments. GetFreshEnumerator passes null, 0 and null, so a new
    /// walk starts with no enumerator open.
    /// </summary>
    public ReturnTypeIndexEnumerable(IEnumerable<ObjectIndexSearchResult<TContext>> xs, IEnumerator<ObjectIndexSearchResult<TContext>> @enum, int pc, ReturnTypeIndexNode<TContext> current) {
      this.xs = xs;
      this.@enum = @enum;
      this.pc = pc;
      this.current = current;
    }

    /// <summary>
    /// Advances to the next present return type. It returns 1 with that value stored in current, or
    /// 0 when xs is used up. Example: results A (ReturnType r1), B (none) and C (ReturnType r2)
    /// give r1 on the first call; the second call skips B and gives r2; the third call returns 0.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<ReturnTypeIndexNode<TContext>> next) {
      // Once finished, every further call returns 0 without touching xs again.
      if (this.pc == 3) {
        this.current = null;
        return 0;
      }
      // From state 0 the enumerator is opened. From state 2 the same enumerator resumes, so a
      // result already yielded is not seen twice.
      if (this.pc != 1) {
        if (this.pc != 2) {
          this.@enum = this.xs.GetEnumerator();
          this.pc = 1;
        }
        // Results without a return type are skipped inside this loop, so one call may read many
        // results before it yields.
        while (this.@enum.MoveNext()) {
          ObjectIndexSearchResult<TContext> i = this.@enum.Current;
          FSharpValueOption<ReturnTypeIndexNode<TContext>> returnType = i.ReturnType;
          // Tag 1 is ValueSome. ValueNone has tag 0 and is passed over.
          if (returnType.Tag == 1) {
            // Setting state 2 before returning lets the next call resume this loop instead of
            // reopening xs.
            this.pc = 2;
            this.current = returnType.Item;
            return 1;
          }
        }
      }
      // Reached when xs has no more results. The state becomes 3 first, so a later Close finds
      // nothing left to dispose.
      this.pc = 3;
      global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectIndexSearchResult<TContext>>>(this.@enum);
      this.@enum = null;
      this.current = null;
      return 0;
    }

    /// <summary>
    /// Releases the open enumerator when enumeration stops early. The state becomes 3 before
    /// Dispose runs, so the loop runs once even if Dispose throws.
    /// </summary>
    public override void Close() {
      Exception e = default(Exception);
      while (this.pc != 3) {
        try {
          // State 0 has no enumerator yet, so there is nothing to dispose.
          if (this.pc != 0) {
            this.pc = 3;
            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectIndexSearchResult<TContext>>>(this.@enum);
          }
          this.pc = 3;
          this.current = null;
        }
        catch (Exception e2) {
          // When the thrown object was not an Exception, the wrapped object is kept in place of
          // the wrapper.
          e = e2 is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : e2;
        }
      }
      if (e != null) {
        // The exception is raised only after the state is 3 and current is cleared, so the
        // sequence is left finished either way.
        throw e;
      }
    }

    /// <summary>
    /// True only in states 1 and 2, when an enumerator is open and Close has something to release.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.pc) {
          case 0:
          case 3:
            return false;
          default:
            return true;
        }
      }
    }

    public override ReturnTypeIndexNode<TContext> LastGenerated {
      [DebuggerNonUserCode]
      get {
        // Holds the value set by the last GenerateNext call that returned 1, and is null after the
        // end.
        return this.current;
      }
    }

    [DebuggerNonUserCode]
    public override IEnumerator<ReturnTypeIndexNode<TContext>> GetFreshEnumerator() {
      // Each new enumerator shares xs but starts in state 0 with its own fields, so two walks over
      // the same sequence do not disturb each other.
      return new ObjectSnapshotIndexer.ReturnTypeIndexEnumerable<TContext>(this.xs, null, 0, null);
    }
  }

  /// <summary>Yields the type definitions found in a sequence of search results.</summary>
  [Serializable]
  internal sealed class TypeDefinitionIndexEnumerable<TContext> : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<TypeDefinitionIndexNode<TContext>> {
    public IEnumerable<ObjectIndexSearchResult<TContext>> xs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<ObjectIndexSearchResult<TContext>> @enum;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int pc;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TypeDefinitionIndexNode<TContext> current;

    public TypeDefinitionIndexEnumerable(IEnumerable<ObjectIndexSearchResult<TContext>> xs, IEnumerator<ObjectIndexSearchResult<TContext>> @enum, int pc, TypeDefinitionIndexNode<TContext> current) {
      this.xs = xs;
      this.@enum = @enum;
      this.pc = pc;
      this.current = current;
    }

    /// <summary>
    /// Same steps as ReturnTypeIndexEnumerable.GenerateNext, but it reads the TypeDefinition of
    /// each result. Results whose TypeDefinition is ValueNone are skipped.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<TypeDefinitionIndexNode<TContext>> next) {
      if (this.pc == 3) {
        this.current = null;
        return 0;
      }
      if (this.pc != 1) {
        if (this.pc != 2) {
          this.@enum = this.xs.GetEnumerator();
          this.pc = 1;
        }
        while (this.@enum.MoveNext()) {
          ObjectIndexSearchResult<TContext> i = this.@enum.Current;
          FSharpValueOption<TypeDefinitionIndexNode<TContext>> typeDefinition = i.TypeDefinition;
          // Tag 1 is ValueSome, so only present type definitions are yielded.
          if (typeDefinition.Tag == 1) {
            this.pc = 2;
            this.current = typeDefinition.Item;
            return 1;
          }
        }
      }
      // The state becomes 3 before the enumerator is disposed, so Close will not dispose it a
      // second time.
      this.pc = 3;
      global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectIndexSearchResult<TContext>>>(this.@enum);
      this.@enum = null;
      this.current = null;
      return 0;
    }

    /// <summary>
    /// Same as ReturnTypeIndexEnumerable.Close. Any exception from Dispose is held, then raised
    /// after the state reaches 3.
    /// </summary>
    public override void Close() {
      Exception e = default(Exception);
      while (this.pc != 3) {
        try {
          if (this.pc != 0) {
            this.pc = 3;
            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectIndexSearchResult<TContext>>>(this.@enum);
          }
          this.pc = 3;
          this.current = null;
        }
        catch (Exception e2) {
          e = e2 is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : e2;
        }
      }
      if (e != null) {
        throw e;
      }
    }

    /// <summary>
    /// True only in states 1 and 2, when an open enumerator still needs releasing.
    /// </summary>
    public override bool CheckClose {
      get {
        switch (this.pc) {
          case 0:
          case 3:
            return false;
          default:
            return true;
        }
      }
    }

    public override TypeDefinitionIndexNode<TContext> LastGenerated {
      [DebuggerNonUserCode]
      get {
        return this.current;
      }
    }

    [DebuggerNonUserCode]
    public override IEnumerator<TypeDefinitionIndexNode<TContext>> GetFreshEnumerator() {
      // A fresh walk reuses xs but none of this object's state.
      return new ObjectSnapshotIndexer.TypeDefinitionIndexEnumerable<TContext>(this.xs, null, 0, null);
    }
  }

  /// <summary>
  /// Holds no state, so the single Instance below serves every call with any context.
  /// </summary>
  [Serializable]
  internal sealed class PropertyIndexHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal PropertyIndexHandler() {
    }
    /// <summary>
    /// Only ctx, node, the key and the positions are passed to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier kid, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, kid, p);
    }
    /// <summary>
    /// Created once for each TContext, since a static field of a generic class is separate for each
    /// type argument.
    /// </summary>
    internal static readonly PropertyIndexHandler<TContext> Instance = new PropertyIndexHandler<TContext>();
  }

  [Serializable]
  internal sealed partial class ConditionIndexSearch<TContext> : FSharpFunc<Vallavan.Syntax.Property, IEnumerable<ConditionIndexNode<TContext>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    /// <summary>
    /// The context fixed by ForConditionNodes and used by every later call on this object.
    /// </summary>
    public TContext ctx;

    [DebuggerNonUserCode]
    internal ConditionIndexSearch(TContext ctx) {
      this.ctx = ctx;
    }

  }

  [Serializable]
  internal sealed partial class TableRelationIndexSearch<TContext> : FSharpFunc<Vallavan.Syntax.Property, IEnumerable<TableRelationIndexNode<TContext>>, Vallavan.Syntax.Identifier, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    /// <summary>
    /// The context fixed by ForTableRelations and used by every later call on this object.
    /// </summary>
    public TContext ctx;

    [DebuggerNonUserCode]
    internal TableRelationIndexSearch(TContext ctx) {
      this.ctx = ctx;
    }

  }

  /// <summary>
  /// Handles a property whose value is a string.
  /// </summary>
  [Serializable]
  internal sealed class PermissionHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal PermissionHandler() {
    }
    /// <summary>
    /// The string v is read by no step here. Only ctx, node, k and p go to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    /// <summary>
    /// One shared, stateless instance for each TContext.
    /// </summary>
    internal static readonly PermissionHandler<TContext> Instance = new PermissionHandler<TContext>();
  }

  /// <summary>
  /// Same shape and routing as PermissionHandler: a string value, then the positions.
  /// </summary>
  [Serializable]
  internal sealed class PermissionSequenceHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal PermissionSequenceHandler() {
    }
    /// <summary>
    /// As in PermissionHandler, v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly PermissionSequenceHandler<TContext> Instance = new PermissionSequenceHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is a list of strings.
  /// </summary>
  [Serializable]
  internal sealed class PropertyEmptyHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, FSharpList<string>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal PropertyEmptyHandler() {
    }
    /// <summary>
    /// The string list v is not passed on. Only ctx, node, k and p reach IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, FSharpList<string> v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly PropertyEmptyHandler<TContext> Instance = new PropertyEmptyHandler<TContext>();
  }

  /// <summary>
  /// Takes five arguments and returns a function that still waits for the positions. The other
  /// handlers take the positions in the same call.
  /// </summary>
  [Serializable]
  internal sealed class PropertySequenceHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, FSharpOption<Vallavan.Syntax.LabelAttributes>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>>> {
    [DebuggerNonUserCode]
    internal PropertySequenceHandler() {
    }
    /// <summary>
    /// Partial application. The first five arguments are stored in a LabelledSearchInvocation, and
    /// IndexPlainProperty runs only once the positions are supplied. Each call allocates a new closure.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, FSharpOption<Vallavan.Syntax.LabelAttributes> attributes) {
      return new LabelledSearchInvocation<TContext>(this, ctx, node, k, v, attributes);
    }
    internal static readonly PropertySequenceHandler<TContext> Instance = new PropertySequenceHandler<TContext>();
  }

  /// <summary>
  /// The function that PropertySequenceHandler returns. It holds the first five arguments and
  /// completes the call when the positions arrive.
  /// </summary>
  [Serializable]
  internal sealed class LabelledSearchInvocation<TContext> : FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectSnapshotIndexer.PropertySequenceHandler<TContext> parentClosure;

    public TContext ctx;

    public Vallavan.Syntax.Property node;

    public Vallavan.Syntax.Identifier key;

    public string v;

    public FSharpOption<Vallavan.Syntax.LabelAttributes> attributes;

    [DebuggerNonUserCode]
    internal LabelledSearchInvocation(ObjectSnapshotIndexer.PropertySequenceHandler<TContext> parent, TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, FSharpOption<Vallavan.Syntax.LabelAttributes> attributes) {
      this.parentClosure = parent;
      this.ctx = ctx;
      this.node = node;
      this.key = k;
      this.v = v;
      this.attributes = attributes;
    }

    /// <summary>
    /// Can be called many times with different positions. Each call runs IndexPlainProperty with
    /// the same stored context, node and key.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty(this.ctx, this.node, this.key, p);
    }
  }

  /// <summary>
  /// Handles a table relation property, whose value is a Folded over a list of optional
  /// identifiers.
  /// </summary>
  [Serializable]
  internal sealed class TableRelationHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Folded<FSharpList<FSharpOption<Vallavan.Syntax.Identifier>>, IEnumerable<ObjectIndexSearchResult<TContext>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal TableRelationHandler() {
    }
    /// <summary>
    /// The folded valuesacc is not passed on. Only ctx, node, k and p reach IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Folded<FSharpList<FSharpOption<Vallavan.Syntax.Identifier>>, IEnumerable<ObjectIndexSearchResult<TContext>>> valuesacc, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly TableRelationHandler<TContext> Instance = new TableRelationHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is an int.
  /// </summary>
  [Serializable]
  internal sealed class ConstFilterHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, int, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal ConstFilterHandler() {
    }
    /// <summary>
    /// The integer v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, int v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly ConstFilterHandler<TContext> Instance = new ConstFilterHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is a bool.
  /// </summary>
  [Serializable]
  internal sealed class FilterFieldHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, bool, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal FilterFieldHandler() {
    }
    /// <summary>
    /// The flag v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, bool v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly FilterFieldHandler<TContext> Instance = new FilterFieldHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is one object reference.
  /// </summary>
  [Serializable]
  internal sealed class RangeFilterHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal RangeFilterHandler() {
    }
    /// <summary>
    /// The object reference v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, Vallavan.Syntax.ObjectReference v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly RangeFilterHandler<TContext> Instance = new RangeFilterHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is a list of object references.
  /// </summary>
  [Serializable]
  internal sealed class BinaryFilterHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.ObjectReference>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal BinaryFilterHandler() {
    }
    /// <summary>
    /// The reference list v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, FSharpList<Vallavan.Syntax.ObjectReference> v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly BinaryFilterHandler<TContext> Instance = new BinaryFilterHandler<TContext>();
  }

  /// <summary>
  /// Handles a property whose value is a list of qualified-name comparisons.
  /// </summary>
  [Serializable]
  internal sealed class FilterExpressionHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    [DebuggerNonUserCode]
    internal FilterExpressionHandler() {
    }
    /// <summary>
    /// The list of name comparisons v is not passed on to IndexPlainProperty.
    /// </summary>
    public override IEnumerable<ObjectIndexSearchResult<TContext>> Invoke(TContext ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, FSharpList<Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, ImmutableArray<Vallavan.Syntax.Position> p) {
      return ObjectSnapshotIndexer.IndexPlainProperty<TContext>(ctx, node, k, p);
    }
    internal static readonly FilterExpressionHandler<TContext> Instance = new FilterExpressionHandler<TContext>();
  }

  [Serializable]
  internal sealed partial class CompositeFilterHandler<TContext> : FSharpFunc<TContext, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, Folded<Vallavan.Syntax.Permission, IEnumerable<ObjectIndexSearchResult<TContext>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<ObjectIndexSearchResult<TContext>>> {
    /// <summary>
    /// This handler's value is a Folded over Permission, unlike PermissionHandler, which takes a
    /// plain string.
    /// </summary>
    [DebuggerNonUserCode]
    internal CompositeFilterHandler() {
    }
  }
  }
}
