/*
 * Provides parser semantic actions in the shape FSharp.Text.Parsing uses for rule reductions. Each
 * nested class is an FSharpFunc that reads the values of the rule's right-hand-side symbols
 * through IParseState.GetInput (1-based, left to right) and returns the boxed value for the rule's
 * left-hand side. Many actions build F# lists right to left: an empty or single-element action
 * starts a list, and a prepend action conses the item at symbol 1 onto the list already built for
 * symbol 3, so the finished list keeps source order. Other actions wrap identifiers in options,
 * pair names with strings, turn identifier lists into QualifiedName or Reference values, and join
 * Property values at semicolons, recording token positions from the same parse state. The actions
 * keep no per-call state, and most classes expose one static readonly instance for reuse.
 */
namespace Vallavan.Syntax;

using global::Vallavan.Basis;
using static global::ParserHelper;
using System.Collections.Immutable;
using FSharp.Text.Parsing;

public static partial class Parser
{
    internal sealed partial class IdentifierToOption : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Reads symbol 1 as an Identifier and returns Some of it. UnboxGeneric throws if that
        /// symbol holds a value of another type, so the rule must put an Identifier first.
        /// </summary>
        public override object Invoke(IParseState parseState)
        {
            Identifier item = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
            return global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(item);
        }

        /// <summary>
        /// One shared instance is enough because the action has no fields and depends only on the
        /// parse state passed to each call.
        /// </summary>
        internal static readonly IdentifierToOption SharedIdentifierToOption = new IdentifierToOption();
    }

    /// <summary>
    /// Starts an optional-identifier list from the single option at symbol 1. A None element is
    /// kept as an entry rather than dropped, so the list length counts slots, not names.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleOptionalIdentifierList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleOptionalIdentifierList() { }

        public override object Invoke(IParseState parseState)
        {
            // The cast goes through object. A null at symbol 1 is how F# represents None, and null
            // passes a reference cast, so a None input yields a one-element list holding None
            // instead of failing.
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> lhs = (global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>.Empty);
        }

        /// <summary>
        /// Shared stateless instance, like every Shared field in this file.
        /// </summary>
        internal static readonly SingleOptionalIdentifierList SharedSingleOptionalIdentifierList = new SingleOptionalIdentifierList();
    }

    /// <summary>
    /// Right-recursive step for optional-identifier lists: symbol 1 is the new option, symbol 2 is
    /// a separator that is not read, and symbol 3 is the list built by earlier reductions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependOptionalIdentifier : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependOptionalIdentifier() { }

        public override object Invoke(IParseState parseState)
        {
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier> lhs = (global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>>(parseState.GetInput(3));
            // Consing at the front keeps source order. For slots Some x, None, Some z, the
            // innermost reduction gives [Some z], then this step gives [None; Some z], then [Some
            // x; None; Some z].
            return global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>.Cons(lhs, lhs2);
        }

        internal static readonly PrependOptionalIdentifier SharedPrependOptionalIdentifier = new PrependOptionalIdentifier();
    }

    /// <summary>
    /// Action for an empty production. It reads no symbols and returns the empty
    /// IdentifierEqualsString list, so a rule with nothing to match still yields a list value of
    /// the expected type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyIdentifierEqualsList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyIdentifierEqualsList() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>.Empty;
        }

        internal static readonly EmptyIdentifierEqualsList SharedEmptyIdentifierEqualsList = new EmptyIdentifierEqualsList();
    }

    /// <summary>
    /// Starts an IdentifierEqualsString list from the single entry at symbol 1. The direct cast
    /// throws InvalidCastException if that symbol holds another type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleIdentifierEquals : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleIdentifierEquals() { }

        public override object Invoke(IParseState parseState)
        {
            IdentifierEqualsString lhs = (IdentifierEqualsString)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>.Empty);
        }

        internal static readonly SingleIdentifierEquals SharedSingleIdentifierEquals = new SingleIdentifierEquals();
    }

    /// <summary>
    /// Prepends the entry at symbol 1 to the list at symbol 3, skipping the separator at symbol 2.
    /// Order is preserved the same way as in PrependOptionalIdentifier.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependIdentifierEquals : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependIdentifierEquals() { }

        public override object Invoke(IParseState parseState)
        {
            IdentifierEqualsString lhs = (IdentifierEqualsString)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<IdentifierEqualsString>.Cons(lhs, lhs2);
        }

        internal static readonly PrependIdentifierEquals SharedPrependIdentifierEquals = new PrependIdentifierEquals();
    }

    /// <summary>
    /// Builds an identifier = string entry. Symbol 1 is the Identifier, symbol 2 is the T_EQ token
    /// and symbol 3 is the string value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierEqualsStringWithIdentifier : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IdentifierEqualsStringWithIdentifier() { }

        public override object Invoke(IParseState parseState)
        {
            global::Vallavan.Syntax.Identifier identifier = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
            string v = (string)(object)parseState.GetInput(3);
            // The identifier is wrapped in Some so this form and the string-only form share one
            // constructor. Only the T_EQ and T_STRING positions are recorded, in that order. The
            // identifier's own position stays inside the Identifier value.
            return new IdentifierEqualsString(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>.Some(identifier), v, TokenPositions.Of(2, "T_EQ", 3, "T_STRING", parseState));
        }

        internal static readonly IdentifierEqualsStringWithIdentifier SharedIdentifierEqualsStringWithIdentifier = new IdentifierEqualsStringWithIdentifier();
    }

    /// <summary>
    /// Builds an entry that has only the string at symbol 1.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringOnlyIdentifierEquals : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal StringOnlyIdentifierEquals() { }

        public override object Invoke(IParseState parseState)
        {
            string v = (string)(object)parseState.GetInput(1);
            // null is the F# representation of None for the option parameter, so consumers see an
            // entry with no name. Only the T_STRING token at symbol 1 is named for positions,
            // where the identifier form names two tokens.
            return new IdentifierEqualsString(null, v, TokenPositions.Of(1, "T_STRING", parseState));
        }

        internal static readonly StringOnlyIdentifierEquals SharedStringOnlyIdentifierEquals = new StringOnlyIdentifierEquals();
    }

    /// <summary>
    /// Empty production for name-equals-name lists. It returns the empty list without reading any
    /// symbols.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyQualifiedEqualsList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyQualifiedEqualsList() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>.Empty;
        }

        internal static readonly EmptyQualifiedEqualsList SharedEmptyQualifiedEqualsList = new EmptyQualifiedEqualsList();
    }

    /// <summary>
    /// Starts a QualifiedNameEqualsQualifiedName list from the single pair at symbol 1.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleQualifiedEquals : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleQualifiedEquals() { }

        public override object Invoke(IParseState parseState)
        {
            QualifiedNameEqualsQualifiedName lhs = (QualifiedNameEqualsQualifiedName)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>.Empty);
        }

        internal static readonly SingleQualifiedEquals SharedSingleQualifiedEquals = new SingleQualifiedEquals();
    }

    /// <summary>
    /// Prepends the pair at symbol 1 to the list at symbol 3, skipping the separator at symbol 2.
    /// The new pair ends up first, matching its place in the source.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependQualifiedEquals : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependQualifiedEquals() { }

        public override object Invoke(IParseState parseState)
        {
            QualifiedNameEqualsQualifiedName lhs = (QualifiedNameEqualsQualifiedName)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<QualifiedNameEqualsQualifiedName>.Cons(lhs, lhs2);
        }

        internal static readonly PrependQualifiedEquals SharedPrependQualifiedEquals = new PrependQualifiedEquals();
    }

    /// <summary>
    /// Builds a name = name pair. Symbols 1 and 3 are identifier lists and symbol 2 is the T_EQ
    /// token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QualifiedNameEquality : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal QualifiedNameEquality() { }

        public override object Invoke(IParseState parseState)
        {
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier> lhs = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>>(parseState.GetInput(1));
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>>(parseState.GetInput(3));
            // Each FSharpList is copied into an ImmutableArray in list order. For identifiers a, b
            // on the left and c on the right, this gives QualifiedName [a; b] and QualifiedName
            // [c]. Only the T_EQ position is recorded, because each part keeps its own position in
            // its Identifier.
            return new QualifiedNameEqualsQualifiedName(new QualifiedName(ImmutableArray.CreateRange(lhs)), new QualifiedName(ImmutableArray.CreateRange(lhs2)), TokenPositions.Of(2, "T_EQ", parseState));
        }

        internal static readonly QualifiedNameEquality SharedQualifiedNameEquality = new QualifiedNameEquality();
    }

    /// <summary>
    /// Empty production for integer lists. It returns the empty int list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyIntList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyIntList() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Collections.FSharpList<int>.Empty;
        }

        internal static readonly EmptyIntList SharedEmptyIntList = new EmptyIntList();
    }

    /// <summary>
    /// Starts an int list from the number at symbol 1.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleIntList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleIntList() { }

        public override object Invoke(IParseState parseState)
        {
            // (int)(object) is an unbox, so symbol 1 must hold a boxed int exactly. A boxed long
            // or other numeric type throws InvalidCastException, and null throws
            // NullReferenceException.
            int lhs = (int)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<int>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<int>.Empty);
        }

        internal static readonly SingleIntList SharedSingleIntList = new SingleIntList();
    }

    /// <summary>
    /// Prepends the number at symbol 1 to the list at symbol 3.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependIntList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependIntList() { }

        public override object Invoke(IParseState parseState)
        {
            int lhs = (int)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<int> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<int>>(parseState.GetInput(3));
            // For 1, 2, 3 the reductions give [3], then [2; 3], then [1; 2; 3], so the final list
            // matches source order.
            return global::Microsoft.FSharp.Collections.FSharpList<int>.Cons(lhs, lhs2);
        }

        internal static readonly PrependIntList SharedPrependIntList = new PrependIntList();
    }

    /// <summary>
    /// Reduces a rule whose symbol 1 is a string and whose symbol 3 is a Condition list. The value
    /// produced for the rule is the list from symbol 3, passed through unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringWithConditionList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal StringWithConditionList() { }

        public override object Invoke(IParseState parseState)
        {
            string opName = (string)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<Condition>>(parseState.GetInput(3));
        }

        internal static readonly StringWithConditionList SharedStringWithConditionList = new StringWithConditionList();
    }

    /// <summary>
    /// Starts an identifier list from the Identifier at symbol 1. This FSharpList&lt;Identifier&gt;
    /// shape is what QualifiedNameEquality and NameReferenceAction unbox before converting to
    /// QualifiedName.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleIdentifierList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleIdentifierList() { }

        public override object Invoke(IParseState parseState)
        {
            global::Vallavan.Syntax.Identifier lhs = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
            return global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>.Empty);
        }

        internal static readonly SingleIdentifierList SharedSingleIdentifierList = new SingleIdentifierList();
    }

    /// <summary>
    /// Prepends the Identifier at symbol 1 to the identifier list at symbol 3. Front insertion
    /// keeps the parts of a multi-part name in source order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependIdentifierList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependIdentifierList() { }

        public override object Invoke(IParseState parseState)
        {
            global::Vallavan.Syntax.Identifier lhs = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(1));
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>.Cons(lhs, lhs2);
        }

        internal static readonly PrependIdentifierList SharedPrependIdentifierList = new PrependIdentifierList();
    }

    /// <summary>
    /// Turns the number at symbol 1 into an id-based Reference. The unbox to int carries the same
    /// exact-type rule as in SingleIntList.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IdReferenceAction() { }

        public override object Invoke(IParseState parseState)
        {
            int refId = (int)(object)parseState.GetInput(1);
            return Reference.NewIdReference(refId);
        }

        internal static readonly IdReferenceAction SharedIdReferenceAction = new IdReferenceAction();
    }

    /// <summary>
    /// Turns the identifier list at symbol 1 into a name-based Reference.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NameReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal NameReferenceAction() { }

        public override object Invoke(IParseState parseState)
        {
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier> identifiers = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>>(parseState.GetInput(1));
            // The list is copied into an ImmutableArray in order, so identifiers x then y give a
            // QualifiedName of [x; y].
            return Reference.NewNameReference(new QualifiedName(ImmutableArray.CreateRange(identifiers)));
        }

        internal static readonly NameReferenceAction SharedNameReferenceAction = new NameReferenceAction();
    }

    /// <summary>
    /// Starts a Reference list from the Reference at symbol 1.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleReferenceList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleReferenceList() { }

        public override object Invoke(IParseState parseState)
        {
            Reference lhs = (Reference)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<Reference>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<Reference>.Empty);
        }

        internal static readonly SingleReferenceList SharedSingleReferenceList = new SingleReferenceList();
    }

    /// <summary>
    /// Prepends the Reference at symbol 1 to the Reference list at symbol 3, skipping the separator
    /// at symbol 2.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependReferenceList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependReferenceList() { }

        public override object Invoke(IParseState parseState)
        {
            Reference lhs = (Reference)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<Reference> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<Reference>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<Reference>.Cons(lhs, lhs2);
        }

        internal static readonly PrependReferenceList SharedPrependReferenceList = new PrependReferenceList();
    }

    /// <summary>
    /// Empty production for Reference lists. It returns the empty list without reading symbols.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyReferenceList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyReferenceList() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Collections.FSharpList<Reference>.Empty;
        }

        internal static readonly EmptyReferenceList SharedEmptyReferenceList = new EmptyReferenceList();
    }

    /// <summary>
    /// Produces the same one-element Reference list from symbol 1 as SingleReferenceList.
    /// </summary>
    [global::System.Serializable]
    internal sealed class WrapReferenceAsList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal WrapReferenceAsList() { }

        public override object Invoke(IParseState parseState)
        {
            Reference lhs = (Reference)(object)parseState.GetInput(1);
            return global::Microsoft.FSharp.Collections.FSharpList<Reference>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<Reference>.Empty);
        }

        internal static readonly WrapReferenceAsList SharedWrapReferenceAsList = new WrapReferenceAsList();
    }

    /// <summary>
    /// Performs the same cons of symbol 1 onto the list at symbol 3 as PrependReferenceList, so
    /// both give lists in source order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependReferenceItems : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependReferenceItems() { }

        public override object Invoke(IParseState parseState)
        {
            Reference lhs = (Reference)(object)parseState.GetInput(1);
            global::Microsoft.FSharp.Collections.FSharpList<Reference> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<Reference>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<Reference>.Cons(lhs, lhs2);
        }

        internal static readonly PrependReferenceItems SharedPrependReferenceItems = new PrependReferenceItems();
    }

    /// <summary>
    /// Empty production for type definition lists.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyTypeDefinitionList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyTypeDefinitionList() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition>.Empty;
        }

        internal static readonly EmptyTypeDefinitionList SharedEmptyTypeDefinitionList = new EmptyTypeDefinitionList();
    }

    /// <summary>
    /// Starts a TypeDefinition list from the definition at symbol 1. UnboxGeneric throws if that
    /// symbol holds another type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SingleTypeDefinitionList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SingleTypeDefinitionList() { }

        public override object Invoke(IParseState parseState)
        {
            TypeDefinition lhs = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TypeDefinition>(parseState.GetInput(1));
            return global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition>.Cons(lhs, global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition>.Empty);
        }

        internal static readonly SingleTypeDefinitionList SharedSingleTypeDefinitionList = new SingleTypeDefinitionList();
    }

    /// <summary>
    /// Prepends the TypeDefinition at symbol 1 to the list at symbol 3. For definitions A, B, C
    /// this yields [C], then [B; C], then [A; B; C].
    /// </summary>
    [global::System.Serializable]
    internal sealed class PrependTypeDefinitionList : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PrependTypeDefinitionList() { }

        public override object Invoke(IParseState parseState)
        {
            TypeDefinition lhs = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<TypeDefinition>(parseState.GetInput(1));
            global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition> lhs2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition>>(parseState.GetInput(3));
            return global::Microsoft.FSharp.Collections.FSharpList<TypeDefinition>.Cons(lhs, lhs2);
        }

        internal static readonly PrependTypeDefinitionList SharedPrependTypeDefinitionList = new PrependTypeDefinitionList();
    }

    /// <summary>
    /// Returns the Property at symbol 2 unchanged. Symbol 1 and any symbols after 2 contribute
    /// nothing to the result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyFromInputTwo : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertyFromInputTwo() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(2));
        }

        internal static readonly PropertyFromInputTwo SharedPropertyFromInputTwo = new PropertyFromInputTwo();
    }

    /// <summary>
    /// Returns PropertyEmpty without reading symbols, giving a Property value for a rule that
    /// matched nothing.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyPropertyAction : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyPropertyAction() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Vallavan.Syntax.Property.PropertyEmpty;
        }

        internal static readonly EmptyPropertyAction SharedEmptyPropertyAction = new EmptyPropertyAction();
    }

    /// <summary>
    /// Unit rule: the value is the Property at symbol 1, returned unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyPassThrough2 : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertyPassThrough2() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(1));
        }

        internal static readonly PropertyPassThrough2 SharedPropertyPassThrough = new PropertyPassThrough2();
    }

    /// <summary>
    /// Joins two Property values at a semicolon. Symbols 1 and 3 become the left and right of a
    /// PropertySequence node, and the T_SEMICOLON position at symbol 2 is stored with them.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertySequenceSemicolon : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertySequenceSemicolon() { }

        public override object Invoke(IParseState parseState)
        {
            global::Vallavan.Syntax.Property prop = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(1));
            global::Vallavan.Syntax.Property prop2 = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(3));
            // The inner parentheses form one tuple argument for NewPropertySequence. Repeated
            // reductions nest these nodes, so p; q; r becomes two sequence nodes whose nesting
            // follows the grammar's recursion.
            return global::Vallavan.Syntax.Property.NewPropertySequence((prop, prop2, TokenPositions.Of(2, "T_SEMICOLON", parseState)));
        }

        internal static readonly PropertySequenceSemicolon SharedPropertySequenceSemicolon = new PropertySequenceSemicolon();
    }

    /// <summary>
    /// Handles a semicolon at symbol 1 followed by a Property at symbol 2.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LeadingPropertySequence : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal LeadingPropertySequence() { }

        public override object Invoke(IParseState parseState)
        {
            global::Vallavan.Syntax.Property prop = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(2));
            // PropertyEmpty fills the left side, so the node has the same three-part shape as in
            // PropertySequenceSemicolon. For example, "; p" becomes Sequence(Empty, p) with the
            // semicolon position from symbol 1.
            return global::Vallavan.Syntax.Property.NewPropertySequence((global::Vallavan.Syntax.Property.PropertyEmpty, prop, TokenPositions.Of(1, "T_SEMICOLON", parseState)));
        }

        internal static readonly LeadingPropertySequence SharedLeadingPropertySequence = new LeadingPropertySequence();
    }

    /// <summary>
    /// Unit rule returning the Property at symbol 1 unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyPassThroughFirst : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertyPassThroughFirst() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(1));
        }

        internal static readonly PropertyPassThroughFirst SharedPropertyPassThroughFirst = new PropertyPassThroughFirst();
    }

    /// <summary>
    /// Builds a property assignment from three symbols. Symbol 1 is the text of a T_TYPE token,
    /// symbol 2 is the equals sign and symbol 3 is the value Identifier.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumLiteralPropertyType : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EnumLiteralPropertyType() { }

        public override object Invoke(IParseState parseState)
        {
            string typeName = (string)(object)parseState.GetInput(1);
            global::Vallavan.Syntax.Identifier val = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(3));
            // The T_TYPE token arrives as a plain string, so an Identifier is built here for it.
            // Its position is taken from symbol 1, and the string is passed through
            // Typex_String.Intern.
            Identifier identifier = new Identifier(Typex_String.Intern(typeName), TokenPosition.Of(1, "T_TYPE", parseState));
            // Three positions, one for each of symbols 1 to 3, paired with the labels
            // PropertyName, T_EQUAL and PropertyValue.
            ImmutableArray<Position> t = TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
            // Only val.Name is kept as the value, also passed through Typex_String.Intern. The
            // value Identifier's own position therefore survives only as the third entry of t.
            return global::Vallavan.Syntax.Property.NewEnumLiteralProperty(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, string, ImmutableArray<Position>>(identifier, Typex_String.Intern(val.Name), t));
        }

        internal static readonly EnumLiteralPropertyType SharedEnumLiteralPropertyType = new EnumLiteralPropertyType();
    }

    /// <summary>
    /// Unit rule returning the Property at symbol 1 unchanged, like PropertyPassThroughFirst.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyPassThroughTwo : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertyPassThroughTwo() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Property>(parseState.GetInput(1));
        }

        internal static readonly PropertyPassThroughTwo SharedPropertyPassThroughTwo = new PropertyPassThroughTwo();
    }

    /// <summary>
    /// Same construction as EnumLiteralPropertyType, except the name Identifier takes the position
    /// of the T_FILEUPLOADACTION token at symbol 1.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumLiteralFileUploadAction : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EnumLiteralFileUploadAction() { }

        public override object Invoke(IParseState parseState)
        {
            string typeName = (string)(object)parseState.GetInput(1);
            global::Vallavan.Syntax.Identifier val = global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<global::Vallavan.Syntax.Identifier>(parseState.GetInput(3));
            Identifier identifier = new Identifier(Typex_String.Intern(typeName), TokenPosition.Of(1, "T_FILEUPLOADACTION", parseState));
            ImmutableArray<Position> t = TokenPositions.Of(1, "PropertyName", 2, "T_EQUAL", 3, "PropertyValue", parseState);
            // The value is stored as the interned Name string, with the three positions from t,
            // just as in EnumLiteralPropertyType.
            return global::Vallavan.Syntax.Property.NewEnumLiteralProperty(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, string, ImmutableArray<Position>>(identifier, Typex_String.Intern(val.Name), t));
        }

        internal static readonly EnumLiteralFileUploadAction SharedEnumLiteralFileUploadAction = new EnumLiteralFileUploadAction();
    }

    /// <summary>
    /// Returns PropertyEmpty without reading symbols, the same value EmptyPropertyAction gives.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyPropertyRule : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EmptyPropertyRule() { }

        public override object Invoke(IParseState parseState)
        {
            return global::Vallavan.Syntax.Property.PropertyEmpty;
        }

        internal static readonly EmptyPropertyRule SharedEmptyPropertyRule = new EmptyPropertyRule();
    }

    [global::System.Serializable]
    internal sealed partial class PropertyFirstValue : global::Microsoft.FSharp.Core.FSharpFunc<IParseState, object>
    {
        /// <summary>
        /// Internal parameterless constructor. DebuggerNonUserCode makes debuggers treat it as
        /// non-user code and step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PropertyFirstValue() { }
    }
}
