/*
 * Maps a semantic declaration reference to a CodeKind used to color identifiers, and slices raw
 * source text for a token position. classify first normalizes the reference with Localize and then
 * branches on its union tag. For a few tags it also inspects the payload: local versus global
 * variables, the scope of a built-in function and its table record operation, and the namespace of
 * a data type. The span helper cuts the source string by a Position's start and stop indexes, and
 * containsTab uses it to test whether a token's text holds a tab character.
 */
namespace Vallavan.Services.WorkspaceQuery {
  using Vallavan;
  using System;

  /// <summary>
  /// Models a few structural and lexical elements derived from a semantically valid file.
  /// Suitable for driving code colorization and similar presentation concerns.
  /// </summary>
  [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute()]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class CodeColoring {

    /// <summary>
    /// Because this is a literal constant, callers have the value 4 copied in at compile time, so
    /// changing it means rebuilding those callers.
    /// </summary>
    [global::Microsoft.FSharp.Core.LiteralAttribute()]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const int INDENTATION_SPACES = 4;

    /// <summary>
    /// The kind is chosen from the localized reference's tag, but the temporary-record flag is read
    /// from the reference as passed, not from the localized one. Tags that need no payload check
    /// map straight to one kind, and several tags share Member, EnumLiteral or Default.
    /// </summary>
    public static global::Vallavan.Services.WorkspaceQuery.CodeKind classify(global::Vallavan.Semantics.DeclarationReference declRef) {
      Vallavan.Semantics.DeclarationReference localized = declRef.Localize;
      switch (localized.Tag) {
        case 0: {
            Vallavan.Semantics.DeclarationReference.VariableDeclarationReference variable = (Vallavan.Semantics.DeclarationReference.VariableDeclarationReference)localized;
            // Variables split on the IsLocal flag of the second payload item, then each side
            // splits again on the temporary-record flag, giving four possible kinds.
            if (variable.Item2.IsLocal) {
              switch (declRef.IsTemporaryRecordType) {
                case true:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.LocalVariableTemporary;
                default:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.LocalVariable;
              }
            } else {
              switch (declRef.IsTemporaryRecordType) {
                case true:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.GlobalVariableTemporary;
                default:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.GlobalVariable;
              }
            }
          }
        case 1:
          switch (declRef.IsTemporaryRecordType) {
            case true:
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.ParameterTemporary;
            default:
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.Parameter;
          }
        case 2:
          switch (declRef.IsTemporaryRecordType) {
            case true:
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.ReturnVariableTemporary;
            default:
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.ReturnVariable;
          }
        case 3:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.This;
        case 4:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.SystemDefinedVariable;
        case 5:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Procedure;
        case 7:
        case 8:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Field;
        case 11:
        case 21:
        case 22:
        case 24:
        case 25:
        case 27:
        case 29:
        case 31:
        case 33:
        case 34:
        case 40:
        case 41:
        case 43:
        case 44:
        case 45:
        case 46:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Member;
        case 15: {
            Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference builtIn = (Vallavan.Semantics.DeclarationReference.BuiltInFunctionDeclarationReference)localized;
            Vallavan.Syntax.BuiltInFunctionDefinition definition = builtIn.Item1;
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Semantics.ScopeModule.Scope> scope = builtIn.Item2;
            // A None scope is represented as null in F#, so this branch handles a built-in called
            // without a receiving scope. The name match ignores case, so "COMMIT" or "commit" both
            // yield Commit, and any other name yields BuiltInStaticMethod.
            if (scope == null) {
              switch (string.Equals(definition.Name, "Commit", StringComparison.OrdinalIgnoreCase)) {
                case true:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.Commit;
                default:
                  return global::Vallavan.Services.WorkspaceQuery.CodeKind.BuiltInStaticMethod;
              }
            } else {
              // A scope that has no type definition still counts as an instance method call.
              Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.TypeDefinition> typeDefinition = scope.Value.TryGetTypeDefinition;
              if (typeDefinition == null) {
                return global::Vallavan.Services.WorkspaceQuery.CodeKind.BuiltInInstanceMethod;
              }
              Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> objectReference = global::Vallavan.Syntax.Extensions.ObjectReference(typeDefinition.Value);
              // Tag 1 of a value option is ValueSome, and only table object references go on to
              // the record-operation check.
              if (objectReference.Tag == 1) {
                Vallavan.Syntax.ObjectReference objRef = objectReference.Item;
                if (objRef.Type == global::Vallavan.Syntax.ObjectType.Table) {
                  Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Rimd> rimd = definition.Rimd;
                  if (rimd != null) {
                    // Tags 0, 2 and 3 of the definition's Rimd select insert, modify and delete.
                    // Every other tag, including 1, is treated as a read.
                    switch (rimd.Value.Tag) {
                      case 0:
                        return global::Vallavan.Services.WorkspaceQuery.CodeKind.RecordInsert;
                      case 2:
                        return global::Vallavan.Services.WorkspaceQuery.CodeKind.RecordModify;
                      case 3:
                        return global::Vallavan.Services.WorkspaceQuery.CodeKind.RecordDelete;
                      default:
                        return global::Vallavan.Services.WorkspaceQuery.CodeKind.RecordRead;
                    }
                  } else {
                    return global::Vallavan.Services.WorkspaceQuery.CodeKind.BuiltInInstanceMethod;
                  }
                }
              }
              // Reached when the type definition has no object reference, or when it refers to an
              // object that is not a table.
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.BuiltInInstanceMethod;
            }
          }
        case 17:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.EnumLiteral;
        case 47:
        case 48:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.EnumLiteral;
        case 6:
        case 9:
        case 10:
        case 12:
        case 13:
        case 14:
        case 18:
        case 19:
        case 20:
        case 23:
        case 26:
        case 28:
        case 30:
        case 32:
        case 35:
        case 36:
        case 37:
        case 38:
        case 39:
        case 42:
        case 49:
        case 50:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Default;
        case 51:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Default;
        case 52:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.ObjectReference;
        case 53:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.NamespaceName;
        case 54:
          return global::Vallavan.Services.WorkspaceQuery.CodeKind.Unresolved;
        // Tag 16, and any tag not listed above, is cast to a data-type reference. If its second
        // item holds a namespace, the identifier is colored as a namespace name rather than a data
        // type.
        case 16:
        default: {
            Vallavan.Semantics.DeclarationReference.DataTypeDeclarationReference dataTypeRef = (Vallavan.Semantics.DeclarationReference.DataTypeDeclarationReference)localized;
            Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.QualifiedName> namespaceName = dataTypeRef.Item2;
            if (namespaceName.Tag == 1) {
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.NamespaceName;
            } else {
              return global::Vallavan.Services.WorkspaceQuery.CodeKind.DataType;
            }
          }
      }
    }

    /// <summary>
    /// Returns the characters from StartIndex up to, but not including, StopIndex without copying
    /// them. For example, start 3 and stop 7 give the four characters at indexes 3 to 6. AsSpan
    /// throws ArgumentOutOfRangeException when the range falls outside source or stop is before
    /// start, and equal indexes give an empty span.
    /// </summary>
    internal static global::System.ReadOnlySpan<char> span(string source, global::Vallavan.Syntax.Position p) {
      int stop = p.StopIndex;
      int start = p.StartIndex;
      return global::System.MemoryExtensions.AsSpan(source, start, (stop - start));
    }

    /// <summary>
    /// Searches only the token's own slice of the source, so tabs elsewhere on the line do not
    /// count, and a zero-length token yields false.
    /// </summary>
    internal static bool containsTab(string source, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token) {
      return global::System.MemoryExtensions.Contains<char>(span(source, token.Position), '\t');
    }
  }
}
