/*
 * Wraps raw lexeme text into typed property-value tokens and caches recent lexeme-to-token results
 * in a shared array indexed by hash. Each converter is a stateless FSharpFunc whose Invoke passes
 * its string unchanged to one Parser.token case constructor. The static Instance on each converter
 * lets callers reuse one object instead of allocating a new function per use. TokenPool pairs
 * slotOf with tryGet and put: a caller hashes the lexeme to a slot, tries the cached entry there,
 * and on a miss stores a new PooledToken in that same slot. Entries are published and read with
 * volatile semantics, so a reader sees either the old text-and-token pair or the new one, never a
 * mix of the two.
 */
using System;
using System.Threading;
using Vallavan.Syntax;

[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class LexerHelper {
  /// <summary>
  /// Turns a lexeme into a T_PROPERTYTYPE_STRINGLITERAL token; the text is stored as given, with no
  /// trimming, unquoting or validation here.
  /// </summary>
  [Serializable]
  internal sealed class StringLiteralConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    /// <summary>
    /// The constructor is internal so that Instance is the shared object callers reach for;
    /// DebuggerNonUserCode lets the debugger step over it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringLiteralConverter2() { }

    /// <summary>
    /// Invoke does no checks, so a null or empty Item yields a token carrying that same null or
    /// empty text.
    /// </summary>
    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);

    /// <summary>
    /// Created once during type initialization; the converter has no fields, so sharing it across
    /// threads and callers leaves no state to race on.
    /// </summary>
    internal static readonly LexerHelper.StringLiteralConverter2 Instance =
      new LexerHelper.StringLiteralConverter2();
  }

  /// <summary>
  /// Wraps text as T_PROPERTYTYPE_ENUMLITERAL. Ten other converters below build the same case, so
  /// any of them gives an equal token for equal input.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter2 Instance =
      new LexerHelper.EnumLiteralConverter2();
  }

  /// <summary>
  /// Yields one T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS token for the whole lexeme; the parts are
  /// not split here, so a value such as "A,B" stays a single string.
  /// </summary>
  [Serializable]
  internal sealed class CommaSeparatedEnumLiteralsConverter:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CommaSeparatedEnumLiteralsConverter() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS(Item);

    internal static readonly LexerHelper.CommaSeparatedEnumLiteralsConverter Instance =
      new LexerHelper.CommaSeparatedEnumLiteralsConverter();
  }

  /// <summary>
  /// Builds the same ENUMLITERAL case as EnumLiteralConverter2 but is a distinct type, so the two
  /// Instance values are different objects.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter22:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter22() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter22 Instance =
      new LexerHelper.EnumLiteralConverter22();
  }

  /// <summary>
  /// Builds T_PROPERTYTYPE_LITERALORENUMLITERAL without deciding which of the two the text is; that
  /// choice is left to whatever consumes the token.
  /// </summary>
  [Serializable]
  internal sealed class LiteralOrEnumLiteralConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LiteralOrEnumLiteralConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LITERALORENUMLITERAL(Item);

    internal static readonly LexerHelper.LiteralOrEnumLiteralConverter2 Instance =
      new LexerHelper.LiteralOrEnumLiteralConverter2();
  }

  /// <summary>
  /// ENUMLITERAL wrapper, identical in behaviour to EnumLiteralConverter2.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter3:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter3() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter3 Instance =
      new LexerHelper.EnumLiteralConverter3();
  }

  /// <summary>
  /// Wraps text as T_PROPERTYTYPE_BOOLEAN while keeping it a string; "true", "false" or anything
  /// else is neither parsed nor checked here.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter2 Instance =
      new LexerHelper.BooleanConverter2();
  }

  /// <summary>
  /// ENUMLITERAL wrapper; Item goes straight into the token.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter4:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter4() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter4 Instance =
      new LexerHelper.EnumLiteralConverter4();
  }

  /// <summary>
  /// ENUMLITERAL wrapper with the same Invoke as the other EnumLiteralConverter types.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter5:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter5() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter5 Instance =
      new LexerHelper.EnumLiteralConverter5();
  }

  /// <summary>
  /// ENUMLITERAL wrapper holding no state beyond its singleton.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter6:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter6() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter6 Instance =
      new LexerHelper.EnumLiteralConverter6();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_MEMBERREFERENCE; the referenced member is not looked up or resolved at
  /// this stage, only its text is carried.
  /// </summary>
  [Serializable]
  internal sealed class MemberReferenceConverter:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal MemberReferenceConverter() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);

    internal static readonly LexerHelper.MemberReferenceConverter Instance =
      new LexerHelper.MemberReferenceConverter();
  }

  /// <summary>
  /// BOOLEAN wrapper matching BooleanConverter2, so using one in place of the other changes no
  /// token.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter22:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter22() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter22 Instance =
      new LexerHelper.BooleanConverter22();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_LABEL carrying the raw label text.
  /// </summary>
  [Serializable]
  internal sealed class LabelConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LabelConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LABEL(Item);

    internal static readonly LexerHelper.LabelConverter2 Instance =
      new LexerHelper.LabelConverter2();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_MULTILANGUAGE; the text is not split into per-language parts here.
  /// </summary>
  [Serializable]
  internal sealed class MultiLanguageConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal MultiLanguageConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);

    internal static readonly LexerHelper.MultiLanguageConverter2 Instance =
      new LexerHelper.MultiLanguageConverter2();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_INT32LITERAL but keeps the digits as a string, so an out-of-range value
  /// such as "99999999999" is not rejected by this converter.
  /// </summary>
  [Serializable]
  internal sealed class Int32LiteralConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal Int32LiteralConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);

    internal static readonly LexerHelper.Int32LiteralConverter2 Instance =
      new LexerHelper.Int32LiteralConverter2();
  }

  /// <summary>
  /// ENUMLITERAL wrapper.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter7:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter7() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter7 Instance =
      new LexerHelper.EnumLiteralConverter7();
  }

  /// <summary>
  /// ENUMLITERAL wrapper, same output as EnumLiteralConverter2 for the same text.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter8:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter8() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter8 Instance =
      new LexerHelper.EnumLiteralConverter8();
  }

  /// <summary>
  /// BOOLEAN wrapper; like the other Boolean converters it does not normalize letter case.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter3:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter3() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter3 Instance =
      new LexerHelper.BooleanConverter3();
  }

  /// <summary>
  /// BOOLEAN wrapper with the same output as BooleanConverter2.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter4:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter4() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter4 Instance =
      new LexerHelper.BooleanConverter4();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS holding the full lexeme, however many
  /// implementations it lists.
  /// </summary>
  [Serializable]
  internal sealed class InterfaceImplementationsConverter:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal InterfaceImplementationsConverter() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS(Item);

    internal static readonly LexerHelper.InterfaceImplementationsConverter Instance =
      new LexerHelper.InterfaceImplementationsConverter();
  }

  /// <summary>
  /// ENUMLITERAL wrapper.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter9:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter9() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter9 Instance =
      new LexerHelper.EnumLiteralConverter9();
  }

  /// <summary>
  /// ENUMLITERAL wrapper; equal input gives an equal token to the other enum converters.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter10:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter10() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter10 Instance =
      new LexerHelper.EnumLiteralConverter10();
  }

  /// <summary>
  /// BOOLEAN wrapper.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter5:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter5() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter5 Instance =
      new LexerHelper.BooleanConverter5();
  }

  /// <summary>
  /// BOOLEAN wrapper; the string is passed through untouched.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter6:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter6() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter6 Instance =
      new LexerHelper.BooleanConverter6();
  }

  /// <summary>
  /// BOOLEAN wrapper.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter7:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter7() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter7 Instance =
      new LexerHelper.BooleanConverter7();
  }

  /// <summary>
  /// BOOLEAN wrapper, interchangeable with the other Boolean converters.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter8:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter8() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter8 Instance =
      new LexerHelper.BooleanConverter8();
  }

  /// <summary>
  /// BOOLEAN wrapper.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter9:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter9() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter9 Instance =
      new LexerHelper.BooleanConverter9();
  }

  /// <summary>
  /// BOOLEAN wrapper; no parsing of the value happens here.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter10:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter10() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter10 Instance =
      new LexerHelper.BooleanConverter10();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL as one token for the whole list text.
  /// </summary>
  [Serializable]
  internal sealed class CommaSeparatedIdentifierOrLiteralConverter:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CommaSeparatedIdentifierOrLiteralConverter() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL(Item);

    internal static readonly LexerHelper.CommaSeparatedIdentifierOrLiteralConverter Instance =
      new LexerHelper.CommaSeparatedIdentifierOrLiteralConverter();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_LITERAL; unlike LiteralOrEnumLiteralConverter2, the token case itself
  /// fixes the value as a literal.
  /// </summary>
  [Serializable]
  internal sealed class LiteralConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LiteralConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LITERAL(Item);

    internal static readonly LexerHelper.LiteralConverter2 Instance =
      new LexerHelper.LiteralConverter2();
  }

  /// <summary>
  /// BOOLEAN wrapper.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter11:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter11() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter11 Instance =
      new LexerHelper.BooleanConverter11();
  }

  /// <summary>
  /// BOOLEAN wrapper, same output as BooleanConverter2.
  /// </summary>
  [Serializable]
  internal sealed class BooleanConverter12:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal BooleanConverter12() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);

    internal static readonly LexerHelper.BooleanConverter12 Instance =
      new LexerHelper.BooleanConverter12();
  }

  /// <summary>
  /// Yields T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION; the expression text is neither parsed nor
  /// evaluated here.
  /// </summary>
  [Serializable]
  internal sealed class ClientSideBooleanExpressionConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ClientSideBooleanExpressionConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(Item);

    internal static readonly LexerHelper.ClientSideBooleanExpressionConverter2 Instance =
      new LexerHelper.ClientSideBooleanExpressionConverter2();
  }

  /// <summary>
  /// INT32LITERAL wrapper with the same output as Int32LiteralConverter2.
  /// </summary>
  [Serializable]
  internal sealed class Int32LiteralConverter22:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal Int32LiteralConverter22() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);

    internal static readonly LexerHelper.Int32LiteralConverter22 Instance =
      new LexerHelper.Int32LiteralConverter22();
  }

  /// <summary>
  /// STRINGLITERAL wrapper matching StringLiteralConverter2.
  /// </summary>
  [Serializable]
  internal sealed class StringLiteralConverter22:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringLiteralConverter22() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);

    internal static readonly LexerHelper.StringLiteralConverter22 Instance =
      new LexerHelper.StringLiteralConverter22();
  }

  /// <summary>
  /// MEMBERREFERENCE wrapper matching MemberReferenceConverter.
  /// </summary>
  [Serializable]
  internal sealed class MemberReferenceConverter2:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal MemberReferenceConverter2() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);

    internal static readonly LexerHelper.MemberReferenceConverter2 Instance =
      new LexerHelper.MemberReferenceConverter2();
  }

  /// <summary>
  /// STRINGLITERAL wrapper.
  /// </summary>
  [Serializable]
  internal sealed class StringLiteralConverter3:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringLiteralConverter3() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);

    internal static readonly LexerHelper.StringLiteralConverter3 Instance =
      new LexerHelper.StringLiteralConverter3();
  }

  /// <summary>
  /// ENUMLITERAL wrapper, the last of the eleven that build this case.
  /// </summary>
  [Serializable]
  internal sealed class EnumLiteralConverter11:Microsoft.FSharp.Core.FSharpFunc<string,
                                                            Vallavan.Syntax.Parser.token> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EnumLiteralConverter11() { }

    public override Vallavan.Syntax.Parser.token Invoke(string Item) =>
      Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

    internal static readonly LexerHelper.EnumLiteralConverter11 Instance =
      new LexerHelper.EnumLiteralConverter11();
  }

  /// <summary>
  /// A cache with one entry per slot and no chaining. RequireQualifiedAccess means F# callers must
  /// write TokenPool.tryGet and not open the module.
  /// </summary>
  [Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  internal static class TokenPool {
    /// <summary>
    /// Each access reads ParserRuntime.LexerKeywords.TokenPool again rather than keeping a copy, so
    /// every caller shares one array; its length must be a positive power of two for the mask in
    /// slotOf to cover every index.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static LexerHelper.PooledToken[] slots => ParserRuntime.LexerKeywords.TokenPool;

    /// <summary>
    /// Uses the span overload of string.GetHashCode so no string is allocated to find a slot;
    /// within one process equal text gives an equal hash, so put and tryGet agree. Subtraction
    /// binds tighter than &amp;, so this is hash &amp; (Length - 1). Example: Length 8 gives mask
    /// 7, and hash 43 gives 43 &amp; 7 = 3; a negative hash also lands in 0..7 because the mask
    /// clears the sign bit. String hashes vary between runs, so slot numbers are not stable across
    /// processes.
    /// </summary>
    internal static int slotOf(ReadOnlySpan<char> lexeme) =>
      string.GetHashCode(lexeme) &
      slots.Length - 1;

    /// <summary>
    /// The slot must come from slotOf for the same lexeme; an index outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] {1, 1})]
    internal static Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.Parser.token> tryGet(
      int slot,
      ReadOnlySpan<char> lexeme) {
      // Volatile.Read pairs with the Volatile.Write in put, so a PooledToken seen here already has
      // its text and token set. Reading the reference once into p keeps both fields checked below
      // from the same entry, even if another thread replaces the slot meanwhile.
      LexerHelper.PooledToken p =
        Volatile.Read(
          ref
          LexerHelper.TokenPool.slots[slot]);
      // An empty slot and a slot holding a different lexeme with the same index both return
      // ValueNone, so a collision behaves as a plain miss. The comparison is ordinal, character by
      // character, so "Foo" and "foo" are different entries.
      return
        !object.ReferenceEquals(
          p,
          null) &&
        MemoryExtensions.SequenceEqual(
          lexeme,
          MemoryExtensions.AsSpan(
            p.text))
          ? Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.Parser.token>.NewValueSome(
            p.token)
          : Microsoft.FSharp.Core
              .FSharpValueOption<Vallavan.Syntax.Parser.token>.ValueNone;
    }

    /// <summary>
    /// Overwrites whatever entry the slot held, so when two lexemes share a slot the later put
    /// evicts the earlier, and lookups of the evicted text miss until it is stored again. Each call
    /// builds a new PooledToken and sets it up fully before Volatile.Write publishes it, which is
    /// why readers never see a half-filled entry.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] {1, 1, 1})]
    internal static void
      put(int slot, string text, Vallavan.Syntax.Parser.token token) { Volatile.Write(
        ref LexerHelper.TokenPool.slots[slot],
        new LexerHelper.PooledToken { text = text, token = token }); }
  }

  /// <summary>
  /// Holds one cached lexeme and the token made from it. Keeping both in one object lets a single
  /// reference swap replace them together; two parallel arrays could be observed out of step.
  /// </summary>
  [Serializable]
  [Microsoft.FSharp.Core.SealedAttribute]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  internal sealed class PooledToken {
    /// <summary>
    /// Assigned only in put's object initializer before publication; a later write to an entry
    /// already in the array would not be ordered by put's Volatile.Write.
    /// </summary>
    internal Vallavan.Syntax.Parser.token token;

    /// <summary>
    /// The exact text that tryGet compares against a lookup; the cached token is returned only when
    /// this matches the lexeme character for character.
    /// </summary>
    internal string text;
  }
}
