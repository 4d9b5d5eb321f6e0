/*
 * Returns the payload carried by a Parser.token, as an object, chosen only by the token's integer
 * Tag. Tags 0 through 30 and tag 208 return null without looking at the token further. Every other
 * tag from 31 to 215 casts t to one nested token type and returns that type's item field. A Tag
 * outside 0..215 reaches the null after the switch, so the result for an unknown tag looks the
 * same as the result for a tag that carries no data. The method keeps no state and calls nothing,
 * so calls can come in any order.
 */
namespace Vallavan.Syntax
{
    using System.Runtime.CompilerServices;

    public static partial class Parser
    {
        /// <summary>
        /// Reads t.Tag before any case runs, so t has to be non-null. Each data case trusts that
        /// Tag matches t's runtime type. For example, a token reporting Tag 66 must really be a
        /// T_XOR, or the explicit cast in that case throws. The return type is object so that
        /// payloads of different item types fit one signature. A caller has to know, from the tag,
        /// what type to cast the result back to.
        /// </summary>
        public static object _fsyacc_dataOfToken(Parser.token t)
        {
            // Dispatch is by number only, and the case numbers must agree with the Tag each token
            // type reports. If a token type is added or the tags are renumbered, these cases have
            // to change with them. Otherwise a tag lands on the wrong cast or silently falls to
            // the null at the end.
            switch(t.Tag)
            {
                // Tags 0 through 30 form a contiguous run of cases that each return null. For
                // these tags nothing is extracted from t beyond its Tag.
                case 0:
                {
                    // No cast or field read happens here, so a token with Tag 0 returns null
                    // whatever its runtime type, and this case cannot throw.
                    return (object)null;
                }

                // Tag 1 gets the same null as tag 0. A caller reading payloads for this run learns
                // nothing from the return value and has to rely on the tag itself.
                case 1:
                {
                    return (object)null;
                }

                case 2:
                {
                    return (object)null;
                }

                case 3:
                {
                    return (object)null;
                }

                case 4:
                {
                    return (object)null;
                }

                case 5:
                {
                    return (object)null;
                }

                case 6:
                {
                    return (object)null;
                }

                case 7:
                {
                    return (object)null;
                }

                case 8:
                {
                    return (object)null;
                }

                // Tag 9 behaves like the rest of the 0 to 30 run. Giving any of these tags data
                // would mean replacing the null with a cast and item read like the cases from 31
                // on.
                case 9:
                {
                    return (object)null;
                }

                case 10:
                {
                    return (object)null;
                }

                case 11:
                {
                    return (object)null;
                }

                case 12:
                {
                    return (object)null;
                }

                case 13:
                {
                    return (object)null;
                }

                case 14:
                {
                    return (object)null;
                }

                case 15:
                {
                    return (object)null;
                }

                case 16:
                {
                    return (object)null;
                }

                case 17:
                {
                    return (object)null;
                }

                case 18:
                {
                    return (object)null;
                }

                case 19:
                {
                    return (object)null;
                }

                case 20:
                {
                    return (object)null;
                }

                case 21:
                {
                    return (object)null;
                }

                case 22:
                {
                    return (object)null;
                }

                case 23:
                {
                    return (object)null;
                }

                case 24:
                {
                    return (object)null;
                }

                case 25:
                {
                    return (object)null;
                }

                case 26:
                {
                    return (object)null;
                }

                case 27:
                {
                    return (object)null;
                }

                case 28:
                {
                    return (object)null;
                }

                case 29:
                {
                    return (object)null;
                }

                // Worked boundary: a token with Tag 30 gets null here, while Tag 31 in the next
                // case is the first tag whose item is read.
                case 30:
                {
                    return (object)null;
                }

                // Tags 31 through 65, 35 cases in all, cast to types whose names start with
                // T_PROPERTYTYPE_. Each of them returns item.
                case 31: // T_PROPERTYTYPE_TEXTEXPRESSION
                {
                    // This cast is the step that can fail. It succeeds only when t's runtime type
                    // is T_PROPERTYTYPE_TEXTEXPRESSION, which the Tag check assumes but does not
                    // verify.
                    var tmp = (Parser.token.T_PROPERTYTYPE_TEXTEXPRESSION)t;

                    // Converting tmp.item to object gives every case one return type. If item is a
                    // value type, this boxes it, so each call yields a new box.
                    return (object)tmp.item;
                }

                case 32: // T_PROPERTYTYPE_TABLEVIEW
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_TABLEVIEW)t;

                    return (object)tmp.item;
                }

                case 33: // T_PROPERTYTYPE_TABLERELATION
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_TABLERELATION)t;

                    return (object)tmp.item;
                }

                case 34: // T_PROPERTYTYPE_TABLEFILTER
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_TABLEFILTER)t;

                    return (object)tmp.item;
                }

                case 35: // T_PROPERTYTYPE_STYLEEXPRESSION
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_STYLEEXPRESSION)t;

                    return (object)tmp.item;
                }

                case 36: // T_PROPERTYTYPE_STRINGLITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_STRINGLITERAL)t;

                    return (object)tmp.item;
                }

                case 37: // T_PROPERTYTYPE_REFERENCE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_REFERENCE)t;

                    return (object)tmp.item;
                }

                case 38: // T_PROPERTYTYPE_PERMISSION
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_PERMISSION)t;

                    return (object)tmp.item;
                }

                case 39: // T_PROPERTYTYPE_PAGEFIELDREFERENCE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_PAGEFIELDREFERENCE)t;

                    return (object)tmp.item;
                }

                case 40: // T_PROPERTYTYPE_ORDERBY
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_ORDERBY)t;

                    return (object)tmp.item;
                }

                case 41: // T_PROPERTYTYPE_OPTIONVALUES
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_OPTIONVALUES)t;

                    return (object)tmp.item;
                }

                case 42: // T_PROPERTYTYPE_OBJECTREFERENCE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_OBJECTREFERENCE)t;

                    return (object)tmp.item;
                }

                case 43: // T_PROPERTYTYPE_MULTILANGUAGE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_MULTILANGUAGE)t;

                    return (object)tmp.item;
                }

                case 44: // T_PROPERTYTYPE_MEMBERREFERENCE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_MEMBERREFERENCE)t;

                    return (object)tmp.item;
                }

                case 45: // T_PROPERTYTYPE_LITERALORENUMLITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_LITERALORENUMLITERAL)t;

                    return (object)tmp.item;
                }

                case 46: // T_PROPERTYTYPE_LITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_LITERAL)t;

                    return (object)tmp.item;
                }

                case 47: // T_PROPERTYTYPE_LABELORENUMLITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_LABELORENUMLITERAL)t;

                    return (object)tmp.item;
                }

                case 48: // T_PROPERTYTYPE_LABEL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_LABEL)t;

                    return (object)tmp.item;
                }

                case 49: // T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS)t;

                    return (object)tmp.item;
                }

                case 50: // T_PROPERTYTYPE_INTEGEREXPRESSION
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_INTEGEREXPRESSION)t;

                    // The item reaches the caller unchanged apart from the object conversion.
                    // Nothing here parses or validates it, so any check on a tag 50 payload has to
                    // happen after this method returns.
                    return (object)tmp.item;
                }

                case 51: // T_PROPERTYTYPE_INT32LITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_INT32LITERAL)t;

                    return (object)tmp.item;
                }

                case 52: // T_PROPERTYTYPE_IMAGE
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_IMAGE)t;

                    return (object)tmp.item;
                }

                case 53: // T_PROPERTYTYPE_FILTERS
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_FILTERS)t;

                    return (object)tmp.item;
                }

                case 54: // T_PROPERTYTYPE_ENUMLITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_ENUMLITERAL)t;

                    return (object)tmp.item;
                }

                case 55: // T_PROPERTYTYPE_DECIMALPLACES
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_DECIMALPLACES)t;

                    return (object)tmp.item;
                }

                case 56: // T_PROPERTYTYPE_DATAITEMLINK
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_DATAITEMLINK)t;

                    return (object)tmp.item;
                }

                case 57: // T_PROPERTYTYPE_COMMASEPARATEDSTRINGS
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS)t;

                    return (object)tmp.item;
                }

                case 58: // T_PROPERTYTYPE_COMMASEPARATEDREFERENCES
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES)t;

                    return (object)tmp.item;
                }

                case 59: // T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL)t;

                    return (object)tmp.item;
                }

                case 60: // T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST)t;

                    return (object)tmp.item;
                }

                case 61: // T_PROPERTYTYPE_COMMASEPARATEDFIELDS
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS)t;

                    return (object)tmp.item;
                }

                case 62: // T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS)t;

                    return (object)tmp.item;
                }

                case 63: // T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION)t;

                    return (object)tmp.item;
                }

                case 64: // T_PROPERTYTYPE_CALCFORMULA
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_CALCFORMULA)t;

                    return (object)tmp.item;
                }

                // Tag 65 closes the T_PROPERTYTYPE_ run. From tag 66 on, the cast types drop that
                // prefix but follow the same cast-and-return pattern.
                case 65: // T_PROPERTYTYPE_BOOLEAN
                {
                    var tmp = (Parser.token.T_PROPERTYTYPE_BOOLEAN)t;

                    return (object)tmp.item;
                }

                // Tags 66 through 207 each cast to their own nested type and return item. Read
                // without their T_ prefix or Token suffix, the type names from here to tag 206
                // fall in reverse alphabetical order. This can help place a new type, but only the
                // Tag number decides which case runs.
                case 66: // T_XOR
                {
                    var tmp = (Parser.token.T_XOR)t;

                    return (object)tmp.item;
                }

                case 67: // T_XMLPORT
                {
                    var tmp = (Parser.token.T_XMLPORT)t;

                    return (object)tmp.item;
                }

                // Example: a token whose Tag is 68 is cast to T_WITH. If it were a T_WHILE, whose
                // own case is 69, this cast would throw instead of returning.
                case 68: // T_WITH
                {
                    var tmp = (Parser.token.T_WITH)t;

                    return (object)tmp.item;
                }

                case 69: // T_WHILE
                {
                    var tmp = (Parser.token.T_WHILE)t;

                    return (object)tmp.item;
                }

                case 70: // T_WHERE
                {
                    var tmp = (Parser.token.T_WHERE)t;

                    return (object)tmp.item;
                }

                case 71: // T_VIEWS
                {
                    var tmp = (Parser.token.T_VIEWS)t;

                    return (object)tmp.item;
                }

                case 72: // T_VIEW
                {
                    var tmp = (Parser.token.T_VIEW)t;

                    return (object)tmp.item;
                }

                case 73: // T_VAR
                {
                    var tmp = (Parser.token.T_VAR)t;

                    return (object)tmp.item;
                }

                case 74: // T_VALUE
                {
                    var tmp = (Parser.token.T_VALUE)t;

                    return (object)tmp.item;
                }

                case 75: // T_USING
                {
                    var tmp = (Parser.token.T_USING)t;

                    return (object)tmp.item;
                }

                case 76: // T_USERCONTROL
                {
                    var tmp = (Parser.token.T_USERCONTROL)t;

                    return (object)tmp.item;
                }

                case 77: // T_UPPERLIMIT
                {
                    var tmp = (Parser.token.T_UPPERLIMIT)t;

                    return (object)tmp.item;
                }

                case 78: // T_UNTIL
                {
                    var tmp = (Parser.token.T_UNTIL)t;

                    return (object)tmp.item;
                }

                case 79: // T_TYPE
                {
                    var tmp = (Parser.token.T_TYPE)t;

                    return (object)tmp.item;
                }

                case 80: // T_TRUE
                {
                    var tmp = (Parser.token.T_TRUE)t;

                    return (object)tmp.item;
                }

                case 81: // T_TRIGGER
                {
                    var tmp = (Parser.token.T_TRIGGER)t;

                    return (object)tmp.item;
                }

                // ToToken, like OrToken, OfToken, IsToken, InToken, IfToken, ForToken, DoToken,
                // AsToken, IdToken and IntToken further on, carries a Token suffix instead of a T_
                // prefix. The switch treats it exactly like its neighbours.
                case 82: // ToToken
                {
                    var tmp = (Parser.token.ToToken)t;

                    return (object)tmp.item;
                }

                case 83: // T_THEN
                {
                    var tmp = (Parser.token.T_THEN)t;

                    return (object)tmp.item;
                }

                case 84: // T_TEXTELEMENT
                {
                    var tmp = (Parser.token.T_TEXTELEMENT)t;

                    return (object)tmp.item;
                }

                case 85: // T_TEXTCONST
                {
                    var tmp = (Parser.token.T_TEXTCONST)t;

                    return (object)tmp.item;
                }

                case 86: // T_TEXTATTRIBUTE
                {
                    var tmp = (Parser.token.T_TEXTATTRIBUTE)t;

                    return (object)tmp.item;
                }

                case 87: // T_TESTREQUESTPAGE
                {
                    var tmp = (Parser.token.T_TESTREQUESTPAGE)t;

                    return (object)tmp.item;
                }

                case 88: // T_TESTPAGE
                {
                    var tmp = (Parser.token.T_TESTPAGE)t;

                    return (object)tmp.item;
                }

                case 89: // T_TEMPORARY
                {
                    var tmp = (Parser.token.T_TEMPORARY)t;

                    return (object)tmp.item;
                }

                case 90: // T_TABLEEXTENSION
                {
                    var tmp = (Parser.token.T_TABLEEXTENSION)t;

                    return (object)tmp.item;
                }

                case 91: // T_TABLEELEMENT
                {
                    var tmp = (Parser.token.T_TABLEELEMENT)t;

                    return (object)tmp.item;
                }

                case 92: // T_TABLEDATA
                {
                    var tmp = (Parser.token.T_TABLEDATA)t;

                    return (object)tmp.item;
                }

                // Example: Tag 93 reads item from a T_TABLE, while Tag 90 reads it from a
                // T_TABLEEXTENSION. The similar names do not matter, only the distinct tag
                // numbers.
                case 93: // T_TABLE
                {
                    var tmp = (Parser.token.T_TABLE)t;

                    return (object)tmp.item;
                }

                case 94: // T_SYSTEMPART
                {
                    var tmp = (Parser.token.T_SYSTEMPART)t;

                    return (object)tmp.item;
                }

                case 95: // T_SYSTEMACTION
                {
                    var tmp = (Parser.token.T_SYSTEMACTION)t;

                    return (object)tmp.item;
                }

                case 96: // T_SYSTEM
                {
                    var tmp = (Parser.token.T_SYSTEM)t;

                    return (object)tmp.item;
                }

                case 97: // T_SUM
                {
                    var tmp = (Parser.token.T_SUM)t;

                    return (object)tmp.item;
                }

                case 98: // T_SORTING
                {
                    var tmp = (Parser.token.T_SORTING)t;

                    return (object)tmp.item;
                }

                case 99: // T_SEPARATOR
                {
                    var tmp = (Parser.token.T_SEPARATOR)t;

                    return (object)tmp.item;
                }

                case 100: // T_SCHEMA
                {
                    var tmp = (Parser.token.T_SCHEMA)t;

                    return (object)tmp.item;
                }

                case 101: // T_REQUESTPAGE
                {
                    var tmp = (Parser.token.T_REQUESTPAGE)t;

                    return (object)tmp.item;
                }

                case 102: // T_REPORTEXTENSION
                {
                    var tmp = (Parser.token.T_REPORTEXTENSION)t;

                    return (object)tmp.item;
                }

                case 103: // T_REPORT
                {
                    var tmp = (Parser.token.T_REPORT)t;

                    return (object)tmp.item;
                }

                case 104: // T_REPEATER
                {
                    var tmp = (Parser.token.T_REPEATER)t;

                    return (object)tmp.item;
                }

                case 105: // T_REPEAT
                {
                    var tmp = (Parser.token.T_REPEAT)t;

                    return (object)tmp.item;
                }

                case 106: // T_RENDERING
                {
                    var tmp = (Parser.token.T_RENDERING)t;

                    return (object)tmp.item;
                }

                case 107: // T_RECORD
                {
                    var tmp = (Parser.token.T_RECORD)t;

                    return (object)tmp.item;
                }

                case 108: // T_QUERY
                {
                    var tmp = (Parser.token.T_QUERY)t;

                    return (object)tmp.item;
                }

                case 109: // T_PROTECTED
                {
                    var tmp = (Parser.token.T_PROTECTED)t;

                    return (object)tmp.item;
                }

                case 110: // T_PROFILEEXTENSION
                {
                    var tmp = (Parser.token.T_PROFILEEXTENSION)t;

                    return (object)tmp.item;
                }

                case 111: // T_PROFILE
                {
                    var tmp = (Parser.token.T_PROFILE)t;

                    return (object)tmp.item;
                }

                case 112: // T_PROCEDURE
                {
                    var tmp = (Parser.token.T_PROCEDURE)t;

                    return (object)tmp.item;
                }

                case 113: // T_PERMISSIONSETEXTENSION
                {
                    var tmp = (Parser.token.T_PERMISSIONSETEXTENSION)t;

                    return (object)tmp.item;
                }

                case 114: // T_PERMISSIONSET
                {
                    var tmp = (Parser.token.T_PERMISSIONSET)t;

                    return (object)tmp.item;
                }

                case 115: // T_PART
                {
                    var tmp = (Parser.token.T_PART)t;

                    return (object)tmp.item;
                }

                case 116: // T_PAGEEXTENSION
                {
                    var tmp = (Parser.token.T_PAGEEXTENSION)t;

                    return (object)tmp.item;
                }

                case 117: // T_PAGECUSTOMIZATION
                {
                    var tmp = (Parser.token.T_PAGECUSTOMIZATION)t;

                    return (object)tmp.item;
                }

                case 118: // T_PAGE
                {
                    var tmp = (Parser.token.T_PAGE)t;

                    return (object)tmp.item;
                }

                case 119: // T_ORDER
                {
                    var tmp = (Parser.token.T_ORDER)t;

                    return (object)tmp.item;
                }

                // Tag 120 sits between T_ORDER at 119 and T_OPTION at 121. The number, not the
                // type name, is what selects this case.
                case 120: // OrToken
                {
                    var tmp = (Parser.token.OrToken)t;

                    return (object)tmp.item;
                }

                case 121: // T_OPTION
                {
                    var tmp = (Parser.token.T_OPTION)t;

                    return (object)tmp.item;
                }

                case 122: // OfToken
                {
                    var tmp = (Parser.token.OfToken)t;

                    return (object)tmp.item;
                }

                case 123: // T_NOT
                {
                    var tmp = (Parser.token.T_NOT)t;

                    return (object)tmp.item;
                }

                case 124: // T_NAMESPACE
                {
                    var tmp = (Parser.token.T_NAMESPACE)t;

                    return (object)tmp.item;
                }

                case 125: // T_MOVELAST
                {
                    var tmp = (Parser.token.T_MOVELAST)t;

                    return (object)tmp.item;
                }

                case 126: // T_MOVEFIRST
                {
                    var tmp = (Parser.token.T_MOVEFIRST)t;

                    return (object)tmp.item;
                }

                case 127: // T_MOVEBEFORE
                {
                    var tmp = (Parser.token.T_MOVEBEFORE)t;

                    return (object)tmp.item;
                }

                case 128: // T_MOVEAFTER
                {
                    var tmp = (Parser.token.T_MOVEAFTER)t;

                    return (object)tmp.item;
                }

                case 129: // T_MODIFY
                {
                    var tmp = (Parser.token.T_MODIFY)t;

                    return (object)tmp.item;
                }

                case 130: // T_MOD
                {
                    var tmp = (Parser.token.T_MOD)t;

                    return (object)tmp.item;
                }

                case 131: // T_MIN
                {
                    var tmp = (Parser.token.T_MIN)t;

                    return (object)tmp.item;
                }

                case 132: // T_MAX
                {
                    var tmp = (Parser.token.T_MAX)t;

                    return (object)tmp.item;
                }

                case 133: // T_LOOKUP
                {
                    var tmp = (Parser.token.T_LOOKUP)t;

                    return (object)tmp.item;
                }

                case 134: // T_LOCAL
                {
                    var tmp = (Parser.token.T_LOCAL)t;

                    return (object)tmp.item;
                }

                case 135: // T_LAYOUT
                {
                    var tmp = (Parser.token.T_LAYOUT)t;

                    return (object)tmp.item;
                }

                case 136: // T_LABELS
                {
                    var tmp = (Parser.token.T_LABELS)t;

                    return (object)tmp.item;
                }

                case 137: // T_LABEL
                {
                    var tmp = (Parser.token.T_LABEL)t;

                    return (object)tmp.item;
                }

                case 138: // T_KEYS
                {
                    var tmp = (Parser.token.T_KEYS)t;

                    return (object)tmp.item;
                }

                case 139: // T_KEY
                {
                    var tmp = (Parser.token.T_KEY)t;

                    return (object)tmp.item;
                }

                // IsToken at 140 falls between T_KEY at 139 and T_INTERNAL at 141. A token of this
                // type reporting any other tag would hit a different cast and fail.
                case 140: // IsToken
                {
                    var tmp = (Parser.token.IsToken)t;

                    return (object)tmp.item;
                }

                case 141: // T_INTERNAL
                {
                    var tmp = (Parser.token.T_INTERNAL)t;

                    return (object)tmp.item;
                }

                case 142: // T_INTERFACE
                {
                    var tmp = (Parser.token.T_INTERFACE)t;

                    return (object)tmp.item;
                }

                case 143: // InToken
                {
                    var tmp = (Parser.token.InToken)t;

                    return (object)tmp.item;
                }

                case 144: // T_IMPLEMENTS
                {
                    var tmp = (Parser.token.T_IMPLEMENTS)t;

                    return (object)tmp.item;
                }

                case 145: // IfToken
                {
                    var tmp = (Parser.token.IfToken)t;

                    return (object)tmp.item;
                }

                case 146: // T_GROUP
                {
                    var tmp = (Parser.token.T_GROUP)t;

                    return (object)tmp.item;
                }

                case 147: // T_GRID
                {
                    var tmp = (Parser.token.T_GRID)t;

                    return (object)tmp.item;
                }

                case 148: // T_FOREACH
                {
                    var tmp = (Parser.token.T_FOREACH)t;

                    return (object)tmp.item;
                }

                case 149: // ForToken
                {
                    var tmp = (Parser.token.ForToken)t;

                    return (object)tmp.item;
                }

                case 150: // T_FIXED
                {
                    var tmp = (Parser.token.T_FIXED)t;

                    return (object)tmp.item;
                }

                case 151: // T_FILTER
                {
                    var tmp = (Parser.token.T_FILTER)t;

                    return (object)tmp.item;
                }

                case 152: // T_FILEUPLOADACTION
                {
                    var tmp = (Parser.token.T_FILEUPLOADACTION)t;

                    return (object)tmp.item;
                }

                case 153: // T_FIELDS
                {
                    var tmp = (Parser.token.T_FIELDS)t;

                    return (object)tmp.item;
                }

                case 154: // T_FIELDGROUPS
                {
                    var tmp = (Parser.token.T_FIELDGROUPS)t;

                    return (object)tmp.item;
                }

                case 155: // T_FIELDGROUP
                {
                    var tmp = (Parser.token.T_FIELDGROUP)t;

                    return (object)tmp.item;
                }

                case 156: // T_FIELDELEMENT
                {
                    var tmp = (Parser.token.T_FIELDELEMENT)t;

                    return (object)tmp.item;
                }

                case 157: // T_FIELDATTRIBUTE
                {
                    var tmp = (Parser.token.T_FIELDATTRIBUTE)t;

                    return (object)tmp.item;
                }

                case 158: // T_FIELD
                {
                    var tmp = (Parser.token.T_FIELD)t;

                    return (object)tmp.item;
                }

                // Example: a T_FALSE token with Tag 159 returns its item here. A T_TRUE token
                // would have to report 80 to reach its own case at the top of this run.
                case 159: // T_FALSE
                {
                    var tmp = (Parser.token.T_FALSE)t;

                    return (object)tmp.item;
                }

                case 160: // T_EXTENDS
                {
                    var tmp = (Parser.token.T_EXTENDS)t;

                    return (object)tmp.item;
                }

                case 161: // T_EXIT
                {
                    var tmp = (Parser.token.T_EXIT)t;

                    return (object)tmp.item;
                }

                case 162: // T_EXIST
                {
                    var tmp = (Parser.token.T_EXIST)t;

                    return (object)tmp.item;
                }

                case 163: // T_EVENT
                {
                    var tmp = (Parser.token.T_EVENT)t;

                    return (object)tmp.item;
                }

                case 164: // T_ENUMEXTENSION
                {
                    var tmp = (Parser.token.T_ENUMEXTENSION)t;

                    return (object)tmp.item;
                }

                case 165: // T_ENUM
                {
                    var tmp = (Parser.token.T_ENUM)t;

                    return (object)tmp.item;
                }

                case 166: // T_ENTITLEMENT
                {
                    var tmp = (Parser.token.T_ENTITLEMENT)t;

                    return (object)tmp.item;
                }

                // The result is returned as object. A caller that wants the typed payload of a tag
                // 167 token has to cast it back to the type of T_END's item.
                case 167: // T_END
                {
                    var tmp = (Parser.token.T_END)t;

                    return (object)tmp.item;
                }

                case 168: // T_ELSE
                {
                    var tmp = (Parser.token.T_ELSE)t;

                    return (object)tmp.item;
                }

                case 169: // T_ELEMENTS
                {
                    var tmp = (Parser.token.T_ELEMENTS)t;

                    return (object)tmp.item;
                }

                case 170: // T_DOWNTO
                {
                    var tmp = (Parser.token.T_DOWNTO)t;

                    return (object)tmp.item;
                }

                case 171: // T_DOTNET
                {
                    var tmp = (Parser.token.T_DOTNET)t;

                    return (object)tmp.item;
                }

                case 172: // DoToken
                {
                    var tmp = (Parser.token.DoToken)t;

                    return (object)tmp.item;
                }

                case 173: // T_DIV
                {
                    var tmp = (Parser.token.T_DIV)t;

                    return (object)tmp.item;
                }

                case 174: // T_DESCENDING
                {
                    var tmp = (Parser.token.T_DESCENDING)t;

                    return (object)tmp.item;
                }

                case 175: // T_DATASET
                {
                    var tmp = (Parser.token.T_DATASET)t;

                    return (object)tmp.item;
                }

                case 176: // T_DATAITEM
                {
                    var tmp = (Parser.token.T_DATAITEM)t;

                    return (object)tmp.item;
                }

                case 177: // T_CUSTOMIZES
                {
                    var tmp = (Parser.token.T_CUSTOMIZES)t;

                    return (object)tmp.item;
                }

                case 178: // T_CUSTOMACTION
                {
                    var tmp = (Parser.token.T_CUSTOMACTION)t;

                    return (object)tmp.item;
                }

                case 179: // T_CUEGROUP
                {
                    var tmp = (Parser.token.T_CUEGROUP)t;

                    return (object)tmp.item;
                }

                case 180: // T_COUNT
                {
                    var tmp = (Parser.token.T_COUNT)t;

                    return (object)tmp.item;
                }

                case 181: // T_CONTROLADDIN
                {
                    var tmp = (Parser.token.T_CONTROLADDIN)t;

                    return (object)tmp.item;
                }

                case 182: // T_CONST
                {
                    var tmp = (Parser.token.T_CONST)t;

                    return (object)tmp.item;
                }

                case 183: // T_COLUMN
                {
                    var tmp = (Parser.token.T_COLUMN)t;

                    return (object)tmp.item;
                }

                case 184: // T_CODEUNIT
                {
                    var tmp = (Parser.token.T_CODEUNIT)t;

                    return (object)tmp.item;
                }

                case 185: // T_CHARTPART
                {
                    var tmp = (Parser.token.T_CHARTPART)t;

                    return (object)tmp.item;
                }

                case 186: // T_CASE
                {
                    var tmp = (Parser.token.T_CASE)t;

                    return (object)tmp.item;
                }

                case 187: // T_BREAK
                {
                    var tmp = (Parser.token.T_BREAK)t;

                    return (object)tmp.item;
                }

                case 188: // T_BEGIN
                {
                    var tmp = (Parser.token.T_BEGIN)t;

                    return (object)tmp.item;
                }

                case 189: // T_AVERAGE
                {
                    var tmp = (Parser.token.T_AVERAGE)t;

                    return (object)tmp.item;
                }

                case 190: // T_ASSERTERROR
                {
                    var tmp = (Parser.token.T_ASSERTERROR)t;

                    return (object)tmp.item;
                }

                case 191: // T_ASSEMBLY
                {
                    var tmp = (Parser.token.T_ASSEMBLY)t;

                    return (object)tmp.item;
                }

                case 192: // T_ASCENDING
                {
                    var tmp = (Parser.token.T_ASCENDING)t;

                    return (object)tmp.item;
                }

                // AsToken at 193 sits after T_ASCENDING at 192. Both follow the same pattern, so
                // moving either one only means changing its case number in step with its Tag.
                case 193: // AsToken
                {
                    var tmp = (Parser.token.AsToken)t;

                    return (object)tmp.item;
                }

                case 194: // T_ARRAY
                {
                    var tmp = (Parser.token.T_ARRAY)t;

                    return (object)tmp.item;
                }

                case 195: // T_AREA
                {
                    var tmp = (Parser.token.T_AREA)t;

                    return (object)tmp.item;
                }

                case 196: // T_AND
                {
                    var tmp = (Parser.token.T_AND)t;

                    return (object)tmp.item;
                }

                case 197: // T_ANALYSISVIEWS
                {
                    var tmp = (Parser.token.T_ANALYSISVIEWS)t;

                    return (object)tmp.item;
                }

                case 198: // T_ANALYSISVIEW
                {
                    var tmp = (Parser.token.T_ANALYSISVIEW)t;

                    return (object)tmp.item;
                }

                case 199: // T_ADDLAST
                {
                    var tmp = (Parser.token.T_ADDLAST)t;

                    return (object)tmp.item;
                }

                case 200: // T_ADDFIRST
                {
                    var tmp = (Parser.token.T_ADDFIRST)t;

                    return (object)tmp.item;
                }

                case 201: // T_ADDBEFORE
                {
                    var tmp = (Parser.token.T_ADDBEFORE)t;

                    return (object)tmp.item;
                }

                case 202: // T_ADDAFTER
                {
                    var tmp = (Parser.token.T_ADDAFTER)t;

                    return (object)tmp.item;
                }

                case 203: // T_ADD
                {
                    var tmp = (Parser.token.T_ADD)t;

                    return (object)tmp.item;
                }

                case 204: // T_ACTIONS
                {
                    var tmp = (Parser.token.T_ACTIONS)t;

                    return (object)tmp.item;
                }

                case 205: // T_ACTIONREF
                {
                    var tmp = (Parser.token.T_ACTIONREF)t;

                    return (object)tmp.item;
                }

                case 206: // T_ACTION
                {
                    var tmp = (Parser.token.T_ACTION)t;

                    return (object)tmp.item;
                }

                // Tag 207 is the last case of the unbroken run of payload cases that began at 31.
                case 207: // IdToken
                {
                    var tmp = (Parser.token.IdToken)t;

                    return (object)tmp.item;
                }

                // Tag 208 lies between data-bearing tags but returns null like tags 0 to 30. Code
                // that assumes every tag above 30 carries data has to make an exception for this
                // one.
                case 208:
                {
                    return (object)null;
                }

                // Tags 209 through 215 resume the cast-and-return pattern for the seven types from
                // T_DATETIME to T_REAL.
                case 209: // T_DATETIME
                {
                    var tmp = (Parser.token.T_DATETIME)t;

                    return (object)tmp.item;
                }

                case 210: // T_TIME
                {
                    var tmp = (Parser.token.T_TIME)t;

                    return (object)tmp.item;
                }

                case 211: // T_DATE
                {
                    var tmp = (Parser.token.T_DATE)t;

                    return (object)tmp.item;
                }

                case 212: // T_STRING
                {
                    var tmp = (Parser.token.T_STRING)t;

                    return (object)tmp.item;
                }

                case 213: // T_BIGINT
                {
                    var tmp = (Parser.token.T_BIGINT)t;

                    return (object)tmp.item;
                }

                // Example: a token with Tag 214 is cast to IntToken and its item is returned as
                // object. Tag 213 would instead read from T_BIGINT.
                case 214: // IntToken
                {
                    var tmp = (Parser.token.IntToken)t;

                    return (object)tmp.item;
                }

                // Tag 215 is the highest case. A token with Tag 216, or with a negative Tag,
                // matches nothing and falls through the switch.
                case 215: // T_REAL
                {
                    var tmp = (Parser.token.T_REAL)t;

                    return (object)tmp.item;
                }

            }

            // Every case returns, so this line is reached only when no case matched. An
            // unrecognised Tag therefore yields null instead of an exception, and looks the same
            // as tags 0 to 30 and 208.
            return (object)null;
        }
    }
}
