/*
 * Provides debugger views for thirteen NodePath union cases and defines LinkView, a four-case
 * union stored as a value type. Each proxy receives one case value in its constructor. It exposes
 * that case's item field through a read-only Item property and hides the wrapped object from the
 * debugger window. LinkView stores only an integer tag from 0 to 3. The static case properties
 * build values from that tag, and equality, hashing and ordering all compare the tag alone.
 * LinkView's text comes from FSharp.Core structured printf formatting, so its exact display
 * depends on that library and not on code here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;

namespace Vallavan.Semantics
{
  public abstract partial class NodePath
  {
    /// <summary>
    /// Debugger view of a NodePath.PageActionStep case. When expanded, the debugger shows Item, the
    /// case's item field, instead of the raw case object and its internal field.
    /// </summary>
    [SpecialName]
    internal class PageActionStepDebugTypeProxy
    {
      /// <summary>
      /// DynamicDependency stops IL trimming from removing the public and non-public fields and
      /// properties of NodePath, so the proxy can still read them in a trimmed application.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageActionStepDebugTypeProxy(NodePath.PageActionStep obj)
      {
        // Stores the case reference as given, with no null check. A null argument fails only
        // later, with a NullReferenceException, when Item is read.
        this._obj = obj;
      }

      /// <summary>
      /// The mapping marks Item as field 0 of union case 53 of NodePath. The proxies that follow
      /// carry case numbers 54 through 65, in the order they are declared.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 53, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          // Reads the case's item field on every access. The proxy keeps no value of its own, so
          // it always shows what the case currently holds.
          return _obj.item;
        }
      }

      /// <summary>
      /// Hidden from the debugger, so only Item appears under an expanded value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageActionStep _obj;
    }

    /// <summary>
    /// Same pattern for NodePath.PageActionRefStep, case 54.
    /// </summary>
    [SpecialName]
    internal class PageActionRefStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageActionRefStepDebugTypeProxy(NodePath.PageActionRefStep obj)
      {
        this._obj = obj;
      }

      /// <summary>
      /// The full name Vallavan.Semantics.PageActionRefStep is required here. Inside NodePath, the
      /// bare name would resolve to the nested case class NodePath.PageActionRefStep, which is a
      /// different type.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 54, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionRefStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageActionRefStep _obj;
    }

    /// <summary>
    /// View of NodePath.PageActionAreaStep, case 55. Unlike the two page-action cases before it,
    /// its item is a Step over a syntax Identifier, not over a Semantics type of the same name.
    /// </summary>
    [SpecialName]
    internal class PageActionAreaStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageActionAreaStepDebugTypeProxy(NodePath.PageActionAreaStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 55, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageActionAreaStep _obj;
    }

    /// <summary>
    /// View of NodePath.PageActionChangeStep, case 56. It is qualified the same way as case 54, so
    /// Item refers to the Semantics type and not to the nested case.
    /// </summary>
    [SpecialName]
    internal class PageActionChangeStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageActionChangeStepDebugTypeProxy(NodePath.PageActionChangeStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 56, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageActionChangeStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageActionChangeStep _obj;
    }

    /// <summary>
    /// View of NodePath.PageViewStep, case 57, whose item is a Step over a syntax Identifier.
    /// </summary>
    [SpecialName]
    internal class PageViewStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageViewStepDebugTypeProxy(NodePath.PageViewStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 57, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageViewStep _obj;
    }

    /// <summary>
    /// View of NodePath.PageViewChangeStep, case 58. Item is typed with the namespace-level
    /// Semantics type of the same name.
    /// </summary>
    [SpecialName]
    internal class PageViewChangeStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public PageViewChangeStepDebugTypeProxy(NodePath.PageViewChangeStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 58, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.PageViewChangeStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.PageViewChangeStep _obj;
    }

    /// <summary>
    /// View of NodePath.AnalysisViewStep, case 59, whose item is a Step over a syntax Identifier.
    /// </summary>
    [SpecialName]
    internal class AnalysisViewStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public AnalysisViewStepDebugTypeProxy(NodePath.AnalysisViewStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 59, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.AnalysisViewStep _obj;
    }

    /// <summary>
    /// View of NodePath.AnalysisViewChangeStep, case 60. It uses full qualification for the same
    /// name-clash reason as case 54.
    /// </summary>
    [SpecialName]
    internal class AnalysisViewChangeStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public AnalysisViewChangeStepDebugTypeProxy(NodePath.AnalysisViewChangeStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 60, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.AnalysisViewChangeStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.AnalysisViewChangeStep _obj;
    }

    /// <summary>
    /// View of NodePath.EnumValueStep, case 61, whose item is a Step over a syntax Identifier.
    /// </summary>
    [SpecialName]
    internal class EnumValueStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public EnumValueStepDebugTypeProxy(NodePath.EnumValueStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 61, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.EnumValueStep _obj;
    }

    /// <summary>
    /// View of NodePath.OptionValueStep, case 62. Its item is a Step over the syntax OptionValue
    /// type.
    /// </summary>
    [SpecialName]
    internal class OptionValueStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public OptionValueStepDebugTypeProxy(NodePath.OptionValueStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.OptionValue> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.OptionValueStep _obj;
    }

    /// <summary>
    /// View of NodePath.DotNetAssemblyStep, case 63, whose item is a Step over a syntax Identifier.
    /// </summary>
    [SpecialName]
    internal class DotNetAssemblyStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public DotNetAssemblyStepDebugTypeProxy(NodePath.DotNetAssemblyStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.DotNetAssemblyStep _obj;
    }

    /// <summary>
    /// View of NodePath.DotNetTypeStep, case 64. Item is typed with the Semantics DotNetTypeStep,
    /// not the nested case.
    /// </summary>
    [SpecialName]
    internal class DotNetTypeStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public DotNetTypeStepDebugTypeProxy(NodePath.DotNetTypeStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Semantics.DotNetTypeStep> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.DotNetTypeStep _obj;
    }

    /// <summary>
    /// View of NodePath.EventSubscriberStep, case 65. Its item is a Step over the
    /// EventSubscriberReference type from the syntax extensions namespace.
    /// </summary>
    [SpecialName]
    internal class EventSubscriberStepDebugTypeProxy
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodePath))]
      [DebuggerNonUserCode]
      public EventSubscriberStepDebugTypeProxy(NodePath.EventSubscriberStep obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
      [DebuggerNonUserCode]
      public Step<Vallavan.Syntax.Extensions.EventSubscriberReference> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }

      /// <summary>
      /// Like the other proxies, it keeps the case reference it was constructed with for its whole
      /// lifetime.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath.EventSubscriberStep _obj;
    }
  }

  /// <summary>
  /// A four-case union stored as a readonly struct: Current (tag 0), Source (1), Object (2) and
  /// ExtendedObject (3). The tag is the only field, so values with the same tag are
  /// interchangeable. default(LinkView) has tag 0 and therefore equals Current.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [RequireQualifiedAccess]
  [Struct]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  public readonly struct LinkView : IEquatable<LinkView>, IStructuralEquatable, IComparable<LinkView>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The case number, set only by the internal constructor. The public case properties use 0 to
    /// 3, but the constructor itself does not check the range.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static LinkView Current
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        // Builds a new value on every call. This costs only setting the tag, and all Current
        // values compare equal.
        return new LinkView(0);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsCurrent
    {
      [DebuggerNonUserCode]
      get
      {
        // Reads through Tag, not _tag directly. Both return the same number.
        return Tag == 0;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static LinkView Source
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        // Tag 1. It places Source between Current and Object in ordering.
        return new LinkView(1);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsSource
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 1;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static LinkView Object
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get
      {
        return new LinkView(2);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsObject
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 2;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static LinkView ExtendedObject
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get
      {
        // The highest tag, so ExtendedObject sorts after every other case in CompareTo.
        return new LinkView(3);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsExtendedObject
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 3;
      }
    }

    /// <summary>
    /// Internal, so code outside the assembly can obtain values only through the four case
    /// properties.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LinkView))]
    [DebuggerNonUserCode]
    internal LinkView(int _tag)
    {
      this._tag = _tag;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        // Public copy of the case number. Code can switch on it: 0 Current, 1 Source, 2 Object, 3
        // ExtendedObject.
        return _tag;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Backs the DebuggerDisplay attribute, whose nq specifier drops the surrounding quotes. It
      // formats with "%+0.8A", a different specifier from the "%+A" that ToString uses.
      return ExtraTopLevelOperators.PrintFormatToString(
  new PrintfFormat<FSharpFunc<LinkView, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Produces the text through FSharp.Core's structured %A printing with the + flag. The output
      // therefore comes from that library's formatting of the case.
      return ExtraTopLevelOperators.PrintFormatToString(
  new PrintfFormat<FSharpFunc<LinkView, string>, Unit, string, string, LinkView>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag alone: equal tags give 0, and otherwise the result has the sign of the int
    /// comparison. For example, Source.CompareTo(ExtendedObject) compares 1 with 3 and returns a
    /// negative number. The resulting order is Current, Source, Object, ExtendedObject.
    /// </summary>
    public int CompareTo(LinkView obj)
    {
      int a = _tag;
      int b = obj._tag;
      // The shortcut returns 0 without calling the comparer. The comparer would also give 0 for
      // equal tags, so the result is the same either way.
      if (a == b)
      {
        return 0;
      }
      else
      {
        return Comparer<int>.Default.Compare(a, b);
      }
    }

    public int CompareTo(object obj)
    {
      // An unboxing cast. A boxed value of another type throws InvalidCastException, and null
      // throws NullReferenceException.
      var obj2 = (LinkView)obj;
      return CompareTo(obj2);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // The comparer argument is never used. The result matches CompareTo(LinkView), and the same
      // cast rules apply to obj.
      var obj2 = (LinkView)obj;
      var a = _tag;
      var b = obj2._tag;
      if (a == b)
      {
        return 0;
      }
      else
      {
        return Comparer<int>.Default.Compare(a, b);
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      // The hash is the tag itself, 0 to 3, whatever comparer is passed. Equal values therefore
      // always hash equally.
      return Tag;
    }

    public override int GetHashCode()
    {
      // Passes FSharp.Core's generic equality comparer only to reuse the structural overload. The
      // tag is returned either way.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // The type test is false for null and for any other type, so those inputs return false
      // instead of throwing.
      if (obj is LinkView)
      {
        var obj2 = (LinkView)obj;
        return Equals(obj2, comp);
      }
      return false;
    }

    public bool Equals(LinkView obj, IEqualityComparer comp)
    {
      // comp is ignored. Tag equality is the whole rule, consistent with the hash.
      var a = _tag;
      var b = obj._tag;
      return a == b;
    }

    public bool Equals(LinkView obj)
    {
      // The IEquatable version, which generic collections can call without boxing. It applies the
      // same tag test.
      var a = _tag;
      var b = obj._tag;
      return a == b;
    }

    public override bool Equals(object obj)
    {
      // Same type test as the comparer overload, followed by the tag check. Because of this,
      // Equals and GetHashCode agree for every value.
      if (obj is LinkView)
      {
        var obj2 = (LinkView)obj;
        return Equals(obj2);
      }
      return false;
    }
  }
}
