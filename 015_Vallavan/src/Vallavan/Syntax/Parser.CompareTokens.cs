/*
 * Orders two tokens of the same union case by their payload. The switch on the first token's Tag
 * picks a case, both arguments are cast to that case's class, and their item values are compared.
 * String payloads go through string.CompareOrdinal, so order follows UTF-16 code units rather than
 * any culture. The IntToken case compares numbers and yields exactly -1, 0 or 1. Both tokens must
 * share a tag, because the second is cast to the first one's class; any tag with no block, such as
 * 208 or one below 31, reaches the end and compares as 0.
 */
namespace Vallavan.Syntax
{
  using System.Collections.Immutable;
  using System.Runtime.CompilerServices;
  using Microsoft.FSharp.Core;

  public static partial class Parser
  {
    /// <summary>
    /// Returns a negative number, zero or a positive number as _this orders before, equal to or
    /// after _unionEqualityComparer within their shared case. _this must not be null, because its
    /// Tag is read first. The second token is cast to the class chosen by _this's tag, so a token
    /// of another case makes that cast throw InvalidCastException instead of producing an order.
    /// </summary>
    internal static int CompareTokens2(global::Vallavan.Syntax.Parser.token _this, global::Vallavan.Syntax.Parser.token _unionEqualityComparer, global::Microsoft.FSharp.Core.Unit _unitVar)
    {
      // Only the tag of _this is read; the second token's tag is never checked here, which is why
      // both tokens must agree before the call. Each block pairs one tag with one case class, and
      // the two must name the same case, or the first cast in that block throws.
      switch (_this.Tag)
      {
        // Worked example for a string case: items "Abc" and "abc" first differ at index 0, where
        // 'A' is 65 and 'a' is 97, so the result is negative and "Abc" orders first.
        case 31:
          {
            // The cast gives access to this case class's item field.
            var source_ = (Parser.token.T_PROPERTYTYPE_TEXTEXPRESSION)_this;
            // A token of any other case makes this cast throw InvalidCastException; a null token
            // passes the cast but fails with NullReferenceException when item is read.
            var target_ = (Parser.token.T_PROPERTYTYPE_TEXTEXPRESSION)_unionEqualityComparer;
            // CompareOrdinal compares UTF-16 code units one by one, and its sign follows the first
            // difference. When one string is a prefix of the other, the shorter orders first, so
            // "END" against "ENDS" is negative. A null item orders before any string, and two
            // nulls give 0.
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Every block with a string item repeats the three steps above with its own tag and class;
        // a new string-carrying case needs a block like this, or pairs with its tag reach the
        // final return 0.
        case 32:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_TABLEVIEW)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_TABLEVIEW)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Swapping the tokens flips the sign: "ab" against "ac" is negative because 'b' (98) is
        // below 'c' (99), so "ac" against "ab" is positive.
        case 33:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_TABLERELATION)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_TABLERELATION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Only the sign of the result is meaningful here, because CompareOrdinal may return values
        // larger than 1 in size, unlike the IntToken block, which yields exactly -1, 0 or 1.
        case 34:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_TABLEFILTER)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_TABLEFILTER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Digits order before capitals: "9X" against "AX" is negative, since '9' is 57 and 'A' is
        // 65.
        case 35:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_STYLEEXPRESSION)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_STYLEEXPRESSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An empty item orders before any non-empty one, since it is a prefix of every string: ""
        // against "a" is negative.
        case 36:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_STRINGLITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_STRINGLITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Two items with the same characters give 0 even when they are separate string objects,
        // because content, not reference, is compared.
        case 37:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_REFERENCE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_REFERENCE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A space (32) orders before letters and digits, so "A B" against "AB" is negative at
        // index 1, where 32 is below 'B' (66).
        case 38:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_PERMISSION)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_PERMISSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A character difference decides before length does: "Z" against "AAAA" is positive
        // because 'Z' (90) exceeds 'A' (65) at index 0.
        case 39:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_PAGEFIELDREFERENCE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_PAGEFIELDREFERENCE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Ordinal order puts every capital before every small letter: "a" against "B" is positive
        // (97 against 66), whereas a culture-aware sort would put "a" first.
        case 40:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_ORDERBY)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_ORDERBY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An underscore (95) lies between capitals and small letters, so "A_B" against "AB" is
        // positive: at index 1, 95 is above 'B' (66).
        case 41:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_OPTIONVALUES)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_OPTIONVALUES)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Nothing but item is read from either token, so two tokens of this case compare equal
        // whenever their item text matches.
        case 42:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_OBJECTREFERENCE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_OBJECTREFERENCE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Ordinal comparison is a total order on strings, so results are consistent: if x orders
        // before y and y before z, then x orders before z, which sorting routines require.
        case 43:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_MULTILANGUAGE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_MULTILANGUAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An apostrophe (39) orders before every digit and letter, so "'x" against "0x" is
        // negative, 39 being below '0' (48).
        case 44:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_MEMBERREFERENCE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_MEMBERREFERENCE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Characters after the first difference are never examined: "AZ" against "BA" is negative
        // at index 0, where 'A' (65) is below 'B' (66).
        case 45:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_LITERALORENUMLITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_LITERALORENUMLITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Trailing characters make a string larger: "ABC" against "ABCD" is negative, because the
        // shorter one runs out while all compared characters match.
        case 46:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_LITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_LITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A comma (44) orders before digits and letters, so "a,b" against "a0" is negative at
        // index 1, where 44 is below 48.
        case 47:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_LABELORENUMLITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_LABELORENUMLITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The result does not depend on the current culture, so the same pair of items orders the
        // same way on every machine and thread.
        case 48:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_LABEL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_LABEL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A hyphen (45) orders below an underscore (95): "A-B" against "A_B" is negative at index
        // 1.
        case 49:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Leading zeros count as characters: "007" against "7" is negative because '0' (48) is
        // below '7' (55) at index 0.
        case 50:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_INTEGEREXPRESSION)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_INTEGEREXPRESSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A trailing space makes an item larger: "A" against "A " is negative, as "A" is a prefix
        // of "A ".
        case 51:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_INT32LITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_INT32LITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A tab (9) orders before a space (32), so an item with a tab at index 1 orders before one
        // with a space there.
        case 52:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_IMAGE)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_IMAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Characters beyond ASCII compare by code unit too: "é" (233) against "z" (122) is
        // positive, so "é" orders after every ASCII letter.
        case 53:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_FILTERS)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_FILTERS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // No normalization happens: a precomposed "é" (233) and an "e" (101) followed by a
        // combining accent compare as unequal, with the precomposed form after.
        case 54:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_ENUMLITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_ENUMLITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A colon (58) sits between digits and capitals, so "9", ":" and "A" order as written, 57
        // below 58 below 65.
        case 55:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_DECIMALPLACES)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_DECIMALPLACES)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An opening bracket (91) orders after every capital and before every small letter, so
        // "Z", "[" and "a" order as written (90, 91, 97).
        case 56:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_DATAITEMLINK)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_DATAITEMLINK)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A tilde (126) orders after every small letter, so "z" against "~" is negative, 122 being
        // below 126.
        case 57:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Code units, not code points, are compared: a character stored as a surrogate pair starts
        // with a unit from 0xD800 to 0xDBFF and so orders before U+FF21, though its code point is
        // higher.
        case 58:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An equals sign (61) orders after digits and before capitals: "a=1" against "aA" is
        // negative at index 1, as 61 is below 65.
        case 59:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A return of 0 means the items match in every code unit; items differing only in letter
        // case, such as "If" and "IF", give a non-zero result ('f' 102 against 'F' 70).
        case 60:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Both tokens are only read; neither token nor its item is changed, so the comparison can
        // be repeated with the same outcome.
        case 61:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A dot (46) orders before digits, so "1.5" against "10" is negative at index 1, 46 being
        // below '0' (48).
        case 62:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A double quote (34) orders before the apostrophe (39), so an item starting with a double
        // quote orders before one starting with an apostrophe.
        case 63:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Parentheses compare by code too: '(' is 40 and ')' is 41, so "a(" against "a)" is
        // negative.
        case 64:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_CALCFORMULA)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_CALCFORMULA)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Each block returns directly, so control never falls from one case into the next, and the
        // final return 0 is reached only by tags with no block.
        case 65:
          {
            var source_ = (Parser.token.T_PROPERTYTYPE_BOOLEAN)_this;
            var target_ = (Parser.token.T_PROPERTYTYPE_BOOLEAN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A plus sign (43) orders between ')' (41) and ',' (44): "+" against "," is negative.
        case 66:
          {
            var source_ = (Parser.token.T_XOR)_this;
            var target_ = (Parser.token.T_XOR)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Items with the same letters in a different order are unequal: "AB" against "BA" is
        // negative at index 0.
        case 67:
          {
            var source_ = (Parser.token.T_XMLPORT)_this;
            var target_ = (Parser.token.T_XMLPORT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Small letters order alphabetically, since 'a' to 'z' run from 97 to 122: "with" against
        // "wise" is positive at index 2, 't' (116) above 's' (115).
        case 68:
          {
            var source_ = (Parser.token.T_WITH)_this;
            var target_ = (Parser.token.T_WITH)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Mixed-case items order by the first differing unit: "While" against "while" is negative,
        // 'W' (87) against 'w' (119).
        case 69:
          {
            var source_ = (Parser.token.T_WHILE)_this;
            var target_ = (Parser.token.T_WHILE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A longer item can still order first: "Ab" against "B" is negative because 'A' (65) is
        // below 'B' (66) at index 0.
        case 70:
          {
            var source_ = (Parser.token.T_WHERE)_this;
            var target_ = (Parser.token.T_WHERE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A digit string orders as text, not as a number: "100" against "99" is negative, since
        // '1' (49) is below '9' (57).
        case 71:
          {
            var source_ = (Parser.token.T_VIEWS)_this;
            var target_ = (Parser.token.T_VIEWS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An item of spaces orders after the empty string and before any item starting with a
        // letter: "", " " and "A" order as written.
        case 72:
          {
            var source_ = (Parser.token.T_VIEW)_this;
            var target_ = (Parser.token.T_VIEW)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The tag and the class in a block must name the same case; a block whose class does not
        // match its tag throws InvalidCastException on the first cast.
        case 73:
          {
            var source_ = (Parser.token.T_VAR)_this;
            var target_ = (Parser.token.T_VAR)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Sorting with this comparison keeps items with a common prefix together: "AB", "ABC",
        // "ABD" and "AC" order as written.
        case 74:
          {
            var source_ = (Parser.token.T_VALUE)_this;
            var target_ = (Parser.token.T_VALUE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A result of 0 occurs exactly when the two items are equal under ordinal string equality,
        // so this ordering agrees with ordinal equality.
        case 75:
          {
            var source_ = (Parser.token.T_USING)_this;
            var target_ = (Parser.token.T_USING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Digits order among themselves by value as single characters, '0' (48) to '9' (57), so
        // "1a" against "2a" is negative.
        case 76:
          {
            var source_ = (Parser.token.T_USERCONTROL)_this;
            var target_ = (Parser.token.T_USERCONTROL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Capitals run from 65 to 90 in alphabetical order, so "UNTIL" against "UPPER" is
        // negative: at index 1, 'N' (78) is below 'P' (80).
        case 77:
          {
            var source_ = (Parser.token.T_UPPERLIMIT)_this;
            var target_ = (Parser.token.T_UPPERLIMIT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A null character (0) inside an item orders before any printable character at the same
        // index, including the space (32).
        case 78:
          {
            var source_ = (Parser.token.T_UNTIL)_this;
            var target_ = (Parser.token.T_UNTIL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Comparing a token with itself gives 0, because both casts yield the same object and its
        // item equals itself.
        case 79:
          {
            var source_ = (Parser.token.T_TYPE)_this;
            var target_ = (Parser.token.T_TYPE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Every small letter follows every capital, so "Z" against "a" is negative, 90 being below
        // 97, although Z comes last in the alphabet.
        case 80:
          {
            var source_ = (Parser.token.T_TRUE)_this;
            var target_ = (Parser.token.T_TRUE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The sign tells how the first token relates to the second: negative means _this orders
        // before _unionEqualityComparer, positive means after.
        case 81:
          {
            var source_ = (Parser.token.T_TRIGGER)_this;
            var target_ = (Parser.token.T_TRIGGER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Text with a leading space orders before the same text without it: " A" against "A" is
        // negative, 32 being below 65.
        case 82:
          {
            var source_ = (Parser.token.ToToken)_this;
            var target_ = (Parser.token.ToToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Earlier positions outweigh later content: "AA~" against "AB" is negative because 'A'
        // (65) is below 'B' (66) at index 1, before the tilde is reached.
        case 83:
          {
            var source_ = (Parser.token.T_THEN)_this;
            var target_ = (Parser.token.T_THEN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Repeated calls with the same items return the same sign, since nothing but the two
        // strings feeds the comparison.
        case 84:
          {
            var source_ = (Parser.token.T_TEXTELEMENT)_this;
            var target_ = (Parser.token.T_TEXTELEMENT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Fullwidth letters such as U+FF21 (65313) order after every ASCII character, so a
        // fullwidth A against "z" is positive.
        case 85:
          {
            var source_ = (Parser.token.T_TEXTCONST)_this;
            var target_ = (Parser.token.T_TEXTCONST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Prefix rule with small letters: "text" against "textconst" is negative, because the
        // first four characters match and the first string ends.
        case 86:
          {
            var source_ = (Parser.token.T_TEXTATTRIBUTE)_this;
            var target_ = (Parser.token.T_TEXTATTRIBUTE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Letters beyond Latin-1, such as 'ā' (257), order after 'é' (233) and after all of ASCII.
        case 87:
          {
            var source_ = (Parser.token.T_TESTREQUESTPAGE)_this;
            var target_ = (Parser.token.T_TESTREQUESTPAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Apostrophes inside an item count like any other unit: "a'b" against "ab" is negative at
        // index 1, 39 being below 98.
        case 88:
          {
            var source_ = (Parser.token.T_TESTPAGE)_this;
            var target_ = (Parser.token.T_TESTPAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Comparison stops at the first difference, so its cost grows with the length of the
        // common prefix rather than with the full item length.
        case 89:
          {
            var source_ = (Parser.token.T_TEMPORARY)_this;
            var target_ = (Parser.token.T_TEMPORARY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A vertical bar (124) orders between 'z' (122) and '~' (126).
        case 90:
          {
            var source_ = (Parser.token.T_TABLEEXTENSION)_this;
            var target_ = (Parser.token.T_TABLEEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Items differing only in their last character compare by that character: "abcX" against
        // "abcY" is negative, 'X' (88) being below 'Y' (89).
        case 91:
          {
            var source_ = (Parser.token.T_TABLEELEMENT)_this;
            var target_ = (Parser.token.T_TABLEELEMENT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A slash (47) orders just after the dot (46) and just before '0' (48), so "a/" against
        // "a0" is negative.
        case 92:
          {
            var source_ = (Parser.token.T_TABLEDATA)_this;
            var target_ = (Parser.token.T_TABLEDATA)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A backslash (92) sits between '[' (91) and ']' (93), so a backslash against "]" is
        // negative.
        case 93:
          {
            var source_ = (Parser.token.T_TABLE)_this;
            var target_ = (Parser.token.T_TABLE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An at sign (64) orders just before 'A' (65): "@x" against "Ax" is negative.
        case 94:
          {
            var source_ = (Parser.token.T_SYSTEMPART)_this;
            var target_ = (Parser.token.T_SYSTEMPART)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A hash (35) orders after the double quote (34) and before the dollar sign (36).
        case 95:
          {
            var source_ = (Parser.token.T_SYSTEMACTION)_this;
            var target_ = (Parser.token.T_SYSTEMACTION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Braces and the bar follow the small letters: 'z' (122), '{' (123), '|' (124), '}' (125)
        // order as written.
        case 96:
          {
            var source_ = (Parser.token.T_SYSTEM)_this;
            var target_ = (Parser.token.T_SYSTEM)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A curly apostrophe U+2019 (8217) orders after every ASCII character, including '~'
        // (126), so it never compares equal to the plain apostrophe (39).
        case 97:
          {
            var source_ = (Parser.token.T_SUM)_this;
            var target_ = (Parser.token.T_SUM)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Comparing "ab" with "a" gives a positive result: the second string is a prefix of the
        // first, so the first orders after.
        case 98:
          {
            var source_ = (Parser.token.T_SORTING)_this;
            var target_ = (Parser.token.T_SORTING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A semicolon (59) follows the colon (58) and precedes '<' (60): ";" against "<" is
        // negative.
        case 99:
          {
            var source_ = (Parser.token.T_SEPARATOR)_this;
            var target_ = (Parser.token.T_SEPARATOR)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // '>' (62) follows '=' (61), and '?' (63) follows it, just below '@' (64).
        case 100:
          {
            var source_ = (Parser.token.T_SCHEMA)_this;
            var target_ = (Parser.token.T_SCHEMA)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Letter case can outweigh alphabet order: "Zeta" against "alpha" is negative because 'Z'
        // (90) is below 'a' (97).
        case 101:
          {
            var source_ = (Parser.token.T_REQUESTPAGE)_this;
            var target_ = (Parser.token.T_REQUESTPAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An exclamation mark (33) is the lowest printable ASCII character after the space, so "!"
        // against a double quote (34) is negative.
        case 102:
          {
            var source_ = (Parser.token.T_REPORTEXTENSION)_this;
            var target_ = (Parser.token.T_REPORTEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A caret (94) orders after the backslash (92) and ']' (93), and before '_' (95).
        case 103:
          {
            var source_ = (Parser.token.T_REPORT)_this;
            var target_ = (Parser.token.T_REPORT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A backtick (96) sits between '_' (95) and 'a' (97), so "`" against "a" is negative.
        case 104:
          {
            var source_ = (Parser.token.T_REPEATER)_this;
            var target_ = (Parser.token.T_REPEATER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Percent (37) and ampersand (38) come just before the apostrophe (39).
        case 105:
          {
            var source_ = (Parser.token.T_REPEAT)_this;
            var target_ = (Parser.token.T_REPEAT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An asterisk (42) orders between ')' (41) and '+' (43).
        case 106:
          {
            var source_ = (Parser.token.T_RENDERING)_this;
            var target_ = (Parser.token.T_RENDERING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Items equal except at index 3 compare by that unit alone: "abcd" against "abce" is
        // negative, 'd' (100) being below 'e' (101).
        case 107:
          {
            var source_ = (Parser.token.T_RECORD)_this;
            var target_ = (Parser.token.T_RECORD)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A non-breaking space U+00A0 (160) orders after every ASCII character, unlike the
        // ordinary space (32), so the two never compare equal here.
        case 108:
          {
            var source_ = (Parser.token.T_QUERY)_this;
            var target_ = (Parser.token.T_QUERY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The less-than sign (60) is below '=' (61), so "<=" against "=" is negative at index 0.
        case 109:
          {
            var source_ = (Parser.token.T_PROTECTED)_this;
            var target_ = (Parser.token.T_PROTECTED)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 110:
          {
            var source_ = (Parser.token.T_PROFILEEXTENSION)_this;
            var target_ = (Parser.token.T_PROFILEEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A Cyrillic capital A (U+0410, 1040) looks like a Latin 'A' but compares as 1040 against
        // 65, so the two never give 0.
        case 111:
          {
            var source_ = (Parser.token.T_PROFILE)_this;
            var target_ = (Parser.token.T_PROFILE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 112:
          {
            var source_ = (Parser.token.T_PROCEDURE)_this;
            var target_ = (Parser.token.T_PROCEDURE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Digit zero (48) and capital O (79) are distinct units, so "0" against "O" is negative.
        case 113:
          {
            var source_ = (Parser.token.T_PERMISSIONSETEXTENSION)_this;
            var target_ = (Parser.token.T_PERMISSIONSETEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 114:
          {
            var source_ = (Parser.token.T_PERMISSIONSET)_this;
            var target_ = (Parser.token.T_PERMISSIONSET)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Small L (108) and digit one (49) differ, so "l" against "1" is positive.
        case 115:
          {
            var source_ = (Parser.token.T_PART)_this;
            var target_ = (Parser.token.T_PART)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 116:
          {
            var source_ = (Parser.token.T_PAGEEXTENSION)_this;
            var target_ = (Parser.token.T_PAGEEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A dotless small i (U+0131, 305) orders after every ASCII letter, including the dotted
        // 'i' (105).
        case 117:
          {
            var source_ = (Parser.token.T_PAGECUSTOMIZATION)_this;
            var target_ = (Parser.token.T_PAGECUSTOMIZATION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 118:
          {
            var source_ = (Parser.token.T_PAGE)_this;
            var target_ = (Parser.token.T_PAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Capital I (73) against small i (105) is negative; ordinal comparison applies no case
        // mapping in any language.
        case 119:
          {
            var source_ = (Parser.token.T_ORDER)_this;
            var target_ = (Parser.token.T_ORDER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 120:
          {
            var source_ = (Parser.token.OrToken)_this;
            var target_ = (Parser.token.OrToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // German 'ß' (223) is not expanded to "ss": "ß" against "ss" is positive at index 0, since
        // 223 is above 's' (115).
        case 121:
          {
            var source_ = (Parser.token.T_OPTION)_this;
            var target_ = (Parser.token.T_OPTION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 122:
          {
            var source_ = (Parser.token.OfToken)_this;
            var target_ = (Parser.token.OfToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A line feed (10) orders before a carriage return (13), and both before the space (32).
        case 123:
          {
            var source_ = (Parser.token.T_NOT)_this;
            var target_ = (Parser.token.T_NOT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 124:
          {
            var source_ = (Parser.token.T_NAMESPACE)_this;
            var target_ = (Parser.token.T_NAMESPACE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A zero-width space (U+200B, 8203) counts as a unit: "ab" against an item with it at
        // index 1 is negative, 'b' (98) being below 8203.
        case 125:
          {
            var source_ = (Parser.token.T_MOVELAST)_this;
            var target_ = (Parser.token.T_MOVELAST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 126:
          {
            var source_ = (Parser.token.T_MOVEFIRST)_this;
            var target_ = (Parser.token.T_MOVEFIRST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The unit U+FFFF (65535) is the largest possible, so an item starting with it orders
        // after every item starting with any other unit.
        case 127:
          {
            var source_ = (Parser.token.T_MOVEBEFORE)_this;
            var target_ = (Parser.token.T_MOVEBEFORE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 128:
          {
            var source_ = (Parser.token.T_MOVEAFTER)_this;
            var target_ = (Parser.token.T_MOVEAFTER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Low surrogates (0xDC00 to 0xDFFF) follow high surrogates (0xD800 to 0xDBFF), and both
        // precede U+E000 (57344).
        case 129:
          {
            var source_ = (Parser.token.T_MODIFY)_this;
            var target_ = (Parser.token.T_MODIFY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 130:
          {
            var source_ = (Parser.token.T_MOD)_this;
            var target_ = (Parser.token.T_MOD)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Small letters against digits: "a1" against "aA" is negative at index 1, '1' (49) being
        // below 'A' (65).
        case 131:
          {
            var source_ = (Parser.token.T_MIN)_this;
            var target_ = (Parser.token.T_MIN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 132:
          {
            var source_ = (Parser.token.T_MAX)_this;
            var target_ = (Parser.token.T_MAX)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Greek capital alpha (U+0391, 913) orders after all Latin-1 characters, including 'ÿ'
        // (255).
        case 133:
          {
            var source_ = (Parser.token.T_LOOKUP)_this;
            var target_ = (Parser.token.T_LOOKUP)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 134:
          {
            var source_ = (Parser.token.T_LOCAL)_this;
            var target_ = (Parser.token.T_LOCAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An em dash (U+2014, 8212) orders after the hyphen (45) and every other ASCII character.
        case 135:
          {
            var source_ = (Parser.token.T_LAYOUT)_this;
            var target_ = (Parser.token.T_LAYOUT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 136:
          {
            var source_ = (Parser.token.T_LABELS)_this;
            var target_ = (Parser.token.T_LABELS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Equal items give 0 in either argument order, so swapping the tokens keeps the result at
        // 0.
        case 137:
          {
            var source_ = (Parser.token.T_LABEL)_this;
            var target_ = (Parser.token.T_LABEL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 138:
          {
            var source_ = (Parser.token.T_KEYS)_this;
            var target_ = (Parser.token.T_KEYS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "KEY" against "KEYS" is negative by the prefix rule, while "KEYS" against "KEYT" is
        // negative at index 3, 'S' (83) being below 'T' (84).
        case 139:
          {
            var source_ = (Parser.token.T_KEY)_this;
            var target_ = (Parser.token.T_KEY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 140:
          {
            var source_ = (Parser.token.IsToken)_this;
            var target_ = (Parser.token.IsToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Two single-character items compare as their code units: "A" against "C" is negative (65
        // against 67).
        case 141:
          {
            var source_ = (Parser.token.T_INTERNAL)_this;
            var target_ = (Parser.token.T_INTERNAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 142:
          {
            var source_ = (Parser.token.T_INTERFACE)_this;
            var target_ = (Parser.token.T_INTERFACE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Capitals against small letters at a later index: "iN" against "in" is negative at index
        // 1, 'N' (78) being below 'n' (110).
        case 143:
          {
            var source_ = (Parser.token.InToken)_this;
            var target_ = (Parser.token.InToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 144:
          {
            var source_ = (Parser.token.T_IMPLEMENTS)_this;
            var target_ = (Parser.token.T_IMPLEMENTS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The ligature 'ﬁ' (U+FB01, 64257) is not split into "fi", so it orders after both 'f'
        // (102) and 'i' (105).
        case 145:
          {
            var source_ = (Parser.token.IfToken)_this;
            var target_ = (Parser.token.IfToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 146:
          {
            var source_ = (Parser.token.T_GROUP)_this;
            var target_ = (Parser.token.T_GROUP)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // An item of digits and one of letters of the same length: "12" against "AB" is negative
        // at index 0 (49 against 65).
        case 147:
          {
            var source_ = (Parser.token.T_GRID)_this;
            var target_ = (Parser.token.T_GRID)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 148:
          {
            var source_ = (Parser.token.T_FOREACH)_this;
            var target_ = (Parser.token.T_FOREACH)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A digit inside a word decides against a letter: "for1" against "fora" is negative at
        // index 3 (49 against 97).
        case 149:
          {
            var source_ = (Parser.token.ForToken)_this;
            var target_ = (Parser.token.ForToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 150:
          {
            var source_ = (Parser.token.T_FIXED)_this;
            var target_ = (Parser.token.T_FIXED)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A trailing tab makes an item larger than the same text without it, by the prefix rule.
        case 151:
          {
            var source_ = (Parser.token.T_FILTER)_this;
            var target_ = (Parser.token.T_FILTER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 152:
          {
            var source_ = (Parser.token.T_FILEUPLOADACTION)_this;
            var target_ = (Parser.token.T_FILEUPLOADACTION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Sorting a list of such tokens puts all items starting with capitals before all items
        // starting with small letters.
        case 153:
          {
            var source_ = (Parser.token.T_FIELDS)_this;
            var target_ = (Parser.token.T_FIELDS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 154:
          {
            var source_ = (Parser.token.T_FIELDGROUPS)_this;
            var target_ = (Parser.token.T_FIELDGROUPS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "FIELDGROUP" against "FIELDGROUPS" is negative because the first is a prefix of the
        // second.
        case 155:
          {
            var source_ = (Parser.token.T_FIELDGROUP)_this;
            var target_ = (Parser.token.T_FIELDGROUP)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 156:
          {
            var source_ = (Parser.token.T_FIELDELEMENT)_this;
            var target_ = (Parser.token.T_FIELDELEMENT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "Field" against "FIELD" is positive at index 1: 'i' (105) is above 'I' (73).
        case 157:
          {
            var source_ = (Parser.token.T_FIELDATTRIBUTE)_this;
            var target_ = (Parser.token.T_FIELDATTRIBUTE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 158:
          {
            var source_ = (Parser.token.T_FIELD)_this;
            var target_ = (Parser.token.T_FIELD)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Repeated characters compare one by one: "aaa" against "aab" is negative at index 2.
        case 159:
          {
            var source_ = (Parser.token.T_FALSE)_this;
            var target_ = (Parser.token.T_FALSE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 160:
          {
            var source_ = (Parser.token.T_EXTENDS)_this;
            var target_ = (Parser.token.T_EXTENDS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Latin-1 letters such as 'Ä' (196) order after all ASCII letters and before 'é' (233).
        case 161:
          {
            var source_ = (Parser.token.T_EXIT)_this;
            var target_ = (Parser.token.T_EXIT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 162:
          {
            var source_ = (Parser.token.T_EXIST)_this;
            var target_ = (Parser.token.T_EXIST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "EXIST" against "EXIT" is negative at index 3: 'S' (83) is below 'T' (84).
        case 163:
          {
            var source_ = (Parser.token.T_EVENT)_this;
            var target_ = (Parser.token.T_EVENT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 164:
          {
            var source_ = (Parser.token.T_ENUMEXTENSION)_this;
            var target_ = (Parser.token.T_ENUMEXTENSION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A middle dot (U+00B7, 183) orders after '~' (126) and before 'Ä' (196).
        case 165:
          {
            var source_ = (Parser.token.T_ENUM)_this;
            var target_ = (Parser.token.T_ENUM)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 166:
          {
            var source_ = (Parser.token.T_ENTITLEMENT)_this;
            var target_ = (Parser.token.T_ENTITLEMENT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "END" against "ELSE" is positive at index 1: 'N' (78) is above 'L' (76).
        case 167:
          {
            var source_ = (Parser.token.T_END)_this;
            var target_ = (Parser.token.T_END)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 168:
          {
            var source_ = (Parser.token.T_ELSE)_this;
            var target_ = (Parser.token.T_ELSE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Digits placed before letters in an item order it before the same letters alone: "1a"
        // against "a" is negative (49 against 97).
        case 169:
          {
            var source_ = (Parser.token.T_ELEMENTS)_this;
            var target_ = (Parser.token.T_ELEMENTS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 170:
          {
            var source_ = (Parser.token.T_DOWNTO)_this;
            var target_ = (Parser.token.T_DOWNTO)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "DOTNET" against "DOWNTO" is negative at index 2: 'T' (84) is below 'W' (87).
        case 171:
          {
            var source_ = (Parser.token.T_DOTNET)_this;
            var target_ = (Parser.token.T_DOTNET)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 172:
          {
            var source_ = (Parser.token.DoToken)_this;
            var target_ = (Parser.token.DoToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "DIV" against "DO" is negative at index 1: 'I' (73) is below 'O' (79), although "DIV" is
        // longer.
        case 173:
          {
            var source_ = (Parser.token.T_DIV)_this;
            var target_ = (Parser.token.T_DIV)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 174:
          {
            var source_ = (Parser.token.T_DESCENDING)_this;
            var target_ = (Parser.token.T_DESCENDING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // A space-padded item orders before the same word padded with a letter: "A " against "AA"
        // is negative at index 1.
        case 175:
          {
            var source_ = (Parser.token.T_DATASET)_this;
            var target_ = (Parser.token.T_DATASET)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 176:
          {
            var source_ = (Parser.token.T_DATAITEM)_this;
            var target_ = (Parser.token.T_DATAITEM)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "CUSTOMACTION" against "CUSTOMIZES" is negative at index 6: 'A' (65) is below 'I' (73).
        case 177:
          {
            var source_ = (Parser.token.T_CUSTOMIZES)_this;
            var target_ = (Parser.token.T_CUSTOMIZES)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 178:
          {
            var source_ = (Parser.token.T_CUSTOMACTION)_this;
            var target_ = (Parser.token.T_CUSTOMACTION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "COUNT" against "CUEGROUP" is negative at index 1: 'O' (79) is below 'U' (85).
        case 179:
          {
            var source_ = (Parser.token.T_CUEGROUP)_this;
            var target_ = (Parser.token.T_CUEGROUP)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 180:
          {
            var source_ = (Parser.token.T_COUNT)_this;
            var target_ = (Parser.token.T_COUNT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "CONST" against "CONTROLADDIN" is negative at index 3: 'S' (83) is below 'T' (84).
        case 181:
          {
            var source_ = (Parser.token.T_CONTROLADDIN)_this;
            var target_ = (Parser.token.T_CONTROLADDIN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 182:
          {
            var source_ = (Parser.token.T_CONST)_this;
            var target_ = (Parser.token.T_CONST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "CODEUNIT" against "COLUMN" is negative at index 2: 'D' (68) is below 'L' (76).
        case 183:
          {
            var source_ = (Parser.token.T_COLUMN)_this;
            var target_ = (Parser.token.T_COLUMN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 184:
          {
            var source_ = (Parser.token.T_CODEUNIT)_this;
            var target_ = (Parser.token.T_CODEUNIT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "CASE" against "CHARTPART" is negative at index 1: 'A' (65) is below 'H' (72).
        case 185:
          {
            var source_ = (Parser.token.T_CHARTPART)_this;
            var target_ = (Parser.token.T_CHARTPART)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 186:
          {
            var source_ = (Parser.token.T_CASE)_this;
            var target_ = (Parser.token.T_CASE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "BREAK" against "BEGIN" is positive at index 1: 'R' (82) is above 'E' (69).
        case 187:
          {
            var source_ = (Parser.token.T_BREAK)_this;
            var target_ = (Parser.token.T_BREAK)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 188:
          {
            var source_ = (Parser.token.T_BEGIN)_this;
            var target_ = (Parser.token.T_BEGIN)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "AVERAGE" against "ASSERTERROR" is positive at index 1: 'V' (86) is above 'S' (83).
        case 189:
          {
            var source_ = (Parser.token.T_AVERAGE)_this;
            var target_ = (Parser.token.T_AVERAGE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 190:
          {
            var source_ = (Parser.token.T_ASSERTERROR)_this;
            var target_ = (Parser.token.T_ASSERTERROR)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ASSEMBLY" against "ASSERTERROR" is negative at index 4: 'M' (77) is below 'R' (82).
        case 191:
          {
            var source_ = (Parser.token.T_ASSEMBLY)_this;
            var target_ = (Parser.token.T_ASSEMBLY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 192:
          {
            var source_ = (Parser.token.T_ASCENDING)_this;
            var target_ = (Parser.token.T_ASCENDING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "AS" against "ASCENDING" is negative because the first is a prefix of the second.
        case 193:
          {
            var source_ = (Parser.token.AsToken)_this;
            var target_ = (Parser.token.AsToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 194:
          {
            var source_ = (Parser.token.T_ARRAY)_this;
            var target_ = (Parser.token.T_ARRAY)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "AREA" against "ARRAY" is negative at index 2: 'E' (69) is below 'R' (82).
        case 195:
          {
            var source_ = (Parser.token.T_AREA)_this;
            var target_ = (Parser.token.T_AREA)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 196:
          {
            var source_ = (Parser.token.T_AND)_this;
            var target_ = (Parser.token.T_AND)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ANALYSISVIEW" against "ANALYSISVIEWS" is negative by the prefix rule.
        case 197:
          {
            var source_ = (Parser.token.T_ANALYSISVIEWS)_this;
            var target_ = (Parser.token.T_ANALYSISVIEWS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 198:
          {
            var source_ = (Parser.token.T_ANALYSISVIEW)_this;
            var target_ = (Parser.token.T_ANALYSISVIEW)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ADDFIRST" against "ADDLAST" is negative at index 3: 'F' (70) is below 'L' (76).
        case 199:
          {
            var source_ = (Parser.token.T_ADDLAST)_this;
            var target_ = (Parser.token.T_ADDLAST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 200:
          {
            var source_ = (Parser.token.T_ADDFIRST)_this;
            var target_ = (Parser.token.T_ADDFIRST)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ADDAFTER" against "ADDBEFORE" is negative at index 3: 'A' (65) is below 'B' (66).
        case 201:
          {
            var source_ = (Parser.token.T_ADDBEFORE)_this;
            var target_ = (Parser.token.T_ADDBEFORE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 202:
          {
            var source_ = (Parser.token.T_ADDAFTER)_this;
            var target_ = (Parser.token.T_ADDAFTER)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ADD" against "ADDAFTER" is negative because "ADD" is a prefix of the longer item.
        case 203:
          {
            var source_ = (Parser.token.T_ADD)_this;
            var target_ = (Parser.token.T_ADD)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 204:
          {
            var source_ = (Parser.token.T_ACTIONS)_this;
            var target_ = (Parser.token.T_ACTIONS)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // "ACTION" against "ACTIONREF" and "ACTIONREF" against "ACTIONS" are both negative, the
        // second at index 6 where 'R' (82) is below 'S' (83).
        case 205:
          {
            var source_ = (Parser.token.T_ACTIONREF)_this;
            var target_ = (Parser.token.T_ACTIONREF)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        case 206:
          {
            var source_ = (Parser.token.T_ACTION)_this;
            var target_ = (Parser.token.T_ACTION)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Identifier items follow the same ordinal rule, so "Customer" and "customer" are distinct
        // and "Customer" orders first ('C' 67 against 'c' 99).
        case 207:
          {
            var source_ = (Parser.token.IdToken)_this;
            var target_ = (Parser.token.IdToken)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // No block exists for tag 208, so tokens with that tag go straight to the final return and
        // compare as 0.
        case 209:
          {
            var source_ = (Parser.token.T_DATETIME)_this;
            var target_ = (Parser.token.T_DATETIME)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Items of this case compare as text, whatever they spell: "9" against "10" is positive,
        // since '9' (57) is above '1' (49).
        case 210:
          {
            var source_ = (Parser.token.T_TIME)_this;
            var target_ = (Parser.token.T_TIME)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Under text order, digit strings of equal width order like their values, while strings of
        // different width may not: "2" against "10" is positive.
        case 211:
          {
            var source_ = (Parser.token.T_DATE)_this;
            var target_ = (Parser.token.T_DATE)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // Any character in these items, including quotes and spaces, counts as its own code unit
        // in the comparison.
        case 212:
          {
            var source_ = (Parser.token.T_STRING)_this;
            var target_ = (Parser.token.T_STRING)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // These items compare as text, not as numbers: "123" against "45" is negative because '1'
        // (49) is below '4' (52), although 123 exceeds 45.
        case 213:
          {
            var source_ = (Parser.token.T_BIGINT)_this;
            var target_ = (Parser.token.T_BIGINT)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
        // The only block whose item is compared with < and > instead of as text, so the order
        // follows numeric value: 45 orders before 123.
        case 214:
          {
            var source_ = (Parser.token.IntToken)_this;
            var target_ = (Parser.token.IntToken)_unionEqualityComparer;
            var left = source_.item;
            var right = target_.item;
            // Each test becomes 1 or 0, and their difference is the sign: left 3 and right 7 give
            // 0 - 1 = -1, left 7 and right 3 give 1 - 0 = 1, and equal values give 0. The two
            // values are never subtracted from each other, so large values of opposite sign cannot
            // wrap around.
            return (left > right ? 1 : 0) - (left < right ? 1 : 0);
          }
        // These items also compare as text: "10.5" against "9.75" is negative because '1' (49) is
        // below '9' (57), whatever their numeric size.
        case 215:
          {
            var source_ = (Parser.token.T_REAL)_this;
            var target_ = (Parser.token.T_REAL)_unionEqualityComparer;
            return string.CompareOrdinal(source_.item, target_.item);
          }
      }
      // Reached only by tags without a block; all such pairs compare as equal, so any order among
      // those tokens is left to the caller.
      return 0;
    }
  }
}
