/*
 * Builds keyword tokens for the parser and tests which keyword a token is by its integer Tag. Each
 * keyword has a static factory, which wraps the matched text in its own subclass and returns it as
 * the base token type, and an Is predicate, which compares Tag with one fixed integer. The two are
 * linked only through the Tag the subclass carries; the predicates read nothing else. The tags
 * here run from 112 to 146, one per keyword, and rise as the keyword names fall in alphabetical
 * order, from procedure down to group.
 */
namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public partial class token
        {
            /// <summary>
            /// 112 is the lowest tag tested here, and each following keyword takes the next
            /// integer. A token whose Tag lies outside 112 to 146 makes every predicate in this
            /// part return false.
            /// </summary>
            public bool IsT_PROCEDURE
            {
                get { return Tag == 112; }
            }

            /// <summary>
            /// Passes item to the subclass constructor unchanged; no check is made here, so a null
            /// or empty string reaches the constructor as given.
            /// </summary>
            public static token NewT_PERMISSIONSETEXTENSION(string item)
            {
                return new T_PERMISSIONSETEXTENSION(item);
            }

            /// <summary>
            /// Since each predicate is one equality on a single integer, and no two predicates here
            /// share a value, at most one of them can be true for any token.
            /// </summary>
            public bool IsT_PERMISSIONSETEXTENSION
            {
                get { return Tag == 113; }
            }

            /// <summary>
            /// Returns the base type, so callers must use the predicates, not the static type, to
            /// tell keywords apart.
            /// </summary>
            public static token NewT_PERMISSIONSET(string item)
            {
                return new T_PERMISSIONSET(item);
            }

            public bool IsT_PERMISSIONSET
            {
                get { return Tag == 114; }
            }

            public static token NewT_PART(string item)
            {
                return new T_PART(item);
            }

            /// <summary>
            /// Tag 115 follows 114 for the permission-set keyword, in keeping with the
            /// descending-alphabet numbering.
            /// </summary>
            public bool IsT_PART
            {
                get { return Tag == 115; }
            }

            public static token NewT_PAGEEXTENSION(string item)
            {
                return new T_PAGEEXTENSION(item);
            }

            public bool IsT_PAGEEXTENSION
            {
                get { return Tag == 116; }
            }

            /// <summary>
            /// Callers building a page customization token use this factory.
            /// </summary>
            public static token NewT_PAGECUSTOMIZATION(string item)
            {
                return new T_PAGECUSTOMIZATION(item);
            }

            public bool IsT_PAGECUSTOMIZATION
            {
                get { return Tag == 117; }
            }

            public static token NewT_PAGE(string item)
            {
                return new T_PAGE(item);
            }

            public bool IsT_PAGE
            {
                get { return Tag == 118; }
            }

            public static token NewT_ORDER(string item)
            {
                return new T_ORDER(item);
            }

            public bool IsT_ORDER
            {
                get { return Tag == 119; }
            }

            /// <summary>
            /// The subclass here is named OrToken rather than following the T_ pattern, but it is
            /// still reached through NewT_OR and still tested by IsT_OR.
            /// </summary>
            public static token NewT_OR(string item)
            {
                return new OrToken(item);
            }

            /// <summary>
            /// For example, a token built by NewT_OR answers true here only if its Tag is 120; the
            /// predicate does not look at the class name.
            /// </summary>
            public bool IsT_OR
            {
                get { return Tag == 120; }
            }

            public static token NewT_OPTION(string item)
            {
                return new T_OPTION(item);
            }

            public bool IsT_OPTION
            {
                get { return Tag == 121; }
            }

            public static token NewT_OF(string item)
            {
                // OfToken, like OrToken, breaks the naming pattern; the keyword is still
                // identified only by tag 122.
                return new OfToken(item);
            }

            public bool IsT_OF
            {
                get { return Tag == 122; }
            }

            public static token NewT_NOT(string item)
            {
                return new T_NOT(item);
            }

            public bool IsT_NOT
            {
                get { return Tag == 123; }
            }

            /// <summary>
            /// The not keyword is tagged 123, directly after of at 122.
            /// </summary>
            public static token NewT_NAMESPACE(string item)
            {
                return new T_NAMESPACE(item);
            }

            public bool IsT_NAMESPACE
            {
                get { return Tag == 124; }
            }

            /// <summary>
            /// The four move keywords take the consecutive tags 125 through 128, in the order last,
            /// first, before, after.
            /// </summary>
            public static token NewT_MOVELAST(string item)
            {
                return new T_MOVELAST(item);
            }

            public bool IsT_MOVELAST
            {
                get { return Tag == 125; }
            }

            public static token NewT_MOVEFIRST(string item)
            {
                return new T_MOVEFIRST(item);
            }

            public bool IsT_MOVEFIRST
            {
                get { return Tag == 126; }
            }

            public static token NewT_MOVEBEFORE(string item)
            {
                return new T_MOVEBEFORE(item);
            }

            public bool IsT_MOVEBEFORE
            {
                get { return Tag == 127; }
            }

            public static token NewT_MOVEAFTER(string item)
            {
                return new T_MOVEAFTER(item);
            }

            public bool IsT_MOVEAFTER
            {
                get { return Tag == 128; }
            }

            public static token NewT_MODIFY(string item)
            {
                return new T_MODIFY(item);
            }

            public bool IsT_MODIFY
            {
                get { return Tag == 129; }
            }

            /// <summary>
            /// Mod, min and max take tags 130, 131 and 132, directly after modify.
            /// </summary>
            public static token NewT_MOD(string item)
            {
                return new T_MOD(item);
            }

            public bool IsT_MOD
            {
                get { return Tag == 130; }
            }

            public static token NewT_MIN(string item)
            {
                return new T_MIN(item);
            }

            public bool IsT_MIN
            {
                get { return Tag == 131; }
            }

            public static token NewT_MAX(string item)
            {
                return new T_MAX(item);
            }

            public bool IsT_MAX
            {
                get { return Tag == 132; }
            }

            public static token NewT_LOOKUP(string item)
            {
                return new T_LOOKUP(item);
            }

            public bool IsT_LOOKUP
            {
                get { return Tag == 133; }
            }

            public static token NewT_LOCAL(string item)
            {
                return new T_LOCAL(item);
            }

            public bool IsT_LOCAL
            {
                get { return Tag == 134; }
            }

            public static token NewT_LAYOUT(string item)
            {
                return new T_LAYOUT(item);
            }

            public bool IsT_LAYOUT
            {
                get { return Tag == 135; }
            }

            /// <summary>
            /// Labels is tagged 136 and label 137, so the plural form comes first, matching its
            /// earlier place in the descending order.
            /// </summary>
            public static token NewT_LABELS(string item)
            {
                return new T_LABELS(item);
            }

            public bool IsT_LABELS
            {
                get { return Tag == 136; }
            }

            public static token NewT_LABEL(string item)
            {
                return new T_LABEL(item);
            }

            public bool IsT_LABEL
            {
                get { return Tag == 137; }
            }

            /// <summary>
            /// Keys and key follow the same plural-first pattern, with tags 138 and 139.
            /// </summary>
            public static token NewT_KEYS(string item)
            {
                return new T_KEYS(item);
            }

            public bool IsT_KEYS
            {
                get { return Tag == 138; }
            }

            public static token NewT_KEY(string item)
            {
                return new T_KEY(item);
            }

            public bool IsT_KEY
            {
                get { return Tag == 139; }
            }

            /// <summary>
            /// IsToken is another subclass outside the T_ naming; tag 140 identifies it.
            /// </summary>
            public static token NewT_IS(string item)
            {
                return new IsToken(item);
            }

            public bool IsT_IS
            {
                get { return Tag == 140; }
            }

            public static token NewT_INTERNAL(string item)
            {
                return new T_INTERNAL(item);
            }

            public bool IsT_INTERNAL
            {
                get { return Tag == 141; }
            }

            public static token NewT_INTERFACE(string item)
            {
                return new T_INTERFACE(item);
            }

            public bool IsT_INTERFACE
            {
                get { return Tag == 142; }
            }

            /// <summary>
            /// InToken is tested against tag 143, so the three short keywords in, is and if sit at
            /// 143, 140 and 145.
            /// </summary>
            public static token NewT_IN(string item)
            {
                return new InToken(item);
            }

            public bool IsT_IN
            {
                get { return Tag == 143; }
            }

            public static token NewT_IMPLEMENTS(string item)
            {
                return new T_IMPLEMENTS(item);
            }

            public bool IsT_IMPLEMENTS
            {
                get { return Tag == 144; }
            }

            /// <summary>
            /// IfToken is the last of the differently named subclasses in this part.
            /// </summary>
            public static token NewT_IF(string item)
            {
                return new IfToken(item);
            }

            public bool IsT_IF
            {
                get { return Tag == 145; }
            }

            public static token NewT_GROUP(string item)
            {
                return new T_GROUP(item);
            }

            /// <summary>
            /// 146 is the highest tag tested here, ending the run that began at 112 for procedure.
            /// </summary>
            public bool IsT_GROUP
            {
                get { return Tag == 146; }
            }
        }
    }
}
