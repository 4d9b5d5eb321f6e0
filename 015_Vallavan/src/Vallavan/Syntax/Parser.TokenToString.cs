/*
 * Gives a parser's tokens readable names and exposes two fixed integer tags on the shared static
 * partial Parser class. The two tag properties return constants and keep no state. token_to_string
 * reads only the integer Tag of the token it gets and maps it through one switch to a fixed
 * uppercase name that begins with "T_". It never builds a string from the token's own contents, so
 * two tokens with the same tag but different payloads get the same name. Callers need no setup or
 * call order, since nothing here reads or writes shared state.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    /// <summary>
    /// Holds the tag used for the end of input. It is 218, above every tag token_to_string names,
    /// so the end marker cannot be mistaken for one of the 216 tags 0 to 215 that the switch
    /// covers.
    /// </summary>
    public static int _fsyacc_endOfInputTag
    {
      // DebuggerNonUserCodeAttribute makes the debugger treat this getter as non-user code, so
      // stepping passes over it by default. The same holds for the getter of the error-terminal
      // tag.
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return 218; }
    }

    /// <summary>
    /// Returns the fixed tag 216 for the error terminal. Like the end-of-input tag it is above 215,
    /// so it falls outside the explicit cases of token_to_string.
    /// </summary>
    public static int _fsyacc_tagOfErrorTerminal
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return 216; }
    }

    // This function gets the name of a token as a string
    public static string token_to_string(global::Vallavan.Syntax.Parser.token t) {
      // Tag is an integer discriminator on the token, so the switch runs on a number and not on
      // the token's payload. For example, a token whose Tag is 20 returns "T_PLUS" whatever else
      // it carries.
      switch (t.Tag) {
        // Tag 0 has no case of its own and lands here. So does any tag outside 1 to 215: a Tag of
        // 216 or 218, for example, would also return "T_PLUSEQ". A caller can therefore not tell
        // tag 0 from an unmapped tag by the returned string alone.
        default: return "T_PLUSEQ";
        // Cases 1 to 30 return names made of punctuation words such as COLON, LPAR and DOTDOT.
        // Each name appears once in the whole switch, so a name maps back to exactly one tag,
        // except "T_PLUSEQ", which the default also returns.
        case 1: return "T_MINUSEQ";
        case 2: return "T_MULTEQ";
        case 3: return "T_DIVEQ";
        case 4: return "T_COLON";
        case 5: return "T_COLONCOLON";
        case 6: return "T_BAR";
        case 7: return "T_AMPERSAND";
        case 8: return "T_QUESTIONMARK";
        case 9: return "T_LCURLY";
        case 10: return "T_RCURLY";
        case 11: return "T_EQUAL";
        case 12: return "T_LT";
        case 13: return "T_GT";
        case 14: return "T_SEMICOLON";
        case 15: return "T_LPAR";
        case 16: return "T_RPAR";
        case 17: return "T_LBRACK";
        case 18: return "T_ANNOTATION_LBRACK";
        case 19: return "T_RBRACK";
        case 20: return "T_PLUS";
        case 21: return "T_MINUS";
        case 22: return "T_MULT";
        case 23: return "T_FSLASH";
        case 24: return "T_COMMA";
        case 25: return "T_ASSIGN";
        case 26: return "T_NOTEQUAL";
        case 27: return "T_LE";
        case 28: return "T_GE";
        case 29: return "T_DOT";
        case 30: return "T_DOTDOT";
        // Tags 31 to 65 form one run whose names all begin with "T_PROPERTYTYPE_". A caller that
        // needs that whole group can test the tag against this range. That test holds only while
        // the numbering keeps the group together.
        case 31: return "T_PROPERTYTYPE_TEXTEXPRESSION";
        case 32: return "T_PROPERTYTYPE_TABLEVIEW";
        case 33: return "T_PROPERTYTYPE_TABLERELATION";
        case 34: return "T_PROPERTYTYPE_TABLEFILTER";
        case 35: return "T_PROPERTYTYPE_STYLEEXPRESSION";
        case 36: return "T_PROPERTYTYPE_STRINGLITERAL";
        case 37: return "T_PROPERTYTYPE_REFERENCE";
        case 38: return "T_PROPERTYTYPE_PERMISSION";
        case 39: return "T_PROPERTYTYPE_PAGEFIELDREFERENCE";
        case 40: return "T_PROPERTYTYPE_ORDERBY";
        case 41: return "T_PROPERTYTYPE_OPTIONVALUES";
        case 42: return "T_PROPERTYTYPE_OBJECTREFERENCE";
        case 43: return "T_PROPERTYTYPE_MULTILANGUAGE";
        case 44: return "T_PROPERTYTYPE_MEMBERREFERENCE";
        case 45: return "T_PROPERTYTYPE_LITERALORENUMLITERAL";
        case 46: return "T_PROPERTYTYPE_LITERAL";
        case 47: return "T_PROPERTYTYPE_LABELORENUMLITERAL";
        case 48: return "T_PROPERTYTYPE_LABEL";
        case 49: return "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS";
        case 50: return "T_PROPERTYTYPE_INTEGEREXPRESSION";
        case 51: return "T_PROPERTYTYPE_INT32LITERAL";
        case 52: return "T_PROPERTYTYPE_IMAGE";
        case 53: return "T_PROPERTYTYPE_FILTERS";
        case 54: return "T_PROPERTYTYPE_ENUMLITERAL";
        case 55: return "T_PROPERTYTYPE_DECIMALPLACES";
        case 56: return "T_PROPERTYTYPE_DATAITEMLINK";
        case 57: return "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS";
        case 58: return "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES";
        case 59: return "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL";
        case 60: return "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST";
        case 61: return "T_PROPERTYTYPE_COMMASEPARATEDFIELDS";
        case 62: return "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS";
        case 63: return "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION";
        case 64: return "T_PROPERTYTYPE_CALCFORMULA";
        case 65: return "T_PROPERTYTYPE_BOOLEAN";
        // From tag 66 to 206 the names are single words. In this stretch they come in reverse
        // alphabetical order, from "T_XOR" down to "T_ACTION", so the tag of a name here can be
        // found by its place in the alphabet.
        case 66: return "T_XOR";
        case 67: return "T_XMLPORT";
        case 68: return "T_WITH";
        case 69: return "T_WHILE";
        case 70: return "T_WHERE";
        case 71: return "T_VIEWS";
        case 72: return "T_VIEW";
        case 73: return "T_VAR";
        case 74: return "T_VALUE";
        case 75: return "T_USING";
        case 76: return "T_USERCONTROL";
        case 77: return "T_UPPERLIMIT";
        case 78: return "T_UNTIL";
        case 79: return "T_TYPE";
        case 80: return "T_TRUE";
        case 81: return "T_TRIGGER";
        case 82: return "T_TO";
        case 83: return "T_THEN";
        case 84: return "T_TEXTELEMENT";
        case 85: return "T_TEXTCONST";
        case 86: return "T_TEXTATTRIBUTE";
        case 87: return "T_TESTREQUESTPAGE";
        case 88: return "T_TESTPAGE";
        case 89: return "T_TEMPORARY";
        case 90: return "T_TABLEEXTENSION";
        case 91: return "T_TABLEELEMENT";
        case 92: return "T_TABLEDATA";
        case 93: return "T_TABLE";
        case 94: return "T_SYSTEMPART";
        case 95: return "T_SYSTEMACTION";
        case 96: return "T_SYSTEM";
        case 97: return "T_SUM";
        case 98: return "T_SORTING";
        case 99: return "T_SEPARATOR";
        case 100: return "T_SCHEMA";
        case 101: return "T_REQUESTPAGE";
        case 102: return "T_REPORTEXTENSION";
        case 103: return "T_REPORT";
        case 104: return "T_REPEATER";
        case 105: return "T_REPEAT";
        case 106: return "T_RENDERING";
        case 107: return "T_RECORD";
        case 108: return "T_QUERY";
        case 109: return "T_PROTECTED";
        case 110: return "T_PROFILEEXTENSION";
        case 111: return "T_PROFILE";
        case 112: return "T_PROCEDURE";
        case 113: return "T_PERMISSIONSETEXTENSION";
        case 114: return "T_PERMISSIONSET";
        case 115: return "T_PART";
        case 116: return "T_PAGEEXTENSION";
        case 117: return "T_PAGECUSTOMIZATION";
        case 118: return "T_PAGE";
        case 119: return "T_ORDER";
        case 120: return "T_OR";
        case 121: return "T_OPTION";
        case 122: return "T_OF";
        case 123: return "T_NOT";
        case 124: return "T_NAMESPACE";
        case 125: return "T_MOVELAST";
        case 126: return "T_MOVEFIRST";
        case 127: return "T_MOVEBEFORE";
        case 128: return "T_MOVEAFTER";
        case 129: return "T_MODIFY";
        case 130: return "T_MOD";
        case 131: return "T_MIN";
        case 132: return "T_MAX";
        case 133: return "T_LOOKUP";
        case 134: return "T_LOCAL";
        case 135: return "T_LAYOUT";
        case 136: return "T_LABELS";
        case 137: return "T_LABEL";
        case 138: return "T_KEYS";
        case 139: return "T_KEY";
        case 140: return "T_IS";
        case 141: return "T_INTERNAL";
        case 142: return "T_INTERFACE";
        case 143: return "T_IN";
        case 144: return "T_IMPLEMENTS";
        case 145: return "T_IF";
        case 146: return "T_GROUP";
        case 147: return "T_GRID";
        case 148: return "T_FOREACH";
        case 149: return "T_FOR";
        case 150: return "T_FIXED";
        case 151: return "T_FILTER";
        case 152: return "T_FILEUPLOADACTION";
        case 153: return "T_FIELDS";
        case 154: return "T_FIELDGROUPS";
        case 155: return "T_FIELDGROUP";
        case 156: return "T_FIELDELEMENT";
        case 157: return "T_FIELDATTRIBUTE";
        case 158: return "T_FIELD";
        case 159: return "T_FALSE";
        case 160: return "T_EXTENDS";
        case 161: return "T_EXIT";
        case 162: return "T_EXIST";
        case 163: return "T_EVENT";
        case 164: return "T_ENUMEXTENSION";
        case 165: return "T_ENUM";
        case 166: return "T_ENTITLEMENT";
        case 167: return "T_END";
        case 168: return "T_ELSE";
        case 169: return "T_ELEMENTS";
        case 170: return "T_DOWNTO";
        case 171: return "T_DOTNET";
        case 172: return "T_DO";
        case 173: return "T_DIV";
        case 174: return "T_DESCENDING";
        case 175: return "T_DATASET";
        case 176: return "T_DATAITEM";
        case 177: return "T_CUSTOMIZES";
        case 178: return "T_CUSTOMACTION";
        case 179: return "T_CUEGROUP";
        case 180: return "T_COUNT";
        case 181: return "T_CONTROLADDIN";
        case 182: return "T_CONST";
        case 183: return "T_COLUMN";
        case 184: return "T_CODEUNIT";
        case 185: return "T_CHARTPART";
        case 186: return "T_CASE";
        case 187: return "T_BREAK";
        case 188: return "T_BEGIN";
        case 189: return "T_AVERAGE";
        case 190: return "T_ASSERTERROR";
        case 191: return "T_ASSEMBLY";
        case 192: return "T_ASCENDING";
        case 193: return "T_AS";
        case 194: return "T_ARRAY";
        case 195: return "T_AREA";
        case 196: return "T_AND";
        case 197: return "T_ANALYSISVIEWS";
        case 198: return "T_ANALYSISVIEW";
        case 199: return "T_ADDLAST";
        case 200: return "T_ADDFIRST";
        case 201: return "T_ADDBEFORE";
        case 202: return "T_ADDAFTER";
        case 203: return "T_ADD";
        case 204: return "T_ACTIONS";
        case 205: return "T_ACTIONREF";
        case 206: return "T_ACTION";
        // Tag 207 returns "T_ID". It comes after the word run, so a name outside the listed words
        // gets a tag that sorts apart from them.
        case 207: return "T_ID";
        // Tag 208 returns the "T_EOF" name. This is a different number from _fsyacc_endOfInputTag,
        // which is 218, so the two values must not be used in place of each other.
        case 208: return "T_EOF";
        // Tags 209 to 215 close the switch with names for dates, times, strings and numbers. The
        // top of this run, 215, is the highest tag with a case. The two tag properties above start
        // at 216, just past it.
        case 209: return "T_DATETIME";
        case 210: return "T_TIME";
        case 211: return "T_DATE";
        case 212: return "T_STRING";
        case 213: return "T_BIGINT";
        case 214: return "T_INT";
        // Changing a tag's number here also changes every string a caller reads for it. Lookups
        // that compare against these names, or that lean on the ranges above, would then return
        // the wrong result.
        case 215: return "T_REAL";
      }
    }
  }
}
