/*
 * Defines how any CodeToken is moved to a new source position, together with the case classes that
 * hold each token's data. WithPosition reads the Tag that every case constructor passes to the
 * base class and casts to the matching case class. It then builds a fresh token through the
 * matching New* factory, with the same payload but the given position. Each case class keeps its
 * position first and its other data in readonly fields exposed through Item properties, so a token
 * is never changed in place. The Tag numbers in the constructors and in the switch must agree, or
 * the casts fail.
 */
namespace Vallavan.Services.WorkspaceQuery;

using System;
using Microsoft.FSharp.Core;

public static partial class CodeColoring {
public abstract partial class CodeToken {
  /// <summary>
  /// Returns a new token of the same kind at the given position; the receiver keeps its old
  /// position because all its fields are readonly. For example, an Identifier at position p with
  /// name n and reference r becomes NewIdentifier(position, n, r), and p is dropped.
  /// </summary>
  public CodeColoring.CodeToken WithPosition(Vallavan.Syntax.Position position) {
    // The switch depends on the Tag each constructor passes to base(...). Identifier passes 1,
    // SetCurrentKey 2, TransferFields 3, ClearRecord 4, TableTrigger 5, ObjectReference 6 and
    // AssignOperator 7. Keyword passes 0, which has no case of its own and lands in the default
    // branch.
    switch (this.Tag) {
      case 1: {
        // The cast succeeds only because the Identifier constructor is the one shown that passes
        // tag 1. Every field except item1, the old position, is carried over.
        var identifier = (CodeColoring.CodeToken.Identifier)this;
        return NewIdentifier(position, identifier.item2, identifier.item3);
      }
      case 2: {
        var setCurrentKey = (CodeColoring.CodeToken.SetCurrentKey)this;
        // Both declaration references keep their order, item3 then item4. Swapping them would
        // still build a valid token, but one whose references sit in each other's place.
        return NewSetCurrentKey(position, setCurrentKey.item2, setCurrentKey.item3, setCurrentKey.item4);
      }
      case 3: {
        var transferFields = (CodeColoring.CodeToken.TransferFields)this;
        // The optional qualified reference in item4 is passed through as it is, so a token without
        // one stays without one.
        return NewTransferFields(position, transferFields.item2, transferFields.item3, transferFields.item4);
      }
      case 4: {
        var clearRecord = (CodeColoring.CodeToken.ClearRecord)this;
        // Same shape as the Identifier case: identifier and declaration reference are kept, and
        // the kind stays ClearRecord because the tag chose this factory.
        return NewClearRecord(position, clearRecord.item2, clearRecord.item3);
      }
      case 5: {
        var tableTrigger = (CodeColoring.CodeToken.TableTrigger)this;
        // Mirrors the SetCurrentKey case: two declaration references, copied in the same order.
        return NewTableTrigger(position, tableTrigger.item2, tableTrigger.item3, tableTrigger.item4);
      }
      case 6: {
        var objectReference = (CodeColoring.CodeToken.ObjectReference)this;
        // The syntax object reference and both value options are copied unchanged, whether the
        // options hold a value or not.
        return NewObjectReference(position, objectReference.item2, objectReference.item3, objectReference.item4);
      }
      // Tags 7 through 18, and 21 below, carry nothing but a position, so each is rebuilt from the
      // new position alone.
      case 7:
        return NewAssignOperator(position);
      case 8:
        return NewDotOperator(position);
      case 9:
        return NewSymbolOperator(position);
      case 10:
        return NewTextOperator(position);
      case 11:
        return NewSemicolon(position);
      case 12:
        return NewColon(position);
      case 13:
        return NewComma(position);
      case 14:
        return NewBracket(position);
      case 15:
        return NewNumericLiteral(position);
      case 16:
        return NewDateTimeLiteral(position);
      case 17:
        return NewBooleanLiteral(position);
      case 18:
        return NewTextLiteral(position);
      // This case carries an indent besides its position.
      case 19: {
        var subsequentLine = (CodeColoring.CodeToken.TextLiteralSubsequentLine)this;
        // This factory takes the indent first and the position second, the reverse of the Blanks
        // call below. Mixing up the order would fail to compile only if the two parameter types
        // differ.
        return NewTextLiteralSubsequentLine(subsequentLine._indent, position);
      }
      case 20: {
        var blanks = (CodeColoring.CodeToken.Blanks)this;
        // Blanks keeps its indent and takes the new position as its first argument.
        return NewBlanks(position, blanks._indent);
      }
      case 21:
        return NewComment(position);
      // Tag 22 is the one case that refuses a new position. Callers have to leave such tokens out
      // before they call WithPosition.
      case 22:
        // The message appends the token formatted with the F# %A printer, so the whole token value
        // shows up in the error text.
        throw new InvalidOperationException(
          "A newline token cannot take a new position: " +
          PrintfModule.PrintFormatToStringThen<FSharpFunc<CodeColoring.CodeToken, string>>(
            new PrintfFormat<FSharpFunc<CodeColoring.CodeToken, string>, Unit, string, string, CodeColoring.CodeToken>("%A")).Invoke(this));
      // Any tag not handled above, including 0 from Keyword, ends here and yields a Keyword at the
      // new position. A tag added later without its own case would therefore come back as a
      // Keyword rather than fail.
      default:
        return NewKeyword(position);
    }
  }

  /// <summary>
  /// Keyword is the tag-0 case and carries only a position. The debugger attributes send its
  /// display through a proxy view and through __DebugDisplay, and the hidden field below is reached
  /// only through Item.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.KeywordDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class Keyword : CodeToken {
    /// <summary>
    /// Hidden from the debugger so that only the Item property shows up in the debugger view.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item;
    /// <summary>
    /// DynamicDependency keeps the public and non-public fields and properties of CodeToken when
    /// the assembly is trimmed. Code that reads them through reflection, such as %A printing, then
    /// still finds them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal Keyword(Vallavan.Syntax.Position item) : base(0) {
      // The constructor is internal, so cases are made through the New* factories; this keeps the
      // Tag in step with the class.
      this.item = item;
    }

    /// <summary>
    /// CompilationMapping marks Item as field 0 of case 0, the index by which F# reflection and
    /// printing find the case's fields.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item { get => this.item; }
  }
  /// <summary>
  /// Identifier, tag 1, carries a position, a syntax identifier and the declaration reference it
  /// resolves to.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.IdentifierDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class Identifier : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Identifier item2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item3;
    /// <summary>
    /// Parameter order is position, identifier, reference; WithPosition replaces only the first.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal Identifier(Vallavan.Syntax.Position item1, Vallavan.Syntax.Identifier item2, Vallavan.Semantics.DeclarationReference item3) : base(1) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
    }

    /// <summary>
    /// Field indices 0, 1 and 2 under case 1 follow the constructor's parameter order. F#
    /// reflection reads the fields by these indices, so they must change together with the
    /// constructor.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Identifier Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item3 { get => this.item3; }
  }
  /// <summary>
  /// SetCurrentKey, tag 2, holds a position, an identifier and two declaration references, kept in
  /// item3 and item4.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.SetCurrentKeyDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class SetCurrentKey : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Identifier item2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item3;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item4;
    /// <summary>
    /// base(2) has to match case 2 in WithPosition, which casts to this class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal SetCurrentKey(Vallavan.Syntax.Position item1, Vallavan.Syntax.Identifier item2, Vallavan.Semantics.DeclarationReference item3, Vallavan.Semantics.DeclarationReference item4) : base(2) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
      this.item4 = item4;
    }

    /// <summary>
    /// Indices 0 to 3 under case 2 follow the order of the four constructor parameters.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Identifier Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item3 { get => this.item3; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 3)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item4 { get => this.item4; }
  }
  /// <summary>
  /// TransferFields, tag 3, has the Identifier layout plus an optional qualified object reference
  /// as its fourth field.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.TransferFieldsDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class TransferFields : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Identifier item2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item3;
    /// <summary>
    /// FSharpOption is a reference type, and its None value is null, so item4 may be null and has
    /// to be read through the option API rather than dereferenced directly.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Vallavan.Workspace.QualifiedObjectReference> item4;
    /// <summary>
    /// base(3) matches case 3 in WithPosition, which copies item4 without looking inside it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal TransferFields(Vallavan.Syntax.Position item1, Vallavan.Syntax.Identifier item2, Vallavan.Semantics.DeclarationReference item3, FSharpOption<Vallavan.Workspace.QualifiedObjectReference> item4) : base(3) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
      this.item4 = item4;
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Identifier Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item3 { get => this.item3; }
    /// <summary>
    /// Exposes the option as stored, including the null that stands for None.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 3)]
    [System.Diagnostics.DebuggerNonUserCode]
    public FSharpOption<Vallavan.Workspace.QualifiedObjectReference> Item4 { get => this.item4; }
  }
  /// <summary>
  /// ClearRecord, tag 4, has the same three fields as Identifier. The distinct tag is what makes
  /// WithPosition rebuild it as a ClearRecord and not as an Identifier.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.ClearRecordDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class ClearRecord : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Identifier item2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item3;
    /// <summary>
    /// base(4) matches case 4 in WithPosition.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal ClearRecord(Vallavan.Syntax.Position item1, Vallavan.Syntax.Identifier item2, Vallavan.Semantics.DeclarationReference item3) : base(4) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Identifier Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item3 { get => this.item3; }
  }
  /// <summary>
  /// TableTrigger, tag 5, has the same four-field layout as SetCurrentKey, with two declaration
  /// references after the identifier.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.TableTriggerDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class TableTrigger : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Identifier item2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item3;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Semantics.DeclarationReference item4;
    /// <summary>
    /// base(5) matches case 5 in WithPosition, which copies both references in order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal TableTrigger(Vallavan.Syntax.Position item1, Vallavan.Syntax.Identifier item2, Vallavan.Semantics.DeclarationReference item3, Vallavan.Semantics.DeclarationReference item4) : base(5) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
      this.item4 = item4;
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Identifier Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item3 { get => this.item3; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 3)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Semantics.DeclarationReference Item4 { get => this.item4; }
  }
  /// <summary>
  /// ObjectReference, tag 6, holds a syntax object reference where the other cases hold an
  /// identifier. Both of its optional fields are value options.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.ObjectReferenceDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public class ObjectReference : CodeToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.ObjectReference item2;
    /// <summary>
    /// FSharpValueOption is a struct, so this field is never null; its default value is ValueNone.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<int> item3;
    /// <summary>
    /// Also a struct option. When no declaration reference is present it holds ValueNone instead of
    /// null.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<Vallavan.Semantics.DeclarationReference> item4;
    /// <summary>
    /// base(6) matches case 6 in WithPosition.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal ObjectReference(Vallavan.Syntax.Position item1, Vallavan.Syntax.ObjectReference item2, FSharpValueOption<int> item3, FSharpValueOption<Vallavan.Semantics.DeclarationReference> item4) : base(6) {
      this.item1 = item1;
      this.item2 = item2;
      this.item3 = item3;
      this.item4 = item4;
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.Position Item1 { get => this.item1; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 1)]
    [System.Diagnostics.DebuggerNonUserCode]
    public Vallavan.Syntax.ObjectReference Item2 { get => this.item2; }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 2)]
    [System.Diagnostics.DebuggerNonUserCode]
    public FSharpValueOption<int> Item3 { get => this.item3; }
    /// <summary>
    /// Field 3 of case 6, returned as a copy of the struct option.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 3)]
    [System.Diagnostics.DebuggerNonUserCode]
    public FSharpValueOption<Vallavan.Semantics.DeclarationReference> Item4 { get => this.item4; }
  }
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Diagnostics.DebuggerTypeProxy(typeof(CodeColoring.CodeToken.AssignOperatorDebugView))]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  public partial class AssignOperator : CodeToken {
    /// <summary>
    /// AssignOperator, tag 7, carries only its position, which is why WithPosition rebuilds it from
    /// the position alone.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.Position item;
    /// <summary>
    /// base(7) below matches case 7 in WithPosition; like the other cases, the constructor is
    /// internal and reached through NewAssignOperator.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeColoring.CodeToken))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal AssignOperator(Vallavan.Syntax.Position item) : base(7) {
      // The only state of this case, replaced whenever WithPosition builds a new token.
      this.item = item;
    }
  }
}
}
