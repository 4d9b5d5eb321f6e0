#pragma warning disable 1591

namespace Vallavan.Syntax;

public static partial class Parser
{
    public sealed partial class tokenId
        : global::System.IEquatable<tokenId>,
          global::System.Collections.IStructuralEquatable,
          global::System.IComparable<tokenId>,
          global::System.IComparable,
          global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// DebuggerBrowsable set to Never hides this property from the debugger's variable windows,
        /// so a tokenId there does not show a column of true or false flags. IsTOKEN_T_NOT tests
        /// Tag against 123, the lowest number in this class body and one below TOKEN_T_NAMESPACE's
        /// 124.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_NOT
        {
            // The test is a single integer comparison on Tag, so it costs the same for every case
            // and needs no type check or cast on the instance.
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 123; }
        }

        /// <summary>
        /// Returns whatever the static field _unique_TOKEN_T_NAMESPACE holds rather than building
        /// an object. While that field is not reassigned, every read gives back the same reference.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_NAMESPACE
        {
            // The attribute records this getter as union case 124, the same literal that
            // IsTOKEN_T_NAMESPACE compares Tag with. If one number is changed without the other,
            // the getter and its test name different cases.
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                124)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_NAMESPACE; }
        }

        /// <summary>
        /// True only when Tag is 124. A value whose Tag is 125 answers false here and true for
        /// IsTOKEN_T_MOVELAST instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_NAMESPACE
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 124; }
        }

        /// <summary>
        /// MOVELAST takes 125, one above NAMESPACE. It opens the four MOVE cases, which run
        /// MOVELAST, MOVEFIRST, MOVEBEFORE, MOVEAFTER as 125, 126, 127, 128.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MOVELAST
        {
            // The index 125 in this attribute is the literal that IsTOKEN_T_MOVELAST checks.
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                125)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MOVELAST; }
        }

        /// <summary>
        /// Each Is property checks exactly one number, so for any Tag at most one of
        /// IsTOKEN_T_MOVELAST (125) and IsTOKEN_T_MOVEFIRST (126) can be true.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MOVELAST
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 125; }
        }

        /// <summary>
        /// MOVEFIRST comes after MOVELAST and gets the higher number 126, because numbering follows
        /// reverse alphabetical order of the names, not their meaning.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MOVEFIRST
        {
            // Index 126 here matches the literal compared in IsTOKEN_T_MOVEFIRST.
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                126)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MOVEFIRST; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MOVEFIRST
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 126; }
        }

        /// <summary>
        /// MOVEBEFORE is 127. With MOVEAFTER at 128, the MOVE getters fill 125 through 128 with no
        /// gap.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MOVEBEFORE
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                127)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MOVEBEFORE; }
        }

        /// <summary>
        /// Tag must equal 127 exactly. The neighbouring MOVE numbers 126 and 128 give false here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MOVEBEFORE
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 127; }
        }

        /// <summary>
        /// MOVEAFTER, at 128, is the last of the MOVE group. The next number, 129, goes to MODIFY.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MOVEAFTER
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                128)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MOVEAFTER; }
        }

        /// <summary>
        /// Matches only Tag 128, the index attributed to TOKEN_T_MOVEAFTER.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MOVEAFTER
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 128; }
        }

        /// <summary>
        /// MODIFY (129) and MOD (130) are separate cases, even though one name begins with the
        /// other. Reverse alphabetical order puts the longer MODIFY first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MODIFY
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                129)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MODIFY; }
        }

        /// <summary>
        /// Because the test is Tag == 129, a MOD value with Tag 130 never answers true here. Shared
        /// name prefixes play no part in matching.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MODIFY
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 129; }
        }

        /// <summary>
        /// MOD takes 130 and is returned from its own static field, separate from MODIFY's field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MOD
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                130)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MOD; }
        }

        /// <summary>
        /// True only for Tag 130. Compare IsTOKEN_T_MODIFY, which needs 129.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MOD
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 130; }
        }

        /// <summary>
        /// MIN is 131 and MAX is 132. MIN comes first only because the numbering follows descending
        /// names.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MIN
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                131)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MIN; }
        }

        /// <summary>
        /// Tag 131 selects MIN. A Tag of 132 gives false here and true for IsTOKEN_T_MAX.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MIN
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 131; }
        }

        /// <summary>
        /// MAX takes 132, the last M case before the L group starts at 133.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_MAX
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                132)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_MAX; }
        }

        /// <summary>
        /// Compares Tag with 132, the index attributed to TOKEN_T_MAX's getter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_MAX
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 132; }
        }

        /// <summary>
        /// LOOKUP (133) opens the L group, which runs LOOKUP, LOCAL, LAYOUT, LABELS, LABEL over 133
        /// to 137.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_LOOKUP
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                133)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_LOOKUP; }
        }

        /// <summary>
        /// True only when Tag is 133.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_LOOKUP
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 133; }
        }

        /// <summary>
        /// LOCAL takes 134, directly after LOOKUP, since LOCAL sorts below LOOKUP alphabetically.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_LOCAL
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                134)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_LOCAL; }
        }

        /// <summary>
        /// Tag 134 is the only value accepted. The attribute on TOKEN_T_LOCAL's getter carries the
        /// same number.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_LOCAL
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 134; }
        }

        /// <summary>
        /// LAYOUT is 135, the middle of the five L cases.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_LAYOUT
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                135)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_LAYOUT; }
        }

        /// <summary>
        /// Compares Tag with 135, the index attributed to TOKEN_T_LAYOUT.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_LAYOUT
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 135; }
        }

        /// <summary>
        /// LABELS (136) comes before LABEL (137): the longer name sorts higher and so gets the
        /// lower number. KEYS at 138 and KEY at 139 follow the same pattern.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_LABELS
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                136)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_LABELS; }
        }

        /// <summary>
        /// Only Tag 136 matches. A LABEL value with Tag 137 is rejected, even though its name is a
        /// prefix of LABELS.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_LABELS
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 136; }
        }

        /// <summary>
        /// LABEL at 137 closes the L group. KEYS follows at 138.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_LABEL
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                137)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_LABEL; }
        }

        /// <summary>
        /// True only for Tag 137, the index on TOKEN_T_LABEL's getter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_LABEL
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 137; }
        }

        /// <summary>
        /// KEYS takes 138, and the singular KEY comes next at 139.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_KEYS
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                138)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_KEYS; }
        }

        /// <summary>
        /// Tag 138 only. A KEY value with Tag 139 answers false here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_KEYS
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 138; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_KEY
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                139)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_KEY; }
        }

        /// <summary>
        /// Compares Tag with 139, the index attributed to TOKEN_T_KEY.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_KEY
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 139; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_IS
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                140)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_IS; }
        }

        /// <summary>
        /// True only for Tag 140.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_IS
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 140; }
        }

        /// <summary>
        /// INTERNAL is 141 and INTERFACE is 142. Both start with INTER, so they are ordered by the
        /// letters that follow.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_INTERNAL
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                141)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_INTERNAL; }
        }

        /// <summary>
        /// Checks for 141. An INTERFACE value with Tag 142 gives false here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_INTERNAL
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 141; }
        }

        /// <summary>
        /// INTERFACE takes 142, the index its Is test below also uses.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_INTERFACE
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                142)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_INTERFACE; }
        }

        /// <summary>
        /// Only Tag 142 matches.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_INTERFACE
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 142; }
        }

        /// <summary>
        /// IN, at 143, is a prefix of INTERNAL and INTERFACE. The three remain distinct because
        /// each test compares one exact Tag value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_IN
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                143)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_IN; }
        }

        /// <summary>
        /// True only when Tag is 143.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_IN
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 143; }
        }

        /// <summary>
        /// IMPLEMENTS takes 144. It sorts below IN, so it comes after IN in this descending order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_IMPLEMENTS
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                144)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_IMPLEMENTS; }
        }

        /// <summary>
        /// Compares Tag with 144, the index on TOKEN_T_IMPLEMENTS's getter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_IMPLEMENTS
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 144; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_IF
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                145)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_IF; }
        }

        /// <summary>
        /// Tag 145 only.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_IF
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 145; }
        }

        /// <summary>
        /// GROUP is 146 and GRID is 147, again in descending name order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_GROUP
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                146)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_GROUP; }
        }

        /// <summary>
        /// True only for Tag 146. A GRID value with Tag 147 answers false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_GROUP
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 146; }
        }

        /// <summary>
        /// GRID takes 147, the second of the two G cases.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_GRID
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                147)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_GRID; }
        }

        /// <summary>
        /// Checks Tag against 147, the index attributed to TOKEN_T_GRID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_GRID
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 147; }
        }

        /// <summary>
        /// FOREACH, at 148, has the highest number in this class body. The static getters here
        /// cover 124 through 148, which is 25 cases.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static tokenId TOKEN_T_FOREACH
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(
                global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase,
                148)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_TOKEN_T_FOREACH; }
        }

        /// <summary>
        /// True only for Tag 148. Together, the 26 Is properties here cover the values 123 through
        /// 148, and any Tag outside that range makes every one of them false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(
            global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTOKEN_T_FOREACH
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 148; }
        }
    }
}
