/*
 * Represents a two-valued choice between Source and Symbol as a sealed class whose single integer
 * tag drives every equality, hash and ordering member. Two shared instances are created once at
 * type initialization with tags 0 and 1. The static Source and Symbol properties hand them out,
 * and IsSource and IsSymbol test against them through the overridden Equals. Comparison subtracts
 * tags, so Source orders before Symbol and any instance orders after null. ToString and the
 * debugger display both go through F# printf-style structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace
{
  /// <summary>Indicates the type of usage of a compilation unit — source or symbol.</summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  public sealed class CompilationUnitTypeUsage : IEquatable<CompilationUnitTypeUsage>, IStructuralEquatable, IComparable<CompilationUnitTypeUsage>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag 0 means Source and 1 means Symbol; every comparison, hash and equality member reads only
    /// this field.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Created once when the type is initialized; the Source property returns this same object on
    /// each call, so callers share one instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Workspace.CompilationUnitTypeUsage _unique_Source = new global::Vallavan.Workspace.CompilationUnitTypeUsage(0);

    /// <summary>
    /// Shared instance with tag 1, returned by the Symbol property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Workspace.CompilationUnitTypeUsage _unique_Symbol = new global::Vallavan.Workspace.CompilationUnitTypeUsage(1);

    /// <summary>
    /// Being internal, the constructor leaves outside callers only the two shared instances; the
    /// DynamicDependency attribute keeps this type's fields, nested types and properties from being
    /// removed by trimming.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.CompilationUnitTypeUsage))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal CompilationUnitTypeUsage(int _tag)
    {
      this._tag = _tag;
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Workspace.CompilationUnitTypeUsage Source
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        return _unique_Source;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsSource
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Goes through the overridden Equals(object), so the check is by tag, not by reference;
        // any instance with tag 0 counts as Source.
        return ((object)(this)).Equals(global::Vallavan.Workspace.CompilationUnitTypeUsage.Source);
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Workspace.CompilationUnitTypeUsage Symbol
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        return _unique_Symbol;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsSymbol
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        return ((object)(this)).Equals(global::Vallavan.Workspace.CompilationUnitTypeUsage.Symbol);
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Gives 0 or 1 for the two shared instances; any other value could only come from the
        // internal constructor.
        return this._tag;
      }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal object __DebugDisplay()
    {
      // Called by the DebuggerDisplay attribute on the class; the %+0.8A format renders the value
      // with structured formatting for the debugger window.
      return  ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Workspace.CompilationUnitTypeUsage, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Workspace.CompilationUnitTypeUsage, string>,  Unit, string, string,string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    { 
      // %+A structured formatting prints the case name, for example Source for the tag 0 instance.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Workspace.CompilationUnitTypeUsage, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Workspace.CompilationUnitTypeUsage,string>,Unit,string,string,global::Vallavan.Workspace.CompilationUnitTypeUsage>("%+A")).Invoke(this);
    }

    public int CompareTo(global::Vallavan.Workspace.CompilationUnitTypeUsage obj)
    {
      // A non-null value compared with null gives 1, so null sorts first. Otherwise the result is
      // the tag difference: Source against Symbol gives 0 - 1 = -1. With tags of only 0 and 1, the
      // subtraction cannot overflow.
      return obj==null ? 1 : this._tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
      // The cast throws InvalidCastException when obj is some other type, while a null obj passes
      // the cast and yields 1.
      return this.CompareTo((global::Vallavan.Workspace.CompilationUnitTypeUsage)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
       // Same cast rule as CompareTo(object): a value of a foreign type throws, and null gives 1.
       global::Vallavan.Workspace.CompilationUnitTypeUsage other = (global::Vallavan.Workspace.CompilationUnitTypeUsage)obj;
       // The result depends only on the two tags, so it matches the typed CompareTo whatever
       // comparer is passed.
       return other==null ? 1 : this._tag - other._tag;
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      // The hash is the tag itself, 0 for Source and 1 for Symbol, which keeps it consistent with
      // tag-based equality.
      return this._tag;
    }

    public sealed override int GetHashCode()
    {
      // Routes through the structural overload, so both hash methods return the same value.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(global::Vallavan.Workspace.CompilationUnitTypeUsage obj, global::System.Collections.IEqualityComparer comp)
    {
       // A null argument is never equal; otherwise only the tags are compared.
       return obj != null && this._tag == obj._tag;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
       // as yields null for a value of another type, so a type mismatch gives false rather than
       // throwing, unlike CompareTo(object).
       global::Vallavan.Workspace.CompilationUnitTypeUsage target = obj as global::Vallavan.Workspace.CompilationUnitTypeUsage;
       return target == null ? false : Equals(target, comp);
    }

    public bool Equals(global::Vallavan.Workspace.CompilationUnitTypeUsage obj)
    {
      return obj != null && this._tag == obj._tag;
    }

    public sealed override bool Equals(object obj)
    {
       // Same null and type handling as the structural overload; together with GetHashCode, this
       // lets instances serve as dictionary or set keys.
       global::Vallavan.Workspace.CompilationUnitTypeUsage target = obj as global::Vallavan.Workspace.CompilationUnitTypeUsage;
       return target == null ? false : Equals(target);
    }
  }
}
