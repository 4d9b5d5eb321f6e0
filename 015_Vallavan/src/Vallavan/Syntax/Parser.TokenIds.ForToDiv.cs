/*
 * Exposes a run of cases of the tokenId union to C# code. Each case has a static getter, indexed
 * 149 to 174, that returns the instance held in its matching _unique_ field. Each case from 149 to
 * 173 also has a bool property that reports whether a value's Tag equals that case's number. A
 * getter and its test are linked only by that shared integer, so the number in each
 * CompilationMapping attribute and the literal in the Is property next to it must stay equal. The
 * getters take no arguments and build nothing new, and each test is a single integer comparison.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System;
using System.Collections;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public sealed partial class tokenId : IEquatable<tokenId>, IStructuralEquatable, IComparable<tokenId>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Never hides this accessor from the debugger's variable windows, and
            /// DebuggerNonUserCode marks it as non-user code, so Just My Code stepping passes over
            /// it; every member in this file carries the same pair.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FOR
            {
                // FSharp.Core's union reflection reads this attribute to match the getter with
                // case 149 of tokenId; the getter itself only returns the stored field, so
                // repeated reads hand back whatever _unique_TOKEN_T_FOR holds.
                [CompilationMapping(SourceConstructFlags.UnionCase, 149)]
                get => _unique_TOKEN_T_FOR;
            }

            /// <summary>
            /// True only when Tag is 149, the same number the TOKEN_T_FOR getter is mapped to; a
            /// value whose Tag is 150 gives false here and true for IsTOKEN_T_FIXED instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FOR => Tag == 149;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIXED
            {
                // Case numbers rise by exactly one per getter in this file, FOR at 149, FIXED at
                // 150 and so on, with no gaps up to DESCENDING at 174, which makes a mismatched
                // literal easy to spot.
                [CompilationMapping(SourceConstructFlags.UnionCase, 150)]
                get => _unique_TOKEN_T_FIXED;
            }

            /// <summary>
            /// Reads Tag instead of comparing against the TOKEN_T_FIXED instance, so the test does
            /// not depend on how Equals or the comparison interfaces on tokenId behave.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIXED => Tag == 150;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FILTER
            {
                // If this mapping number is changed, the literal 151 in IsTOKEN_T_FILTER must
                // change with it, or the getter and its test will disagree about which values are
                // FILTER.
                [CompilationMapping(SourceConstructFlags.UnionCase, 151)]
                get => _unique_TOKEN_T_FILTER;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FILTER => Tag == 151;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FILEUPLOADACTION
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 152)]
                get => _unique_TOKEN_T_FILEUPLOADACTION;
            }

            /// <summary>
            /// Worked case: a value taken from TOKEN_T_FILEUPLOADACTION is tested here only by the
            /// integer 152, so this property gives the same answer for any value whose Tag is 152,
            /// however that value was obtained.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FILEUPLOADACTION => Tag == 152;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELDS
            {
                // Mapped to case 153 and backed by _unique_TOKEN_T_FIELDS; the getter does no null
                // check, so it returns that field exactly as it stands.
                [CompilationMapping(SourceConstructFlags.UnionCase, 153)]
                get => _unique_TOKEN_T_FIELDS;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELDS => Tag == 153;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELDGROUPS
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 154)]
                get => _unique_TOKEN_T_FIELDGROUPS;
            }

            /// <summary>
            /// FIELDGROUPS at 154 and FIELDGROUP at 155 differ by one letter in name but are
            /// distinct cases; only the numbers 154 and 155 separate them in these tests.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELDGROUPS => Tag == 154;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELDGROUP
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 155)]
                get => _unique_TOKEN_T_FIELDGROUP;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELDGROUP => Tag == 155;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELDELEMENT
            {
                // Case 156 sits between FIELDGROUP at 155 and FIELDATTRIBUTE at 157; the getter
                // returns _unique_TOKEN_T_FIELDELEMENT.
                [CompilationMapping(SourceConstructFlags.UnionCase, 156)]
                get => _unique_TOKEN_T_FIELDELEMENT;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELDELEMENT => Tag == 156;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELDATTRIBUTE
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 157)]
                get => _unique_TOKEN_T_FIELDATTRIBUTE;
            }

            /// <summary>
            /// At most one of the Is properties in this file can be true for a given value, because
            /// each compares the same Tag against a different literal from 149 to 173.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELDATTRIBUTE => Tag == 157;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FIELD
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 158)]
                get => _unique_TOKEN_T_FIELD;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FIELD => Tag == 158;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_FALSE
            {
                // Mapped to case 159 and backed by _unique_TOKEN_T_FALSE; like the other getters
                // it is static, so callers reach it through the type and need no existing tokenId
                // instance.
                [CompilationMapping(SourceConstructFlags.UnionCase, 159)]
                get => _unique_TOKEN_T_FALSE;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_FALSE => Tag == 159;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_EXTENDS
            {
                // Case 160; IsTOKEN_T_EXTENDS below tests the same number.
                [CompilationMapping(SourceConstructFlags.UnionCase, 160)]
                get => _unique_TOKEN_T_EXTENDS;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_EXTENDS => Tag == 160;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_EXIT
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 161)]
                get => _unique_TOKEN_T_EXIT;
            }

            /// <summary>
            /// EXIT at 161 and EXIST at 162 have names one letter apart; the tests tell them apart
            /// only by comparing Tag with 161 and 162.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_EXIT => Tag == 161;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_EXIST
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 162)]
                get => _unique_TOKEN_T_EXIST;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_EXIST => Tag == 162;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_EVENT
            {
                // Case 163, returned from _unique_TOKEN_T_EVENT.
                [CompilationMapping(SourceConstructFlags.UnionCase, 163)]
                get => _unique_TOKEN_T_EVENT;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_EVENT => Tag == 163;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_ENUMEXTENSION
            {
                // ENUMEXTENSION takes 164 and ENUM takes 165, so a value with Tag 165 is true for
                // IsTOKEN_T_ENUM and false for IsTOKEN_T_ENUMEXTENSION.
                [CompilationMapping(SourceConstructFlags.UnionCase, 164)]
                get => _unique_TOKEN_T_ENUMEXTENSION;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_ENUMEXTENSION => Tag == 164;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_ENUM
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 165)]
                get => _unique_TOKEN_T_ENUM;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_ENUM => Tag == 165;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_ENTITLEMENT
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 166)]
                get => _unique_TOKEN_T_ENTITLEMENT;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_ENTITLEMENT => Tag == 166;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_END
            {
                // Case 167, backed by _unique_TOKEN_T_END.
                [CompilationMapping(SourceConstructFlags.UnionCase, 167)]
                get => _unique_TOKEN_T_END;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_END => Tag == 167;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_ELSE
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 168)]
                get => _unique_TOKEN_T_ELSE;
            }

            /// <summary>
            /// Compares Tag with 168, the number given to TOKEN_T_ELSE in its mapping attribute
            /// above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_ELSE => Tag == 168;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_ELEMENTS
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 169)]
                get => _unique_TOKEN_T_ELEMENTS;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_ELEMENTS => Tag == 169;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_DOWNTO
            {
                // Case 170 for DOWNTO; the getter returns _unique_TOKEN_T_DOWNTO.
                [CompilationMapping(SourceConstructFlags.UnionCase, 170)]
                get => _unique_TOKEN_T_DOWNTO;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_DOWNTO => Tag == 170;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_DOTNET
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 171)]
                get => _unique_TOKEN_T_DOTNET;
            }

            /// <summary>
            /// True only for Tag 171; values with Tag 170 or 172 give false here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_DOTNET => Tag == 171;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_DO
            {
                // Case 172 for DO, one below DIV at 173, so a value with Tag 172 makes
                // IsTOKEN_T_DO true and IsTOKEN_T_DIV false.
                [CompilationMapping(SourceConstructFlags.UnionCase, 172)]
                get => _unique_TOKEN_T_DO;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_DO => Tag == 172;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_DIV
            {
                // Case 173 backed by _unique_TOKEN_T_DIV; IsTOKEN_T_DIV, the last Is test in this
                // file, checks the same number.
                [CompilationMapping(SourceConstructFlags.UnionCase, 173)]
                get => _unique_TOKEN_T_DIV;
            }

            /// <summary>
            /// Compares Tag with 173 only; a TOKEN_T_DESCENDING value, mapped to 174, gives false
            /// here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsTOKEN_T_DIV => Tag == 173;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static tokenId TOKEN_T_DESCENDING
            {
                // Case 174, the highest number in this file; the getter returns
                // _unique_TOKEN_T_DESCENDING, and this file has no Is property that tests 174.
                [CompilationMapping(SourceConstructFlags.UnionCase, 174)]
                get => _unique_TOKEN_T_DESCENDING;
            }

        }
    }
}
