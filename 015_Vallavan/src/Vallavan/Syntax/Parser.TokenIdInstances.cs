#pragma warning disable 1591

namespace Vallavan.Syntax
{
  using System;

  using Microsoft.FSharp.Core;

public static partial class Parser {
    public sealed partial class tokenId : IEquatable<Parser.tokenId>, System.Collections.IStructuralEquatable, IComparable<Parser.tokenId>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// T_PLUSEQ takes 0, the lowest argument in the run. Each later field passes exactly one
        /// more than the field above it, so a field's argument equals its position counted from
        /// zero. The DebuggerBrowsable attribute with state Never appears on every field here and
        /// hides the member from debugger variable and watch windows, so 218 static entries do not
        /// crowd the view of a tokenId value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PLUSEQ = new Parser.tokenId(0);
        /// <summary>
        /// As a static readonly field, T_MINUSEQ is assigned once during tokenId's static
        /// initialization and cannot be reassigned later. Only the reference is fixed; what the
        /// instance itself exposes is up to tokenId. Within this one partial part, C# runs static
        /// field initializers in textual order, so the instance for 0 exists before the one for 1
        /// is created.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MINUSEQ = new Parser.tokenId(1);
        /// <summary>
        /// T_MULTEQ (2) and, below it, T_DIVEQ (3) complete the opening block of four fields
        /// numbered 0 through 3. C# does not fix the order of static initializers across separate
        /// partial parts of a class. An initializer in another part of tokenId that reads these
        /// fields during static initialization may therefore find them still null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MULTEQ = new Parser.tokenId(2);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DIVEQ = new Parser.tokenId(3);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_COLON = new Parser.tokenId(4);
        /// <summary>
        /// T_COLONCOLON (5) directly follows T_COLON (4), just as T_DOTDOT (30) directly follows
        /// T_DOT (29) further down. Each such pair is adjacent only because of where the lines are
        /// placed, since every argument here is written out by hand.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_COLONCOLON = new Parser.tokenId(5);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_BAR = new Parser.tokenId(6);
        /// <summary>
        /// T_BAR (6), T_AMPERSAND (7) and T_QUESTIONMARK (8) each get a separate object from new,
        /// so no two fields in this file ever refer to the same instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_AMPERSAND = new Parser.tokenId(7);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_QUESTIONMARK = new Parser.tokenId(8);
        /// <summary>
        /// T_LCURLY (9) and T_RCURLY (10) are adjacent, and so are T_LPAR (15) and T_RPAR (16). The
        /// square-bracket kinds are not adjacent, because T_ANNOTATION_LBRACK (18) sits between
        /// T_LBRACK (17) and T_RBRACK (19). Adding one to an opening kind's number reaches its
        /// closing partner for braces and parentheses only: 17 + 1 gives 18, not 19.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LCURLY = new Parser.tokenId(9);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_RCURLY = new Parser.tokenId(10);
        /// <summary>
        /// T_EQUAL receives 11, apart from T_ASSIGN at 25 and T_NOTEQUAL at 26. The three are
        /// distinct objects with distinct arguments, even though all three sit among the symbol
        /// tokens.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EQUAL = new Parser.tokenId(11);
        /// <summary>
        /// T_LT (12) and T_GT (13) lie far from T_LE (27) and T_GT's counterpart T_GE (28). The
        /// span 12 to 28 also holds T_SEMICOLON, the parentheses, the brackets and the arithmetic
        /// kinds. Selecting just these four kinds therefore takes four separate tests, not one
        /// numeric range.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LT = new Parser.tokenId(12);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_GT = new Parser.tokenId(13);
        /// <summary>
        /// T_SEMICOLON takes 14, between the angle-bracket kinds at 12 and 13 and T_LPAR at 15.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SEMICOLON = new Parser.tokenId(14);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LPAR = new Parser.tokenId(15);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_RPAR = new Parser.tokenId(16);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LBRACK = new Parser.tokenId(17);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ANNOTATION_LBRACK = new Parser.tokenId(18);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_RBRACK = new Parser.tokenId(19);
        /// <summary>
        /// T_PLUS (20), T_MINUS (21), T_MULT (22) and T_FSLASH (23) form a contiguous block of
        /// four, in the same order as the block at 0 through 3. Subtracting 20 maps each onto the
        /// field at the same position there. For example, T_MULT's 22 minus 20 is 2, which is
        /// T_MULTEQ's argument.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PLUS = new Parser.tokenId(20);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MINUS = new Parser.tokenId(21);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MULT = new Parser.tokenId(22);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FSLASH = new Parser.tokenId(23);
        /// <summary>
        /// T_COMMA takes 24, directly after T_FSLASH and before T_ASSIGN.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_COMMA = new Parser.tokenId(24);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ASSIGN = new Parser.tokenId(25);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_NOTEQUAL = new Parser.tokenId(26);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LE = new Parser.tokenId(27);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_GE = new Parser.tokenId(28);
        /// <summary>
        /// T_DOT (29) and T_DOTDOT (30) are the last two symbol tokens. The field after them,
        /// numbered 31, opens the T_PROPERTYTYPE_ block.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DOT = new Parser.tokenId(29);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DOTDOT = new Parser.tokenId(30);
        /// <summary>
        /// T_PROPERTYTYPE_TEXTEXPRESSION opens a block of 35 fields numbered 31 through 65. Their
        /// suffixes run in descending character order, from TEXTEXPRESSION down to BOOLEAN. A new
        /// member placed by that order lands inside the block, and every field below it would need
        /// its argument raised by one to keep the run free of gaps and repeats.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_TEXTEXPRESSION = new Parser.tokenId(31);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_TABLEVIEW = new Parser.tokenId(32);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_TABLERELATION = new Parser.tokenId(33);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_TABLEFILTER = new Parser.tokenId(34);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_STYLEEXPRESSION = new Parser.tokenId(35);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_STRINGLITERAL = new Parser.tokenId(36);
        /// <summary>
        /// T_PROPERTYTYPE_REFERENCE (37) is kept separate from PAGEFIELDREFERENCE (39),
        /// OBJECTREFERENCE (42) and MEMBERREFERENCE (44). Each has its own instance, and no shared
        /// number marks them as a group.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_REFERENCE = new Parser.tokenId(37);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_PERMISSION = new Parser.tokenId(38);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_PAGEFIELDREFERENCE = new Parser.tokenId(39);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_ORDERBY = new Parser.tokenId(40);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_OPTIONVALUES = new Parser.tokenId(41);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_OBJECTREFERENCE = new Parser.tokenId(42);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_MULTILANGUAGE = new Parser.tokenId(43);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_MEMBERREFERENCE = new Parser.tokenId(44);
        /// <summary>
        /// T_PROPERTYTYPE_LITERALORENUMLITERAL (45) comes before T_PROPERTYTYPE_LITERAL (46)
        /// because, under descending order, the longer of two names sharing a prefix sorts first.
        /// LABELORENUMLITERAL (47) and LABEL (48) follow the same rule.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_LITERALORENUMLITERAL = new Parser.tokenId(45);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_LITERAL = new Parser.tokenId(46);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_LABELORENUMLITERAL = new Parser.tokenId(47);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_LABEL = new Parser.tokenId(48);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS = new Parser.tokenId(49);
        /// <summary>
        /// T_PROPERTYTYPE_INTEGEREXPRESSION (50) precedes INT32LITERAL (51), since comparing
        /// character codes puts the letter E above the digit 3. INTERFACEIMPLEMENTATIONS at 49 sits
        /// above both because R is above G.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_INTEGEREXPRESSION = new Parser.tokenId(50);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_INT32LITERAL = new Parser.tokenId(51);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_IMAGE = new Parser.tokenId(52);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_FILTERS = new Parser.tokenId(53);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_ENUMLITERAL = new Parser.tokenId(54);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_DECIMALPLACES = new Parser.tokenId(55);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_DATAITEMLINK = new Parser.tokenId(56);
        /// <summary>
        /// T_PROPERTYTYPE_COMMASEPARATEDSTRINGS (57) starts six COMMASEPARATED kinds that end at
        /// COMMASEPARATEDENUMLITERALS (62). They are the only contiguous run in this file sharing
        /// that prefix, so 57 to 62 selects exactly those six.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDSTRINGS = new Parser.tokenId(57);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDREFERENCES = new Parser.tokenId(58);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL = new Parser.tokenId(59);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST = new Parser.tokenId(60);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDFIELDS = new Parser.tokenId(61);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS = new Parser.tokenId(62);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION = new Parser.tokenId(63);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_CALCFORMULA = new Parser.tokenId(64);
        /// <summary>
        /// T_PROPERTYTYPE_BOOLEAN (65) is the last of the 35 property-type fields. Checking that a
        /// kind's argument lies between 31 and 65 inclusive covers every T_PROPERTYTYPE_ field and
        /// nothing else.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROPERTYTYPE_BOOLEAN = new Parser.tokenId(65);
        /// <summary>
        /// T_XOR (66) opens the word tokens, which run to T_ACTION at 206, 141 fields in all. Like
        /// the property types, they are listed in descending character order, from XOR down to
        /// ACTION.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_XOR = new Parser.tokenId(66);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_XMLPORT = new Parser.tokenId(67);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_WITH = new Parser.tokenId(68);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_WHILE = new Parser.tokenId(69);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_WHERE = new Parser.tokenId(70);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_VIEWS = new Parser.tokenId(71);
        /// <summary>
        /// T_VIEW (72) follows T_VIEWS (71), and T_ANALYSISVIEW (198) follows T_ANALYSISVIEWS
        /// (197). In each singular and plural pair the plural has the lower number, because it
        /// sorts higher in descending order.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_VIEW = new Parser.tokenId(72);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_VAR = new Parser.tokenId(73);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_VALUE = new Parser.tokenId(74);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_USING = new Parser.tokenId(75);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_USERCONTROL = new Parser.tokenId(76);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_UPPERLIMIT = new Parser.tokenId(77);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_UNTIL = new Parser.tokenId(78);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TYPE = new Parser.tokenId(79);
        /// <summary>
        /// T_TRUE is 80, while T_FALSE is 159. Alphabetical placement scatters paired words, so no
        /// arithmetic on one argument yields the other.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TRUE = new Parser.tokenId(80);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TRIGGER = new Parser.tokenId(81);
        /// <summary>
        /// T_TO takes 82, and T_DOWNTO takes 170. Each has its own instance, far apart in the
        /// numbering.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TO = new Parser.tokenId(82);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_THEN = new Parser.tokenId(83);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TEXTELEMENT = new Parser.tokenId(84);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TEXTCONST = new Parser.tokenId(85);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TEXTATTRIBUTE = new Parser.tokenId(86);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TESTREQUESTPAGE = new Parser.tokenId(87);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TESTPAGE = new Parser.tokenId(88);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TEMPORARY = new Parser.tokenId(89);
        /// <summary>
        /// T_TABLEEXTENSION (90), T_TABLEELEMENT (91), T_TABLEDATA (92) and T_TABLE (93) are
        /// contiguous. The shortest name comes last, because each longer name shares its prefix and
        /// sorts higher.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TABLEEXTENSION = new Parser.tokenId(90);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TABLEELEMENT = new Parser.tokenId(91);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TABLEDATA = new Parser.tokenId(92);
        /// <summary>
        /// T_TABLE (93) is a separate object from every T_PROPERTYTYPE_TABLE field (32 to 34). A
        /// match on one never matches the others.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TABLE = new Parser.tokenId(93);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SYSTEMPART = new Parser.tokenId(94);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SYSTEMACTION = new Parser.tokenId(95);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SYSTEM = new Parser.tokenId(96);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SUM = new Parser.tokenId(97);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SORTING = new Parser.tokenId(98);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SEPARATOR = new Parser.tokenId(99);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_SCHEMA = new Parser.tokenId(100);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REQUESTPAGE = new Parser.tokenId(101);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REPORTEXTENSION = new Parser.tokenId(102);
        /// <summary>
        /// T_REPORT is 103, directly after T_REPORTEXTENSION (102) and before T_REPEATER (104). The
        /// split between REPO and REPE comes from O sorting above E.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REPORT = new Parser.tokenId(103);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REPEATER = new Parser.tokenId(104);
        /// <summary>
        /// T_REPEAT takes 105 and T_UNTIL takes 78. Words that appear together still land wherever
        /// descending order puts them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REPEAT = new Parser.tokenId(105);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_RENDERING = new Parser.tokenId(106);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_RECORD = new Parser.tokenId(107);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_QUERY = new Parser.tokenId(108);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROTECTED = new Parser.tokenId(109);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROFILEEXTENSION = new Parser.tokenId(110);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROFILE = new Parser.tokenId(111);
        /// <summary>
        /// T_PROCEDURE (112) ends the PRO group, after T_PROTECTED (109), T_PROFILEEXTENSION (110)
        /// and T_PROFILE (111), in the order T, F, C of their fourth letters.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PROCEDURE = new Parser.tokenId(112);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PERMISSIONSETEXTENSION = new Parser.tokenId(113);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PERMISSIONSET = new Parser.tokenId(114);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PART = new Parser.tokenId(115);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PAGEEXTENSION = new Parser.tokenId(116);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PAGECUSTOMIZATION = new Parser.tokenId(117);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_PAGE = new Parser.tokenId(118);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ORDER = new Parser.tokenId(119);
        /// <summary>
        /// T_OR is 120, placed after T_ORDER (119) because ORDER shares the prefix OR and is
        /// longer. T_OPTION (121) follows, since R sorts above P.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_OR = new Parser.tokenId(120);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_OPTION = new Parser.tokenId(121);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_OF = new Parser.tokenId(122);
        /// <summary>
        /// T_NOT is 123, T_AND is 196, T_OR is 120 and T_XOR is 66. These four names share no
        /// contiguous span, so grouping them takes an explicit test against each field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_NOT = new Parser.tokenId(123);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_NAMESPACE = new Parser.tokenId(124);
        /// <summary>
        /// T_MOVELAST (125) through T_MOVEAFTER (128) form a contiguous block of four MOVE kinds,
        /// in descending order of the word after MOVE.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MOVELAST = new Parser.tokenId(125);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MOVEFIRST = new Parser.tokenId(126);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MOVEBEFORE = new Parser.tokenId(127);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MOVEAFTER = new Parser.tokenId(128);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MODIFY = new Parser.tokenId(129);
        /// <summary>
        /// T_MOD (130) follows T_MODIFY (129) by the same longer-name-first rule. T_DIV, at 173,
        /// lies far away in the D section.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MOD = new Parser.tokenId(130);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MIN = new Parser.tokenId(131);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_MAX = new Parser.tokenId(132);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LOOKUP = new Parser.tokenId(133);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LOCAL = new Parser.tokenId(134);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LAYOUT = new Parser.tokenId(135);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LABELS = new Parser.tokenId(136);
        /// <summary>
        /// T_LABEL (137) follows T_LABELS (136). It is a separate object from T_PROPERTYTYPE_LABEL
        /// at 48, so the two never share an instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_LABEL = new Parser.tokenId(137);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_KEYS = new Parser.tokenId(138);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_KEY = new Parser.tokenId(139);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_IS = new Parser.tokenId(140);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_INTERNAL = new Parser.tokenId(141);
        /// <summary>
        /// T_INTERFACE (142) follows T_INTERNAL (141), because comparing INTERN with INTERF puts N
        /// above F. T_IN (143) comes next, after both of its longer forms.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_INTERFACE = new Parser.tokenId(142);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_IN = new Parser.tokenId(143);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_IMPLEMENTS = new Parser.tokenId(144);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_IF = new Parser.tokenId(145);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_GROUP = new Parser.tokenId(146);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_GRID = new Parser.tokenId(147);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FOREACH = new Parser.tokenId(148);
        /// <summary>
        /// T_FOR (149) follows T_FOREACH (148). The order matches the rule applied throughout the
        /// word block.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FOR = new Parser.tokenId(149);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIXED = new Parser.tokenId(150);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FILTER = new Parser.tokenId(151);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FILEUPLOADACTION = new Parser.tokenId(152);
        /// <summary>
        /// T_FIELDS (153) starts six contiguous FIELD kinds ending at T_FIELD (158). T_FILTER (151)
        /// and T_FILEUPLOADACTION (152) sit just above them because FIL sorts above FIE.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELDS = new Parser.tokenId(153);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELDGROUPS = new Parser.tokenId(154);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELDGROUP = new Parser.tokenId(155);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELDELEMENT = new Parser.tokenId(156);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELDATTRIBUTE = new Parser.tokenId(157);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FIELD = new Parser.tokenId(158);
        /// <summary>
        /// T_FALSE takes 159 and ends the F section. T_EXTENDS at 160 opens the E section.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_FALSE = new Parser.tokenId(159);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EXTENDS = new Parser.tokenId(160);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EXIT = new Parser.tokenId(161);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EXIST = new Parser.tokenId(162);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EVENT = new Parser.tokenId(163);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ENUMEXTENSION = new Parser.tokenId(164);
        /// <summary>
        /// T_ENUM (165) follows T_ENUMEXTENSION (164) and precedes T_ENTITLEMENT (166). ENU sorts
        /// above ENT because U is above T.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ENUM = new Parser.tokenId(165);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ENTITLEMENT = new Parser.tokenId(166);
        /// <summary>
        /// T_END takes 167, while T_BEGIN takes 188. Like the other word pairs, they are placed
        /// independently by name.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_END = new Parser.tokenId(167);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ELSE = new Parser.tokenId(168);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ELEMENTS = new Parser.tokenId(169);
        /// <summary>
        /// T_DOWNTO (170), T_DOTNET (171) and T_DO (172) run in that order because DOW sorts above
        /// DOT, and DO, as the shortest, comes last.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DOWNTO = new Parser.tokenId(170);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DOTNET = new Parser.tokenId(171);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DO = new Parser.tokenId(172);
        /// <summary>
        /// T_DIV takes 173, between T_DO and T_DESCENDING. T_ASCENDING, at 192, sits far from
        /// T_DESCENDING at 174.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DIV = new Parser.tokenId(173);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DESCENDING = new Parser.tokenId(174);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DATASET = new Parser.tokenId(175);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DATAITEM = new Parser.tokenId(176);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CUSTOMIZES = new Parser.tokenId(177);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CUSTOMACTION = new Parser.tokenId(178);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CUEGROUP = new Parser.tokenId(179);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_COUNT = new Parser.tokenId(180);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CONTROLADDIN = new Parser.tokenId(181);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CONST = new Parser.tokenId(182);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_COLUMN = new Parser.tokenId(183);
        /// <summary>
        /// T_CODEUNIT (184) follows T_COLUMN (183), since L sorts above D. T_CHARTPART (185) and
        /// T_CASE (186) close the C section.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CODEUNIT = new Parser.tokenId(184);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CHARTPART = new Parser.tokenId(185);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_CASE = new Parser.tokenId(186);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_BREAK = new Parser.tokenId(187);
        /// <summary>
        /// T_BEGIN (188) follows T_BREAK (187) and is the last B word. T_AVERAGE at 189 starts the
        /// A section.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_BEGIN = new Parser.tokenId(188);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_AVERAGE = new Parser.tokenId(189);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ASSERTERROR = new Parser.tokenId(190);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ASSEMBLY = new Parser.tokenId(191);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ASCENDING = new Parser.tokenId(192);
        /// <summary>
        /// T_AS (193) sits after T_ASSERTERROR (190), T_ASSEMBLY (191) and T_ASCENDING (192), all
        /// of which share its two letters and are longer.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_AS = new Parser.tokenId(193);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ARRAY = new Parser.tokenId(194);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_AREA = new Parser.tokenId(195);
        /// <summary>
        /// T_AND (196) precedes T_ANALYSISVIEWS (197), because AND sorts above ANA at the third
        /// letter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_AND = new Parser.tokenId(196);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ANALYSISVIEWS = new Parser.tokenId(197);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ANALYSISVIEW = new Parser.tokenId(198);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ADDLAST = new Parser.tokenId(199);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ADDFIRST = new Parser.tokenId(200);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ADDBEFORE = new Parser.tokenId(201);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ADDAFTER = new Parser.tokenId(202);
        /// <summary>
        /// T_ADD is 203 and follows its four longer ADD forms, numbered 199 through 202.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ADD = new Parser.tokenId(203);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ACTIONS = new Parser.tokenId(204);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ACTIONREF = new Parser.tokenId(205);
        /// <summary>
        /// T_ACTION, at 206, is the last word token, after T_ACTIONS (204) and T_ACTIONREF (205).
        /// The descending order ends here.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ACTION = new Parser.tokenId(206);
        /// <summary>
        /// T_ID takes 207 and stands outside the alphabetical word block, just after its last
        /// member.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_ID = new Parser.tokenId(207);
        /// <summary>
        /// T_EOF (208) and end_of_input (216) are separate fields with separate objects and
        /// separate arguments.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_EOF = new Parser.tokenId(208);
        /// <summary>
        /// T_DATETIME (209) opens seven fields running to T_REAL (215). These follow no
        /// alphabetical order: DATETIME, TIME, DATE, STRING, BIGINT, INT, REAL.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DATETIME = new Parser.tokenId(209);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_TIME = new Parser.tokenId(210);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_DATE = new Parser.tokenId(211);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_STRING = new Parser.tokenId(212);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_BIGINT = new Parser.tokenId(213);
        /// <summary>
        /// T_INT (214) and T_BIGINT (213) are adjacent but separate objects.
        /// T_PROPERTYTYPE_INT32LITERAL at 51 is a third, unrelated instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_INT = new Parser.tokenId(214);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_T_REAL = new Parser.tokenId(215);
        /// <summary>
        /// end_of_input takes 216. It and error are the only two names in the file without the T_
        /// prefix.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_end_of_input = new Parser.tokenId(216);
        /// <summary>
        /// error is the last field and takes 217, the highest argument. With every value from 0 up
        /// to it used exactly once, the file defines 218 instances.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Parser.tokenId _unique_TOKEN_error = new Parser.tokenId(217);
    }
}
}

#pragma warning restore 1591
