/*
 * Provides helpers that read names and types out of AL declaration syntax and classify where a
 * target identifier occurs inside expressions, filter expressions and table-relation conditions.
 * Most declaration accessors match a single expected union case and throw an "Unexpected
 * discriminator" failure for anything else. TryConditionUsage is the hub of the usage logic. It
 * checks the condition's own field, then hands CONST values to TryExpressionUsage and FILTER
 * values to TryFilterExpressionUsage, and it lifts their ExpressionUsageType results into
 * ConditionUsageType through ConditionUsageType.TryOf. Every name comparison is ordinal and
 * case-insensitive. Two lazy sequence classes run TryConditionUsage over a collection of
 * conditions and yield one result per condition that mentions the target. The static helpers keep
 * no shared mutable state.
 */
namespace Vallavan.Semantics {
  using System;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using Vallavan.Syntax;
  [AutoOpen, CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Typex_AlSyntax {
    /// <summary>
    /// Returns the third element of the first tuple carried by the _ProcedureDeclaration case. Any
    /// other value fails the type test and takes the failure path below, and so does null. The
    /// failure path throws instead of returning a default identifier, so callers that may see other
    /// kinds of declaration must check the case before calling.
    /// </summary>
    public static Identifier ProcedureName(global::Vallavan.Syntax.ProcedureDeclaration declaration) {
      if (declaration is Vallavan.Syntax.ProcedureDeclaration._ProcedureDeclaration) {
        var procedure = ((Vallavan.Syntax.ProcedureDeclaration._ProcedureDeclaration)declaration).Item;
        return procedure.Item1.Item3;
      }
      var format = new PrintfFormat<Identifier, Unit, string, Identifier, global::Vallavan.Syntax.ProcedureDeclaration>("Unexpected discriminator: %A%P()", new object[] {declaration}, new[] {typeof(global::Vallavan.Syntax.ProcedureDeclaration)});
      // PrintFormatToStringThenFail builds the message "Unexpected discriminator: " followed by
      // the declaration printed with %A, then throws. Its Identifier type argument exists only so
      // that the expression type-checks as this method's return value.
      return PrintfModule.PrintFormatToStringThenFail<Identifier, Identifier>(format);
    }
    /// <summary>
    /// Reads the second element of the _VariableDeclaration tuple. VariableType reads the third
    /// element of that same tuple, so the two always describe one declaration. A null or a
    /// different case reaches the throwing failure path.
    /// </summary>
    public static Identifier VariableName(global::Vallavan.Syntax.VariableDeclaration declaration) {
      if (declaration is Vallavan.Syntax.VariableDeclaration._VariableDeclaration) {
        var variable = ((Vallavan.Syntax.VariableDeclaration._VariableDeclaration)declaration).Item;
        return variable.Item2;
      }
      var format = new PrintfFormat<Identifier, Unit, string, Identifier, global::Vallavan.Syntax.VariableDeclaration>("Unexpected discriminator: %A%P()", new object[] {declaration}, new[] {typeof(global::Vallavan.Syntax.VariableDeclaration)});
      return PrintfModule.PrintFormatToStringThenFail<Identifier, Identifier>(format);
    }
    /// <summary>
    /// Reads the third element of the _VariableDeclaration tuple, next to the name that
    /// VariableName returns from position two. A value of any other case throws with the same
    /// "Unexpected discriminator" message.
    /// </summary>
    public static global::Vallavan.Syntax.TypeDefinition VariableType(global::Vallavan.Syntax.VariableDeclaration declaration) {
      if (declaration is Vallavan.Syntax.VariableDeclaration._VariableDeclaration) {
        var variable = ((Vallavan.Syntax.VariableDeclaration._VariableDeclaration)declaration).Item;
        return variable.Item3;
      }
      var format = new PrintfFormat<global::Vallavan.Syntax.TypeDefinition, Unit, string, global::Vallavan.Syntax.TypeDefinition, global::Vallavan.Syntax.VariableDeclaration>("Unexpected discriminator: %A%P()", new object[] {declaration}, new[] {typeof(global::Vallavan.Syntax.VariableDeclaration)});
      return PrintfModule.PrintFormatToStringThenFail<global::Vallavan.Syntax.TypeDefinition, global::Vallavan.Syntax.TypeDefinition>(format);
    }
    /// <summary>
    /// Takes the name from position two of the _ParameterDeclaration tuple, using the same layout
    /// that VariableName uses for variables. A null argument fails the type test and throws instead
    /// of returning an empty name.
    /// </summary>
    public static Identifier ParameterName(global::Vallavan.Syntax.ParameterDeclaration declaration) {
      if (declaration is Vallavan.Syntax.ParameterDeclaration._ParameterDeclaration) {
        var parameter = ((Vallavan.Syntax.ParameterDeclaration._ParameterDeclaration)declaration).Item;
        return parameter.Item2;
      }
      var format = new PrintfFormat<Identifier, Unit, string, Identifier, global::Vallavan.Syntax.ParameterDeclaration>("Unexpected discriminator: %A%P()", new object[] {declaration}, new[] {typeof(global::Vallavan.Syntax.ParameterDeclaration)});
      return PrintfModule.PrintFormatToStringThenFail<Identifier, Identifier>(format);
    }
    /// <summary>
    /// Takes the type definition from position three of the _ParameterDeclaration tuple. It pairs
    /// with ParameterName, which reads position two of that same tuple, and it throws on any other
    /// case.
    /// </summary>
    public static global::Vallavan.Syntax.TypeDefinition ParameterType(global::Vallavan.Syntax.ParameterDeclaration declaration) {
      if (declaration is Vallavan.Syntax.ParameterDeclaration._ParameterDeclaration) {
        var parameter = ((Vallavan.Syntax.ParameterDeclaration._ParameterDeclaration)declaration).Item;
        return parameter.Item3;
      }
      var format = new PrintfFormat<global::Vallavan.Syntax.TypeDefinition, Unit, string, global::Vallavan.Syntax.TypeDefinition, global::Vallavan.Syntax.ParameterDeclaration>("Unexpected discriminator: %A%P()", new object[] {declaration}, new[] {typeof(global::Vallavan.Syntax.ParameterDeclaration)});
      return PrintfModule.PrintFormatToStringThenFail<global::Vallavan.Syntax.TypeDefinition, global::Vallavan.Syntax.TypeDefinition>(format);
    }
    /// <summary>
    /// Looks up the metadata entry at the given index with Seq.tryItem and reports its
    /// ParameterEvaluation.IsByReference flag. An index past the end of the metadata produces None,
    /// and the method then answers false instead of throwing. For example, with two metadata
    /// entries, index 1 reads the second entry's flag and index 5 returns false.
    /// </summary>
    public static bool IsParameterByReference(global::Vallavan.Syntax.ParameterDeclaration @this, int index) {
      var meta = SeqModule.TryItem(index, global::Vallavan.Syntax.Extensions.Meta(@this));
      // An F# option None is represented as null, which is why both the lookup result and the
      // mapped flag are tested against null rather than through IsSome.
      var byReference = meta != null
        ? FSharpOption<bool>.Some(meta.Value.ParameterEvaluation.IsByReference)
        : null;
      return byReference != null
        ? byReference.Value
        : false;
    }
    /// <summary>
    /// Succeeds only for NamedReturn, returning the name held in the first tuple position. An
    /// UnNamedReturn throws, so use TryReturnName when a procedure may have an unnamed return.
    /// </summary>
    public static Identifier ReturnName(global::Vallavan.Syntax.ReturnType returnType) {
      if (returnType is Vallavan.Syntax.ReturnType.NamedReturn) {
        var named = ((Vallavan.Syntax.ReturnType.NamedReturn)returnType).Item;
        return named.Item1;
      }
      var format = new PrintfFormat<Identifier, Unit, string, Identifier, global::Vallavan.Syntax.ReturnType>("Unexpected discriminator: %A%P()", new object[] {returnType}, new[] {typeof(global::Vallavan.Syntax.ReturnType)});
      return PrintfModule.PrintFormatToStringThenFail<Identifier, Identifier>(format);
    }
    /// <summary>
    /// Non-throwing counterpart of ReturnName. UnNamedReturn gives None, and so does null, because
    /// the type test fails. A NamedReturn gives Some of the same identifier that ReturnName would
    /// return.
    /// </summary>
    public static FSharpOption<Identifier> TryReturnName(global::Vallavan.Syntax.ReturnType returnType) {
      if (returnType is Vallavan.Syntax.ReturnType.NamedReturn) {
        var named = ((Vallavan.Syntax.ReturnType.NamedReturn)returnType).Item;
        return FSharpOption<Identifier>.Some(named.Item1);
      }
      return FSharpOption<Identifier>.None;
    }
    /// <summary>
    /// The type sits in a different tuple position for each case: position two after the name for
    /// NamedReturn, and position one for UnNamedReturn, which has no name.
    /// </summary>
    public static global::Vallavan.Syntax.TypeDefinition ReturnTypeDefinition(global::Vallavan.Syntax.ReturnType returnType) {
      if (returnType is Vallavan.Syntax.ReturnType.NamedReturn) {
        var named = ((Vallavan.Syntax.ReturnType.NamedReturn)returnType).Item;
        return named.Item2;
      }
      else {
        // Any value that is not NamedReturn is cast to UnNamedReturn, so callers must pass a
        // non-null value of one of the two return kinds.
        var unnamedReturn = (Vallavan.Syntax.ReturnType.UnNamedReturn)returnType;
        var unnamed = unnamedReturn.Item;
        return unnamed.Item1;
      }
    }
    /// <summary>
    /// Finds the first place the target identifier is used inside a filter expression. It returns
    /// ValueNone when the target appears nowhere. Parenthesized nodes are unwrapped by looping
    /// rather than by recursion, so deeply nested parentheses add no stack depth.
    /// </summary>
    /// <summary>
    /// How the target appears in an expression: as the whole expression, or inside a scope or
    /// member access (Enum::Value, Rec.Field); ValueNone when it is not there.
    /// </summary>
    public static FSharpValueOption<Typex_AlSyntax.ExpressionUsageType> TryExpressionUsage(global::Vallavan.Syntax.Expression @this, Identifier target) {
      // The cases are tried in order. An identifier whose name differs from the target fits none
      // of the later patterns, so it ends in the default case. Worked example: for Status::Open
      // with target "open", the Scope branch searches both sides, finds the identifier Open on the
      // right, and returns ScopeDotsExpression.
      switch (@this) {
        // OrdinalIgnoreCase makes "No." and "NO." match. The comparison uses invariant case
        // mapping, so it does not depend on the current culture.
        case global::Vallavan.Syntax.Expression.Identifier id when string.Equals(id.Item.Name, target.Name, System.StringComparison.OrdinalIgnoreCase):
          return FSharpValueOption<Typex_AlSyntax.ExpressionUsageType>.NewValueSome(ExpressionUsageType.SingleIdentifier);
        // Brackets do not change the kind of usage: (Open) gives SingleIdentifier exactly as a
        // bare Open does. The recursion adds one stack frame for each bracket level.
        case global::Vallavan.Syntax.Expression.BracketedExpression b:
          return TryExpressionUsage(b.Item.Item1, target);
        // Only the Scope (::) and Dot (.) operators are looked into. An expression built with any
        // other binary operator returns ValueNone, even when the target appears inside one of its
        // operands.
        case global::Vallavan.Syntax.Expression.BinaryOp op when op.Item.Item2 == global::Vallavan.Syntax.BinaryOperator.Scope || op.Item.Item2 == global::Vallavan.Syntax.BinaryOperator.Dot:
          // The left side is searched first, and || skips the right side once the left one
          // matches. Whatever form the inner match takes, the answer becomes ScopeDotsExpression,
          // so Rec.Field gives the same result for target Rec as for target Field.
          return TryExpressionUsage(op.Item.Item1, target).IsSome || TryExpressionUsage(op.Item.Item3, target).IsSome
            ? FSharpValueOption<Typex_AlSyntax.ExpressionUsageType>.NewValueSome(ExpressionUsageType.ScopeDotsExpression)
            : FSharpValueOption<Typex_AlSyntax.ExpressionUsageType>.ValueNone;
        default:
          return FSharpValueOption<Typex_AlSyntax.ExpressionUsageType>.ValueNone;
      }
    }
    /// <summary>
    /// How the target appears in a relation condition: as the condition's field, as the field of
    /// FIELD(...), as a data item field, or inside a CONST or FILTER value.
    /// </summary>
    public static FSharpValueOption<Typex_AlSyntax.ConditionUsageType> TryConditionUsage(global::Vallavan.Syntax.Condition @this, Identifier target) {
      // A static local function that captures nothing. It uses the same ordinal case-insensitive
      // rule as TryExpressionUsage, so names match identically whether they come from a condition
      // or from an expression.
      static bool Is(Identifier id, Identifier target) => string.Equals(id.Name, target.Name, System.StringComparison.OrdinalIgnoreCase);
      // The condition's own field is checked before its value. So for Code = FIELD(Code) with
      // target Code, the result is FieldIdentifier and not ValueField, and the value expression is
      // never looked at.
      if (Is(@this.Field, target))
        return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.NewValueSome(ConditionUsageType.FieldIdentifier);
      switch (@this.Expression) {
        // Only the first item of FIELD is compared. When the guard fails, the FILTER and CONST
        // patterns below cannot match a FIELD node, so control reaches the default case and
        // returns ValueNone.
        case global::Vallavan.Syntax.ConditionExpression.FIELD f when Is(f.Item1, target):
          return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.NewValueSome(ConditionUsageType.ValueField);
        // Matches when the target names either the data item or its field, and both names go into
        // the result. Example: for data item Cust, field "No." and target "cust", the result is
        // ValueDataItemField(Cust, No.).
        case global::Vallavan.Syntax.ConditionExpression.DataItemField d when Is(d.Item1, target) || Is(d.Item2, target):
          return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.NewValueSome(ConditionUsageType.NewValueDataItemField(d.Item1, d.Item2));
        case global::Vallavan.Syntax.ConditionExpression.FILTER f:
          // FILTER and CONST values both go through TryOf with the condition's Field as the
          // left-hand side. Their results therefore become ValueFilterSingleIdentifier(Field) or
          // ValueFilterScopeDotsExpression, whichever kind of value held the target.
          return ConditionUsageType.TryOf(TryFilterExpressionUsage(f.Item, target), @this.Field);
        case global::Vallavan.Syntax.ConditionExpression.CONST c:
          return ConditionUsageType.TryOf(TryExpressionUsage(c.Item, target), @this.Field);
        // Reached by every other kind of condition expression, and also by FIELD and DataItemField
        // nodes whose guards did not match the target.
        default:
          return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.ValueNone;
      }
    }
    /// <summary>
    /// Walks a filter expression and reports how the target first appears in it. Leaf kinds
    /// delegate to TryExpressionUsage, binary kinds prefer the left operand's result, and
    /// parenthesized nodes are unwrapped in place by the surrounding loop.
    /// </summary>
    public static FSharpValueOption<Typex_AlSyntax.ExpressionUsageType> TryFilterExpressionUsage(global::Vallavan.Syntax.FilterExpression @this, Identifier target) {
      while (true) {
        switch (@this.Tag) {
          case global::Vallavan.Syntax.FilterExpression.Tags.UnaryFilterExpression:
            return TryExpressionUsage(((Vallavan.Syntax.FilterExpression.UnaryFilterExpression)@this).Expression, target);
          case global::Vallavan.Syntax.FilterExpression.Tags.RangeFromFilterExpression:
            return TryExpressionUsage(((Vallavan.Syntax.FilterExpression.RangeFromFilterExpression)@this).Expression, target);
          case global::Vallavan.Syntax.FilterExpression.Tags.AtomicFilterExpression:
            return TryExpressionUsage(((Vallavan.Syntax.FilterExpression.AtomicFilterExpression)@this).Expression, target);
          // Both operands are always evaluated, and a match on the left takes priority. Example:
          // in A|Open with target Open, the left result is None, so the right result
          // SingleIdentifier is returned. In Rec.Open|Open the left match wins, giving
          // ScopeDotsExpression.
          case global::Vallavan.Syntax.FilterExpression.Tags.SimpleBinaryFilterExpression: {
            var simple = (Vallavan.Syntax.FilterExpression.SimpleBinaryFilterExpression)@this;
            var lhs = TryExpressionUsage(simple.Left, target);
            var rhs = TryExpressionUsage(simple.Right, target);
            if (lhs.IsNone) {
              return rhs;
            }
            else {
              return lhs;
            }
          }
          // Joins two whole filter expressions and recurses on each, so the stack grows with the
          // depth of composite nesting, unlike parentheses. As in the simple case, the left result
          // wins whenever it is present.
          case global::Vallavan.Syntax.FilterExpression.Tags.CompositeBinaryFilterExpression: {
            var composite = (Vallavan.Syntax.FilterExpression.CompositeBinaryFilterExpression)@this;
            var lhs = TryFilterExpressionUsage(composite.Left, target);
            var rhs = TryFilterExpressionUsage(composite.Right, target);
            if (lhs.IsNone) {
              return rhs;
            }
            else {
              return lhs;
            }
          }
          case global::Vallavan.Syntax.FilterExpression.Tags.ParenthesizedFilterExpression: {
            var parenthesized = (Vallavan.Syntax.FilterExpression.ParenthesizedFilterExpression)@this;
            // Replacing @this and breaking out of the switch starts the loop again on the inner
            // node. For ((X)) the loop therefore makes two unwrapping passes before X is
            // classified.
            @this = parenthesized.Item;
          }
          break;
          // Every tag not listed above is read as an atomic filter expression, and its single
          // expression is checked.
          default:
            return TryExpressionUsage(((Vallavan.Syntax.FilterExpression.AtomicFilterExpression)@this).Expression, target);
        }
      }
    }
    /// <summary>
    /// Works in two steps. A type definition that yields no object reference returns ValueNone
    /// without consulting the index. Otherwise the integer option comes directly from
    /// symbols.TryObjectSymbol, called with the referrer and the reference value.
    /// </summary>
    public static FSharpValueOption<int> TryReferencedObjectSymbol(global::Vallavan.Syntax.TypeDefinition @this, int referrer, Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols) {
      var reference = global::Vallavan.Syntax.Extensions.TryGetObjectReferenceValue(@this);
      if (reference.IsValueSome) {
        return symbols.TryObjectSymbol(referrer, reference.Item);
      }
      else {
        return FSharpValueOption<int>.ValueNone;
      }
    }
    /// <summary>
    /// A two-case tagged type: tag 0 is SingleIdentifier and tag 1 is ScopeDotsExpression. Both
    /// cases are shared instances, and the constructor is internal. Equality, hashing and ordering
    /// all look only at the tag, so any two values with the same tag compare equal.
    /// </summary>
    [Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), RequireQualifiedAccess, global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ExpressionUsageType : IEquatable<ExpressionUsageType>, global::System.Collections.IStructuralEquatable, IComparable<ExpressionUsageType>, IComparable, global::System.Collections.IStructuralComparable {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly ExpressionUsageType _unique_SingleIdentifier = new ExpressionUsageType(0);
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ExpressionUsageType))]
      internal ExpressionUsageType(int _tag) {
        this._tag = _tag;
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static ExpressionUsageType SingleIdentifier { [CompilationMapping(SourceConstructFlags.UnionCase, 0), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_SingleIdentifier; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsSingleIdentifier { get { return this.Tag == 0; } }
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly ExpressionUsageType _unique_ScopeDotsExpression = new ExpressionUsageType(1);
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static ExpressionUsageType ScopeDotsExpression { [CompilationMapping(SourceConstructFlags.UnionCase, 1), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_ScopeDotsExpression; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsScopeDotsExpression { get { return this.Tag == 1; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int Tag { get { return _tag; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Runtime.CompilerServices.SpecialName]
      internal object __DebugDisplay() {
        // Prints the value with %+0.8A for the debugger display. ToString uses %+A, which prints
        // the case name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.ExpressionUsageType,string>>(new PrintfFormat<FSharpFunc<Typex_AlSyntax.ExpressionUsageType,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        return
          ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.ExpressionUsageType,string>>(
            new PrintfFormat<FSharpFunc<Typex_AlSyntax.ExpressionUsageType,string>,Unit,string,string,ExpressionUsageType>("%+A"))
            .Invoke(this);
      }
      /// <summary>
      /// Orders by tag, so SingleIdentifier sorts before ScopeDotsExpression. Example:
      /// SingleIdentifier.CompareTo(ScopeDotsExpression) compares 0 with 1 and returns -1. A null
      /// argument sorts before any value, so the result is 1.
      /// </summary>
      public int CompareTo(ExpressionUsageType obj) {
        if (this == null) {
          return (obj == null) ? 0 : -1;
        } else {
          if (obj == null) return 1;
          var tag1 = this._tag;
          var tag2 = obj._tag;
          return (tag1 == tag2) ? 0 : ((tag1 < tag2) ? -1 : 1);
        }
      }
      /// <summary>
      /// Casts and then reuses the typed overload. A null argument passes the cast and yields 1,
      /// while an object of another type makes the cast throw InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((ExpressionUsageType)obj);
      }
      /// <summary>
      /// The comparer argument is ignored, and the result is decided by the same tag comparison as
      /// the typed overload.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        var that = (ExpressionUsageType)obj;
        if (this == null) {
          return (obj == null) ? 0 : -1;
        } else {
          if (obj == null) return 1;
          var tag1 = this._tag;
          var tag2 = that._tag;
          return (tag1 == tag2) ? 0 : ((tag1 < tag2) ? -1 : 1);
        }
      }
      /// <summary>
      /// The hash is the tag itself, 0 or 1, and the comparer is ignored. This stays consistent
      /// with Equals, which also compares only tags.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        return this == null ? 0 : this._tag;
      }
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Two values are equal exactly when their tags are equal. A null argument is never equal to
      /// a value, and the comparer argument plays no part.
      /// </summary>
      public bool Equals(ExpressionUsageType obj, global::System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return (obj == null);
        } else {
          if (obj == null) return false;
          return this._tag == obj._tag;
        }
      }
      /// <summary>
      /// A null argument, or an object of another type, returns false instead of throwing. The
      /// object overload of CompareTo throws in that second case.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        var tobj = this;
        var other = obj as ExpressionUsageType;
        if (other != null) {
          return tobj.Equals(other, comp);
        } else {
          return false;
        }
      }
      public bool Equals(ExpressionUsageType obj) {
        if (this == null) {
          return (obj == null);
        } else {
          if (obj == null) return false;
          return this._tag == obj._tag;
        }
      }
      /// <summary>
      /// Uses the same tag-only rule as the typed Equals. A null argument, or one of a different
      /// type, gives false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var other = obj as ExpressionUsageType;
        if (other != null) {
          return Equals(other);
        } else {
          return false;
        }
      }
    }
    /// <summary>
    /// A three-case tagged type whose case is given by subclass rather than by a stored tag.
    /// Condition (0) and Filter (2) each wrap a ConditionUsageType, and RelatedTableField (1) is a
    /// shared instance with no data. The base constructor is internal, so new values come only from
    /// NewCondition, NewFilter and RelatedTableField.
    /// </summary>
    [Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), RequireQualifiedAccess, global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class TableRelationUsageType {
      [Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Diagnostics.DebuggerTypeProxy(typeof(TableRelationUsageType.RelatedTableFieldDebugView)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _RelatedTableField : TableRelationUsageType {
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        internal _RelatedTableField() {
        }
      }
      /// <summary>
      /// The one RelatedTableField instance, returned by the static property. It carries no data,
      /// so every use can share it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly TableRelationUsageType _unique_RelatedTableField = new TableRelationUsageType._RelatedTableField();
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
      internal TableRelationUsageType() {
      }
      [Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Diagnostics.DebuggerTypeProxy(typeof(TableRelationUsageType.ConditionDebugView)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Condition : TableRelationUsageType {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly ConditionUsageType item;
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ConditionUsageType Item { get { return this.item; } }
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        internal Condition(ConditionUsageType item) {
          this.item = item;
        }
      }
      [Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Diagnostics.DebuggerTypeProxy(typeof(TableRelationUsageType.FilterDebugView)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Filter : TableRelationUsageType {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly ConditionUsageType item;
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ConditionUsageType Item { get { return this.item; } }
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        internal Filter(ConditionUsageType item) {
          this.item = item;
        }
      }
      /// <summary>
      /// The debugger shows this proxy in place of a Condition value and exposes only its wrapped
      /// Item. FilterDebugView works the same way for the Filter case.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class ConditionDebugView {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TableRelationUsageType.Condition _obj;
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        public ConditionDebugView(TableRelationUsageType.Condition obj) {
          _obj = obj;
        }
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ConditionUsageType Item { get { return this._obj.item; } }
      }
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class RelatedTableFieldDebugView {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TableRelationUsageType._RelatedTableField _obj;
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        public RelatedTableFieldDebugView(TableRelationUsageType._RelatedTableField obj) {
          _obj = obj;
        }
      }
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class FilterDebugView {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal TableRelationUsageType.Filter _obj;
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.TableRelationUsageType))]
        public FilterDebugView(TableRelationUsageType.Filter obj) {
          _obj = obj;
        }
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ConditionUsageType Item { get { return this._obj.item; } }
      }
      [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static TableRelationUsageType NewCondition(ConditionUsageType item) {
        return new TableRelationUsageType.Condition(item);
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsCondition { get { return this is TableRelationUsageType.Condition; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static TableRelationUsageType RelatedTableField { [CompilationMapping(SourceConstructFlags.UnionCase, 1), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_RelatedTableField; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsRelatedTableField { get { return this is TableRelationUsageType._RelatedTableField; } }
      [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static TableRelationUsageType NewFilter(ConditionUsageType item) {
        return new TableRelationUsageType.Filter(item);
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsFilter { get { return this is TableRelationUsageType.Filter; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int Tag { get {
        if (this is TableRelationUsageType.Filter) {
          return 2;
        } else {
          if (this is TableRelationUsageType._RelatedTableField) {
            return 1;
          } else {
            return 0;
          }
        }
      } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Runtime.CompilerServices.SpecialName]
      internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.TableRelationUsageType,string>>(new PrintfFormat<FSharpFunc<Typex_AlSyntax.TableRelationUsageType,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        return
          ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.TableRelationUsageType,string>>(
            new PrintfFormat<FSharpFunc<Typex_AlSyntax.TableRelationUsageType,string>,Unit,string,string,TableRelationUsageType>("%+A"))
            .Invoke(this);
      }
    }
    [global::System.Serializable]
    internal sealed partial class MatchesUsage : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Identifier, bool> {
      /// <summary>
      /// The identifier that Invoke compares each argument with. The field is public and writable,
      /// so assigning to it after construction changes every later result of Invoke.
      /// </summary>
      public global::Vallavan.Syntax.Identifier usage;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MatchesUsage(global::Vallavan.Syntax.Identifier usage) {
        this.usage = usage;
      }
      // AL names compare without regard to case.
      public override bool Invoke(global::Vallavan.Syntax.Identifier id) =>
        string.Equals(id.Name, usage.Name, global::System.StringComparison.OrdinalIgnoreCase);
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName, CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ConditionUsages : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> {
      /// <summary>
      /// A lazy sequence over items. It runs TryConditionUsage with usage on each condition and
      /// yields the result for every condition where the target appears, silently skipping the
      /// rest. No condition is read until enumeration begins.
      /// </summary>
      public global::Vallavan.Syntax.Identifier usage;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<Vallavan.Syntax.Condition> items;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Condition> @enum;
      /// <summary>
      /// Progress marker: 0 means not started, 1 means the enumerator has just been taken and
      /// scanning is under way, 2 means suspended after yielding a value, and 3 means finished with
      /// the enumerator released.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType current;
      public ConditionUsages(global::Vallavan.Syntax.Identifier usage, global::System.Collections.Generic.IEnumerable<Vallavan.Syntax.Condition> items, global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Condition> @enum, int pc, global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType current) {
        this.usage = usage;
        this.items = items;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }
      /// <summary>
      /// Returns 1 when current holds a new element and 0 at the end. Trace with items [c1 without
      /// the target, c2 = target as field]: the first call takes the enumerator, skips c1, yields
      /// FieldIdentifier and sets pc to 2. The second call resumes, finds MoveNext false, disposes
      /// and returns 0. Later calls return 0 at once.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> next) {
        if (pc != 1 && pc != 3) {
          if (pc != 2) {
            // The enumerator is taken only on the first call. With pc 2 the existing enumerator is
            // reused, so scanning resumes just after the last yielded condition instead of
            // starting again.
            @enum = items.GetEnumerator();
            pc = 1;
          }
          while (@enum.MoveNext()) {
            var condition = @enum.Current;
            var usageType = TryConditionUsage(condition, usage);
            if (usageType.IsSome) {
              pc = 2;
              current = usageType.Value;
              return 1;
            }
          }
        }
        // The guard ensures the enumerator is disposed only once. Without it, calling again after
        // the end would dispose a null enumerator.
        if (pc != 3) {
          pc = 3;
          @enum.Dispose();
          @enum = null;
        }
        current = null;
        return 0;
      }
      /// <summary>
      /// Releases the enumerator when iteration stopped before the end. pc becomes 3 before Dispose
      /// is called, so even if Dispose throws, the loop runs once. The exception is kept, with a
      /// RuntimeWrappedException replaced by its inner exception when that is an Exception, and is
      /// rethrown after the loop.
      /// </summary>
      public override void Close() {
        global::System.Exception error = null;
        while (pc != 3) {
          try {
            // pc 0 means no enumerator was ever taken, so there is nothing to dispose and only the
            // state is reset.
            if (pc != 0) {
              pc = 3;
              @enum.Dispose();
            }
            pc = 3;
            current = null;
          }
          catch (global::System.Exception fixedException) {
            error = fixedException is global::System.Runtime.CompilerServices.RuntimeWrappedException ? (((global::System.Runtime.CompilerServices.RuntimeWrappedException)fixedException).WrappedException as global::System.Exception ?? fixedException) : fixedException;
          }
        }
        if (error != null) {
          throw error;
        }
      }
      /// <summary>
      /// True only while iteration is under way (pc 1 or 2). Those are the only states in which
      /// Close has an enumerator to release.
      /// </summary>
      public override bool CheckClose {
        get {
          return pc != 0 && pc != 3;
        }
      }
      public override global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType LastGenerated {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return current;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> GetFreshEnumerator() {
        return new Typex_AlSyntax.ConditionUsages(usage, items, null, 0, null);
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName, CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MatchingConditionUsages : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> {
      /// <summary>
      /// Target identifier compared against each condition. It pairs with items and is copied
      /// unchanged into each fresh enumerator.
      /// </summary>
      public global::Vallavan.Syntax.Identifier usage;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<Vallavan.Syntax.Condition> items;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Condition> @enum;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType current;
      public MatchingConditionUsages(global::Vallavan.Syntax.Identifier usage, global::System.Collections.Generic.IEnumerable<Vallavan.Syntax.Condition> items, global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Condition> @enum, int pc, global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType current) {
        this.usage = usage;
        this.items = items;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }
      /// <summary>
      /// Follows the same state machine as ConditionUsages.GenerateNext and makes the same
      /// TryConditionUsage test on each condition, so for the same usage and items both classes
      /// yield the same values in the same order.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> next) {
        if (pc != 1 && pc != 3) {
          if (pc != 2) {
            @enum = items.GetEnumerator();
            pc = 1;
          }
          while (@enum.MoveNext()) {
            var condition = @enum.Current;
            var usageType = TryConditionUsage(condition, usage);
            if (usageType.IsSome) {
              pc = 2;
              current = usageType.Value;
              return 1;
            }
          }
        }
        // Releases the enumerator once when the items are used up. A later call finds pc 3, skips
        // this block and returns 0.
        if (pc != 3) {
          pc = 3;
          @enum.Dispose();
          @enum = null;
        }
        current = null;
        return 0;
      }
      /// <summary>
      /// pc is set to 3 before Dispose, so a throwing Dispose ends the loop after one attempt. The
      /// captured exception, with any RuntimeWrappedException replaced by its inner exception, is
      /// rethrown once the state is final.
      /// </summary>
      public override void Close() {
        global::System.Exception error = null;
        while (pc != 3) {
          try {
            if (pc != 0) {
              pc = 3;
              @enum.Dispose();
            }
            pc = 3;
            current = null;
          }
          catch (global::System.Exception fixedException) {
            error = fixedException is global::System.Runtime.CompilerServices.RuntimeWrappedException ? (((global::System.Runtime.CompilerServices.RuntimeWrappedException)fixedException).WrappedException as global::System.Exception ?? fixedException) : fixedException;
          }
        }
        if (error != null) {
          throw error;
        }
      }
      public override bool CheckClose {
        get {
          // True only while iteration is under way (pc 1 or 2). Those are the only states in which
          // Close has an enumerator to release.
          return pc != 0 && pc != 3;
        }
      }
      public override global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType LastGenerated {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return current;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType> GetFreshEnumerator() {
        return new Typex_AlSyntax.MatchingConditionUsages(usage, items, null, 0, null);
      }
    }
    /// <summary>
    /// A five-case tagged type. FieldIdentifier (0), ValueField (1) and
    /// ValueFilterScopeDotsExpression (3) are shared instances. ValueDataItemField (2) and
    /// ValueFilterSingleIdentifier (4) are subclasses that carry identifiers and pass their number
    /// to the base constructor. The Is properties test the stored tag, so that number must match
    /// the case.
    /// </summary>
    [Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), RequireQualifiedAccess, global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
    public class ConditionUsageType {
      [Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Diagnostics.DebuggerTypeProxy(typeof(ConditionUsageType.ValueDataItemFieldDebugView)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class ValueDataItemField : ConditionUsageType {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.Identifier _dataItem;
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier dataItem { get { return this._dataItem; } }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.Identifier _field;
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Identifier @field { get { return this._field; } }
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType))]
        internal ValueDataItemField(Identifier _dataItem, Identifier _field)
          : base(2) {
          this._dataItem = _dataItem;
          this._field = _field;
        }
      }
      [Serializable, global::System.Runtime.CompilerServices.SpecialName, global::System.Diagnostics.DebuggerTypeProxy(typeof(ConditionUsageType.ValueFilterSingleIdentifierDebugView)), global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class ValueFilterSingleIdentifier : ConditionUsageType {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.Identifier _lhsField;
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Identifier lhsField { get { return this._lhsField; } }
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType))]
        internal ValueFilterSingleIdentifier(Identifier _lhsField)
          : base(4) {
          this._lhsField = _lhsField;
        }
      }
      /// <summary>
      /// Debugger proxy that shows the two identifiers of a ValueDataItemField.
      /// ValueFilterSingleIdentifierDebugView below shows lhsField in the same way.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class ValueDataItemFieldDebugView {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Typex_AlSyntax.ConditionUsageType.ValueDataItemField _obj;
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType))]
        public ValueDataItemFieldDebugView(Typex_AlSyntax.ConditionUsageType.ValueDataItemField obj) {
          _obj = obj;
        }
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Vallavan.Syntax.Identifier dataItem { get { return this._obj._dataItem; } }
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Vallavan.Syntax.Identifier @field { get { return this._obj._field; } }
      }
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class ValueFilterSingleIdentifierDebugView {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Typex_AlSyntax.ConditionUsageType.ValueFilterSingleIdentifier _obj;
        [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType))]
        public ValueFilterSingleIdentifierDebugView(Typex_AlSyntax.ConditionUsageType.ValueFilterSingleIdentifier obj) {
          _obj = obj;
        }
        [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Vallavan.Syntax.Identifier lhsField { get { return this._obj._lhsField; } }
      }
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly ConditionUsageType _unique_FieldIdentifier = new ConditionUsageType(0);
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static ConditionUsageType FieldIdentifier { [CompilationMapping(SourceConstructFlags.UnionCase, 0), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_FieldIdentifier; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsFieldIdentifier { get { return this.Tag == 0; } }
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly ConditionUsageType _unique_ValueField = new ConditionUsageType(1);
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Semantics.Typex_AlSyntax.ConditionUsageType))]
      internal ConditionUsageType(int _tag) {
        this._tag = _tag;
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static ConditionUsageType ValueField { [CompilationMapping(SourceConstructFlags.UnionCase, 1), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_ValueField; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsValueField { get { return this.Tag == 1; } }
      [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static ConditionUsageType NewValueDataItemField(Identifier _dataItem, Identifier _field) {
        return new ConditionUsageType.ValueDataItemField(_dataItem, _field);
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsValueDataItemField { get { return this.Tag == 2; } }
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly ConditionUsageType _unique_ValueFilterScopeDotsExpression = new ConditionUsageType(3);
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static ConditionUsageType ValueFilterScopeDotsExpression { [CompilationMapping(SourceConstructFlags.UnionCase, 3), global::System.Diagnostics.DebuggerNonUserCode] get { return _unique_ValueFilterScopeDotsExpression; }}
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsValueFilterScopeDotsExpression { get { return this.Tag == 3; } }
      [global::System.Diagnostics.DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static ConditionUsageType NewValueFilterSingleIdentifier(Identifier _lhsField) {
        return new ConditionUsageType.ValueFilterSingleIdentifier(_lhsField);
      }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsValueFilterSingleIdentifier { get { return this.Tag == 4; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int Tag { get { return _tag; } }
      [global::System.Diagnostics.DebuggerNonUserCode, global::System.Runtime.CompilerServices.SpecialName]
      internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.ConditionUsageType,string>>(new PrintfFormat<FSharpFunc<Typex_AlSyntax.ConditionUsageType,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        return
          ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Typex_AlSyntax.ConditionUsageType,string>>(
            new PrintfFormat<FSharpFunc<Typex_AlSyntax.ConditionUsageType,string>,Unit,string,string,ConditionUsageType>("%+A"))
            .Invoke(this);
      }
      /// <summary>
      /// Turns an expression usage into the matching condition case. ScopeDotsExpression becomes
      /// ValueFilterScopeDotsExpression, and lhs is dropped. Every other usage becomes
      /// ValueFilterSingleIdentifier(lhs). Example: the value Open with condition field Status
      /// gives ValueFilterSingleIdentifier(Status).
      /// </summary>
      public static ConditionUsageType Of(ExpressionUsageType expressionUsageType, Identifier lhs) {
        if (expressionUsageType.IsScopeDotsExpression) {
          return ConditionUsageType.ValueFilterScopeDotsExpression;
        } else {
          return ConditionUsageType.NewValueFilterSingleIdentifier(lhs);
        }
      }
      /// <summary>
      /// Maps a present usage through Of and keeps ValueNone as ValueNone, so TryConditionUsage can
      /// pass its sub-results straight through.
      /// </summary>
      public static FSharpValueOption<Typex_AlSyntax.ConditionUsageType> TryOf(FSharpValueOption<Typex_AlSyntax.ExpressionUsageType> expressionUsageType, Identifier lhs) {
        if (expressionUsageType.IsValueSome) {
          return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.NewValueSome(Of(expressionUsageType.Value, lhs));
        } else {
          return FSharpValueOption<Typex_AlSyntax.ConditionUsageType>.ValueNone;
        }
      }
    }
  }
}
