/*
 * Compares the payloads of two tokens of the same union case, inside the partial Parser class,
 * with one switch arm for each case it names. The runtime type of the first token selects the arm.
 * The second token is cast to that same case, and the two item values are compared: through static
 * string.Equals in every arm but one, and through == for IntToken. Cases without an arm, and a
 * null first token, reach the default and count as equal. Callers must establish beforehand that
 * both tokens are the same case, because this method never tests it.
 */
namespace Vallavan.Syntax {

  using Microsoft.FSharp.Core;

  public static partial class Parser {

    internal static bool TokenEquals2(token @this, token obj, Unit unitVar) {
      // Type patterns never match null, so a null @this skips every arm and lands in default.
      // Otherwise the arms are tried from top to bottom, and the first type pattern that matches
      // the runtime type of @this wins. Every arm returns at once, so nothing falls through to a
      // later arm.
      switch (@this) {
        // Every T_PROPERTYTYPE_ arm takes the same three steps: bind @this as value, cast obj to
        // the identical case, and compare the two items. When the items are strings the comparison
        // is ordinal and case-sensitive. For example, "Yes" against "Yes" gives true, while "Yes"
        // against "yes" gives false.
        case token.T_PROPERTYTYPE_TEXTEXPRESSION value:
          // The cast names the same type as the pattern on the line above. If an arm is copied for
          // another case, both names must be changed together, or the cast will target the wrong
          // case.
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_TEXTEXPRESSION)obj).item);
        case token.T_PROPERTYTYPE_TABLEVIEW value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_TABLEVIEW)obj).item);
        case token.T_PROPERTYTYPE_TABLERELATION value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_TABLERELATION)obj).item);
        case token.T_PROPERTYTYPE_TABLEFILTER value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_TABLEFILTER)obj).item);
        case token.T_PROPERTYTYPE_STYLEEXPRESSION value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_STYLEEXPRESSION)obj).item);
        case token.T_PROPERTYTYPE_STRINGLITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_STRINGLITERAL)obj).item);
        case token.T_PROPERTYTYPE_REFERENCE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_REFERENCE)obj).item);
        case token.T_PROPERTYTYPE_PERMISSION value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_PERMISSION)obj).item);
        case token.T_PROPERTYTYPE_PAGEFIELDREFERENCE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_PAGEFIELDREFERENCE)obj).item);
        case token.T_PROPERTYTYPE_ORDERBY value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_ORDERBY)obj).item);
        case token.T_PROPERTYTYPE_OPTIONVALUES value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_OPTIONVALUES)obj).item);
        case token.T_PROPERTYTYPE_OBJECTREFERENCE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_OBJECTREFERENCE)obj).item);
        case token.T_PROPERTYTYPE_MULTILANGUAGE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_MULTILANGUAGE)obj).item);
        case token.T_PROPERTYTYPE_MEMBERREFERENCE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_MEMBERREFERENCE)obj).item);
        case token.T_PROPERTYTYPE_LITERALORENUMLITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_LITERALORENUMLITERAL)obj).item);
        case token.T_PROPERTYTYPE_LITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_LITERAL)obj).item);
        case token.T_PROPERTYTYPE_LABELORENUMLITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_LABELORENUMLITERAL)obj).item);
        case token.T_PROPERTYTYPE_LABEL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_LABEL)obj).item);
        case token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS)obj).item);
        case token.T_PROPERTYTYPE_INTEGEREXPRESSION value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_INTEGEREXPRESSION)obj).item);
        // T_PROPERTYTYPE_INTEGEREXPRESSION above and T_PROPERTYTYPE_INT32LITERAL here still go
        // through string.Equals, not ==. Their items are therefore matched as whole values rather
        // than by any numeric reading, so if they are strings, "07" and "7" compare unequal.
        case token.T_PROPERTYTYPE_INT32LITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_INT32LITERAL)obj).item);
        case token.T_PROPERTYTYPE_IMAGE value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_IMAGE)obj).item);
        case token.T_PROPERTYTYPE_FILTERS value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_FILTERS)obj).item);
        case token.T_PROPERTYTYPE_ENUMLITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_ENUMLITERAL)obj).item);
        case token.T_PROPERTYTYPE_DECIMALPLACES value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_DECIMALPLACES)obj).item);
        case token.T_PROPERTYTYPE_DATAITEMLINK value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_DATAITEMLINK)obj).item);
        // The COMMASEPARATED arms compare the whole item as one value, with no splitting,
        // reordering or trimming. If the items are strings, "A,B" compares unequal to "B,A" and
        // also to "A, B".
        case token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS)obj).item);
        case token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES)obj).item);
        case token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL)obj).item);
        case token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST)obj).item);
        case token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS)obj).item);
        case token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS)obj).item);
        case token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION)obj).item);
        case token.T_PROPERTYTYPE_CALCFORMULA value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_CALCFORMULA)obj).item);
        case token.T_PROPERTYTYPE_BOOLEAN value:
          return string.Equals(value.item, ((token.T_PROPERTYTYPE_BOOLEAN)obj).item);
        // The arms from here on bind cases outside the T_PROPERTYTYPE_ group but compare them in
        // exactly the same way. There is no shared helper, so a change to the comparison rule has
        // to be repeated in each arm.
        case token.T_XOR value:
          return string.Equals(value.item, ((token.T_XOR)obj).item);
        case token.T_XMLPORT value:
          return string.Equals(value.item, ((token.T_XMLPORT)obj).item);
        case token.T_WITH value:
          return string.Equals(value.item, ((token.T_WITH)obj).item);
        case token.T_WHILE value:
          return string.Equals(value.item, ((token.T_WHILE)obj).item);
        case token.T_WHERE value:
          return string.Equals(value.item, ((token.T_WHERE)obj).item);
        case token.T_VIEWS value:
          return string.Equals(value.item, ((token.T_VIEWS)obj).item);
        case token.T_VIEW value:
          return string.Equals(value.item, ((token.T_VIEW)obj).item);
        case token.T_VAR value:
          return string.Equals(value.item, ((token.T_VAR)obj).item);
        case token.T_VALUE value:
          return string.Equals(value.item, ((token.T_VALUE)obj).item);
        case token.T_USING value:
          return string.Equals(value.item, ((token.T_USING)obj).item);
        case token.T_USERCONTROL value:
          return string.Equals(value.item, ((token.T_USERCONTROL)obj).item);
        case token.T_UPPERLIMIT value:
          return string.Equals(value.item, ((token.T_UPPERLIMIT)obj).item);
        case token.T_UNTIL value:
          return string.Equals(value.item, ((token.T_UNTIL)obj).item);
        case token.T_TYPE value:
          return string.Equals(value.item, ((token.T_TYPE)obj).item);
        case token.T_TRUE value:
          return string.Equals(value.item, ((token.T_TRUE)obj).item);
        case token.T_TRIGGER value:
          return string.Equals(value.item, ((token.T_TRIGGER)obj).item);
        // ToToken, ForToken, OrToken, OfToken, IsToken, InToken, IfToken, DoToken and AsToken
        // break the T_ naming pattern, yet they take the same bind, cast and compare path as their
        // neighbours. Their position among the T_ arms does not change the result, as long as no
        // other arm's type also matches them.
        case token.ToToken value:
          return string.Equals(value.item, ((token.ToToken)obj).item);
        case token.T_THEN value:
          return string.Equals(value.item, ((token.T_THEN)obj).item);
        case token.T_TEXTELEMENT value:
          return string.Equals(value.item, ((token.T_TEXTELEMENT)obj).item);
        case token.T_TEXTCONST value:
          return string.Equals(value.item, ((token.T_TEXTCONST)obj).item);
        case token.T_TEXTATTRIBUTE value:
          return string.Equals(value.item, ((token.T_TEXTATTRIBUTE)obj).item);
        case token.T_TESTREQUESTPAGE value:
          return string.Equals(value.item, ((token.T_TESTREQUESTPAGE)obj).item);
        case token.T_TESTPAGE value:
          return string.Equals(value.item, ((token.T_TESTPAGE)obj).item);
        case token.T_TEMPORARY value:
          return string.Equals(value.item, ((token.T_TEMPORARY)obj).item);
        case token.T_TABLEEXTENSION value:
          return string.Equals(value.item, ((token.T_TABLEEXTENSION)obj).item);
        case token.T_TABLEELEMENT value:
          return string.Equals(value.item, ((token.T_TABLEELEMENT)obj).item);
        case token.T_TABLEDATA value:
          return string.Equals(value.item, ((token.T_TABLEDATA)obj).item);
        // T_TABLE, T_TABLEDATA, T_TABLEELEMENT and T_TABLEEXTENSION each have their own arm, and
        // each arm casts obj to exactly the type it bound. A T_TABLE token paired with a
        // T_TABLEEXTENSION obj is therefore outside this method's precondition, not a pair that
        // compares as unequal.
        case token.T_TABLE value:
          return string.Equals(value.item, ((token.T_TABLE)obj).item);
        case token.T_SYSTEMPART value:
          return string.Equals(value.item, ((token.T_SYSTEMPART)obj).item);
        case token.T_SYSTEMACTION value:
          return string.Equals(value.item, ((token.T_SYSTEMACTION)obj).item);
        case token.T_SYSTEM value:
          return string.Equals(value.item, ((token.T_SYSTEM)obj).item);
        case token.T_SUM value:
          return string.Equals(value.item, ((token.T_SUM)obj).item);
        case token.T_SORTING value:
          return string.Equals(value.item, ((token.T_SORTING)obj).item);
        case token.T_SEPARATOR value:
          return string.Equals(value.item, ((token.T_SEPARATOR)obj).item);
        case token.T_SCHEMA value:
          return string.Equals(value.item, ((token.T_SCHEMA)obj).item);
        case token.T_REQUESTPAGE value:
          return string.Equals(value.item, ((token.T_REQUESTPAGE)obj).item);
        case token.T_REPORTEXTENSION value:
          return string.Equals(value.item, ((token.T_REPORTEXTENSION)obj).item);
        case token.T_REPORT value:
          return string.Equals(value.item, ((token.T_REPORT)obj).item);
        case token.T_REPEATER value:
          return string.Equals(value.item, ((token.T_REPEATER)obj).item);
        case token.T_REPEAT value:
          return string.Equals(value.item, ((token.T_REPEAT)obj).item);
        case token.T_RENDERING value:
          return string.Equals(value.item, ((token.T_RENDERING)obj).item);
        case token.T_RECORD value:
          return string.Equals(value.item, ((token.T_RECORD)obj).item);
        case token.T_QUERY value:
          return string.Equals(value.item, ((token.T_QUERY)obj).item);
        case token.T_PROTECTED value:
          return string.Equals(value.item, ((token.T_PROTECTED)obj).item);
        case token.T_PROFILEEXTENSION value:
          return string.Equals(value.item, ((token.T_PROFILEEXTENSION)obj).item);
        case token.T_PROFILE value:
          return string.Equals(value.item, ((token.T_PROFILE)obj).item);
        case token.T_PROCEDURE value:
          return string.Equals(value.item, ((token.T_PROCEDURE)obj).item);
        case token.T_PERMISSIONSETEXTENSION value:
          return string.Equals(value.item, ((token.T_PERMISSIONSETEXTENSION)obj).item);
        // When the items are strings, static string.Equals compares their characters rather than
        // their references. Two separately built strings holding the same text therefore make two
        // T_PERMISSIONSET tokens compare equal.
        case token.T_PERMISSIONSET value:
          return string.Equals(value.item, ((token.T_PERMISSIONSET)obj).item);
        case token.T_PART value:
          return string.Equals(value.item, ((token.T_PART)obj).item);
        case token.T_PAGEEXTENSION value:
          return string.Equals(value.item, ((token.T_PAGEEXTENSION)obj).item);
        case token.T_PAGECUSTOMIZATION value:
          return string.Equals(value.item, ((token.T_PAGECUSTOMIZATION)obj).item);
        case token.T_PAGE value:
          return string.Equals(value.item, ((token.T_PAGE)obj).item);
        case token.T_ORDER value:
          return string.Equals(value.item, ((token.T_ORDER)obj).item);
        case token.OrToken value:
          return string.Equals(value.item, ((token.OrToken)obj).item);
        case token.T_OPTION value:
          return string.Equals(value.item, ((token.T_OPTION)obj).item);
        case token.OfToken value:
          return string.Equals(value.item, ((token.OfToken)obj).item);
        case token.T_NOT value:
          return string.Equals(value.item, ((token.T_NOT)obj).item);
        case token.T_NAMESPACE value:
          return string.Equals(value.item, ((token.T_NAMESPACE)obj).item);
        case token.T_MOVELAST value:
          return string.Equals(value.item, ((token.T_MOVELAST)obj).item);
        // Any case given no arm in this switch reaches default, so two tokens of that case compare
        // equal whatever their items hold. A case that carries a payload needs its own arm here
        // for that payload to be compared at all.
        case token.T_MOVEFIRST value:
          return string.Equals(value.item, ((token.T_MOVEFIRST)obj).item);
        case token.T_MOVEBEFORE value:
          return string.Equals(value.item, ((token.T_MOVEBEFORE)obj).item);
        case token.T_MOVEAFTER value:
          return string.Equals(value.item, ((token.T_MOVEAFTER)obj).item);
        case token.T_MODIFY value:
          return string.Equals(value.item, ((token.T_MODIFY)obj).item);
        case token.T_MOD value:
          return string.Equals(value.item, ((token.T_MOD)obj).item);
        case token.T_MIN value:
          return string.Equals(value.item, ((token.T_MIN)obj).item);
        case token.T_MAX value:
          return string.Equals(value.item, ((token.T_MAX)obj).item);
        case token.T_LOOKUP value:
          return string.Equals(value.item, ((token.T_LOOKUP)obj).item);
        case token.T_LOCAL value:
          return string.Equals(value.item, ((token.T_LOCAL)obj).item);
        case token.T_LAYOUT value:
          return string.Equals(value.item, ((token.T_LAYOUT)obj).item);
        case token.T_LABELS value:
          return string.Equals(value.item, ((token.T_LABELS)obj).item);
        case token.T_LABEL value:
          return string.Equals(value.item, ((token.T_LABEL)obj).item);
        case token.T_KEYS value:
          return string.Equals(value.item, ((token.T_KEYS)obj).item);
        case token.T_KEY value:
          return string.Equals(value.item, ((token.T_KEY)obj).item);
        case token.IsToken value:
          return string.Equals(value.item, ((token.IsToken)obj).item);
        case token.T_INTERNAL value:
          return string.Equals(value.item, ((token.T_INTERNAL)obj).item);
        case token.T_INTERFACE value:
          return string.Equals(value.item, ((token.T_INTERFACE)obj).item);
        case token.InToken value:
          return string.Equals(value.item, ((token.InToken)obj).item);
        case token.T_IMPLEMENTS value:
          return string.Equals(value.item, ((token.T_IMPLEMENTS)obj).item);
        case token.IfToken value:
          return string.Equals(value.item, ((token.IfToken)obj).item);
        case token.T_GROUP value:
          return string.Equals(value.item, ((token.T_GROUP)obj).item);
        case token.T_GRID value:
          return string.Equals(value.item, ((token.T_GRID)obj).item);
        case token.T_FOREACH value:
          return string.Equals(value.item, ((token.T_FOREACH)obj).item);
        case token.ForToken value:
          return string.Equals(value.item, ((token.ForToken)obj).item);
        case token.T_FIXED value:
          return string.Equals(value.item, ((token.T_FIXED)obj).item);
        case token.T_FILTER value:
          return string.Equals(value.item, ((token.T_FILTER)obj).item);
        case token.T_FILEUPLOADACTION value:
          return string.Equals(value.item, ((token.T_FILEUPLOADACTION)obj).item);
        case token.T_FIELDS value:
          return string.Equals(value.item, ((token.T_FIELDS)obj).item);
        case token.T_FIELDGROUPS value:
          return string.Equals(value.item, ((token.T_FIELDGROUPS)obj).item);
        case token.T_FIELDGROUP value:
          return string.Equals(value.item, ((token.T_FIELDGROUP)obj).item);
        case token.T_FIELDELEMENT value:
          return string.Equals(value.item, ((token.T_FIELDELEMENT)obj).item);
        case token.T_FIELDATTRIBUTE value:
          return string.Equals(value.item, ((token.T_FIELDATTRIBUTE)obj).item);
        case token.T_FIELD value:
          return string.Equals(value.item, ((token.T_FIELD)obj).item);
        case token.T_FALSE value:
          return string.Equals(value.item, ((token.T_FALSE)obj).item);
        case token.T_EXTENDS value:
          return string.Equals(value.item, ((token.T_EXTENDS)obj).item);
        case token.T_EXIT value:
          return string.Equals(value.item, ((token.T_EXIT)obj).item);
        case token.T_EXIST value:
          return string.Equals(value.item, ((token.T_EXIST)obj).item);
        case token.T_EVENT value:
          return string.Equals(value.item, ((token.T_EVENT)obj).item);
        case token.T_ENUMEXTENSION value:
          return string.Equals(value.item, ((token.T_ENUMEXTENSION)obj).item);
        case token.T_ENUM value:
          return string.Equals(value.item, ((token.T_ENUM)obj).item);
        case token.T_ENTITLEMENT value:
          return string.Equals(value.item, ((token.T_ENTITLEMENT)obj).item);
        // Static string.Equals handles a null item itself, and none of these outcomes throws. Two
        // T_END tokens whose items are both null compare equal. A null item compared against any
        // text compares unequal.
        case token.T_END value:
          return string.Equals(value.item, ((token.T_END)obj).item);
        case token.T_ELSE value:
          return string.Equals(value.item, ((token.T_ELSE)obj).item);
        case token.T_ELEMENTS value:
          return string.Equals(value.item, ((token.T_ELEMENTS)obj).item);
        case token.T_DOWNTO value:
          return string.Equals(value.item, ((token.T_DOWNTO)obj).item);
        case token.T_DOTNET value:
          return string.Equals(value.item, ((token.T_DOTNET)obj).item);
        case token.DoToken value:
          return string.Equals(value.item, ((token.DoToken)obj).item);
        case token.T_DIV value:
          return string.Equals(value.item, ((token.T_DIV)obj).item);
        case token.T_DESCENDING value:
          return string.Equals(value.item, ((token.T_DESCENDING)obj).item);
        case token.T_DATASET value:
          return string.Equals(value.item, ((token.T_DATASET)obj).item);
        // Two distinct token objects with the same case and equal items compare equal, because
        // object identity is never checked, only the item values.
        case token.T_DATAITEM value:
          return string.Equals(value.item, ((token.T_DATAITEM)obj).item);
        case token.T_CUSTOMIZES value:
          return string.Equals(value.item, ((token.T_CUSTOMIZES)obj).item);
        case token.T_CUSTOMACTION value:
          return string.Equals(value.item, ((token.T_CUSTOMACTION)obj).item);
        case token.T_CUEGROUP value:
          return string.Equals(value.item, ((token.T_CUEGROUP)obj).item);
        case token.T_COUNT value:
          return string.Equals(value.item, ((token.T_COUNT)obj).item);
        case token.T_CONTROLADDIN value:
          return string.Equals(value.item, ((token.T_CONTROLADDIN)obj).item);
        case token.T_CONST value:
          return string.Equals(value.item, ((token.T_CONST)obj).item);
        case token.T_COLUMN value:
          return string.Equals(value.item, ((token.T_COLUMN)obj).item);
        case token.T_CODEUNIT value:
          return string.Equals(value.item, ((token.T_CODEUNIT)obj).item);
        case token.T_CHARTPART value:
          return string.Equals(value.item, ((token.T_CHARTPART)obj).item);
        case token.T_CASE value:
          return string.Equals(value.item, ((token.T_CASE)obj).item);
        case token.T_BREAK value:
          return string.Equals(value.item, ((token.T_BREAK)obj).item);
        case token.T_BEGIN value:
          return string.Equals(value.item, ((token.T_BEGIN)obj).item);
        case token.T_AVERAGE value:
          return string.Equals(value.item, ((token.T_AVERAGE)obj).item);
        case token.T_ASSERTERROR value:
          return string.Equals(value.item, ((token.T_ASSERTERROR)obj).item);
        case token.T_ASSEMBLY value:
          return string.Equals(value.item, ((token.T_ASSEMBLY)obj).item);
        case token.T_ASCENDING value:
          return string.Equals(value.item, ((token.T_ASCENDING)obj).item);
        case token.AsToken value:
          return string.Equals(value.item, ((token.AsToken)obj).item);
        case token.T_ARRAY value:
          return string.Equals(value.item, ((token.T_ARRAY)obj).item);
        case token.T_AREA value:
          return string.Equals(value.item, ((token.T_AREA)obj).item);
        case token.T_AND value:
          return string.Equals(value.item, ((token.T_AND)obj).item);
        case token.T_ANALYSISVIEWS value:
          return string.Equals(value.item, ((token.T_ANALYSISVIEWS)obj).item);
        case token.T_ANALYSISVIEW value:
          return string.Equals(value.item, ((token.T_ANALYSISVIEW)obj).item);
        case token.T_ADDLAST value:
          return string.Equals(value.item, ((token.T_ADDLAST)obj).item);
        case token.T_ADDFIRST value:
          return string.Equals(value.item, ((token.T_ADDFIRST)obj).item);
        case token.T_ADDBEFORE value:
          return string.Equals(value.item, ((token.T_ADDBEFORE)obj).item);
        case token.T_ADDAFTER value:
          return string.Equals(value.item, ((token.T_ADDAFTER)obj).item);
        case token.T_ADD value:
          return string.Equals(value.item, ((token.T_ADD)obj).item);
        case token.T_ACTIONS value:
          return string.Equals(value.item, ((token.T_ACTIONS)obj).item);
        case token.T_ACTIONREF value:
          return string.Equals(value.item, ((token.T_ACTIONREF)obj).item);
        case token.T_ACTION value:
          return string.Equals(value.item, ((token.T_ACTION)obj).item);
        // IdToken gets no special treatment: its text is compared exactly as stored, with no
        // trimming or case folding first. When the items are strings, "Rec" and "Rec " with a
        // trailing space compare unequal.
        case token.IdToken value:
          return string.Equals(value.item, ((token.IdToken)obj).item);
        // T_DATETIME, T_TIME, T_DATE, T_STRING, T_BIGINT and T_REAL are also compared through
        // string.Equals. Their payloads are matched as whole values, not by calendar or numeric
        // meaning, so if they are strings, two T_REAL items "1.0" and "1.00" compare unequal.
        case token.T_DATETIME value:
          return string.Equals(value.item, ((token.T_DATETIME)obj).item);
        case token.T_TIME value:
          return string.Equals(value.item, ((token.T_TIME)obj).item);
        case token.T_DATE value:
          return string.Equals(value.item, ((token.T_DATE)obj).item);
        case token.T_STRING value:
          return string.Equals(value.item, ((token.T_STRING)obj).item);
        case token.T_BIGINT value:
          return string.Equals(value.item, ((token.T_BIGINT)obj).item);
        // IntToken has the only arm that uses == instead of string.Equals, so its item is compared
        // by the equality operator of its declared type. Changing that type changes what counts as
        // equal in this arm alone.
        case token.IntToken value:
          return value.item == ((token.IntToken)obj).item;
        case token.T_REAL value:
          return string.Equals(value.item, ((token.T_REAL)obj).item);
        // Reached by a null @this and by every case not named above. It returns true without
        // reading obj at all, so a different case or a null obj goes unnoticed here. For example,
        // a case with no arm paired with an IdToken obj still yields true. For these tokens,
        // equality rests entirely on the caller's earlier case check.
        default:
          return true;
      }
    }
  }
}
