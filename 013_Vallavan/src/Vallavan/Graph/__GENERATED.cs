/*
 * Models the start-up progress of a code graph as four cases: Provisioning1, Provisioning2,
 * Activating and Recovering. They are laid out the way F# represents a discriminated union, with
 * each case a nested subclass wrapping one item. Callers build values through the New* factories.
 * Each case constructor stamps a fixed integer tag into the base, and the Is* properties, equality
 * and hashing all branch on that tag before delegating to the wrapped item. Debugger proxies show
 * each case's item while the raw fields stay hidden. The file also holds an exception type that
 * carries the SPARQL query text alongside the usual message and inner exception.
 */
namespace Vallavan.Graph {
  using System;

  /// <summary>
  /// Abstract base of the four progress cases; the F# CompilationMapping SumType attribute marks it
  /// as a union to F# code, and RequireQualifiedAccess makes F# callers write the type name before
  /// a case name.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType), Microsoft.FSharp.Core.RequireQualifiedAccess]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class CodeGraphStartProgressInfo : IEquatable<CodeGraphStartProgressInfo>, System.Collections.IStructuralEquatable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// DynamicDependency keeps this type's fields, properties and nested case types from being
    /// trimmed, since F# printing and reflection reach them without a static reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal CodeGraphStartProgressInfo(int _tag) {
      this._tag = _tag;
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static CodeGraphStartProgressInfo NewProvisioning1(Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress item) {
      return new CodeGraphStartProgressInfo.Provisioning1(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public bool IsProvisioning1 {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 0; }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static CodeGraphStartProgressInfo NewProvisioning2(Vallavan.Basis.ProgressInfo item) {
      return new CodeGraphStartProgressInfo.Provisioning2(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public bool IsProvisioning2 {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 1; }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static CodeGraphStartProgressInfo NewActivating(Vallavan.Basis.ProgressInfo item) {
      return new CodeGraphStartProgressInfo.Activating(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public bool IsActivating {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 2; }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [System.Diagnostics.DebuggerNonUserCode]
    public static CodeGraphStartProgressInfo NewRecovering(Vallavan.Basis.ProgressInfo item) {
      return new CodeGraphStartProgressInfo.Recovering(item);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public bool IsRecovering {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 3; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public int Tag {
      [System.Diagnostics.DebuggerNonUserCode]
      get { return _tag; }
    }

    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<CodeGraphStartProgressInfo,string>,Microsoft.FSharp.Core.Unit,string,string,string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses F# "%+A" structured formatting, so the text shows the case name and its item as F#
    /// would print them.
    /// </summary>
    public override string ToString() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<CodeGraphStartProgressInfo,string>,Microsoft.FSharp.Core.Unit,string,string,CodeGraphStartProgressInfo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Structural hash used by F# collections and comparers: a fixed constant plus the item's hash
    /// under the same comparer, plus (tag &lt;&lt; 6) + (tag &gt;&gt; 2) so equal items in
    /// different cases usually hash apart.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        // Worked numbers: tag 0 adds 0, tag 1 adds 64, tag 2 adds 128, tag 3 adds 192 (the right
        // shift is 0 for tags below 4); sums wrap on overflow in C#'s default unchecked
        // arithmetic.
        switch (Tag) {
          case 1: {
            CodeGraphStartProgressInfo.Provisioning2 provisioning2 = (CodeGraphStartProgressInfo.Provisioning2)this;
            num = 1;
            // The item's own comparer-aware hash is used, so two Provisioning2 values hash alike
            // whenever their ProgressInfo items do under comp.
            return -1640531527 + provisioning2.item.GetHashCode(comp) + (num << 6) + (num >> 2);
          }
          case 2: {
            CodeGraphStartProgressInfo.Activating activating = (CodeGraphStartProgressInfo.Activating)this;
            num = 2;
            return -1640531527 + activating.item.GetHashCode(comp) + (num << 6) + (num >> 2);
          }
          case 3: {
            CodeGraphStartProgressInfo.Recovering recovering = (CodeGraphStartProgressInfo.Recovering)this;
            num = 3;
            return -1640531527 + recovering.item.GetHashCode(comp) + (num << 6) + (num >> 2);
          }
          // Tag 0 falls to default, so this branch casts to Provisioning1 and hashes its
          // translator progress item rather than a ProgressInfo.
          default: {
            CodeGraphStartProgressInfo.Provisioning1 provisioning = (CodeGraphStartProgressInfo.Provisioning1)this;
            num = 0;
            return -1640531527 + provisioning.item.GetHashCode(comp) + (num << 6) + (num >> 2);
          }
        }
      }
      return 0;
    }

    /// <summary>
    /// Sealed so no case can change hashing; it routes through the comparer overload with F#'s
    /// generic equality comparer, keeping it consistent with Equals.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Comparer-aware equality: values are equal only when they share a tag and their wrapped items
    /// are equal under comp; a null argument gives false.
    /// </summary>
    public bool Equals(CodeGraphStartProgressInfo? obj, System.Collections.IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          int num = _tag;
          int num2 = obj._tag;
          // The tags are checked before any cast, so the casts below never fail: equal tags mean
          // both objects are the same nested subclass.
          if (num == num2) {
            switch (Tag) {
              case 1: {
                CodeGraphStartProgressInfo.Provisioning2 provisioning3 = (CodeGraphStartProgressInfo.Provisioning2)this;
                CodeGraphStartProgressInfo.Provisioning2 provisioning4 = (CodeGraphStartProgressInfo.Provisioning2)obj;
                Vallavan.Basis.ProgressInfo progressInfo5 = provisioning3.item;
                Vallavan.Basis.ProgressInfo o5 = provisioning4.item;
                // The item is passed as object together with comp, so ProgressInfo's structural
                // comparison decides the result.
                return progressInfo5.Equals((object)o5, comp);
              }
              case 2: {
                CodeGraphStartProgressInfo.Activating activating = (CodeGraphStartProgressInfo.Activating)this;
                CodeGraphStartProgressInfo.Activating activating2 = (CodeGraphStartProgressInfo.Activating)obj;
                Vallavan.Basis.ProgressInfo progressInfo3 = activating.item;
                Vallavan.Basis.ProgressInfo o3 = activating2.item;
                return progressInfo3.Equals((object)o3, comp);
              }
              case 3: {
                CodeGraphStartProgressInfo.Recovering recovering = (CodeGraphStartProgressInfo.Recovering)this;
                CodeGraphStartProgressInfo.Recovering recovering2 = (CodeGraphStartProgressInfo.Recovering)obj;
                Vallavan.Basis.ProgressInfo progressInfo = recovering.item;
                Vallavan.Basis.ProgressInfo o = recovering2.item;
                return progressInfo.Equals((object)o, comp);
              }
              // Provisioning1 takes a different item type, so its comparison calls the translator
              // progress type's comparer-aware Equals directly.
              default: {
                CodeGraphStartProgressInfo.Provisioning1 provisioning = (CodeGraphStartProgressInfo.Provisioning1)this;
                CodeGraphStartProgressInfo.Provisioning1 provisioning2 = (CodeGraphStartProgressInfo.Provisioning1)obj;
                Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress obj2 = provisioning.item;
                Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress other = provisioning2.item;
                return obj2.Equals(other, comp);
              }
            }
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Non-generic entry for IStructuralEquatable; anything that is not a
    /// CodeGraphStartProgressInfo, null included, compares unequal.
    /// </summary>
    public bool Equals(object? obj, System.Collections.IEqualityComparer comp) {
      if (obj is CodeGraphStartProgressInfo other) {
        return Equals(other, comp);
      }
      return false;
    }

    /// <summary>
    /// Plain IEquatable equality, same tag-then-item logic as the comparer overload but calling
    /// each item's own Equals without a comparer.
    /// </summary>
    public bool Equals(CodeGraphStartProgressInfo? obj) {
      if (this != null) {
        if (obj != null) {
          int num = _tag;
          int num2 = obj._tag;
          if (num == num2) {
            switch (Tag) {
              case 1: {
                CodeGraphStartProgressInfo.Provisioning2 provisioning3 = (CodeGraphStartProgressInfo.Provisioning2)this;
                CodeGraphStartProgressInfo.Provisioning2 provisioning4 = (CodeGraphStartProgressInfo.Provisioning2)obj;
                // Delegates to ProgressInfo.Equals, so what counts as equal progress is decided by
                // that type, not here.
                return provisioning3.item.Equals(provisioning4.item);
              }
              case 2: {
                CodeGraphStartProgressInfo.Activating activating = (CodeGraphStartProgressInfo.Activating)this;
                CodeGraphStartProgressInfo.Activating activating2 = (CodeGraphStartProgressInfo.Activating)obj;
                return activating.item.Equals(activating2.item);
              }
              case 3: {
                CodeGraphStartProgressInfo.Recovering recovering = (CodeGraphStartProgressInfo.Recovering)this;
                CodeGraphStartProgressInfo.Recovering recovering2 = (CodeGraphStartProgressInfo.Recovering)obj;
                return recovering.item.Equals(recovering2.item);
              }
              default: {
                CodeGraphStartProgressInfo.Provisioning1 provisioning = (CodeGraphStartProgressInfo.Provisioning1)this;
                CodeGraphStartProgressInfo.Provisioning1 provisioning2 = (CodeGraphStartProgressInfo.Provisioning1)obj;
                return provisioning.item.Equals(provisioning2.item);
              }
            }
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Sealed override routing object equality to the typed overload; a non-matching type or null
    /// yields false.
    /// </summary>
    public sealed override bool Equals(object? obj) {
      if (obj is CodeGraphStartProgressInfo other) {
        return Equals(other);
      }
      return false;
    }

    /// <summary>
    /// Case 0, Provisioning1, carrying a translator progress value; the DebuggerTypeProxy below
    /// replaces its default debugger view.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning1DebugProxy))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Provisioning1 : Vallavan.Graph.CodeGraphStartProgressInfo {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress item;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal Provisioning1(Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress item) : base(0) {
        this.item = item;
      }

      /// <summary>
      /// The Field mapping with case index 0 and field index 0 lets F# pattern matching bind Item
      /// as this case's first field.
      /// </summary>
      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Case 1, Provisioning2, wrapping a ProgressInfo; its tag is 1 and its hash adds 64.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning2DebugProxy))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Provisioning2 : Vallavan.Graph.CodeGraphStartProgressInfo {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.ProgressInfo item;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal Provisioning2(Vallavan.Basis.ProgressInfo item) : base(1) {
        this.item = item;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Case 2, Activating, wrapping a ProgressInfo; its tag is 2 and its hash adds 128.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(Vallavan.Graph.CodeGraphStartProgressInfo.ActivatingDebugProxy))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Activating : Vallavan.Graph.CodeGraphStartProgressInfo {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.ProgressInfo item;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal Activating(Vallavan.Basis.ProgressInfo item) : base(2) {
        this.item = item;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Case 3, Recovering, wrapping a ProgressInfo; its tag is 3 and its hash adds 192.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(Vallavan.Graph.CodeGraphStartProgressInfo.RecoveringDebugProxy))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Recovering : Vallavan.Graph.CodeGraphStartProgressInfo {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.ProgressInfo item;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      internal Recovering(Vallavan.Basis.ProgressInfo item) : base(3) {
        this.item = item;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Debugger view for Provisioning1: the debugger builds it from the case instance and shows
    /// only Item, read straight from the hidden field.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class Provisioning1DebugProxy {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning1 _obj;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      public Provisioning1DebugProxy(Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning1 obj) {
        _obj = obj;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    /// <summary>
    /// Debugger view for Provisioning2, exposing its ProgressInfo item under the name Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class Provisioning2DebugProxy {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning2 _obj;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      public Provisioning2DebugProxy(Vallavan.Graph.CodeGraphStartProgressInfo.Provisioning2 obj) {
        _obj = obj;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    /// <summary>
    /// Debugger view for Activating, exposing its ProgressInfo item under the name Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ActivatingDebugProxy {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Vallavan.Graph.CodeGraphStartProgressInfo.Activating _obj;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      public ActivatingDebugProxy(Vallavan.Graph.CodeGraphStartProgressInfo.Activating obj) {
        _obj = obj;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }

    /// <summary>
    /// Debugger view for Recovering, exposing its ProgressInfo item under the name Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class RecoveringDebugProxy {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Vallavan.Graph.CodeGraphStartProgressInfo.Recovering _obj;

      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Graph.CodeGraphStartProgressInfo))]
      [System.Diagnostics.DebuggerNonUserCode]
      public RecoveringDebugProxy(Vallavan.Graph.CodeGraphStartProgressInfo.Recovering obj) {
        _obj = obj;
      }

      [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Vallavan.Basis.ProgressInfo Item {
        [System.Diagnostics.DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
  }

  /// <summary>
  /// Code graph service error that also records the SPARQL query involved, so handlers can log or
  /// inspect the query next to the message and inner exception.
  /// </summary>
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class CodeGraphServiceSparqlQueryException : Vallavan.Graph.CodeGraphServiceException {
    /// <summary>
    /// Set only by the constructor here, but the field is internal and not readonly, so other code
    /// in this assembly can still replace it.
    /// </summary>
    internal string sparqlQuery;

    /// <summary>
    /// Message and inner exception go to the base exception; the query string is stored as given,
    /// with no null check.
    /// </summary>
    public CodeGraphServiceSparqlQueryException(string message, string sparqlQuery, System.Exception innerException) : base(message, innerException) { this.sparqlQuery = sparqlQuery; }

    /// <summary>
    /// Read-only public access to the stored query text.
    /// </summary>
    public string SparqlQuery {
      get { return sparqlQuery; }
    }
  }
}
