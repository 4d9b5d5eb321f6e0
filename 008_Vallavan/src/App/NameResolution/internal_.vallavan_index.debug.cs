/*
 * Holds helpers for looking up named items in the index snapshot and for resolving and formatting
 * object symbols. DataItemsByName is a resumable sequence: it walks a parent's data items and
 * yields each child whose name matches, plus any nested match that child's TryFindDataItem finds.
 * The selector classes are shared single-instance function objects that project one optional field
 * or test one identifier. In App.Comparison, the resolvers hand qualified names to
 * ObjectSymbolizer, RecordTwoStepUsage fills the builder's two-step usage map, and the Create
 * methods wrap nodes or references with lazily computed names.
 */
namespace App.NameResolution
{
  internal static class SnapshotHelpers
  {
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class DataItemsByName<T> : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>>
    {
      public global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> Parent;
      public string name;
      public global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> dataItem;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>> @enum;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int State;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> current;
      
      public DataItemsByName(global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> parent, string name, global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> dataItem, global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>> @enum, int state, global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> current)
      {
        this.Parent = parent;
        this.name = name;
        this.dataItem = dataItem;
        this.@enum = @enum;
        this.State = state;
        this.current = current;
      }
      /// <summary>
      /// Returns 1 after putting the next item in current, or 0 when done. Example: with children A
      /// named "x" and B named "y" whose TryFindDataItem("x") finds C, a search for "x" yields A,
      /// then A's nested match if there is one, then C.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>> next)
      {
        bool resumeNested = false;
        bool exhausted = false;
        switch (this.State)
        {
          case 1:
            exhausted = true;
            break;
          // Resuming after a direct match skips MoveNext, so the same child is still searched for
          // a nested match.
          case 2:
            resumeNested = true;
            break;
          // A nested match was the last yield for this child, so the loop goes on to the next
          // child.
          case 3:
            this.dataItem = null;
            break;
          // Calls made after the end keep returning 0 and never touch the disposed enumerator.
          case 4:
            this.current = null;
            return 0;
          default:
            this.@enum = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>>)this.Parent.dataItems).GetEnumerator();
            this.State = 1;
            break;
        }
        while (!exhausted)
        {
          if (!resumeNested)
          {
            if (!((global::System.Collections.IEnumerator)this.@enum).MoveNext())
            {
              break;
            }
            this.dataItem = this.@enum.Current;
            // The name test ignores case, so "Customer" and "CUSTOMER" both match.
            if (string.Equals(this.dataItem.identifier.Name, this.name, global::System.StringComparison.OrdinalIgnoreCase))
            {
              this.State = 2;
              this.current = this.dataItem;
              return 1;
            }
          }
          resumeNested = false;
          // Each child is searched for a nested match whether or not it matched itself, and at
          // most one nested item per child is yielded.
          global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>> nested = this.dataItem.TryFindDataItem(this.name);
          if (nested != null)
          {
            this.State = 3;
            this.current = nested.Value;
            return 1;
          }
          this.dataItem = null;
        }
        // State becomes 4 before Dispose, so a later call or Close sees a finished sequence and
        // does not dispose twice.
        this.State = 4;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>>>(this.@enum);
        this.@enum = null;
        this.current = null;
        return 0;
      }
      /// <summary>
      /// Stops an enumeration that is partway through. State 4 is set before Dispose, so the loop
      /// runs once even if Dispose throws; that exception is kept and rethrown after cleanup.
      /// </summary>
      public override void Close()
      {
        global::System.Exception error = null;
        while (this.State != 4)
        {
          try
          {
            // In state 0 no enumerator has been created yet, so only the state is marked finished.
            if (this.State != 0)
            {
              this.State = 4;
              global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>>>(this.@enum);
            }
            this.State = 4;
            this.current = null;
          }
          catch (global::System.Exception ex)
          {
            error = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : ex;
          }
        }
        if (error != null)
        {
          throw error;
        }
      }
      public override bool CheckClose
      {
        get
        {
          // Only states 1 to 3 hold an open enumerator that Close has to release.
          return this.State != 0 && this.State != 4;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T> LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Snapshot.ReportDataItemIndexNode<T>> GetFreshEnumerator()
      {
        // Each fresh enumerator starts in state 0 with the same parent and name, so repeated
        // enumeration starts again from the first child.
        return new global::App.NameResolution.SnapshotHelpers.DataItemsByName<T>(this.Parent, this.name, null, null, 0, null);
      }
    }

    [global::System.Serializable]
    internal sealed class ColumnSelector<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryColumnIndexNode<T>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ColumnSelector()
      {
      }
      /// <summary>
      /// Returns None for elements that carry no column.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryColumnIndexNode<T>> Invoke(global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T> node)
      {
        return node.Column;
      }

      internal static readonly SnapshotHelpers.ColumnSelector<T> Instance = new SnapshotHelpers.ColumnSelector<T>();
    }

    [global::System.Serializable]
    internal sealed class FilterSelector<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryFilterIndexNode<T>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FilterSelector()
      {
      }
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryFilterIndexNode<T>> Invoke(global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T> node)
      {
        return node.Filter;
      }

      internal static readonly SnapshotHelpers.FilterSelector<T> Instance = new SnapshotHelpers.FilterSelector<T>();
    }

    [global::System.Serializable]
    internal sealed class DataItemSelector<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryDataItemIndexNode<T>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DataItemSelector()
      {
      }
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Snapshot.QueryDataItemIndexNode<T>> Invoke(global::Vallavan.Index.Snapshot.IAbstractQueryElementIndexNode<T> node)
      {
        return node.DataItem;
      }

      internal static readonly SnapshotHelpers.DataItemSelector<T> Instance = new SnapshotHelpers.DataItemSelector<T>();
    }

    [global::System.Serializable]
    internal sealed class MethodPropertyPredicate<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Snapshot.PropertyIndexNode<T>, bool>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MethodPropertyPredicate()
      {
      }
      /// <summary>
      /// True when the property's name equals "Method", ignoring case.
      /// </summary>
      public override bool Invoke(global::Vallavan.Index.Snapshot.PropertyIndexNode<T> pin)
      {
        return string.Equals(pin.identifier.Name, "Method", global::System.StringComparison.OrdinalIgnoreCase);
      }

      internal static readonly SnapshotHelpers.MethodPropertyPredicate<T> Instance = new SnapshotHelpers.MethodPropertyPredicate<T>();
    }

    [global::System.Serializable]
    internal sealed class IdentifierNameSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IdentifierNameSelector()
      {
      }
      public override string Invoke(global::Vallavan.Syntax.Identifier id)
      {
        return id.Name;
      }

      internal static readonly SnapshotHelpers.IdentifierNameSelector Instance = new SnapshotHelpers.IdentifierNameSelector();
    }
  }
}

namespace App.Comparison
{
  internal static class SymbolResolutionHelpers
  {
    /// <summary>
    /// Resolves the qualified name as a Table reference, seen from the source object's symbol;
    /// ValueNone means it did not resolve.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpValueOption<int> TryResolveNameSymbol(global::Vallavan.Index.Symbol.IObjectSymbolizerContext symbolizerInput, int sourceObjectSymbol, global::Vallavan.Syntax.QualifiedName qname)
    {
      return global::Vallavan.Index.Symbol.ObjectSymbolizer.TryObjectSymbol(symbolizerInput, sourceObjectSymbol, new global::Vallavan.Syntax.ObjectReference(global::Vallavan.Syntax.ObjectType.Table, global::Vallavan.Syntax.Reference.NewNameReference(qname)));
    }
    /// <summary>
    /// Same as TryResolveNameSymbol, but the name is resolved as a Namespace reference.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpValueOption<int> TryResolveQualifiedNameSymbol(global::Vallavan.Index.Symbol.IObjectSymbolizerContext symbolizerInput, int sourceObjectSymbol, global::Vallavan.Syntax.QualifiedName qname)
    {
      return global::Vallavan.Index.Symbol.ObjectSymbolizer.TryObjectSymbol(symbolizerInput, sourceObjectSymbol, new global::Vallavan.Syntax.ObjectReference(global::Vallavan.Syntax.ObjectType.Namespace, global::Vallavan.Syntax.Reference.NewNameReference(qname)));
    }

    /// <summary>
    /// Tries prefixes from the given length up to the whole name, shortest first, and returns the
    /// first that resolves as a namespace. Example: for A.B.C with length 1 it tries A, then A.B,
    /// then A.B.C. A length larger than the identifier count yields ValueNone without any lookup.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpValueOption<int> TryResolvePrefixSymbol(global::Vallavan.Index.Symbol.IObjectSymbolizerContext symbolizerInput, int sourceObjectSymbol, global::Vallavan.Syntax.QualifiedName fullName, int length)
    {
      // A length below 1 would slice an empty prefix, so it is rejected with an exception.
      if (length < 1)
      {
        throw new global::System.Exception("Call with length >= 1, please");
      }
      for (; length <= fullName.Identifiers.Length; length++)
      {
        global::Vallavan.Syntax.QualifiedName prefix = new global::Vallavan.Syntax.QualifiedName(fullName.Identifiers.Slice(0, length));
        global::Microsoft.FSharp.Core.FSharpValueOption<int> symbol = TryResolveQualifiedNameSymbol(symbolizerInput, sourceObjectSymbol, prefix);
        if (symbol.IsSome)
        {
          return symbol;
        }
      }
      return global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
    }

    /// <summary>
    /// Records that the source object reaches the dependency's target, keyed by the target's
    /// symbol. Targets with only a syntactic node have no symbol and are skipped.
    /// </summary>
    internal static void RecordTwoStepUsage(global::Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder builder, int sourceObjectSymbol, global::Microsoft.FSharp.Core.FSharpRef<global::Vallavan.Index.ObjectGraphDependency> directUsage, global::Microsoft.FSharp.Core.Unit unit)
    {
      global::Vallavan.Index.ObjectGraphNode node = directUsage.contents.TargetNode;
      if (node.IsSyntactic)
      {
        return;
      }
      int target = ((global::Vallavan.Index.ObjectGraphNode.Symbolic)node).item;
      // The HashSet collapses repeated calls for the same source and target into one entry.
      if (builder.incomingPotentialTwoStepUsages.ContainsKey(target))
      {
        builder.incomingPotentialTwoStepUsages[target].Add(sourceObjectSymbol);
        return;
      }
      // First usage of this target: a new set holding only the source is added to the map.
      global::System.Collections.Generic.HashSet<int> hashSet = new global::System.Collections.Generic.HashSet<int>();
      hashSet.Add(sourceObjectSymbol);
      builder.incomingPotentialTwoStepUsages.Add(target, hashSet);
    }

    /// <summary>
    /// True when any dependency in the list has the given kind and a bar field equal to the field
    /// name, ignoring case. An empty list returns false.
    /// </summary>
    internal static bool HasFieldDependency(string field, global::Vallavan.Index.ObjectDependencyKind dependencyType, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.FieldDependency> list)
    {
      // The loop stops at the empty list node, whose TailOrNull is null, so each real element is
      // checked once.
      for (global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.FieldDependency> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull)
      {
        global::Vallavan.Index.FieldDependency dependency = rest.HeadOrDefault;
        if (dependency.DependencyKind == dependencyType && string.Equals(dependency.bar, field, global::System.StringComparison.OrdinalIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Same test as HasFieldDependency: a match needs both the kind and the case-insensitive field
    /// name.
    /// </summary>
    internal static bool ContainsFieldDependency(string field, global::Vallavan.Index.ObjectDependencyKind dependencyType, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.FieldDependency> list)
    {
      for (global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.FieldDependency> rest = list; rest.TailOrNull != null; rest = rest.TailOrNull)
      {
        global::Vallavan.Index.FieldDependency dependency = rest.HeadOrDefault;
        if (dependency.DependencyKind == dependencyType && string.Equals(dependency.bar, field, global::System.StringComparison.OrdinalIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Picks the text shown for a qualified name. An empty name gives ValueNone. precise set to
    /// true gives the whole name through ToAlString; None or false gives only the last identifier,
    /// so A.B.C becomes "C".
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpValueOption<string> TryGetDisplayName(global::Microsoft.FSharp.Core.FSharpOption<bool> precise, global::Vallavan.Syntax.QualifiedName qname)
    {
      if (qname.Identifiers.Length == 0)
      {
        return global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
      }
      string displayName;
      if (precise != null && precise.Value)
      {
        displayName = qname.ToAlString(null);
      }
      else
      {
        displayName = qname.Identifiers[qname.Identifiers.Length - 1].Name;
      }
      // A null from either branch becomes ValueNone and is never wrapped as a value.
      if (displayName == null)
      {
        return global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
      }
      return global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(displayName);
    }

    /// <summary>
    /// Wraps the symbol's object node from builder.objectNodes. The module reference and the name
    /// are held in Lazy values, so neither is computed until first asked for.
    /// </summary>
    internal static global::Vallavan.Syntax.IFormattableObjectReference CreateFormattableObjectReference(global::Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder builder, global::Microsoft.FSharp.Core.FSharpOption<bool> precise, int symbol)
    {
      global::Vallavan.Index.Symbol.ObjectSymbolIndexNode node = builder.objectNodes[symbol];
      global::System.Lazy<global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.IFormattableModuleReference>> moduleReference = global::Microsoft.FSharp.Control.LazyExtensions.Create<global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.IFormattableModuleReference>>(new global::App.NameResolution.IndexSupport.FormattableModuleLazy(builder, node));
      global::System.Lazy<global::Microsoft.FSharp.Core.FSharpValueOption<string>> name = global::Microsoft.FSharp.Control.LazyExtensions.Create<global::Microsoft.FSharp.Core.FSharpValueOption<string>>(new global::App.NameResolution.IndexSupport.ObjectNameLazy(precise, node));
      return new global::App.NameResolution.IndexSupport.FormattableObjectReferenceNode(node, moduleReference, name);
    }

    /// <summary>
    /// Same as CreateFormattableObjectReference, but it starts from a bare object reference, so
    /// there is only a lazy name and no module.
    /// </summary>
    internal static global::Vallavan.Syntax.IFormattableObjectReference CreateFormattableReference(global::Microsoft.FSharp.Core.FSharpOption<bool> precise, global::Vallavan.Syntax.ObjectReference oref)
    {
      global::System.Lazy<global::Microsoft.FSharp.Core.FSharpValueOption<string>> name = global::Microsoft.FSharp.Control.LazyExtensions.Create<global::Microsoft.FSharp.Core.FSharpValueOption<string>>(new global::App.NameResolution.IndexSupport.ObjectReferenceNameLazy(precise, oref));
      return new global::App.NameResolution.IndexSupport.ObjectReferenceFormatter(oref, name);
    }
  }
}
