/*
 * Maps keyword token kinds to F# function values. Each nested class is a stateless
 * FSharpFunc<string, Parser.token> whose Invoke wraps the string it receives, unchanged, in one
 * Parser.token case, from T_DOTNET through T_PERMISSIONSET. Each class exposes one shared
 * Instance, built once when the class initializes, so callers pass that object wherever an F#
 * function from string to token is expected instead of allocating a new one. No class keeps
 * fields, so one Instance can serve any number of calls in any order. Changing which NewT_ factory
 * a class calls changes the token kind produced for that keyword, with no compile error to flag
 * it.
 */
using System;
using System.Diagnostics;

using Microsoft.FSharp.Core;

using Vallavan.Syntax;

public static partial class LexerHelper {

  /// <summary>
  /// Deriving from FSharpFunc&lt;string, Parser.token&gt; and overriding Invoke lets F# code apply
  /// this object like a value of type string -&gt; Parser.token. The class adds no fields, so the
  /// string argument is the only input, and the result depends on nothing else.
  /// </summary>
  [Serializable]
  internal sealed class DotnetTokenMaker : FSharpFunc<string, Parser.token> {
    /// <summary>
    /// DebuggerNonUserCode marks this empty constructor as non-user code, so a debugger with Just
    /// My Code enabled steps over it. Only the base FSharpFunc constructor runs here.
    /// </summary>
    [DebuggerNonUserCode]
    internal DotnetTokenMaker() {
    }
    /// <summary>
    /// Example: Invoke("dotnet") returns the T_DOTNET case holding "dotnet". The string goes
    /// straight to the union factory with no trimming, case folding or validation, so "DotNet"
    /// stays "DotNet" in the token's payload.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_DOTNET(Item);
    /// <summary>
    /// Created once, when the class is initialized. Because the object holds no state, sharing it
    /// behaves exactly like creating a fresh maker per call, only without the extra allocation.
    /// </summary>
    internal static readonly DotnetTokenMaker Instance = new DotnetTokenMaker();
  }

  [Serializable]
  internal sealed class DowntoTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal DowntoTokenMaker() {
    }
    /// <summary>
    /// Example: Invoke("downto") yields T_DOWNTO carrying "downto". As with every maker here, the
    /// token keeps the exact text passed in rather than a fixed spelling.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_DOWNTO(Item);
    internal static readonly DowntoTokenMaker Instance = new DowntoTokenMaker();
  }

  [Serializable]
  internal sealed class ElementsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ElementsTokenMaker() {
    }
    /// <summary>
    /// Builds T_ELEMENTS, a case distinct from any element-related field case such as
    /// T_FIELDELEMENT further down. Keep each maker paired with its own factory, or the wrong token
    /// kind is produced with no error.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ELEMENTS(Item);
    internal static readonly ElementsTokenMaker Instance = new ElementsTokenMaker();
  }

  [Serializable]
  internal sealed class ElseTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ElseTokenMaker() {
    }
    /// <summary>
    /// Builds T_ELSE. Whether an else binds to a given if is not decided here; this maker only
    /// wraps the text in the token case.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ELSE(Item);
    internal static readonly ElseTokenMaker Instance = new ElseTokenMaker();
  }

  [Serializable]
  internal sealed class EndTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal EndTokenMaker() {
    }
    /// <summary>
    /// Builds T_END. Like the other makers, it produces exactly one token per call and does not
    /// track nesting or pairing with any opening keyword.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_END(Item);
    internal static readonly EndTokenMaker Instance = new EndTokenMaker();
  }

  [Serializable]
  internal sealed class EntitlementTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal EntitlementTokenMaker() {
    }
    /// <summary>
    /// Builds T_ENTITLEMENT from the given text. The token kind is fixed by the factory called, not
    /// by the content of Item, so any string passed in becomes T_ENTITLEMENT.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ENTITLEMENT(Item);
    internal static readonly EntitlementTokenMaker Instance = new EntitlementTokenMaker();
  }

  [Serializable]
  internal sealed class EnumTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal EnumTokenMaker() {
    }
    /// <summary>
    /// Builds T_ENUM, a separate case from T_ENUMEXTENSION produced by the next class. Swapping the
    /// two Instance objects would silently change which token kind appears for each keyword.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ENUM(Item);
    internal static readonly EnumTokenMaker Instance = new EnumTokenMaker();
  }

  [Serializable]
  internal sealed class EnumExtensionTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal EnumExtensionTokenMaker() {
    }
    /// <summary>
    /// Builds T_ENUMEXTENSION, distinct from T_ENUM above. The input text is stored as given, so a
    /// call such as Invoke("enumextension") keeps that exact string.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ENUMEXTENSION(Item);
    internal static readonly EnumExtensionTokenMaker Instance = new EnumExtensionTokenMaker();
  }

  [Serializable]
  internal sealed class EventTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal EventTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_EVENT(Item);
    internal static readonly EventTokenMaker Instance = new EventTokenMaker();
  }

  [Serializable]
  internal sealed class ExistTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ExistTokenMaker() {
    }
    /// <summary>
    /// Builds T_EXIST. It differs from T_EXIT in the next class by a single letter, so take care
    /// that each maker still calls its own factory after edits.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_EXIST(Item);
    internal static readonly ExistTokenMaker Instance = new ExistTokenMaker();
  }

  [Serializable]
  internal sealed class ExitTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ExitTokenMaker() {
    }
    /// <summary>
    /// Builds T_EXIT, distinct from T_EXIST above. The maker does no matching of its own; it wraps
    /// whatever string it is handed.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_EXIT(Item);
    internal static readonly ExitTokenMaker Instance = new ExitTokenMaker();
  }

  [Serializable]
  internal sealed class ExtendsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ExtendsTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_EXTENDS(Item);
    internal static readonly ExtendsTokenMaker Instance = new ExtendsTokenMaker();
  }

  [Serializable]
  internal sealed class FalseTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FalseTokenMaker() {
    }
    /// <summary>
    /// Builds T_FALSE carrying the text only. Invoke does not turn the text into a boolean value;
    /// any such conversion is not done by this maker.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FALSE(Item);
    internal static readonly FalseTokenMaker Instance = new FalseTokenMaker();
  }

  [Serializable]
  internal sealed class FieldTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldTokenMaker() {
    }
    /// <summary>
    /// Builds T_FIELD. Singular and plural forms are separate cases throughout this class: T_FIELD
    /// here, T_FIELDS in FieldsTokenMaker, and T_FIELDGROUP versus T_FIELDGROUPS below.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELD(Item);
    internal static readonly FieldTokenMaker Instance = new FieldTokenMaker();
  }

  [Serializable]
  internal sealed class FieldAttributeTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldAttributeTokenMaker() {
    }
    /// <summary>
    /// Builds T_FIELDATTRIBUTE, one of several cases that begin with FIELD. Each such case has its
    /// own maker, so no single maker covers the whole family.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELDATTRIBUTE(Item);
    internal static readonly FieldAttributeTokenMaker Instance = new FieldAttributeTokenMaker();
  }

  [Serializable]
  internal sealed class FieldElementTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldElementTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELDELEMENT(Item);
    internal static readonly FieldElementTokenMaker Instance = new FieldElementTokenMaker();
  }

  [Serializable]
  internal sealed class FieldGroupTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldGroupTokenMaker() {
    }
    /// <summary>
    /// Builds T_FIELDGROUP. The singular form is distinct from T_FIELDGROUPS in the next class, and
    /// the two must not be interchanged.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELDGROUP(Item);
    internal static readonly FieldGroupTokenMaker Instance = new FieldGroupTokenMaker();
  }

  [Serializable]
  internal sealed class FieldGroupsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldGroupsTokenMaker() {
    }
    /// <summary>
    /// Builds T_FIELDGROUPS, the plural counterpart of T_FIELDGROUP above, created the same way
    /// from the given string.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELDGROUPS(Item);
    internal static readonly FieldGroupsTokenMaker Instance = new FieldGroupsTokenMaker();
  }

  [Serializable]
  internal sealed class FieldsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FieldsTokenMaker() {
    }
    /// <summary>
    /// Builds T_FIELDS, the plural counterpart of T_FIELD. Example: Invoke("fields") yields
    /// T_FIELDS holding "fields".
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIELDS(Item);
    internal static readonly FieldsTokenMaker Instance = new FieldsTokenMaker();
  }

  [Serializable]
  internal sealed class FileUploadActionTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FileUploadActionTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FILEUPLOADACTION(Item);
    internal static readonly FileUploadActionTokenMaker Instance = new FileUploadActionTokenMaker();
  }

  [Serializable]
  internal sealed class FilterTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FilterTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FILTER(Item);
    internal static readonly FilterTokenMaker Instance = new FilterTokenMaker();
  }

  [Serializable]
  internal sealed class FixedTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal FixedTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FIXED(Item);
    internal static readonly FixedTokenMaker Instance = new FixedTokenMaker();
  }

  [Serializable]
  internal sealed class ForTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ForTokenMaker() {
    }
    /// <summary>
    /// Builds T_FOR, a separate case from T_FOREACH in the next class. Distinguishing the two
    /// keywords happens before this maker is chosen, not inside it.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FOR(Item);
    internal static readonly ForTokenMaker Instance = new ForTokenMaker();
  }

  [Serializable]
  internal sealed class ForEachTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ForEachTokenMaker() {
    }
    /// <summary>
    /// Builds T_FOREACH, distinct from T_FOR above. The payload is the exact text supplied, with
    /// its original letter case.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_FOREACH(Item);
    internal static readonly ForEachTokenMaker Instance = new ForEachTokenMaker();
  }

  [Serializable]
  internal sealed class GridTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal GridTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_GRID(Item);
    internal static readonly GridTokenMaker Instance = new GridTokenMaker();
  }

  [Serializable]
  internal sealed class GroupTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal GroupTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_GROUP(Item);
    internal static readonly GroupTokenMaker Instance = new GroupTokenMaker();
  }

  [Serializable]
  internal sealed class IfTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal IfTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_IF(Item);
    internal static readonly IfTokenMaker Instance = new IfTokenMaker();
  }

  [Serializable]
  internal sealed class ImplementsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ImplementsTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_IMPLEMENTS(Item);
    internal static readonly ImplementsTokenMaker Instance = new ImplementsTokenMaker();
  }

  [Serializable]
  internal sealed class InTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal InTokenMaker() {
    }
    /// <summary>
    /// Builds T_IN from the given text, a separate case from T_INTERFACE and T_INTERNAL in the next
    /// two classes.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_IN(Item);
    internal static readonly InTokenMaker Instance = new InTokenMaker();
  }

  [Serializable]
  internal sealed class InterfaceTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal InterfaceTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_INTERFACE(Item);
    internal static readonly InterfaceTokenMaker Instance = new InterfaceTokenMaker();
  }

  [Serializable]
  internal sealed class InternalTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal InternalTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_INTERNAL(Item);
    internal static readonly InternalTokenMaker Instance = new InternalTokenMaker();
  }

  [Serializable]
  internal sealed class IsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal IsTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_IS(Item);
    internal static readonly IsTokenMaker Instance = new IsTokenMaker();
  }

  [Serializable]
  internal sealed class KeyTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal KeyTokenMaker() {
    }
    /// <summary>
    /// Builds T_KEY. It is a separate case from T_KEYS in the next class, following the same
    /// singular versus plural split as the field makers.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_KEY(Item);
    internal static readonly KeyTokenMaker Instance = new KeyTokenMaker();
  }

  [Serializable]
  internal sealed class KeysTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal KeysTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_KEYS(Item);
    internal static readonly KeysTokenMaker Instance = new KeysTokenMaker();
  }

  /// <summary>
  /// This class follows the same pattern as the others. Its Invoke builds T_LABEL, and
  /// LabelsTokenMaker below builds the separate T_LABELS case.
  /// </summary>
  [Serializable]
  internal sealed class LabelTokenMaker2 : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal LabelTokenMaker2() {
    }
    /// <summary>
    /// Example: Invoke("label") returns T_LABEL holding "label". The case used is T_LABEL even
    /// though the class name carries a trailing digit.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_LABEL(Item);
    internal static readonly LabelTokenMaker2 Instance = new LabelTokenMaker2();
  }

  [Serializable]
  internal sealed class LabelsTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal LabelsTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_LABELS(Item);
    internal static readonly LabelsTokenMaker Instance = new LabelsTokenMaker();
  }

  [Serializable]
  internal sealed class LayoutTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal LayoutTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_LAYOUT(Item);
    internal static readonly LayoutTokenMaker Instance = new LayoutTokenMaker();
  }

  [Serializable]
  internal sealed class LocalTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal LocalTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_LOCAL(Item);
    internal static readonly LocalTokenMaker Instance = new LocalTokenMaker();
  }

  [Serializable]
  internal sealed class LookupTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal LookupTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_LOOKUP(Item);
    internal static readonly LookupTokenMaker Instance = new LookupTokenMaker();
  }

  [Serializable]
  internal sealed class MaxTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MaxTokenMaker() {
    }
    /// <summary>
    /// Builds T_MAX from the given text. Like T_MIN below, it is only a token here; no comparison
    /// or evaluation happens in this maker.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MAX(Item);
    internal static readonly MaxTokenMaker Instance = new MaxTokenMaker();
  }

  [Serializable]
  internal sealed class MinTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MinTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MIN(Item);
    internal static readonly MinTokenMaker Instance = new MinTokenMaker();
  }

  [Serializable]
  internal sealed class ModTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ModTokenMaker() {
    }
    /// <summary>
    /// Builds T_MOD. It is a different case from T_MODIFY in the next class, although both names
    /// start with the same letters.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MOD(Item);
    internal static readonly ModTokenMaker Instance = new ModTokenMaker();
  }

  [Serializable]
  internal sealed class ModifyTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal ModifyTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MODIFY(Item);
    internal static readonly ModifyTokenMaker Instance = new ModifyTokenMaker();
  }

  [Serializable]
  internal sealed class MoveAfterTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MoveAfterTokenMaker() {
    }
    /// <summary>
    /// Builds T_MOVEAFTER, the first of four separate movement cases (after, before, first, last),
    /// each produced only by its own maker.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MOVEAFTER(Item);
    internal static readonly MoveAfterTokenMaker Instance = new MoveAfterTokenMaker();
  }

  [Serializable]
  internal sealed class MoveBeforeTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MoveBeforeTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MOVEBEFORE(Item);
    internal static readonly MoveBeforeTokenMaker Instance = new MoveBeforeTokenMaker();
  }

  [Serializable]
  internal sealed class MoveFirstTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MoveFirstTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MOVEFIRST(Item);
    internal static readonly MoveFirstTokenMaker Instance = new MoveFirstTokenMaker();
  }

  [Serializable]
  internal sealed class MoveLastTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal MoveLastTokenMaker() {
    }
    /// <summary>
    /// Builds T_MOVELAST, the last of the four movement cases. Example: Invoke("movelast") yields
    /// T_MOVELAST carrying "movelast".
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_MOVELAST(Item);
    internal static readonly MoveLastTokenMaker Instance = new MoveLastTokenMaker();
  }

  [Serializable]
  internal sealed class NamespaceTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal NamespaceTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_NAMESPACE(Item);
    internal static readonly NamespaceTokenMaker Instance = new NamespaceTokenMaker();
  }

  [Serializable]
  internal sealed class NotTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal NotTokenMaker() {
    }
    /// <summary>
    /// Builds T_NOT. It is a token only; negation semantics are not applied by this maker, and
    /// neither are those of T_OR below.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_NOT(Item);
    internal static readonly NotTokenMaker Instance = new NotTokenMaker();
  }

  [Serializable]
  internal sealed class OfTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal OfTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_OF(Item);
    internal static readonly OfTokenMaker Instance = new OfTokenMaker();
  }

  [Serializable]
  internal sealed class OptionTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal OptionTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_OPTION(Item);
    internal static readonly OptionTokenMaker Instance = new OptionTokenMaker();
  }

  [Serializable]
  internal sealed class OrTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal OrTokenMaker() {
    }
    /// <summary>
    /// Builds T_OR, distinct from T_ORDER in the next class, which shares its first two letters.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_OR(Item);
    internal static readonly OrTokenMaker Instance = new OrTokenMaker();
  }

  [Serializable]
  internal sealed class OrderTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal OrderTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_ORDER(Item);
    internal static readonly OrderTokenMaker Instance = new OrderTokenMaker();
  }

  [Serializable]
  internal sealed class PageTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal PageTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_PAGE(Item);
    internal static readonly PageTokenMaker Instance = new PageTokenMaker();
  }

  [Serializable]
  internal sealed class PageCustomizationTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal PageCustomizationTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_PAGECUSTOMIZATION(Item);
    internal static readonly PageCustomizationTokenMaker Instance = new PageCustomizationTokenMaker();
  }

  [Serializable]
  internal sealed class PageExtensionTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal PageExtensionTokenMaker() {
    }
    /// <summary>
    /// Builds T_PAGEEXTENSION, separate from T_PAGE and T_PAGECUSTOMIZATION in the neighbouring
    /// classes. Each of the three page-related cases comes only from its own maker.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_PAGEEXTENSION(Item);
    internal static readonly PageExtensionTokenMaker Instance = new PageExtensionTokenMaker();
  }

  [Serializable]
  internal sealed class PartTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal PartTokenMaker() {
    }
    public override Parser.token Invoke(string Item) => Parser.token.NewT_PART(Item);
    internal static readonly PartTokenMaker Instance = new PartTokenMaker();
  }

  [Serializable]
  internal sealed class PermissionSetTokenMaker : FSharpFunc<string, Parser.token> {
    [DebuggerNonUserCode]
    internal PermissionSetTokenMaker() {
    }
    /// <summary>
    /// Builds T_PERMISSIONSET, the last case covered by these makers. As with the rest, the
    /// Instance field below is the single shared object intended for use.
    /// </summary>
    public override Parser.token Invoke(string Item) => Parser.token.NewT_PERMISSIONSET(Item);
    internal static readonly PermissionSetTokenMaker Instance = new PermissionSetTokenMaker();
  }
}
