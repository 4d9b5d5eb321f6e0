/*
 * Supplies parser semantic actions that each turn the text of one grammar symbol into an
 * Identifier. Every class here is an FSharpFunc<IParseState, object> whose Invoke reads
 * right-hand-side symbol 1 through GetInput, casts it to string, trims surrounding whitespace, and
 * pairs that text with a TokenPosition built from the same index, a per-class label and the parse
 * state. None of the classes holds instance state, so each exposes one shared Instance that can be
 * reused for every reduction. Apart from the class name, the label string handed to
 * TokenPosition.Of is the only thing that differs between them.
 */
using static ParserHelper;

namespace Vallavan.Syntax;

using System;
using System.Buffers;
using Microsoft.FSharp.Core;
using System.Diagnostics;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Serilog;
using Vallavan.Basis;

public static partial class Parser
{
    internal sealed partial class PlaceholderParseAction2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// GetInput(1) yields the value of the first symbol of the reduced rule as object. The cast
        /// to string throws InvalidCastException if that value is not a string. The null-forgiving
        /// operator only silences the compiler, so a null input still fails at Trim. Example: a
        /// value of "  Name\t" becomes Identifier("Name", position).
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_TEXTCONST", parseState));
        /// <summary>
        /// This class keeps no fields, so one static instance can serve every call; it is built
        /// once when the type is initialized and uses the implicit parameterless constructor.
        /// </summary>
        internal static readonly PlaceholderParseAction2 Instance = new PlaceholderParseAction2();
    }

    /// <summary>
    /// Marks the type for runtime serialization; with no instance fields, only the type identity is
    /// carried, and Instance is static so it is not part of any serialized object.
    /// </summary>
    [Serializable]
    internal sealed class ObjectReferencePropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// With Just My Code enabled, the debugger steps over this empty constructor instead of
        /// stopping in it.
        /// </summary>
        [DebuggerNonUserCode]
        internal ObjectReferencePropertyTypeToken()
        {
        }
        /// <summary>
        /// The same index 1 is passed to GetInput and to TokenPosition.Of, so the text and the
        /// recorded position come from the same symbol; changing one index without the other would
        /// pair a name with another symbol's position.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_OBJECTREFERENCE", parseState));
        /// <summary>
        /// Reusable singleton; the internal constructor keeps creation inside the assembly, and
        /// because Invoke reads only its argument, sharing one instance across parses keeps no
        /// state between them.
        /// </summary>
        internal static readonly ObjectReferencePropertyTypeToken Instance = new ObjectReferencePropertyTypeToken();
    }

    /// <summary>
    /// Same shape as the classes above; only the label "T_DOTNET" passed to TokenPosition.Of sets
    /// it apart.
    /// </summary>
    [Serializable]
    internal sealed class DotNetToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal DotNetToken()
        {
        }
        /// <summary>
        /// The result is returned as object, so a caller must cast it back to Identifier; the Trim
        /// call removes leading and trailing characters for which char.IsWhiteSpace is true.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_DOTNET", parseState));
        internal static readonly DotNetToken Instance = new DotNetToken();
    }

    /// <summary>
    /// Serializable like its siblings; the attribute has no effect on how Invoke builds its result.
    /// </summary>
    [Serializable]
    internal sealed class MoveBeforeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal MoveBeforeToken()
        {
        }
        /// <summary>
        /// Example: an input of "MoveBefore " yields an Identifier whose text is "MoveBefore",
        /// tagged with the "T_MOVEBEFORE" label at symbol 1.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_MOVEBEFORE", parseState));
        internal static readonly MoveBeforeToken Instance = new MoveBeforeToken();
    }

    /// <summary>
    /// Adds no fields or overrides beyond Invoke, so behaviour comes entirely from FSharpFunc plus
    /// this single method.
    /// </summary>
    [Serializable]
    internal sealed class FieldsToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal FieldsToken()
        {
        }
        /// <summary>
        /// If the symbol text is only whitespace, Trim returns an empty string and the Identifier
        /// is built with that empty text; no check rejects it here.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_FIELDS", parseState));
        internal static readonly FieldsToken Instance = new FieldsToken();
    }

    /// <summary>
    /// Each of these classes must be a distinct type because the label is fixed in code rather than
    /// passed in, so adding a new label means adding a new class like this one.
    /// </summary>
    [Serializable]
    internal sealed class SumToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal SumToken()
        {
        }
        /// <summary>
        /// The label "T_SUM" is the sole value that differs from the neighbouring actions; the
        /// input text and index handling are identical.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_SUM", parseState));
        internal static readonly SumToken Instance = new SumToken();
    }

    /// <summary>
    /// Constructed only through the static Instance field below, since the constructor is internal
    /// and nothing else here calls it.
    /// </summary>
    [Serializable]
    internal sealed class TestRequestPageToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal TestRequestPageToken()
        {
        }
        /// <summary>
        /// Reads symbol 1 even if the rule has more symbols; any others are ignored by this action.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_TESTREQUESTPAGE", parseState));
        internal static readonly TestRequestPageToken Instance = new TestRequestPageToken();
    }

    /// <summary>
    /// Follows the same pattern: serializable, empty internal constructor, Invoke, and a shared
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class SystemPartToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal SystemPartToken()
        {
        }
        /// <summary>
        /// Example: " SystemPart" trims to "SystemPart", and the position records index 1 under the
        /// "T_SYSTEMPART" label.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_SYSTEMPART", parseState));
        internal static readonly SystemPartToken Instance = new SystemPartToken();
    }

    /// <summary>
    /// Label names ending in a property type, like this one, use the same Invoke body as plain
    /// keyword labels; nothing treats them differently in this method.
    /// </summary>
    [Serializable]
    internal sealed class PermissionPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal PermissionPropertyTypeToken()
        {
        }
        /// <summary>
        /// Passing parseState itself to TokenPosition.Of lets the position be derived from the
        /// current reduction; the object is not stored by this class.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_PERMISSION", parseState));
        internal static readonly PermissionPropertyTypeToken Instance = new PermissionPropertyTypeToken();
    }

    /// <summary>
    /// Sealed, so the Invoke behaviour cannot be altered by subclassing; any change has to be made
    /// in this body.
    /// </summary>
    [Serializable]
    internal sealed class PermissionSetExtensionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal PermissionSetExtensionToken()
        {
        }
        /// <summary>
        /// Two separate trims or casts are not needed; one cast and one Trim produce the final
        /// Identifier text.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PERMISSIONSETEXTENSION", parseState));
        internal static readonly PermissionSetExtensionToken Instance = new PermissionSetExtensionToken();
    }

    /// <summary>
    /// Like the others, holds no per-parse data, so concurrent parses that share Instance see no
    /// state from each other through this object.
    /// </summary>
    [Serializable]
    internal sealed class ConstToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ConstToken()
        {
        }
        /// <summary>
        /// Example: an input of "const" stays "const" after Trim; casing is preserved because
        /// nothing here changes it.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_CONST", parseState));
        internal static readonly ConstToken Instance = new ConstToken();
    }

    /// <summary>
    /// Attribute and constructor match the sibling classes; only the label differs.
    /// </summary>
    [Serializable]
    internal sealed class TextAttributeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal TextAttributeToken()
        {
        }
        /// <summary>
        /// A non-string value at symbol 1, such as a boxed number, would make the cast throw before
        /// any Identifier is created.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_TEXTATTRIBUTE", parseState));
        internal static readonly TextAttributeToken Instance = new TextAttributeToken();
    }

    /// <summary>
    /// Another member of this set; the same casting and trimming rules apply.
    /// </summary>
    [Serializable]
    internal sealed class ViewsToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ViewsToken()
        {
        }
        /// <summary>
        /// Identifier receives the trimmed text first and the position second, matching the
        /// argument order used throughout this file.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_VIEWS", parseState));
        internal static readonly ViewsToken Instance = new ViewsToken();
    }

    /// <summary>
    /// Serializable with an empty internal constructor hidden from the debugger's user code.
    /// </summary>
    [Serializable]
    internal sealed class MoveFirstToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal MoveFirstToken()
        {
        }
        /// <summary>
        /// Example: "MoveFirst\r\n" becomes "MoveFirst" because Trim removes the carriage return
        /// and line feed as whitespace.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_MOVEFIRST", parseState));
        internal static readonly MoveFirstToken Instance = new MoveFirstToken();
    }

    /// <summary>
    /// Same construction as the other actions, kept as a separate type so its label can be fixed in
    /// code.
    /// </summary>
    [Serializable]
    internal sealed class ImplementsToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ImplementsToken()
        {
        }
        /// <summary>
        /// Inner whitespace is kept: only the ends are trimmed, so "a b" would remain "a b".
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_IMPLEMENTS", parseState));
        internal static readonly ImplementsToken Instance = new ImplementsToken();
    }

    /// <summary>
    /// No state is touched between calls, so invoking Instance repeatedly with different parse
    /// states gives independent results.
    /// </summary>
    [Serializable]
    internal sealed class RepeaterToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal RepeaterToken()
        {
        }
        /// <summary>
        /// Uses the label "T_REPEATER" together with index 1; both must stay in step with the
        /// grammar rule this action is attached to.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_REPEATER", parseState));
        internal static readonly RepeaterToken Instance = new RepeaterToken();
    }

    /// <summary>
    /// Part of the same uniform set; its Invoke differs from the others only by label.
    /// </summary>
    [Serializable]
    internal sealed class AscendingToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal AscendingToken()
        {
        }
        /// <summary>
        /// Example: "Ascending" produces an Identifier with text "Ascending" and a position built
        /// from symbol 1 under "T_ASCENDING".
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_ASCENDING", parseState));
        internal static readonly AscendingToken Instance = new AscendingToken();
    }

    /// <summary>
    /// Serializable and sealed like the rest, with a constructor that does nothing.
    /// </summary>
    [Serializable]
    internal sealed class RecordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal RecordToken()
        {
        }
        /// <summary>
        /// Each call allocates a new Identifier; the returned object is not cached or shared
        /// between calls.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_RECORD", parseState));
        internal static readonly RecordToken Instance = new RecordToken();
    }

    /// <summary>
    /// Adds nothing beyond the shared pattern of this file.
    /// </summary>
    [Serializable]
    internal sealed class ReportExtensionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ReportExtensionToken()
        {
        }
        /// <summary>
        /// The trimmed string is created by Trim only when whitespace is present; otherwise the
        /// same string instance is returned, which is standard string behaviour.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_REPORTEXTENSION", parseState));
        internal static readonly ReportExtensionToken Instance = new ReportExtensionToken();
    }

    /// <summary>
    /// Same layout as the other actions here.
    /// </summary>
    [Serializable]
    internal sealed class SystemActionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal SystemActionToken()
        {
        }
        /// <summary>
        /// A null parseState would fail at the GetInput call before any other work is done.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_SYSTEMACTION", parseState));
        internal static readonly SystemActionToken Instance = new SystemActionToken();
    }

    /// <summary>
    /// Another property-type label handled by the same body as keyword labels.
    /// </summary>
    [Serializable]
    internal sealed class TextExpressionPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal TextExpressionPropertyTypeToken()
        {
        }
        /// <summary>
        /// The label "T_PROPERTYTYPE_TEXTEXPRESSION" is passed verbatim; a typo here would not be
        /// caught by the compiler because it is a plain string.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_TEXTEXPRESSION", parseState));
        internal static readonly TextExpressionPropertyTypeToken Instance = new TextExpressionPropertyTypeToken();
    }

    /// <summary>
    /// Follows the shared pattern with its own label.
    /// </summary>
    [Serializable]
    internal sealed class ModifyToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ModifyToken()
        {
        }
        /// <summary>
        /// Example: " modify " trims to "modify", and the Identifier pairs it with the "T_MODIFY"
        /// position at index 1.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_MODIFY", parseState));
        internal static readonly ModifyToken Instance = new ModifyToken();
    }

    /// <summary>
    /// Empty internal constructor, used once through Instance.
    /// </summary>
    [Serializable]
    internal sealed class CountToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal CountToken()
        {
        }
        /// <summary>
        /// Produces the result from symbol 1 alone; whatever follows it in the rule does not affect
        /// the Identifier.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_COUNT", parseState));
        internal static readonly CountToken Instance = new CountToken();
    }

    /// <summary>
    /// Same construction as its siblings.
    /// </summary>
    [Serializable]
    internal sealed class KeysToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal KeysToken()
        {
        }
        /// <summary>
        /// The cast goes through object first; GetInput already returns object, so it is
        /// effectively a single runtime type check to string.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_KEYS", parseState));
        internal static readonly KeysToken Instance = new KeysToken();
    }

    /// <summary>
    /// One more action built the same way, differing only by label.
    /// </summary>
    [Serializable]
    internal sealed class AddAfterToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal AddAfterToken()
        {
        }
        /// <summary>
        /// Example: "AddAfter\t" becomes "AddAfter" with the "T_ADDAFTER" label.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_ADDAFTER", parseState));
        internal static readonly AddAfterToken Instance = new AddAfterToken();
    }

    /// <summary>
    /// Property-type label again; no parsing of the comma-separated content happens here, only the
    /// token text is kept.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedStringsPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal CommaSeparatedStringsPropertyTypeToken()
        {
        }
        /// <summary>
        /// The text is not split or examined; it is trimmed and stored as a single Identifier.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS", parseState));
        internal static readonly CommaSeparatedStringsPropertyTypeToken Instance = new CommaSeparatedStringsPropertyTypeToken();
    }

    /// <summary>
    /// Follows the shared pattern.
    /// </summary>
    [Serializable]
    internal sealed class CustomActionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal CustomActionToken()
        {
        }
        /// <summary>
        /// Any exception from the cast, Trim or TokenPosition.Of propagates to the caller
        /// unchanged, since nothing here catches it.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_CUSTOMACTION", parseState));
        internal static readonly CustomActionToken Instance = new CustomActionToken();
    }

    /// <summary>
    /// Same shape as the other actions.
    /// </summary>
    [Serializable]
    internal sealed class MoveLastToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal MoveLastToken()
        {
        }
        /// <summary>
        /// Example: "MoveLast" is already trimmed, so the text passes through unchanged into the
        /// Identifier.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_MOVELAST", parseState));
        internal static readonly MoveLastToken Instance = new MoveLastToken();
    }

    /// <summary>
    /// Shares its structure with PermissionSetExtensionToken above; the two differ only by label.
    /// </summary>
    [Serializable]
    internal sealed class PermissionSetToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal PermissionSetToken()
        {
        }
        /// <summary>
        /// Label "T_PERMISSIONSET" must not be confused with "T_PERMISSIONSETEXTENSION"; each class
        /// fixes one exact string.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PERMISSIONSET", parseState));
        internal static readonly PermissionSetToken Instance = new PermissionSetToken();
    }

    /// <summary>
    /// Uniform with the rest of this set.
    /// </summary>
    [Serializable]
    internal sealed class PartToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal PartToken()
        {
        }
        /// <summary>
        /// The returned Identifier carries no reference back to this action object.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PART", parseState));
        internal static readonly PartToken Instance = new PartToken();
    }

    /// <summary>
    /// Same construction as its siblings.
    /// </summary>
    [Serializable]
    internal sealed class ValueToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ValueToken()
        {
        }
        /// <summary>
        /// Example: "Value " trims to "Value" under the "T_VALUE" label.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_VALUE", parseState));
        internal static readonly ValueToken Instance = new ValueToken();
    }

    /// <summary>
    /// Another action following the shared layout.
    /// </summary>
    [Serializable]
    internal sealed class ActionRefToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal ActionRefToken()
        {
        }
        /// <summary>
        /// Relies on symbol 1 holding a string; the grammar rule using this action must put such a
        /// token there.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_ACTIONREF", parseState));
        internal static readonly ActionRefToken Instance = new ActionRefToken();
    }

    /// <summary>
    /// Same pattern as the other extension-label actions.
    /// </summary>
    [Serializable]
    internal sealed class PageExtensionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal PageExtensionToken()
        {
        }
        /// <summary>
        /// Example: "PageExtension" gives an Identifier with that text at symbol 1 under
        /// "T_PAGEEXTENSION".
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PAGEEXTENSION", parseState));
        internal static readonly PageExtensionToken Instance = new PageExtensionToken();
    }

    /// <summary>
    /// Serializable, sealed, and stateless like the rest.
    /// </summary>
    [Serializable]
    internal sealed class UserControlToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal UserControlToken()
        {
        }
        /// <summary>
        /// Trim affects only the stored text; the position comes from TokenPosition.Of and is not
        /// adjusted for removed whitespace here.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_USERCONTROL", parseState));
        internal static readonly UserControlToken Instance = new UserControlToken();
    }

    /// <summary>
    /// Follows the shared pattern.
    /// </summary>
    [Serializable]
    internal sealed class OrderToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal OrderToken()
        {
        }
        /// <summary>
        /// Example: "\tOrder" trims to "Order", labelled "T_ORDER".
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_ORDER", parseState));
        internal static readonly OrderToken Instance = new OrderToken();
    }

    /// <summary>
    /// Same as its siblings apart from the label.
    /// </summary>
    [Serializable]
    internal sealed class BreakToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal BreakToken()
        {
        }
        /// <summary>
        /// The result is boxed as object by the override signature even though it is always an
        /// Identifier in this body.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_BREAK", parseState));
        internal static readonly BreakToken Instance = new BreakToken();
    }

    /// <summary>
    /// Another uniform action.
    /// </summary>
    [Serializable]
    internal sealed class AverageToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal AverageToken()
        {
        }
        /// <summary>
        /// Example: "Average" stays "Average" and is paired with "T_AVERAGE" at index 1.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_AVERAGE", parseState));
        internal static readonly AverageToken Instance = new AverageToken();
    }

    /// <summary>
    /// Property-type label handled by the common body; the text is not parsed into separate
    /// implementations here.
    /// </summary>
    [Serializable]
    internal sealed class InterfaceImplementationsPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal InterfaceImplementationsPropertyTypeToken()
        {
        }
        /// <summary>
        /// Keeps the whole trimmed token text as one Identifier, with no splitting.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", parseState));
        internal static readonly InterfaceImplementationsPropertyTypeToken Instance = new InterfaceImplementationsPropertyTypeToken();
    }

    /// <summary>
    /// Follows the shared layout.
    /// </summary>
    [Serializable]
    internal sealed class SchemaToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal SchemaToken()
        {
        }
        /// <summary>
        /// Example: " Schema" becomes "Schema" under the "T_SCHEMA" label.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_SCHEMA", parseState));
        internal static readonly SchemaToken Instance = new SchemaToken();
    }

    /// <summary>
    /// Same structure as the others.
    /// </summary>
    [Serializable]
    internal sealed class FieldElementToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal FieldElementToken()
        {
        }
        /// <summary>
        /// Index 1 is used for both reading and positioning, consistent with every other action in
        /// this file.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_FIELDELEMENT", parseState));
        internal static readonly FieldElementToken Instance = new FieldElementToken();
    }

    /// <summary>
    /// Property-type action built exactly like the keyword actions.
    /// </summary>
    [Serializable]
    internal sealed class CalcFormulaPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal CalcFormulaPropertyTypeToken()
        {
        }
        /// <summary>
        /// The formula text is not evaluated or checked; only its trimmed form is stored.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_CALCFORMULA", parseState));
        internal static readonly CalcFormulaPropertyTypeToken Instance = new CalcFormulaPropertyTypeToken();
    }

    /// <summary>
    /// Another property-type action in the same pattern.
    /// </summary>
    [Serializable]
    internal sealed class Int32LiteralPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal Int32LiteralPropertyTypeToken()
        {
        }
        /// <summary>
        /// No integer parsing occurs; a value like " 42 " is kept as the string "42" in the
        /// Identifier.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_PROPERTYTYPE_INT32LITERAL", parseState));
        internal static readonly Int32LiteralPropertyTypeToken Instance = new Int32LiteralPropertyTypeToken();
    }

    /// <summary>
    /// Last action in this set, identical in shape to the others.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
    {
        [DebuggerNonUserCode]
        internal AnalysisViewToken()
        {
        }
        /// <summary>
        /// Example: "AnalysisView " trims to "AnalysisView", tagged with "T_ANALYSISVIEW" at symbol
        /// 1.
        /// </summary>
        public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
=> new Identifier(((string)((object)parseState.GetInput(1)))!.Trim(), TokenPosition.Of(1, "T_ANALYSISVIEW", parseState));
        internal static readonly AnalysisViewToken Instance = new AnalysisViewToken();
    }
}
