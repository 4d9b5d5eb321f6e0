/*
 * Gives each of twenty-five token kinds a static accessor that returns a stored tokenId, and an
 * instance test that compares Tag with a fixed number from 0 to 24. The two members of a pair
 * belong together by name, and no two tests in this file share a number. Callers outside the
 * assembly cannot construct a tokenId, so they get values through these accessors.
 */
namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class tokenId
        {
            /// <summary>
            /// Internal, so only code in this assembly can create tokenId values with new tag
            /// numbers.
            /// </summary>
            internal tokenId(int _tag)
            {
                // The parameter has the same name as the field, so this. is needed to assign the
                // field and not the parameter to itself.
                this._tag = _tag;
            }

            /// <summary>
            /// Each accessor returns whatever its matching _unique_ field currently holds, with no
            /// construction per call.
            /// </summary>
            public static tokenId TOKEN_T_PLUSEQ => _unique_TOKEN_T_PLUSEQ;
            /// <summary>
            /// A plain integer comparison, so it is true for any tokenId whose Tag is 0, whether or
            /// not it is the instance from the accessor above.
            /// </summary>
            public bool IsTOKEN_T_PLUSEQ => Tag == 0;
            public static tokenId TOKEN_T_MINUSEQ => _unique_TOKEN_T_MINUSEQ;
            public bool IsTOKEN_T_MINUSEQ => Tag == 1;
            public static tokenId TOKEN_T_MULTEQ => _unique_TOKEN_T_MULTEQ;
            public bool IsTOKEN_T_MULTEQ => Tag == 2;
            public static tokenId TOKEN_T_DIVEQ => _unique_TOKEN_T_DIVEQ;
            public bool IsTOKEN_T_DIVEQ => Tag == 3;
            public static tokenId TOKEN_T_COLON => _unique_TOKEN_T_COLON;
            public bool IsTOKEN_T_COLON => Tag == 4;
            public static tokenId TOKEN_T_COLONCOLON => _unique_TOKEN_T_COLONCOLON;
            public bool IsTOKEN_T_COLONCOLON => Tag == 5;
            public static tokenId TOKEN_T_BAR => _unique_TOKEN_T_BAR;
            public bool IsTOKEN_T_BAR => Tag == 6;
            public static tokenId TOKEN_T_AMPERSAND => _unique_TOKEN_T_AMPERSAND;
            public bool IsTOKEN_T_AMPERSAND => Tag == 7;
            public static tokenId TOKEN_T_QUESTIONMARK => _unique_TOKEN_T_QUESTIONMARK;
            public bool IsTOKEN_T_QUESTIONMARK => Tag == 8;
            public static tokenId TOKEN_T_LCURLY => _unique_TOKEN_T_LCURLY;
            public bool IsTOKEN_T_LCURLY => Tag == 9;
            public static tokenId TOKEN_T_RCURLY => _unique_TOKEN_T_RCURLY;
            public bool IsTOKEN_T_RCURLY => Tag == 10;
            public static tokenId TOKEN_T_EQUAL => _unique_TOKEN_T_EQUAL;
            public bool IsTOKEN_T_EQUAL => Tag == 11;
            public static tokenId TOKEN_T_LT => _unique_TOKEN_T_LT;
            public bool IsTOKEN_T_LT => Tag == 12;
            public static tokenId TOKEN_T_GT => _unique_TOKEN_T_GT;
            public bool IsTOKEN_T_GT => Tag == 13;
            public static tokenId TOKEN_T_SEMICOLON => _unique_TOKEN_T_SEMICOLON;
            public bool IsTOKEN_T_SEMICOLON => Tag == 14;
            public static tokenId TOKEN_T_LPAR => _unique_TOKEN_T_LPAR;
            public bool IsTOKEN_T_LPAR => Tag == 15;
            public static tokenId TOKEN_T_RPAR => _unique_TOKEN_T_RPAR;
            public bool IsTOKEN_T_RPAR => Tag == 16;
            public static tokenId TOKEN_T_LBRACK => _unique_TOKEN_T_LBRACK;
            public bool IsTOKEN_T_LBRACK => Tag == 17;
            public static tokenId TOKEN_T_ANNOTATION_LBRACK => _unique_TOKEN_T_ANNOTATION_LBRACK;
            /// <summary>
            /// This tag, 18, is separate from the plain left bracket's 17, so the two tests never
            /// both match.
            /// </summary>
            public bool IsTOKEN_T_ANNOTATION_LBRACK => Tag == 18;
            public static tokenId TOKEN_T_RBRACK => _unique_TOKEN_T_RBRACK;
            public bool IsTOKEN_T_RBRACK => Tag == 19;
            public static tokenId TOKEN_T_PLUS => _unique_TOKEN_T_PLUS;
            public bool IsTOKEN_T_PLUS => Tag == 20;
            public static tokenId TOKEN_T_MINUS => _unique_TOKEN_T_MINUS;
            public bool IsTOKEN_T_MINUS => Tag == 21;
            public static tokenId TOKEN_T_MULT => _unique_TOKEN_T_MULT;
            public bool IsTOKEN_T_MULT => Tag == 22;
            public static tokenId TOKEN_T_FSLASH => _unique_TOKEN_T_FSLASH;
            public bool IsTOKEN_T_FSLASH => Tag == 23;
            public static tokenId TOKEN_T_COMMA => _unique_TOKEN_T_COMMA;
            /// <summary>
            /// Comma has 24, the highest number tested in this file.
            /// </summary>
            public bool IsTOKEN_T_COMMA => Tag == 24;
        }
    }
}
