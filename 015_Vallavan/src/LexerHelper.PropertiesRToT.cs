/*
 * Wraps parser token constructors for property values as reusable F# function objects, so lexer
 * code can pass a `string -> token` function to F# code that expects one. Every nested class
 * derives from FSharpFunc<string, token> and overrides Invoke to pass its string argument,
 * unchanged, to one T_PROPERTYTYPE_ union case factory of the parser's token type. No class has
 * instance fields, so each one exposes a single static readonly Instance, created when the class
 * is first initialised and shared by all callers. Several classes build the same case, so the
 * token a caller gets depends only on which Instance it picked. No call order is needed beyond
 * reading Instance before invoking it.
 */
using System;
using Microsoft.FSharp.Core;

public static partial class LexerHelper {
    /// <summary>
    /// Marked serializable so a value that holds this function object can be serialized with it.
    /// The class has no fields of its own, so a deserialized copy behaves like Instance even though
    /// it is a different object.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class StringLiteralConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        /// <summary>
        /// DebuggerNonUserCode lets the debugger step over this empty constructor. Making it
        /// internal keeps code outside the assembly from creating more instances, but code inside
        /// the assembly still can.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StringLiteralConverter() {}
        /// <summary>
        /// F# runs Invoke when it applies the function, as in `f s`. For example, Invoke("abc")
        /// returns a T_PROPERTYTYPE_STRINGLITERAL token carrying "abc". The text is forwarded as it
        /// is: no trimming, no unquoting, and no check for null or empty input happens here.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }
        
        /// <summary>
        /// Built once during type initialisation and never replaced, because it is readonly. Reuse
        /// this object rather than constructing a new converter for every token.
        /// </summary>
        internal static readonly global::LexerHelper.StringLiteralConverter Instance = new global::LexerHelper.StringLiteralConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverter() {}
        /// <summary>
        /// Returns the ENUMLITERAL case. For example, Invoke("Left") gives
        /// T_PROPERTYTYPE_ENUMLITERAL holding "Left". Nothing here checks the value against a list
        /// of allowed members.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        /// <summary>
        /// EnumLiteralConverter is the first of nine classes whose Invoke builds the ENUMLITERAL
        /// case, and this is its one shared object.
        /// </summary>
        internal static readonly global::LexerHelper.EnumLiteralConverter Instance = new global::LexerHelper.EnumLiteralConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class StringLiteralConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StringLiteralConverterTwo() {}
        /// <summary>
        /// Builds the same STRINGLITERAL case as StringLiteralConverter, but as a separate type.
        /// The two Instance fields are therefore never reference-equal, although both give equal
        /// tokens for equal input.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.StringLiteralConverterTwo Instance = new global::LexerHelper.StringLiteralConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class StringLiteralConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StringLiteralConverterThree() {}
        /// <summary>
        /// Another STRINGLITERAL mapping. If you retarget this class to another case, only callers
        /// that picked StringLiteralConverterThree.Instance are affected, not those using the other
        /// string converters.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.StringLiteralConverterThree Instance = new global::LexerHelper.StringLiteralConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverter() {}
        /// <summary>
        /// Wraps the text in the BOOLEAN case without parsing it. Invoke("Yes") and Invoke("true")
        /// both produce T_PROPERTYTYPE_BOOLEAN tokens that keep their original spelling, because no
        /// conversion to bool happens in this method.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        /// <summary>
        /// BooleanConverter is the first of thirteen classes that map to the BOOLEAN case. Each of
        /// those classes keeps its own separate Instance.
        /// </summary>
        internal static readonly global::LexerHelper.BooleanConverter Instance = new global::LexerHelper.BooleanConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class StringLiteralConverterFour : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StringLiteralConverterFour() {}
        /// <summary>
        /// The fourth of five STRINGLITERAL converters. Its output cannot be told apart from theirs
        /// by the token case alone.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.StringLiteralConverterFour Instance = new global::LexerHelper.StringLiteralConverterFour();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterTwo() {}
        /// <summary>
        /// Same BOOLEAN mapping as BooleanConverter. For example, Invoke("No") yields
        /// T_PROPERTYTYPE_BOOLEAN carrying "No", and the text is not normalised to a fixed casing.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterTwo Instance = new global::LexerHelper.BooleanConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class CommaSeparatedFieldsConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal CommaSeparatedFieldsConverter() {}
        /// <summary>
        /// The whole text, commas included, becomes one COMMASEPARATEDFIELDS token. Invoke("A,B,C")
        /// yields a single token holding "A,B,C", not three tokens, because no splitting happens
        /// here.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(Item);
        }
        
        internal static readonly global::LexerHelper.CommaSeparatedFieldsConverter Instance = new global::LexerHelper.CommaSeparatedFieldsConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class LabelConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal LabelConverter() {}
        /// <summary>
        /// Produces the LABEL case from the raw text. Whatever quoting or escaping the input
        /// carries stays inside the token's string.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LABEL(Item);
        }
        
        internal static readonly global::LexerHelper.LabelConverter Instance = new global::LexerHelper.LabelConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class MultiLanguageConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal MultiLanguageConverter() {}
        /// <summary>
        /// Produces the MULTILANGUAGE case. A value such as "ENU=Name;DEU=Name" is kept as one
        /// string and is not split per language here.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }
        
        internal static readonly global::LexerHelper.MultiLanguageConverter Instance = new global::LexerHelper.MultiLanguageConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class Int32LiteralConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal Int32LiteralConverter() {}
        /// <summary>
        /// The argument stays a string even though the token is for integers. Invoke("42") carries
        /// "42", and text outside Int32 range, such as "99999999999", is neither rejected nor
        /// converted by this method.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.Int32LiteralConverter Instance = new global::LexerHelper.Int32LiteralConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class Int32LiteralConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal Int32LiteralConverterTwo() {}
        /// <summary>
        /// A second INT32LITERAL converter. Like the first, it passes the digits through as text,
        /// so a leading sign or leading zeros, as in "-007", are kept exactly as given.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.Int32LiteralConverterTwo Instance = new global::LexerHelper.Int32LiteralConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterTwo() {}
        /// <summary>
        /// The second of nine ENUMLITERAL converters. Its Invoke body matches
        /// EnumLiteralConverter's line for line.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterTwo Instance = new global::LexerHelper.EnumLiteralConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterThree() {}
        /// <summary>
        /// BOOLEAN mapping again. Invoke("") would pass the empty string straight to the factory,
        /// because nothing in Invoke treats empty input specially.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterThree Instance = new global::LexerHelper.BooleanConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class ReferenceConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ReferenceConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Produces the REFERENCE case. This case differs from OBJECTREFERENCE, which
            // ObjectReferenceConverter builds, so choosing the wrong Instance changes the token
            // kind the parser receives.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_REFERENCE(Item);
        }
        
        internal static readonly global::LexerHelper.ReferenceConverter Instance = new global::LexerHelper.ReferenceConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterThree() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The third ENUMLITERAL converter. It is stateless, so one shared Instance gives the
            // same result for the same input on every call.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterThree Instance = new global::LexerHelper.EnumLiteralConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class Int32LiteralConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal Int32LiteralConverterThree() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The third of four INT32LITERAL converters. It still forwards text only, so "0x1F" is
            // carried as written.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.Int32LiteralConverterThree Instance = new global::LexerHelper.Int32LiteralConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class ObjectReferenceConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ObjectReferenceConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds OBJECTREFERENCE. The only class in this group that targets this case is
            // ObjectReferenceConverter.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_OBJECTREFERENCE(Item);
        }
        
        internal static readonly global::LexerHelper.ObjectReferenceConverter Instance = new global::LexerHelper.ObjectReferenceConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class TableFilterConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableFilterConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds the TABLEFILTER case. The filter text, including spaces and operators,
            // reaches the token in one piece.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLEFILTER(Item);
        }
        
        internal static readonly global::LexerHelper.TableFilterConverter Instance = new global::LexerHelper.TableFilterConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterFour : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterFour() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The fourth ENUMLITERAL converter. Each call creates a fresh token value, while the
            // converter object itself is reused.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterFour Instance = new global::LexerHelper.EnumLiteralConverterFour();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterFour : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterFour() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The fourth BOOLEAN converter. Switching the case it returns would change only the
            // tokens made through BooleanConverterFour.Instance.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterFour Instance = new global::LexerHelper.BooleanConverterFour();
    }
    
    [global::System.Serializable()]
    internal sealed class TableViewConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableViewConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds TABLEVIEW, the first of three classes that target that case.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLEVIEW(Item);
        }
        
        /// <summary>
        /// Like every Instance here, it is read-only after type initialisation, so callers cannot
        /// replace the function through this field.
        /// </summary>
        internal static readonly global::LexerHelper.TableViewConverter Instance = new global::LexerHelper.TableViewConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterFive : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterFive() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The fifth BOOLEAN converter. Invoke("TRUE") keeps the upper-case spelling in the
            // token.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterFive Instance = new global::LexerHelper.BooleanConverterFive();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterFive : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterFive() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The fifth ENUMLITERAL converter, with the same pass-through behaviour as the others
            // of its kind.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterFive Instance = new global::LexerHelper.EnumLiteralConverterFive();
    }
    
    [global::System.Serializable()]
    internal sealed class CommaSeparatedStringsConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal CommaSeparatedStringsConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds COMMASEPARATEDSTRINGS, a case separate from COMMASEPARATEDFIELDS. For
            // example, Invoke("a,b") through this class and through CommaSeparatedFieldsConverter
            // gives two different token kinds holding the same text.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(Item);
        }
        
        internal static readonly global::LexerHelper.CommaSeparatedStringsConverter Instance = new global::LexerHelper.CommaSeparatedStringsConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterSix : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterSix() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The sixth BOOLEAN converter. Invoke receives exactly one string per call, because
            // FSharpFunc<string, token> takes a single argument.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterSix Instance = new global::LexerHelper.BooleanConverterSix();
    }
    
    [global::System.Serializable()]
    internal sealed class LiteralConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal LiteralConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds the plain LITERAL case, which is separate from STRINGLITERAL and from
            // LITERALORENUMLITERAL. The case is chosen by this class, not by the content of the
            // text.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.LiteralConverter Instance = new global::LexerHelper.LiteralConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterSix : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterSix() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The sixth ENUMLITERAL converter. It can be passed anywhere an F# `string -> token`
            // value is accepted.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterSix Instance = new global::LexerHelper.EnumLiteralConverterSix();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterSeven : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterSeven() {}
        /// <summary>
        /// The seventh BOOLEAN converter. Its body matches BooleanConverter's.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterSeven Instance = new global::LexerHelper.BooleanConverterSeven();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterEight : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterEight() {}
        /// <summary>
        /// The eighth BOOLEAN converter. For example, Invoke("Yes") returns a token equal by case
        /// and payload to the one from BooleanConverterSeven.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterEight Instance = new global::LexerHelper.BooleanConverterEight();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterNine : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterNine() {}
        /// <summary>
        /// The ninth BOOLEAN converter. It holds no state between calls, so the order in which
        /// converters are invoked does not change their results.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterNine Instance = new global::LexerHelper.BooleanConverterNine();
    }
    
    [global::System.Serializable()]
    internal sealed class ClientSideBooleanExpressionConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ClientSideBooleanExpressionConverter() {}
        /// <summary>
        /// Builds CLIENTSIDEBOOLEANEXPRESSION rather than BOOLEAN. Expression text such as "A AND
        /// B" stays one unparsed string inside the token.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(Item);
        }
        
        internal static readonly global::LexerHelper.ClientSideBooleanExpressionConverter Instance = new global::LexerHelper.ClientSideBooleanExpressionConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterTen : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterTen() {}
        /// <summary>
        /// The tenth BOOLEAN converter. Like the others, it forwards null or empty input to the
        /// factory without a check.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterTen Instance = new global::LexerHelper.BooleanConverterTen();
    }
    
    [global::System.Serializable()]
    internal sealed class Int32LiteralConverterFour : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal Int32LiteralConverterFour() {}
        /// <summary>
        /// The last of the four INT32LITERAL converters. Digits reach the token as the same string
        /// object that was passed in.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.Int32LiteralConverterFour Instance = new global::LexerHelper.Int32LiteralConverterFour();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterEleven : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterEleven() {}
        /// <summary>
        /// The eleventh BOOLEAN converter, with the same single-call body as the rest.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterEleven Instance = new global::LexerHelper.BooleanConverterEleven();
    }
    
    [global::System.Serializable()]
    internal sealed class ReferenceConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ReferenceConverterTwo() {}
        /// <summary>
        /// The second of three REFERENCE converters. It returns the same case as
        /// ReferenceConverter.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_REFERENCE(Item);
        }
        
        internal static readonly global::LexerHelper.ReferenceConverterTwo Instance = new global::LexerHelper.ReferenceConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterTwelve : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterTwelve() {}
        /// <summary>
        /// The twelfth BOOLEAN converter. Its token carries whatever spelling the caller supplied.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterTwelve Instance = new global::LexerHelper.BooleanConverterTwelve();
    }
    
    [global::System.Serializable()]
    internal sealed class TableViewConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableViewConverterTwo() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The second TABLEVIEW converter. The view text is handed on whole.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLEVIEW(Item);
        }
        
        internal static readonly global::LexerHelper.TableViewConverterTwo Instance = new global::LexerHelper.TableViewConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterSeven : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterSeven() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The seventh ENUMLITERAL converter. Invoke("None") yields T_PROPERTYTYPE_ENUMLITERAL
            // carrying "None", not an empty value.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterSeven Instance = new global::LexerHelper.EnumLiteralConverterSeven();
    }
    
    [global::System.Serializable()]
    internal sealed class CommaSeparatedFieldsConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal CommaSeparatedFieldsConverterTwo() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The second of three COMMASEPARATEDFIELDS converters. It does not split on commas
            // either.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(Item);
        }
        
        internal static readonly global::LexerHelper.CommaSeparatedFieldsConverterTwo Instance = new global::LexerHelper.CommaSeparatedFieldsConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterEight : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterEight() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The eighth ENUMLITERAL converter, returning the same case as the other enum
            // converters.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterEight Instance = new global::LexerHelper.EnumLiteralConverterEight();
    }
    
    [global::System.Serializable()]
    internal sealed class BooleanConverterThirteen : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal BooleanConverterThirteen() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The thirteenth and last BOOLEAN converter in this class.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }
        
        internal static readonly global::LexerHelper.BooleanConverterThirteen Instance = new global::LexerHelper.BooleanConverterThirteen();
    }
    
    [global::System.Serializable()]
    internal sealed class StringLiteralConverterFive : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StringLiteralConverterFive() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The fifth and last STRINGLITERAL converter. A string containing embedded quotes
            // passes through unchanged.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.StringLiteralConverterFive Instance = new global::LexerHelper.StringLiteralConverterFive();
    }
    
    [global::System.Serializable()]
    internal sealed class EnumLiteralConverterNine : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal EnumLiteralConverterNine() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The ninth and last ENUMLITERAL converter.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.EnumLiteralConverterNine Instance = new global::LexerHelper.EnumLiteralConverterNine();
    }
    
    [global::System.Serializable()]
    internal sealed class StyleExpressionConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal StyleExpressionConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds STYLEEXPRESSION. Only StyleExpressionConverter targets this case, and the
            // expression stays unparsed text.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_STYLEEXPRESSION(Item);
        }
        
        internal static readonly global::LexerHelper.StyleExpressionConverter Instance = new global::LexerHelper.StyleExpressionConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class CommaSeparatedStringsConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal CommaSeparatedStringsConverterTwo() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The second COMMASEPARATEDSTRINGS converter. Invoke("x, y") keeps the space after the
            // comma.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(Item);
        }
        
        internal static readonly global::LexerHelper.CommaSeparatedStringsConverterTwo Instance = new global::LexerHelper.CommaSeparatedStringsConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class TableFilterConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableFilterConverterTwo() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The second TABLEFILTER converter, matching TableFilterConverter's result for the
            // same input.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLEFILTER(Item);
        }
        
        internal static readonly global::LexerHelper.TableFilterConverterTwo Instance = new global::LexerHelper.TableFilterConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class TableViewConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableViewConverterThree() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // The third TABLEVIEW converter.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLEVIEW(Item);
        }
        
        internal static readonly global::LexerHelper.TableViewConverterThree Instance = new global::LexerHelper.TableViewConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class LiteralOrEnumLiteralConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal LiteralOrEnumLiteralConverter() {}
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            // Builds LITERALORENUMLITERAL, a single case that the token type keeps apart from both
            // LITERAL and ENUMLITERAL. This class does not try to decide which of the two the text
            // is.
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LITERALORENUMLITERAL(Item);
        }
        
        internal static readonly global::LexerHelper.LiteralOrEnumLiteralConverter Instance = new global::LexerHelper.LiteralOrEnumLiteralConverter();
    }
    
    [global::System.Serializable()]
    internal sealed class CommaSeparatedFieldsConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal CommaSeparatedFieldsConverterThree() {}
        /// <summary>
        /// The third COMMASEPARATEDFIELDS converter.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(Item);
        }
        
        internal static readonly global::LexerHelper.CommaSeparatedFieldsConverterThree Instance = new global::LexerHelper.CommaSeparatedFieldsConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class LabelConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal LabelConverterTwo() {}
        /// <summary>
        /// The second LABEL converter, returning the same case as LabelConverter.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_LABEL(Item);
        }
        
        internal static readonly global::LexerHelper.LabelConverterTwo Instance = new global::LexerHelper.LabelConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class MultiLanguageConverterTwo : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal MultiLanguageConverterTwo() {}
        /// <summary>
        /// The second MULTILANGUAGE converter. The multi-language text remains a single string.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }
        
        internal static readonly global::LexerHelper.MultiLanguageConverterTwo Instance = new global::LexerHelper.MultiLanguageConverterTwo();
    }
    
    [global::System.Serializable()]
    internal sealed class ReferenceConverterThree : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal ReferenceConverterThree() {}
        /// <summary>
        /// The third REFERENCE converter.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_REFERENCE(Item);
        }
        
        internal static readonly global::LexerHelper.ReferenceConverterThree Instance = new global::LexerHelper.ReferenceConverterThree();
    }
    
    [global::System.Serializable()]
    internal sealed class TableRelationConverter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.Parser.token> {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        internal TableRelationConverter() {}
        /// <summary>
        /// Builds TABLERELATION, the only case here targeted by TableRelationConverter alone.
        /// Relation text such as "Customer.No." is kept verbatim.
        /// </summary>
        public override global::Vallavan.Syntax.Parser.token Invoke(string Item) {
            return global::Vallavan.Syntax.Parser.token.NewT_PROPERTYTYPE_TABLERELATION(Item);
        }
        
        /// <summary>
        /// Shared object for the TABLERELATION mapping. Like the other Instance fields, it is
        /// created on first use of this class and stays the same for the life of the application
        /// domain.
        /// </summary>
        internal static readonly global::LexerHelper.TableRelationConverter Instance = new global::LexerHelper.TableRelationConverter();
    }
}
