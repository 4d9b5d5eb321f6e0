/*
 * Supplies callbacks that a traversal calls for each property it visits. Each callback takes a
 * NodePath context, the Property, its Identifier key, possibly a typed value (a string, a string
 * list, label attributes, identifier-equals-string pairs, qualified-name pairs, an int, a bool, or
 * one or more object references) and a position array. Each returns a sequence of tuples that pair
 * a NodePath with an optional VariableDeclarations, a Statement and positions. Most of them
 * capture a sequence when built and return it unchanged on every call, so visiting a property of
 * that kind adds nothing. The label-attributes case takes five arguments, then returns a closure
 * that waits for the positions. FoldedResultFunc holds no state and returns the Result of the
 * Folded value it is given.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Collections.Immutable;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Folder;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    /// <summary>
    /// Handles a property that carries no value argument: four inputs (context, property, key,
    /// positions) and the stored sequence as output. Deriving from the four-argument
    /// OptimizedClosures.FSharpFunc lets callers pass all inputs in one Invoke, while the base
    /// class still supports one-argument-at-a-time application.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitialSequenceProvider : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// The sequence returned by every call. It is set once in the constructor and never changed
      /// by this class, though the field is public and writable. DebuggerBrowsable(Never) hides it
      /// from the debugger's variable windows.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Stores the given reference as it is and does not check it for null. A null argument
      /// therefore comes back as the result of every Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitialSequenceProvider(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Ignores all four arguments, including the context and position array, and returns the
      /// stored reference. Nothing is enumerated here, so any deferred work inside the sequence
      /// runs only when a caller enumerates it. Every caller gets the same instance.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property whose value is a single string. The five-argument base class adds the
    /// string between the key and the positions. The callback keeps the captured sequence and
    /// ignores the string's content.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringValueIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::System.String, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// The captured sequence. Invoke returns it without copying or filtering, so the class adds
      /// no items of its own.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Captures the sequence by reference. If the caller mutates that collection later, later
      /// enumerations of the returned value will see the change.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringValueIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns the captured sequence whatever the string is. A null or empty v, a missing key or
      /// an empty position array all give the same result, because none of them is read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Has the same signature and body as StringValueIgnoringFunc: a string-valued property that
    /// leaves the captured sequence as it is. Because the two are separate types, a caller can pass
    /// a distinct callback instance for each string-valued slot. Changing one class does not change
    /// the other.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringValueIgnoringFuncAlt : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::System.String, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Stores the sequence reference. No validation or copying happens, so the result keeps the
      /// identity of the argument.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringValueIgnoringFuncAlt(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns the stored sequence for any string value v. The property node and key are not
      /// inspected.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property whose value is an F# list of strings. Whatever the list holds, the
    /// callback returns the captured sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ListValueIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::System.String>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ListValueIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Ignores the string list v. An empty list, a long list and any list of nulls all give back
      /// the stored reference, and the list is never walked.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::System.String> v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property that carries a string together with optional LabelAttributes. Unlike the
    /// other callbacks, it takes only the first five arguments at once (context, property, key,
    /// string, attributes) and returns a one-argument function of the position array. The caller
    /// supplies the positions in a second step to get the sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelAttributesCurryFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, string, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>>
    {
      /// <summary>
      /// The sequence that the closures built by Invoke hand back. Each closure reads it through
      /// its Parent reference, not through a value copied into the closure.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// Stores the reference unchanged. Invoke later passes this field's value to each new
      /// LabelAttributesClosure.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelAttributesCurryFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Builds a new LabelAttributesClosure on every call, passing it this instance and all five
      /// arguments. Nothing is computed from ctx, node, k, v or attributes. A None attributes value
      /// follows exactly the same path as a Some value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes)
      {
        // Passes this so the closure can later read initial from the parent object. The five
        // arguments are stored in the closure and are not used again.
        return new LabelAttributesClosure(initial, this, ctx, node, k, v, attributes);
      }
    }

    /// <summary>
    /// Holds a partly applied label-attributes callback and waits only for the position array. Its
    /// Invoke gives the final sequence, which comes from Parent.initial.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelAttributesClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// Set from the parent's field at construction, so both hold the same reference at that
      /// moment. Invoke reads Parent.initial, not this field.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      /// <summary>
      /// The callback that built this closure. It is the source of the sequence that Invoke
      /// returns, so it must be non-null before Invoke is called.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public LabelAttributesCurryFunc Parent;
      /// <summary>
      /// The five fields from ctx through attributes record the arguments of the first step. Invoke
      /// reads none of them, so their values do not change the result.
      /// </summary>
      public Vallavan.Semantics.NodePath ctx;
      public Vallavan.Syntax.Property node;
      public Vallavan.Syntax.Identifier k;
      public string v;
      public global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes;
      /// <summary>
      /// Copies every argument into a public field, with parameter a becoming Parent. A null a
      /// would only fail later, when Invoke dereferences it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LabelAttributesClosure(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial, LabelAttributesCurryFunc a, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, string v, global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.LabelAttributes> attributes)
      {
        this.initial = initial;
        Parent = a;
        this.ctx = ctx;
        this.node = node;
        this.k = k;
        this.v = v;
        this.attributes = attributes;
      }

      /// <summary>
      /// Finishes the two-step call. The position array p is ignored, and the sequence comes from
      /// Parent. A later reassignment of Parent.initial is therefore seen here, while the closure's
      /// own initial field keeps the earlier reference.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Reading Parent into a local is required only in the sense that the parent's field is
        // what is returned. A null Parent throws NullReferenceException on the next line.
        LabelAttributesCurryFunc a = Parent;
        return a.initial;
      }
    }

    /// <summary>
    /// Ends a fold over a property whose values are a list of optional Identifiers. The Folded
    /// value already carries both the walked values and the accumulated sequence. This callback
    /// returns the accumulated part and drops the rest.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FoldedResultFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      /// <summary>
      /// One shared instance is enough because the class has no fields, and calls cannot affect
      /// each other through it.
      /// </summary>
      internal static readonly FoldedResultFunc Instance = new FoldedResultFunc();
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FoldedResultFunc()
      {
      }

      /// <summary>
      /// Returns valuesacc.Result directly. How that result is built, for example from each Some or
      /// None identifier, is decided wherever the Folded value is produced. ctx, node, k and p are
      /// not read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> valuesacc, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Passes the Result reference through without enumerating it. A default or null valuesacc
        // would fail here, because the property is read without a check.
        return valuesacc.Result;
      }
    }

    /// <summary>
    /// Handles a property whose value is a list of IdentifierEqualsString entries, and returns the
    /// captured sequence whatever the list holds.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierEqualsStringListFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierEqualsStringListFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Never walks iess, so neither an empty list nor the entries affect the result. The stored
      /// reference comes back every time.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> iess, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property whose value is a list of QualifiedNameEqualsQualifiedName pairs. The
    /// callback leaves the captured sequence as it is and ignores every pair.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QualifiedNameListFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal QualifiedNameListFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns the stored sequence without reading v. An empty pair list and a long pair list
      /// therefore give the same reference.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles an integer-valued property. The number is received as an unboxed int and never
    /// examined, so zero, negative and extreme values all give the captured sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntValueIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, int, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntValueIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns initial for any v. For example, v = 0 and v = int.MaxValue give the same
      /// reference, and no arithmetic is done that could overflow.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, int v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a boolean-valued property. True and false both give back the captured sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BoolValueIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, bool, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BoolValueIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Ignores v and the other arguments, returning the stored reference unchanged.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, bool v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property whose value is a single ObjectReference. The reference is not resolved or
    /// followed, and the captured sequence is returned.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferenceIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferenceIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns initial without touching v. A reference to an object that does not exist cannot
      /// cause an error here, because it is never looked up.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Vallavan.Syntax.ObjectReference v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Handles a property whose value is an F# list of ObjectReference values. It behaves like the
    /// single-reference case: the list is ignored and the captured sequence is returned.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferenceListIgnoringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Property, Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference>, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectReferenceListIgnoringFunc(global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// The list v is not walked, so its length and contents do not matter. Each call returns the
      /// same reference that was given to the constructor.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Property node, Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference> v, global::System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        return initial;
      }
    }
  }
}
