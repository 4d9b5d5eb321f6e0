/*
 * Defines the records that carry semantic information about parsed code, and the text formatting
 * they share. ObjectMetadataStep is an immutable value key made of a module Guid and an integer
 * symbol; it is ordered, compared and hashed by the module first and then by the symbol.
 * VariableStep and ParameterStep pair a typed identifier with either a variable scope or a
 * parameter evaluation mode. LeftHandResolution is a two-case union: a shared NotResolved
 * instance, or Resolved, which carries a generation number, a node path and a declaration
 * reference. DotExpression and ScopeExpression keep their syntax parts fixed but have a writable
 * LhsResolution slot that can be filled in after construction. Every ToString goes through the F#
 * printf "%+A" structured formatter.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1204


namespace Vallavan.Semantics
{
  /// <summary>
  /// Immutable value key. Two instances are equal only when both Module and ObjectSymbol match, and
  /// they sort by Module before ObjectSymbol. A default-initialized instance holds an empty Guid
  /// and a symbol of 0.
  /// </summary>
  [Serializable]
  [Struct]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public readonly struct ObjectMetadataStep : IEquatable<ObjectMetadataStep>, IStructuralEquatable, IComparable<ObjectMetadataStep>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly System.Guid _module;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _objectSymbol;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public System.Guid Module {
      [DebuggerNonUserCode]
      get { return _module; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public int ObjectSymbol {
      [DebuggerNonUserCode]
      get { return _objectSymbol; }
    }
    /// <summary>
    /// Stores both arguments unchanged. DynamicDependency keeps this type's fields and properties
    /// from being removed by trimming, so reflection-based formatting can still read them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ObjectMetadataStep))]
    public ObjectMetadataStep(System.Guid module, int objectSymbol) { _module = module; _objectSymbol = objectSymbol; }
    /// <summary>
    /// Formats the record with the F# "%+A" structured printer, which writes out each field by
    /// name. The output changes if fields are added or renamed, so nothing should parse it.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.ObjectMetadataStep, string>>(
        new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ObjectMetadataStep, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.ObjectMetadataStep>("%+A")).Invoke(this);
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public int CompareTo(global::Vallavan.Semantics.ObjectMetadataStep obj) {
      // The Guids are compared with the F# generic comparer first. The symbol is looked at only
      // when that comparison returns zero.
      int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, _module, obj._module);
      if (c < 0) { return c;} else { if (c > 0) { return c;} else { IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      int c_ = _objectSymbol;
      int d = obj._objectSymbol;
      // Subtracting two booleans turned into 1 or 0 always gives -1, 0 or 1 and cannot overflow.
      // For example, with c_ = int.MinValue and d = 1, the plain difference c_ - d would wrap to a
      // positive value, but here it gives 0 - 1 = -1.
      return (c_ > d ? 1 : 0) - (c_ < d ? 1 : 0); }; };
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public int CompareTo(object obj) {
      // obj must be a boxed ObjectMetadataStep. The unboxing cast throws for any other type and
      // for null, rather than returning a sign.
      return this.CompareTo((global::Vallavan.Semantics.ObjectMetadataStep)obj);
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public int CompareTo(object obj, IComparer comp) {
      var tupledArg = ((global::Vallavan.Semantics.ObjectMetadataStep)obj);
      int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, _module, tupledArg._module);
      if (c < 0) { return c;} else { if (c > 0) { return c;} else { int c_ = _objectSymbol;
      int d = tupledArg._objectSymbol;
      return (c_ > d ? 1 : 0) - (c_ < d ? 1 : 0); }; };
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public int GetHashCode(IEqualityComparer comp) {
      // The hash starts at 0, so the first step reduces to -1640531527 + _objectSymbol; a symbol
      // of 5 gives -1640531522. The second step adds the Guid's hash to a shifted copy of that
      // value. The arithmetic runs unchecked, so overflow wraps around instead of throwing.
      int hash = 0;
      hash = -1640531527 + (_objectSymbol + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Guid>(comp, _module) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public override int GetHashCode() {
      // Hashes with the F# generic equality comparer. This keeps the result consistent with
      // Equals, so equal keys land in the same bucket of a dictionary or set.
      return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public bool Equals(global::Vallavan.Semantics.ObjectMetadataStep obj, IEqualityComparer comp) {
      // The symbols are compared only after the supplied comparer reports the two module Guids as
      // equal. Otherwise the method returns false without reading them.
      if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Guid>(comp, _module, obj._module))) { return _objectSymbol == obj._objectSymbol; } else { return false; };
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public override bool Equals(object obj) {
      // A null or an object of any other type returns false here instead of throwing. That makes
      // this overload usable on mixed collections.
      if (obj is global::Vallavan.Semantics.ObjectMetadataStep) { var tupledArg = ((global::Vallavan.Semantics.ObjectMetadataStep)obj); return this.Equals(tupledArg); } else { return false; };
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is global::Vallavan.Semantics.ObjectMetadataStep) { var tupledArg = ((global::Vallavan.Semantics.ObjectMetadataStep)obj); return this.Equals(tupledArg, comp); } else { return false; };
    }
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    public bool Equals(global::Vallavan.Semantics.ObjectMetadataStep obj) {
      // Compares the Guids with the F# equality intrinsic and then the integer symbols. This is
      // the overload that the object Equals override and IEquatable callers reach.
      if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Guid>(_module, obj._module))) { return _objectSymbol == obj._objectSymbol; } else { return false; };
    }
  }

  /// <summary>
  /// Immutable reference record that pairs a typed identifier with the scope it was declared in.
  /// The class defines no Equals or GetHashCode of its own, so two instances compare by reference,
  /// not by field values.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class VariableStep
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.TypedIdentifier _typedIdentifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.VariableScope _scope;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.TypedIdentifier TypedIdentifier {
      [DebuggerNonUserCode]
      get { return _typedIdentifier; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.VariableScope Scope {
      [DebuggerNonUserCode]
      get { return _scope; }
    }
    /// <summary>
    /// Stores both arguments as given, with no null checks. Both fields are readonly and cannot
    /// change after construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.VariableStep))]
    public VariableStep(global::Vallavan.Syntax.TypedIdentifier typedIdentifier, global::Vallavan.Syntax.VariableScope scope) { _typedIdentifier = typedIdentifier; _scope = scope; }
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.VariableStep, string>>(
        new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.VariableStep, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.VariableStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Immutable reference record that pairs a typed identifier with its parameter evaluation mode.
  /// Like VariableStep, it has no value equality of its own, so instances compare by reference.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ParameterStep
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.TypedIdentifier _typedIdentifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.ParameterEvaluation _evaluation;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.TypedIdentifier TypedIdentifier {
      [DebuggerNonUserCode]
      get { return _typedIdentifier; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.ParameterEvaluation Evaluation {
      [DebuggerNonUserCode]
      get { return _evaluation; }
    }
    /// <summary>
    /// Stores both arguments as given, with no validation. Neither field can change after
    /// construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ParameterStep))]
    public ParameterStep(global::Vallavan.Syntax.TypedIdentifier typedIdentifier, global::Vallavan.Syntax.ParameterEvaluation evaluation) { _typedIdentifier = typedIdentifier; _evaluation = evaluation; }
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.ParameterStep, string>>(
        new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ParameterStep, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.ParameterStep>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Two-case union over how a left-hand expression was resolved. Tag 0 means NotResolved and tag 1
  /// means Resolved. NoEquality and NoComparison stop F# code from using structural equality or
  /// ordering on it. The constructor is internal, so only code in this assembly can add subclasses.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [NoEquality]
  [NoComparison]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [RequireQualifiedAccess]
  public abstract class LeftHandResolution
  {
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.LeftHandResolution))]
    [DebuggerNonUserCode]
    internal LeftHandResolution() { }
    /// <summary>
    /// One NotResolved instance is created when the class is initialized, and the NotResolved
    /// property always hands back that same object. IsNotResolved and Tag, however, test the type
    /// and not the reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Semantics.LeftHandResolution _unique_NotResolved = new global::Vallavan.Semantics.LeftHandResolution._NotResolved();
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(global::Vallavan.Semantics.LeftHandResolution._DebugTypeProxy))]
    [SpecialName]
    internal class _NotResolved : global::Vallavan.Semantics.LeftHandResolution {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.LeftHandResolution))]
      [DebuggerNonUserCode]
      internal _NotResolved() { }
    }
    
    /// <summary>
    /// Debugger view object for the NotResolved case. It only holds the instance it shows, because
    /// that case has no fields.
    /// </summary>
    [SpecialName]
    internal class _DebugTypeProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Semantics.LeftHandResolution._NotResolved _obj;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.LeftHandResolution))]
      [DebuggerNonUserCode]
      public _DebugTypeProxy(global::Vallavan.Semantics.LeftHandResolution._NotResolved obj) { _obj = obj; }
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Semantics.LeftHandResolution NotResolved {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get { return _unique_NotResolved; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsNotResolved {
      [DebuggerNonUserCode]
      get { return this is global::Vallavan.Semantics.LeftHandResolution._NotResolved; }
    }

    /// <summary>
    /// Resolved case holding the index generation, the node path and the declaration reference. All
    /// three are readonly and set once through NewResolved, since the constructor is internal.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(global::Vallavan.Semantics.LeftHandResolution._ResolvedDebugTypeProxy))]
    [SpecialName]
    public class Resolved : global::Vallavan.Semantics.LeftHandResolution {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly long _indexGeneration;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Semantics.NodePath _up;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Semantics.DeclarationReference _declarationReference;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.LeftHandResolution))]
      [DebuggerNonUserCode]
      internal Resolved(long _indexGeneration, global::Vallavan.Semantics.NodePath _up, global::Vallavan.Semantics.DeclarationReference _declarationReference) {
        this._indexGeneration = _indexGeneration;
        this._up = _up;
        this._declarationReference = _declarationReference;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public long indexGeneration {
        [DebuggerNonUserCode]
        get { return this._indexGeneration; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public global::Vallavan.Semantics.NodePath up {
        [DebuggerNonUserCode]
        get { return this._up; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
      [DebuggerNonUserCode]
      public global::Vallavan.Semantics.DeclarationReference declarationReference {
        [DebuggerNonUserCode]
        get { return this._declarationReference; }
      }
    }
    
    /// <summary>
    /// Debugger view for Resolved. It reads the three fields of the wrapped instance so they show
    /// up as properties while debugging.
    /// </summary>
    [SpecialName]
    internal class _ResolvedDebugTypeProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly global::Vallavan.Semantics.LeftHandResolution.Resolved _obj;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.LeftHandResolution))]
      [DebuggerNonUserCode]
      public _ResolvedDebugTypeProxy(global::Vallavan.Semantics.LeftHandResolution.Resolved obj) {_obj=obj;  }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public long indexGeneration {
        [DebuggerNonUserCode]
        get { return this._obj._indexGeneration; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public global::Vallavan.Semantics.NodePath up {
        [DebuggerNonUserCode]
        get { return this._obj._up; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
      [DebuggerNonUserCode]
      public global::Vallavan.Semantics.DeclarationReference declarationReference {
        [DebuggerNonUserCode]
        get { return this._obj._declarationReference; }
      }
    }
    
    /// <summary>
    /// Public factory for the Resolved case. It is the only way code outside this assembly can
    /// create one, and it passes the three values through unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Semantics.LeftHandResolution NewResolved(long _indexGeneration, global::Vallavan.Semantics.NodePath _up, global::Vallavan.Semantics.DeclarationReference _declarationReference) {
      return new global::Vallavan.Semantics.LeftHandResolution.Resolved(_indexGeneration, _up, _declarationReference);
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsResolved {
      [DebuggerNonUserCode]
      get { return this is global::Vallavan.Semantics.LeftHandResolution.Resolved; }
    }

    /// <summary>
    /// Returns 1 for Resolved and 0 for any other instance. NotResolved is the only other case
    /// defined here, so it maps to 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag {
      [DebuggerNonUserCode]
      get { return this is global::Vallavan.Semantics.LeftHandResolution.Resolved ? (1) : (0); }
    }

    /// <summary>
    /// Backs the DebuggerDisplay attribute. It uses the "%+0.8A" format rather than the "%+A" that
    /// ToString uses.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.LeftHandResolution, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.LeftHandResolution, System.String>, Unit, System.String, System.String, System.String>("%+0.8A")).Invoke(this);
    }
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.LeftHandResolution, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.LeftHandResolution, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.LeftHandResolution>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Holds a member access: the left-hand expression, the identifier on the right, and whether it
  /// was written with call syntax. Those three fields are fixed once built. The resolution of the
  /// left-hand side is the only part that can change afterwards.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DotExpression
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.Expression _lhs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.Identifier _rhs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _isCallSyntax;
    /// <summary>
    /// This field is public and mutable, and the LhsResolution property reads and writes the same
    /// storage. A write through either one is seen by both.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::Vallavan.Semantics.LeftHandResolution _lhsResolution;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.Expression Lhs {
      [DebuggerNonUserCode]
      get { return _lhs; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.Identifier Rhs {
      [DebuggerNonUserCode]
      get { return _rhs; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [DebuggerNonUserCode]
    public bool IsCallSyntax {
      [DebuggerNonUserCode]
      get { return _isCallSyntax; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [DebuggerNonUserCode]
    public global::Vallavan.Semantics.LeftHandResolution LhsResolution {
      [DebuggerNonUserCode]
      get { return _lhsResolution; }
      // Lets the resolution be recorded after the expression is built, for example by swapping
      // NotResolved for a Resolved value. Lhs, Rhs and IsCallSyntax cannot be changed this way.
      [DebuggerNonUserCode]
      set { _lhsResolution = value; }
    }
    /// <summary>
    /// Stores all four values as given. The lhsResolution passed in is the starting value, and
    /// NotResolved is the case that means nothing has been resolved yet.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.DotExpression))]
    public DotExpression(global::Vallavan.Syntax.Expression lhs, global::Vallavan.Syntax.Identifier rhs, bool isCallSyntax, global::Vallavan.Semantics.LeftHandResolution lhsResolution) { _lhs = lhs; _rhs = rhs; _isCallSyntax = isCallSyntax; _lhsResolution = lhsResolution; }
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.DotExpression, string>>(
        new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.DotExpression, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.DotExpression>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Holds a scope access in which both sides are expressions. Only the left-hand resolution can
  /// change after construction; Lhs and Rhs stay fixed.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ScopeExpression
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.Expression _lhs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.Expression _rhs;
    /// <summary>
    /// Public mutable field shared with the LhsResolution property. It can be replaced directly or
    /// through the setter, and both routes write the same storage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::Vallavan.Semantics.LeftHandResolution _lhsResolution;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.Expression Lhs {
      [DebuggerNonUserCode]
      get { return _lhs; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public global::Vallavan.Syntax.Expression Rhs {
      [DebuggerNonUserCode]
      get { return _rhs; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [DebuggerNonUserCode]
    public global::Vallavan.Semantics.LeftHandResolution LhsResolution {
      [DebuggerNonUserCode]
      get { return _lhsResolution; }
      // Replaces the stored resolution, for example with a value built by
      // LeftHandResolution.NewResolved. No other field of the record is affected.
      [DebuggerNonUserCode]
      set { _lhsResolution = value; }
    }
    [ExcludeFromCodeCoverage]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.ScopeExpression))]
    public ScopeExpression(global::Vallavan.Syntax.Expression lhs, global::Vallavan.Syntax.Expression rhs, global::Vallavan.Semantics.LeftHandResolution lhsResolution) { _lhs = lhs; _rhs = rhs; _lhsResolution = lhsResolution; }
    /// <summary>
    /// Formats the record with the F# "%+A" structured printer, including the current value of
    /// LhsResolution at the time of the call.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.ScopeExpression, string>>(
        new PrintfFormat<FSharpFunc<global::Vallavan.Semantics.ScopeExpression, System.String>, Unit, System.String, System.String, global::Vallavan.Semantics.ScopeExpression>("%+A")).Invoke(this);
    }
  }
}
