/*
 * Builds the per-node handlers for a fold over syntax and semantic nodes, where every node's
 * folded result is a sequence of entries pairing a NodePath with an optional VariableDeclarations,
 * a Statement and a position array. Each handler is an FSharpFunc whose first argument is the
 * current NodePath and whose other arguments are the already folded results of the node's
 * children, each exposing its sequence through Result. Branch nodes join their children's
 * sequences with SeqModule.Append, so entries come out in child order. Wrapper nodes hand one
 * child's sequence on unchanged, and leaf nodes return a sequence fixed when the handler was made.
 * Handlers that hold no state are kept as single shared instances created in their static
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    internal sealed partial class ConstantSequenceFunction5 : global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Returns the stored initial sequence for whatever path it is given, so every node handled
      /// this way contributes that same sequence object and nothing derived from the node.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx)
      {
        // The reference held in initial is returned as is; the sequence is not enumerated or
        // wrapped here, so any laziness or side effects in it run only when the caller iterates.
        return initial;
      }
    }
    
    /// <summary>
    /// Joins the folded results of two DataSetChange children of one node, giving the first child's
    /// entries followed by the second's; the path argument does not change the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// One shared instance is enough because the handler keeps no per-call state, so every fold
      /// that needs this handler can pass the same object.
      /// </summary>
      internal static readonly SequenceAppender AppenderInstance;

      /// <summary>
      /// The static constructor runs before first use of the type, so AppenderInstance is set
      /// before any caller reads it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      static SequenceAppender()
      {
        AppenderInstance = new SequenceAppender();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal SequenceAppender()
      {
      }

      /// <summary>
      /// dsc1acc and dsc2acc are the accumulators produced by folding the two changes; only their
      /// Result sequences feed the output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> dsc1acc, global::Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> dsc2acc)
      {
        // SeqModule.Append builds a lazy concatenation without enumerating either input; for
        // example, if dsc1acc.Result yields a, b and dsc2acc.Result yields c, the returned
        // sequence yields a, b, c, and reordering the arguments would reverse which change's
        // entries come first.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(dsc1acc.Result, dsc2acc.Result);
      }
    }
    
    /// <summary>
    /// Handles a concrete data-set change by forwarding its single child's folded sequence; the
    /// path and the position array play no part in the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConcreteChangeResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteDataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      internal static readonly ConcreteChangeResult ConcreteChangeResultInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static ConcreteChangeResult()
      {
        ConcreteChangeResultInstance = new ConcreteChangeResult();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ConcreteChangeResult()
      {
      }

      /// <summary>
      /// The position array pos belongs to the concrete change node itself; it is accepted so the
      /// signature matches the fold, but the entries come only from cdscacc.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.ConcreteDataSetChange, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> cdscacc, ImmutableArray<Vallavan.Syntax.Position> pos)
      {
        // Returning cdscacc.Result directly means the change node adds no entries of its own, so
        // any entry in the output must come from inside the child.
        return cdscacc.Result;
      }
    }
    
    /// <summary>
    /// Leaf handler that captures a sequence when it is built and returns it for any path, so all
    /// nodes sharing one instance contribute the same sequence object.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantSequence2 : global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Hidden from debugger variable views; holds the sequence handed to the constructor, and
      /// because the field is public and mutable, reassigning it changes what later calls return.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial;

      /// <summary>
      /// Stores the caller's sequence reference without copying or enumerating it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ConstantSequence2(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// The path argument is not consulted; the result is whatever initial refers to at call time.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx)
      {
        return initial;
      }
    }
    
    /// <summary>
    /// Combines the folded results of two Key children, in the same way SequenceAppender combines
    /// data-set changes: first key's entries, then second key's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeySequenceAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Stateless, so a single instance created by the static constructor is shared by every
      /// caller.
      /// </summary>
      internal static readonly KeySequenceAppender KeySequenceAppenderInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static KeySequenceAppender()
      {
        KeySequenceAppenderInstance = new KeySequenceAppender();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal KeySequenceAppender()
      {
      }

      /// <summary>
      /// k1acc and k2acc come from folding the two keys; argument order decides output order.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> k1acc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> k2acc)
      {
        // Lazy concatenation: the result is empty only when both inputs are empty, and neither
        // input is iterated until the result is.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(k1acc.Result, k2acc.Result);
      }
    }
    
    /// <summary>
    /// OptimizedClosures.FSharpFunc accepts at most five arguments in one Invoke, so this handler
    /// takes the first five (path, flag, identifier, fields accumulator, property accumulator) and
    /// returns a further function that waits for the sixth, the position array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldPropertyClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, bool, Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>>
    {
      /// <summary>
      /// Shared stateless instance; all per-call data lives in the FieldPropertyClosure objects it
      /// returns.
      /// </summary>
      internal static readonly FieldPropertyClosureFactory FieldPropertyClosureFactoryInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static FieldPropertyClosureFactory()
      {
        FieldPropertyClosureFactoryInstance = new FieldPropertyClosureFactory();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal FieldPropertyClosureFactory()
      {
      }

      /// <summary>
      /// Each call allocates a new FieldPropertyClosure, so the five arguments are captured per
      /// node rather than stored on the shared factory.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx, bool e, Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
      {
        // Passing this lets the returned closure reach the factory that made it; the captured
        // values are the references supplied by the caller.
        return new FieldPropertyClosure(this, ctx, e, n, fieldsacc, pacc);
      }
    }
    
    /// <summary>
    /// Holds the five arguments given to FieldPropertyClosureFactory and completes the handler once
    /// the position array arrives.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldPropertyClosure : global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// The factory that created this closure, hidden from debugger views.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldPropertyClosureFactory Factory;
      /// <summary>
      /// Path of the node whose handler this closure completes.
      /// </summary>
      public Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// Boolean passed as the factory's second argument.
      /// </summary>
      public bool Flag;
      /// <summary>
      /// Identifier passed as the factory's third argument.
      /// </summary>
      public Vallavan.Syntax.Identifier Identifier3;
      /// <summary>
      /// Folded result for the node's list of identifiers; its Result supplies the first part of
      /// the output.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc;
      /// <summary>
      /// Folded result for the node's Property child; its Result supplies the second part of the
      /// output.
      /// </summary>
      public global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc;

      /// <summary>
      /// Assigns each argument to its field one for one; the parameter names e and n correspond to
      /// Flag and Identifier3.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal FieldPropertyClosure(global::Vallavan.Services.WorkspaceQuery.CodeColoring.FieldPropertyClosureFactory factory, Vallavan.Semantics.NodePath ctx, bool e, Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc)
      {
        this.Factory = factory;
        this.ctx = ctx;
        this.Flag = e;
        this.Identifier3 = n;
        this.fieldsacc = fieldsacc;
        this.pacc = pacc;
      }

      /// <summary>
      /// Called with the node's position array as the last step of the curried handler; the
      /// returned sequence is the node's folded result.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // The fields are read when Invoke runs, not when the closure is built, so a write to these
        // public fields in between would change the output.
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> fieldsacc = this.fieldsacc;
        global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc = this.pacc;
        // For example, if the identifier list folded to entries x, y and the property folded to z,
        // the node yields x, y, z.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(fieldsacc.Result, pacc.Result);
      }
    }
    
    /// <summary>
    /// Wrapper handler that forwards a Key child's folded sequence unchanged, ignoring the path and
    /// the node's own position array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeySequenceSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      internal static readonly KeySequenceSelector KeySequenceSelectorInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static KeySequenceSelector()
      {
        KeySequenceSelectorInstance = new KeySequenceSelector();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal KeySequenceSelector()
      {
      }

      /// <summary>
      /// kacc is the fold of the single key; p is accepted for the signature only.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> kacc, ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // The node adds no entries of its own, so the output equals the key's sequence reference
        // exactly.
        return kacc.Result;
      }
    }
    
    /// <summary>
    /// Joins two Field children's folded sequences, first field's entries before the second's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldSequenceAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      internal static readonly FieldSequenceAppender FieldSequenceAppenderInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static FieldSequenceAppender()
      {
        FieldSequenceAppenderInstance = new FieldSequenceAppender();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal FieldSequenceAppender()
      {
      }

      /// <summary>
      /// f1acc and f2acc hold the folded results of the two fields in the order the fold passes
      /// them.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> f1acc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Field, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> f2acc)
      {
        // Lazy concatenation; neither field's sequence is iterated here.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(f1acc.Result, f2acc.Result);
      }
    }
    
    /// <summary>
    /// Uses all five Invoke arguments: the path, a tuple of an int, an Identifier and a
    /// TypeDefinition, the folded TypeDefinition, the folded Property and the position array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TypeDefinitionAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::System.Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition>, global::Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      internal static readonly TypeDefinitionAppender2 TypeDefinitionAppenderInstance;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      static TypeDefinitionAppender2()
      {
        TypeDefinitionAppenderInstance = new TypeDefinitionAppender2();
      }

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal TypeDefinitionAppender2()
      {
      }

      /// <summary>
      /// The output is built only from tdacc and pacc; fh, ctx and p do not affect which entries
      /// appear.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, global::System.Tuple<int, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition> fh, global::Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> tdacc, global::Vallavan.Folder.Folded<Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Type-definition entries come first, then property entries; for example, t1 and t2
        // followed by q give t1, t2, q.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(tdacc.Result, pacc.Result);
      }
    }
    
    /// <summary>
    /// Leaf handler for a SystemField that returns a sequence captured at construction for every
    /// field and path, like ConstantSequence2 but taking the field as a second argument.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SystemFieldConstantFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.SystemField, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Hidden from debugger views; public and mutable, so the value returned is whatever is
      /// stored here when Invoke runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial;

      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal SystemFieldConstantFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Neither the path nor the system field sf is consulted.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.SystemField sf)
      {
        // Every system field handled by one instance contributes the same sequence object.
        return initial;
      }
    }
    
    [global::System.Serializable]
    internal sealed partial class SystemFieldSequenceFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<Vallavan.Syntax.SystemField, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Holds no fields and keeps no state; by its type it combines the path, one SystemField's
      /// folded result and a list of SystemFields' folded result into one sequence.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal SystemFieldSequenceFactory()
      {
      }
    }
  }
}
