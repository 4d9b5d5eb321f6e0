/*
 * Computes an int hash for a Parser.token by switching on its Tag. Each tag that carries a payload
 * downcasts the token to its case type and hashes the item. String items go through
 * string.GetHashCode and the single int item is used as it is. The payload hash is then combined
 * with a fixed seed and a shift term built from the tag. Tags without a case leave the switch and
 * return the stored _tag field, so their hash ignores the payload. The method keeps no state, so
 * its result depends only on the token and on the process's string hashing.
 */
using System.Collections;
using IEnumerable = System.Collections.IEnumerable;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Vallavan.Syntax {
    public static partial class Parser {

        /// <summary>
        /// Returns a hash for a lexer token that mixes the token's Tag with the hash of its
        /// payload. Tokens whose Tag has no case below carry no payload to mix and hash to their
        /// bare tag number. String payloads are hashed with string.GetHashCode, which .NET
        /// randomizes per process, so these values hold only within one run and must not be stored
        /// or compared across runs.
        /// </summary>
        internal static int GetTokenHash(Parser.token value, Microsoft.FSharp.Core.Unit unitVar) {
            // The payload cases downcast this alias to the concrete case type; Tag picks the type,
            // so each cast matches only the tag that selects it.
            Parser.token current = value;
            int hash = 0;
            // Every payload case computes seed + payloadHash + ((tag << 6) + (tag >> 2)). The tag
            // term gives tokens with equal text but different kinds different hashes. For example,
            // tag 31 gives 1984 + 7 = 1991 and tag 32 gives 2048 + 8 = 2056.
            switch (value.Tag) {
            // Tags 0 to 30 break out of the switch and return value._tag, so their hash is the tag
            // number itself, from 0 to 30. These values cannot clash with the payload cases, whose
            // results sit near the large negative seed.
            case 0:
                break;
            // Each break here skips the payload entirely. Two tokens that share one of these tags
            // therefore always hash the same, whatever else the token objects hold.
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            // Tag 16 lands here and hashes to 16. Between tags 0 and 30 the hash equals the tag,
            // so two different bare tags never give the same hash.
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
            case 21:
                break;
            case 22:
                break;
            case 23:
                break;
            case 24:
                break;
            case 25:
                break;
            case 26:
                break;
            case 27:
                break;
            case 28:
                break;
            case 29:
                break;
            // Tag 30 is the last bare-tag value in this low range. Tag 31 begins the payload
            // cases, where the result stops being the tag itself and is built on the seed instead.
            case 30:
                break;
            // Tags 31 to 65 form the first run of string payload cases, whose names share one
            // prefix. Their tag terms rise from 1991 up to 4176 for tag 65 (4160 + 16).
            case 31:
                // Text payload case. Every later string case follows this same pattern and differs
                // only in the tag and the case type.
                Parser.token.T_PROPERTYTYPE_TEXTEXPRESSION t_PROPERTYTYPE_TEXTEXPRESSION = (Parser.token.T_PROPERTYTYPE_TEXTEXPRESSION)current;
                // The tag is loaded into hash first because the mixing term on the line below
                // reads hash as the tag value.
                hash = 31;
                // Every payload case uses this same seed, the integer case included. Between
                // tokens only the payload hash and the tag term vary. Within one tag the result is
                // the payload hash shifted by a fixed amount, so two payloads of that tag collide
                // exactly when their GetHashCode values match.
                int seed31 = -1640531527;
                // One text local is shared by all string cases; each case assigns it before
                // reading it, so no value carries over from another case.
                string text = t_PROPERTYTYPE_TEXTEXPRESSION.item;
                // A null payload contributes 0, so a null-text token hashes to seed + tag term.
                // For tag 31 that is -1640531527 + 1991 = -1640529536. An empty string goes
                // through GetHashCode instead and does not take this branch.
                int itemHash31 = (text == null) ? 0 : text.GetHashCode();
                // The arithmetic is unchecked by default, so overflow wraps instead of throwing. A
                // large positive payload hash added to the negative seed wraps around and stays a
                // valid int. The shifts act on the small, non-negative tag, so they cannot
                // overflow.
                hash = seed31 + itemHash31 + ((hash << 6) + (hash >> 2));
                // Returning here bypasses the shared return after the switch, which would
                // otherwise replace the mixed value with the bare tag.
                return hash;
            // Tag 32 term: 2048 + 8 = 2056, so a null payload gives -1640529471. The step up from
            // tag 31 is 65 rather than 64, because 32 >> 2 is one more than 31 >> 2.
            case 32:
                // This cast throws InvalidCastException if the runtime object is not a
                // T_PROPERTYTYPE_TABLEVIEW. A wrong item field is therefore never read silently.
                Parser.token.T_PROPERTYTYPE_TABLEVIEW t_PROPERTYTYPE_TABLEVIEW = (Parser.token.T_PROPERTYTYPE_TABLEVIEW)current;
                hash = 32;
                int seed32 = -1640531527;
                text = t_PROPERTYTYPE_TABLEVIEW.item;
                int itemHash32 = (text == null) ? 0 : text.GetHashCode();
                hash = seed32 + itemHash32 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 33 term: 2112 + 8 = 2120. That is only 64 above tag 32, since 33 >> 2 is still
            // 8.
            case 33:
                Parser.token.T_PROPERTYTYPE_TABLERELATION t_PROPERTYTYPE_TABLERELATION = (Parser.token.T_PROPERTYTYPE_TABLERELATION)current;
                hash = 33;
                int seed33 = -1640531527;
                text = t_PROPERTYTYPE_TABLERELATION.item;
                int itemHash33 = (text == null) ? 0 : text.GetHashCode();
                hash = seed33 + itemHash33 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 34 term: 2176 + 8 = 2184. A tag-34 token whose payload hash is h ends up equal
            // to a tag-33 token whose payload hash is h + 64, so hashes from different tags can
            // coincide.
            case 34:
                Parser.token.T_PROPERTYTYPE_TABLEFILTER t_PROPERTYTYPE_TABLEFILTER = (Parser.token.T_PROPERTYTYPE_TABLEFILTER)current;
                hash = 34;
                int seed34 = -1640531527;
                text = t_PROPERTYTYPE_TABLEFILTER.item;
                int itemHash34 = (text == null) ? 0 : text.GetHashCode();
                hash = seed34 + itemHash34 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 35 term: 2240 + 8 = 2248. A null payload therefore hashes to -1640529279.
            case 35:
                Parser.token.T_PROPERTYTYPE_STYLEEXPRESSION t_PROPERTYTYPE_STYLEEXPRESSION = (Parser.token.T_PROPERTYTYPE_STYLEEXPRESSION)current;
                hash = 35;
                int seed35 = -1640531527;
                text = t_PROPERTYTYPE_STYLEEXPRESSION.item;
                int itemHash35 = (text == null) ? 0 : text.GetHashCode();
                hash = seed35 + itemHash35 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 36 term: 2304 + 9 = 2313. The step from tag 35 is 65 because 36 is a multiple of
            // 4 and the low term gains one.
            case 36:
                Parser.token.T_PROPERTYTYPE_STRINGLITERAL t_PROPERTYTYPE_STRINGLITERAL = (Parser.token.T_PROPERTYTYPE_STRINGLITERAL)current;
                hash = 36;
                int seed36 = -1640531527;
                text = t_PROPERTYTYPE_STRINGLITERAL.item;
                int itemHash36 = (text == null) ? 0 : text.GetHashCode();
                hash = seed36 + itemHash36 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 37 term: 2368 + 9 = 2377. string.GetHashCode is ordinal, so text that differs
            // only in letter case is hashed as two different strings and matches only by chance.
            case 37:
                Parser.token.T_PROPERTYTYPE_REFERENCE t_PROPERTYTYPE_REFERENCE = (Parser.token.T_PROPERTYTYPE_REFERENCE)current;
                hash = 37;
                int seed37 = -1640531527;
                text = t_PROPERTYTYPE_REFERENCE.item;
                int itemHash37 = (text == null) ? 0 : text.GetHashCode();
                hash = seed37 + itemHash37 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 38 term: 2432 + 9 = 2441. Two tag-38 tokens with equal text always hash alike,
            // since equal strings give equal GetHashCode values within one process.
            case 38:
                Parser.token.T_PROPERTYTYPE_PERMISSION t_PROPERTYTYPE_PERMISSION = (Parser.token.T_PROPERTYTYPE_PERMISSION)current;
                hash = 38;
                int seed38 = -1640531527;
                text = t_PROPERTYTYPE_PERMISSION.item;
                int itemHash38 = (text == null) ? 0 : text.GetHashCode();
                hash = seed38 + itemHash38 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 39 term: 2496 + 9 = 2505.
            case 39:
                Parser.token.T_PROPERTYTYPE_PAGEFIELDREFERENCE t_PROPERTYTYPE_PAGEFIELDREFERENCE = (Parser.token.T_PROPERTYTYPE_PAGEFIELDREFERENCE)current;
                hash = 39;
                int seed39 = -1640531527;
                text = t_PROPERTYTYPE_PAGEFIELDREFERENCE.item;
                int itemHash39 = (text == null) ? 0 : text.GetHashCode();
                // The seed and the payload hash are added first and the term last. With
                // wrap-around addition the order does not change the result. For example, tag 39
                // with payload hash 0 gives -1640531527 + 2505 = -1640529022.
                hash = seed39 + itemHash39 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 40 term: 2560 + 10 = 2570, so a null payload hashes to -1640528957.
            case 40:
                Parser.token.T_PROPERTYTYPE_ORDERBY t_PROPERTYTYPE_ORDERBY = (Parser.token.T_PROPERTYTYPE_ORDERBY)current;
                hash = 40;
                int seed40 = -1640531527;
                text = t_PROPERTYTYPE_ORDERBY.item;
                int itemHash40 = (text == null) ? 0 : text.GetHashCode();
                hash = seed40 + itemHash40 + ((hash << 6) + (hash >> 2));
                return hash;
            case 41:
                Parser.token.T_PROPERTYTYPE_OPTIONVALUES t_PROPERTYTYPE_OPTIONVALUES = (Parser.token.T_PROPERTYTYPE_OPTIONVALUES)current;
                hash = 41;
                int seed41 = -1640531527;
                text = t_PROPERTYTYPE_OPTIONVALUES.item;
                // The ternary yields 0 before any method call, so GetHashCode is never invoked on
                // a null item. For tag 41, whose term is 2624 + 10 = 2634, a null item gives seed
                // + 2634.
                int itemHash41 = (text == null) ? 0 : text.GetHashCode();
                hash = seed41 + itemHash41 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 42 term: 2688 + 10 = 2698.
            case 42:
                Parser.token.T_PROPERTYTYPE_OBJECTREFERENCE t_PROPERTYTYPE_OBJECTREFERENCE = (Parser.token.T_PROPERTYTYPE_OBJECTREFERENCE)current;
                hash = 42;
                int seed42 = -1640531527;
                text = t_PROPERTYTYPE_OBJECTREFERENCE.item;
                int itemHash42 = (text == null) ? 0 : text.GetHashCode();
                hash = seed42 + itemHash42 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 43 term: 2752 + 10 = 2762.
            case 43:
                Parser.token.T_PROPERTYTYPE_MULTILANGUAGE t_PROPERTYTYPE_MULTILANGUAGE = (Parser.token.T_PROPERTYTYPE_MULTILANGUAGE)current;
                hash = 43;
                int seed43 = -1640531527;
                text = t_PROPERTYTYPE_MULTILANGUAGE.item;
                int itemHash43 = (text == null) ? 0 : text.GetHashCode();
                hash = seed43 + itemHash43 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 44 term: 2816 + 11 = 2827, a step of 65 from tag 43 because 44 is a multiple of
            // 4.
            case 44:
                Parser.token.T_PROPERTYTYPE_MEMBERREFERENCE t_PROPERTYTYPE_MEMBERREFERENCE = (Parser.token.T_PROPERTYTYPE_MEMBERREFERENCE)current;
                hash = 44;
                // Each case declares its own seed and item-hash locals because all switch sections
                // share one declaration space. Declaring seed31 again here would not compile. Tag
                // 44 uses seed44 and itemHash44.
                int seed44 = -1640531527;
                text = t_PROPERTYTYPE_MEMBERREFERENCE.item;
                int itemHash44 = (text == null) ? 0 : text.GetHashCode();
                hash = seed44 + itemHash44 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 45 term: 2880 + 11 = 2891.
            case 45:
                Parser.token.T_PROPERTYTYPE_LITERALORENUMLITERAL t_PROPERTYTYPE_LITERALORENUMLITERAL = (Parser.token.T_PROPERTYTYPE_LITERALORENUMLITERAL)current;
                hash = 45;
                int seed45 = -1640531527;
                text = t_PROPERTYTYPE_LITERALORENUMLITERAL.item;
                int itemHash45 = (text == null) ? 0 : text.GetHashCode();
                hash = seed45 + itemHash45 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 46 term: 2944 + 11 = 2955.
            case 46:
                Parser.token.T_PROPERTYTYPE_LITERAL t_PROPERTYTYPE_LITERAL = (Parser.token.T_PROPERTYTYPE_LITERAL)current;
                hash = 46;
                int seed46 = -1640531527;
                text = t_PROPERTYTYPE_LITERAL.item;
                int itemHash46 = (text == null) ? 0 : text.GetHashCode();
                hash = seed46 + itemHash46 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 47 term: 3008 + 11 = 3019.
            case 47:
                Parser.token.T_PROPERTYTYPE_LABELORENUMLITERAL t_PROPERTYTYPE_LABELORENUMLITERAL = (Parser.token.T_PROPERTYTYPE_LABELORENUMLITERAL)current;
                hash = 47;
                int seed47 = -1640531527;
                text = t_PROPERTYTYPE_LABELORENUMLITERAL.item;
                int itemHash47 = (text == null) ? 0 : text.GetHashCode();
                hash = seed47 + itemHash47 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 48 term: 3072 + 12 = 3084, so a null payload hashes to -1640528443.
            case 48:
                Parser.token.T_PROPERTYTYPE_LABEL t_PROPERTYTYPE_LABEL = (Parser.token.T_PROPERTYTYPE_LABEL)current;
                hash = 48;
                int seed48 = -1640531527;
                text = t_PROPERTYTYPE_LABEL.item;
                int itemHash48 = (text == null) ? 0 : text.GetHashCode();
                hash = seed48 + itemHash48 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 49 term: 3136 + 12 = 3148.
            case 49:
                Parser.token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS t_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS = (Parser.token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS)current;
                hash = 49;
                int seed49 = -1640531527;
                text = t_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS.item;
                int itemHash49 = (text == null) ? 0 : text.GetHashCode();
                hash = seed49 + itemHash49 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 50 term: 3200 + 12 = 3212. The item is assigned to the string local, so this
            // case hashes text even though its type name mentions an integer expression.
            case 50:
                Parser.token.T_PROPERTYTYPE_INTEGEREXPRESSION t_PROPERTYTYPE_INTEGEREXPRESSION = (Parser.token.T_PROPERTYTYPE_INTEGEREXPRESSION)current;
                hash = 50;
                int seed50 = -1640531527;
                text = t_PROPERTYTYPE_INTEGEREXPRESSION.item;
                int itemHash50 = (text == null) ? 0 : text.GetHashCode();
                hash = seed50 + itemHash50 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 51 term: 3264 + 12 = 3276. Like tag 50, this integer-named case hashes its item
            // as text, unlike the integer token of tag 214, which adds its number directly.
            case 51:
                Parser.token.T_PROPERTYTYPE_INT32LITERAL t_PROPERTYTYPE_INT32LITERAL = (Parser.token.T_PROPERTYTYPE_INT32LITERAL)current;
                hash = 51;
                int seed51 = -1640531527;
                text = t_PROPERTYTYPE_INT32LITERAL.item;
                int itemHash51 = (text == null) ? 0 : text.GetHashCode();
                hash = seed51 + itemHash51 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 52 term: 3328 + 13 = 3341.
            case 52:
                Parser.token.T_PROPERTYTYPE_IMAGE t_PROPERTYTYPE_IMAGE = (Parser.token.T_PROPERTYTYPE_IMAGE)current;
                hash = 52;
                int seed52 = -1640531527;
                text = t_PROPERTYTYPE_IMAGE.item;
                int itemHash52 = (text == null) ? 0 : text.GetHashCode();
                hash = seed52 + itemHash52 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 53 term: 3392 + 13 = 3405.
            case 53:
                Parser.token.T_PROPERTYTYPE_FILTERS t_PROPERTYTYPE_FILTERS = (Parser.token.T_PROPERTYTYPE_FILTERS)current;
                hash = 53;
                int seed53 = -1640531527;
                text = t_PROPERTYTYPE_FILTERS.item;
                int itemHash53 = (text == null) ? 0 : text.GetHashCode();
                hash = seed53 + itemHash53 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 54 term: 3456 + 13 = 3469.
            case 54:
                Parser.token.T_PROPERTYTYPE_ENUMLITERAL t_PROPERTYTYPE_ENUMLITERAL = (Parser.token.T_PROPERTYTYPE_ENUMLITERAL)current;
                hash = 54;
                int seed54 = -1640531527;
                text = t_PROPERTYTYPE_ENUMLITERAL.item;
                int itemHash54 = (text == null) ? 0 : text.GetHashCode();
                hash = seed54 + itemHash54 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 55 term: 3520 + 13 = 3533. The item is text here as well, so its digits are
            // hashed as characters and never parsed.
            case 55:
                Parser.token.T_PROPERTYTYPE_DECIMALPLACES t_PROPERTYTYPE_DECIMALPLACES = (Parser.token.T_PROPERTYTYPE_DECIMALPLACES)current;
                hash = 55;
                int seed55 = -1640531527;
                text = t_PROPERTYTYPE_DECIMALPLACES.item;
                int itemHash55 = (text == null) ? 0 : text.GetHashCode();
                hash = seed55 + itemHash55 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 56 term: 3584 + 14 = 3598.
            case 56:
                Parser.token.T_PROPERTYTYPE_DATAITEMLINK t_PROPERTYTYPE_DATAITEMLINK = (Parser.token.T_PROPERTYTYPE_DATAITEMLINK)current;
                hash = 56;
                int seed56 = -1640531527;
                text = t_PROPERTYTYPE_DATAITEMLINK.item;
                int itemHash56 = (text == null) ? 0 : text.GetHashCode();
                hash = seed56 + itemHash56 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 57 term: 3648 + 14 = 3662. The whole item string is hashed at once and is
            // neither split nor sorted, so the order of its parts is part of what gets hashed.
            case 57:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS t_PROPERTYTYPE_COMMASEPARATEDSTRINGS = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS)current;
                hash = 57;
                int seed57 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDSTRINGS.item;
                int itemHash57 = (text == null) ? 0 : text.GetHashCode();
                hash = seed57 + itemHash57 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 58 term: 3712 + 14 = 3726.
            case 58:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES t_PROPERTYTYPE_COMMASEPARATEDREFERENCES = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES)current;
                hash = 58;
                int seed58 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDREFERENCES.item;
                int itemHash58 = (text == null) ? 0 : text.GetHashCode();
                hash = seed58 + itemHash58 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 59 term: 3776 + 14 = 3790.
            case 59:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL t_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL)current;
                hash = 59;
                int seed59 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL.item;
                int itemHash59 = (text == null) ? 0 : text.GetHashCode();
                hash = seed59 + itemHash59 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 60 term: 3840 + 15 = 3855.
            case 60:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST t_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST)current;
                hash = 60;
                int seed60 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST.item;
                int itemHash60 = (text == null) ? 0 : text.GetHashCode();
                hash = seed60 + itemHash60 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 61 term: 3904 + 15 = 3919.
            case 61:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS t_PROPERTYTYPE_COMMASEPARATEDFIELDS = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS)current;
                hash = 61;
                int seed61 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDFIELDS.item;
                int itemHash61 = (text == null) ? 0 : text.GetHashCode();
                hash = seed61 + itemHash61 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 62 term: 3968 + 15 = 3983.
            case 62:
                Parser.token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS t_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS = (Parser.token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS)current;
                hash = 62;
                int seed62 = -1640531527;
                text = t_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS.item;
                int itemHash62 = (text == null) ? 0 : text.GetHashCode();
                hash = seed62 + itemHash62 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 63 term: 4032 + 15 = 4047.
            case 63:
                Parser.token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION t_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION = (Parser.token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION)current;
                hash = 63;
                int seed63 = -1640531527;
                text = t_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION.item;
                int itemHash63 = (text == null) ? 0 : text.GetHashCode();
                hash = seed63 + itemHash63 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 64 term: 4096 + 16 = 4112, so a null payload hashes to -1640527415.
            case 64:
                Parser.token.T_PROPERTYTYPE_CALCFORMULA t_PROPERTYTYPE_CALCFORMULA = (Parser.token.T_PROPERTYTYPE_CALCFORMULA)current;
                hash = 64;
                int seed64 = -1640531527;
                text = t_PROPERTYTYPE_CALCFORMULA.item;
                int itemHash64 = (text == null) ? 0 : text.GetHashCode();
                hash = seed64 + itemHash64 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 65 term: 4160 + 16 = 4176. Its item is a string, so differently cased spellings
            // of the same word hash as different text.
            case 65:
                Parser.token.T_PROPERTYTYPE_BOOLEAN t_PROPERTYTYPE_BOOLEAN = (Parser.token.T_PROPERTYTYPE_BOOLEAN)current;
                hash = 65;
                int seed65 = -1640531527;
                text = t_PROPERTYTYPE_BOOLEAN.item;
                int itemHash65 = (text == null) ? 0 : text.GetHashCode();
                hash = seed65 + itemHash65 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 66 begins the run of keyword-named cases that continues to tag 207. Its term is
            // 4224 + 16 = 4240, and a null payload gives -1640527287.
            case 66:
                Parser.token.T_XOR t_XOR = (Parser.token.T_XOR)current;
                hash = 66;
                int seed66 = -1640531527;
                text = t_XOR.item;
                int itemHash66 = (text == null) ? 0 : text.GetHashCode();
                hash = seed66 + itemHash66 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 67 term: 4288 + 16 = 4304.
            case 67:
                Parser.token.T_XMLPORT t_XMLPORT = (Parser.token.T_XMLPORT)current;
                hash = 67;
                int seed67 = -1640531527;
                text = t_XMLPORT.item;
                int itemHash67 = (text == null) ? 0 : text.GetHashCode();
                hash = seed67 + itemHash67 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 68 term: 4352 + 17 = 4369.
            case 68:
                Parser.token.T_WITH t_WITH = (Parser.token.T_WITH)current;
                hash = 68;
                int seed68 = -1640531527;
                text = t_WITH.item;
                int itemHash68 = (text == null) ? 0 : text.GetHashCode();
                hash = seed68 + itemHash68 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 69 term: 4416 + 17 = 4433.
            case 69:
                Parser.token.T_WHILE t_WHILE = (Parser.token.T_WHILE)current;
                hash = 69;
                int seed69 = -1640531527;
                text = t_WHILE.item;
                int itemHash69 = (text == null) ? 0 : text.GetHashCode();
                hash = seed69 + itemHash69 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 70 term: 4480 + 17 = 4497.
            case 70:
                Parser.token.T_WHERE t_WHERE = (Parser.token.T_WHERE)current;
                hash = 70;
                int seed70 = -1640531527;
                text = t_WHERE.item;
                int itemHash70 = (text == null) ? 0 : text.GetHashCode();
                hash = seed70 + itemHash70 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 71 term: 4544 + 17 = 4561.
            case 71:
                Parser.token.T_VIEWS t_VIEWS = (Parser.token.T_VIEWS)current;
                hash = 71;
                int seed71 = -1640531527;
                text = t_VIEWS.item;
                int itemHash71 = (text == null) ? 0 : text.GetHashCode();
                hash = seed71 + itemHash71 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 72 term: 4608 + 18 = 4626. The step from tag 71 is 65, as at every multiple of
            // 4.
            case 72:
                Parser.token.T_VIEW t_VIEW = (Parser.token.T_VIEW)current;
                hash = 72;
                int seed72 = -1640531527;
                text = t_VIEW.item;
                int itemHash72 = (text == null) ? 0 : text.GetHashCode();
                hash = seed72 + itemHash72 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 73 term: 4672 + 18 = 4690.
            case 73:
                Parser.token.T_VAR t_VAR = (Parser.token.T_VAR)current;
                hash = 73;
                int seed73 = -1640531527;
                text = t_VAR.item;
                int itemHash73 = (text == null) ? 0 : text.GetHashCode();
                hash = seed73 + itemHash73 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 74 term: 4736 + 18 = 4754.
            case 74:
                Parser.token.T_VALUE t_VALUE = (Parser.token.T_VALUE)current;
                hash = 74;
                int seed74 = -1640531527;
                text = t_VALUE.item;
                int itemHash74 = (text == null) ? 0 : text.GetHashCode();
                hash = seed74 + itemHash74 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 75 term: 4800 + 18 = 4818.
            case 75:
                Parser.token.T_USING t_USING = (Parser.token.T_USING)current;
                hash = 75;
                int seed75 = -1640531527;
                text = t_USING.item;
                int itemHash75 = (text == null) ? 0 : text.GetHashCode();
                hash = seed75 + itemHash75 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 76 term: 4864 + 19 = 4883.
            case 76:
                Parser.token.T_USERCONTROL t_USERCONTROL = (Parser.token.T_USERCONTROL)current;
                hash = 76;
                int seed76 = -1640531527;
                text = t_USERCONTROL.item;
                int itemHash76 = (text == null) ? 0 : text.GetHashCode();
                hash = seed76 + itemHash76 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 77 term: 4928 + 19 = 4947.
            case 77:
                Parser.token.T_UPPERLIMIT t_UPPERLIMIT = (Parser.token.T_UPPERLIMIT)current;
                hash = 77;
                int seed77 = -1640531527;
                text = t_UPPERLIMIT.item;
                int itemHash77 = (text == null) ? 0 : text.GetHashCode();
                hash = seed77 + itemHash77 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 78 term: 4992 + 19 = 5011.
            case 78:
                Parser.token.T_UNTIL t_UNTIL = (Parser.token.T_UNTIL)current;
                hash = 78;
                int seed78 = -1640531527;
                text = t_UNTIL.item;
                int itemHash78 = (text == null) ? 0 : text.GetHashCode();
                hash = seed78 + itemHash78 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 79 term: 5056 + 19 = 5075.
            case 79:
                Parser.token.T_TYPE t_TYPE = (Parser.token.T_TYPE)current;
                hash = 79;
                int seed79 = -1640531527;
                text = t_TYPE.item;
                int itemHash79 = (text == null) ? 0 : text.GetHashCode();
                hash = seed79 + itemHash79 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 80 term: 5120 + 20 = 5140, so a null payload hashes to -1640526387.
            case 80:
                Parser.token.T_TRUE t_TRUE = (Parser.token.T_TRUE)current;
                hash = 80;
                int seed80 = -1640531527;
                text = t_TRUE.item;
                int itemHash80 = (text == null) ? 0 : text.GetHashCode();
                hash = seed80 + itemHash80 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 81 term: 5184 + 20 = 5204.
            case 81:
                Parser.token.T_TRIGGER t_TRIGGER = (Parser.token.T_TRIGGER)current;
                hash = 81;
                int seed81 = -1640531527;
                text = t_TRIGGER.item;
                int itemHash81 = (text == null) ? 0 : text.GetHashCode();
                hash = seed81 + itemHash81 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 82 casts to ToToken rather than to a T_-prefixed type. Only the case type
            // differs from its neighbours, and the term is 5248 + 20 = 5268.
            case 82:
                Parser.token.ToToken t_TO = (Parser.token.ToToken)current;
                hash = 82;
                int seed82 = -1640531527;
                text = t_TO.item;
                int itemHash82 = (text == null) ? 0 : text.GetHashCode();
                hash = seed82 + itemHash82 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 83 term: 5312 + 20 = 5332.
            case 83:
                Parser.token.T_THEN t_THEN = (Parser.token.T_THEN)current;
                hash = 83;
                int seed83 = -1640531527;
                text = t_THEN.item;
                int itemHash83 = (text == null) ? 0 : text.GetHashCode();
                hash = seed83 + itemHash83 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 84 term: 5376 + 21 = 5397.
            case 84:
                Parser.token.T_TEXTELEMENT t_TEXTELEMENT = (Parser.token.T_TEXTELEMENT)current;
                hash = 84;
                int seed84 = -1640531527;
                text = t_TEXTELEMENT.item;
                int itemHash84 = (text == null) ? 0 : text.GetHashCode();
                hash = seed84 + itemHash84 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 85 term: 5440 + 21 = 5461.
            case 85:
                Parser.token.T_TEXTCONST t_TEXTCONST = (Parser.token.T_TEXTCONST)current;
                hash = 85;
                int seed85 = -1640531527;
                text = t_TEXTCONST.item;
                int itemHash85 = (text == null) ? 0 : text.GetHashCode();
                hash = seed85 + itemHash85 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 86 term: 5504 + 21 = 5525.
            case 86:
                Parser.token.T_TEXTATTRIBUTE t_TEXTATTRIBUTE = (Parser.token.T_TEXTATTRIBUTE)current;
                hash = 86;
                int seed86 = -1640531527;
                text = t_TEXTATTRIBUTE.item;
                int itemHash86 = (text == null) ? 0 : text.GetHashCode();
                hash = seed86 + itemHash86 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 87 term: 5568 + 21 = 5589.
            case 87:
                Parser.token.T_TESTREQUESTPAGE t_TESTREQUESTPAGE = (Parser.token.T_TESTREQUESTPAGE)current;
                hash = 87;
                int seed87 = -1640531527;
                text = t_TESTREQUESTPAGE.item;
                int itemHash87 = (text == null) ? 0 : text.GetHashCode();
                hash = seed87 + itemHash87 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 88 term: 5632 + 22 = 5654.
            case 88:
                Parser.token.T_TESTPAGE t_TESTPAGE = (Parser.token.T_TESTPAGE)current;
                hash = 88;
                int seed88 = -1640531527;
                text = t_TESTPAGE.item;
                int itemHash88 = (text == null) ? 0 : text.GetHashCode();
                hash = seed88 + itemHash88 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 89 term: 5696 + 22 = 5718.
            case 89:
                Parser.token.T_TEMPORARY t_TEMPORARY = (Parser.token.T_TEMPORARY)current;
                hash = 89;
                int seed89 = -1640531527;
                text = t_TEMPORARY.item;
                int itemHash89 = (text == null) ? 0 : text.GetHashCode();
                hash = seed89 + itemHash89 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 90 term: 5760 + 22 = 5782.
            case 90:
                Parser.token.T_TABLEEXTENSION t_TABLEEXTENSION = (Parser.token.T_TABLEEXTENSION)current;
                hash = 90;
                int seed90 = -1640531527;
                text = t_TABLEEXTENSION.item;
                int itemHash90 = (text == null) ? 0 : text.GetHashCode();
                hash = seed90 + itemHash90 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 91 term: 5824 + 22 = 5846.
            case 91:
                Parser.token.T_TABLEELEMENT t_TABLEELEMENT = (Parser.token.T_TABLEELEMENT)current;
                hash = 91;
                int seed91 = -1640531527;
                text = t_TABLEELEMENT.item;
                int itemHash91 = (text == null) ? 0 : text.GetHashCode();
                hash = seed91 + itemHash91 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 92 term: 5888 + 23 = 5911.
            case 92:
                Parser.token.T_TABLEDATA t_TABLEDATA = (Parser.token.T_TABLEDATA)current;
                hash = 92;
                int seed92 = -1640531527;
                text = t_TABLEDATA.item;
                int itemHash92 = (text == null) ? 0 : text.GetHashCode();
                hash = seed92 + itemHash92 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 93 term: 5952 + 23 = 5975.
            case 93:
                Parser.token.T_TABLE t_TABLE = (Parser.token.T_TABLE)current;
                hash = 93;
                int seed93 = -1640531527;
                text = t_TABLE.item;
                int itemHash93 = (text == null) ? 0 : text.GetHashCode();
                hash = seed93 + itemHash93 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 94 term: 6016 + 23 = 6039.
            case 94:
                Parser.token.T_SYSTEMPART t_SYSTEMPART = (Parser.token.T_SYSTEMPART)current;
                hash = 94;
                int seed94 = -1640531527;
                text = t_SYSTEMPART.item;
                int itemHash94 = (text == null) ? 0 : text.GetHashCode();
                hash = seed94 + itemHash94 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 95 term: 6080 + 23 = 6103.
            case 95:
                Parser.token.T_SYSTEMACTION t_SYSTEMACTION = (Parser.token.T_SYSTEMACTION)current;
                hash = 95;
                int seed95 = -1640531527;
                text = t_SYSTEMACTION.item;
                int itemHash95 = (text == null) ? 0 : text.GetHashCode();
                hash = seed95 + itemHash95 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 96 term: 6144 + 24 = 6168.
            case 96:
                Parser.token.T_SYSTEM t_SYSTEM = (Parser.token.T_SYSTEM)current;
                hash = 96;
                int seed96 = -1640531527;
                text = t_SYSTEM.item;
                int itemHash96 = (text == null) ? 0 : text.GetHashCode();
                hash = seed96 + itemHash96 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 97 term: 6208 + 24 = 6232.
            case 97:
                Parser.token.T_SUM t_SUM = (Parser.token.T_SUM)current;
                hash = 97;
                int seed97 = -1640531527;
                text = t_SUM.item;
                int itemHash97 = (text == null) ? 0 : text.GetHashCode();
                hash = seed97 + itemHash97 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 98 term: 6272 + 24 = 6296.
            case 98:
                Parser.token.T_SORTING t_SORTING = (Parser.token.T_SORTING)current;
                hash = 98;
                int seed98 = -1640531527;
                text = t_SORTING.item;
                int itemHash98 = (text == null) ? 0 : text.GetHashCode();
                hash = seed98 + itemHash98 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 99 term: 6336 + 24 = 6360.
            case 99:
                Parser.token.T_SEPARATOR t_SEPARATOR = (Parser.token.T_SEPARATOR)current;
                hash = 99;
                int seed99 = -1640531527;
                text = t_SEPARATOR.item;
                int itemHash99 = (text == null) ? 0 : text.GetHashCode();
                hash = seed99 + itemHash99 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 100 term: 6400 + 25 = 6425, so a null payload hashes to -1640525102.
            case 100:
                Parser.token.T_SCHEMA t_SCHEMA = (Parser.token.T_SCHEMA)current;
                hash = 100;
                int seed100 = -1640531527;
                text = t_SCHEMA.item;
                int itemHash100 = (text == null) ? 0 : text.GetHashCode();
                // A negative payload hash can push the sum below int.MinValue. It wraps instead of
                // throwing: for tag 100, a payload hash of -600000000 gives -2240525102, which
                // wraps to 2054442194.
                hash = seed100 + itemHash100 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 101 term: 6464 + 25 = 6489.
            case 101:
                Parser.token.T_REQUESTPAGE t_REQUESTPAGE = (Parser.token.T_REQUESTPAGE)current;
                hash = 101;
                int seed101 = -1640531527;
                text = t_REQUESTPAGE.item;
                int itemHash101 = (text == null) ? 0 : text.GetHashCode();
                hash = seed101 + itemHash101 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 102 term: 6528 + 25 = 6553.
            case 102:
                Parser.token.T_REPORTEXTENSION t_REPORTEXTENSION = (Parser.token.T_REPORTEXTENSION)current;
                hash = 102;
                int seed102 = -1640531527;
                text = t_REPORTEXTENSION.item;
                int itemHash102 = (text == null) ? 0 : text.GetHashCode();
                hash = seed102 + itemHash102 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 103 term: 6592 + 25 = 6617.
            case 103:
                Parser.token.T_REPORT t_REPORT = (Parser.token.T_REPORT)current;
                hash = 103;
                int seed103 = -1640531527;
                text = t_REPORT.item;
                int itemHash103 = (text == null) ? 0 : text.GetHashCode();
                hash = seed103 + itemHash103 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 104 term: 6656 + 26 = 6682.
            case 104:
                Parser.token.T_REPEATER t_REPEATER = (Parser.token.T_REPEATER)current;
                hash = 104;
                int seed104 = -1640531527;
                text = t_REPEATER.item;
                int itemHash104 = (text == null) ? 0 : text.GetHashCode();
                hash = seed104 + itemHash104 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 105 term: 6720 + 26 = 6746.
            case 105:
                Parser.token.T_REPEAT t_REPEAT = (Parser.token.T_REPEAT)current;
                hash = 105;
                int seed105 = -1640531527;
                text = t_REPEAT.item;
                int itemHash105 = (text == null) ? 0 : text.GetHashCode();
                hash = seed105 + itemHash105 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 106 term: 6784 + 26 = 6810.
            case 106:
                Parser.token.T_RENDERING t_RENDERING = (Parser.token.T_RENDERING)current;
                hash = 106;
                int seed106 = -1640531527;
                text = t_RENDERING.item;
                int itemHash106 = (text == null) ? 0 : text.GetHashCode();
                hash = seed106 + itemHash106 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 107 term: 6848 + 26 = 6874.
            case 107:
                Parser.token.T_RECORD t_RECORD = (Parser.token.T_RECORD)current;
                hash = 107;
                int seed107 = -1640531527;
                text = t_RECORD.item;
                int itemHash107 = (text == null) ? 0 : text.GetHashCode();
                hash = seed107 + itemHash107 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 108 term: 6912 + 27 = 6939.
            case 108:
                Parser.token.T_QUERY t_QUERY = (Parser.token.T_QUERY)current;
                hash = 108;
                int seed108 = -1640531527;
                text = t_QUERY.item;
                int itemHash108 = (text == null) ? 0 : text.GetHashCode();
                hash = seed108 + itemHash108 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 109 term: 6976 + 27 = 7003.
            case 109:
                Parser.token.T_PROTECTED t_PROTECTED = (Parser.token.T_PROTECTED)current;
                hash = 109;
                int seed109 = -1640531527;
                text = t_PROTECTED.item;
                int itemHash109 = (text == null) ? 0 : text.GetHashCode();
                hash = seed109 + itemHash109 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 110 term: 7040 + 27 = 7067.
            case 110:
                Parser.token.T_PROFILEEXTENSION t_PROFILEEXTENSION = (Parser.token.T_PROFILEEXTENSION)current;
                hash = 110;
                int seed110 = -1640531527;
                text = t_PROFILEEXTENSION.item;
                int itemHash110 = (text == null) ? 0 : text.GetHashCode();
                hash = seed110 + itemHash110 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 111 term: 7104 + 27 = 7131.
            case 111:
                Parser.token.T_PROFILE t_PROFILE = (Parser.token.T_PROFILE)current;
                hash = 111;
                int seed111 = -1640531527;
                text = t_PROFILE.item;
                int itemHash111 = (text == null) ? 0 : text.GetHashCode();
                hash = seed111 + itemHash111 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 112 term: 7168 + 28 = 7196.
            case 112:
                Parser.token.T_PROCEDURE t_PROCEDURE = (Parser.token.T_PROCEDURE)current;
                hash = 112;
                int seed112 = -1640531527;
                text = t_PROCEDURE.item;
                int itemHash112 = (text == null) ? 0 : text.GetHashCode();
                hash = seed112 + itemHash112 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 113 term: 7232 + 28 = 7260.
            case 113:
                Parser.token.T_PERMISSIONSETEXTENSION t_PERMISSIONSETEXTENSION = (Parser.token.T_PERMISSIONSETEXTENSION)current;
                hash = 113;
                int seed113 = -1640531527;
                text = t_PERMISSIONSETEXTENSION.item;
                int itemHash113 = (text == null) ? 0 : text.GetHashCode();
                hash = seed113 + itemHash113 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 114 term: 7296 + 28 = 7324.
            case 114:
                Parser.token.T_PERMISSIONSET t_PERMISSIONSET = (Parser.token.T_PERMISSIONSET)current;
                hash = 114;
                int seed114 = -1640531527;
                text = t_PERMISSIONSET.item;
                int itemHash114 = (text == null) ? 0 : text.GetHashCode();
                hash = seed114 + itemHash114 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 115 term: 7360 + 28 = 7388.
            case 115:
                Parser.token.T_PART t_PART = (Parser.token.T_PART)current;
                hash = 115;
                int seed115 = -1640531527;
                text = t_PART.item;
                int itemHash115 = (text == null) ? 0 : text.GetHashCode();
                hash = seed115 + itemHash115 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 116 term: 7424 + 29 = 7453.
            case 116:
                Parser.token.T_PAGEEXTENSION t_PAGEEXTENSION = (Parser.token.T_PAGEEXTENSION)current;
                hash = 116;
                int seed116 = -1640531527;
                text = t_PAGEEXTENSION.item;
                int itemHash116 = (text == null) ? 0 : text.GetHashCode();
                hash = seed116 + itemHash116 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 117 term: 7488 + 29 = 7517.
            case 117:
                Parser.token.T_PAGECUSTOMIZATION t_PAGECUSTOMIZATION = (Parser.token.T_PAGECUSTOMIZATION)current;
                hash = 117;
                int seed117 = -1640531527;
                text = t_PAGECUSTOMIZATION.item;
                int itemHash117 = (text == null) ? 0 : text.GetHashCode();
                hash = seed117 + itemHash117 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 118 term: 7552 + 29 = 7581.
            case 118:
                Parser.token.T_PAGE t_PAGE = (Parser.token.T_PAGE)current;
                hash = 118;
                int seed118 = -1640531527;
                text = t_PAGE.item;
                int itemHash118 = (text == null) ? 0 : text.GetHashCode();
                hash = seed118 + itemHash118 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 119 term: 7616 + 29 = 7645.
            case 119:
                Parser.token.T_ORDER t_ORDER = (Parser.token.T_ORDER)current;
                hash = 119;
                int seed119 = -1640531527;
                text = t_ORDER.item;
                int itemHash119 = (text == null) ? 0 : text.GetHashCode();
                hash = seed119 + itemHash119 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 120 casts to OrToken. Its term is 7680 + 30 = 7710.
            case 120:
                Parser.token.OrToken t_OR = (Parser.token.OrToken)current;
                hash = 120;
                int seed120 = -1640531527;
                text = t_OR.item;
                int itemHash120 = (text == null) ? 0 : text.GetHashCode();
                hash = seed120 + itemHash120 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 121 term: 7744 + 30 = 7774.
            case 121:
                Parser.token.T_OPTION t_OPTION = (Parser.token.T_OPTION)current;
                hash = 121;
                int seed121 = -1640531527;
                text = t_OPTION.item;
                int itemHash121 = (text == null) ? 0 : text.GetHashCode();
                hash = seed121 + itemHash121 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 122 casts to OfToken. Its term is 7808 + 30 = 7838.
            case 122:
                Parser.token.OfToken t_OF = (Parser.token.OfToken)current;
                hash = 122;
                int seed122 = -1640531527;
                text = t_OF.item;
                int itemHash122 = (text == null) ? 0 : text.GetHashCode();
                hash = seed122 + itemHash122 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 123 term: 7872 + 30 = 7902.
            case 123:
                Parser.token.T_NOT t_NOT = (Parser.token.T_NOT)current;
                hash = 123;
                int seed123 = -1640531527;
                text = t_NOT.item;
                int itemHash123 = (text == null) ? 0 : text.GetHashCode();
                hash = seed123 + itemHash123 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 124 term: 7936 + 31 = 7967.
            case 124:
                Parser.token.T_NAMESPACE t_NAMESPACE = (Parser.token.T_NAMESPACE)current;
                hash = 124;
                int seed124 = -1640531527;
                text = t_NAMESPACE.item;
                int itemHash124 = (text == null) ? 0 : text.GetHashCode();
                hash = seed124 + itemHash124 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 125 term: 8000 + 31 = 8031.
            case 125:
                Parser.token.T_MOVELAST t_MOVELAST = (Parser.token.T_MOVELAST)current;
                hash = 125;
                int seed125 = -1640531527;
                text = t_MOVELAST.item;
                int itemHash125 = (text == null) ? 0 : text.GetHashCode();
                hash = seed125 + itemHash125 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 126 term: 8064 + 31 = 8095.
            case 126:
                Parser.token.T_MOVEFIRST t_MOVEFIRST = (Parser.token.T_MOVEFIRST)current;
                hash = 126;
                int seed126 = -1640531527;
                text = t_MOVEFIRST.item;
                int itemHash126 = (text == null) ? 0 : text.GetHashCode();
                hash = seed126 + itemHash126 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 127 term: 8128 + 31 = 8159.
            case 127:
                Parser.token.T_MOVEBEFORE t_MOVEBEFORE = (Parser.token.T_MOVEBEFORE)current;
                hash = 127;
                int seed127 = -1640531527;
                text = t_MOVEBEFORE.item;
                int itemHash127 = (text == null) ? 0 : text.GetHashCode();
                hash = seed127 + itemHash127 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 128 term: 8192 + 32 = 8224, so a null payload hashes to -1640523303. Shifting
            // 128 left by 6 still fits easily in an int, as does every tag up to 215.
            case 128:
                Parser.token.T_MOVEAFTER t_MOVEAFTER = (Parser.token.T_MOVEAFTER)current;
                hash = 128;
                int seed128 = -1640531527;
                text = t_MOVEAFTER.item;
                int itemHash128 = (text == null) ? 0 : text.GetHashCode();
                hash = seed128 + itemHash128 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 129 term: 8256 + 32 = 8288.
            case 129:
                Parser.token.T_MODIFY t_MODIFY = (Parser.token.T_MODIFY)current;
                hash = 129;
                int seed129 = -1640531527;
                text = t_MODIFY.item;
                int itemHash129 = (text == null) ? 0 : text.GetHashCode();
                hash = seed129 + itemHash129 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 130 term: 8320 + 32 = 8352.
            case 130:
                Parser.token.T_MOD t_MOD = (Parser.token.T_MOD)current;
                hash = 130;
                int seed130 = -1640531527;
                text = t_MOD.item;
                int itemHash130 = (text == null) ? 0 : text.GetHashCode();
                hash = seed130 + itemHash130 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 131 term: 8384 + 32 = 8416.
            case 131:
                Parser.token.T_MIN t_MIN = (Parser.token.T_MIN)current;
                hash = 131;
                int seed131 = -1640531527;
                text = t_MIN.item;
                int itemHash131 = (text == null) ? 0 : text.GetHashCode();
                hash = seed131 + itemHash131 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 132 term: 8448 + 33 = 8481.
            case 132:
                Parser.token.T_MAX t_MAX = (Parser.token.T_MAX)current;
                hash = 132;
                int seed132 = -1640531527;
                text = t_MAX.item;
                int itemHash132 = (text == null) ? 0 : text.GetHashCode();
                hash = seed132 + itemHash132 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 133 term: 8512 + 33 = 8545.
            case 133:
                Parser.token.T_LOOKUP t_LOOKUP = (Parser.token.T_LOOKUP)current;
                hash = 133;
                int seed133 = -1640531527;
                text = t_LOOKUP.item;
                int itemHash133 = (text == null) ? 0 : text.GetHashCode();
                hash = seed133 + itemHash133 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 134 term: 8576 + 33 = 8609.
            case 134:
                Parser.token.T_LOCAL t_LOCAL = (Parser.token.T_LOCAL)current;
                hash = 134;
                int seed134 = -1640531527;
                text = t_LOCAL.item;
                int itemHash134 = (text == null) ? 0 : text.GetHashCode();
                hash = seed134 + itemHash134 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 135 term: 8640 + 33 = 8673.
            case 135:
                Parser.token.T_LAYOUT t_LAYOUT = (Parser.token.T_LAYOUT)current;
                hash = 135;
                int seed135 = -1640531527;
                text = t_LAYOUT.item;
                int itemHash135 = (text == null) ? 0 : text.GetHashCode();
                hash = seed135 + itemHash135 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 136 term: 8704 + 34 = 8738.
            case 136:
                Parser.token.T_LABELS t_LABELS = (Parser.token.T_LABELS)current;
                hash = 136;
                int seed136 = -1640531527;
                text = t_LABELS.item;
                int itemHash136 = (text == null) ? 0 : text.GetHashCode();
                hash = seed136 + itemHash136 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 137 term: 8768 + 34 = 8802.
            case 137:
                Parser.token.T_LABEL t_LABEL = (Parser.token.T_LABEL)current;
                hash = 137;
                int seed137 = -1640531527;
                text = t_LABEL.item;
                int itemHash137 = (text == null) ? 0 : text.GetHashCode();
                hash = seed137 + itemHash137 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 138 term: 8832 + 34 = 8866.
            case 138:
                Parser.token.T_KEYS t_KEYS = (Parser.token.T_KEYS)current;
                hash = 138;
                int seed138 = -1640531527;
                text = t_KEYS.item;
                int itemHash138 = (text == null) ? 0 : text.GetHashCode();
                hash = seed138 + itemHash138 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 139 term: 8896 + 34 = 8930.
            case 139:
                Parser.token.T_KEY t_KEY = (Parser.token.T_KEY)current;
                hash = 139;
                int seed139 = -1640531527;
                text = t_KEY.item;
                int itemHash139 = (text == null) ? 0 : text.GetHashCode();
                hash = seed139 + itemHash139 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 140 casts to IsToken. Its term is 8960 + 35 = 8995.
            case 140:
                Parser.token.IsToken t_IS = (Parser.token.IsToken)current;
                hash = 140;
                int seed140 = -1640531527;
                text = t_IS.item;
                int itemHash140 = (text == null) ? 0 : text.GetHashCode();
                hash = seed140 + itemHash140 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 141 term: 9024 + 35 = 9059.
            case 141:
                Parser.token.T_INTERNAL t_INTERNAL = (Parser.token.T_INTERNAL)current;
                hash = 141;
                int seed141 = -1640531527;
                text = t_INTERNAL.item;
                int itemHash141 = (text == null) ? 0 : text.GetHashCode();
                hash = seed141 + itemHash141 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 142 term: 9088 + 35 = 9123.
            case 142:
                Parser.token.T_INTERFACE t_INTERFACE = (Parser.token.T_INTERFACE)current;
                hash = 142;
                int seed142 = -1640531527;
                text = t_INTERFACE.item;
                int itemHash142 = (text == null) ? 0 : text.GetHashCode();
                hash = seed142 + itemHash142 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 143 casts to InToken. Its term is 9152 + 35 = 9187.
            case 143:
                Parser.token.InToken t_IN = (Parser.token.InToken)current;
                hash = 143;
                int seed143 = -1640531527;
                text = t_IN.item;
                int itemHash143 = (text == null) ? 0 : text.GetHashCode();
                hash = seed143 + itemHash143 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 144 term: 9216 + 36 = 9252.
            case 144:
                Parser.token.T_IMPLEMENTS t_IMPLEMENTS = (Parser.token.T_IMPLEMENTS)current;
                hash = 144;
                int seed144 = -1640531527;
                text = t_IMPLEMENTS.item;
                int itemHash144 = (text == null) ? 0 : text.GetHashCode();
                hash = seed144 + itemHash144 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 145 casts to IfToken. Its term is 9280 + 36 = 9316.
            case 145:
                Parser.token.IfToken t_IF = (Parser.token.IfToken)current;
                hash = 145;
                int seed145 = -1640531527;
                text = t_IF.item;
                int itemHash145 = (text == null) ? 0 : text.GetHashCode();
                hash = seed145 + itemHash145 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 146 term: 9344 + 36 = 9380.
            case 146:
                Parser.token.T_GROUP t_GROUP = (Parser.token.T_GROUP)current;
                hash = 146;
                int seed146 = -1640531527;
                text = t_GROUP.item;
                int itemHash146 = (text == null) ? 0 : text.GetHashCode();
                hash = seed146 + itemHash146 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 147 term: 9408 + 36 = 9444.
            case 147:
                Parser.token.T_GRID t_GRID = (Parser.token.T_GRID)current;
                hash = 147;
                int seed147 = -1640531527;
                text = t_GRID.item;
                int itemHash147 = (text == null) ? 0 : text.GetHashCode();
                hash = seed147 + itemHash147 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 148 term: 9472 + 37 = 9509.
            case 148:
                Parser.token.T_FOREACH t_FOREACH = (Parser.token.T_FOREACH)current;
                hash = 148;
                int seed148 = -1640531527;
                text = t_FOREACH.item;
                int itemHash148 = (text == null) ? 0 : text.GetHashCode();
                hash = seed148 + itemHash148 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 149 casts to ForToken. Its term is 9536 + 37 = 9573, exactly 64 above tag 148.
            case 149:
                Parser.token.ForToken t_FOR = (Parser.token.ForToken)current;
                hash = 149;
                int seed149 = -1640531527;
                text = t_FOR.item;
                int itemHash149 = (text == null) ? 0 : text.GetHashCode();
                hash = seed149 + itemHash149 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 150 term: 9600 + 37 = 9637, so a null payload hashes to -1640521890.
            case 150:
                Parser.token.T_FIXED t_FIXED = (Parser.token.T_FIXED)current;
                hash = 150;
                int seed150 = -1640531527;
                text = t_FIXED.item;
                int itemHash150 = (text == null) ? 0 : text.GetHashCode();
                hash = seed150 + itemHash150 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 151 term: 9664 + 37 = 9701.
            case 151:
                Parser.token.T_FILTER t_FILTER = (Parser.token.T_FILTER)current;
                hash = 151;
                int seed151 = -1640531527;
                text = t_FILTER.item;
                int itemHash151 = (text == null) ? 0 : text.GetHashCode();
                hash = seed151 + itemHash151 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 152 term: 9728 + 38 = 9766.
            case 152:
                Parser.token.T_FILEUPLOADACTION t_FILEUPLOADACTION = (Parser.token.T_FILEUPLOADACTION)current;
                hash = 152;
                int seed152 = -1640531527;
                text = t_FILEUPLOADACTION.item;
                int itemHash152 = (text == null) ? 0 : text.GetHashCode();
                hash = seed152 + itemHash152 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 153 term: 9792 + 38 = 9830.
            case 153:
                Parser.token.T_FIELDS t_FIELDS = (Parser.token.T_FIELDS)current;
                hash = 153;
                int seed153 = -1640531527;
                text = t_FIELDS.item;
                int itemHash153 = (text == null) ? 0 : text.GetHashCode();
                hash = seed153 + itemHash153 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 154 term: 9856 + 38 = 9894.
            case 154:
                Parser.token.T_FIELDGROUPS t_FIELDGROUPS = (Parser.token.T_FIELDGROUPS)current;
                hash = 154;
                int seed154 = -1640531527;
                text = t_FIELDGROUPS.item;
                int itemHash154 = (text == null) ? 0 : text.GetHashCode();
                hash = seed154 + itemHash154 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 155 term: 9920 + 38 = 9958.
            case 155:
                Parser.token.T_FIELDGROUP t_FIELDGROUP = (Parser.token.T_FIELDGROUP)current;
                hash = 155;
                int seed155 = -1640531527;
                text = t_FIELDGROUP.item;
                int itemHash155 = (text == null) ? 0 : text.GetHashCode();
                hash = seed155 + itemHash155 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 156 term: 9984 + 39 = 10023.
            case 156:
                Parser.token.T_FIELDELEMENT t_FIELDELEMENT = (Parser.token.T_FIELDELEMENT)current;
                hash = 156;
                int seed156 = -1640531527;
                text = t_FIELDELEMENT.item;
                int itemHash156 = (text == null) ? 0 : text.GetHashCode();
                hash = seed156 + itemHash156 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 157 term: 10048 + 39 = 10087.
            case 157:
                Parser.token.T_FIELDATTRIBUTE t_FIELDATTRIBUTE = (Parser.token.T_FIELDATTRIBUTE)current;
                hash = 157;
                int seed157 = -1640531527;
                text = t_FIELDATTRIBUTE.item;
                int itemHash157 = (text == null) ? 0 : text.GetHashCode();
                hash = seed157 + itemHash157 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 158 term: 10112 + 39 = 10151.
            case 158:
                Parser.token.T_FIELD t_FIELD = (Parser.token.T_FIELD)current;
                hash = 158;
                int seed158 = -1640531527;
                text = t_FIELD.item;
                int itemHash158 = (text == null) ? 0 : text.GetHashCode();
                hash = seed158 + itemHash158 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 159 term: 10176 + 39 = 10215.
            case 159:
                Parser.token.T_FALSE t_FALSE = (Parser.token.T_FALSE)current;
                hash = 159;
                int seed159 = -1640531527;
                text = t_FALSE.item;
                int itemHash159 = (text == null) ? 0 : text.GetHashCode();
                hash = seed159 + itemHash159 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 160 term: 10240 + 40 = 10280.
            case 160:
                Parser.token.T_EXTENDS t_EXTENDS = (Parser.token.T_EXTENDS)current;
                hash = 160;
                int seed160 = -1640531527;
                text = t_EXTENDS.item;
                int itemHash160 = (text == null) ? 0 : text.GetHashCode();
                hash = seed160 + itemHash160 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 161 term: 10304 + 40 = 10344.
            case 161:
                Parser.token.T_EXIT t_EXIT = (Parser.token.T_EXIT)current;
                hash = 161;
                int seed161 = -1640531527;
                text = t_EXIT.item;
                int itemHash161 = (text == null) ? 0 : text.GetHashCode();
                hash = seed161 + itemHash161 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 162 term: 10368 + 40 = 10408.
            case 162:
                Parser.token.T_EXIST t_EXIST = (Parser.token.T_EXIST)current;
                hash = 162;
                int seed162 = -1640531527;
                text = t_EXIST.item;
                int itemHash162 = (text == null) ? 0 : text.GetHashCode();
                hash = seed162 + itemHash162 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 163 term: 10432 + 40 = 10472.
            case 163:
                Parser.token.T_EVENT t_EVENT = (Parser.token.T_EVENT)current;
                hash = 163;
                int seed163 = -1640531527;
                text = t_EVENT.item;
                int itemHash163 = (text == null) ? 0 : text.GetHashCode();
                hash = seed163 + itemHash163 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 164 term: 10496 + 41 = 10537.
            case 164:
                Parser.token.T_ENUMEXTENSION t_ENUMEXTENSION = (Parser.token.T_ENUMEXTENSION)current;
                hash = 164;
                int seed164 = -1640531527;
                text = t_ENUMEXTENSION.item;
                int itemHash164 = (text == null) ? 0 : text.GetHashCode();
                hash = seed164 + itemHash164 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 165 term: 10560 + 41 = 10601.
            case 165:
                Parser.token.T_ENUM t_ENUM = (Parser.token.T_ENUM)current;
                hash = 165;
                int seed165 = -1640531527;
                text = t_ENUM.item;
                int itemHash165 = (text == null) ? 0 : text.GetHashCode();
                hash = seed165 + itemHash165 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 166 term: 10624 + 41 = 10665.
            case 166:
                Parser.token.T_ENTITLEMENT t_ENTITLEMENT = (Parser.token.T_ENTITLEMENT)current;
                hash = 166;
                int seed166 = -1640531527;
                text = t_ENTITLEMENT.item;
                int itemHash166 = (text == null) ? 0 : text.GetHashCode();
                hash = seed166 + itemHash166 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 167 term: 10688 + 41 = 10729, so a null payload hashes to -1640520798.
            case 167:
                Parser.token.T_END t_END = (Parser.token.T_END)current;
                hash = 167;
                int seed167 = -1640531527;
                text = t_END.item;
                int itemHash167 = (text == null) ? 0 : text.GetHashCode();
                hash = seed167 + itemHash167 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 168 term: 10752 + 42 = 10794.
            case 168:
                Parser.token.T_ELSE t_ELSE = (Parser.token.T_ELSE)current;
                hash = 168;
                int seed168 = -1640531527;
                text = t_ELSE.item;
                int itemHash168 = (text == null) ? 0 : text.GetHashCode();
                hash = seed168 + itemHash168 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 169 term: 10816 + 42 = 10858.
            case 169:
                Parser.token.T_ELEMENTS t_ELEMENTS = (Parser.token.T_ELEMENTS)current;
                hash = 169;
                int seed169 = -1640531527;
                text = t_ELEMENTS.item;
                int itemHash169 = (text == null) ? 0 : text.GetHashCode();
                hash = seed169 + itemHash169 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 170 term: 10880 + 42 = 10922.
            case 170:
                Parser.token.T_DOWNTO t_DOWNTO = (Parser.token.T_DOWNTO)current;
                hash = 170;
                int seed170 = -1640531527;
                text = t_DOWNTO.item;
                int itemHash170 = (text == null) ? 0 : text.GetHashCode();
                hash = seed170 + itemHash170 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 171 term: 10944 + 42 = 10986.
            case 171:
                Parser.token.T_DOTNET t_DOTNET = (Parser.token.T_DOTNET)current;
                hash = 171;
                int seed171 = -1640531527;
                text = t_DOTNET.item;
                int itemHash171 = (text == null) ? 0 : text.GetHashCode();
                hash = seed171 + itemHash171 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 172 casts to DoToken. Its term is 11008 + 43 = 11051.
            case 172:
                Parser.token.DoToken t_DO = (Parser.token.DoToken)current;
                hash = 172;
                int seed172 = -1640531527;
                text = t_DO.item;
                int itemHash172 = (text == null) ? 0 : text.GetHashCode();
                hash = seed172 + itemHash172 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 173 term: 11072 + 43 = 11115.
            case 173:
                Parser.token.T_DIV t_DIV = (Parser.token.T_DIV)current;
                hash = 173;
                int seed173 = -1640531527;
                text = t_DIV.item;
                int itemHash173 = (text == null) ? 0 : text.GetHashCode();
                hash = seed173 + itemHash173 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 174 term: 11136 + 43 = 11179.
            case 174:
                Parser.token.T_DESCENDING t_DESCENDING = (Parser.token.T_DESCENDING)current;
                hash = 174;
                int seed174 = -1640531527;
                text = t_DESCENDING.item;
                int itemHash174 = (text == null) ? 0 : text.GetHashCode();
                hash = seed174 + itemHash174 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 175 term: 11200 + 43 = 11243.
            case 175:
                Parser.token.T_DATASET t_DATASET = (Parser.token.T_DATASET)current;
                hash = 175;
                int seed175 = -1640531527;
                text = t_DATASET.item;
                int itemHash175 = (text == null) ? 0 : text.GetHashCode();
                hash = seed175 + itemHash175 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 176 term: 11264 + 44 = 11308.
            case 176:
                Parser.token.T_DATAITEM t_DATAITEM = (Parser.token.T_DATAITEM)current;
                hash = 176;
                int seed176 = -1640531527;
                text = t_DATAITEM.item;
                int itemHash176 = (text == null) ? 0 : text.GetHashCode();
                hash = seed176 + itemHash176 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 177 term: 11328 + 44 = 11372.
            case 177:
                Parser.token.T_CUSTOMIZES t_CUSTOMIZES = (Parser.token.T_CUSTOMIZES)current;
                hash = 177;
                int seed177 = -1640531527;
                text = t_CUSTOMIZES.item;
                int itemHash177 = (text == null) ? 0 : text.GetHashCode();
                hash = seed177 + itemHash177 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 178 term: 11392 + 44 = 11436.
            case 178:
                Parser.token.T_CUSTOMACTION t_CUSTOMACTION = (Parser.token.T_CUSTOMACTION)current;
                hash = 178;
                int seed178 = -1640531527;
                text = t_CUSTOMACTION.item;
                int itemHash178 = (text == null) ? 0 : text.GetHashCode();
                hash = seed178 + itemHash178 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 179 term: 11456 + 44 = 11500.
            case 179:
                Parser.token.T_CUEGROUP t_CUEGROUP = (Parser.token.T_CUEGROUP)current;
                hash = 179;
                int seed179 = -1640531527;
                text = t_CUEGROUP.item;
                int itemHash179 = (text == null) ? 0 : text.GetHashCode();
                hash = seed179 + itemHash179 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 180 term: 11520 + 45 = 11565.
            case 180:
                Parser.token.T_COUNT t_COUNT = (Parser.token.T_COUNT)current;
                hash = 180;
                int seed180 = -1640531527;
                text = t_COUNT.item;
                int itemHash180 = (text == null) ? 0 : text.GetHashCode();
                hash = seed180 + itemHash180 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 181 term: 11584 + 45 = 11629.
            case 181:
                Parser.token.T_CONTROLADDIN t_CONTROLADDIN = (Parser.token.T_CONTROLADDIN)current;
                hash = 181;
                int seed181 = -1640531527;
                text = t_CONTROLADDIN.item;
                int itemHash181 = (text == null) ? 0 : text.GetHashCode();
                hash = seed181 + itemHash181 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 182 term: 11648 + 45 = 11693.
            case 182:
                Parser.token.T_CONST t_CONST = (Parser.token.T_CONST)current;
                hash = 182;
                int seed182 = -1640531527;
                text = t_CONST.item;
                int itemHash182 = (text == null) ? 0 : text.GetHashCode();
                hash = seed182 + itemHash182 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 183 term: 11712 + 45 = 11757.
            case 183:
                Parser.token.T_COLUMN t_COLUMN = (Parser.token.T_COLUMN)current;
                hash = 183;
                int seed183 = -1640531527;
                text = t_COLUMN.item;
                int itemHash183 = (text == null) ? 0 : text.GetHashCode();
                hash = seed183 + itemHash183 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 184 term: 11776 + 46 = 11822.
            case 184:
                Parser.token.T_CODEUNIT t_CODEUNIT = (Parser.token.T_CODEUNIT)current;
                hash = 184;
                int seed184 = -1640531527;
                text = t_CODEUNIT.item;
                int itemHash184 = (text == null) ? 0 : text.GetHashCode();
                hash = seed184 + itemHash184 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 185 term: 11840 + 46 = 11886.
            case 185:
                Parser.token.T_CHARTPART t_CHARTPART = (Parser.token.T_CHARTPART)current;
                hash = 185;
                int seed185 = -1640531527;
                text = t_CHARTPART.item;
                int itemHash185 = (text == null) ? 0 : text.GetHashCode();
                hash = seed185 + itemHash185 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 186 term: 11904 + 46 = 11950.
            case 186:
                Parser.token.T_CASE t_CASE = (Parser.token.T_CASE)current;
                hash = 186;
                int seed186 = -1640531527;
                text = t_CASE.item;
                int itemHash186 = (text == null) ? 0 : text.GetHashCode();
                hash = seed186 + itemHash186 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 187 term: 11968 + 46 = 12014.
            case 187:
                Parser.token.T_BREAK t_BREAK = (Parser.token.T_BREAK)current;
                hash = 187;
                int seed187 = -1640531527;
                text = t_BREAK.item;
                int itemHash187 = (text == null) ? 0 : text.GetHashCode();
                hash = seed187 + itemHash187 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 188 term: 12032 + 47 = 12079, so a null payload hashes to -1640519448.
            case 188:
                Parser.token.T_BEGIN t_BEGIN = (Parser.token.T_BEGIN)current;
                hash = 188;
                int seed188 = -1640531527;
                text = t_BEGIN.item;
                int itemHash188 = (text == null) ? 0 : text.GetHashCode();
                hash = seed188 + itemHash188 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 189 term: 12096 + 47 = 12143.
            case 189:
                Parser.token.T_AVERAGE t_AVERAGE = (Parser.token.T_AVERAGE)current;
                hash = 189;
                int seed189 = -1640531527;
                text = t_AVERAGE.item;
                int itemHash189 = (text == null) ? 0 : text.GetHashCode();
                hash = seed189 + itemHash189 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 190 term: 12160 + 47 = 12207.
            case 190:
                Parser.token.T_ASSERTERROR t_ASSERTERROR = (Parser.token.T_ASSERTERROR)current;
                hash = 190;
                int seed190 = -1640531527;
                text = t_ASSERTERROR.item;
                int itemHash190 = (text == null) ? 0 : text.GetHashCode();
                hash = seed190 + itemHash190 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 191 term: 12224 + 47 = 12271.
            case 191:
                Parser.token.T_ASSEMBLY t_ASSEMBLY = (Parser.token.T_ASSEMBLY)current;
                hash = 191;
                int seed191 = -1640531527;
                text = t_ASSEMBLY.item;
                int itemHash191 = (text == null) ? 0 : text.GetHashCode();
                hash = seed191 + itemHash191 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 192 term: 12288 + 48 = 12336.
            case 192:
                Parser.token.T_ASCENDING t_ASCENDING = (Parser.token.T_ASCENDING)current;
                hash = 192;
                int seed192 = -1640531527;
                text = t_ASCENDING.item;
                int itemHash192 = (text == null) ? 0 : text.GetHashCode();
                hash = seed192 + itemHash192 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 193 casts to AsToken. Its term is 12352 + 48 = 12400.
            case 193:
                Parser.token.AsToken t_AS = (Parser.token.AsToken)current;
                hash = 193;
                int seed193 = -1640531527;
                text = t_AS.item;
                int itemHash193 = (text == null) ? 0 : text.GetHashCode();
                hash = seed193 + itemHash193 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 194 term: 12416 + 48 = 12464.
            case 194:
                Parser.token.T_ARRAY t_ARRAY = (Parser.token.T_ARRAY)current;
                hash = 194;
                int seed194 = -1640531527;
                text = t_ARRAY.item;
                int itemHash194 = (text == null) ? 0 : text.GetHashCode();
                hash = seed194 + itemHash194 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 195 term: 12480 + 48 = 12528.
            case 195:
                Parser.token.T_AREA t_AREA = (Parser.token.T_AREA)current;
                hash = 195;
                int seed195 = -1640531527;
                text = t_AREA.item;
                int itemHash195 = (text == null) ? 0 : text.GetHashCode();
                hash = seed195 + itemHash195 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 196 term: 12544 + 49 = 12593.
            case 196:
                Parser.token.T_AND t_AND = (Parser.token.T_AND)current;
                hash = 196;
                int seed196 = -1640531527;
                text = t_AND.item;
                int itemHash196 = (text == null) ? 0 : text.GetHashCode();
                hash = seed196 + itemHash196 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 197 term: 12608 + 49 = 12657.
            case 197:
                Parser.token.T_ANALYSISVIEWS t_ANALYSISVIEWS = (Parser.token.T_ANALYSISVIEWS)current;
                hash = 197;
                int seed197 = -1640531527;
                text = t_ANALYSISVIEWS.item;
                int itemHash197 = (text == null) ? 0 : text.GetHashCode();
                hash = seed197 + itemHash197 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 198 term: 12672 + 49 = 12721.
            case 198:
                Parser.token.T_ANALYSISVIEW t_ANALYSISVIEW = (Parser.token.T_ANALYSISVIEW)current;
                hash = 198;
                int seed198 = -1640531527;
                text = t_ANALYSISVIEW.item;
                int itemHash198 = (text == null) ? 0 : text.GetHashCode();
                hash = seed198 + itemHash198 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 199 term: 12736 + 49 = 12785.
            case 199:
                Parser.token.T_ADDLAST t_ADDLAST = (Parser.token.T_ADDLAST)current;
                hash = 199;
                int seed199 = -1640531527;
                text = t_ADDLAST.item;
                int itemHash199 = (text == null) ? 0 : text.GetHashCode();
                hash = seed199 + itemHash199 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 200 term: 12800 + 50 = 12850, so a null payload hashes to -1640518677.
            case 200:
                Parser.token.T_ADDFIRST t_ADDFIRST = (Parser.token.T_ADDFIRST)current;
                hash = 200;
                int seed200 = -1640531527;
                text = t_ADDFIRST.item;
                int itemHash200 = (text == null) ? 0 : text.GetHashCode();
                hash = seed200 + itemHash200 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 201 term: 12864 + 50 = 12914.
            case 201:
                Parser.token.T_ADDBEFORE t_ADDBEFORE = (Parser.token.T_ADDBEFORE)current;
                hash = 201;
                int seed201 = -1640531527;
                text = t_ADDBEFORE.item;
                int itemHash201 = (text == null) ? 0 : text.GetHashCode();
                hash = seed201 + itemHash201 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 202 term: 12928 + 50 = 12978.
            case 202:
                Parser.token.T_ADDAFTER t_ADDAFTER = (Parser.token.T_ADDAFTER)current;
                hash = 202;
                int seed202 = -1640531527;
                text = t_ADDAFTER.item;
                int itemHash202 = (text == null) ? 0 : text.GetHashCode();
                hash = seed202 + itemHash202 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 203 term: 12992 + 50 = 13042.
            case 203:
                Parser.token.T_ADD t_ADD = (Parser.token.T_ADD)current;
                hash = 203;
                int seed203 = -1640531527;
                text = t_ADD.item;
                int itemHash203 = (text == null) ? 0 : text.GetHashCode();
                hash = seed203 + itemHash203 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 204 term: 13056 + 51 = 13107.
            case 204:
                Parser.token.T_ACTIONS t_ACTIONS = (Parser.token.T_ACTIONS)current;
                hash = 204;
                int seed204 = -1640531527;
                text = t_ACTIONS.item;
                int itemHash204 = (text == null) ? 0 : text.GetHashCode();
                hash = seed204 + itemHash204 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 205 term: 13120 + 51 = 13171.
            case 205:
                Parser.token.T_ACTIONREF t_ACTIONREF = (Parser.token.T_ACTIONREF)current;
                hash = 205;
                int seed205 = -1640531527;
                text = t_ACTIONREF.item;
                int itemHash205 = (text == null) ? 0 : text.GetHashCode();
                hash = seed205 + itemHash205 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 206 term: 13184 + 51 = 13235.
            case 206:
                Parser.token.T_ACTION t_ACTION = (Parser.token.T_ACTION)current;
                hash = 206;
                int seed206 = -1640531527;
                text = t_ACTION.item;
                int itemHash206 = (text == null) ? 0 : text.GetHashCode();
                hash = seed206 + itemHash206 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 207 casts to IdToken and ends the keyword-named run. Its term is 13248 + 51 =
            // 13299, so a null payload gives -1640518228.
            case 207:
                Parser.token.IdToken t_ID = (Parser.token.IdToken)current;
                hash = 207;
                int seed207 = -1640531527;
                text = t_ID.item;
                int itemHash207 = (text == null) ? 0 : text.GetHashCode();
                hash = seed207 + itemHash207 + ((hash << 6) + (hash >> 2));
                return hash;
            // No case handles tag 208. A token with that tag leaves the switch and returns 208,
            // like tags 0 to 30.
            case 209:
                // Tag 209 term: 13376 + 52 = 13428. The cases from here to tag 213 hash their item
                // as text, the same way the keyword cases do.
                Parser.token.T_DATETIME t_DATETIME = (Parser.token.T_DATETIME)current;
                hash = 209;
                int seed209 = -1640531527;
                text = t_DATETIME.item;
                int itemHash209 = (text == null) ? 0 : text.GetHashCode();
                hash = seed209 + itemHash209 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 210 term: 13440 + 52 = 13492.
            case 210:
                Parser.token.T_TIME t_TIME = (Parser.token.T_TIME)current;
                hash = 210;
                int seed210 = -1640531527;
                text = t_TIME.item;
                int itemHash210 = (text == null) ? 0 : text.GetHashCode();
                hash = seed210 + itemHash210 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 211 term: 13504 + 52 = 13556.
            case 211:
                Parser.token.T_DATE t_DATE = (Parser.token.T_DATE)current;
                hash = 211;
                int seed211 = -1640531527;
                text = t_DATE.item;
                int itemHash211 = (text == null) ? 0 : text.GetHashCode();
                hash = seed211 + itemHash211 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 212 term: 13568 + 53 = 13621, so a null payload hashes to -1640517906.
            case 212:
                Parser.token.T_STRING t_STRING = (Parser.token.T_STRING)current;
                hash = 212;
                int seed212 = -1640531527;
                text = t_STRING.item;
                int itemHash212 = (text == null) ? 0 : text.GetHashCode();
                hash = seed212 + itemHash212 + ((hash << 6) + (hash >> 2));
                return hash;
            // Tag 213 term: 13632 + 53 = 13685. The big-integer item is text, so it is hashed
            // character by character and never parsed; "007" and "7" are different strings.
            case 213:
                Parser.token.T_BIGINT t_BIGINT = (Parser.token.T_BIGINT)current;
                hash = 213;
                int seed213 = -1640531527;
                text = t_BIGINT.item;
                int itemHash213 = (text == null) ? 0 : text.GetHashCode();
                hash = seed213 + itemHash213 + ((hash << 6) + (hash >> 2));
                return hash;
            // The integer token is the only payload case that is not a string. Its int item is
            // added directly, with no null check or GetHashCode call.
            case 214:
                // Only this case avoids string.GetHashCode. For the same item, its result is
                // therefore identical in every run of the process, unlike the results of the text
                // cases.
                Parser.token.IntToken t_INT = (Parser.token.IntToken)current;
                // Worked number: for tag 214 the mixing term is (214 << 6) + (214 >> 2) = 13696 +
                // 53 = 13749.
                hash = 214;
                // The result is item - 1640517778 with wrap-around. An item of 0 gives
                // -1640517778, and each increase of item by 1 raises the hash by 1, so adjacent
                // integers never collide with each other.
                hash = -1640531527 + t_INT.item + ((hash << 6) + (hash >> 2));
                // The mapping from item to hash is one-to-one over the whole int range. At the
                // edges it wraps: item int.MaxValue gives 506965869, and item int.MinValue gives
                // 506965870.
                return hash;
            // Tags 215 and 213 are hashed from text like the keyword cases, not from a number.
            // With the same payload hash, they give different results only through the tag term:
            // 215 gives 13760 + 53 = 13813.
            case 215:
                // Tag 215 has the largest term, 13760 + 53 = 13813. A null payload hashes to
                // -1640517714.
                Parser.token.T_REAL t_REAL = (Parser.token.T_REAL)current;
                hash = 215;
                int seed215 = -1640531527;
                text = t_REAL.item;
                int itemHash215 = (text == null) ? 0 : text.GetHashCode();
                hash = seed215 + itemHash215 + ((hash << 6) + (hash >> 2));
                // This is the last payload return. Any tag above 215 skips every case and reaches
                // the bare-tag return after the switch.
                return hash;
            }
            // This line is reached only for tags that have no case, namely 0 to 30, 208 and any
            // tag above 215. Here the hash is the stored tag, and the payload is not read.
            return value._tag;
        }

    }

}
