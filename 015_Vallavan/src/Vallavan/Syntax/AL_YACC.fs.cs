/*
 * Builds and tests tokens of single cases of a token type that is a discriminated union, covering
 * case numbers 147 through 181 in this part. Each case has a static New... factory that wraps the
 * given string in a nested case object. An Is... property reports whether a token's Tag equals
 * that case's number. The number in each factory's CompilationMapping attribute matches the number
 * its Is... property tests, so a case is recognised only while the two stay in step. None of these
 * members keeps state of its own; each reads or builds a single token instance.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using System;
using System.Collections;
using System.Diagnostics;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {

    public partial class token : IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Marks NewT_GRID as the constructor of union case 147, and F# reflection reads this
            /// attribute to tie the method to that case. IsT_GRID below tests Tag against the same
            /// 147, so changing one number without the other makes the test disagree with the case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 147)]
            [DebuggerNonUserCode]
            public static token NewT_GRID(string item)
            {
                // Passes item to the nested case object as it is. No trimming or null check
                // happens here, so the token carries whatever string the caller gives, null
                // included.
                return new token.T_GRID(item);
            }

            /// <summary>
            /// DebuggerNonUserCode lets the debugger step over this member, and DebuggerBrowsable
            /// Never keeps it out of the variables window, so the many Is... flags do not crowd a
            /// token's view while debugging.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_GRID
            {
                // For a token whose Tag is 147, this is true, and IsT_FOREACH, which tests 148, is
                // false for that same token, because each property matches exactly one number.
                [DebuggerNonUserCode]
                get { return Tag == 147; }
            }


            /// <summary>
            /// Case numbers in this part rise by one per case with no gaps, so T_FOREACH sits at
            /// 148, directly after T_GRID at 147.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 148)]
            [DebuggerNonUserCode]
            public static token NewT_FOREACH(string item)
            {
                // The result is typed as the base token, so a caller must use IsT_FOREACH or Tag
                // to learn which case it holds.
                return new token.T_FOREACH(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FOREACH
            {
                [DebuggerNonUserCode]
                get { return Tag == 148; }
            }


            /// <summary>
            /// Case 149 is built by the factory below, and IsT_FOR tests Tag against this same 149.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 149)]
            [DebuggerNonUserCode]
            public static token NewT_FOR(string item)
            {
                // Unlike most factories here, this one returns ForToken, whose name does not
                // repeat the case name. The case is still identified only through Tag 149.
                return new token.ForToken(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FOR
            {
                [DebuggerNonUserCode]
                get { return Tag == 149; }
            }


            /// <summary>
            /// T_FIXED is case 150. Its factory and IsT_FIXED both use 150, so keep them equal when
            /// editing.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 150)]
            [DebuggerNonUserCode]
            public static token NewT_FIXED(string item)
            {
                return new token.T_FIXED(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIXED
            {
                [DebuggerNonUserCode]
                get { return Tag == 150; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 151)]
            [DebuggerNonUserCode]
            public static token NewT_FILTER(string item)
            {
                // The filter text is stored as the case's string item. No parsing of its content
                // happens in this factory.
                return new token.T_FILTER(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FILTER
            {
                [DebuggerNonUserCode]
                get { return Tag == 151; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 152)]
            [DebuggerNonUserCode]
            public static token NewT_FILEUPLOADACTION(string item)
            {
                // Every factory in this part takes one string and nothing else, so even a
                // multi-word case such as T_FILEUPLOADACTION carries just the matched text.
                return new token.T_FILEUPLOADACTION(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FILEUPLOADACTION
            {
                [DebuggerNonUserCode]
                get { return Tag == 152; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 153)]
            [DebuggerNonUserCode]
            public static token NewT_FIELDS(string item)
            {
                // T_FIELDS (153) and the singular T_FIELD (158) are separate cases with separate
                // numbers. Their names differ only slightly, so check the number, not the name,
                // when testing for one.
                return new token.T_FIELDS(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELDS
            {
                [DebuggerNonUserCode]
                get { return Tag == 153; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 154)]
            [DebuggerNonUserCode]
            public static token NewT_FIELDGROUPS(string item)
            {
                // T_FIELDGROUPS is 154 and T_FIELDGROUP is 155. Only the Tag comparison tells them
                // apart, since both carry a plain string.
                return new token.T_FIELDGROUPS(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELDGROUPS
            {
                [DebuggerNonUserCode]
                get { return Tag == 154; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 155)]
            [DebuggerNonUserCode]
            public static token NewT_FIELDGROUP(string item)
            {
                return new token.T_FIELDGROUP(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELDGROUP
            {
                // True only for Tag 155. A T_FIELDGROUPS token, with Tag 154, gives false here.
                [DebuggerNonUserCode]
                get { return Tag == 155; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 156)]
            [DebuggerNonUserCode]
            public static token NewT_FIELDELEMENT(string item)
            {
                return new token.T_FIELDELEMENT(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELDELEMENT
            {
                [DebuggerNonUserCode]
                get { return Tag == 156; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 157)]
            [DebuggerNonUserCode]
            public static token NewT_FIELDATTRIBUTE(string item)
            {
                // T_FIELDATTRIBUTE is case 157, one below T_FIELD at 158.
                return new token.T_FIELDATTRIBUTE(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELDATTRIBUTE
            {
                [DebuggerNonUserCode]
                get { return Tag == 157; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 158)]
            [DebuggerNonUserCode]
            public static token NewT_FIELD(string item)
            {
                return new token.T_FIELD(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FIELD
            {
                [DebuggerNonUserCode]
                get { return Tag == 158; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 159)]
            [DebuggerNonUserCode]
            public static token NewT_FALSE(string item)
            {
                // T_FALSE holds a string item like every other case, not a boolean value. Any
                // conversion to a truth value has to happen where the token is consumed.
                return new token.T_FALSE(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_FALSE
            {
                [DebuggerNonUserCode]
                get { return Tag == 159; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 160)]
            [DebuggerNonUserCode]
            public static token NewT_EXTENDS(string item)
            {
                return new token.T_EXTENDS(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_EXTENDS
            {
                [DebuggerNonUserCode]
                get { return Tag == 160; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 161)]
            [DebuggerNonUserCode]
            public static token NewT_EXIT(string item)
            {
                // T_EXIT (161) and T_EXIST (162) differ by one letter and one case number.
                // IsT_EXIT is true only for 161.
                return new token.T_EXIT(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_EXIT
            {
                [DebuggerNonUserCode]
                get { return Tag == 161; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 162)]
            [DebuggerNonUserCode]
            public static token NewT_EXIST(string item)
            {
                return new token.T_EXIST(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_EXIST
            {
                // Tests 162, so a token built by NewT_EXIT, with Tag 161, gives false here.
                [DebuggerNonUserCode]
                get { return Tag == 162; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 163)]
            [DebuggerNonUserCode]
            public static token NewT_EVENT(string item)
            {
                return new token.T_EVENT(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_EVENT
            {
                [DebuggerNonUserCode]
                get { return Tag == 163; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 164)]
            [DebuggerNonUserCode]
            public static token NewT_ENUMEXTENSION(string item)
            {
                // T_ENUMEXTENSION is 164 and T_ENUM is 165. The longer name has the lower number,
                // so the order of case numbers does not follow the length or prefix of the names.
                return new token.T_ENUMEXTENSION(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ENUMEXTENSION
            {
                [DebuggerNonUserCode]
                get { return Tag == 164; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 165)]
            [DebuggerNonUserCode]
            public static token NewT_ENUM(string item)
            {
                return new token.T_ENUM(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ENUM
            {
                // True only for Tag 165. A T_ENUMEXTENSION token does not count as T_ENUM here,
                // even though its name starts the same way.
                [DebuggerNonUserCode]
                get { return Tag == 165; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 166)]
            [DebuggerNonUserCode]
            public static token NewT_ENTITLEMENT(string item)
            {
                return new token.T_ENTITLEMENT(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ENTITLEMENT
            {
                [DebuggerNonUserCode]
                get { return Tag == 166; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 167)]
            [DebuggerNonUserCode]
            public static token NewT_END(string item)
            {
                // T_END is case 167. Like the others, the factory keeps the given string so the
                // token's text stays available after it is built.
                return new token.T_END(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_END
            {
                [DebuggerNonUserCode]
                get { return Tag == 167; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 168)]
            [DebuggerNonUserCode]
            public static token NewT_ELSE(string item)
            {
                return new token.T_ELSE(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ELSE
            {
                // Tests 168. A token from NewT_END, with Tag 167, gives false.
                [DebuggerNonUserCode]
                get { return Tag == 168; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 169)]
            [DebuggerNonUserCode]
            public static token NewT_ELEMENTS(string item)
            {
                return new token.T_ELEMENTS(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_ELEMENTS
            {
                [DebuggerNonUserCode]
                get { return Tag == 169; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 170)]
            [DebuggerNonUserCode]
            public static token NewT_DOWNTO(string item)
            {
                // T_DOWNTO is 170, kept apart from T_DO at 172 only by its number.
                return new token.T_DOWNTO(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DOWNTO
            {
                [DebuggerNonUserCode]
                get { return Tag == 170; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 171)]
            [DebuggerNonUserCode]
            public static token NewT_DOTNET(string item)
            {
                // T_DOTNET is case 171 and sits between T_DOWNTO and T_DO in numbering.
                return new token.T_DOTNET(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DOTNET
            {
                [DebuggerNonUserCode]
                get { return Tag == 171; }
            }


            /// <summary>
            /// Case 172, and IsT_DO below tests Tag against 172.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 172)]
            [DebuggerNonUserCode]
            public static token NewT_DO(string item)
            {
                // Like NewT_FOR, this factory returns DoToken, whose name does not follow the case
                // name. Callers should rely on IsT_DO or Tag 172 rather than the runtime class
                // name.
                return new token.DoToken(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DO
            {
                [DebuggerNonUserCode]
                get { return Tag == 172; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 173)]
            [DebuggerNonUserCode]
            public static token NewT_DIV(string item)
            {
                // T_DIV is case 173. The string passed in is stored unchanged, as for every case
                // here.
                return new token.T_DIV(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DIV
            {
                [DebuggerNonUserCode]
                get { return Tag == 173; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 174)]
            [DebuggerNonUserCode]
            public static token NewT_DESCENDING(string item)
            {
                // T_DESCENDING is 174. Its IsT_DESCENDING check tests exactly that number.
                return new token.T_DESCENDING(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DESCENDING
            {
                [DebuggerNonUserCode]
                get { return Tag == 174; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 175)]
            [DebuggerNonUserCode]
            public static token NewT_DATASET(string item)
            {
                // T_DATASET (175) and T_DATAITEM (176) share a prefix but have adjacent, distinct
                // numbers.
                return new token.T_DATASET(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DATASET
            {
                [DebuggerNonUserCode]
                get { return Tag == 175; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 176)]
            [DebuggerNonUserCode]
            public static token NewT_DATAITEM(string item)
            {
                return new token.T_DATAITEM(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_DATAITEM
            {
                // True only for 176. A T_DATASET token, with Tag 175, gives false.
                [DebuggerNonUserCode]
                get { return Tag == 176; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 177)]
            [DebuggerNonUserCode]
            public static token NewT_CUSTOMIZES(string item)
            {
                // T_CUSTOMIZES is 177 and T_CUSTOMACTION is 178. Each Is... property tests its own
                // number only.
                return new token.T_CUSTOMIZES(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CUSTOMIZES
            {
                [DebuggerNonUserCode]
                get { return Tag == 177; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 178)]
            [DebuggerNonUserCode]
            public static token NewT_CUSTOMACTION(string item)
            {
                return new token.T_CUSTOMACTION(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CUSTOMACTION
            {
                [DebuggerNonUserCode]
                get { return Tag == 178; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 179)]
            [DebuggerNonUserCode]
            public static token NewT_CUEGROUP(string item)
            {
                // T_CUEGROUP is case 179. The factory takes the token text as its one argument.
                return new token.T_CUEGROUP(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_CUEGROUP
            {
                [DebuggerNonUserCode]
                get { return Tag == 179; }
            }


            [CompilationMapping(SourceConstructFlags.UnionCase, 180)]
            [DebuggerNonUserCode]
            public static token NewT_COUNT(string item)
            {
                // T_COUNT is case 180. IsT_COUNT is true only when Tag equals 180.
                return new token.T_COUNT(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_COUNT
            {
                [DebuggerNonUserCode]
                get { return Tag == 180; }
            }


            /// <summary>
            /// T_CONTROLADDIN is case 181, the highest number in this part of the class.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 181)]
            [DebuggerNonUserCode]
            public static token NewT_CONTROLADDIN(string item)
            {
                // Builds the case object from item without changing it. The result is typed as the
                // base token, as with every factory above.
                return new token.T_CONTROLADDIN(item);
            }

        }
    }
}
